namespace QuasaNor {
	using System;
	using System.CodeDom.Compiler;
	using Foundation;
	using SoltaVo;
    
    [Register ("frm_systemConfiguration")]
    public partial class frm_systemConfiguration : AppKit.NSWindow {
        
        
        [Outlet]
        private AppKit.NSBox box_2ndPass { get; set; }
        
        [Outlet]
        private AppKit.NSBox box_3rdPass { get; set; }
        
        [Outlet]
        private AppKit.NSBox box_isobaric { get; set; }
        
        [Outlet]
        private AppKit.NSBox box_turboCharger { get; set; }
        
        [Outlet]
        private AppKit.NSComboBox cb_1pass_beforeAfter { get; set; }
        
        [Outlet]
        private AppKit.NSComboBox cb_1pass_permeateFlow { get; set; }
        
        [Outlet]
        private AppKit.NSComboBox cb_1pass_permeateSplit_1 { get; set; }
        
        [Outlet]
        private AppKit.NSComboBox cb_1pass_permeateSplit_2 { get; set; }
        
        [Outlet]
        private AppKit.NSComboBox cb_1pass_recirculationFlow { get; set; }
        
        [Outlet]
        private AppKit.NSComboBox cb_1passTargetPass { get; set; }
        
        [Outlet]
        private AppKit.NSComboBox cb_2pass_beforeAfter { get; set; }
        
        [Outlet]
        private AppKit.NSComboBox cb_2pass_permeateflow { get; set; }
        
        [Outlet]
        private AppKit.NSComboBox cb_2pass_permeateSplit_1 { get; set; }
        
        [Outlet]
        private AppKit.NSComboBox cb_2pass_permeateSplit_2 { get; set; }
        
        [Outlet]
        private AppKit.NSComboBox cb_2pass_recirculationFlow { get; set; }
        
        [Outlet]
        private AppKit.NSComboBox cb_2passTargetPass { get; set; }
        
        [Outlet]
        private AppKit.NSComboBox cb_3pass_beforeAfter { get; set; }
        
        [Outlet]
        private AppKit.NSComboBox cb_3pass_permeateflow { get; set; }
        
        [Outlet]
        private AppKit.NSComboBox cb_3pass_recirculationFlow { get; set; }
        
        [Outlet]
        private AppKit.NSComboBox cb_3passTargetPass { get; set; }
        
        [Outlet]
        private AppKit.NSComboBox cbERDType { get; set; }
        
        [Outlet]
        private AppKit.NSButton chk_1pass_bypass { get; set; }
        
        [Outlet]
        private AppKit.NSButton chk_1pass_permeateSplit { get; set; }
        
        [Outlet]
        private AppKit.NSButton chk_1pass_recirculation { get; set; }
        
        [Outlet]
        private AppKit.NSButton chk_1passConc { get; set; }
        
        [Outlet]
        private AppKit.NSButton chk_1passFeed { get; set; }
        
        [Outlet]
        private AppKit.NSButton chk_1passPermeate { get; set; }
        
        [Outlet]
        private AppKit.NSButton chk_1passRec { get; set; }
        
        [Outlet]
        private AppKit.NSButton chk_2pass_bypass { get; set; }
        
        [Outlet]
        private AppKit.NSButton chk_2pass_reciculation { get; set; }
        
        [Outlet]
        private AppKit.NSButton chk_2pass_recirculation { get; set; }
        
        [Outlet]
        private AppKit.NSButton chk_2passConc { get; set; }
        
        [Outlet]
        private AppKit.NSButton chk_2passPermeate { get; set; }
        
        [Outlet]
        private AppKit.NSButton chk_2passPermeateSplit { get; set; }
        
        [Outlet]
        private AppKit.NSButton chk_2passRec { get; set; }
        
        [Outlet]
        private AppKit.NSButton chk_3pass_recirculation { get; set; }
        
        [Outlet]
        private AppKit.NSButton chk_3passConc { get; set; }
        
        [Outlet]
        private AppKit.NSButton chk_3passPermeate { get; set; }
        
        [Outlet]
        private AppKit.NSButton chk_3passRec { get; set; }
        
        [Outlet]
        private AppKit.NSButton chk_direct { get; set; }
        
        [Outlet]
        private AppKit.NSButton chk_doublePass { get; set; }
        
        [Outlet]
        private AppKit.NSButton chk_singlePass { get; set; }
        
