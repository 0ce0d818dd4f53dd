using System;
using Foundation;
using AppKit;

namespace QuasaNor
{
	/// <summary>
	/// Frm capture window controller.
	/// </summary>
    [Register ("frm_captureWindowController")]
     public class frm_captureWindowController : NSWindowController
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="QuasaNor.frm_captureWindowController"/> class.
		/// </summary>
		/// <param name="handle">Handle.</param>
        public frm_captureWindowController (IntPtr handle) : base (handle)
        {
        }
        /// <summary>
        /// The Export makes this constructor the one the runtime calls when a nib decodes the
        /// controller with initWithCoder.
        /// </summary>
        [Export ("initWithCoder:")]
		/// <summary>
		/// Initializes a new instance of the <see cref="QuasaNor.frm_captureWindowController"/> class.
		/// </summary>
		/// <param name="coder">Coder.</param>
        public frm_captureWindowController (NSCoder coder) : base (coder)
        {
        }
		/// <summary>
		/// Initializes a new instance of the <see cref="QuasaNor.frm_captureWindowController"/> class.
		/// </summary>
        public frm_captureWindowController () : base ("frm_captureWindow")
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
        public new frm_captureWindow Window {
			get {
                // The cast throws if the frm_captureWindow nib's window is of another class, so
                // the nib and this type must agree.
                return (frm_captureWindow) base.Window;
			}
		}
    }
}
