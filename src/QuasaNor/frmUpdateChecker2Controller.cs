/*
 * Window controller that loads the frmUpdateChecker2 window from its nib by name and exposes it as
 * that type. frm_About uses it to call CheckVersion and then run the window modally.
 */
using Foundation;
using System;
using System.CodeDom.Compiler;
using AppKit;

namespace QuasaNor
{
	[Register ("frmUpdateChecker2Controller")]
	public class frmUpdateChecker2Controller : NSWindowController
	{
        #region Constructors
        public frmUpdateChecker2Controller (IntPtr handle) : base (handle)
		{
		}
		
		[Export ("initWithCoder:")]
		public frmUpdateChecker2Controller (NSCoder coder) : base (coder)
		{
		}
		
		public frmUpdateChecker2Controller () : base ("frmUpdateChecker2")
		{
		}
        #endregion

		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();
		}

        //strongly typed window accessor
        public new frmUpdateChecker2 Window {
			get {
				return (frmUpdateChecker2)base.Window;
			}
		}
	}
}
