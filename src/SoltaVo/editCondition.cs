/*
 * Holds one editable test condition row as properties: No, Type, Name, TDS, FeedPressure,
 * Recovery, Temputure, Ph and Boron.
 */
using System;

namespace SoltaVo
{
    [Serializable()]
    public class editCondition
    {
        public int No { get; set; }
        public string Type { get; set; }
        public string Name { get; set; }
        public double TDS { get; set; }
        public double FeedPressure { get; set; }
        public double Recovery { get; set; }
        public double Temputure { get; set; }
        public double Ph { get; set; }
        public double Boron { get; set; }
    }
}
