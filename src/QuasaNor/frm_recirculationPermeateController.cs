/*
 * Window controller that loads the frm_recirculationPermeate nib through its parameterless
 * constructor. It re-exposes Window with the concrete window type, so callers can reach
 * setPassIndex and setParent.
 */
using System;

using Foundation;
using AppKit;

namespace QuasaNor
{
	public partial class frm_recirculationPermeateController : NSWindowController
	{
		public frm_recirculationPermeateController (IntPtr handle) : base (handle)
		{
		}
		
		[Export ("initWithCoder:")]
		public frm_recirculationPermeateController (NSCoder coder) : base (coder)
		{
		}
		
		public frm_recirculationPermeateController () : base ("frm_recirculationPermeate")
		{
		}
		
		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();
		}
		
		new public frm_recirculationPermeate Window {
			get { return (frm_recirculationPermeate)base.Window; }
		}
	}
}
