using Foundation;

namespace QuasaNor
{
	[Register ("frm_InterStagePressureLoss")]
	partial class frm_InterStagePressureLoss
	{
		[Outlet]
		AppKit.NSTextField bar1 { get; set; }

		[Outlet]
		AppKit.NSTextField bar10 { get; set; }

		[Outlet]
		AppKit.NSTextField bar11 { get; set; }

		[Outlet]
		AppKit.NSTextField bar12 { get; set; }

		[Outlet]
		AppKit.NSTextField bar13 { get; set; }

		[Outlet]
		AppKit.NSTextField bar14 { get; set; }

		[Outlet]
		AppKit.NSTextField bar15 { get; set; }

		[Outlet]
		AppKit.NSTextField bar16 { get; set; }

		[Outlet]
		AppKit.NSTextField bar17 { get; set; }

		[Outlet]
		AppKit.NSTextField bar18 { get; set; }

		[Outlet]
		AppKit.NSTextField bar19 { get; set; }

		[Outlet]
		AppKit.NSTextField bar2 { get; set; }

		[Outlet]
		AppKit.NSTextField bar20 { get; set; }

		[Outlet]
		AppKit.NSTextField bar21 { get; set; }

		[Outlet]
		AppKit.NSTextField bar3 { get; set; }

		[Outlet]
		AppKit.NSTextField bar4 { get; set; }

		[Outlet]
		AppKit.NSTextField bar5 { get; set; }

		[Outlet]
		AppKit.NSTextField bar6 { get; set; }

		[Outlet]
		AppKit.NSTextField bar7 { get; set; }

		[Outlet]
		AppKit.NSTextField bar8 { get; set; }

		[Outlet]
		AppKit.NSTextField bar9 { get; set; }

		[Outlet]
		AppKit.NSButton btnCancel { get; set; }

		[Outlet]
		AppKit.NSButton btnSameAll1 { get; set; }

		[Outlet]
		AppKit.NSButton btnSameAll2 { get; set; }

		[Outlet]
		AppKit.NSButton btnSameAll3 { get; set; }

		[Outlet]
		AppKit.NSButton btnSave { get; set; }

		[Outlet]
		AppKit.NSButton chkPass1 { get; set; }

		[Outlet]
		AppKit.NSButton chkPass2 { get; set; }

		[Outlet]
		AppKit.NSButton chkPass3 { get; set; }

		[Outlet]
		AppKit.NSTextField lblInterstagePressureLoss { get; set; }

		[Outlet]
		AppKit.NSTextField lblMsg { get; set; }

		[Outlet]
		AppKit.NSTextField lblStage1_2 { get; set; }

		[Outlet]
		AppKit.NSTextField lblStage2_3 { get; set; }

		[Outlet]
		AppKit.NSTextField lblStage3_4 { get; set; }

		[Outlet]
		AppKit.NSTextField lblStage4_5 { get; set; }

		[Outlet]
		AppKit.NSTextField lblStage5_6 { get; set; }

		[Outlet]
		AppKit.NSTextField lblStage6_7 { get; set; }

		[Outlet]
		AppKit.NSTextField lblStage7_8 { get; set; }

		[Outlet]
		AppKit.NSButton radioPass1 { get; set; }

		[Outlet]
		AppKit.NSButton radioPass2 { get; set; }

		[Outlet]
		AppKit.NSButton radioPass3 { get; set; }

		[Outlet]
		BobsTextField txt11_2 { get; set; }

		[Outlet]
		AppKit.NSTextField txt12_3 { get; set; }

		[Outlet]
		AppKit.NSTextField txt13_4 { get; set; }

		[Outlet]
		AppKit.NSTextField txt14_5 { get; set; }

		[Outlet]
		AppKit.NSTextField txt15_6 { get; set; }

		[Outlet]
		AppKit.NSTextField txt16_7 { get; set; }

		[Outlet]
		AppKit.NSTextField txt17_8 { get; set; }

		[Outlet]
		BobsTextField txt21_2 { get; set; }

		[Outlet]
		AppKit.NSTextField txt22_3 { get; set; }

		[Outlet]
		AppKit.NSTextField txt23_4 { get; set; }

		[Outlet]
		AppKit.NSTextField txt24_5 { get; set; }

