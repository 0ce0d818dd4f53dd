/*
 * Holds the units chosen for temperature, flow, pressure and flux.
 */
using System;

namespace SoltaVo
{
    [Serializable()]
    public class CUnit
    {

        public TempType temperature;
        public FlowType Flow;
        public PressureType Pressure;
        public FluxType Flux;
        /// <summary>
        /// New instances start with temperature C, flow gpd, pressure psi and flux lmh.
        /// </summary>
        public CUnit()
        {
            this.temperature = TempType.C;
            this.Flow = FlowType.gpd;
            this.Pressure = PressureType.psi;
            this.Flux = FluxType.lmh;
        }
    }
}
