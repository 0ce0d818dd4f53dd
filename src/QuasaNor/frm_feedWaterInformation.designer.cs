using Foundation;

namespace QuasaNor
{
	partial class frm_feedWaterInformation
	{
		[Outlet]
		AppKit.NSButton btn_balanceIonSelection { get; set; }

		[Outlet]
		AppKit.NSButton btn_cancel { get; set; }

		[Outlet]
		AppKit.NSButton btn_edit { get; set; }

		[Outlet]
		AppKit.NSButton btn_save { get; set; }

		[Outlet]
		AppKit.NSButton btnAddNew { get; set; }

		[Outlet]
		AppKit.NSComboBox cbFeedWaterType { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_B { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_Ba { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_Br { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_Ca { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_chargeBalance { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_Cl { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_CO3 { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_F { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_feedWaterInformation { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_feedWaterIonicComposition { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_feedWaterType { get; set; }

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
		AppKit.NSTextField lbl_SiO2 { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_SO4 { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_Sr { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_topUnit { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_totalDissolvedSolid { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_TotalOsmaticPressure { get; set; }

		[Outlet]
		BobsTextField txt_BaBalanced { get; set; }

		[Outlet]
		BobsTextField txt_BaCaco3 { get; set; }

		[Outlet]
		BobsTextField txt_Bappm { get; set; }

		[Outlet]
		BobsTextField txt_BBalanced { get; set; }

		[Outlet]
		BobsTextField txt_BCaco3 { get; set; }

		[Outlet]
		BobsTextField txt_Bppm { get; set; }

		[Outlet]
		BobsTextField txt_BrBalanced { get; set; }

		[Outlet]
		BobsTextField txt_BrCaco3 { get; set; }

		[Outlet]
		BobsTextField txt_Brppm { get; set; }

		[Outlet]
		BobsTextField txt_CaBalanced { get; set; }

		[Outlet]
		BobsTextField txt_CaCaco3 { get; set; }

		[Outlet]
		BobsTextField txt_Cappm { get; set; }

		[Outlet]
		BobsTextField txt_cb { get; set; }

		[Outlet]
		BobsTextField txt_chargeBalance { get; set; }

		[Outlet]
		BobsTextField txt_ClBalanced { get; set; }

		[Outlet]
		BobsTextField txt_ClCaco3 { get; set; }

		[Outlet]
		BobsTextField txt_Clppm { get; set; }

		[Outlet]
		BobsTextField txt_CO3Balanced { get; set; }

		[Outlet]
		BobsTextField txt_CO3Caco3 { get; set; }

		[Outlet]
		BobsTextField txt_CO3ppm { get; set; }

		[Outlet]
		BobsTextField txt_FBalanced { get; set; }

		[Outlet]
		BobsTextField txt_FCaco3 { get; set; }

		[Outlet]
		BobsTextField txt_FeBalanced { get; set; }

		[Outlet]
		BobsTextField txt_FeCaco3 { get; set; }

		[Outlet]
		BobsTextField txt_Feppm { get; set; }

		[Outlet]
		BobsTextField txt_Fppm { get; set; }

		[Outlet]
		BobsTextField txt_HCO3Balanced { get; set; }

		[Outlet]
		BobsTextField txt_HCO3Caco3 { get; set; }

		[Outlet]
		BobsTextField txt_HCO3ppm { get; set; }

		[Outlet]
		BobsTextField txt_KBalanced { get; set; }

		[Outlet]
		BobsTextField txt_KCaco3 { get; set; }

		[Outlet]
		BobsTextField txt_Kppm { get; set; }

		[Outlet]
		BobsTextField txt_MgBalanced { get; set; }

		[Outlet]
		BobsTextField txt_MgCaco3 { get; set; }

		[Outlet]
		BobsTextField txt_Mgppm { get; set; }

		[Outlet]
		BobsTextField txt_NaBalanced { get; set; }

		[Outlet]
		BobsTextField txt_NaCaco3 { get; set; }

		[Outlet]
		BobsTextField txt_Nappm { get; set; }

		[Outlet]
		BobsTextField txt_NH4Balanced { get; set; }

		[Outlet]
		BobsTextField txt_NH4Caco3 { get; set; }

		[Outlet]
		BobsTextField txt_NH4ppm { get; set; }

		[Outlet]
		BobsTextField txt_NO3Balanced { get; set; }

		[Outlet]
		BobsTextField txt_NO3Caco3 { get; set; }

		[Outlet]
		BobsTextField txt_NO3ppm { get; set; }

		[Outlet]
		BobsTextField txt_PO4Balanced { get; set; }

		[Outlet]
		BobsTextField txt_PO4Caco3 { get; set; }

		[Outlet]
		BobsTextField txt_PO4ppm { get; set; }

		[Outlet]
		BobsTextField txt_SiO2Balanced { get; set; }

		[Outlet]
		BobsTextField txt_SiO2Caco3 { get; set; }

		[Outlet]
		BobsTextField txt_SiO2ppm { get; set; }

		[Outlet]
		BobsTextField txt_SO4Balanced { get; set; }

		[Outlet]
		BobsTextField txt_SO4Caco3 { get; set; }

		[Outlet]
		BobsTextField txt_SO4ppm { get; set; }

		[Outlet]
		BobsTextField txt_SrBalanced { get; set; }

		[Outlet]
		BobsTextField txt_SrCaco3 { get; set; }

		[Outlet]
		BobsTextField txt_Srppm { get; set; }

		[Outlet]
		BobsTextField txt_tds { get; set; }

		[Outlet]
		BobsTextField txt_top { get; set; }

		[Outlet]
		BobsTextField txt_totalDissolvedSolid { get; set; }

		[Outlet]
		BobsTextField txt_totalOsmoticPressure { get; set; }

		[Action ("btnAddNew_Clicked:")]
		partial void btnAddNew_Clicked (Foundation.NSObject sender);

		[Action ("btnCancel_Clicked:")]
		partial void btnCancel_Clicked (Foundation.NSObject sender);

		[Action ("btnEdit_Clicked:")]
		partial void btnEdit_Clicked (Foundation.NSObject sender);

		[Action ("btnSave_Clicked:")]
		partial void btnSave_Clicked (Foundation.NSObject sender);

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

			if (btn_balanceIonSelection != null) {
				btn_balanceIonSelection.Dispose ();
				btn_balanceIonSelection = null;
			}

			if (btn_cancel != null) {
				btn_cancel.Dispose ();
				btn_cancel = null;
			}

			if (btn_edit != null) {
				btn_edit.Dispose ();
				btn_edit = null;
			}

			if (btn_save != null) {
				btn_save.Dispose ();
				btn_save = null;
			}

			if (btnAddNew != null) {
				btnAddNew.Dispose ();
				btnAddNew = null;
			}

			if (cbFeedWaterType != null) {
				cbFeedWaterType.Dispose ();
				cbFeedWaterType = null;
			}

			if (lbl_chargeBalance != null) {
				lbl_chargeBalance.Dispose ();
				lbl_chargeBalance = null;
			}

			if (lbl_feedWaterInformation != null) {
				lbl_feedWaterInformation.Dispose ();
				lbl_feedWaterInformation = null;
			}

			if (lbl_feedWaterIonicComposition != null) {
				lbl_feedWaterIonicComposition.Dispose ();
				lbl_feedWaterIonicComposition = null;
			}

			if (lbl_feedWaterType != null) {
				lbl_feedWaterType.Dispose ();
				lbl_feedWaterType = null;
			}

			if (lbl_topUnit != null) {
				lbl_topUnit.Dispose ();
				lbl_topUnit = null;
			}

			if (lbl_totalDissolvedSolid != null) {
				lbl_totalDissolvedSolid.Dispose ();
				lbl_totalDissolvedSolid = null;
			}

			if (lbl_TotalOsmaticPressure != null) {
				lbl_TotalOsmaticPressure.Dispose ();
				lbl_TotalOsmaticPressure = null;
			}

			if (txt_BaBalanced != null) {
				txt_BaBalanced.Dispose ();
				txt_BaBalanced = null;
			}

			if (txt_BaCaco3 != null) {
				txt_BaCaco3.Dispose ();
				txt_BaCaco3 = null;
			}

			if (txt_Bappm != null) {
				txt_Bappm.Dispose ();
				txt_Bappm = null;
			}

			if (txt_BBalanced != null) {
				txt_BBalanced.Dispose ();
				txt_BBalanced = null;
			}

			if (txt_BCaco3 != null) {
				txt_BCaco3.Dispose ();
				txt_BCaco3 = null;
			}

			if (txt_Bppm != null) {
				txt_Bppm.Dispose ();
				txt_Bppm = null;
			}

			if (txt_BrBalanced != null) {
				txt_BrBalanced.Dispose ();
				txt_BrBalanced = null;
			}

			if (txt_BrCaco3 != null) {
				txt_BrCaco3.Dispose ();
				txt_BrCaco3 = null;
			}

			if (txt_Brppm != null) {
				txt_Brppm.Dispose ();
				txt_Brppm = null;
			}

			if (txt_CaBalanced != null) {
				txt_CaBalanced.Dispose ();
				txt_CaBalanced = null;
			}

			if (txt_CaCaco3 != null) {
				txt_CaCaco3.Dispose ();
				txt_CaCaco3 = null;
			}

			if (txt_Cappm != null) {
				txt_Cappm.Dispose ();
				txt_Cappm = null;
			}

			if (txt_cb != null) {
				txt_cb.Dispose ();
				txt_cb = null;
			}

			if (txt_chargeBalance != null) {
				txt_chargeBalance.Dispose ();
				txt_chargeBalance = null;
			}

			if (txt_ClBalanced != null) {
				txt_ClBalanced.Dispose ();
				txt_ClBalanced = null;
			}

			if (txt_ClCaco3 != null) {
				txt_ClCaco3.Dispose ();
				txt_ClCaco3 = null;
			}

			if (txt_Clppm != null) {
				txt_Clppm.Dispose ();
				txt_Clppm = null;
			}

			if (txt_CO3Balanced != null) {
				txt_CO3Balanced.Dispose ();
				txt_CO3Balanced = null;
			}

			if (txt_CO3Caco3 != null) {
				txt_CO3Caco3.Dispose ();
				txt_CO3Caco3 = null;
			}

			if (txt_CO3ppm != null) {
				txt_CO3ppm.Dispose ();
				txt_CO3ppm = null;
			}

			if (txt_FBalanced != null) {
				txt_FBalanced.Dispose ();
				txt_FBalanced = null;
			}

			if (txt_FCaco3 != null) {
				txt_FCaco3.Dispose ();
				txt_FCaco3 = null;
			}

			if (txt_FeBalanced != null) {
				txt_FeBalanced.Dispose ();
				txt_FeBalanced = null;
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

			if (txt_HCO3Balanced != null) {
				txt_HCO3Balanced.Dispose ();
				txt_HCO3Balanced = null;
			}

			if (txt_HCO3Caco3 != null) {
				txt_HCO3Caco3.Dispose ();
				txt_HCO3Caco3 = null;
			}

			if (txt_HCO3ppm != null) {
				txt_HCO3ppm.Dispose ();
				txt_HCO3ppm = null;
			}

			if (txt_KBalanced != null) {
				txt_KBalanced.Dispose ();
				txt_KBalanced = null;
			}

			if (txt_KCaco3 != null) {
				txt_KCaco3.Dispose ();
				txt_KCaco3 = null;
			}

			if (txt_Kppm != null) {
				txt_Kppm.Dispose ();
				txt_Kppm = null;
			}

			if (txt_MgBalanced != null) {
				txt_MgBalanced.Dispose ();
				txt_MgBalanced = null;
			}

			if (txt_MgCaco3 != null) {
				txt_MgCaco3.Dispose ();
				txt_MgCaco3 = null;
			}

			if (txt_Mgppm != null) {
				txt_Mgppm.Dispose ();
				txt_Mgppm = null;
			}

			if (txt_NaBalanced != null) {
				txt_NaBalanced.Dispose ();
				txt_NaBalanced = null;
			}

			if (txt_NaCaco3 != null) {
				txt_NaCaco3.Dispose ();
				txt_NaCaco3 = null;
			}

			if (txt_Nappm != null) {
				txt_Nappm.Dispose ();
				txt_Nappm = null;
			}

			if (txt_NH4Balanced != null) {
				txt_NH4Balanced.Dispose ();
				txt_NH4Balanced = null;
			}

			if (txt_NH4Caco3 != null) {
				txt_NH4Caco3.Dispose ();
				txt_NH4Caco3 = null;
			}

			if (txt_NH4ppm != null) {
				txt_NH4ppm.Dispose ();
				txt_NH4ppm = null;
			}

			if (txt_NO3Balanced != null) {
				txt_NO3Balanced.Dispose ();
				txt_NO3Balanced = null;
			}

			if (txt_NO3Caco3 != null) {
				txt_NO3Caco3.Dispose ();
				txt_NO3Caco3 = null;
			}

			if (txt_NO3ppm != null) {
				txt_NO3ppm.Dispose ();
				txt_NO3ppm = null;
			}

			if (txt_PO4Balanced != null) {
				txt_PO4Balanced.Dispose ();
				txt_PO4Balanced = null;
			}

			if (txt_PO4Caco3 != null) {
				txt_PO4Caco3.Dispose ();
				txt_PO4Caco3 = null;
			}

			if (txt_PO4ppm != null) {
				txt_PO4ppm.Dispose ();
				txt_PO4ppm = null;
			}

			if (txt_SiO2Balanced != null) {
				txt_SiO2Balanced.Dispose ();
				txt_SiO2Balanced = null;
			}

			if (txt_SiO2Caco3 != null) {
				txt_SiO2Caco3.Dispose ();
				txt_SiO2Caco3 = null;
			}

			if (txt_SiO2ppm != null) {
				txt_SiO2ppm.Dispose ();
				txt_SiO2ppm = null;
			}

			if (txt_SO4Balanced != null) {
				txt_SO4Balanced.Dispose ();
				txt_SO4Balanced = null;
			}

			if (txt_SO4Caco3 != null) {
				txt_SO4Caco3.Dispose ();
				txt_SO4Caco3 = null;
			}

			if (txt_SO4ppm != null) {
				txt_SO4ppm.Dispose ();
				txt_SO4ppm = null;
			}

			if (txt_SrBalanced != null) {
				txt_SrBalanced.Dispose ();
				txt_SrBalanced = null;
			}

			if (txt_SrCaco3 != null) {
				txt_SrCaco3.Dispose ();
				txt_SrCaco3 = null;
			}

			if (txt_Srppm != null) {
				txt_Srppm.Dispose ();
				txt_Srppm = null;
			}

			if (txt_tds != null) {
				txt_tds.Dispose ();
				txt_tds = null;
			}

			if (txt_top != null) {
				txt_top.Dispose ();
				txt_top = null;
			}

			if (txt_totalDissolvedSolid != null) {
				txt_totalDissolvedSolid.Dispose ();
				txt_totalDissolvedSolid = null;
			}

			if (txt_totalOsmoticPressure != null) {
				txt_totalOsmoticPressure.Dispose ();
				txt_totalOsmoticPressure = null;
			}
		}
	}
}
