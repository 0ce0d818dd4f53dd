using System;

using Foundation;
using AppKit;
using CoreGraphics;

namespace QuasaNor
{
    [Register("viewTOPController")]
    public class viewTOPController : NSViewController
    {
        #region Constructors

        // Called when created from unmanaged code
        public viewTOPController(IntPtr handle) : base(handle)
        {
            Initialize();
        }
        
        // Called when created directly from a XIB file
        [Export("initWithCoder:")]
        public viewTOPController(NSCoder coder) : base(coder)
        {
            Initialize();
        }
        
        // Call to load from the XIB/NIB file
        public viewTOPController() : base("viewTOP", NSBundle.MainBundle)
        {
            Initialize();
        }
        
        // Shared initialization code
        void Initialize()
        {
        }

        #endregion

        // New typed property on the controller that refers to a typed NSView
        public new viewTOP View {
            get {
                // The cast throws if the loaded view is not a viewTOP, so the XIB's root view must
                // be registered as that class.
                return (viewTOP)base.View;
            }
        }

        void ReleaseDesignerOutlets()
        {
        }
    }
}
