using Foundation;
using System;
using System.CodeDom.Compiler;
using System.Linq;
using AppKit;

namespace QuasaNor
{
	/// <summary>
	/// Controller for the About box. The parameterless constructor loads "frm_About".
	/// </summary>
	[Register ("frm_AboutController")]
	public class frm_AboutController : AppKit.NSWindowController
	{
		#region Constructors

		// Called when created from unmanaged code
		public frm_AboutController (IntPtr handle) : base (handle)
		{
		}
		
		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public frm_AboutController (NSCoder coder) : base (coder)
		{
		}
		
		// Call to load from the XIB/NIB file
		public frm_AboutController () : base ("frm_About")
		{
		}
		
		#endregion

		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();
		}

		//strongly typed window accessor
		public new frm_About Window {
			get {
				// Throws if the loaded window is not a frm_About.
				return (frm_About)base.Window;
			}
		}
	}
}
