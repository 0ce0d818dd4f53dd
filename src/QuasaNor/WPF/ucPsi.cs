/*
 * Registered AppKit view with no behaviour; both constructors call the empty Initialize.
 */
using System;

using AppKit;
using Foundation;

namespace QuasaNor.WPF
{
    [Register("ucPsi")]
    public class ucPsi : NSView
    {
        public ucPsi(IntPtr handle) : base(handle)
        {
            Initialize();
        }

        [Export("initWithCoder:")]
        public ucPsi(NSCoder coder) : base(coder)
        {
            Initialize();
        }       
        
        void Initialize()
        {
        }

    }
}
