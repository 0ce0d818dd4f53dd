using System;

using AppKit;
using Foundation;

namespace QuasaNor
{
    /// <summary>
    /// A label that can be clicked: the menus hook its mousedown event.
    /// </summary>
    [Register("bobsLabel")]
    public class bobsLabel : NSTextField
    {
        public bobsLabel()
        {
        }

        // Called when created from unmanaged code
        public bobsLabel(IntPtr handle) : base(handle)
        {
        }

        // Called when created directly from a XIB file
        [Export("initWithCoder:")]
        public bobsLabel(NSCoder coder) : base(coder)
        {
        }

        #region Mouse Down Events
        public delegate void mousedownHandler(bobsLabel textField);
        public event mousedownHandler mousedown;
        public override void MouseDown(NSEvent theEvent)
        {
            base.MouseDown(theEvent);
            if (mousedown != null)
            {
                mousedown(this);
            }
        }
        #endregion
    }
}