		[Outlet]
		AppKit.NSTextField txt25_6 { get; set; }

		[Outlet]
		AppKit.NSTextField txt26_7 { get; set; }

		[Outlet]
		AppKit.NSTextField txt27_8 { get; set; }

		[Outlet]
		BobsTextField txt31_2 { get; set; }

		[Outlet]
		AppKit.NSTextField txt32_3 { get; set; }

		[Outlet]
		AppKit.NSTextField txt33_4 { get; set; }

		[Outlet]
		AppKit.NSTextField txt34_5 { get; set; }

		[Outlet]
		AppKit.NSTextField txt35_6 { get; set; }

		[Outlet]
		AppKit.NSTextField txt36_7 { get; set; }

		[Outlet]
		AppKit.NSTextField txt37_8 { get; set; }

		[Action ("btnCancelClicked:")]
		partial void btnCancelClicked (Foundation.NSObject sender);

		[Action ("btnSameAll1Clicked:")]
		partial void btnSameAll1Clicked (Foundation.NSObject sender);

		[Action ("btnSameAll2Clicked:")]
		partial void btnSameAll2Clicked (Foundation.NSObject sender);

		[Action ("btnSameAll3Clicked:")]
		partial void btnSameAll3Clicked (Foundation.NSObject sender);

		[Action ("btnSaveClicked:")]
		partial void btnSaveClicked (Foundation.NSObject sender);

		[Action ("chkPass1Clicked:")]
		partial void chkPass1Clicked (Foundation.NSObject sender);

		[Action ("chkPass2Clicked:")]
		partial void chkPass2Clicked (Foundation.NSObject sender);

		[Action ("chkPass3Clicked:")]
		partial void chkPass3Clicked (Foundation.NSObject sender);

		[Action ("radioPass1Clicked:")]
		partial void radioPass1Clicked (Foundation.NSObject sender);

		[Action ("radioPass2Clicked:")]
		partial void radioPass2Clicked (Foundation.NSObject sender);

		[Action ("radioPass3Clicked:")]
		partial void radioPass3Clicked (Foundation.NSObject sender);
		
