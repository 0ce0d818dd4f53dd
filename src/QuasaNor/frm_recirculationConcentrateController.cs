using System;
using AppKit;
using Foundation;

namespace QuasaNor
{
	/// <summary>
	/// Window controller that loads the frm_recirculationConcentrate nib; the name must match the
	/// nib file.
	/// </summary>
	[Register ("frm_recirculationConcentrateController")]
	public class frm_recirculationConcentrateController : AppKit.NSWindowController
	{
		#region Constructors

		// Called when created from unmanaged code
		public frm_recirculationConcentrateController (IntPtr handle) : base (handle)
		{
		}
		
		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public frm_recirculationConcentrateController (NSCoder coder) : base (coder)
		{
		}
		
		// Call to load from the XIB/NIB file
		public frm_recirculationConcentrateController () : base ("frm_recirculationConcentrate")
		{
		}

		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();
		}

		#endregion
		
		//strongly typed window accessor
		public new frm_recirculationConcentrate Window {
			// Casts the AppKit window to the nib's window class; the cast fails if the nib's
			// window is of another class.
			get {
				return (frm_recirculationConcentrate)base.Window;
			}
		}

		void ReleaseDesignerOutlets ()
		{
		}
	}
}
