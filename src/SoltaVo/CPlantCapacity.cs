/*
 * Holds final product flow rate and overall recovery as single-precision floats.
 */
using System;

namespace SoltaVo
{
    [Serializable()]
    public class CPlantCapacity
    {
        public float FinalProductFlowRate;
        public float OverallSystemRecovery;
    }
}
