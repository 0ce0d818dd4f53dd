/*
 * Holds a named test condition: its type and TDS, feed pressure, recovery, temperature, pH and
 * boron values.
 */
using System;

namespace SoltaVo
{
    [Serializable()]
    public class CTestCondition
    {
        public string Name;
        public TestConditionType TestConditions;
        public double TDS;
        public double FeedPressure;
        public double Recovery;
        public double Temperature;
        public double pH;
        public double Boron;
    }
}
