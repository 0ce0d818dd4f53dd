/*
 * View controller that loads the ucArrowBlueBottom nib from the main bundle and returns its root
 * view typed as ucArrowBlueBottom; it adds no behaviour.
 */
using System;
using System.Linq;

using AppKit;
using Foundation;

namespace QuasaNor.WPF
{
    [Register("ucArrowBlueBottomController")]
    public class ucArrowBlueBottomController : NSViewController
    {
        #region Constructors

        // Called when created from unmanaged code
        public ucArrowBlueBottomController(IntPtr handle) : base(handle)
        {
            Initialize();
        }

        [Export("initWithCoder:")]
        public ucArrowBlueBottomController(NSCoder coder) : base(coder)
        {
            Initialize();
        }

        /// <summary>
        /// Constructor for code-created instances; the nib's view is created when View is first
        /// read.
        /// </summary>
        public ucArrowBlueBottomController() : base("ucArrowBlueBottom", NSBundle.MainBundle)
        {
            Initialize();
        }

        // Shared initialization code
        void Initialize()
        {
        }

        #endregion

        //strongly typed view accessor
        new public ucArrowBlueBottom View
        {
            get
            {
                // Throws InvalidCastException if the nib's root view is not a ucArrowBlueBottom.
                return (ucArrowBlueBottom)base.View;
            }
        }
    }
}
