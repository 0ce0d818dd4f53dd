using System;
using Foundation;
using AppKit;
using System.Xml.XPath;

namespace QuasaNor
{
	/// <summary>
	/// uc wizard step3 controller.
	/// </summary>
	[Register ("ucWizardStep3Controller")]
	public class ucWizardStep3Controller : NSViewController
	{
		#region Constructors

		// Called when created from unmanaged code
		public ucWizardStep3Controller (IntPtr handle) : base (handle)
		{
			// Every constructor path runs Initialize, so setup placed there applies whether the
			// controller comes from native code, a coder or the ucWizardStep3 nib.
			Initialize ();
		}
		
		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public ucWizardStep3Controller (NSCoder coder) : base (coder)
		{
			Initialize ();
		}
		
		// Call to load from the XIB/NIB file
		public ucWizardStep3Controller () : base ("ucWizardStep3", NSBundle.MainBundle)
		{
			Initialize ();
		}

		/// <summary>
        /// Initialize this instance.
        /// </summary>
        void Initialize ()
		{

		}

		//strongly typed view accessor
		public new ucWizardStep3 View {
			get {
				// The cast throws if the nib's root view is not a ucWizardStep3, so the nib and
				// this type must agree.
				return (ucWizardStep3)base.View;
			}
		}


		#endregion
	}
}
