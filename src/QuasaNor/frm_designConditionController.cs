/*
 * Window controller that loads the nib named "frm_designCondition" and hands out its window typed
 * as frm_designCondition; the other two constructors serve creation from native code and from an
 * archive.
 */
using System;
using AppKit;
using Foundation;
using CoreGraphics;
using SoltaVo;
using QuasaNor;

namespace QuasaNor
{
    [Register("frm_designConditionController")]
    public class frm_designConditionController : NSWindowController
    {
        public frm_designConditionController(IntPtr handle) : base(handle)
        {
        }
        
        [Export("initWithCoder:")]
        public frm_designConditionController(NSCoder coder) : base(coder)
        {
        }
        
        public frm_designConditionController() : base("frm_designCondition")
        {
        }
        
        public override void AwakeFromNib()
        {
            base.AwakeFromNib();
        }
        
        /// <summary>
        /// Hides the base Window with a cast, which throws if the nib's window is of another class.
        /// </summary>
        public new frm_designCondition Window
        {
            get { return (frm_designCondition)base.Window; }
        }
    }
}
