/*
 * View controller that loads the ucTank nib from the main bundle and returns its root view typed
 * as ucTank.
 */
using System;
using System.Linq;

using AppKit;
using Foundation;

namespace QuasaNor.WPF
{
    [Register("ucTankController")]
    public class ucTankController : NSViewController
    {
        #region Constructors

        // Called when created from unmanaged code
        public ucTankController(IntPtr handle) : base(handle)
        {
            Initialize();
        }

        [Export("initWithCoder:")]
        public ucTankController(NSCoder coder) : base(coder)
        {
            Initialize();
        }

        /// <summary>
        /// Constructor for code-created instances; the nib's view is created when View is first
        /// read.
        /// </summary>
        public ucTankController() : base("ucTank", NSBundle.MainBundle)
        {
            Initialize();
        }

        // Shared initialization code
        void Initialize()
        {
        }

        #endregion

        //strongly typed view accessor
        new public ucTank View
        {
            get
            {
                // Throws InvalidCastException if the nib's root view is not a ucTank.
                return (ucTank)base.View;
            }
        }
}
}
