using Foundation;

namespace QuasaNor
{
	[Register ("frm_scalingControl")]
	partial class frm_scalingControl
	{
		[Outlet]
		AppKit.NSTextField lbl_caLeakage { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_chemical { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_concentrateFlow { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_designSystemInformation { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_feedFlow { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_flowRate { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_mgLeakage { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_outletCO2 { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_recovery { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_targetPh { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_targetSandDI { get; set; }

		[Outlet]
		AppKit.NSButton radio_degasser { get; set; }

		[Outlet]
		AppKit.NSButton radio_pHAdjustment { get; set; }

		[Outlet]
		AppKit.NSButton radio_softening { get; set; }

		[Outlet]
		BobsTextField txt_caLeakage { get; set; }

		[Outlet]
		BobsTextField txt_concentrateFlow { get; set; }

		[Outlet]
		BobsTextField txt_feedFlow { get; set; }

		[Outlet]
		BobsTextField txt_mgLeakage { get; set; }

		[Outlet]
		BobsTextField txt_outlet { get; set; }

		[Outlet]
		BobsTextField txt_recovery { get; set; }

		[Outlet]
		BobsTextField txt_targetPh { get; set; }

		[Outlet]
		BobsTextField txt_targetSDI { get; set; }

		void ReleaseDesignerOutlets ()
		{
			if (txt_feedFlow != null) {
				txt_feedFlow.Dispose ();
				txt_feedFlow = null;
			}

			if (txt_recovery != null) {
				txt_recovery.Dispose ();
				txt_recovery = null;
			}

			if (txt_concentrateFlow != null) {
				txt_concentrateFlow.Dispose ();
				txt_concentrateFlow = null;
			}

			if (txt_targetPh != null) {
				txt_targetPh.Dispose ();
				txt_targetPh = null;
			}

			if (txt_targetSDI != null) {
				txt_targetSDI.Dispose ();
				txt_targetSDI = null;
			}

			if (txt_caLeakage != null) {
				txt_caLeakage.Dispose ();
				txt_caLeakage = null;
			}

			if (txt_mgLeakage != null) {
				txt_mgLeakage.Dispose ();
				txt_mgLeakage = null;
			}

			if (txt_outlet != null) {
				txt_outlet.Dispose ();
				txt_outlet = null;
			}

			if (lbl_caLeakage != null) {
				lbl_caLeakage.Dispose ();
				lbl_caLeakage = null;
			}

			if (lbl_chemical != null) {
				lbl_chemical.Dispose ();
				lbl_chemical = null;
			}

			if (lbl_concentrateFlow != null) {
				lbl_concentrateFlow.Dispose ();
				lbl_concentrateFlow = null;
			}

			if (lbl_designSystemInformation != null) {
				lbl_designSystemInformation.Dispose ();
				lbl_designSystemInformation = null;
			}

			if (lbl_feedFlow != null) {
				lbl_feedFlow.Dispose ();
				lbl_feedFlow = null;
			}

			if (lbl_flowRate != null) {
				lbl_flowRate.Dispose ();
				lbl_flowRate = null;
			}

			if (lbl_mgLeakage != null) {
				lbl_mgLeakage.Dispose ();
				lbl_mgLeakage = null;
			}

			if (lbl_outletCO2 != null) {
				lbl_outletCO2.Dispose ();
				lbl_outletCO2 = null;
			}

			if (lbl_recovery != null) {
				lbl_recovery.Dispose ();
				lbl_recovery = null;
			}

			if (lbl_targetPh != null) {
				lbl_targetPh.Dispose ();
				lbl_targetPh = null;
			}

			if (lbl_targetSandDI != null) {
				lbl_targetSandDI.Dispose ();
				lbl_targetSandDI = null;
			}

			if (radio_degasser != null) {
				radio_degasser.Dispose ();
				radio_degasser = null;
			}

			if (radio_pHAdjustment != null) {
				radio_pHAdjustment.Dispose ();
				radio_pHAdjustment = null;
			}

			if (radio_softening != null) {
				radio_softening.Dispose ();
				radio_softening = null;
			}
		}
	}
}
