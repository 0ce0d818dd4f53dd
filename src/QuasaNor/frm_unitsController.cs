/*
 * Loads the "frm_units" nib through its parameterless constructor and exposes the loaded window as
 * a frm_units.
 */
using System;
using Foundation;
using AppKit;

namespace QuasaNor
{
	[Register("frm_unitsController")]
	public class frm_unitsController : NSWindowController
	{
		public frm_unitsController(IntPtr handle) : base(handle)
		{
		}

		[Export("initWithCoder:")]
		public frm_unitsController(NSCoder coder) : base(coder)
		{
		}

		public frm_unitsController() : base("frm_units")
		{
		}

		public override void AwakeFromNib ()
		{
			base.AwakeFromNib();
		}

		/// <summary>
		/// The cast throws if the nib's window is not a frm_units.
		/// </summary>
		public new frm_units Window
		{
			get {return (frm_units)base.Window;}
		}

		void ReleaseDesignerOutlets ()
		{
		}
	}
}
