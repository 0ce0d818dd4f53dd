/*
 * Holds scaling control settings grouped by control kind: pH adjustment, softening leakage and
 * degassifier outlet CO2, plus design system figures.
 */
using System;

namespace SoltaVo
{
    [Serializable()]
    public class CScalingControl
    {
        public CDesignSystemInformation DesignSystemInformation;
        public ScalingControlType type;
        //ph control
        public double pH_targetpH;
        public double pH_TargetSDI;
        public ChemicalType pH_Chemical;

        //softening control
        public double soft_CaLeakage_ppm;
        public double soft_MgLeakage_ppm;

        //degassifier control
        public double de_OutletCO2_mgl;

        /// <summary>
        /// Creates DesignSystemInformation so it is set on a new instance.
        /// </summary>
        public CScalingControl()
        {
            DesignSystemInformation = new CDesignSystemInformation();
        }
    }
}
