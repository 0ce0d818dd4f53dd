/*
 * Window controller for the frm_simpleSplit nib, exposing its window as frm_simpleSplit for
 * setPassIndex and setParent calls.
 */
using System;

using Foundation;
using AppKit;

namespace QuasaNor
{
	public partial class frm_simpleSplitController : NSWindowController
	{
		public frm_simpleSplitController (IntPtr handle) : base (handle)
		{
		}
		
		[Export ("initWithCoder:")]
		public frm_simpleSplitController (NSCoder coder) : base (coder)
		{
		}
		
		public frm_simpleSplitController () : base ("frm_simpleSplit")
		{
		}
		
		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();
		}
		
		new public frm_simpleSplit Window {
			get { return (frm_simpleSplit)base.Window; }
		}
	}
}
