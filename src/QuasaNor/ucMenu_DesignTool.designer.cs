// WARNING
//
// This file has been generated automatically by Xamarin Studio to store outlets and
// actions made in the UI designer. If it is removed, they will be lost.
// Manual changes to this file may not be handled correctly.
//
using Foundation;
using System.CodeDom.Compiler;

namespace QuasaNor
{
    [Register ("ucMenu_DesignTool")]
    partial class ucMenu_DesignTool
    {
        [Outlet]
        bobsLabel _lblInterstagePressureLoss { get; set; }


        [Outlet]
        bobsLabel lblBackPressure { get; set; }


        [Outlet]
        bobsLabel lblBoostPressure { get; set; }


        [Outlet]
        bobsLabel lblBypass { get; set; }


        [Outlet]
        bobsLabel lblCaseAs { get; set; }


        [Outlet]
        bobsLabel lblChemical { get; set; }


        [Outlet]
        bobsLabel lblERD { get; set; }


        [Outlet]
        bobsLabel lblRawwaterBlending { get; set; }


        [Outlet]
        bobsLabel lblRecirculation { get; set; }


        [Outlet]
        bobsLabel lblSpec { get; set; }


        [Outlet]
        bobsLabel lblSplit { get; set; }

        [Action ("btnBackPressureClicked:")]
        partial void btnBackPressureClicked (Foundation.NSObject sender);

        [Action ("btnBoostPressureClicked:")]
        partial void btnBoostPressureClicked (Foundation.NSObject sender);

        [Action ("btnBypassClicked:")]
        partial void btnBypassClicked (Foundation.NSObject sender);

        [Action ("btnCaseAsClicked:")]
        partial void btnCaseAsClicked (Foundation.NSObject sender);

        [Action ("btnChemicalClicked:")]
        partial void btnChemicalClicked (Foundation.NSObject sender);

        [Action ("btnERDClicked:")]
        partial void btnERDClicked (Foundation.NSObject sender);

        [Action ("btnInterStagePressureLoss:")]
        partial void btnInterStagePressureLoss (Foundation.NSObject sender);

        [Action ("btnInterstagePressureLossClicked:")]
        partial void btnInterstagePressureLossClicked (Foundation.NSObject sender);

        [Action ("btnRawwaterBlendingClicked:")]
        partial void btnRawwaterBlendingClicked (Foundation.NSObject sender);

        [Action ("btnRecirculationClicked:")]
        partial void btnRecirculationClicked (Foundation.NSObject sender);

        [Action ("btnSpecClicked:")]
        partial void btnSpecClicked (Foundation.NSObject sender);

        [Action ("btnSplitClicked:")]
        partial void btnSplitClicked (Foundation.NSObject sender);
        
        void ReleaseDesignerOutlets ()
        {
            if (_lblInterstagePressureLoss != null) {
                _lblInterstagePressureLoss.Dispose ();
                _lblInterstagePressureLoss = null;
            }

            if (lblBackPressure != null) {
                lblBackPressure.Dispose ();
                lblBackPressure = null;
            }

            if (lblBoostPressure != null) {
                lblBoostPressure.Dispose ();
                lblBoostPressure = null;
            }

            if (lblBypass != null) {
                lblBypass.Dispose ();
                lblBypass = null;
            }

            if (lblCaseAs != null) {
                lblCaseAs.Dispose ();
                lblCaseAs = null;
            }

            if (lblChemical != null) {
                lblChemical.Dispose ();
                lblChemical = null;
            }

            if (lblERD != null) {
                lblERD.Dispose ();
                lblERD = null;
            }

            if (lblRawwaterBlending != null) {
                lblRawwaterBlending.Dispose ();
                lblRawwaterBlending = null;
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
