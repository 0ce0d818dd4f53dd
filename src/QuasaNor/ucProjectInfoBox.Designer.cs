// WARNING
//
// This file has been generated automatically by Visual Studio from the outlets and
// actions declared in your storyboard file.
// Manual changes to this file will not be maintained.
//
using System;
using System.CodeDom.Compiler;
using System.Linq;
using AppKit;
using Foundation;
using QuasaNor;

namespace QuasaNor
{
	partial class ucProjectInfoBox
	{
		[Outlet]
		AppKit.NSTextField lbl_case { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_customer { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_designedBy { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_projectName { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_updateDate { get; set; }

		[Outlet]
		QuasaNor.bobsLabel txt_case { get; set; }

		[Outlet]
		QuasaNor.bobsLabel txt_customer { get; set; }

		[Outlet]
		QuasaNor.bobsLabel txt_designedBy { get; set; }

		[Outlet]
		QuasaNor.bobsLabel txt_projectName { get; set; }

		[Outlet]
		QuasaNor.bobsLabel txt_updateDate { get; set; }

		[Action ("allText_clicked:")]
		partial void allText_clicked (Foundation.NSObject sender);
		
		void ReleaseDesignerOutlets ()
		{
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

			if (txt_updateDate != null) {
				txt_updateDate.Dispose ();
				txt_updateDate = null;
			}
		}
	}
}
