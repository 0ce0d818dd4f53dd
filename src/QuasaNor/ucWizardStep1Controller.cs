using System;
using Foundation;
using AppKit;
using System.Xml.XPath;

namespace QuasaNor
{
	/// <summary>
	/// uc wizard step1 controller.
	/// </summary>
	[Register ("ucWizardStep1Controller")]
	public class ucWizardStep1Controller : NSViewController
	{
		#region Constructors
	
		// Called when created from unmanaged code
		public ucWizardStep1Controller (IntPtr handle) : base (handle)
		{
			// Every constructor path runs Initialize, so setup placed there applies whether the
			// controller comes from native code, a coder or the nib.
			Initialize ();
		}
		
		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public ucWizardStep1Controller (NSCoder coder) : base (coder)
		{
			Initialize ();
		}
		
		// Call to load from the XIB/NIB file
		public ucWizardStep1Controller () : base ("ucWizardStep1", NSBundle.MainBundle)
		{
			Initialize ();
		}
		
		/// <summary>
        /// Initialize this instance.
        /// </summary>
        void Initialize ()
		{
		}

		// strongly typed view accessor
		public new ucWizardStep1 View {
			get {
				// The cast throws if the ucWizardStep1 nib's root view is not a ucWizardStep1, so
				// the nib and this type must agree.
				return (ucWizardStep1) base.View;
			}
		}
		#endregion
	}
}
