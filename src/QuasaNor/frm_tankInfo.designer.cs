using Foundation;

namespace QuasaNor
{
    [Register ("frm_tankInfo")]
    partial class frm_tankInfo
    {
        [Outlet]
        AppKit.NSButton btn_apply { get; set; }

        [Outlet]
        AppKit.NSButton btn_cancel { get; set; }

        [Outlet]
        AppKit.NSButton chk_ammonium { get; set; }

        [Outlet]
        AppKit.NSButton chk_barium { get; set; }

        [Outlet]
        AppKit.NSButton chk_bicarbonate { get; set; }

        [Outlet]
        AppKit.NSButton chk_boron { get; set; }

        [Outlet]
        AppKit.NSButton chk_bromide { get; set; }

        [Outlet]
        AppKit.NSButton chk_calcium { get; set; }

        [Outlet]
        AppKit.NSButton chk_carbonate { get; set; }

        [Outlet]
        AppKit.NSButton chk_chloride { get; set; }

        [Outlet]
        AppKit.NSButton chk_fluoride { get; set; }

        [Outlet]
        AppKit.NSButton chk_magnesium { get; set; }

        [Outlet]
        AppKit.NSButton chk_nitrate { get; set; }

        [Outlet]
        AppKit.NSButton chk_potassium { get; set; }

        [Outlet]
        AppKit.NSButton chk_sodium { get; set; }

        [Outlet]
        AppKit.NSButton chk_strontium { get; set; }

        [Outlet]
        AppKit.NSButton chk_sulfate { get; set; }

