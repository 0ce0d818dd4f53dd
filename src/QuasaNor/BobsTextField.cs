using System;

using AppKit;
using Foundation;
using CoreGraphics;

namespace QuasaNor
{
    /// <summary>
    /// A text field with a Text property and the events the windows hook: keyDown and
    /// keyDownWithEvent on each key, mouseLeave when the pointer leaves the field.
    /// </summary>
    [Register("BobsTextField")]
    public class BobsTextField : NSTextField
    {
        public BobsTextField()
        {
        }

        // Called when created from unmanaged code
        public BobsTextField(IntPtr handle) : base(handle)
        {
        }

        // Called when created directly from a XIB file
        [Export("initWithCoder:")]
        public BobsTextField(NSCoder coder) : base(coder)
        {
        }

        /// <summary>
        /// The text of the field (its StringValue).
        /// </summary>
        public string Text
        {
            get { return StringValue; }
            set { StringValue = value; }
        }

        #region Key Events
        public delegate void keyDownHandler(BobsTextField textField);
        public event keyDownHandler keyDown;
        public delegate void keyDownkeyDownWithEventHandler(BobsTextField textField, NSEvent theEvent);
        public event keyDownkeyDownWithEventHandler keyDownWithEvent;

        // While typing, the keys go to the field editor, which passes the key up on to the field
        // after the text has changed; so the handlers read the text with the key in it.
        public override void KeyUp(NSEvent theEvent)
        {
            base.KeyUp(theEvent);
            if (keyDown != null)
            {
                keyDown(this);
            }
            if (keyDownWithEvent != null)
            {
                keyDownWithEvent(this, theEvent);
            }
        }
        #endregion

        #region Mouse Exited Events
        public delegate void mouseLeaveHandler(BobsTextField textField);
        public event mouseLeaveHandler mouseLeave;
        public override void MouseExited(NSEvent theEvent)
        {
            base.MouseExited(theEvent);
            if (mouseLeave != null)
            {
                mouseLeave(this);
            }
        }
        #endregion
    }
}
