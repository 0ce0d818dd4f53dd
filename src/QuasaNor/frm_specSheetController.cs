using System;
using Foundation;
using AppKit;

namespace QuasaNor
{
	/// <summary>
	/// Frm spec sheet controller.
	/// </summary>
	[Register("frm_specSheetController")]
	public class frm_specSheetController : NSWindowController
	{
		#region Constructors

		// Called when created from unmanaged code
		public frm_specSheetController(IntPtr handle) : base(handle)
		{
		}

		// Called when created directly from a XIB file
		[Export("initWithCoder:")]
		public frm_specSheetController(NSCoder coder) : base(coder)
		{
		}

		// Call to load from the XIB/NIB file
        public frm_specSheetController() : base("frm_specSheet")
        {
        }

		//AwakeFromNib is called when the NIB is loaded
		public override void AwakeFromNib()
		{
			// Keep the base call first so AppKit finishes its own nib wiring before any setup
			// added here runs.
			base.AwakeFromNib();
		}

		//strongly typed window accessor
		public new frm_specSheet Window
		{
			get
			{
				// The cast throws if the frm_specSheet nib's window is of another class, so the
				// nib and this type must agree.
				return (frm_specSheet)base.Window;
			}
		}
		#endregion
	}
}
