using Foundation;
using System.CodeDom.Compiler;

namespace QuasaNor
{
	[Register ("ucWizardStep8")]
	partial class ucWizardStep8
	{
		[Outlet]
		AppKit.NSComboBox cb_1st1st1 { get; set; }

		[Outlet]
		AppKit.NSComboBox cb_1st1st2 { get; set; }

		[Outlet]
		AppKit.NSComboBox cb_1st2nd1 { get; set; }

		[Outlet]
		AppKit.NSComboBox cb_1st2nd2 { get; set; }

		[Outlet]
		AppKit.NSComboBox cb_2nd1st1 { get; set; }

		[Outlet]
		AppKit.NSComboBox cb_2nd1st2 { get; set; }

		[Outlet]
		AppKit.NSComboBox cb_2nd2nd1 { get; set; }

		[Outlet]
		AppKit.NSComboBox cb_2nd2nd2 { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_1stPass1stStage { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_1stPass1stStageElement { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_1stPass1stStageLength { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_1stPass1stStagePv { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_1stPass2ndStage { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_1stPass2ndStageElement { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_1stPass2ndStageLength { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_1stPass2ndStagePv { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_2ndPass1stStage { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_2ndPass1stStageElement { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_2ndPass1stStageLength { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_2ndPass1stStagePv { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_2ndPass2ndStage { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_2ndPass2ndStageElement { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_2ndPass2ndStageLength { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_2ndPass2ndStagePv { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_passNstage { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_text { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_title { get; set; }

		[Outlet]
		AppKit.NSButton radio_1stPass { get; set; }

		[Outlet]
		AppKit.NSButton radio_2ndPass { get; set; }

		[Outlet]
		BobsTextField txt_1st1stLength1 { get; set; }

		[Outlet]
		BobsTextField txt_1st1stLength2 { get; set; }

		[Outlet]
		BobsTextField txt_1st1stpv { get; set; }

		[Outlet]
		BobsTextField txt_1st2ndLength1 { get; set; }

		[Outlet]
		BobsTextField txt_1st2ndLength2 { get; set; }

		[Outlet]
		BobsTextField txt_1st2ndpv { get; set; }

		[Outlet]
		BobsTextField txt_2nd1stLength1 { get; set; }

		[Outlet]
		BobsTextField txt_2nd1stLength2 { get; set; }

		[Outlet]
		BobsTextField txt_2nd1stpv { get; set; }

		[Outlet]
		BobsTextField txt_2nd2ndLength1 { get; set; }

		[Outlet]
		BobsTextField txt_2nd2ndLength2 { get; set; }

		[Outlet]
		BobsTextField txt_2nd2ndpv { get; set; }

		[Action ("R1stPass_Changed:")]
		partial void R1stPass_Changed (Foundation.NSObject sender);

		[Action ("R2ndPass_Changed:")]
		partial void R2ndPass_Changed (Foundation.NSObject sender);
		
		void ReleaseDesignerOutlets ()
		{
			if (lbl_1stPass1stStage != null) {
				lbl_1stPass1stStage.Dispose ();
				lbl_1stPass1stStage = null;
			}

			if (txt_1st1stLength1 != null) {
				txt_1st1stLength1.Dispose ();
				txt_1st1stLength1 = null;
			}

			if (txt_1st1stpv != null) {
				txt_1st1stpv.Dispose ();
				txt_1st1stpv = null;
			}

			if (txt_1st1stLength2 != null) {
				txt_1st1stLength2.Dispose ();
				txt_1st1stLength2 = null;
			}

			if (txt_1st2ndpv != null) {
				txt_1st2ndpv.Dispose ();
				txt_1st2ndpv = null;
			}

			if (txt_1st2ndLength1 != null) {
				txt_1st2ndLength1.Dispose ();
				txt_1st2ndLength1 = null;
			}

			if (txt_2nd1stpv != null) {
				txt_2nd1stpv.Dispose ();
				txt_2nd1stpv = null;
			}

			if (txt_2nd1stLength1 != null) {
				txt_2nd1stLength1.Dispose ();
				txt_2nd1stLength1 = null;
			}

			if (txt_2nd2ndpv != null) {
				txt_2nd2ndpv.Dispose ();
				txt_2nd2ndpv = null;
			}

			if (txt_2nd2ndLength1 != null) {
				txt_2nd2ndLength1.Dispose ();
				txt_2nd2ndLength1 = null;
			}

			if (txt_2nd2ndLength2 != null) {
				txt_2nd2ndLength2.Dispose ();
				txt_2nd2ndLength2 = null;
			}

			if (cb_1st1st1 != null) {
				cb_1st1st1.Dispose ();
				cb_1st1st1 = null;
			}

			if (cb_1st1st2 != null) {
				cb_1st1st2.Dispose ();
				cb_1st1st2 = null;
			}

			if (cb_1st2nd1 != null) {
				cb_1st2nd1.Dispose ();
				cb_1st2nd1 = null;
			}

			if (cb_1st2nd2 != null) {
				cb_1st2nd2.Dispose ();
				cb_1st2nd2 = null;
			}

			if (cb_2nd1st1 != null) {
				cb_2nd1st1.Dispose ();
				cb_2nd1st1 = null;
			}

			if (cb_2nd1st2 != null) {
				cb_2nd1st2.Dispose ();
				cb_2nd1st2 = null;
			}

			if (cb_2nd2nd1 != null) {
				cb_2nd2nd1.Dispose ();
				cb_2nd2nd1 = null;
			}

			if (cb_2nd2nd2 != null) {
				cb_2nd2nd2.Dispose ();
				cb_2nd2nd2 = null;
			}

			if (txt_1st2ndLength2 != null) {
				txt_1st2ndLength2.Dispose ();
				txt_1st2ndLength2 = null;
			}

			if (txt_2nd1stLength2 != null) {
				txt_2nd1stLength2.Dispose ();
				txt_2nd1stLength2 = null;
			}

			if (lbl_1stPass1stStageElement != null) {
				lbl_1stPass1stStageElement.Dispose ();
				lbl_1stPass1stStageElement = null;
			}

			if (lbl_1stPass1stStageLength != null) {
				lbl_1stPass1stStageLength.Dispose ();
				lbl_1stPass1stStageLength = null;
			}

			if (lbl_1stPass1stStagePv != null) {
				lbl_1stPass1stStagePv.Dispose ();
				lbl_1stPass1stStagePv = null;
			}

			if (lbl_1stPass2ndStage != null) {
				lbl_1stPass2ndStage.Dispose ();
				lbl_1stPass2ndStage = null;
			}

			if (lbl_1stPass2ndStageElement != null) {
				lbl_1stPass2ndStageElement.Dispose ();
				lbl_1stPass2ndStageElement = null;
			}

			if (lbl_1stPass2ndStageLength != null) {
				lbl_1stPass2ndStageLength.Dispose ();
				lbl_1stPass2ndStageLength = null;
			}

			if (lbl_1stPass2ndStagePv != null) {
				lbl_1stPass2ndStagePv.Dispose ();
				lbl_1stPass2ndStagePv = null;
			}

			if (lbl_2ndPass1stStage != null) {
				lbl_2ndPass1stStage.Dispose ();
				lbl_2ndPass1stStage = null;
			}

			if (lbl_2ndPass1stStageElement != null) {
				lbl_2ndPass1stStageElement.Dispose ();
				lbl_2ndPass1stStageElement = null;
			}

			if (lbl_2ndPass1stStageLength != null) {
				lbl_2ndPass1stStageLength.Dispose ();
				lbl_2ndPass1stStageLength = null;
			}

			if (lbl_2ndPass1stStagePv != null) {
				lbl_2ndPass1stStagePv.Dispose ();
				lbl_2ndPass1stStagePv = null;
			}

			if (lbl_2ndPass2ndStage != null) {
				lbl_2ndPass2ndStage.Dispose ();
				lbl_2ndPass2ndStage = null;
			}

			if (lbl_2ndPass2ndStageElement != null) {
				lbl_2ndPass2ndStageElement.Dispose ();
				lbl_2ndPass2ndStageElement = null;
			}

			if (lbl_2ndPass2ndStageLength != null) {
				lbl_2ndPass2ndStageLength.Dispose ();
				lbl_2ndPass2ndStageLength = null;
			}

			if (lbl_2ndPass2ndStagePv != null) {
				lbl_2ndPass2ndStagePv.Dispose ();
				lbl_2ndPass2ndStagePv = null;
			}

			if (lbl_passNstage != null) {
				lbl_passNstage.Dispose ();
				lbl_passNstage = null;
			}

			if (lbl_text != null) {
				lbl_text.Dispose ();
				lbl_text = null;
			}

			if (lbl_title != null) {
				lbl_title.Dispose ();
				lbl_title = null;
			}

			if (radio_1stPass != null) {
				radio_1stPass.Dispose ();
				radio_1stPass = null;
			}

			if (radio_2ndPass != null) {
				radio_2ndPass.Dispose ();
				radio_2ndPass = null;
			}
		}
	}
}
