/*
 * Holds a single pump efficiency value.
 */
using System;

namespace SoltaVo
{
    [Serializable()]
    public class CEnergyEfficiency
    {
        public double PumpEfficiency;
    }
}
