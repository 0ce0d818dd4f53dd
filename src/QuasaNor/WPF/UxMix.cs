/*
 * Custom AppKit view registered for nib use as uxMix. It only keeps the project controller passed
 * to setParent and has no drawing or event handling of its own.
 */
using System;

using AppKit;
using Foundation;

namespace QuasaNor.WPF
{
    [Register("uxMix")]
    public class uxMix : NSView
    {
        private ucProjectController _parent;

        public uxMix(IntPtr handle) : base(handle)
        {
            Initialize();
        }

        [Export("initWithCoder:")]
        public uxMix(NSCoder coder) : base(coder)
        {
            Initialize();
        }
   
        void Initialize()
        {
        }

        /// <summary>
        /// Stores the owner for later use; nothing else is set up here.
        /// </summary>
        public void setParent(ucProjectController p)
        {
            _parent = p;
            


        }
    }
}
