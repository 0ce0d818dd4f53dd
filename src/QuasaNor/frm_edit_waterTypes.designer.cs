using Foundation;
using System.CodeDom.Compiler;

namespace QuasaNor
{
	partial class frm_edit_waterTypes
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
		AppKit.NSTableColumn col_01 { get; set; }

		[Outlet]
		AppKit.NSTableColumn col_02 { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_B { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_Ba { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_Br { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_Ca { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_Cl { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_CO3 { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_F { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_HCO3 { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_K { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_Mg { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_Na { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_NH4 { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_NO3 { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_ppm { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_SiO2 { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_SO4 { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_Sr { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_totalDissolvedSolids { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_type { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_types { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_waterTypeName { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_waterTypes { get; set; }

		[Outlet]
		AppKit.NSTextField lblAdd { get; set; }

		[Outlet]
		AppKit.NSTextField lblDelete { get; set; }

		[Outlet]
		AppKit.NSTableColumn name { get; set; }

		[Outlet]
		AppKit.NSTableColumn no { get; set; }

		[Outlet]
		AppKit.NSButton radio_nacl { get; set; }

		[Outlet]
		AppKit.NSButton radio_tds { get; set; }

		[Outlet]
		AppKit.NSButton radio_user { get; set; }

		[Outlet]
		BobsTextField txt_BaCaco3 { get; set; }

		[Outlet]
		BobsTextField txt_Bappm { get; set; }

		[Outlet]
		BobsTextField txt_BCaco3 { get; set; }

		[Outlet]
		BobsTextField txt_Bppm { get; set; }

		[Outlet]
		BobsTextField txt_BrCaco3 { get; set; }

		[Outlet]
		BobsTextField txt_Brppm { get; set; }

		[Outlet]
		BobsTextField txt_CaCaco3 { get; set; }

		[Outlet]
		BobsTextField txt_Cappm { get; set; }

		[Outlet]
		BobsTextField txt_ClCaco3 { get; set; }

		[Outlet]
		BobsTextField txt_Clppm { get; set; }

		[Outlet]
		BobsTextField txt_CO3Caco3 { get; set; }

		[Outlet]
		BobsTextField txt_CO3ppm { get; set; }

		[Outlet]
		BobsTextField txt_FCaco3 { get; set; }

		[Outlet]
		BobsTextField txt_FeCaco3 { get; set; }

		[Outlet]
		BobsTextField txt_Feppm { get; set; }

		[Outlet]
		BobsTextField txt_Fppm { get; set; }

		[Outlet]
		BobsTextField txt_HCO3Caco3 { get; set; }

		[Outlet]
		BobsTextField txt_HCO3ppm { get; set; }

		[Outlet]
		BobsTextField txt_KCaco3 { get; set; }

		[Outlet]
		BobsTextField txt_Kppm { get; set; }

		[Outlet]
		BobsTextField txt_MgCaco3 { get; set; }

		[Outlet]
		BobsTextField txt_Mgppm { get; set; }

		[Outlet]
		BobsTextField txt_NaCaco3 { get; set; }

		[Outlet]
		BobsTextField txt_Nappm { get; set; }

		[Outlet]
		BobsTextField txt_NH4caco3 { get; set; }

		[Outlet]
		BobsTextField txt_NH4ppm { get; set; }

		[Outlet]
		BobsTextField txt_NO3Caco3 { get; set; }

		[Outlet]
		BobsTextField txt_NO3ppm { get; set; }

		[Outlet]
		BobsTextField txt_num { get; set; }

		[Outlet]
		BobsTextField txt_PO4Caco3 { get; set; }

		[Outlet]
		BobsTextField txt_PO4ppm { get; set; }

		[Outlet]
		BobsTextField txt_SiO2Caco3 { get; set; }

		[Outlet]
		BobsTextField txt_SiO2ppm { get; set; }

		[Outlet]
		BobsTextField txt_SO4Caco3 { get; set; }

		[Outlet]
		BobsTextField txt_SO4ppm { get; set; }

		[Outlet]
		BobsTextField txt_SrCaco3 { get; set; }

		[Outlet]
		BobsTextField txt_Srppm { get; set; }

		[Outlet]
		BobsTextField txt_totalDisolvedsolids { get; set; }

		[Outlet]
		BobsTextField txt_waterTypeName { get; set; }

		[Outlet]
		AppKit.NSTableView waterTypeGrid { get; set; }

		[Action ("btnAdd_Clicked:")]
		partial void btnAdd_Clicked (Foundation.NSObject sender);

		[Action ("btnClear_Clicked:")]
		partial void btnClear_Clicked (Foundation.NSObject sender);

		[Action ("btnDelete_Clicked:")]
		partial void btnDelete_Clicked (Foundation.NSObject sender);

		[Action ("btnEdit_Clicked:")]
		partial void btnEdit_Clicked (Foundation.NSObject sender);

		[Action ("changeType:")]
		partial void changeType (Foundation.NSObject sender);
		
		void ReleaseDesignerOutlets ()
		{
			if (lbl_NH4 != null) {
				lbl_NH4.Dispose ();
				lbl_NH4 = null;
			}

			if (lbl_Na != null) {
				lbl_Na.Dispose ();
				lbl_Na = null;
			}

			if (lbl_K != null) {
				lbl_K.Dispose ();
				lbl_K = null;
			}

			if (lbl_Mg != null) {
				lbl_Mg.Dispose ();
				lbl_Mg = null;
			}

			if (lbl_Ca != null) {
				lbl_Ca.Dispose ();
				lbl_Ca = null;
			}

			if (lbl_Sr != null) {
				lbl_Sr.Dispose ();
				lbl_Sr = null;
			}

			if (lbl_Ba != null) {
				lbl_Ba.Dispose ();
				lbl_Ba = null;
			}

			if (lbl_F != null) {
				lbl_F.Dispose ();
				lbl_F = null;
			}

			if (lbl_Cl != null) {
				lbl_Cl.Dispose ();
				lbl_Cl = null;
			}

			if (lbl_SO4 != null) {
				lbl_SO4.Dispose ();
				lbl_SO4 = null;
			}

			if (lbl_NO3 != null) {
				lbl_NO3.Dispose ();
				lbl_NO3 = null;
			}

			if (lbl_CO3 != null) {
				lbl_CO3.Dispose ();
				lbl_CO3 = null;
			}

			if (lbl_HCO3 != null) {
				lbl_HCO3.Dispose ();
				lbl_HCO3 = null;
			}

			if (lbl_B != null) {
				lbl_B.Dispose ();
				lbl_B = null;
			}

			if (lbl_Br != null) {
				lbl_Br.Dispose ();
				lbl_Br = null;
			}

			if (lbl_SiO2 != null) {
				lbl_SiO2.Dispose ();
				lbl_SiO2 = null;
			}

			if (col_01 != null) {
				col_01.Dispose ();
				col_01 = null;
			}

			if (col_02 != null) {
				col_02.Dispose ();
				col_02 = null;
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

			if (lbl_ppm != null) {
				lbl_ppm.Dispose ();
				lbl_ppm = null;
			}

			if (lbl_totalDissolvedSolids != null) {
				lbl_totalDissolvedSolids.Dispose ();
				lbl_totalDissolvedSolids = null;
			}

			if (lbl_type != null) {
				lbl_type.Dispose ();
				lbl_type = null;
			}

			if (lbl_types != null) {
				lbl_types.Dispose ();
				lbl_types = null;
			}

			if (lbl_waterTypeName != null) {
				lbl_waterTypeName.Dispose ();
				lbl_waterTypeName = null;
			}

			if (lbl_waterTypes != null) {
				lbl_waterTypes.Dispose ();
				lbl_waterTypes = null;
			}

			if (lblAdd != null) {
				lblAdd.Dispose ();
				lblAdd = null;
			}

			if (lblDelete != null) {
				lblDelete.Dispose ();
				lblDelete = null;
			}

			if (name != null) {
				name.Dispose ();
				name = null;
			}

			if (no != null) {
				no.Dispose ();
				no = null;
			}

			if (radio_nacl != null) {
				radio_nacl.Dispose ();
				radio_nacl = null;
			}

			if (radio_tds != null) {
				radio_tds.Dispose ();
				radio_tds = null;
			}

			if (radio_user != null) {
				radio_user.Dispose ();
				radio_user = null;
			}

			if (txt_BaCaco3 != null) {
				txt_BaCaco3.Dispose ();
				txt_BaCaco3 = null;
			}

			if (txt_Bappm != null) {
				txt_Bappm.Dispose ();
				txt_Bappm = null;
			}

			if (txt_BCaco3 != null) {
				txt_BCaco3.Dispose ();
				txt_BCaco3 = null;
			}

			if (txt_Bppm != null) {
				txt_Bppm.Dispose ();
				txt_Bppm = null;
			}

			if (txt_BrCaco3 != null) {
				txt_BrCaco3.Dispose ();
				txt_BrCaco3 = null;
			}

			if (txt_Brppm != null) {
				txt_Brppm.Dispose ();
				txt_Brppm = null;
			}

			if (txt_CaCaco3 != null) {
				txt_CaCaco3.Dispose ();
				txt_CaCaco3 = null;
			}

			if (txt_Cappm != null) {
				txt_Cappm.Dispose ();
				txt_Cappm = null;
			}

			if (txt_ClCaco3 != null) {
				txt_ClCaco3.Dispose ();
				txt_ClCaco3 = null;
			}

			if (txt_Clppm != null) {
				txt_Clppm.Dispose ();
				txt_Clppm = null;
			}

			if (txt_CO3Caco3 != null) {
				txt_CO3Caco3.Dispose ();
				txt_CO3Caco3 = null;
			}

			if (txt_CO3ppm != null) {
				txt_CO3ppm.Dispose ();
				txt_CO3ppm = null;
			}

			if (txt_FCaco3 != null) {
				txt_FCaco3.Dispose ();
				txt_FCaco3 = null;
			}

			if (txt_FeCaco3 != null) {
				txt_FeCaco3.Dispose ();
				txt_FeCaco3 = null;
			}

			if (txt_Feppm != null) {
				txt_Feppm.Dispose ();
				txt_Feppm = null;
			}

			if (txt_Fppm != null) {
				txt_Fppm.Dispose ();
				txt_Fppm = null;
			}

			if (txt_HCO3Caco3 != null) {
				txt_HCO3Caco3.Dispose ();
				txt_HCO3Caco3 = null;
			}

			if (txt_HCO3ppm != null) {
				txt_HCO3ppm.Dispose ();
				txt_HCO3ppm = null;
			}

			if (txt_KCaco3 != null) {
				txt_KCaco3.Dispose ();
				txt_KCaco3 = null;
			}

			if (txt_Kppm != null) {
				txt_Kppm.Dispose ();
				txt_Kppm = null;
			}

			if (txt_MgCaco3 != null) {
				txt_MgCaco3.Dispose ();
				txt_MgCaco3 = null;
			}

			if (txt_Mgppm != null) {
				txt_Mgppm.Dispose ();
				txt_Mgppm = null;
			}

			if (txt_NaCaco3 != null) {
				txt_NaCaco3.Dispose ();
				txt_NaCaco3 = null;
			}

			if (txt_Nappm != null) {
				txt_Nappm.Dispose ();
				txt_Nappm = null;
			}

			if (txt_NH4caco3 != null) {
				txt_NH4caco3.Dispose ();
				txt_NH4caco3 = null;
			}

			if (txt_NH4ppm != null) {
				txt_NH4ppm.Dispose ();
				txt_NH4ppm = null;
			}

			if (txt_NO3Caco3 != null) {
				txt_NO3Caco3.Dispose ();
				txt_NO3Caco3 = null;
			}

			if (txt_NO3ppm != null) {
				txt_NO3ppm.Dispose ();
				txt_NO3ppm = null;
			}

			if (txt_num != null) {
				txt_num.Dispose ();
				txt_num = null;
			}

			if (txt_PO4Caco3 != null) {
				txt_PO4Caco3.Dispose ();
				txt_PO4Caco3 = null;
			}

			if (txt_PO4ppm != null) {
				txt_PO4ppm.Dispose ();
				txt_PO4ppm = null;
			}

			if (txt_SiO2Caco3 != null) {
				txt_SiO2Caco3.Dispose ();
				txt_SiO2Caco3 = null;
			}

			if (txt_SiO2ppm != null) {
				txt_SiO2ppm.Dispose ();
				txt_SiO2ppm = null;
			}

			if (txt_SO4Caco3 != null) {
				txt_SO4Caco3.Dispose ();
				txt_SO4Caco3 = null;
			}

			if (txt_SO4ppm != null) {
				txt_SO4ppm.Dispose ();
				txt_SO4ppm = null;
			}

			if (txt_SrCaco3 != null) {
				txt_SrCaco3.Dispose ();
				txt_SrCaco3 = null;
			}

			if (txt_Srppm != null) {
				txt_Srppm.Dispose ();
				txt_Srppm = null;
			}

			if (txt_totalDisolvedsolids != null) {
				txt_totalDisolvedsolids.Dispose ();
				txt_totalDisolvedsolids = null;
			}

			if (txt_waterTypeName != null) {
				txt_waterTypeName.Dispose ();
				txt_waterTypeName = null;
			}

			if (waterTypeGrid != null) {
				waterTypeGrid.Dispose ();
				waterTypeGrid = null;
			}
		}
	}
}
