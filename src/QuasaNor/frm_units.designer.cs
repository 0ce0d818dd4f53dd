using System;
using Foundation;
using AppKit;

namespace QuasaNor
{
	partial class frm_units
	{
		[Outlet]
		AppKit.NSButton btn_save { get; set; }

		[Outlet]
		AppKit.NSComboBox cb_Flow { get; set; }

		[Outlet]
		AppKit.NSComboBox cb_Flux { get; set; }

		[Outlet]
		AppKit.NSComboBox cb_Pressure { get; set; }

		[Outlet]
		AppKit.NSComboBox cb_Temp { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_flow { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_flux { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_pressure { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_temp { get; set; }

		[Action ("btnSave_Clicked:")]
		partial void btnSave_Clicked (Foundation.NSObject sender);

		void ReleaseDesignerOutlets ()
		{
			if (btn_save != null) {
				btn_save.Dispose ();
				btn_save = null;
			}

			if (cb_Flow != null) {
				cb_Flow.Dispose ();
				cb_Flow = null;
			}

			if (cb_Flux != null) {
				cb_Flux.Dispose ();
				cb_Flux = null;
			}

			if (cb_Pressure != null) {
				cb_Pressure.Dispose ();
				cb_Pressure = null;
			}

			if (cb_Temp != null) {
				cb_Temp.Dispose ();
				cb_Temp = null;
			}

			if (lbl_flow != null) {
				lbl_flow.Dispose ();
				lbl_flow = null;
			}

			if (lbl_flux != null) {
				lbl_flux.Dispose ();
				lbl_flux = null;
			}

			if (lbl_pressure != null) {
				lbl_pressure.Dispose ();
				lbl_pressure = null;
			}

			if (lbl_temp != null) {
				lbl_temp.Dispose ();
				lbl_temp = null;
			}
		}
	}
}
