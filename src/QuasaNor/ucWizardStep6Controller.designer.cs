#pragma warning disable 1591

namespace QuasaNor
{
	[Foundation.Register ("ucWizardStep6Controller")]
	public partial class ucWizardStep6Controller : AppKit.NSViewController
	{
		public ucWizardStep6Controller (System.IntPtr handle) : base (handle)
		{
			Initialize ();
		}

		[Foundation.Export ("initWithCoder:")]
		public ucWizardStep6Controller (Foundation.NSCoder coder) : base (coder)
		{
			Initialize ();
		}

		public ucWizardStep6Controller () : base ("ucWizardStep6", Foundation.NSBundle.MainBundle)
		{
			Initialize ();
		}

		private void Initialize ()
		{
		}
		public new ucWizardStep6 View {
			get { return (ucWizardStep6)base.View; }
		}
	}
}

#pragma warning restore 1591
