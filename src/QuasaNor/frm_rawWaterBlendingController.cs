using System;
using AppKit;
using Foundation;

namespace QuasaNor
{
	/// <summary>
	/// Window controller that loads the frm_rawWaterBlending nib; the name must match the nib file.
	/// </summary>
	[Register ("frm_rawWaterBlendingController")]
	public class frm_rawWaterBlendingController : AppKit.NSWindowController
	{
		#region Constructors

		// Called when created from unmanaged code
		public frm_rawWaterBlendingController (IntPtr handle) : base (handle)
		{
		}
		
		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public frm_rawWaterBlendingController (NSCoder coder) : base (coder)
		{
		}
		
		// Call to load from the XIB/NIB file
		public frm_rawWaterBlendingController () : base ("frm_rawWaterBlending")
		{
		}

		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();
		}

		#endregion
		
		//strongly typed window accessor
		public new frm_rawWaterBlending Window {
			// Casts the AppKit window to the nib's window class; the cast fails if the nib's
			// window is of another class.
			get {
				return (frm_rawWaterBlending)base.Window;
			}
		}
	}
}
