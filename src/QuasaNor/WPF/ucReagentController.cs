/*
 * View controller that loads the ucReagent nib from the main bundle and returns its root view
 * typed as ucReagent; its ReleaseDesignerOutlets has nothing to release.
 */
using System;
using System.Linq;

using AppKit;
using Foundation;

namespace QuasaNor.WPF
{
    [Register("ucReagentController")]
    public class ucReagentController : NSViewController
    {
        #region Constructors

        // Called when created from unmanaged code
        public ucReagentController(IntPtr handle) : base(handle)
        {
            Initialize();
        }

        [Export("initWithCoder:")]
        public ucReagentController(NSCoder coder) : base(coder)
        {
            Initialize();
        }

        /// <summary>
        /// Constructor for code-created instances; the nib's view is created when View is first
        /// read.
        /// </summary>
        public ucReagentController() : base("ucReagent", NSBundle.MainBundle)
        {
            Initialize();
        }

        // Shared initialization code
        void Initialize()
        {
        }

        #endregion

        //strongly typed view accessor
        new public ucReagent View
        {
            get
            {
                // Throws InvalidCastException if the nib's root view is not a ucReagent.
                return (ucReagent)base.View;
            }
        }

        void ReleaseDesignerOutlets()
        {
        }
    }
}
