using System;
using AppKit;
using Foundation;
using CoreGraphics;


namespace QuasaNor.WPF
{
    /// <summary>
    /// The registered name must stay in step with the XIB's class reference.
    /// </summary>
    [Register("ucArrowYellowBottomController")]
    public class ucArrowYellowBottomController : NSViewController
    {
        #region Constructors

        // Called when created from unmanaged code
        public ucArrowYellowBottomController(IntPtr handle) : base(handle)
        {
            Initialize();
        }
        // Called when created directly from a XIB file
        [Export("initWithCoder:")]
        public ucArrowYellowBottomController(NSCoder coder) : base(coder)
        {
            Initialize();
        }
        // Call to load from the XIB/NIB file
        public ucArrowYellowBottomController() : base("ucArrowYellowBottom", NSBundle.MainBundle)
        {
            Initialize();
        }

        // Shared initialization code
        void Initialize()
        {
        }

        #endregion

        //strongly typed view accessor
        public new ucArrowYellowBottom View
        {
            get
            {
                // Throws InvalidCastException if the nib's root view is of another type.
                return (ucArrowYellowBottom)base.View;
            }
        }
    }
}
