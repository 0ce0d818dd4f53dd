using System;

using Foundation;
using AppKit;
using CoreGraphics;

namespace QuasaNor
{
    public partial class frm_ERDController : NSWindowController
    {
        #region Constructors

        // Called when created from unmanaged code
        public frm_ERDController(IntPtr handle) : base(handle)
        {
        }

        // Called when created directly from a XIB file
        [Export("initWithCoder:")]
        public frm_ERDController(NSCoder coder) : base(coder)
        {
        }

        // Call to load from the XIB/NIB file
        public frm_ERDController() : base("frm_ERD")
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// No setup is done here; the window's own AwakeFromNib configures the form.
        /// </summary>
        public override void AwakeFromNib()
        {
            base.AwakeFromNib();
        }
        #endregion

        //strongly typed window accessor
        public new frm_ERD Window
        {
            // The cast succeeds only when the nib's window is registered as frm_ERD; otherwise it
            // throws InvalidCastException.
            get { return (frm_ERD)base.Window; }
        }
    }
}
