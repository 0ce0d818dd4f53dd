/*
 * View controller that loads the ucPvBack nib from the main bundle and returns its root view typed
 * as ucPvBack.
 */
using System;
using System.Linq;

using AppKit;
using Foundation;

namespace QuasaNor.WPF
{
    [Register("ucPvBackController")]
    public class ucPvBackController : NSViewController
    {
        #region Constructors

        // Called when created from unmanaged code
        public ucPvBackController(IntPtr handle) : base(handle)
        {
            Initialize();
        }

        [Export("initWithCoder:")]
        public ucPvBackController(NSCoder coder) : base(coder)
        {
            Initialize();
        }

        /// <summary>
        /// Constructor for code-created instances; the nib's view is created when View is first
        /// read.
        /// </summary>
        public ucPvBackController() : base("ucPvBack", NSBundle.MainBundle)
        {
            Initialize();
        }

        // Shared initialization code
        void Initialize()
        {
        }

        #endregion

        //strongly typed view accessor
        new public ucPvBack View
        {
            get
            {
                // Throws InvalidCastException if the nib's root view is not a ucPvBack.
                return (ucPvBack)base.View;
            }
        }
    }
}
