/*
 * Window controller for frm_feed2; the parameterless constructor loads the nib named frm_feed2.
 */
using System;

using Foundation;
using AppKit;

namespace QuasaNor
{
	public partial class frm_feed2Controller : NSWindowController
	{
		public frm_feed2Controller (IntPtr handle) : base(handle)
		{
		}
		[Export ("initWithCoder:")]
		public frm_feed2Controller (NSCoder coder) : base(coder)
		{
		}

		public frm_feed2Controller () : base ("frm_feed2")
		{
		}

		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();
		}

		public new frm_feed2 Window
		{
			// The cast throws InvalidCastException if the nib's window is not a frm_feed2.
			get { return (frm_feed2)base.Window; }
		}
	}
}
