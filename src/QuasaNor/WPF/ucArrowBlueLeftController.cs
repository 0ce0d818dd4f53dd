/*
 * View controller that loads the ucArrowBlueLeft nib from the main bundle and returns its root
 * view typed as ucArrowBlueLeft; it adds no behaviour.
 */
using System;
using System.Linq;

using AppKit;
using Foundation;

namespace QuasaNor.WPF
{
    [Register("ucArrowBlueLeftController")]
    public class ucArrowBlueLeftController : NSViewController
    {
        #region Constructors

        // Called when created from unmanaged code
        public ucArrowBlueLeftController(IntPtr handle) : base(handle)
        {
            Initialize();
        }

        [Export("initWithCoder:")]
        public ucArrowBlueLeftController(NSCoder coder) : base(coder)
        {
            Initialize();
        }

        /// <summary>
        /// Constructor for code-created instances; the nib's view is created when View is first
        /// read.
        /// </summary>
        public ucArrowBlueLeftController() : base("ucArrowBlueLeft", NSBundle.MainBundle)
        {
            Initialize();
        }

        // Shared initialization code
        void Initialize()
        {
        }

        #endregion

        //strongly typed view accessor
        new public ucArrowBlueLeft View
        {
            get
            {
                // Throws InvalidCastException if the nib's root view is not a ucArrowBlueLeft.
                return (ucArrowBlueLeft)base.View;
            }
        }
    }
}
