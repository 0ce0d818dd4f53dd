/*
 * A button, bound by its registered name, that turns mouse tracking events into two events of its
 * own carrying the button. mouseentered fires when the pointer enters and also after a mouse-up,
 * and mouseexited fires when it leaves. The base handling runs before each event is raised.
 */
using System;

using AppKit;
using Foundation;
using CoreAnimation;
using CoreGraphics;
using SoltaVo;

namespace QuasaNor
{
    [Register("bobsButton")]
    public class bobsButton : NSButton
    {   
        public bobsButton(IntPtr handle) : base(handle)
        {
        }

        #region Mouse Entered Events
        public delegate void mouseEnteredHandler(bobsButton btn);
        public event mouseEnteredHandler mouseentered;
        public override void MouseEntered(NSEvent theEvent)
        {
            Console.WriteLine("entered");
            base.MouseEntered(theEvent);
            if (mouseentered != null) {
                mouseentered(this);

            }
        }
        /// <summary>
        /// Mouse-up raises the same mouseentered event as entering, so listeners treat the end of a
        /// click like the start of a hover.
        /// </summary>
        public override void MouseUp(NSEvent theEvent)
        {
            base.MouseUp(theEvent);
            if (mouseentered != null)
            {
                mouseentered(this);

            }
        }
        #endregion


        #region Mouse Exited Events
        public delegate void mouseExitedHandler(bobsButton btn);
        public event mouseExitedHandler mouseexited;
        public override void MouseExited(NSEvent theEvent)
        { 
            Console.WriteLine("exited");

            base.MouseExited(theEvent);
            if (mouseexited != null)
            {
                mouseexited(this);

            }
        }
        #endregion
    }
}
