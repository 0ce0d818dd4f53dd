using System;
using Foundation;
using AppKit;

namespace QuasaNor
{
    /// <summary>
    /// The Register name must match the class name set in the nib for this controller.
    /// </summary>
    [Register ("frm_selectDefaultLanguageController")]
    public class frm_selectDefaultLanguageController : NSWindowController
    {
        #region Constructors

        // Called when created from unmanaged code
        public frm_selectDefaultLanguageController (IntPtr handle) : base (handle)
        {
        }
        
        // Called when created directly from a XIB file
        [Export ("initWithCoder:")]
        public frm_selectDefaultLanguageController (NSCoder coder) : base (coder)
        {
        }

        // Call to load from the XIB/NIB file
        public frm_selectDefaultLanguageController () : base ("frm_selectDefaultLanguage")
        {
        }

        //AwakeFromNib is called when the NIB is loaded
        public override void AwakeFromNib ()
        {
            // Keep the base call first so AppKit finishes its own nib wiring before any setup
            // added here runs.
            base.AwakeFromNib ();
        }

        //strongly typed window accessor
        public new frm_selectDefaultLanguage Window
        {
            get
            {
                // The cast throws if the nib's window is not a frm_selectDefaultLanguage, so the
                // nib and this type must agree.
                return (frm_selectDefaultLanguage)base.Window;
            }
        }
        #endregion
    }
}
