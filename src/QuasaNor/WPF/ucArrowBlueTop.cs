using System;
using AppKit;
using Foundation;
using CoreGraphics;


namespace QuasaNor.WPF
{
    /// <summary>
    /// Register makes this name visible to the Objective-C runtime; renaming the class without
    /// updating the string breaks XIB lookups.
    /// </summary>
    [Register("ucArrowBlueTop")]
    public class ucArrowBlueTop : NSView
    {
        #region Constructors

        // Called when created from unmanaged code
        public ucArrowBlueTop(IntPtr handle) : base(handle)
        {
            Initialize();
        }

        // Called when created directly from a XIB file
        [Export("initWithCoder:")]
        public ucArrowBlueTop(NSCoder coder) : base(coder)
        {
            // Every constructor path calls Initialize, so setup placed there runs however the view
            // is created.
            Initialize();
        }

        // Shared initialization code
        void Initialize()
        {
        }

        #endregion
    }
}
