#pragma warning disable 1591

namespace QuasaNor
{
	[Foundation.Register ("ucWizardStep6")]
	partial class ucWizardStep6
	{
	}
}
#pragma warning restore 1591
