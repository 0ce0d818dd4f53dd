/*
 * Holds a water source name with SDI, flow loss and salt passage increase percentages.
 */
using System;

namespace SoltaVo
{
    [Serializable()]
    public class CWaterSource
    {
        public string Name;
        public float SDI;
        public float FlowLoss_percent;
        public float SaltPassageIncrease_percent;

    }
}
