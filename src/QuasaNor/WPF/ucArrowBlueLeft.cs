/*
 * Registered AppKit view with no behaviour of its own; both constructors, for a native handle and
 * for nib decoding, call the empty Initialize.
 */
using System;

using AppKit;
using Foundation;

namespace QuasaNor.WPF
{
    [Register("ucArrowBlueLeft")]
    public class ucArrowBlueLeft : NSView
    {
        public ucArrowBlueLeft(IntPtr handle) : base(handle)
        {
            Initialize();
        }

        [Export("initWithCoder:")]
        public ucArrowBlueLeft(NSCoder coder) : base(coder)
        {
            Initialize();
        }       
        
        void Initialize()
        {
        }

    }
}
