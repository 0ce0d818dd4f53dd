/*
 * Describes one stage: vessel count, element products, warning results and back and boost
 * pressures.
 */
using System;
using System.Collections.Generic;

namespace SoltaVo
{
    [Serializable()]
    public class CStage
    {
        public int NumberOfVessels;
        /// <summary>
        /// The warning check repeats each entry Length times to get one entry per element position.
        /// </summary>
        public List<CProduct> ElementList = new List<CProduct>();
        public bool isWarning;//True if this stage have a warning
        public List<string> warningMsgs = new List<string>();
        public double backPressurePSI;
        public double boostPressurePSI;
    }
}
