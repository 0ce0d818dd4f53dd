using Foundation;
using System;
using System.CodeDom.Compiler;
using System.Linq;
using AppKit;

namespace QuasaNor
{
	/// <summary>
	/// Loads the "frm_Summary" interface file, not one named after this class. Window casts the
	/// loaded window to frm_Summary and throws if it is another type.
	/// </summary>
	[Register ("frm_summary2Controller")]
	public class frm_summary2Controller : AppKit.NSWindowController
	{
		#region Constructors

		// Called when created from unmanaged code
		public frm_summary2Controller (IntPtr handle) : base (handle)
		{
		}
		
		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public frm_summary2Controller (NSCoder coder) : base (coder)
		{
		}
		
		// Call to load from the XIB/NIB file
		public frm_summary2Controller () : base ("frm_Summary")
		{
		}
		
		#endregion

		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();
		}

		//strongly typed window accessor
		public new frm_Summary Window {
			get {
				return (frm_Summary)base.Window;
			}
		}

		void ReleaseDesignerOutlets ()
		{
		}
	}
}
