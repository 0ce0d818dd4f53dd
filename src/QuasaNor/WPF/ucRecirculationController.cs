/*
 * View controller that loads the ucRecirculation nib from the main bundle and returns its root
 * view typed as ucRecirculation.
 */
using System;
using System.Linq;

using AppKit;
using Foundation;

namespace QuasaNor.WPF
{
    [Register("ucRecirculationController")]
    public class ucRecirculationController : NSViewController
    {
        #region Constructors

        // Called when created from unmanaged code
        public ucRecirculationController(IntPtr handle) : base(handle)
        {
            Initialize();
        }

        [Export("initWithCoder:")]
        public ucRecirculationController(NSCoder coder) : base(coder)
        {
            Initialize();
        }

        /// <summary>
        /// Constructor for code-created instances; the nib's view is created when View is first
        /// read.
        /// </summary>
        public ucRecirculationController() : base("ucRecirculation", NSBundle.MainBundle)
        {
            Initialize();
        }

        // Shared initialization code
        void Initialize()
        {
        }

        #endregion

        //strongly typed view accessor
        new public ucRecirculation View
        {
            get
            {
                // Throws InvalidCastException if the nib's root view is not a ucRecirculation.
                return (ucRecirculation)base.View;
            }
        }
    }
}
