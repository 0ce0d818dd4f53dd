using Foundation;
using System.CodeDom.Compiler;

namespace QuasaNor
{
    [Register("frm_ERD")]
    partial class frm_ERD
    {
        [Outlet]
        AppKit.NSButton btn_cancel { get; set; }

        [Outlet]
        AppKit.NSButton btn_save { get; set; }

        [Outlet]
        AppKit.NSComboBox cbERD { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_energyEfficiency { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_erdType { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_exhaustPressure { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_hpDifferential { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_leakage { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_percent_leakage { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_percent_volumetricMixing { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_percentTurboEfficiency { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_pressure1 { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_pressure2 { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_pumpEfficiency { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_turboEfficiency { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_volumetricMixing { get; set; }

        [Outlet]
        AppKit.NSBox panel_isobaric { get; set; }

        [Outlet]
        AppKit.NSBox panel_turbo { get; set; }

        [Outlet]
        BobsTextField txt_exhaustPressure { get; set; }

        [Outlet]
        BobsTextField txt_hpDifferential { get; set; }

        [Outlet]
        BobsTextField txt_leakage { get; set; }

        [Outlet]
        BobsTextField txt_pumpEfficiency { get; set; }

        [Outlet]
        BobsTextField txt_turboEfficiency { get; set; }

        [Outlet]
        BobsTextField txt_volumeticMixing { get; set; }

        [Action("btnCancel_clicked:")]
        partial void btnCancel_clicked(NSObject sender);

        [Action("btnSave_clicked:")]
        partial void btnSave_clicked(NSObject sender);

        void ReleaseDesignerOutlets()
        {
            if (cbERD != null)
            {
                cbERD.Dispose();
                cbERD = null;
            }

            if (btn_cancel != null)
            {
                btn_cancel.Dispose();
                btn_cancel = null;
            }

            if (btn_save != null)
            {
                btn_save.Dispose();
                btn_save = null;
            }

            if (lbl_energyEfficiency != null)
            {
                lbl_energyEfficiency.Dispose();
                lbl_energyEfficiency = null;
            }

            if (lbl_erdType != null)
            {
                lbl_erdType.Dispose();
                lbl_erdType = null;
            }

            if (lbl_exhaustPressure != null)
            {
                lbl_exhaustPressure.Dispose();
                lbl_exhaustPressure = null;
            }

            if (lbl_hpDifferential != null)
            {
                lbl_hpDifferential.Dispose();
                lbl_hpDifferential = null;
            }

            if (lbl_leakage != null)
            {
                lbl_leakage.Dispose();
                lbl_leakage = null;
            }

            if (lbl_pumpEfficiency != null)
            {
                lbl_pumpEfficiency.Dispose();
                lbl_pumpEfficiency = null;
            }

            if (lbl_turboEfficiency != null)
            {
                lbl_turboEfficiency.Dispose();
                lbl_turboEfficiency = null;
            }

            if (lbl_volumetricMixing != null)
            {
                lbl_volumetricMixing.Dispose();
                lbl_volumetricMixing = null;
            }

            if (txt_exhaustPressure != null)
            {
                txt_exhaustPressure.Dispose();
                txt_exhaustPressure = null;
            }

            if (txt_hpDifferential != null)
            {
                txt_hpDifferential.Dispose();
                txt_hpDifferential = null;
            }

            if (txt_leakage != null)
            {
                txt_leakage.Dispose();
                txt_leakage = null;
            }

            if (panel_isobaric != null)
            {
                panel_isobaric.Dispose();
                panel_isobaric = null;
            }

            if (panel_turbo != null)
            {
                panel_turbo.Dispose();
                panel_turbo = null;
            }

            if (txt_pumpEfficiency != null)
            {
                txt_pumpEfficiency.Dispose();
                txt_pumpEfficiency = null;
            }

            if (txt_turboEfficiency != null)
            {
                txt_turboEfficiency.Dispose();
                txt_turboEfficiency = null;
            }

            if (txt_volumeticMixing != null)
            {
                txt_volumeticMixing.Dispose();
                txt_volumeticMixing = null;
            }

            if (lbl_pressure1 != null)
            {
                lbl_pressure1.Dispose();
                lbl_pressure1 = null;
            }

            if (lbl_pressure2 != null)
            {
                lbl_pressure2.Dispose();
                lbl_pressure2 = null;
            }

            if (lbl_percentTurboEfficiency != null)
            {
                lbl_percentTurboEfficiency.Dispose();
                lbl_percentTurboEfficiency = null;
            }

            if (lbl_percent_volumetricMixing != null)
            {
                lbl_percent_volumetricMixing.Dispose();
                lbl_percent_volumetricMixing = null;
            }

            if (lbl_percent_leakage != null)
            {
                lbl_percent_leakage.Dispose();
                lbl_percent_leakage = null;
            }
        }
    }
}
