/*
 * Window controller for the frm_edit_products window. The parameterless constructor loads the nib
 * of that name, and Window returns the loaded window cast to frm_edit_products.
 */
using System;
using Foundation;
using AppKit;
using SoltaVo;

namespace QuasaNor
{
    #region Windows

	[Register("frm_edit_productsController")]
	public class frm_edit_productsController : NSWindowController
	{
		#region Constructors
		public frm_edit_productsController(IntPtr handle) : base(handle)
		{
		}

		[Export("initWithCoder:")]
		public frm_edit_productsController(NSCoder coder) : base(coder)
		{
		}

		public frm_edit_productsController() : base("frm_edit_products")
		{
		}
		#endregion

		//strongly typed window accessor
		public new frm_edit_products Window
		{
			// The cast throws InvalidCastException if the nib's window is of another class.
			get { return (frm_edit_products)base.Window; }
		}

		public override void AwakeFromNib()
		{
			base.AwakeFromNib();
		}
	}

    #endregion
}
