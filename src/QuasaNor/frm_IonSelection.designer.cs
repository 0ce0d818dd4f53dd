using Foundation;

namespace QuasaNor
{
	partial class frm_IonSelection
	{
		[Outlet]
		AppKit.NSBox box_specific { get; set; }

		[Outlet]
		AppKit.NSButton btn_cancel { get; set; }

		[Outlet]
		AppKit.NSButton btn_save { get; set; }

		[Outlet]
		AppKit.NSButton chk_calcium { get; set; }

		[Outlet]
		AppKit.NSButton chk_chloride { get; set; }

		[Outlet]
		AppKit.NSButton chk_magnesium { get; set; }

		[Outlet]
		AppKit.NSButton chk_sodium { get; set; }

		[Outlet]
		AppKit.NSButton chk_sulfate { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_headText { get; set; }

		[Outlet]
		AppKit.NSButton radio_allCations { get; set; }

		[Outlet]
		AppKit.NSButton radio_allIons { get; set; }

		[Outlet]
		AppKit.NSButton radio_anions { get; set; }

		[Outlet]
		AppKit.NSButton radio_specifications { get; set; }

		[Action ("btn_cancel_Click:")]
		partial void btn_cancel_Click (Foundation.NSObject sender);

		[Action ("btn_save_Click:")]
		partial void btn_save_Click (Foundation.NSObject sender);

		[Action ("change_ChargeBalancing:")]
		partial void change_ChargeBalancing (Foundation.NSObject sender);

		void ReleaseDesignerOutlets ()
		{
			if (box_specific != null) {
				box_specific.Dispose ();
				box_specific = null;
			}

			if (btn_cancel != null) {
				btn_cancel.Dispose ();
				btn_cancel = null;
			}

			if (btn_save != null) {
				btn_save.Dispose ();
				btn_save = null;
			}

			if (chk_calcium != null) {
				chk_calcium.Dispose ();
				chk_calcium = null;
			}

			if (chk_chloride != null) {
				chk_chloride.Dispose ();
				chk_chloride = null;
			}

			if (chk_magnesium != null) {
				chk_magnesium.Dispose ();
				chk_magnesium = null;
			}

			if (chk_sodium != null) {
				chk_sodium.Dispose ();
				chk_sodium = null;
			}

			if (chk_sulfate != null) {
				chk_sulfate.Dispose ();
				chk_sulfate = null;
			}

			if (lbl_headText != null) {
				lbl_headText.Dispose ();
				lbl_headText = null;
			}

			if (radio_allCations != null) {
				radio_allCations.Dispose ();
				radio_allCations = null;
			}

			if (radio_allIons != null) {
				radio_allIons.Dispose ();
				radio_allIons = null;
			}

			if (radio_anions != null) {
				radio_anions.Dispose ();
				radio_anions = null;
			}

			if (radio_specifications != null) {
				radio_specifications.Dispose ();
				radio_specifications = null;
			}
		}
	}
}
