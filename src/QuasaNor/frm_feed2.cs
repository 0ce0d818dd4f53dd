/*
 * Window run modally: once its nib loads, closing it calls StopModal so the caller's modal loop
 * returns; setParent records the owning ucProject.
 */
using System;

using Foundation;
using AppKit;
using CoreGraphics;

namespace QuasaNor
{
	public partial class frm_feed2 : NSWindow
	{
		
		private ucProject _parent;

		void Handle_WillClose (object sender, EventArgs e)
		{
			// StopModal ends whichever modal session is current, not specifically one for this
			// window.
			NSApplication.SharedApplication.StopModal ();
		}
		public frm_feed2 (IntPtr handle) : base (handle)
		{
		}

		[Export ("initWithCoder:")]
		public frm_feed2(NSCoder coder) : base(coder)
		{
		}

		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();
			WillClose += Handle_WillClose;
		}

		public void setParent(ucProject p)
		{
			this._parent = p;
		}

		public void updateProjectInfo()
		{
		}

	}
}
