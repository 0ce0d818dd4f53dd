using System;
using Foundation;
using AppKit;

namespace QuasaNor
{
	/// <summary>
	/// Frm wizard form controller.
	/// </summary>
	[Register ("frm_wizardFormController")]
	public class frm_wizardFormController : NSWindowController
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="QuasaNor.frm_wizardFormController"/> class.
		/// </summary>
		/// <param name="handle">Handle.</param>
		public frm_wizardFormController (IntPtr handle) : base (handle)
		{
		}
		/// <summary>
		/// The Export makes this constructor the one the runtime calls when a nib decodes the
		/// controller with initWithCoder.
		/// </summary>
		[Export ("initWithCoder:")]
		/// <summary>
		/// Initializes a new instance of the <see cref="QuasaNor.frm_wizardFormController"/> class.
		/// </summary>
		/// <param name="coder">Coder.</param>
		public frm_wizardFormController (NSCoder coder) : base (coder)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="QuasaNor.frm_wizardFormController"/> class.
		/// </summary>
		public frm_wizardFormController () : base ("frm_wizardForm")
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

		//strongly typed window accessor
		public new frm_wizardForm Window {
			get {
				// The cast throws if the frm_wizardForm nib's window is of another class, so the
				// nib and this type must agree.
				return (frm_wizardForm) base.Window;
			}
		}
	}
}
