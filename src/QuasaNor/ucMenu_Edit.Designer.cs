// WARNING
//
// This file has been generated automatically by Visual Studio from the outlets and
// actions declared in your storyboard file.
// Manual changes to this file will not be maintained.
//
using System;
using System.CodeDom.Compiler;

using AppKit;
using Foundation;
namespace QuasaNor
{
	partial class ucMenu_Edit
	{
		[Outlet]
		AppKit.NSButton btnProduct { get; set; }

		[Outlet]
		AppKit.NSButton btnTestCondition { get; set; }

		[Outlet]
		AppKit.NSButton btnWaterSource { get; set; }

		[Outlet]
		AppKit.NSButton btnWaterType { get; set; }

		[Outlet]
		AppKit.NSTextField lblProduct { get; set; }

		[Outlet]
		AppKit.NSTextField lblTestCondition { get; set; }

		[Outlet]
		AppKit.NSTextField lblWaterSource { get; set; }

		[Outlet]
		AppKit.NSTextField lblWaterType { get; set; }

		[Action ("btnProductClicked:")]
		partial void btnProductClicked (Foundation.NSObject sender);

		[Action ("btnTestConditionClicked:")]
		partial void btnTestConditionClicked (Foundation.NSObject sender);

		[Action ("btnWaterSourceClicked:")]
		partial void btnWaterSourceClicked (Foundation.NSObject sender);

		[Action ("btnWaterTypeClicked:")]
		partial void btnWaterTypeClicked (Foundation.NSObject sender);

		[Action ("lblProductClicked:")]
		partial void lblProductClicked (Foundation.NSObject sender);

		[Action ("lblTestConditionClicked:")]
		partial void lblTestConditionClicked (Foundation.NSObject sender);

		[Action ("lblWaterSourceClicked:")]
		partial void lblWaterSourceClicked (Foundation.NSObject sender);

		[Action ("lblWaterTypeClicked:")]
		partial void lblWaterTypeClicked (Foundation.NSObject sender);
		
		void ReleaseDesignerOutlets ()
		{
			if (btnWaterSource != null) {
				btnWaterSource.Dispose ();
				btnWaterSource = null;
			}

			if (btnWaterType != null) {
				btnWaterType.Dispose ();
				btnWaterType = null;
			}

			if (btnProduct != null) {
				btnProduct.Dispose ();
				btnProduct = null;
			}

			if (btnTestCondition != null) {
				btnTestCondition.Dispose ();
				btnTestCondition = null;
			}

			if (lblWaterSource != null) {
				lblWaterSource.Dispose ();
				lblWaterSource = null;
			}

			if (lblWaterType != null) {
				lblWaterType.Dispose ();
				lblWaterType = null;
			}

			if (lblProduct != null) {
				lblProduct.Dispose ();
				lblProduct = null;
			}

			if (lblTestCondition != null) {
				lblTestCondition.Dispose ();
				lblTestCondition = null;
			}
		}
	}
}
