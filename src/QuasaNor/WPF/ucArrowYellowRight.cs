using System;
using AppKit;
using Foundation;
using CoreGraphics;


namespace QuasaNor.WPF
{
    /// <summary>
    /// Register maps this class to the name the XIB uses; renaming one without the other breaks
    /// loading.
    /// </summary>
    [Register("ucArrowYellowRight")]
    public class ucArrowYellowRight : NSView
    {
        #region Constructors

        // Called when created from unmanaged code
        public ucArrowYellowRight(IntPtr handle) : base(handle)
        {
            Initialize();
        }

        // Called when created directly from a XIB file
        [Export("initWithCoder:")]
        public ucArrowYellowRight(NSCoder coder) : base(coder)
        {
            // Both constructors call Initialize so setup runs regardless of how the view is
            // created.
            Initialize();
        }

        // Shared initialization code
        void Initialize()
        {
        }

        #endregion
    }
}
