/*
 * Registered AppKit view with no behaviour of its own; both constructors, one for a native handle
 * and one for nib decoding, call the empty Initialize.
 */
using System;

using AppKit;
using Foundation;

namespace QuasaNor.WPF
{
    [Register("ucArrowBlueBottom")]
    public class ucArrowBlueBottom : NSView
    {
        public ucArrowBlueBottom(IntPtr handle) : base(handle)
        {
            Initialize();
        }

        [Export("initWithCoder:")]
        public ucArrowBlueBottom(NSCoder coder) : base(coder)
        {
            Initialize();
        }
       
        void Initialize()
        {
        }

    }
}
