using System;
using Foundation;
using AppKit;
using CoreGraphics;

namespace QuasaNor
{
	/// <summary>
	/// Frm capture window.
	/// </summary>
    [Register ("frmCaptureWindow")]
     public class frmCaptureWindow : NSWindow
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="QuasaNor.frmCaptureWindow"/> class.
		/// </summary>
		/// <param name="handle">Handle.</param>
        public frmCaptureWindow (IntPtr handle) : base (handle)
        {
        }
        /// <summary>
        /// The Export makes this constructor the one the runtime calls when a nib decodes the
        /// window with initWithCoder.
        /// </summary>
        [Export ("initWithCoder:")]
		/// <summary>
		/// Initializes a new instance of the <see cref="QuasaNor.frmCaptureWindow"/> class.
		/// </summary>
		/// <param name="coder">Coder.</param>
        public frmCaptureWindow (NSCoder coder) : base (coder)
        {
        }

		/// <summary>
		/// Awakes from nib.
		/// </summary>
		public override void AwakeFromNib ()
		{
			// Keep the base call first so AppKit finishes its own nib wiring before any setup
			// added here runs.
			base.AwakeFromNib ();
		}
    }
}
