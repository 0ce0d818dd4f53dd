using System;
using AppKit;
using Foundation;
using CoreGraphics;


namespace QuasaNor.WPF
{
    /// <summary>
    /// The registered name must match the class reference stored in the XIB.
    /// </summary>
    [Register("ucStageController")]
    public class ucStageController : NSViewController
    {
        #region Constructors

        // Called when created from unmanaged code
        public ucStageController(IntPtr handle) : base(handle)
        {
            Initialize();
        }
        // Called when created directly from a XIB file
        [Export("initWithCoder:")]
        public ucStageController(NSCoder coder) : base(coder)
        {
            Initialize();
        }
        // Call to load from the XIB/NIB file
        public ucStageController() : base("ucStage", NSBundle.MainBundle)
        {
            Initialize();
        }

        // Shared initialization code
        void Initialize()
        {
        }

        #endregion

        //strongly typed view accessor
        public new ucStage View
        {
            get
            {
                // The cast throws InvalidCastException if the nib's root view is not a ucStage.
                return (ucStage)base.View;
            }
        }

        /// <summary>
        /// ViewDidLoad runs after the nib is loaded and outlets are connected, so the stage's
        /// outlets are available here.
        /// </summary>
        public override void ViewDidLoad()
        {
            // Accessing View here does not trigger another load, since the view is already loaded
            // by this point.
            View.setBackground();
        }
    }
}
