/*
 * Window that ends the application's modal session when it closes, once it has loaded from its
 * nib. setParent only stores the project view, and updateProjectInfo does nothing.
 */
using System;

using Foundation;
using AppKit;

namespace QuasaNor
{
    [Register("frm_product_spec_Sheet")]
    public partial class frm_product_spec_Sheet : NSWindow
    {
        private ucProject _parent;

        /// <summary>
        /// Attached to WillClose in AwakeFromNib, so closing the window by any route stops the
        /// modal loop that was running it.
        /// </summary>
        void Handle_WillClose(object sender, EventArgs e)
        {
            NSApplication.SharedApplication.StopModal();
        }
        #region Constructors

        public frm_product_spec_Sheet(IntPtr handle) : base(handle)
        {
        }

        [Export("initWithCoder:")]
        public frm_product_spec_Sheet(NSCoder coder) : base(coder)
        {
        }

        #endregion

        public override void AwakeFromNib()
        {
            base.AwakeFromNib();

            this.WillClose += Handle_WillClose;
        }

        public void setParent(ucProject p)
        {
            _parent = p;
        }

        public void updateProjectInfo()
        {
        }
    }
}
