/*
 * Window controller for the frm_scalingControl nib. Its Window property returns the window cast to
 * frm_scalingControl, so setParent can be called on it.
 */
using System;

using Foundation;
using AppKit;

namespace QuasaNor
{
	public partial class frm_scalingControlController : NSWindowController
	{
		public frm_scalingControlController (IntPtr handle) : base (handle)
		{
		}
		
		[Export ("initWithCoder:")]
		public frm_scalingControlController (NSCoder coder) : base (coder)
		{
		}
		
		public frm_scalingControlController () : base ("frm_scalingControl")
		{
		}
		
		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();
		}
		
		new public frm_scalingControl Window {
			get { return (frm_scalingControl)base.Window; }
		}
	}
}
