using System;
using Foundation;
using AppKit;
using CoreGraphics;

namespace QuasaNor
{
	/// <summary>
	/// Frm capture window.
	/// </summary>
    [Register ("frm_captureWindow")]
     public class frm_captureWindow : NSWindow
    {
        #region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="QuasaNor.frm_captureWindow"/> class.
		/// </summary>
		/// <param name="handle">Handle.</param>
        public frm_captureWindow (IntPtr handle) : base (handle)
        {
        }

        /// <summary>
        /// The Export makes this constructor the one the runtime calls when a nib decodes the
        /// window with initWithCoder.
        /// </summary>
        [Export ("initWithCoder:")]
        /// <summary>
        /// Initializes a new instance of the <see cref="QuasaNor.frm_captureWindow"/> class.
        /// </summary>
        /// <param name="coder">Coder.</param>
        public frm_captureWindow (NSCoder coder) : base (coder)
        {
        }

		/// <summary>
		/// Sets the canvas screen.
		/// </summary>
		/// <param name="view">View.</param>
		/// <param name="height">Height.</param>
        public void setCanvasScreen(NSView view,double height)
        {
            ((frm_captureWindow)(this)).SetFrame(new CGRect(this.Frame.Left, this.Frame.Top, view.Frame.Width, view.Frame.Height + 20), true);
            ((frm_captureWindow)(this)).ContentView.AddSubview(view);
            // The window is first made 20 points taller than the view, then the view is resized to
            // the window width and the given height. The view must be a ucWPFCanvas, or the cast
            // on the next line throws before capture is called.
            view.Frame = new CGRect(0,0, this.Frame.Width, height);
            ((ucWPFCanvas)(object)view).capture();
        }

        /// <summary>
        /// Awakes from nib.
        /// </summary>
        public override void AwakeFromNib ()
		{
			// Keep the base call first so AppKit finishes its own nib wiring before any setup
			// added here runs.
			base.AwakeFromNib();
		}
        #endregion
    }
}
