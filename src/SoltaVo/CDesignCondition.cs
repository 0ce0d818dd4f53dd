/*
 * Holds design condition flags for feed, permeate, concentrate and recovery in three numbered
 * sets, plus temperatures, pH, a hysteresis option and a feed water source.
 */
using System;

namespace SoltaVo
{
    [Serializable()]
    public class CDesignCondition
    {

        public bool useFeed;
        public bool usePermeate;
        public bool useConcentrate;
        public bool useRecovery;
        public bool usePermeate2;
        public bool useConcentrate2;
        public bool useRecovery2;
        public bool usePermeate3;
        public bool useConcentrate3;
        public bool useRecovery3;
        public double temperature = 0;
        public double maxTemperature = 0;
        public bool useHysteresisEffect = false;
        public double ph;
        /// <summary>
        /// Created with the object, so it is set on a new instance.
        /// </summary>
        public CFeedWaterSource feedWatersource = new CFeedWaterSource();
    }
}
