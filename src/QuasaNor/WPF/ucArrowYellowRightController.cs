using System;
using AppKit;
using Foundation;
using CoreGraphics;


namespace QuasaNor.WPF
{
    /// <summary>
    /// The registered name must match the XIB class reference for the controller to be
    /// instantiated.
    /// </summary>
    [Register("ucArrowYellowRightController")]
    public class ucArrowYellowRightController : NSViewController
    {
        #region Constructors

        // Called when created from unmanaged code
        public ucArrowYellowRightController(IntPtr handle) : base(handle)
        {
            Initialize();
        }
        // Called when created directly from a XIB file
        [Export("initWithCoder:")]
        public ucArrowYellowRightController(NSCoder coder) : base(coder)
        {
            Initialize();
        }
        // Call to load from the XIB/NIB file
        public ucArrowYellowRightController() : base("ucArrowYellowRight", NSBundle.MainBundle)
        {
            Initialize();
        }

        // Shared initialization code
        void Initialize()
        {
        }

        #endregion

        //strongly typed view accessor
        public new ucArrowYellowRight View
        {
            get
            {
                // The cast throws if the loaded root view is not a ucArrowYellowRight.
                return (ucArrowYellowRight)base.View;
            }
        }
    }
}
