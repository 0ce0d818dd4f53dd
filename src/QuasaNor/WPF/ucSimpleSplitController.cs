/*
 * View controller that loads the ucSimpleSplit nib from the main bundle and returns its root view
 * typed as ucSimpleSplit.
 */
using System;
using System.Linq;

using AppKit;
using Foundation;

namespace QuasaNor.WPF
{
    [Register("ucSimpleSplitController")]
    public class ucSimpleSplitController : NSViewController
    {
        #region Constructors

        // Called when created from unmanaged code
        public ucSimpleSplitController(IntPtr handle) : base(handle)
        {
            Initialize();
        }

        [Export("initWithCoder:")]
        public ucSimpleSplitController(NSCoder coder) : base(coder)
        {
            Initialize();
        }

        /// <summary>
        /// Constructor for code-created instances; the nib's view is created when View is first
        /// read.
        /// </summary>
        public ucSimpleSplitController() : base("ucSimpleSplit", NSBundle.MainBundle)
        {
            Initialize();
        }

        // Shared initialization code
        void Initialize()
        {
        }

        #endregion

        //strongly typed view accessor
        new public ucSimpleSplit View
        {
            get
            {
                // Throws InvalidCastException if the nib's root view is not a ucSimpleSplit.
                return (ucSimpleSplit)base.View;
            }
        }
    }
}
