/*
 * Window controller for the inter-stage pressure loss form. It loads the
 * frm_InterStagePressureLoss window, keeps the project controller passed to setParent, and exposes
 * the window typed as frm_InterStagePressureLoss.
 */
using System;

using AppKit;
using Foundation;


namespace QuasaNor

{
    [Register("frm_InterStagePressureLossController")]
    public class frm_InterStagePressureLossController : NSWindowController

    {
        private ucProjectController _parent;

        public frm_InterStagePressureLossController(IntPtr handle) : base(handle)
        {
        }

        [Export("initWithCoder:")]
        public frm_InterStagePressureLossController(NSCoder coder) : base(coder)
        {
        }      
        
        /// <summary>
        /// Loads the window from the nib named frm_InterStagePressureLoss.
        /// </summary>
        public frm_InterStagePressureLossController() : base("frm_InterStagePressureLoss")
        {
        }
        
        public void setParent(ucProjectController p)
        {
            _parent = p;
        }
        
        public override void AwakeFromNib()
        {
           base.AwakeFromNib();         
        }
        
        new public frm_InterStagePressureLoss Window
        {
            // Throws InvalidCastException if the loaded window is not a
            // frm_InterStagePressureLoss.
            get { return (frm_InterStagePressureLoss)base.Window; }
        }
    }
}
