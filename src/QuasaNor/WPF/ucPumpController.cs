/*
 * View controller that loads the ucPump nib from the main bundle and returns its root view typed
 * as ucPump.
 */
using System;
using System.Linq;

using AppKit;
using Foundation;

namespace QuasaNor.WPF
{
    [Register("ucPumpController")]
    public class ucPumpController : NSViewController
    {
        #region Constructors

        // Called when created from unmanaged code
        public ucPumpController(IntPtr handle) : base(handle)
        {
            Initialize();
        }

        [Export("initWithCoder:")]
        public ucPumpController(NSCoder coder) : base(coder)
        {
            Initialize();
        }

        /// <summary>
        /// Constructor for code-created instances; the nib's view is created when View is first
        /// read.
        /// </summary>
        public ucPumpController() : base("ucPump", NSBundle.MainBundle)
        {
            Initialize();
        }

        // Shared initialization code
        void Initialize()
        {
        }

        #endregion

        //strongly typed view accessor
        new public ucPump View
        {
            get
            {
                // Throws InvalidCastException if the nib's root view is not a ucPump.
                return (ucPump)base.View;
            }
        }
    }
}
