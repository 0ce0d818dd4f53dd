using Foundation;
using System.CodeDom.Compiler;

namespace QuasaNor
{
	[Register("ucBatchCalculation_normalCaseController")]
	partial class ucBatchCalculation_normalCaseController
	{
		void ReleaseDesignerOutlets()
		{
		}
	}
}
