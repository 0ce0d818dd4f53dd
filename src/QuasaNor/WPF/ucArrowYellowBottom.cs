using System;
using AppKit;
using Foundation;
using CoreGraphics;


namespace QuasaNor.WPF
{
    /// <summary>
    /// Register publishes this name to the Objective-C runtime; the XIB refers to the view by this
    /// string.
    /// </summary>
    [Register("ucArrowYellowBottom")]
    public class ucArrowYellowBottom : NSView
    {
        #region Constructors

        // Called when created from unmanaged code
        public ucArrowYellowBottom(IntPtr handle) : base(handle)
        {
            Initialize();
        }

        // Called when created directly from a XIB file
        [Export("initWithCoder:")]
        public ucArrowYellowBottom(NSCoder coder) : base(coder)
        {
            // Keeping Initialize in both constructors makes shared setup run for native and XIB
            // creation alike.
            Initialize();
        }

        // Shared initialization code
        void Initialize()
        {
        }

        #endregion
    }
}
