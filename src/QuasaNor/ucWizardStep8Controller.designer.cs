#pragma warning disable 1591

namespace QuasaNor
{
	[Foundation.Register ("ucWizardStep8Controller")]
	public partial class ucWizardStep8Controller : AppKit.NSViewController
	{
		public ucWizardStep8Controller (System.IntPtr handle) : base (handle)
		{
			Initialize ();
		}

		[Foundation.Export ("initWithCoder:")]
		public ucWizardStep8Controller (Foundation.NSCoder coder) : base (coder)
		{
			Initialize ();
		}

		public ucWizardStep8Controller () : base ("ucWizardStep8", Foundation.NSBundle.MainBundle)
		{
			Initialize ();
		}

		private void Initialize ()
		{
		}
		public new ucWizardStep8 View {
			get { return (ucWizardStep8)base.View; }
		}
	}
}

#pragma warning restore 1591
