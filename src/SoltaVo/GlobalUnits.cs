/*
 * Holds unit labels as strings, each starting empty rather than null.
 */
using System;

namespace SoltaVo
{
    [Serializable()]
    public class GlobalUnits
    {

        public string unit_temp = string.Empty;
        public string unit_flow = string.Empty;
        public string unit_pressure = string.Empty;
        public string unit_flux = string.Empty;
    }
}
