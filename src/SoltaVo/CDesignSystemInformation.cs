/*
 * Holds feed flow, recovery and concentrate flow values for a design.
 */
using System;

namespace SoltaVo
{
    [Serializable()]
    public class CDesignSystemInformation
    {
        public double FeedFlow;
        public double Recovery;
        public double ConcentrateFlow;

    }
}
