/*
 * View controller that loads the ucPartialSplit nib from the main bundle and returns its root view
 * typed as ucPartialSplit; it adds no behaviour.
 */
using System;
using System.Linq;

using AppKit;
using Foundation;

namespace QuasaNor.WPF
{
    [Register("ucPartialSplitController")]
    public class ucPartialSplitController : NSViewController
    {
        #region Constructors

        // Called when created from unmanaged code
        public ucPartialSplitController(IntPtr handle) : base(handle)
        {
            Initialize();
        }

        [Export("initWithCoder:")]
        public ucPartialSplitController(NSCoder coder) : base(coder)
        {
            Initialize();
        }

        /// <summary>
        /// Constructor for code-created instances; the nib's view is created when View is first
        /// read.
        /// </summary>
        public ucPartialSplitController() : base("ucPartialSplit", NSBundle.MainBundle)
        {
            Initialize();
        }

        // Shared initialization code
        void Initialize()
        {
        }

        #endregion

        //strongly typed view accessor
        new public ucPartialSplit View
        {
            get
            {
                // Throws InvalidCastException if the nib's root view is not a ucPartialSplit.
                return (ucPartialSplit)base.View;
            }
        }
    }
}
