/*
 * Window controller for the frm_edit_waterTypes window. The parameterless constructor loads the
 * nib of that name, the handle and coder constructors serve native creation and unarchiving, and
 * Window returns the base window cast to frm_edit_waterTypes.
 */
using System;

using Foundation;
using AppKit;

namespace QuasaNor
{
    [Register ("frm_edit_waterTypesController")]
    public class frm_edit_waterTypesController : NSWindowController
    {
        #region Constructor

        public frm_edit_waterTypesController (IntPtr handle) : base (handle)
        {
        }
        [Export ("initWithCoder:")]
        public frm_edit_waterTypesController (NSCoder coder) : base (coder)
        {
        }
        public frm_edit_waterTypesController () : base ("frm_edit_waterTypes")
        {
        }
		public override void AwakeFromNib()
		{
			base.AwakeFromNib();
		}

		#endregion

		//strongly typed window accessor
		public new frm_edit_waterTypes Window
        {
            get
            {
                return (frm_edit_waterTypes)base.Window;
            }
        }
    }
}
