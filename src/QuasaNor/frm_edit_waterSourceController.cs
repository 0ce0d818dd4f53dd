/*
 * Window controller that loads the frm_edit_waterSource nib and returns its window typed as
 * frm_edit_waterSource.
 */
using System;
using Foundation;
using AppKit;

namespace QuasaNor
{
	[Register ("frm_edit_waterSourceController")]
	public class frm_edit_waterSourceController : NSWindowController
	{
		public frm_edit_waterSourceController (IntPtr handle) : base (handle)
		{ }

		[Export ("initWithCoder:")]
		public frm_edit_waterSourceController (NSCoder coder) : base (coder)
		{ }

		/// <summary>
		/// The parameterless constructor names the nib to load.
		/// </summary>
		public frm_edit_waterSourceController () : base ("frm_edit_waterSource")
		{ }

		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();
		}

		//strongly typed window accessor
		public new frm_edit_waterSource Window {
			get {
				return (frm_edit_waterSource)base.Window;
			}
		}
	}
}
