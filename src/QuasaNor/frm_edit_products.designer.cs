using Foundation;
using System.CodeDom.Compiler;

namespace QuasaNor
{
	partial class frm_edit_products
	{
		[Outlet]
		AppKit.NSButton btn_clear { get; set; }

		[Outlet]
		AppKit.NSButton btn_delete { get; set; }

		[Outlet]
		AppKit.NSButton btn_edit { get; set; }

		[Outlet]
		AppKit.NSButton btn_save { get; set; }

		[Outlet]
		AppKit.NSComboBox cbTestConditions { get; set; }

		[Outlet]
		AppKit.NSTableColumn col_productName { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_activeArea { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_boronRejection { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_elementPermeateFlow { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_elementSize { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_feedSpacerThickness { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_productName { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_products { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_productType { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_rejection { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_testConditions { get; set; }

		[Outlet]
		AppKit.NSTextField lblAdd { get; set; }

		[Outlet]
		AppKit.NSTextField lblDelete { get; set; }

		[Outlet]
		AppKit.NSTextField lblEdit { get; set; }

		[Outlet]
		AppKit.NSTableColumn name { get; set; }

		[Outlet]
		AppKit.NSTableColumn no { get; set; }

		[Outlet]
		AppKit.NSTableView productsGrid { get; set; }

		[Outlet]
		AppKit.NSButton radio_brackishWater { get; set; }

		[Outlet]
		AppKit.NSButton radio_seaWater { get; set; }

		[Outlet]
		BobsTextField txt_activeAreaft { get; set; }

		[Outlet]
		BobsTextField txt_activeAream { get; set; }

		[Outlet]
		BobsTextField txt_boronRejection { get; set; }

		[Outlet]
		BobsTextField txt_elementSize { get; set; }

		[Outlet]
		BobsTextField txt_feedSpacer { get; set; }

		[Outlet]
		BobsTextField txt_num { get; set; }

		[Outlet]
		BobsTextField txt_permeateFlowGpd { get; set; }

		[Outlet]
		BobsTextField txt_permeateFlowmhr { get; set; }

		[Outlet]
		BobsTextField txt_productName { get; set; }

		[Outlet]
		BobsTextField txt_rejection { get; set; }

		[Action ("btnAdd_Clicked:")]
		partial void btnAdd_Clicked (Foundation.NSObject sender);

		[Action ("btnClear_Clicked:")]
		partial void btnClear_Clicked (Foundation.NSObject sender);

		[Action ("btnDelete_Clicked:")]
		partial void btnDelete_Clicked (Foundation.NSObject sender);

		[Action ("btnEdit_Clicked:")]
		partial void btnEdit_Clicked (Foundation.NSObject sender);

		[Action ("cbTestCondntionChanged:")]
		partial void cbTestCondntionChanged (Foundation.NSObject sender);

		[Action ("changeType:")]
		partial void changeType (Foundation.NSObject sender);
		
		void ReleaseDesignerOutlets ()
		{
			if (col_productName != null) {
				col_productName.Dispose ();
				col_productName = null;
			}

			if (btn_clear != null) {
				btn_clear.Dispose ();
				btn_clear = null;
			}

			if (btn_delete != null) {
				btn_delete.Dispose ();
				btn_delete = null;
			}

			if (btn_edit != null) {
				btn_edit.Dispose ();
				btn_edit = null;
			}

			if (btn_save != null) {
				btn_save.Dispose ();
				btn_save = null;
			}

			if (cbTestConditions != null) {
				cbTestConditions.Dispose ();
				cbTestConditions = null;
			}

			if (lbl_activeArea != null) {
				lbl_activeArea.Dispose ();
				lbl_activeArea = null;
			}

			if (lbl_boronRejection != null) {
				lbl_boronRejection.Dispose ();
				lbl_boronRejection = null;
			}

			if (lbl_elementPermeateFlow != null) {
				lbl_elementPermeateFlow.Dispose ();
				lbl_elementPermeateFlow = null;
			}

			if (lbl_elementSize != null) {
				lbl_elementSize.Dispose ();
				lbl_elementSize = null;
			}

			if (lbl_feedSpacerThickness != null) {
				lbl_feedSpacerThickness.Dispose ();
				lbl_feedSpacerThickness = null;
			}

			if (lbl_productName != null) {
				lbl_productName.Dispose ();
				lbl_productName = null;
			}

			if (lbl_products != null) {
				lbl_products.Dispose ();
				lbl_products = null;
			}

			if (lbl_productType != null) {
				lbl_productType.Dispose ();
				lbl_productType = null;
			}

			if (lbl_rejection != null) {
				lbl_rejection.Dispose ();
				lbl_rejection = null;
			}

			if (lbl_testConditions != null) {
				lbl_testConditions.Dispose ();
				lbl_testConditions = null;
			}

			if (lblAdd != null) {
				lblAdd.Dispose ();
				lblAdd = null;
			}

			if (lblDelete != null) {
				lblDelete.Dispose ();
				lblDelete = null;
			}

			if (lblEdit != null) {
				lblEdit.Dispose ();
				lblEdit = null;
			}

			if (name != null) {
				name.Dispose ();
				name = null;
			}

			if (no != null) {
				no.Dispose ();
				no = null;
			}

			if (productsGrid != null) {
				productsGrid.Dispose ();
				productsGrid = null;
			}

			if (radio_brackishWater != null) {
				radio_brackishWater.Dispose ();
				radio_brackishWater = null;
			}

			if (radio_seaWater != null) {
				radio_seaWater.Dispose ();
				radio_seaWater = null;
			}

			if (txt_activeAreaft != null) {
				txt_activeAreaft.Dispose ();
				txt_activeAreaft = null;
			}

			if (txt_activeAream != null) {
				txt_activeAream.Dispose ();
				txt_activeAream = null;
			}

			if (txt_boronRejection != null) {
				txt_boronRejection.Dispose ();
				txt_boronRejection = null;
			}

			if (txt_elementSize != null) {
				txt_elementSize.Dispose ();
				txt_elementSize = null;
			}

			if (txt_feedSpacer != null) {
				txt_feedSpacer.Dispose ();
				txt_feedSpacer = null;
			}

			if (txt_num != null) {
				txt_num.Dispose ();
				txt_num = null;
			}

			if (txt_permeateFlowGpd != null) {
				txt_permeateFlowGpd.Dispose ();
				txt_permeateFlowGpd = null;
			}

			if (txt_permeateFlowmhr != null) {
				txt_permeateFlowmhr.Dispose ();
				txt_permeateFlowmhr = null;
			}

			if (txt_productName != null) {
				txt_productName.Dispose ();
				txt_productName = null;
			}

			if (txt_rejection != null) {
				txt_rejection.Dispose ();
				txt_rejection = null;
			}
		}
	}
}
