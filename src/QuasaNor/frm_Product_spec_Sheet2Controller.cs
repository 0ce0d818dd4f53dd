using System;
using AppKit;
using Foundation;

namespace QuasaNor
{
	/// <summary>
	/// Window controller that loads the frm_Product_spec_Sheet2 nib by name; the string passed to
	/// base must match the nib file name or the window will not load.
	/// </summary>
	[Register ("frm_Product_spec_Sheet2Controller")]
	public class frm_Product_spec_Sheet2Controller : AppKit.NSWindowController
	{
		#region Constructors

		// Called when created from unmanaged code
		public frm_Product_spec_Sheet2Controller (IntPtr handle) : base (handle)
		{
		}
		
		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public frm_Product_spec_Sheet2Controller (NSCoder coder) : base (coder)
		{
		}
		
		// Call to load from the XIB/NIB file
		public frm_Product_spec_Sheet2Controller () : base ("frm_Product_spec_Sheet2")
		{
		}

		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();
		}

		#endregion
		
		//strongly typed window accessor
		public new frm_Product_spec_Sheet2 Window {
			// Casts the AppKit window to the nib's window class; the cast fails if the nib's
			// window is of another class.
			get {
				return (frm_Product_spec_Sheet2)base.Window;
			}
		}
	}
}
