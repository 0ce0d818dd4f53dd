using Foundation;

namespace QuasaNor
{
	partial class frm_maxTempConfigController
	{
		[Outlet]
		AppKit.NSButton btn_close { get; set; }

		[Outlet]
		AppKit.NSButton chk_hysteresisEffect { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_maximumTemperture { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_title { get; set; }

		void ReleaseDesignerOutlets ()
		{
			if (lbl_title != null) {
				lbl_title.Dispose ();
				lbl_title = null;
			}

			if (chk_hysteresisEffect != null) {
				chk_hysteresisEffect.Dispose ();
				chk_hysteresisEffect = null;
			}

			if (lbl_maximumTemperture != null) {
				lbl_maximumTemperture.Dispose ();
				lbl_maximumTemperture = null;
			}

			if (btn_close != null) {
				btn_close.Dispose ();
				btn_close = null;
			}
		}
	}
}
