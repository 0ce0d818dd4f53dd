using Foundation;

namespace QuasaNor
{
	[Register ("frm_simpleSplit")]
	partial class frm_simpleSplit
	{
		[Outlet]
		AppKit.NSButton btn_delete { get; set; }

		[Outlet]
		AppKit.NSButton btn_save { get; set; }

		[Outlet]
		AppKit.NSComboBox cbFlowTypes { get; set; }

		[Outlet]
		AppKit.NSButton chk_useBypass { get; set; }

		[Outlet]
		AppKit.NSView lbl_simple { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_simpleSplit { get; set; }

		[Outlet]
		BobsTextField txt_simple { get; set; }

		[Action ("btnDelete_Clicked:")]
		partial void btnDelete_Clicked (Foundation.NSObject sender);

		[Action ("btnSave_Clicked:")]
		partial void btnSave_Clicked (Foundation.NSObject sender);

		void ReleaseDesignerOutlets ()
		{
			if (btn_delete != null) {
				btn_delete.Dispose ();
				btn_delete = null;
			}

			if (btn_save != null) {
				btn_save.Dispose ();
				btn_save = null;
			}

			if (cbFlowTypes != null) {
				cbFlowTypes.Dispose ();
				cbFlowTypes = null;
			}

			if (chk_useBypass != null) {
				chk_useBypass.Dispose ();
				chk_useBypass = null;
			}

			if (lbl_simple != null) {
				lbl_simple.Dispose ();
				lbl_simple = null;
			}

			if (txt_simple != null) {
				txt_simple.Dispose ();
				txt_simple = null;
			}

			if (lbl_simpleSplit != null) {
				lbl_simpleSplit.Dispose ();
				lbl_simpleSplit = null;
			}
		}
	}
}
