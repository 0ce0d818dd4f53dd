using System;
using AppKit;
using Foundation;

namespace QuasaNor
{
	/// <summary>
	/// Window controller that loads the frm_product_spec_Sheet nib by name; the string passed to
	/// base must match the nib file name or the window will not load.
	/// </summary>
	[Register ("frm_product_spec_SheetController")]
	public class frm_product_spec_SheetController : AppKit.NSWindowController
	{
		#region Constructors

		// Called when created from unmanaged code
		public frm_product_spec_SheetController (IntPtr handle) : base (handle)
		{
		}
		
		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public frm_product_spec_SheetController (NSCoder coder) : base (coder)
		{
		}
		
		// Call to load from the XIB/NIB file
		public frm_product_spec_SheetController () : base ("frm_product_spec_Sheet")
		{
		}

		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();
		}

		#endregion
		
		//strongly typed window accessor
		public new frm_product_spec_Sheet Window {
			// Casts the AppKit window to the nib's window class; the cast fails if the nib's
			// window is of another class.
			get {
				return (frm_product_spec_Sheet)base.Window;
			}
		}
	}
}
