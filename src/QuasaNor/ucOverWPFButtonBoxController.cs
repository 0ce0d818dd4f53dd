/*
 * View controller that loads the ucOverWPFButtonBox nib from the main bundle and exposes its view
 * as that type.
 */
using System;

using AppKit;
using Foundation;
using CoreAnimation;
using CoreGraphics;

namespace QuasaNor
{
    [Register("ucOverWPFButtonBoxController")]
    public class ucOverWPFButtonBoxController : NSViewController
    {
        #region Constructors
        public ucOverWPFButtonBoxController(IntPtr handle) : base(handle)
        {
            Initialize();
        }

        [Export("initWithCoder:")]
        public ucOverWPFButtonBoxController(NSCoder coder) : base(coder)
        {
            Initialize();
        }

        public ucOverWPFButtonBoxController() : base("ucOverWPFButtonBox", NSBundle.MainBundle)
        {
            Initialize();
        }

        void Initialize()
        {
        }
        #endregion

        public new ucOverWPFButtonBox View
        {
            get
            {
                // The cast goes through NSObject to reach the registered view class, so the nib's
                // root view must be a ucOverWPFButtonBox for it to succeed.
                return (ucOverWPFButtonBox)(NSObject)base.View;
            }
        }
    }
}
