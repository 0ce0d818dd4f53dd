using System;
using Foundation;
using AppKit;

namespace QuasaNor
{
	[Register("frm_tankInfoController")]
	public class frm_tankInfoController : NSWindowController
	{
		public frm_tankInfoController(IntPtr handle) : base(handle)
		{
		}
		
		[Export("initWithCoder:")]
		public frm_tankInfoController(NSCoder coder) : base(coder)
		{
		}
		
		public frm_tankInfoController() : base("frm_tankInfo")
		{
		}
		
		public override void AwakeFromNib ()
		{
			base.AwakeFromNib();
			
		}
		
		public new frm_tankInfo Window
		{
			get {return (frm_tankInfo)base.Window;}
		}
	}
}
