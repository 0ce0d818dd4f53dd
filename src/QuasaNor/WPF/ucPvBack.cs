/*
 * Registered AppKit view with no behaviour; both constructors call the empty Initialize.
 */
using System;

using AppKit;
using Foundation;

namespace QuasaNor.WPF
{
    [Register("ucPvBack")]
    public class ucPvBack : NSView
    {
        public ucPvBack(IntPtr handle) : base(handle)
        {
            Initialize();
        }

        [Export("initWithCoder:")]
        public ucPvBack(NSCoder coder) : base(coder)
        {
            Initialize();
        }       
        
        void Initialize()
        {
        }

    }
}
