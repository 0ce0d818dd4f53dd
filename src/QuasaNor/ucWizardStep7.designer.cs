#pragma warning disable 1591

namespace QuasaNor
{
	[Foundation.Register ("ucWizardStep7")]
	partial class ucWizardStep7
	{
		[Foundation.Outlet]
		AppKit.NSBox box_isobaric { get; set; }

		[Foundation.Outlet]
		AppKit.NSBox box_turboCharger { get; set; }

		[Foundation.Outlet]
		AppKit.NSTextField lbl_unitPressure1 { get; set; }

		[Foundation.Outlet]
		AppKit.NSTextField lbl_unitPressure2 { get; set; }

		[Foundation.Outlet]
		AppKit.NSComboBox cb_ERD { get; set; }

		[Foundation.Outlet]
		AppKit.NSTextField lbl_energyEfficiency { get; set; }

		[Foundation.Outlet]
		AppKit.NSTextField lbl_erdType { get; set; }

		[Foundation.Outlet]
		AppKit.NSTextField lbl_exhaustPressure { get; set; }

		[Foundation.Outlet]
		AppKit.NSTextField lbl_Hp { get; set; }

		[Foundation.Outlet]
		AppKit.NSTextField lbl_leakage { get; set; }

		[Foundation.Outlet]
		AppKit.NSTextField lbl_pumpEfficiency { get; set; }

		[Foundation.Outlet]
		AppKit.NSTextField lbl_title { get; set; }

		[Foundation.Outlet]
		AppKit.NSTextField lbl_turboEfficiency { get; set; }

		[Foundation.Outlet]
		AppKit.NSTextField lbl_volumetric { get; set; }

		[Foundation.Outlet]
		BobsTextField txt_exhaust { get; set; }

		[Foundation.Outlet]
		BobsTextField txt_HP { get; set; }

		[Foundation.Outlet]
		BobsTextField txt_leakage { get; set; }

		[Foundation.Outlet]
		BobsTextField txt_pumpEfficiency { get; set; }

		[Foundation.Outlet]
		BobsTextField txt_turbo { get; set; }

		[Foundation.Outlet]
		BobsTextField txt_volumetric { get; set; }

		[Foundation.Action("changeERDType:")]
		partial void changeERDType(Foundation.NSObject sender);
		
		void ReleaseDesignerOutlets ()
		{
			if (box_isobaric != null) {
				box_isobaric.Dispose ();
				box_isobaric = null;
			}

			if (box_turboCharger != null) {
				box_turboCharger.Dispose ();
				box_turboCharger = null;
			}

			if (lbl_unitPressure1 != null) {
				lbl_unitPressure1.Dispose ();
				lbl_unitPressure1 = null;
			}

			if (lbl_unitPressure2 != null) {
				lbl_unitPressure2.Dispose ();
				lbl_unitPressure2 = null;
			}

			if (cb_ERD != null) {
				cb_ERD.Dispose ();
				cb_ERD = null;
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

			if (lbl_Hp != null) {
				lbl_Hp.Dispose ();
				lbl_Hp = null;
			}

			if (lbl_leakage != null) {
				lbl_leakage.Dispose ();
				lbl_leakage = null;
			}

			if (lbl_pumpEfficiency != null) {
				lbl_pumpEfficiency.Dispose ();
				lbl_pumpEfficiency = null;
			}

			if (lbl_title != null) {
				lbl_title.Dispose ();
				lbl_title = null;
			}

			if (lbl_turboEfficiency != null) {
				lbl_turboEfficiency.Dispose ();
				lbl_turboEfficiency = null;
			}

			if (lbl_volumetric != null) {
				lbl_volumetric.Dispose ();
				lbl_volumetric = null;
			}

			if (txt_exhaust != null) {
				txt_exhaust.Dispose ();
				txt_exhaust = null;
			}

			if (txt_HP != null) {
				txt_HP.Dispose ();
				txt_HP = null;
			}

			if (txt_leakage != null) {
				txt_leakage.Dispose ();
				txt_leakage = null;
			}

			if (txt_pumpEfficiency != null) {
				txt_pumpEfficiency.Dispose ();
				txt_pumpEfficiency = null;
			}

			if (txt_turbo != null) {
				txt_turbo.Dispose ();
				txt_turbo = null;
			}

			if (txt_volumetric != null) {
				txt_volumetric.Dispose ();
				txt_volumetric = null;
			}
		}
	}
}
#pragma warning restore 1591
