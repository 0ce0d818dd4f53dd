/*
 * Holds one feed water ion: its type, name and concentration values, including as CaCO3 and
 * balanced.
 */
using System;

namespace SoltaVo
{
    [Serializable()]

    public class CFeedWaterIon
    {
        public IonType ionType;
        public string Name;
        public double ppm;
        public double ppmAsCACo3;
        public double BalancedPPM;
    }
}
