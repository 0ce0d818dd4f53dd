using System;
using AppKit;
using Foundation;
using CoreGraphics;


namespace QuasaNor.WPF
{
    /// <summary>
    /// The registered name must match the class name recorded in the XIB.
    /// </summary>
    [Register("ucArrowYellowLeftController")]
    public class ucArrowYellowLeftController : NSViewController
    {
        #region Constructors

        // Called when created from unmanaged code
        public ucArrowYellowLeftController(IntPtr handle) : base(handle)
        {
            Initialize();
        }
        // Called when created directly from a XIB file
        [Export("initWithCoder:")]
        public ucArrowYellowLeftController(NSCoder coder) : base(coder)
        {
            Initialize();
        }
        // Call to load from the XIB/NIB file
        public ucArrowYellowLeftController() : base("ucArrowYellowLeft", NSBundle.MainBundle)
        {
            Initialize();
        }

        // Shared initialization code
        void Initialize()
        {
        }

        #endregion

        //strongly typed view accessor
        public new ucArrowYellowLeft View
        {
            get
            {
                // The cast throws InvalidCastException if the nib's root view is not a
                // ucArrowYellowLeft.
                return (ucArrowYellowLeft)base.View;
            }
        }
    }
}
