namespace QuasaNor
{
	[Foundation.Register ("ucWizardStep2")]
	partial class ucWizardStep2
	{
		[Foundation.Outlet]
		AppKit.NSComboBox cb_Flow { get; set; }

		[Foundation.Outlet]
		AppKit.NSComboBox cb_Flux { get; set; }

		[Foundation.Outlet]
		AppKit.NSComboBox cb_Pressure { get; set; }

		[Foundation.Outlet]
		AppKit.NSComboBox cb_Temp { get; set; }

		[Foundation.Outlet]
		AppKit.NSTextField lbl_flow { get; set; }

		[Foundation.Outlet]
		AppKit.NSTextField lbl_flux { get; set; }

		[Foundation.Outlet]
		AppKit.NSTextField lbl_pressure { get; set; }

		[Foundation.Outlet]
		AppKit.NSTextField lbl_temp { get; set; }

		[Foundation.Outlet]
		AppKit.NSTextField lbl_title { get; set; }

		void ReleaseDesignerOutlets ()
		{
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

			if (lbl_title != null) {
				lbl_title.Dispose ();
				lbl_title = null;
			}
		}
	}
}
