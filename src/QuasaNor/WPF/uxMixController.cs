/*
 * View controller that loads the uxMix nib from the main bundle and returns its root view typed as
 * uxMix.
 */
using System;
using System.Linq;

using AppKit;
using Foundation;

namespace QuasaNor.WPF
{
    [Register("uxMixController")]
    public class uxMixController : NSViewController
    {
        #region Constructors

        // Called when created from unmanaged code
        public uxMixController(IntPtr handle) : base(handle)
        {
            Initialize();
        }

        [Export("initWithCoder:")]
        public uxMixController(NSCoder coder) : base(coder)
        {
            Initialize();
        }

        /// <summary>
        /// Constructor for code-created instances; the nib's view is created when View is first
        /// read.
        /// </summary>
        public uxMixController() : base("uxMix", NSBundle.MainBundle)
        {
            Initialize();
        }

        // Shared initialization code
        void Initialize()
        {
        }

        #endregion

        //strongly typed view accessor
        new public uxMix View
        {
            get
            {
                // Throws InvalidCastException if the nib's root view is not a uxMix.
                return (uxMix)base.View;
            }
        }
    }
}
