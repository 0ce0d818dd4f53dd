using System;

namespace SoltaVo
{
    /// <summary>
    /// Public get/set properties let XmlSerializer write and restore every value.
    /// </summary>
    [Serializable]
    public class waterSource
    {
        public int No { get; set; }
        public String Name { get; set; }
        public double SDI { get; set; } //SDI 값
        public double FlowLoss { get; set; } //Flow loss 값
        public double SaltPassageIncrease { get; set; } //Salt Passage Increase 값
    }
}
