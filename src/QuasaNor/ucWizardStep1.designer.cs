namespace QuasaNor
{
	[Foundation.Register ("ucWizardStep1")]
	partial class ucWizardStep1
	{
		[Foundation.Outlet]
		AppKit.NSDatePicker date_updateDate { get; set; }

		[Foundation.Outlet]
		AppKit.NSTextField lbl_case { get; set; }

		[Foundation.Outlet]
		AppKit.NSTextField lbl_customer { get; set; }

		[Foundation.Outlet]
		AppKit.NSTextField lbl_designedBy { get; set; }

		[Foundation.Outlet]
		AppKit.NSTextField lbl_projectInformation { get; set; }

		[Foundation.Outlet]
		AppKit.NSTextField lbl_projectName { get; set; }

		[Foundation.Outlet]
		AppKit.NSTextField lbl_title { get; set; }

		[Foundation.Outlet]
		AppKit.NSTextField lbl_updateDate { get; set; }

		[Foundation.Outlet]
		AppKit.NSTextField txt_case { get; set; }

		[Foundation.Outlet]
		AppKit.NSTextField txt_customer { get; set; }

		[Foundation.Outlet]
		AppKit.NSTextField txt_designedBy { get; set; }

		[Foundation.Outlet]
		AppKit.NSTextField txt_projectName { get; set; }

		void ReleaseDesignerOutlets ()
		{
			if (lbl_projectInformation != null) {
				lbl_projectInformation.Dispose ();
				lbl_projectInformation = null;
			}

			if (date_updateDate != null) {
				date_updateDate.Dispose ();
				date_updateDate = null;
			}

			if (lbl_case != null) {
				lbl_case.Dispose ();
				lbl_case = null;
			}

			if (lbl_customer != null) {
				lbl_customer.Dispose ();
				lbl_customer = null;
			}

			if (lbl_designedBy != null) {
				lbl_designedBy.Dispose ();
				lbl_designedBy = null;
			}

			if (lbl_projectName != null) {
				lbl_projectName.Dispose ();
				lbl_projectName = null;
			}

			if (lbl_title != null) {
				lbl_title.Dispose ();
				lbl_title = null;
			}

			if (lbl_updateDate != null) {
				lbl_updateDate.Dispose ();
				lbl_updateDate = null;
			}

			if (txt_case != null) {
				txt_case.Dispose ();
				txt_case = null;
			}

			if (txt_customer != null) {
				txt_customer.Dispose ();
				txt_customer = null;
			}

			if (txt_designedBy != null) {
				txt_designedBy.Dispose ();
				txt_designedBy = null;
			}

			if (txt_projectName != null) {
				txt_projectName.Dispose ();
				txt_projectName = null;
			}
		}
	}
}
