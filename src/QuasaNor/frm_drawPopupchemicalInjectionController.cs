/*
 * Window controller that loads the nib named "frm_drawPopupchemicalInjection" and hands out its
 * window typed as frm_drawPopupchemicalInjection. Closing through the controller also stops the
 * application's modal session, so a modal run of the popup ends when the controller closes it. It
 * holds its own pH field and chemical combo outlets, separate from those of the window class.
 */
using System;
using AppKit;
using Foundation;
using CoreGraphics;
using SoltaVo;
using QuasaNor;

namespace QuasaNor
{
    [Register("frm_drawPopupchemicalInjectionController")]
    public class frm_drawPopupchemicalInjectionController : NSWindowController
    {
        [Outlet]
        BobsTextField txt_pH { get; set; }

        [Outlet]
        NSComboBox cb_chemicalType { get; set; }

        public frm_drawPopupchemicalInjectionController (IntPtr handle) : base (handle)
        {
        }
        
        [Export ("initWithCoder:")]
        public frm_drawPopupchemicalInjectionController (NSCoder coder) : base (coder)
        {
        }
        
        public frm_drawPopupchemicalInjectionController () : base ("frm_drawPopupchemicalInjection")
        {
        }
        
        public override void AwakeFromNib () 
        {
            base.AwakeFromNib ();
        }
        
        /// <summary>
        /// The cast throws if the loaded window is of another class.
        /// </summary>
        public new frm_drawPopupchemicalInjection Window 
        {
            get { return (frm_drawPopupchemicalInjection)base.Window; }
        }

        /// <summary>
        /// The window is closed first and only then is the modal session stopped.
        /// </summary>
        public override void Close()
        {
            base.Close();
            NSApplication.SharedApplication.StopModal();
        }

        void ReleaseDesignerOutlets()
        {
            if (txt_pH != null) {
                txt_pH.Dispose ();
                txt_pH = null;
            }

            if (cb_chemicalType != null) {
                cb_chemicalType.Dispose ();
                cb_chemicalType = null;
            }
        }


    }
}
