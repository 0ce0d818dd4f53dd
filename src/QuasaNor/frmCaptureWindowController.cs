using System;
using Foundation;
using AppKit;

namespace QuasaNor
{
	/// <summary>
	/// Frm capture window controller.
	/// </summary>
    [Register ("frmCaptureWindowController")]
    public class frmCaptureWindowController : NSWindowController
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="QuasaNor.frmCaptureWindowController"/> class.
		/// </summary>
		/// <param name="handle">Handle.</param>
        public frmCaptureWindowController (IntPtr handle) : base (handle)
        {
        }
        /// <summary>
        /// The Export makes this constructor the one the runtime calls when a nib decodes the
        /// controller with initWithCoder.
        /// </summary>
        [Export ("initWithCoder:")]
		/// <summary>
		/// Initializes a new instance of the <see cref="QuasaNor.frmCaptureWindowController"/> class.
		/// </summary>
		/// <param name="coder">Coder.</param>
        public frmCaptureWindowController (NSCoder coder) : base (coder)
        {
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="QuasaNor.frmCaptureWindowController"/> class.
		/// </summary>
        public frmCaptureWindowController () : base ("frmCaptureWindow")
        {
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

		//strongly typed window accessor
        public new frmCaptureWindow Window {
			get {
                // The cast throws if the frmCaptureWindow nib's window is of another class, so the
                // nib and this type must agree.
                return (frmCaptureWindow) base.Window;
			}
		}
    }
}
