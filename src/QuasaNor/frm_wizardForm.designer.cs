namespace QuasaNor
{
	[Foundation.Register ("frm_wizardForm")]
	partial class frm_wizardForm
	{
		[Foundation.Outlet]
		AppKit.NSButton btn_next { get; set; }

		[Foundation.Outlet]
		AppKit.NSButton btn_ok { get; set; }

		[Foundation.Outlet]
		AppKit.NSButton btn_prev { get; set; }

		[Foundation.Outlet]
		AppKit.NSTabViewItem tab_title1 { get; set; }

		[Foundation.Outlet]
		AppKit.NSTabViewItem tab_title2 { get; set; }

		[Foundation.Outlet]
		AppKit.NSTabViewItem tab_title3 { get; set; }

		[Foundation.Outlet]
		AppKit.NSTabViewItem tab_title4 { get; set; }

		[Foundation.Outlet]
		AppKit.NSTabViewItem tab_title5 { get; set; }

		[Foundation.Outlet]
		AppKit.NSTabViewItem tab_title6 { get; set; }

		[Foundation.Outlet]
		AppKit.NSTabViewItem tab_title7 { get; set; }

		[Foundation.Outlet]
		AppKit.NSView tab1 { get; set; }

		[Foundation.Outlet]
		AppKit.NSView tab2 { get; set; }

		[Foundation.Outlet]
		AppKit.NSView tab3 { get; set; }

		[Foundation.Outlet]
		AppKit.NSView tab4 { get; set; }

		[Foundation.Outlet]
		AppKit.NSView tab5 { get; set; }

		[Foundation.Outlet]
		AppKit.NSView tab6 { get; set; }

		[Foundation.Outlet]
		AppKit.NSView tab7 { get; set; }

		[Foundation.Outlet]
		AppKit.NSTabView tabView { get; set; }

		[Foundation.Action ("btnNext_Click:")]
		partial void btnNext_Click (Foundation.NSObject sender);

		[Foundation.Action ("btnPreview_Click:")]
		partial void btnPreview_Click (Foundation.NSObject sender);

		[Foundation.Action ("btnSave_Click:")]
		partial void btnSave_Click (Foundation.NSObject sender);

		void ReleaseDesignerOutlets ()
		{
			if (btn_next != null) {
				btn_next.Dispose ();
				btn_next = null;
			}

			if (btn_ok != null) {
				btn_ok.Dispose ();
				btn_ok = null;
			}

			if (btn_prev != null) {
				btn_prev.Dispose ();
				btn_prev = null;
			}

			if (tab1 != null) {
				tab1.Dispose ();
				tab1 = null;
			}

			if (tab2 != null) {
				tab2.Dispose ();
				tab2 = null;
			}

			if (tab3 != null) {
				tab3.Dispose ();
				tab3 = null;
			}

			if (tab4 != null) {
				tab4.Dispose ();
				tab4 = null;
			}

			if (tab5 != null) {
				tab5.Dispose ();
				tab5 = null;
			}

			if (tab6 != null) {
				tab6.Dispose ();
				tab6 = null;
			}

			if (tab7 != null) {
				tab7.Dispose ();
				tab7 = null;
			}

			if (tabView != null) {
				tabView.Dispose ();
				tabView = null;
			}

			if (tab_title1 != null) {
				tab_title1.Dispose ();
				tab_title1 = null;
			}

			if (tab_title2 != null) {
				tab_title2.Dispose ();
				tab_title2 = null;
			}

			if (tab_title3 != null) {
				tab_title3.Dispose ();
				tab_title3 = null;
			}

			if (tab_title4 != null) {
				tab_title4.Dispose ();
				tab_title4 = null;
			}

			if (tab_title5 != null) {
				tab_title5.Dispose ();
				tab_title5 = null;
			}

			if (tab_title6 != null) {
				tab_title6.Dispose ();
				tab_title6 = null;
			}

			if (tab_title7 != null) {
				tab_title7.Dispose ();
				tab_title7 = null;
			}
		}
	}
}
