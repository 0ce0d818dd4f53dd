using Foundation;
using System.CodeDom.Compiler;

namespace QuasaNor
{
	[Register ("viewLEFT")]
	partial class viewLEFT
	{
		[Outlet]
		BobsTextField avgflux_1 { get; set; }

		[Outlet]
		BobsTextField avgflux_2 { get; set; }

		[Outlet]
		BobsTextField avgflux_3 { get; set; }

		[Outlet]
		AppKit.NSButton btn_feedSource { get; set; }

		[Outlet]
		AppKit.NSButton btn_language { get; set; }

		[Outlet]
		AppKit.NSButton btn_waterProfile { get; set; }

		[Outlet]
		AppKit.NSButton btnSave { get; set; }

		[Outlet]
		AppKit.NSButton btnUnit { get; set; }

		[Outlet]
		AppKit.NSComboBoxCell cbFeedWaterTypesCell { get; set; }

		[Outlet]
		AppKit.NSComboBox cbWaterType { get; set; }

		[Outlet]
		AppKit.NSButton chkconc_1 { get; set; }

		[Outlet]
		AppKit.NSButton chkconc_2 { get; set; }

		[Outlet]
		AppKit.NSButton chkconc_3 { get; set; }

		[Outlet]
		AppKit.NSButton chkfeed_1 { get; set; }

		[Outlet]
		AppKit.NSButton chkfeed_2 { get; set; }

		[Outlet]
		AppKit.NSButton chkfeed_3 { get; set; }

		[Outlet]
		AppKit.NSButton chkpermeate_1 { get; set; }

		[Outlet]
		AppKit.NSButton chkpermeate_2 { get; set; }

		[Outlet]
		AppKit.NSButton chkpermeate_3 { get; set; }

		[Outlet]
		AppKit.NSButton chkrec_1 { get; set; }

		[Outlet]
		AppKit.NSButton chkrec_2 { get; set; }

		[Outlet]
		AppKit.NSButton chkrec_3 { get; set; }

		[Outlet]
		BobsTextField conc_1 { get; set; }

		[Outlet]
		BobsTextField conc_2 { get; set; }

		[Outlet]
		BobsTextField conc_3 { get; set; }

		[Outlet]
		BobsTextField feed_1 { get; set; }

		[Outlet]
		BobsTextField feed_2 { get; set; }

