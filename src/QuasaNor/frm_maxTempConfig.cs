/*
 * Window holding a maximum-temperature field. After the nib loads, the field gets a
 * NumberOnlyFormatter, and closing the window ends the application's modal session. setParent only
 * stores the project view, and updateProjectInfo does nothing.
 */
using System;

using Foundation;
using AppKit;

namespace QuasaNor
{
    [Register("frm_maxTempConfig")]
    public partial class frm_maxTempConfig : NSWindow
    {
        private ucProject _parent;

        void Handle_WillClose(object sender, EventArgs e)
        {
            NSApplication.SharedApplication.StopModal();
        }
        #region Constructors

        public frm_maxTempConfig(IntPtr handle) : base(handle)
        {
        }

        [Export("initWithCoder:")]
        public frm_maxTempConfig(NSCoder coder) : base(coder)
        {
        }

        #endregion

        public override void AwakeFromNib()
        {
            base.AwakeFromNib();

            this.WillClose += Handle_WillClose;

            // Attached in AwakeFromNib because the outlet is connected only once the nib has
            // loaded.
            txt_maximumTemperature.Formatter = (new NumberOnlyFormatter());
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
