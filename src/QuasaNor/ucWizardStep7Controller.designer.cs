#pragma warning disable 1591

namespace QuasaNor
{
	[Foundation.Register ("ucWizardStep7Controller")]
	public partial class ucWizardStep7Controller : AppKit.NSViewController
	{
		public ucWizardStep7Controller (System.IntPtr handle) : base (handle)
		{
			Initialize ();
		}

		[Foundation.Export ("initWithCoder:")]
		public ucWizardStep7Controller (Foundation.NSCoder coder) : base (coder)
		{
			Initialize ();
		}

		public ucWizardStep7Controller () : base ("ucWizardStep7", Foundation.NSBundle.MainBundle)
		{
			Initialize ();
		}

		private void Initialize ()
		{
		}
		public new ucWizardStep7 View {
			get { return (ucWizardStep7)base.View; }
		}
	}
}

#pragma warning restore 1591
