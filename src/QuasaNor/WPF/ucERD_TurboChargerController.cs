/*
 * View controller that loads the ucERD_turboCharger nib from the main bundle and returns its root
 * view typed as ucERD_turboCharger; it adds no behaviour.
 */
using System;
using System.Linq;

using AppKit;
using Foundation;

namespace QuasaNor.WPF
{
    [Register("ucERD_turboChargerController")]
    public class ucERD_turboChargerController : NSViewController
    {
        #region Constructors

        // Called when created from unmanaged code
        public ucERD_turboChargerController(IntPtr handle) : base(handle)
        {
            Initialize();
        }

        [Export("initWithCoder:")]
        public ucERD_turboChargerController(NSCoder coder) : base(coder)
        {
            Initialize();
        }

        /// <summary>
        /// Constructor for code-created instances; the nib's view is created when View is first
        /// read.
        /// </summary>
        public ucERD_turboChargerController() : base("ucERD_turboCharger", NSBundle.MainBundle)
        {
            Initialize();
        }

        // Shared initialization code
        void Initialize()
        {
        }

        #endregion

        //strongly typed view accessor
        new public ucERD_turboCharger View
        {
            get
            {
                // Throws InvalidCastException if the nib's root view is not a ucERD_turboCharger.
                return (ucERD_turboCharger)base.View;
            }
        }
    }
}
