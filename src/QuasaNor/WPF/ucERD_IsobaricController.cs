/*
 * View controller that loads the ucERD_isobaric nib from the main bundle and returns its root view
 * typed as ucERD_isobaric; it adds no behaviour.
 */
using System;
using System.Linq;

using AppKit;
using Foundation;

namespace QuasaNor.WPF
{
    [Register("ucERD_isobaricController")]
    public class ucERD_isobaricController : NSViewController
    {
        #region Constructors

        // Called when created from unmanaged code
        public ucERD_isobaricController(IntPtr handle) : base(handle)
        {
            Initialize();
        }

        [Export("initWithCoder:")]
        public ucERD_isobaricController(NSCoder coder) : base(coder)
        {
            Initialize();
        }

        /// <summary>
        /// Constructor for code-created instances; the nib's view is created when View is first
        /// read.
        /// </summary>
        public ucERD_isobaricController() : base("ucERD_isobaric", NSBundle.MainBundle)
        {
            Initialize();
        }

        // Shared initialization code
        void Initialize()
        {
        }

        #endregion

        //strongly typed view accessor
        new public ucERD_isobaric View
        {
            get
            {
                // Throws InvalidCastException if the nib's root view is not a ucERD_isobaric.
                return (ucERD_isobaric)base.View;
            }
        }
    }
}
