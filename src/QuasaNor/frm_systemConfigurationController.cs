/*
 * An AppKit window controller that loads its window from the frm_systemConfiguration nib and
 * returns that window as its concrete frm_systemConfiguration type.
 */
using System;

using Foundation;
using AppKit;
using QuasaNor;

namespace QuasaNor {
    [Register ("frm_systemConfigurationController")]
    public class frm_systemConfigurationController : NSWindowController {
        public frm_systemConfigurationController (IntPtr handle) : base (handle) { }

        [Export ("initWithCoder:")]
        public frm_systemConfigurationController (NSCoder coder) : base (coder) { }

        public frm_systemConfigurationController () : base ("frm_systemConfiguration") { }

        public override void AwakeFromNib () {
            base.AwakeFromNib ();
        }
        /// <summary>
        /// The cast throws InvalidCastException if the loaded window is any other type, and new
        /// hides the base Window property rather than overriding it.
        /// </summary>
        public new frm_systemConfiguration Window {
            get { return (frm_systemConfiguration)base.Window; }
        }

        void ReleaseDesignerOutlets () {
        }
    }
}
