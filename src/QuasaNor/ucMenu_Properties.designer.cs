using Foundation;
using System.CodeDom.Compiler;

namespace QuasaNor
{
	[Register ("ucMenu_Properties")]
	partial class ucMenu_Properties
	{
		[Outlet]
		bobsLabel lbl_DesignGuideline { get; set; }

		[Outlet]
		bobsLabel lbl_homepage { get; set; }

		[Outlet]
		bobsLabel lbl_productSpecification { get; set; }

		[Outlet]
		bobsLabel lbl_version { get; set; }

		[Action ("designguide_clicked:")]
		partial void designguide_clicked (NSObject sender);

		[Action ("homepage_clicked:")]
		partial void homepage_clicked (NSObject sender);

		[Action ("product_clicked:")]
		partial void product_clicked (NSObject sender);

		[Action ("version_clicked:")]
		partial void version_clicked (NSObject sender);

		void ReleaseDesignerOutlets ()
		{
			if (lbl_homepage != null) {
				lbl_homepage.Dispose ();
				lbl_homepage = null;
			}

			if (lbl_version != null) {
				lbl_version.Dispose ();
				lbl_version = null;
			}

			if (lbl_DesignGuideline != null) {
				lbl_DesignGuideline.Dispose ();
				lbl_DesignGuideline = null;
			}

			if (lbl_productSpecification != null) {
				lbl_productSpecification.Dispose ();
				lbl_productSpecification = null;
			}
		}
	}
}
