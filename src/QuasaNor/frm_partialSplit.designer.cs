using Foundation;

namespace QuasaNor
{
	partial class frm_partialSplit
	{
		[Outlet]
		AppKit.NSButton btn_cancel { get; set; }

		[Outlet]
		AppKit.NSButton btn_save { get; set; }

		[Outlet]
		AppKit.NSComboBox cbFlowTypes { get; set; }

		[Outlet]
		AppKit.NSButton chk_useBypass { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_partial { get; set; }

		[Outlet]
		BobsTextField txt_partial { get; set; }

		[Action ("btnCancel_Clicked:")]
		partial void btnCancel_Clicked (Foundation.NSObject sender);

		[Action ("btnSave_Clicked:")]
		partial void btnSave_Clicked (Foundation.NSObject sender);

		void ReleaseDesignerOutlets ()
		{
			if (btn_cancel != null) {
				btn_cancel.Dispose ();
				btn_cancel = null;
			}

			if (btn_save != null) {
				btn_save.Dispose ();
				btn_save = null;
			}

			if (chk_useBypass != null) {
				chk_useBypass.Dispose ();
				chk_useBypass = null;
			}

			if (lbl_partial != null) {
				lbl_partial.Dispose ();
				lbl_partial = null;
			}

			if (txt_partial != null) {
				txt_partial.Dispose ();
				txt_partial = null;
			}

			if (cbFlowTypes != null) {
				cbFlowTypes.Dispose ();
				cbFlowTypes = null;
			}
		}
	}
}
