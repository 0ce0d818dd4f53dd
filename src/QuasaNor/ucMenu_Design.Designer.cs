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
	partial class ucMenu_Design
	{
		[Outlet]
		AppKit.NSButton btnConfiguration { get; set; }

		[Outlet]
		QuasaNor.bobsButton btnFeedWaterCondition { get; set; }

		[Outlet]
		AppKit.NSButton btnIonComposition { get; set; }

		[Outlet]
		QuasaNor.bobsLabel lblBackPressure { get; set; }

		[Outlet]
		QuasaNor.bobsLabel lblBoostPressure { get; set; }

		[Outlet]
		QuasaNor.bobsLabel lblByPass { get; set; }

		[Outlet]
		QuasaNor.bobsLabel lblCaseAs { get; set; }

		[Outlet]
		QuasaNor.bobsLabel lblChemicalInjection { get; set; }

		[Outlet]
		QuasaNor.bobsLabel lblConfiguration { get; set; }

		[Outlet]
		QuasaNor.bobsLabel lblDesignWizard { get; set; }

		[Outlet]
		QuasaNor.bobsLabel lblERD { get; set; }

		[Outlet]
		QuasaNor.bobsLabel lblFeedWaterCondiiton { get; set; }

		[Outlet]
		QuasaNor.bobsLabel lblIonComposition { get; set; }

		[Outlet]
		QuasaNor.bobsLabel lblRawWaterBlending { get; set; }

		[Outlet]
		QuasaNor.bobsLabel lblRecirculation { get; set; }

		[Outlet]
		QuasaNor.bobsLabel lblSpec { get; set; }

		[Outlet]
		QuasaNor.bobsLabel lblSplit { get; set; }

		[Action ("backPressure_Clicked:")]
		partial void backPressure_Clicked (Foundation.NSObject sender);

		[Action ("boostPressure_Clicked:")]
		partial void boostPressure_Clicked (Foundation.NSObject sender);

		[Action ("btnConfigurationClicked:")]
		partial void btnConfigurationClicked (Foundation.NSObject sender);

		[Action ("btnFeedWaterCondiitonClicked:")]
		partial void btnFeedWaterCondiitonClicked (Foundation.NSObject sender);

		[Action ("btnIonCompositionClicked:")]
		partial void btnIonCompositionClicked (Foundation.NSObject sender);

		[Action ("bypass_clicked:")]
		partial void bypass_clicked (Foundation.NSObject sender);

		[Action ("caseas_clicked:")]
		partial void caseas_clicked (Foundation.NSObject sender);

		[Action ("chemicalInjection_Clicked:")]
		partial void chemicalInjection_Clicked (Foundation.NSObject sender);

		[Action ("erd_Clicked:")]
		partial void erd_Clicked (Foundation.NSObject sender);

		[Action ("lblConfigurationClicked:")]
		partial void lblConfigurationClicked (Foundation.NSObject sender);

		[Action ("lblIonCompositionClicked:")]
		partial void lblIonCompositionClicked (Foundation.NSObject sender);

		[Action ("rawwater_clicked:")]
		partial void rawwater_clicked (Foundation.NSObject sender);

		[Action ("recirculation_Clicked:")]
		partial void recirculation_Clicked (Foundation.NSObject sender);

		[Action ("spec_Clicked:")]
		partial void spec_Clicked (Foundation.NSObject sender);

		[Action ("split_Clicked:")]
		partial void split_Clicked (Foundation.NSObject sender);

		[Action ("wizard_Clicked:")]
		partial void wizard_Clicked (Foundation.NSObject sender);
		
		void ReleaseDesignerOutlets ()
		{
			if (btnConfiguration != null) {
				btnConfiguration.Dispose ();
				btnConfiguration = null;
			}

			if (btnFeedWaterCondition != null) {
				btnFeedWaterCondition.Dispose ();
				btnFeedWaterCondition = null;
			}

			if (btnIonComposition != null) {
				btnIonComposition.Dispose ();
				btnIonComposition = null;
			}

			if (lblBackPressure != null) {
				lblBackPressure.Dispose ();
				lblBackPressure = null;
			}

			if (lblBoostPressure != null) {
				lblBoostPressure.Dispose ();
				lblBoostPressure = null;
			}

			if (lblByPass != null) {
				lblByPass.Dispose ();
				lblByPass = null;
			}

			if (lblCaseAs != null) {
				lblCaseAs.Dispose ();
				lblCaseAs = null;
			}

			if (lblChemicalInjection != null) {
				lblChemicalInjection.Dispose ();
				lblChemicalInjection = null;
			}

			if (lblConfiguration != null) {
				lblConfiguration.Dispose ();
				lblConfiguration = null;
			}

			if (lblDesignWizard != null) {
				lblDesignWizard.Dispose ();
				lblDesignWizard = null;
			}

			if (lblERD != null) {
				lblERD.Dispose ();
				lblERD = null;
			}

			if (lblFeedWaterCondiiton != null) {
				lblFeedWaterCondiiton.Dispose ();
				lblFeedWaterCondiiton = null;
			}

			if (lblIonComposition != null) {
				lblIonComposition.Dispose ();
				lblIonComposition = null;
			}

			if (lblRawWaterBlending != null) {
				lblRawWaterBlending.Dispose ();
				lblRawWaterBlending = null;
			}

			if (lblRecirculation != null) {
				lblRecirculation.Dispose ();
				lblRecirculation = null;
			}

			if (lblSpec != null) {
				lblSpec.Dispose ();
				lblSpec = null;
			}

			if (lblSplit != null) {
				lblSplit.Dispose ();
				lblSplit = null;
			}
		}
	}
}
