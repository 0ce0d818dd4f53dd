/*
 * Registered AppKit view with no behaviour of its own; both constructors, for a native handle and
 * for nib decoding, call the empty Initialize.
 */
using System;

using AppKit;
using Foundation;

namespace QuasaNor.WPF
{
    [Register("ucArrowBlueRight")]
    public class ucArrowBlueRight : NSView
    {
        public ucArrowBlueRight(IntPtr handle) : base(handle)
        {
            Initialize();
        }

        [Export("initWithCoder:")]
        public ucArrowBlueRight(NSCoder coder) : base(coder)
        {
            Initialize();
        }       
        
        void Initialize()
        {
        }

    }
}
