using System;
using AppKit;
using Foundation;
using CoreGraphics;


namespace QuasaNor.WPF
{
    /// <summary>
    /// Register exposes this view under this name to the Objective-C runtime used by the XIB.
    /// </summary>
    [Register("ucArrowYellowLeft")]
    public class ucArrowYellowLeft : NSView
    {
        #region Constructors

        // Called when created from unmanaged code
        public ucArrowYellowLeft(IntPtr handle) : base(handle)
        {
            Initialize();
        }

        // Called when created directly from a XIB file
        [Export("initWithCoder:")]
        public ucArrowYellowLeft(NSCoder coder) : base(coder)
        {
            // Initialize runs for both native-handle and XIB creation, so shared setup belongs
            // there.
            Initialize();
        }

        // Shared initialization code
        void Initialize()
        {
        }

        #endregion
    }
}