        [Outlet]
        AppKit.NSButton chk_tds { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_adjfeedWater { get; set; }

        [Outlet]
        AppKit.NSButton lbl_B { get; set; }

        [Outlet]
        AppKit.NSButton lbl_Ba { get; set; }

        [Outlet]
        AppKit.NSButton lbl_Br { get; set; }

        [Outlet]
        AppKit.NSButton lbl_Ca { get; set; }

        [Outlet]
        AppKit.NSButton lbl_Cl { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_CO2 { get; set; }

        [Outlet]
        AppKit.NSButton lbl_CO3 { get; set; }

        [Outlet]
        AppKit.NSButton lbl_F { get; set; }

        [Outlet]
        AppKit.NSButton lbl_HCO3 { get; set; }

        [Outlet]
        AppKit.NSButton lbl_K { get; set; }

        [Outlet]
        AppKit.NSButton lbl_Mg { get; set; }

        [Outlet]
        AppKit.NSButton lbl_Na { get; set; }

        [Outlet]
        AppKit.NSButton lbl_NH4 { get; set; }

        [Outlet]
        AppKit.NSButton lbl_NO3 { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_passNumber { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_permeateWater { get; set; }

        [Outlet]
        AppKit.NSView lbl_rawWater { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_rawWater2 { get; set; }

        [Outlet]
        AppKit.NSButton lbl_SiO2 { get; set; }

        [Outlet]
        AppKit.NSButton lbl_SO4 { get; set; }

        [Outlet]
        AppKit.NSButton lbl_Sr { get; set; }

        [Outlet]
        AppKit.NSButton lbl_TDS { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_text { get; set; }

        [Outlet]
        AppKit.NSButton silica { get; set; }

        [Outlet]
        BobsTextField txt_adjstCO2 { get; set; }

        [Outlet]
        BobsTextField txt_CO3 { get; set; }

        [Outlet]
        BobsTextField txt_feedB { get; set; }

        [Outlet]
        BobsTextField txt_feedBa { get; set; }

        [Outlet]
        BobsTextField txt_feedBr { get; set; }

        [Outlet]
        BobsTextField txt_feedCa { get; set; }

        [Outlet]
        BobsTextField txt_feedCl { get; set; }

        [Outlet]
        BobsTextField txt_feedCO3 { get; set; }

        [Outlet]
        BobsTextField txt_feedF { get; set; }

        [Outlet]
        BobsTextField txt_feedHCO3 { get; set; }

        [Outlet]
        BobsTextField txt_feedK { get; set; }

        [Outlet]
        BobsTextField txt_feedMg { get; set; }

        [Outlet]
        BobsTextField txt_feedNa { get; set; }

        [Outlet]
        BobsTextField txt_feedNH4 { get; set; }

        [Outlet]
        BobsTextField txt_feedNO3 { get; set; }

        [Outlet]
        BobsTextField txt_feedSiO2 { get; set; }

        [Outlet]
        BobsTextField txt_feedSO4 { get; set; }

        [Outlet]
        BobsTextField txt_feedSr { get; set; }

        [Outlet]
        BobsTextField txt_feedTDS { get; set; }

        [Outlet]
        BobsTextField txt_HCO3 { get; set; }

        [Outlet]
        BobsTextField txt_perCO2 { get; set; }

        [Outlet]
        BobsTextField txt_permeateB { get; set; }

        [Outlet]
        BobsTextField txt_permeateBa { get; set; }

        [Outlet]
        BobsTextField txt_permeateBr { get; set; }

        [Outlet]
        BobsTextField txt_permeateCa { get; set; }

        [Outlet]
        BobsTextField txt_permeateCl { get; set; }

        [Outlet]
        BobsTextField txt_permeateCO3 { get; set; }

        [Outlet]
        BobsTextField txt_permeateF { get; set; }

        [Outlet]
        BobsTextField txt_permeateHCO3 { get; set; }

        [Outlet]
        BobsTextField txt_permeateK { get; set; }

        [Outlet]
        BobsTextField txt_permeateMg { get; set; }

        [Outlet]
        BobsTextField txt_permeateNa { get; set; }

        [Outlet]
        BobsTextField txt_permeateNH4 { get; set; }

        [Outlet]
        BobsTextField txt_permeateNO3 { get; set; }

        [Outlet]
        BobsTextField txt_permeateSiO2 { get; set; }

        [Outlet]
        BobsTextField txt_permeateSO4 { get; set; }

        [Outlet]
        BobsTextField txt_permeateSr { get; set; }

        [Outlet]
        BobsTextField txt_permeateTDS { get; set; }

        [Outlet]
        BobsTextField txt_rawB { get; set; }

        [Outlet]
        BobsTextField txt_rawBa { get; set; }

        [Outlet]
        BobsTextField txt_rawBr { get; set; }

        [Outlet]
        BobsTextField txt_rawCa { get; set; }

        [Outlet]
        BobsTextField txt_rawCl { get; set; }

        [Outlet]
        BobsTextField txt_rawCO2 { get; set; }

        [Outlet]
        BobsTextField txt_rawF { get; set; }

        [Outlet]
        BobsTextField txt_rawK { get; set; }

        [Outlet]
        BobsTextField txt_rawMg { get; set; }

        [Outlet]
        BobsTextField txt_rawNa { get; set; }

        [Outlet]
        BobsTextField txt_rawNH4 { get; set; }

        [Outlet]
        BobsTextField txt_rawNO3 { get; set; }

        [Outlet]
        BobsTextField txt_rawSiO2 { get; set; }

        [Outlet]
        BobsTextField txt_rawSO4 { get; set; }

        [Outlet]
        BobsTextField txt_rawSr { get; set; }

        [Outlet]
        BobsTextField txt_rawTDS { get; set; }

        [Action ("b_clicked:")]
        partial void b_clicked (Foundation.NSObject sender);

        [Action ("ba_clicked:")]
        partial void ba_clicked (Foundation.NSObject sender);

        [Action ("br_clicked:")]
        partial void br_clicked (Foundation.NSObject sender);

        [Action ("btnCancel_clicked:")]
        partial void btnCancel_clicked (Foundation.NSObject sender);

        [Action ("btnSave_clicked:")]
        partial void btnSave_clicked (Foundation.NSObject sender);

        [Action ("ca_clicked:")]
        partial void ca_clicked (Foundation.NSObject sender);

        [Action ("cl_clicked:")]
        partial void cl_clicked (Foundation.NSObject sender);

        [Action ("co3_clicked:")]
        partial void co3_clicked (Foundation.NSObject sender);

        [Action ("f_clicked:")]
        partial void f_clicked (Foundation.NSObject sender);

        [Action ("hco3_clicked:")]
        partial void hco3_clicked (Foundation.NSObject sender);

        [Action ("k_clicked:")]
        partial void k_clicked (Foundation.NSObject sender);

        [Action ("mg_clicked:")]
        partial void mg_clicked (Foundation.NSObject sender);

        [Action ("na_clicked:")]
        partial void na_clicked (Foundation.NSObject sender);

        [Action ("nh4_clicked:")]
        partial void nh4_clicked (Foundation.NSObject sender);

        [Action ("no3_clicked:")]
        partial void no3_clicked (Foundation.NSObject sender);

        [Action ("sio2_clicked:")]
        partial void sio2_clicked (Foundation.NSObject sender);

        [Action ("so4_clicked:")]
        partial void so4_clicked (Foundation.NSObject sender);

        [Action ("tds_clicked:")]
        partial void tds_clicked (Foundation.NSObject sender);

        void ReleaseDesignerOutlets ()
        {
            if (lbl_TDS != null) {
                lbl_TDS.Dispose ();
                lbl_TDS = null;
            }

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

            if (lbl_CO2 != null) {
                lbl_CO2.Dispose ();
                lbl_CO2 = null;
            }

            if (btn_apply != null) {
                btn_apply.Dispose ();
                btn_apply = null;
            }

            if (btn_cancel != null) {
                btn_cancel.Dispose ();
                btn_cancel = null;
            }

            if (chk_ammonium != null) {
                chk_ammonium.Dispose ();
                chk_ammonium = null;
            }

            if (chk_barium != null) {
                chk_barium.Dispose ();
                chk_barium = null;
            }

            if (chk_bicarbonate != null) {
                chk_bicarbonate.Dispose ();
                chk_bicarbonate = null;
            }

            if (chk_boron != null) {
                chk_boron.Dispose ();
                chk_boron = null;
            }

            if (chk_bromide != null) {
                chk_bromide.Dispose ();
                chk_bromide = null;
            }

            if (chk_calcium != null) {
                chk_calcium.Dispose ();
                chk_calcium = null;
            }

            if (chk_carbonate != null) {
                chk_carbonate.Dispose ();
                chk_carbonate = null;
            }

            if (chk_chloride != null) {
                chk_chloride.Dispose ();
                chk_chloride = null;
            }

            if (chk_fluoride != null) {
                chk_fluoride.Dispose ();
                chk_fluoride = null;
            }

            if (chk_magnesium != null) {
                chk_magnesium.Dispose ();
                chk_magnesium = null;
            }

            if (chk_nitrate != null) {
                chk_nitrate.Dispose ();
                chk_nitrate = null;
            }

            if (chk_potassium != null) {
                chk_potassium.Dispose ();
                chk_potassium = null;
            }

            if (chk_sodium != null) {
                chk_sodium.Dispose ();
                chk_sodium = null;
            }

            if (chk_strontium != null) {
                chk_strontium.Dispose ();
                chk_strontium = null;
            }

            if (chk_sulfate != null) {
                chk_sulfate.Dispose ();
                chk_sulfate = null;
            }

            if (chk_tds != null) {
                chk_tds.Dispose ();
                chk_tds = null;
            }

            if (lbl_adjfeedWater != null) {
                lbl_adjfeedWater.Dispose ();
                lbl_adjfeedWater = null;
            }

            if (lbl_passNumber != null) {
                lbl_passNumber.Dispose ();
                lbl_passNumber = null;
            }

            if (lbl_permeateWater != null) {
                lbl_permeateWater.Dispose ();
                lbl_permeateWater = null;
            }

            if (lbl_rawWater != null) {
                lbl_rawWater.Dispose ();
                lbl_rawWater = null;
            }

            if (lbl_rawWater2 != null) {
                lbl_rawWater2.Dispose ();
                lbl_rawWater2 = null;
            }

            if (lbl_text != null) {
                lbl_text.Dispose ();
                lbl_text = null;
            }

            if (silica != null) {
                silica.Dispose ();
                silica = null;
            }

            if (txt_adjstCO2 != null) {
                txt_adjstCO2.Dispose ();
                txt_adjstCO2 = null;
            }

            if (txt_CO3 != null) {
                txt_CO3.Dispose ();
                txt_CO3 = null;
            }

            if (txt_feedB != null) {
                txt_feedB.Dispose ();
                txt_feedB = null;
            }

            if (txt_feedBa != null) {
                txt_feedBa.Dispose ();
                txt_feedBa = null;
            }

            if (txt_feedBr != null) {
                txt_feedBr.Dispose ();
                txt_feedBr = null;
            }

            if (txt_feedCa != null) {
                txt_feedCa.Dispose ();
                txt_feedCa = null;
            }

            if (txt_feedCl != null) {
                txt_feedCl.Dispose ();
                txt_feedCl = null;
            }

            if (txt_feedCO3 != null) {
                txt_feedCO3.Dispose ();
                txt_feedCO3 = null;
            }

            if (txt_feedF != null) {
                txt_feedF.Dispose ();
                txt_feedF = null;
            }

            if (txt_feedHCO3 != null) {
                txt_feedHCO3.Dispose ();
                txt_feedHCO3 = null;
            }

            if (txt_feedK != null) {
                txt_feedK.Dispose ();
                txt_feedK = null;
            }

            if (txt_feedMg != null) {
                txt_feedMg.Dispose ();
                txt_feedMg = null;
            }

            if (txt_feedNa != null) {
                txt_feedNa.Dispose ();
                txt_feedNa = null;
            }

            if (txt_feedNH4 != null) {
                txt_feedNH4.Dispose ();
                txt_feedNH4 = null;
            }

            if (txt_feedNO3 != null) {
                txt_feedNO3.Dispose ();
                txt_feedNO3 = null;
            }

            if (txt_feedSiO2 != null) {
                txt_feedSiO2.Dispose ();
                txt_feedSiO2 = null;
            }

            if (txt_feedSO4 != null) {
                txt_feedSO4.Dispose ();
                txt_feedSO4 = null;
            }

            if (txt_feedSr != null) {
                txt_feedSr.Dispose ();
                txt_feedSr = null;
            }

            if (txt_feedTDS != null) {
                txt_feedTDS.Dispose ();
                txt_feedTDS = null;
            }

            if (txt_HCO3 != null) {
                txt_HCO3.Dispose ();
                txt_HCO3 = null;
            }

            if (txt_perCO2 != null) {
                txt_perCO2.Dispose ();
                txt_perCO2 = null;
            }

            if (txt_permeateB != null) {
                txt_permeateB.Dispose ();
                txt_permeateB = null;
            }

            if (txt_permeateBa != null) {
                txt_permeateBa.Dispose ();
                txt_permeateBa = null;
            }

            if (txt_permeateBr != null) {
                txt_permeateBr.Dispose ();
                txt_permeateBr = null;
            }

            if (txt_permeateCa != null) {
                txt_permeateCa.Dispose ();
                txt_permeateCa = null;
            }

            if (txt_permeateCl != null) {
                txt_permeateCl.Dispose ();
                txt_permeateCl = null;
            }

            if (txt_permeateCO3 != null) {
                txt_permeateCO3.Dispose ();
                txt_permeateCO3 = null;
            }

            if (txt_permeateF != null) {
                txt_permeateF.Dispose ();
                txt_permeateF = null;
            }

            if (txt_permeateHCO3 != null) {
                txt_permeateHCO3.Dispose ();
                txt_permeateHCO3 = null;
            }

            if (txt_permeateK != null) {
                txt_permeateK.Dispose ();
                txt_permeateK = null;
            }

            if (txt_permeateMg != null) {
                txt_permeateMg.Dispose ();
                txt_permeateMg = null;
            }

            if (txt_permeateNa != null) {
                txt_permeateNa.Dispose ();
                txt_permeateNa = null;
            }

            if (txt_permeateNH4 != null) {
                txt_permeateNH4.Dispose ();
                txt_permeateNH4 = null;
            }

            if (txt_permeateNO3 != null) {
                txt_permeateNO3.Dispose ();
                txt_permeateNO3 = null;
            }

            if (txt_permeateSiO2 != null) {
                txt_permeateSiO2.Dispose ();
                txt_permeateSiO2 = null;
            }

            if (txt_permeateSO4 != null) {
                txt_permeateSO4.Dispose ();
                txt_permeateSO4 = null;
            }

            if (txt_permeateSr != null) {
                txt_permeateSr.Dispose ();
                txt_permeateSr = null;
            }

            if (txt_permeateTDS != null) {
                txt_permeateTDS.Dispose ();
                txt_permeateTDS = null;
            }

            if (txt_rawB != null) {
                txt_rawB.Dispose ();
                txt_rawB = null;
            }

            if (txt_rawBa != null) {
                txt_rawBa.Dispose ();
                txt_rawBa = null;
            }

            if (txt_rawBr != null) {
                txt_rawBr.Dispose ();
                txt_rawBr = null;
            }

            if (txt_rawCa != null) {
                txt_rawCa.Dispose ();
                txt_rawCa = null;
            }

            if (txt_rawCl != null) {
                txt_rawCl.Dispose ();
                txt_rawCl = null;
            }

            if (txt_rawCO2 != null) {
                txt_rawCO2.Dispose ();
                txt_rawCO2 = null;
            }

            if (txt_rawF != null) {
                txt_rawF.Dispose ();
                txt_rawF = null;
            }

            if (txt_rawK != null) {
                txt_rawK.Dispose ();
                txt_rawK = null;
            }

            if (txt_rawMg != null) {
                txt_rawMg.Dispose ();
                txt_rawMg = null;
            }

            if (txt_rawNa != null) {
                txt_rawNa.Dispose ();
                txt_rawNa = null;
            }

            if (txt_rawNH4 != null) {
                txt_rawNH4.Dispose ();
                txt_rawNH4 = null;
            }

            if (txt_rawNO3 != null) {
                txt_rawNO3.Dispose ();
                txt_rawNO3 = null;
            }

            if (txt_rawSiO2 != null) {
                txt_rawSiO2.Dispose ();
                txt_rawSiO2 = null;
            }

            if (txt_rawSO4 != null) {
                txt_rawSO4.Dispose ();
                txt_rawSO4 = null;
            }

            if (txt_rawSr != null) {
                txt_rawSr.Dispose ();
                txt_rawSr = null;
            }

            if (txt_rawTDS != null) {
                txt_rawTDS.Dispose ();
                txt_rawTDS = null;
            }
        }
    }
}
