using System;
using Foundation;
using AppKit;
using System.Xml.XPath;

namespace QuasaNor
{
	/// <summary>
	/// uc wizard step2 controller.
	/// </summary>
	[Register ("ucWizardStep2Controller")]
	public class ucWizardStep2Controller : NSViewController
	{
		#region Constructors
	
		// Called when created from unmanaged code
		public ucWizardStep2Controller (IntPtr handle) : base (handle)
		{
			// Every constructor path runs Initialize, so setup placed there applies however the
			// controller is created.
			Initialize ();
		}
		
		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public ucWizardStep2Controller (NSCoder coder) : base (coder)
		{
			Initialize ();
		}
		
		// Call to load from the XIB/NIB file
		public ucWizardStep2Controller () : base ("ucWizardStep2", NSBundle.MainBundle)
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
        public new ucWizardStep2 View
        {
            get
            {
                // The cast throws if the root view in the ucWizardStep2 nib is of another type;
                // keep the nib class set to ucWizardStep2.
                return (ucWizardStep2)base.View;
            }
        }

        #endregion
	}
}
