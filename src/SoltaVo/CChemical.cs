/*
 * Holds a target pH and chemical choice, with dosing off by default.
 */
using System;

namespace SoltaVo
{
    [Serializable()]
    public class CChemical
    {
        public double TargetpH;
        public ChemicalType Chemical;
        public bool useChemical = false;
    }
}
