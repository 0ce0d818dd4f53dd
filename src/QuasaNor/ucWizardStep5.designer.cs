using Foundation;

namespace QuasaNor
{
	[Register("ucWizardStep5")]
	partial class ucWizardStep5
	{
		[Outlet]
		AppKit.NSButton chk_1passConc { get; set; }

		[Outlet]
		AppKit.NSButton chk_1passFeed { get; set; }

		[Outlet]
		AppKit.NSButton chk_1passPermeate { get; set; }

		[Outlet]
		AppKit.NSButton chk_1passRec { get; set; }

		[Outlet]
		AppKit.NSButton chk_2passPermeate { get; set; }

		[Outlet]
		AppKit.NSButton chk_2passRec { get; set; }

		[Outlet]
		AppKit.NSButton chk_direct { get; set; }

		[Outlet]
		AppKit.NSButton chk_doublePass { get; set; }

		[Outlet]
		AppKit.NSButton chk_singlePass { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_1stConcentrateFlow { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_1stFeedFlow { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_1stPermeateFlow { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_1stRecovery { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_2ndPermeateFlow { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_2ndRecovery { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_finalProduct { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_flow1 { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_flow2 { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_flow3 { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_flow5 { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_flow6 { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_flowLate { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_overall { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_plantCapacity { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_systemConfiguration { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_title { get; set; }

		[Outlet]
		AppKit.NSButton radio_1stPass { get; set; }

		[Outlet]
		AppKit.NSButton radio_2ndPass { get; set; }

		[Outlet]
		BobsTextField txt_1stConcentrateFlow { get; set; }

		[Outlet]
		BobsTextField txt_1stFeedFlow { get; set; }

		[Outlet]
		BobsTextField txt_1stPermeateFlow { get; set; }

		[Outlet]
		BobsTextField txt_1stRecovery { get; set; }

		[Outlet]
		BobsTextField txt_2ndPermeateFlow { get; set; }

		[Outlet]
		BobsTextField txt_2ndRecovery { get; set; }

		[Outlet]
		BobsTextField txt_FinalFlowRate { get; set; }

		[Outlet]
		BobsTextField txt_Overall { get; set; }

		[Action("conc1_clicked:")]
		partial void conc1_clicked(NSObject sender);

		[Action("feed1_clicked:")]
		partial void feed1_clicked(NSObject sender);

		[Action("permeate1_clicked:")]
		partial void permeate1_clicked(NSObject sender);

		[Action("permeate2_clicked:")]
		partial void permeate2_clicked(NSObject sender);

		[Action("radio_pass1_clicked:")]
		partial void radio_pass1_clicked(NSObject sender);

		[Action("radio_pass2_clicked:")]
		partial void radio_pass2_clicked(NSObject sender);

		[Action("rec1_clicked:")]
		partial void rec1_clicked(NSObject sender);

		[Action("rec2_clicked:")]
		partial void rec2_clicked(NSObject sender);

		void ReleaseDesignerOutlets()
		{
			if (chk_1passConc != null)
			{
				chk_1passConc.Dispose();
				chk_1passConc = null;
			}

			if (chk_1passFeed != null)
			{
				chk_1passFeed.Dispose();
				chk_1passFeed = null;
			}

			if (chk_1passPermeate != null)
			{
				chk_1passPermeate.Dispose();
				chk_1passPermeate = null;
			}

			if (chk_1passRec != null)
			{
				chk_1passRec.Dispose();
				chk_1passRec = null;
			}

			if (chk_2passPermeate != null)
			{
				chk_2passPermeate.Dispose();
				chk_2passPermeate = null;
			}

			if (chk_2passRec != null)
			{
				chk_2passRec.Dispose();
				chk_2passRec = null;
			}

			if (chk_direct != null)
			{
				chk_direct.Dispose();
				chk_direct = null;
			}

			if (chk_doublePass != null)
			{
				chk_doublePass.Dispose();
				chk_doublePass = null;
			}

			if (chk_singlePass != null)
			{
				chk_singlePass.Dispose();
				chk_singlePass = null;
			}

			if (lbl_1stConcentrateFlow != null)
			{
				lbl_1stConcentrateFlow.Dispose();
				lbl_1stConcentrateFlow = null;
			}

			if (lbl_1stFeedFlow != null)
			{
				lbl_1stFeedFlow.Dispose();
				lbl_1stFeedFlow = null;
			}

			if (lbl_1stPermeateFlow != null)
			{
				lbl_1stPermeateFlow.Dispose();
				lbl_1stPermeateFlow = null;
			}

			if (lbl_1stRecovery != null)
			{
				lbl_1stRecovery.Dispose();
				lbl_1stRecovery = null;
			}

			if (lbl_2ndPermeateFlow != null)
			{
				lbl_2ndPermeateFlow.Dispose();
				lbl_2ndPermeateFlow = null;
			}

			if (lbl_2ndRecovery != null)
			{
				lbl_2ndRecovery.Dispose();
				lbl_2ndRecovery = null;
			}

			if (lbl_finalProduct != null)
			{
				lbl_finalProduct.Dispose();
				lbl_finalProduct = null;
			}

			if (lbl_flow1 != null)
			{
				lbl_flow1.Dispose();
				lbl_flow1 = null;
			}

			if (lbl_flow2 != null)
			{
				lbl_flow2.Dispose();
				lbl_flow2 = null;
			}

			if (lbl_flow3 != null)
			{
				lbl_flow3.Dispose();
				lbl_flow3 = null;
			}

			if (lbl_flow5 != null)
			{
				lbl_flow5.Dispose();
				lbl_flow5 = null;
			}

			if (lbl_flow6 != null)
			{
				lbl_flow6.Dispose();
				lbl_flow6 = null;
			}

			if (lbl_flowLate != null)
			{
				lbl_flowLate.Dispose();
				lbl_flowLate = null;
			}

			if (lbl_overall != null)
			{
				lbl_overall.Dispose();
				lbl_overall = null;
			}

			if (lbl_plantCapacity != null)
			{
				lbl_plantCapacity.Dispose();
				lbl_plantCapacity = null;
			}

			if (lbl_systemConfiguration != null)
			{
				lbl_systemConfiguration.Dispose();
				lbl_systemConfiguration = null;
			}

			if (lbl_title != null)
			{
				lbl_title.Dispose();
				lbl_title = null;
			}

			if (radio_1stPass != null)
			{
				radio_1stPass.Dispose();
				radio_1stPass = null;
			}

			if (radio_2ndPass != null)
			{
				radio_2ndPass.Dispose();
				radio_2ndPass = null;
			}

			if (txt_1stConcentrateFlow != null)
			{
				txt_1stConcentrateFlow.Dispose();
				txt_1stConcentrateFlow = null;
			}

			if (txt_1stFeedFlow != null)
			{
				txt_1stFeedFlow.Dispose();
				txt_1stFeedFlow = null;
			}

			if (txt_1stPermeateFlow != null)
			{
				txt_1stPermeateFlow.Dispose();
				txt_1stPermeateFlow = null;
			}

			if (txt_1stRecovery != null)
			{
				txt_1stRecovery.Dispose();
				txt_1stRecovery = null;
			}

			if (txt_2ndPermeateFlow != null)
			{
				txt_2ndPermeateFlow.Dispose();
				txt_2ndPermeateFlow = null;
			}

			if (txt_2ndRecovery != null)
			{
				txt_2ndRecovery.Dispose();
				txt_2ndRecovery = null;
			}

			if (txt_FinalFlowRate != null)
			{
				txt_FinalFlowRate.Dispose();
				txt_FinalFlowRate = null;
			}

			if (txt_Overall != null)
			{
				txt_Overall.Dispose();
				txt_Overall = null;
			}
		}
	}
}
