using System;
using AppKit;
using Foundation;
using CoreGraphics;


namespace QuasaNor.WPF
{
    /// <summary>
    /// The registered name must match the XIB class reference for the runtime to build this
    /// controller.
    /// </summary>
    [Register("ucArrowYellowTopController")]
    public class ucArrowYellowTopController : NSViewController
    {
        #region Constructors

        // Called when created from unmanaged code
        public ucArrowYellowTopController(IntPtr handle) : base(handle)
        {
            Initialize();
        }
        // Called when created directly from a XIB file
        [Export("initWithCoder:")]
        public ucArrowYellowTopController(NSCoder coder) : base(coder)
        {
            Initialize();
        }
        // Call to load from the XIB/NIB file
        public ucArrowYellowTopController() : base("ucArrowYellowTop", NSBundle.MainBundle)
        {
            Initialize();
        }

        // Shared initialization code
        void Initialize()
        {
        }

        #endregion

        //strongly typed view accessor
        public new ucArrowYellowTop View
        {
            get
            {
                // The cast throws if the loaded root view is not a ucArrowYellowTop.
                return (ucArrowYellowTop)base.View;
            }
        }
    }
}
