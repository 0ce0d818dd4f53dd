/*
 * Cocoa view controller for a ucStage2 view, built from native code, from an archive or from the
 * "ucStage2" nib, with every constructor then calling Initialize.
 */
using System;
using AppKit;
using Foundation;
using CoreGraphics;
using CoreAnimation;
using Newtonsoft.Json;
using QuasaNor.WPF;


// MVC - C

namespace QuasaNor.WPF
{
    #region Constructor
    /// <summary>
    /// Register exposes the class to the Objective-C runtime under this name, so nibs can create
    /// it.
    /// </summary>
    [Register("ucStage2Controller")]
    public class ucStage2Controller : NSViewController
    {
        public ucStage2Controller(IntPtr handle) : base(handle)
        {
            Initialize();
        }

        [Export("initWithCoder:")]
        public ucStage2Controller(NSCoder coder) : base(coder)
        {
            Initialize();
        }

        public ucStage2Controller() : base("ucStage2", NSBundle.MainBundle)
        {
            Initialize();
        }
        #endregion

        #region Methods
        void Initialize()
        {
        }
        #endregion

        #region Properties
        public new ucStage2 View
        {
            // The cast throws if the loaded view is not a ucStage2.
            get { return (ucStage2)base.View; }
        }
        #endregion
    }

}
