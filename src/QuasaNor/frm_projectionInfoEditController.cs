using System;
using AppKit;
using Foundation;

namespace QuasaNor
{
	/// <summary>
	/// Window controller that loads the frm_projectionInfoEdit nib; the name must match the nib
	/// file.
	/// </summary>
	[Register ("frm_projectionInfoEditController")]
	public class frm_projectionInfoEditController : AppKit.NSWindowController
	{
		#region Constructors

		// Called when created from unmanaged code
		public frm_projectionInfoEditController (IntPtr handle) : base (handle)
		{
		}
		
		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public frm_projectionInfoEditController (NSCoder coder) : base (coder)
		{
		}
		
		// Call to load from the XIB/NIB file
		public frm_projectionInfoEditController () : base ("frm_projectionInfoEdit")
		{
		}

		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();
		}

		#endregion
		
		//strongly typed window accessor
		public new frm_projectionInfoEdit Window {
			// Casts the AppKit window to the nib's window class; the cast fails if the nib's
			// window is of another class.
			get {
				return (frm_projectionInfoEdit)base.Window;
			}
		}
	}
}
