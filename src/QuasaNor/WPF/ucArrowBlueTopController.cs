using System;
using AppKit;
using Foundation;
using CoreGraphics;


namespace QuasaNor.WPF
{
    /// <summary>
    /// The Register name must match the class name used in the XIB for the runtime to instantiate
    /// it.
    /// </summary>
    [Register("ucArrowBlueTopController")]
    public class ucArrowBlueTopController : NSViewController
    {
        #region Constructors

        // Called when created from unmanaged code
        public ucArrowBlueTopController(IntPtr handle) : base(handle)
        {
            Initialize();
        }
        // Called when created directly from a XIB file
        [Export("initWithCoder:")]
        public ucArrowBlueTopController(NSCoder coder) : base(coder)
        {
            Initialize();
        }
        // Call to load from the XIB/NIB file
        public ucArrowBlueTopController() : base("ucArrowBlueTop", NSBundle.MainBundle)
        {
            Initialize();
        }

        // Shared initialization code
        void Initialize()
        {
        }

        #endregion

        //strongly typed view accessor
        public new ucArrowBlueTop View
        {
            get
            {
                // The cast fails if the loaded view is not a ucArrowBlueTop.
                return (ucArrowBlueTop)base.View;
            }
        }
    }
}
