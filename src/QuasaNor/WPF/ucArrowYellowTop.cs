using System;
using AppKit;
using Foundation;
using CoreGraphics;


namespace QuasaNor.WPF
{
    /// <summary>
    /// Register ties this class to the name the XIB uses; both must change together.
    /// </summary>
    [Register("ucArrowYellowTop")]
    public class ucArrowYellowTop : NSView
    {
        #region Constructors

        // Called when created from unmanaged code
        public ucArrowYellowTop(IntPtr handle) : base(handle)
        {
            Initialize();
        }

        // Called when created directly from a XIB file
        [Export("initWithCoder:")]
        public ucArrowYellowTop(NSCoder coder) : base(coder)
        {
            // Both constructors route through Initialize so setup is not duplicated per creation
            // path.
            Initialize();
        }

        // Shared initialization code
        void Initialize()
        {
        }

        #endregion
    }
}
