using System;
using AppKit;
using Foundation;
using CoreGraphics;


namespace QuasaNor.WPF
{
    /// <summary>
    /// Register exposes this controller to the Objective-C runtime under this exact name, so XIB
    /// files that reference the class by name keep resolving only while the string matches.
    /// </summary>
    [Register("ucArrowBlueRightController")]
    public class ucArrowBlueRightController : NSViewController
    {
        #region Constructors

        // Called when created from unmanaged code
        public ucArrowBlueRightController(IntPtr handle) : base(handle)
        {
            Initialize();
        }
        // Called when created directly from a XIB file
        [Export("initWithCoder:")]
        public ucArrowBlueRightController(NSCoder coder) : base(coder)
        {
            Initialize();
        }
        // Call to load from the XIB/NIB file
        public ucArrowBlueRightController() : base("ucArrowBlueRight", NSBundle.MainBundle)
        {
            Initialize();
        }

        // Shared initialization code
        void Initialize()
        {
        }

        #endregion

        //strongly typed view accessor
        public new ucArrowBlueRight View
        {
            get
            {
                // The cast throws InvalidCastException if the XIB's top-level view is not a
                // ucArrowBlueRight.
                return (ucArrowBlueRight)base.View;
            }
        }
    }
}
