/*
 * Holds energy recovery device settings: a type plus isobaric and turbocharger parameters, grouped
 * by device kind.
 */
using System;

namespace SoltaVo
{
    [Serializable()]
    public class CEnergyRecoveryDevice
    {
        public ERDType type;
        //Isobaric
        public double isobaric_HPDifferential;//HP differential
        public double isobaric_VolumetricMixing;//Volumetric mixing
        public double isobaric_Leakage;//Leakage

        //TurboCharger
        public double turboCharger_ExhaustPressure;
        public double turboCharger_TurboEfficiency;
    }
}