		void ReleaseDesignerOutlets ()
		{
			if (bar1 != null) {
				bar1.Dispose ();
				bar1 = null;
			}

			if (bar10 != null) {
				bar10.Dispose ();
				bar10 = null;
			}

			if (bar11 != null) {
				bar11.Dispose ();
				bar11 = null;
			}

			if (bar12 != null) {
				bar12.Dispose ();
				bar12 = null;
			}

			if (bar13 != null) {
				bar13.Dispose ();
				bar13 = null;
			}

			if (bar14 != null) {
				bar14.Dispose ();
				bar14 = null;
			}

			if (bar15 != null) {
				bar15.Dispose ();
				bar15 = null;
			}

			if (bar16 != null) {
				bar16.Dispose ();
				bar16 = null;
			}

			if (bar17 != null) {
				bar17.Dispose ();
				bar17 = null;
			}

			if (bar18 != null) {
				bar18.Dispose ();
				bar18 = null;
			}

			if (bar19 != null) {
				bar19.Dispose ();
				bar19 = null;
			}

			if (bar2 != null) {
				bar2.Dispose ();
				bar2 = null;
			}

			if (bar20 != null) {
				bar20.Dispose ();
				bar20 = null;
			}

			if (bar21 != null) {
				bar21.Dispose ();
				bar21 = null;
			}

			if (bar3 != null) {
				bar3.Dispose ();
				bar3 = null;
			}

			if (bar4 != null) {
				bar4.Dispose ();
				bar4 = null;
			}

			if (bar5 != null) {
				bar5.Dispose ();
				bar5 = null;
			}

			if (bar6 != null) {
				bar6.Dispose ();
				bar6 = null;
			}

			if (bar7 != null) {
				bar7.Dispose ();
				bar7 = null;
			}

			if (bar8 != null) {
				bar8.Dispose ();
				bar8 = null;
			}

			if (bar9 != null) {
				bar9.Dispose ();
				bar9 = null;
			}

			if (btnCancel != null) {
				btnCancel.Dispose ();
				btnCancel = null;
			}

			if (btnSameAll1 != null) {
				btnSameAll1.Dispose ();
				btnSameAll1 = null;
			}

			if (btnSameAll2 != null) {
				btnSameAll2.Dispose ();
				btnSameAll2 = null;
			}

			if (btnSameAll3 != null) {
				btnSameAll3.Dispose ();
				btnSameAll3 = null;
			}

			if (btnSave != null) {
				btnSave.Dispose ();
				btnSave = null;
			}

			if (chkPass1 != null) {
				chkPass1.Dispose ();
				chkPass1 = null;
			}

			if (chkPass2 != null) {
				chkPass2.Dispose ();
				chkPass2 = null;
			}

			if (chkPass3 != null) {
				chkPass3.Dispose ();
				chkPass3 = null;
			}

			if (lblInterstagePressureLoss != null) {
				lblInterstagePressureLoss.Dispose ();
				lblInterstagePressureLoss = null;
			}

			if (lblMsg != null) {
				lblMsg.Dispose ();
				lblMsg = null;
			}

			if (lblStage1_2 != null) {
				lblStage1_2.Dispose ();
				lblStage1_2 = null;
			}

			if (lblStage2_3 != null) {
				lblStage2_3.Dispose ();
				lblStage2_3 = null;
			}

			if (lblStage3_4 != null) {
				lblStage3_4.Dispose ();
				lblStage3_4 = null;
			}

			if (lblStage4_5 != null) {
				lblStage4_5.Dispose ();
				lblStage4_5 = null;
			}

			if (lblStage5_6 != null) {
				lblStage5_6.Dispose ();
				lblStage5_6 = null;
			}

			if (lblStage6_7 != null) {
				lblStage6_7.Dispose ();
				lblStage6_7 = null;
			}

			if (lblStage7_8 != null) {
				lblStage7_8.Dispose ();
				lblStage7_8 = null;
			}

			if (radioPass1 != null) {
				radioPass1.Dispose ();
				radioPass1 = null;
			}

			if (radioPass2 != null) {
				radioPass2.Dispose ();
				radioPass2 = null;
			}

			if (radioPass3 != null) {
				radioPass3.Dispose ();
				radioPass3 = null;
			}

			if (txt11_2 != null) {
				txt11_2.Dispose ();
				txt11_2 = null;
			}

			if (txt12_3 != null) {
				txt12_3.Dispose ();
				txt12_3 = null;
			}

			if (txt13_4 != null) {
				txt13_4.Dispose ();
				txt13_4 = null;
			}

			if (txt14_5 != null) {
				txt14_5.Dispose ();
				txt14_5 = null;
			}

			if (txt15_6 != null) {
				txt15_6.Dispose ();
				txt15_6 = null;
			}

			if (txt16_7 != null) {
				txt16_7.Dispose ();
				txt16_7 = null;
			}

			if (txt17_8 != null) {
				txt17_8.Dispose ();
				txt17_8 = null;
			}

			if (txt21_2 != null) {
				txt21_2.Dispose ();
				txt21_2 = null;
			}

			if (txt22_3 != null) {
				txt22_3.Dispose ();
				txt22_3 = null;
			}

			if (txt23_4 != null) {
				txt23_4.Dispose ();
				txt23_4 = null;
			}

			if (txt24_5 != null) {
				txt24_5.Dispose ();
				txt24_5 = null;
			}

			if (txt25_6 != null) {
				txt25_6.Dispose ();
				txt25_6 = null;
			}

			if (txt26_7 != null) {
				txt26_7.Dispose ();
				txt26_7 = null;
			}

			if (txt27_8 != null) {
				txt27_8.Dispose ();
				txt27_8 = null;
			}

			if (txt31_2 != null) {
				txt31_2.Dispose ();
				txt31_2 = null;
			}

			if (txt32_3 != null) {
				txt32_3.Dispose ();
				txt32_3 = null;
			}

			if (txt33_4 != null) {
				txt33_4.Dispose ();
				txt33_4 = null;
			}

			if (txt34_5 != null) {
				txt34_5.Dispose ();
				txt34_5 = null;
			}

			if (txt35_6 != null) {
				txt35_6.Dispose ();
				txt35_6 = null;
			}

			if (txt36_7 != null) {
				txt36_7.Dispose ();
				txt36_7 = null;
			}

			if (txt37_8 != null) {
				txt37_8.Dispose ();
				txt37_8 = null;
			}
		}
	}
}
