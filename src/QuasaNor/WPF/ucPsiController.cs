/*
 * View controller that loads the ucPsi nib from the main bundle and returns its root view typed as
 * ucPsi.
 */
using System;
using System.Linq;

using AppKit;
using Foundation;

namespace QuasaNor.WPF
{
    [Register("ucPsiController")]
    public class ucPsiController : NSViewController
    {
        #region Constructors

        // Called when created from unmanaged code
        public ucPsiController(IntPtr handle) : base(handle)
        {
            Initialize();
        }

        [Export("initWithCoder:")]
        public ucPsiController(NSCoder coder) : base(coder)
        {
            Initialize();
        }

        /// <summary>
        /// Constructor for code-created instances; the nib's view is created when View is first
        /// read.
        /// </summary>
        public ucPsiController() : base("ucPsi", NSBundle.MainBundle)
        {
            Initialize();
        }

        // Shared initialization code
        void Initialize()
        {
        }

        #endregion

        //strongly typed view accessor
        new public ucPsi View
        {
            get
            {
                // Throws InvalidCastException if the nib's root view is not a ucPsi.
                return (ucPsi)base.View;
            }
        }
    }
}
