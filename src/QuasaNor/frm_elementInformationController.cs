/*
 * Window controller for frm_elementInformation. The parameterless constructor loads the nib of
 * that name, the handle and coder constructors serve native creation and unarchiving, and Window
 * exposes the base window as frm_elementInformation so callers can reach setParent and
 * setStageName.
 */
using System;

using Foundation;
using AppKit;

namespace QuasaNor
{
    [Register ("frm_elementInformationController")]
    public class frm_elementInformationController : NSWindowController
    {
        #region Constructor

        public frm_elementInformationController (IntPtr handle) : base (handle)
        {
        }

        [Export ("initWithCoder:")]
        public frm_elementInformationController (NSCoder coder) : base (coder)
        {
        }

        public frm_elementInformationController () : base ("frm_elementInformation")
        {
        }

        public override void AwakeFromNib ()
        {
            base.AwakeFromNib ();
        }

        #endregion

        //strongly typed window accessor
        public new frm_elementInformation Window {
            get {
                return (frm_elementInformation)base.Window;
            }
        }
    }
}
