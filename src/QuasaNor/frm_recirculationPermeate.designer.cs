using Foundation;

namespace QuasaNor
{
	[Register ("frm_recirculationPermeate")]
	partial class frm_recirculationPermeate
	{
		[Outlet]
		AppKit.NSButton btn_delete { get; set; }

		[Outlet]
		AppKit.NSButton btn_save { get; set; }

		[Outlet]
		AppKit.NSComboBox cbFlowTypes { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_permeate { get; set; }

		[Outlet]
		BobsTextField txtPermeate { get; set; }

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

			if (lbl_permeate != null) {
				lbl_permeate.Dispose ();
				lbl_permeate = null;
			}

			if (txtPermeate != null) {
				txtPermeate.Dispose ();
				txtPermeate = null;
			}

			if (cbFlowTypes != null) {
				cbFlowTypes.Dispose ();
				cbFlowTypes = null;
			}
		}
	}
}