        [Outlet]
        private AppKit.NSButton chk_triplePass { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_1stconcentrateFlow { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_1stfeedFlow { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_1stPass { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_1stpermeate { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_1stpermeateFlow { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_1stPermeateSplit { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_1strecirculation { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_1strecovery { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_1sttargetStage { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_2ndConcentrate { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_2ndConcentrateFlow { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_2ndfeedFlow { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_2ndPass { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_2ndPermeate { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_2ndpermeateFlow { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_2ndPermeateSplit { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_2ndrecirculation { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_2ndrecovery { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_2ndtargetStage { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_3rdConcentrate { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_3rdConcentrateFlow { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_3rdFeedFlow { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_3rdPass { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_3rdPermeate { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_3rdpermeateFlow { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_3rdRecirculation { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_3rdrecovery { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_3rdtargetStage { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_concentrate { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_doublePassStage { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_energyEfficiency { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_erdType { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_exhaustPressure { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_finalProduct { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_flow1 { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_flow10 { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_flow2 { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_flow3 { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_flow4 { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_flow5 { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_flow6 { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_flow7 { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_flow8 { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_flow9 { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_flowRate { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_hpDifferential { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_leakage { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_overall { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_plantCapacity { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_psi1 { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_psi2 { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_pumpEfficiency { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_singlePassStage { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_systemConfiguration { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_triplePassStage { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_turboEfficiency { get; set; }
        
        [Outlet]
        private AppKit.NSTextField lbl_volumetricMixing { get; set; }
        
        [Outlet]
        private AppKit.NSButton radio_1pass_partial { get; set; }
        
        [Outlet]
        private AppKit.NSButton radio_1pass_simple { get; set; }
        
        [Outlet]
        private AppKit.NSButton radio_2pass_partial { get; set; }
        
        [Outlet]
        private AppKit.NSButton radio_2pass_simple { get; set; }
        
        [Outlet]
        private BobsTextField txt_1stConcentrate { get; set; }
        
        [Outlet]
        private BobsTextField txt_1stConcentrateFlow { get; set; }
        
        [Outlet]
        private BobsTextField txt_1stFeedFlow { get; set; }
        
        [Outlet]
        private BobsTextField txt_1stPartial { get; set; }
        
        [Outlet]
        private BobsTextField txt_1stPassStage { get; set; }
        
        [Outlet]
        private BobsTextField txt_1stPermeate { get; set; }
        
        [Outlet]
        private BobsTextField txt_1stPermeateFlow { get; set; }
        
        [Outlet]
        private BobsTextField txt_1stRecovery { get; set; }
        
        [Outlet]
        private BobsTextField txt_1stSimple { get; set; }
        
        [Outlet]
        private BobsTextField txt_2ndConcentrate { get; set; }
        
        [Outlet]
        private BobsTextField txt_2ndConcentrateFlow { get; set; }
        
        [Outlet]
        private BobsTextField txt_2ndFeedFlow { get; set; }
        
        [Outlet]
        private BobsTextField txt_2ndPartial { get; set; }
        
        [Outlet]
        private BobsTextField txt_2ndPassStage { get; set; }
        
        [Outlet]
        private BobsTextField txt_2ndPermeate { get; set; }
        
        [Outlet]
        private BobsTextField txt_2ndPermeateFlow { get; set; }
        
        [Outlet]
        private BobsTextField txt_2ndRecovery { get; set; }
        
        [Outlet]
        private BobsTextField txt_2ndSimple { get; set; }
        
        [Outlet]
        private BobsTextField txt_3rdConcentrate { get; set; }
        
        [Outlet]
        private BobsTextField txt_3rdConcentrateFlow { get; set; }
        
        [Outlet]
        private BobsTextField txt_3rdFeedFlow { get; set; }
        
        [Outlet]
        private BobsTextField txt_3rdPassStage { get; set; }
        
        [Outlet]
        private BobsTextField txt_3rdPermeate { get; set; }
        
        [Outlet]
        private BobsTextField txt_3rdPermeateFlow { get; set; }
        
        [Outlet]
        private BobsTextField txt_3rdRecovery { get; set; }
        
        [Outlet]
        private BobsTextField txt_exhaust { get; set; }
        
        [Outlet]
        private BobsTextField txt_FinalFlowRate { get; set; }
        
        [Outlet]
        private BobsTextField txt_hp { get; set; }
        
        [Outlet]
        private BobsTextField txt_leakage { get; set; }
        
        [Outlet]
        private BobsTextField txt_Overall { get; set; }
        
        [Outlet]
        private BobsTextField txt_pump { get; set; }
        
        [Outlet]
        private BobsTextField txt_turbo { get; set; }
        
        [Outlet]
        private BobsTextField txt_volumetric { get; set; }
        
        [Action ("ChangeERDType:")]
        partial void ChangeERDType (Foundation.NSObject sender);
        
        [Action ("chk_1passPartial_clicked:")]
        partial void chk_1passPartial_clicked (Foundation.NSObject sender);
        
        [Action ("chk_1passRecirculation_Clicked:")]
        partial void chk_1passRecirculation_Clicked (Foundation.NSObject sender);
        
        [Action ("chk_1passSimple_clicked:")]
        partial void chk_1passSimple_clicked (Foundation.NSObject sender);
        
        [Action ("chk_1passSplitUse:")]
        partial void chk_1passSplitUse (Foundation.NSObject sender);
        
        [Action ("chk_2passPermeateSplit_clicked:")]
        partial void chk_2passPermeateSplit_clicked (Foundation.NSObject sender);
        
        [Action ("chk_2passRecirculation_clicked:")]
        partial void chk_2passRecirculation_clicked (Foundation.NSObject sender);
        
        [Action ("chk_3pass_recirculation_clicked:")]
        partial void chk_3pass_recirculation_clicked (Foundation.NSObject sender);
        
        [Action ("conc1_clicked:")]
        partial void conc1_clicked (Foundation.NSObject sender);
        
        [Action ("conc2_clicked:")]
        partial void conc2_clicked (Foundation.NSObject sender);
        
        [Action ("conc3_clicked:")]
        partial void conc3_clicked (Foundation.NSObject sender);
        
        [Action ("feed1_clicked:")]
        partial void feed1_clicked (Foundation.NSObject sender);
        
        [Action ("permeate1_clicked:")]
        partial void permeate1_clicked (Foundation.NSObject sender);
        
        [Action ("permeate2_clicked:")]
        partial void permeate2_clicked (Foundation.NSObject sender);
        
        [Action ("permeate3_clicked:")]
        partial void permeate3_clicked (Foundation.NSObject sender);
        
        [Action ("radio_pass1_clicked:")]
        partial void radio_pass1_clicked (Foundation.NSObject sender);
        
        [Action ("radio_pass2_clicked:")]
        partial void radio_pass2_clicked (Foundation.NSObject sender);
        
        [Action ("radio_pass3_clicked:")]
        partial void radio_pass3_clicked (Foundation.NSObject sender);
        
        [Action ("rec1_clicked:")]
        partial void rec1_clicked (Foundation.NSObject sender);
        
        [Action ("rec2_clicked:")]
        partial void rec2_clicked (Foundation.NSObject sender);
        
        [Action ("rec3_clicked:")]
        partial void rec3_clicked (Foundation.NSObject sender);
        
        void ReleaseDesignerOutlets ()
        {
            if (box_2ndPass != null) {
                box_2ndPass.Dispose ();
                box_2ndPass = null;
            }
            if (box_3rdPass != null) {
                box_3rdPass.Dispose ();
                box_3rdPass = null;
            }
            if (box_isobaric != null) {
                box_isobaric.Dispose ();
                box_isobaric = null;
            }
            if (box_turboCharger != null) {
                box_turboCharger.Dispose ();
                box_turboCharger = null;
            }
            if (cb_1pass_beforeAfter != null) {
                cb_1pass_beforeAfter.Dispose ();
                cb_1pass_beforeAfter = null;
            }
            if (cb_1pass_permeateFlow != null) {
                cb_1pass_permeateFlow.Dispose ();
                cb_1pass_permeateFlow = null;
            }
            if (cb_1pass_permeateSplit_1 != null) {
                cb_1pass_permeateSplit_1.Dispose ();
                cb_1pass_permeateSplit_1 = null;
            }
            if (cb_1pass_permeateSplit_2 != null) {
                cb_1pass_permeateSplit_2.Dispose ();
                cb_1pass_permeateSplit_2 = null;
            }
            if (cb_1pass_recirculationFlow != null) {
                cb_1pass_recirculationFlow.Dispose ();
                cb_1pass_recirculationFlow = null;
            }
            if (cb_1passTargetPass != null) {
                cb_1passTargetPass.Dispose ();
                cb_1passTargetPass = null;
            }
            if (cb_2pass_beforeAfter != null) {
                cb_2pass_beforeAfter.Dispose ();
                cb_2pass_beforeAfter = null;
            }
            if (cb_2pass_permeateflow != null) {
                cb_2pass_permeateflow.Dispose ();
                cb_2pass_permeateflow = null;
            }
            if (cb_2pass_permeateSplit_1 != null) {
                cb_2pass_permeateSplit_1.Dispose ();
                cb_2pass_permeateSplit_1 = null;
            }
            if (cb_2pass_permeateSplit_2 != null) {
                cb_2pass_permeateSplit_2.Dispose ();
                cb_2pass_permeateSplit_2 = null;
            }
            if (cb_2pass_recirculationFlow != null) {
                cb_2pass_recirculationFlow.Dispose ();
                cb_2pass_recirculationFlow = null;
            }
            if (cb_2passTargetPass != null) {
                cb_2passTargetPass.Dispose ();
                cb_2passTargetPass = null;
            }
            if (cb_3pass_beforeAfter != null) {
                cb_3pass_beforeAfter.Dispose ();
                cb_3pass_beforeAfter = null;
            }
            if (cb_3pass_permeateflow != null) {
                cb_3pass_permeateflow.Dispose ();
                cb_3pass_permeateflow = null;
            }
            if (cb_3pass_recirculationFlow != null) {
                cb_3pass_recirculationFlow.Dispose ();
                cb_3pass_recirculationFlow = null;
            }
            if (cb_3passTargetPass != null) {
                cb_3passTargetPass.Dispose ();
                cb_3passTargetPass = null;
            }
            if (cbERDType != null) {
                cbERDType.Dispose ();
                cbERDType = null;
            }
            if (chk_1pass_bypass != null) {
                chk_1pass_bypass.Dispose ();
                chk_1pass_bypass = null;
            }
            if (chk_1pass_permeateSplit != null) {
                chk_1pass_permeateSplit.Dispose ();
                chk_1pass_permeateSplit = null;
            }
            if (chk_1pass_recirculation != null) {
                chk_1pass_recirculation.Dispose ();
                chk_1pass_recirculation = null;
            }
            if (chk_1passConc != null) {
                chk_1passConc.Dispose ();
                chk_1passConc = null;
            }
            if (chk_1passFeed != null) {
                chk_1passFeed.Dispose ();
                chk_1passFeed = null;
            }
            if (chk_1passPermeate != null) {
                chk_1passPermeate.Dispose ();
                chk_1passPermeate = null;
            }
            if (chk_1passRec != null) {
                chk_1passRec.Dispose ();
                chk_1passRec = null;
            }
            if (chk_2pass_bypass != null) {
                chk_2pass_bypass.Dispose ();
                chk_2pass_bypass = null;
            }
            if (chk_2pass_reciculation != null) {
                chk_2pass_reciculation.Dispose ();
                chk_2pass_reciculation = null;
            }
            if (chk_2pass_recirculation != null) {
                chk_2pass_recirculation.Dispose ();
                chk_2pass_recirculation = null;
            }
            if (chk_2passConc != null) {
                chk_2passConc.Dispose ();
                chk_2passConc = null;
            }
            if (chk_2passPermeate != null) {
                chk_2passPermeate.Dispose ();
                chk_2passPermeate = null;
            }
            if (chk_2passPermeateSplit != null) {
                chk_2passPermeateSplit.Dispose ();
                chk_2passPermeateSplit = null;
            }
            if (chk_2passRec != null) {
                chk_2passRec.Dispose ();
                chk_2passRec = null;
            }
            if (chk_3pass_recirculation != null) {
                chk_3pass_recirculation.Dispose ();
                chk_3pass_recirculation = null;
            }
            if (chk_3passConc != null) {
                chk_3passConc.Dispose ();
                chk_3passConc = null;
            }
            if (chk_3passPermeate != null) {
                chk_3passPermeate.Dispose ();
                chk_3passPermeate = null;
            }
            if (chk_3passRec != null) {
                chk_3passRec.Dispose ();
                chk_3passRec = null;
            }
            if (chk_direct != null) {
                chk_direct.Dispose ();
                chk_direct = null;
            }
            if (chk_doublePass != null) {
                chk_doublePass.Dispose ();
                chk_doublePass = null;
            }
            if (chk_singlePass != null) {
                chk_singlePass.Dispose ();
                chk_singlePass = null;
            }
            if (chk_triplePass != null) {
                chk_triplePass.Dispose ();
                chk_triplePass = null;
            }
            if (lbl_1stconcentrateFlow != null) {
                lbl_1stconcentrateFlow.Dispose ();
                lbl_1stconcentrateFlow = null;
            }
            if (lbl_1stfeedFlow != null) {
                lbl_1stfeedFlow.Dispose ();
                lbl_1stfeedFlow = null;
            }
            if (lbl_1stPass != null) {
                lbl_1stPass.Dispose ();
                lbl_1stPass = null;
            }
            if (lbl_1stpermeate != null) {
                lbl_1stpermeate.Dispose ();
                lbl_1stpermeate = null;
            }
            if (lbl_1stpermeateFlow != null) {
                lbl_1stpermeateFlow.Dispose ();
                lbl_1stpermeateFlow = null;
            }
            if (lbl_1stPermeateSplit != null) {
                lbl_1stPermeateSplit.Dispose ();
                lbl_1stPermeateSplit = null;
            }
            if (lbl_1strecirculation != null) {
                lbl_1strecirculation.Dispose ();
                lbl_1strecirculation = null;
            }
            if (lbl_1strecovery != null) {
                lbl_1strecovery.Dispose ();
                lbl_1strecovery = null;
            }
            if (lbl_1sttargetStage != null) {
                lbl_1sttargetStage.Dispose ();
                lbl_1sttargetStage = null;
            }
            if (lbl_2ndConcentrate != null) {
                lbl_2ndConcentrate.Dispose ();
                lbl_2ndConcentrate = null;
            }
            if (lbl_2ndConcentrateFlow != null) {
                lbl_2ndConcentrateFlow.Dispose ();
                lbl_2ndConcentrateFlow = null;
            }
            if (lbl_2ndfeedFlow != null) {
                lbl_2ndfeedFlow.Dispose ();
                lbl_2ndfeedFlow = null;
            }
            if (lbl_2ndPass != null) {
                lbl_2ndPass.Dispose ();
                lbl_2ndPass = null;
            }
            if (lbl_2ndPermeate != null) {
                lbl_2ndPermeate.Dispose ();
                lbl_2ndPermeate = null;
            }
            if (lbl_2ndpermeateFlow != null) {
                lbl_2ndpermeateFlow.Dispose ();
                lbl_2ndpermeateFlow = null;
            }
            if (lbl_2ndPermeateSplit != null) {
                lbl_2ndPermeateSplit.Dispose ();
                lbl_2ndPermeateSplit = null;
            }
            if (lbl_2ndrecirculation != null) {
                lbl_2ndrecirculation.Dispose ();
                lbl_2ndrecirculation = null;
            }
            if (lbl_2ndrecovery != null) {
                lbl_2ndrecovery.Dispose ();
                lbl_2ndrecovery = null;
            }
            if (lbl_2ndtargetStage != null) {
                lbl_2ndtargetStage.Dispose ();
                lbl_2ndtargetStage = null;
            }
            if (lbl_3rdConcentrate != null) {
                lbl_3rdConcentrate.Dispose ();
                lbl_3rdConcentrate = null;
            }
            if (lbl_3rdConcentrateFlow != null) {
                lbl_3rdConcentrateFlow.Dispose ();
                lbl_3rdConcentrateFlow = null;
            }
            if (lbl_3rdFeedFlow != null) {
                lbl_3rdFeedFlow.Dispose ();
                lbl_3rdFeedFlow = null;
            }
            if (lbl_3rdPass != null) {
                lbl_3rdPass.Dispose ();
                lbl_3rdPass = null;
            }
            if (lbl_3rdPermeate != null) {
                lbl_3rdPermeate.Dispose ();
                lbl_3rdPermeate = null;
            }
            if (lbl_3rdpermeateFlow != null) {
                lbl_3rdpermeateFlow.Dispose ();
                lbl_3rdpermeateFlow = null;
            }
            if (lbl_3rdRecirculation != null) {
                lbl_3rdRecirculation.Dispose ();
                lbl_3rdRecirculation = null;
            }
            if (lbl_3rdrecovery != null) {
                lbl_3rdrecovery.Dispose ();
                lbl_3rdrecovery = null;
            }
            if (lbl_3rdtargetStage != null) {
                lbl_3rdtargetStage.Dispose ();
                lbl_3rdtargetStage = null;
            }
            if (lbl_concentrate != null) {
                lbl_concentrate.Dispose ();
                lbl_concentrate = null;
            }
            if (lbl_doublePassStage != null) {
                lbl_doublePassStage.Dispose ();
                lbl_doublePassStage = null;
            }
            if (lbl_energyEfficiency != null) {
                lbl_energyEfficiency.Dispose ();
                lbl_energyEfficiency = null;
            }
            if (lbl_erdType != null) {
                lbl_erdType.Dispose ();
                lbl_erdType = null;
            }
            if (lbl_exhaustPressure != null) {
                lbl_exhaustPressure.Dispose ();
                lbl_exhaustPressure = null;
            }
            if (lbl_finalProduct != null) {
                lbl_finalProduct.Dispose ();
                lbl_finalProduct = null;
            }
            if (lbl_flow1 != null) {
                lbl_flow1.Dispose ();
                lbl_flow1 = null;
            }
            if (lbl_flow2 != null) {
                lbl_flow2.Dispose ();
                lbl_flow2 = null;
            }
            if (lbl_flow3 != null) {
                lbl_flow3.Dispose ();
                lbl_flow3 = null;
            }
            if (lbl_flow4 != null) {
                lbl_flow4.Dispose ();
                lbl_flow4 = null;
            }
            if (lbl_flow5 != null) {
                lbl_flow5.Dispose ();
                lbl_flow5 = null;
            }
            if (lbl_flow6 != null) {
                lbl_flow6.Dispose ();
                lbl_flow6 = null;
            }
            if (lbl_flow7 != null) {
                lbl_flow7.Dispose ();
                lbl_flow7 = null;
            }
            if (lbl_flow8 != null) {
                lbl_flow8.Dispose ();
                lbl_flow8 = null;
            }
            if (lbl_flow9 != null) {
                lbl_flow9.Dispose ();
                lbl_flow9 = null;
            }
            if (lbl_flowRate != null) {
                lbl_flowRate.Dispose ();
                lbl_flowRate = null;
            }
            if (lbl_hpDifferential != null) {
                lbl_hpDifferential.Dispose ();
                lbl_hpDifferential = null;
            }
            if (lbl_leakage != null) {
                lbl_leakage.Dispose ();
                lbl_leakage = null;
            }
            if (lbl_overall != null) {
                lbl_overall.Dispose ();
                lbl_overall = null;
            }
            if (lbl_plantCapacity != null) {
                lbl_plantCapacity.Dispose ();
                lbl_plantCapacity = null;
            }
            if (lbl_psi1 != null) {
                lbl_psi1.Dispose ();
                lbl_psi1 = null;
            }
            if (lbl_psi2 != null) {
                lbl_psi2.Dispose ();
                lbl_psi2 = null;
            }
            if (lbl_pumpEfficiency != null) {
                lbl_pumpEfficiency.Dispose ();
                lbl_pumpEfficiency = null;
            }
            if (lbl_singlePassStage != null) {
                lbl_singlePassStage.Dispose ();
                lbl_singlePassStage = null;
            }
            if (lbl_systemConfiguration != null) {
                lbl_systemConfiguration.Dispose ();
                lbl_systemConfiguration = null;
            }
            if (lbl_triplePassStage != null) {
                lbl_triplePassStage.Dispose ();
                lbl_triplePassStage = null;
            }
            if (lbl_turboEfficiency != null) {
                lbl_turboEfficiency.Dispose ();
                lbl_turboEfficiency = null;
            }
            if (lbl_volumetricMixing != null) {
                lbl_volumetricMixing.Dispose ();
                lbl_volumetricMixing = null;
            }
            if (radio_1pass_partial != null) {
                radio_1pass_partial.Dispose ();
                radio_1pass_partial = null;
            }
            if (radio_1pass_simple != null) {
                radio_1pass_simple.Dispose ();
                radio_1pass_simple = null;
            }
            if (radio_2pass_partial != null) {
                radio_2pass_partial.Dispose ();
                radio_2pass_partial = null;
            }
            if (radio_2pass_simple != null) {
                radio_2pass_simple.Dispose ();
                radio_2pass_simple = null;
            }
            if (txt_1stConcentrate != null) {
                txt_1stConcentrate.Dispose ();
                txt_1stConcentrate = null;
            }
            if (txt_1stConcentrateFlow != null) {
                txt_1stConcentrateFlow.Dispose ();
                txt_1stConcentrateFlow = null;
            }
            if (txt_1stFeedFlow != null) {
                txt_1stFeedFlow.Dispose ();
                txt_1stFeedFlow = null;
            }
            if (txt_1stPartial != null) {
                txt_1stPartial.Dispose ();
                txt_1stPartial = null;
            }
            if (txt_1stPassStage != null) {
                txt_1stPassStage.Dispose ();
                txt_1stPassStage = null;
            }
            if (txt_1stPermeate != null) {
                txt_1stPermeate.Dispose ();
                txt_1stPermeate = null;
            }
            if (txt_1stPermeateFlow != null) {
                txt_1stPermeateFlow.Dispose ();
                txt_1stPermeateFlow = null;
            }
            if (txt_1stRecovery != null) {
                txt_1stRecovery.Dispose ();
                txt_1stRecovery = null;
            }
            if (txt_1stSimple != null) {
                txt_1stSimple.Dispose ();
                txt_1stSimple = null;
            }
            if (txt_2ndConcentrate != null) {
                txt_2ndConcentrate.Dispose ();
                txt_2ndConcentrate = null;
            }
            if (txt_2ndConcentrateFlow != null) {
                txt_2ndConcentrateFlow.Dispose ();
                txt_2ndConcentrateFlow = null;
            }
            if (txt_2ndFeedFlow != null) {
                txt_2ndFeedFlow.Dispose ();
                txt_2ndFeedFlow = null;
            }
            if (txt_2ndPartial != null) {
                txt_2ndPartial.Dispose ();
                txt_2ndPartial = null;
            }
            if (txt_2ndPassStage != null) {
                txt_2ndPassStage.Dispose ();
                txt_2ndPassStage = null;
            }
            if (txt_2ndPermeate != null) {
                txt_2ndPermeate.Dispose ();
                txt_2ndPermeate = null;
            }
            if (txt_2ndPermeateFlow != null) {
                txt_2ndPermeateFlow.Dispose ();
                txt_2ndPermeateFlow = null;
            }
            if (txt_2ndRecovery != null) {
                txt_2ndRecovery.Dispose ();
                txt_2ndRecovery = null;
            }
            if (txt_2ndSimple != null) {
                txt_2ndSimple.Dispose ();
                txt_2ndSimple = null;
            }
            if (txt_3rdConcentrate != null) {
                txt_3rdConcentrate.Dispose ();
                txt_3rdConcentrate = null;
            }
            if (txt_3rdConcentrateFlow != null) {
                txt_3rdConcentrateFlow.Dispose ();
                txt_3rdConcentrateFlow = null;
            }
            if (txt_3rdFeedFlow != null) {
                txt_3rdFeedFlow.Dispose ();
                txt_3rdFeedFlow = null;
            }
            if (txt_3rdPassStage != null) {
                txt_3rdPassStage.Dispose ();
                txt_3rdPassStage = null;
            }
            if (txt_3rdPermeate != null) {
                txt_3rdPermeate.Dispose ();
                txt_3rdPermeate = null;
            }
            if (txt_3rdPermeateFlow != null) {
                txt_3rdPermeateFlow.Dispose ();
                txt_3rdPermeateFlow = null;
            }
            if (txt_3rdRecovery != null) {
                txt_3rdRecovery.Dispose ();
                txt_3rdRecovery = null;
            }
            if (txt_exhaust != null) {
                txt_exhaust.Dispose ();
                txt_exhaust = null;
            }
            if (txt_FinalFlowRate != null) {
                txt_FinalFlowRate.Dispose ();
                txt_FinalFlowRate = null;
            }
            if (txt_hp != null) {
                txt_hp.Dispose ();
                txt_hp = null;
            }
            if (txt_leakage != null) {
                txt_leakage.Dispose ();
                txt_leakage = null;
            }
            if (txt_Overall != null) {
                txt_Overall.Dispose ();
                txt_Overall = null;
            }
            if (txt_pump != null) {
                txt_pump.Dispose ();
                txt_pump = null;
            }
            if (txt_turbo != null) {
                txt_turbo.Dispose ();
                txt_turbo = null;
            }
            if (txt_volumetric != null) {
                txt_volumetric.Dispose ();
                txt_volumetric = null;
            }
            if (lbl_flow10 != null) {
                lbl_flow10.Dispose ();
                lbl_flow10 = null;
            }
        }
    }
}
