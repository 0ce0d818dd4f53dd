/*
 * Backs the view loaded from the ucStage nib and exposes its stage image-cell outlet;
 * ucStageController calls setBackground once that view has loaded.
 */
using System;
using AppKit;
using Foundation;
using CoreGraphics;


namespace QuasaNor.WPF
{
    [Register("ucStage")]
    public class ucStage : NSView
    {

        public ucStage(IntPtr handle) : base(handle)
        {
            Initialize();
        }

        [Export("initWithCoder:")]
        public ucStage(NSCoder coder) : base(coder)
        {
            Initialize();
        }

        void Initialize()
        {
        }

        /// <summary>
        /// Runs from ucStageController.ViewDidLoad, after the nib has connected outlets such as
        /// panel_stageCenterBox.
        /// </summary>
        public void setBackground()
        {
        }



        #region ------------------------------------------------- GUI DECLARATION -------------------------------------------------

        [Outlet] AppKit.NSImageCell panel_stageCenterBox { get; set; }    //stage

        #endregion

        private void ReleaseDesignerOutlets()
        {
            // The null check and the reset to null let a repeated call skip an outlet that was
            // already released.
            if (panel_stageCenterBox != null)
            {
                panel_stageCenterBox.Dispose();
                panel_stageCenterBox = null;
            }
        }
    }
}
