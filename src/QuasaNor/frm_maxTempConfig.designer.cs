using Foundation;

namespace QuasaNor
{
	partial class frm_maxTempConfig
	{
		[Outlet]
		AppKit.NSButton btn_close { get; set; }

		[Outlet]
		AppKit.NSButton chk_hysteresisEffect { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_maximumTemperature { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_titleText { get; set; }

		[Outlet]
		BobsTextField txt_maximumTemperature { get; set; }

		void ReleaseDesignerOutlets ()
		{
			if (btn_close != null) {
				btn_close.Dispose ();
				btn_close = null;
			}

			if (chk_hysteresisEffect != null) {
				chk_hysteresisEffect.Dispose ();
				chk_hysteresisEffect = null;
			}

			if (lbl_maximumTemperature != null) {
				lbl_maximumTemperature.Dispose ();
				lbl_maximumTemperature = null;
			}

			if (lbl_titleText != null) {
				lbl_titleText.Dispose ();
				lbl_titleText = null;
			}

			if (txt_maximumTemperature != null) {
				txt_maximumTemperature.Dispose ();
				txt_maximumTemperature = null;
			}
		}
	}
}