		[Outlet]
		BobsTextField feed_3 { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_1stPass { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_2ndPass { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_3rdPass { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_designCondition { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_feedWater { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_flow1stAvg { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_flow1stConc { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_flow1stFeed { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_flow1stPass { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_flow1stPermeate { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_flow1stRecovery { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_flow2ndAvg { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_flow2ndConc { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_flow2ndFeed { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_flow2ndPass { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_flow2ndPermeate { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_flow2ndRecovery { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_flow3rdAvg { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_flow3rdConc { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_flow3rdFeed { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_flow3rdPass { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_flow3rdPermeate { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_flow3rdRecovery { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_flowRate { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_hysteresis { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_memberaneAge { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_ph { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_temp { get; set; }

		[Outlet]
		AppKit.NSTextField lblavgflux1 { get; set; }

		[Outlet]
		AppKit.NSTextField lblavgflux2 { get; set; }

		[Outlet]
		AppKit.NSTextField lblavgflux3 { get; set; }

		[Outlet]
		AppKit.NSTextField lblconc1 { get; set; }

		[Outlet]
		AppKit.NSTextField lblconc2 { get; set; }

		[Outlet]
		AppKit.NSTextField lblconc3 { get; set; }

		[Outlet]
		AppKit.NSTextField lblfeed1 { get; set; }

		[Outlet]
		AppKit.NSTextField lblfeed2 { get; set; }

		[Outlet]
		AppKit.NSTextField lblfeed3 { get; set; }

		[Outlet]
		AppKit.NSTextField lblpermeate1 { get; set; }

		[Outlet]
		AppKit.NSTextField lblpermeate2 { get; set; }

		[Outlet]
		AppKit.NSTextField lblpermeate3 { get; set; }

		[Outlet]
		AppKit.NSTextField lblTemp { get; set; }

		[Outlet]
		BobsTextField membrane_1 { get; set; }

		[Outlet]
		BobsTextField membrane_2 { get; set; }

		[Outlet]
		BobsTextField membrane_3 { get; set; }

		[Outlet]
		BobsTextField permeate_1 { get; set; }

		[Outlet]
		BobsTextField permeate_2 { get; set; }

		[Outlet]
		BobsTextField permeate_3 { get; set; }

		[Outlet]
		BobsTextField rec_1 { get; set; }

		[Outlet]
		BobsTextField rec_2 { get; set; }

		[Outlet]
		BobsTextField rec_3 { get; set; }

		[Outlet]
		AppKit.NSScrollView scrollView1 { get; set; }

		[Outlet]
		BobsTextField txt_pH { get; set; }

		[Outlet]
		BobsTextField txt_Temp { get; set; }

		[Action ("btn_feedSource_Clicked:")]
		partial void btn_feedSource_Clicked (Foundation.NSObject sender);

		[Action ("btn_LanguageClicked:")]
		partial void btn_LanguageClicked (Foundation.NSObject sender);

		[Action ("btn_waterProfile_Clicked:")]
		partial void btn_waterProfile_Clicked (Foundation.NSObject sender);

		[Action ("btnSave_Clicked:")]
		partial void btnSave_Clicked (Foundation.NSObject sender);

		[Action ("btnUnit_Clicked:")]
		partial void btnUnit_Clicked (Foundation.NSObject sender);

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

		[Action ("rec1_clicked:")]
		partial void rec1_clicked (Foundation.NSObject sender);

		[Action ("rec2_clicked:")]
		partial void rec2_clicked (Foundation.NSObject sender);

		[Action ("rec3_clicked:")]
		partial void rec3_clicked (Foundation.NSObject sender);

		void ReleaseDesignerOutlets ()
		{
			if (cbFeedWaterTypesCell != null) {
				cbFeedWaterTypesCell.Dispose ();
				cbFeedWaterTypesCell = null;
			}

			if (avgflux_1 != null) {
				avgflux_1.Dispose ();
				avgflux_1 = null;
			}

			if (avgflux_2 != null) {
				avgflux_2.Dispose ();
				avgflux_2 = null;
			}

			if (avgflux_3 != null) {
				avgflux_3.Dispose ();
				avgflux_3 = null;
			}

			if (btn_feedSource != null) {
				btn_feedSource.Dispose ();
				btn_feedSource = null;
			}

			if (btn_language != null) {
				btn_language.Dispose ();
				btn_language = null;
			}

			if (btn_waterProfile != null) {
				btn_waterProfile.Dispose ();
				btn_waterProfile = null;
			}

			if (btnSave != null) {
				btnSave.Dispose ();
				btnSave = null;
			}

			if (btnUnit != null) {
				btnUnit.Dispose ();
				btnUnit = null;
			}

			if (cbWaterType != null) {
				cbWaterType.Dispose ();
				cbWaterType = null;
			}

			if (chkconc_1 != null) {
				chkconc_1.Dispose ();
				chkconc_1 = null;
			}

			if (chkconc_2 != null) {
				chkconc_2.Dispose ();
				chkconc_2 = null;
			}

			if (chkconc_3 != null) {
				chkconc_3.Dispose ();
				chkconc_3 = null;
			}

			if (chkfeed_1 != null) {
				chkfeed_1.Dispose ();
				chkfeed_1 = null;
			}

			if (chkfeed_2 != null) {
				chkfeed_2.Dispose ();
				chkfeed_2 = null;
			}

			if (chkfeed_3 != null) {
				chkfeed_3.Dispose ();
				chkfeed_3 = null;
			}

			if (chkpermeate_1 != null) {
				chkpermeate_1.Dispose ();
				chkpermeate_1 = null;
			}

			if (chkpermeate_2 != null) {
				chkpermeate_2.Dispose ();
				chkpermeate_2 = null;
			}

			if (chkpermeate_3 != null) {
				chkpermeate_3.Dispose ();
				chkpermeate_3 = null;
			}

			if (chkrec_1 != null) {
				chkrec_1.Dispose ();
				chkrec_1 = null;
			}

			if (chkrec_2 != null) {
				chkrec_2.Dispose ();
				chkrec_2 = null;
			}

			if (chkrec_3 != null) {
				chkrec_3.Dispose ();
				chkrec_3 = null;
			}

			if (conc_1 != null) {
				conc_1.Dispose ();
				conc_1 = null;
			}

			if (conc_2 != null) {
				conc_2.Dispose ();
				conc_2 = null;
			}

			if (conc_3 != null) {
				conc_3.Dispose ();
				conc_3 = null;
			}

			if (feed_1 != null) {
				feed_1.Dispose ();
				feed_1 = null;
			}

			if (feed_2 != null) {
				feed_2.Dispose ();
				feed_2 = null;
			}

			if (feed_3 != null) {
				feed_3.Dispose ();
				feed_3 = null;
			}

			if (lbl_1stPass != null) {
				lbl_1stPass.Dispose ();
				lbl_1stPass = null;
			}

			if (lbl_2ndPass != null) {
				lbl_2ndPass.Dispose ();
				lbl_2ndPass = null;
			}

			if (lbl_3rdPass != null) {
				lbl_3rdPass.Dispose ();
				lbl_3rdPass = null;
			}

			if (lbl_designCondition != null) {
				lbl_designCondition.Dispose ();
				lbl_designCondition = null;
			}

			if (lbl_feedWater != null) {
				lbl_feedWater.Dispose ();
				lbl_feedWater = null;
			}

			if (lbl_flow1stAvg != null) {
				lbl_flow1stAvg.Dispose ();
				lbl_flow1stAvg = null;
			}

			if (lbl_flow1stConc != null) {
				lbl_flow1stConc.Dispose ();
				lbl_flow1stConc = null;
			}

			if (lbl_flow1stFeed != null) {
				lbl_flow1stFeed.Dispose ();
				lbl_flow1stFeed = null;
			}

			if (lbl_flow1stPass != null) {
				lbl_flow1stPass.Dispose ();
				lbl_flow1stPass = null;
			}

			if (lbl_flow1stPermeate != null) {
				lbl_flow1stPermeate.Dispose ();
				lbl_flow1stPermeate = null;
			}

			if (lbl_flow1stRecovery != null) {
				lbl_flow1stRecovery.Dispose ();
				lbl_flow1stRecovery = null;
			}

			if (lbl_flow2ndAvg != null) {
				lbl_flow2ndAvg.Dispose ();
				lbl_flow2ndAvg = null;
			}

			if (lbl_flow2ndConc != null) {
				lbl_flow2ndConc.Dispose ();
				lbl_flow2ndConc = null;
			}

			if (lbl_flow2ndFeed != null) {
				lbl_flow2ndFeed.Dispose ();
				lbl_flow2ndFeed = null;
			}

			if (lbl_flow2ndPass != null) {
				lbl_flow2ndPass.Dispose ();
				lbl_flow2ndPass = null;
			}

			if (lbl_flow2ndPermeate != null) {
				lbl_flow2ndPermeate.Dispose ();
				lbl_flow2ndPermeate = null;
			}

			if (lbl_flow2ndRecovery != null) {
				lbl_flow2ndRecovery.Dispose ();
				lbl_flow2ndRecovery = null;
			}

			if (lbl_flow3rdAvg != null) {
				lbl_flow3rdAvg.Dispose ();
				lbl_flow3rdAvg = null;
			}

			if (lbl_flow3rdConc != null) {
				lbl_flow3rdConc.Dispose ();
				lbl_flow3rdConc = null;
			}

			if (lbl_flow3rdFeed != null) {
				lbl_flow3rdFeed.Dispose ();
				lbl_flow3rdFeed = null;
			}

			if (lbl_flow3rdPass != null) {
				lbl_flow3rdPass.Dispose ();
				lbl_flow3rdPass = null;
			}

			if (lbl_flow3rdPermeate != null) {
				lbl_flow3rdPermeate.Dispose ();
				lbl_flow3rdPermeate = null;
			}

			if (lbl_flow3rdRecovery != null) {
				lbl_flow3rdRecovery.Dispose ();
				lbl_flow3rdRecovery = null;
			}

			if (lbl_flowRate != null) {
				lbl_flowRate.Dispose ();
				lbl_flowRate = null;
			}

			if (lbl_hysteresis != null) {
				lbl_hysteresis.Dispose ();
				lbl_hysteresis = null;
			}

			if (lbl_memberaneAge != null) {
				lbl_memberaneAge.Dispose ();
				lbl_memberaneAge = null;
			}

			if (lbl_ph != null) {
				lbl_ph.Dispose ();
				lbl_ph = null;
			}

			if (lbl_temp != null) {
				lbl_temp.Dispose ();
				lbl_temp = null;
			}

			if (lblavgflux1 != null) {
				lblavgflux1.Dispose ();
				lblavgflux1 = null;
			}

			if (lblavgflux2 != null) {
				lblavgflux2.Dispose ();
				lblavgflux2 = null;
			}

			if (lblavgflux3 != null) {
				lblavgflux3.Dispose ();
				lblavgflux3 = null;
			}

			if (lblconc1 != null) {
				lblconc1.Dispose ();
				lblconc1 = null;
			}

			if (lblconc2 != null) {
				lblconc2.Dispose ();
				lblconc2 = null;
			}

			if (lblconc3 != null) {
				lblconc3.Dispose ();
				lblconc3 = null;
			}

			if (lblfeed1 != null) {
				lblfeed1.Dispose ();
				lblfeed1 = null;
			}

			if (lblfeed2 != null) {
				lblfeed2.Dispose ();
				lblfeed2 = null;
			}

			if (lblfeed3 != null) {
				lblfeed3.Dispose ();
				lblfeed3 = null;
			}

			if (lblpermeate1 != null) {
				lblpermeate1.Dispose ();
				lblpermeate1 = null;
			}

			if (lblpermeate2 != null) {
				lblpermeate2.Dispose ();
				lblpermeate2 = null;
			}

			if (lblpermeate3 != null) {
				lblpermeate3.Dispose ();
				lblpermeate3 = null;
			}

			if (lblTemp != null) {
				lblTemp.Dispose ();
				lblTemp = null;
			}

			if (membrane_1 != null) {
				membrane_1.Dispose ();
				membrane_1 = null;
			}

			if (membrane_2 != null) {
				membrane_2.Dispose ();
				membrane_2 = null;
			}

			if (membrane_3 != null) {
				membrane_3.Dispose ();
				membrane_3 = null;
			}

			if (permeate_1 != null) {
				permeate_1.Dispose ();
				permeate_1 = null;
			}

			if (permeate_2 != null) {
				permeate_2.Dispose ();
				permeate_2 = null;
			}

			if (permeate_3 != null) {
				permeate_3.Dispose ();
				permeate_3 = null;
			}

			if (rec_1 != null) {
				rec_1.Dispose ();
				rec_1 = null;
			}

			if (rec_2 != null) {
				rec_2.Dispose ();
				rec_2 = null;
			}

			if (rec_3 != null) {
				rec_3.Dispose ();
				rec_3 = null;
			}

			if (scrollView1 != null) {
				scrollView1.Dispose ();
				scrollView1 = null;
			}

			if (txt_pH != null) {
				txt_pH.Dispose ();
				txt_pH = null;
			}

			if (txt_Temp != null) {
				txt_Temp.Dispose ();
				txt_Temp = null;
			}
		}
	}
}
