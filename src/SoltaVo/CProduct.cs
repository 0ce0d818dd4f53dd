/*
 * Describes an element product with its test condition, rated permeate flow in two units,
 * rejection, area and spacer thickness.
 */
using System;

namespace SoltaVo
{
    [Serializable()]
    public class CProduct
    {
        public int ProductNumebr;
        public string ProductName = string.Empty;
        /// <summary>
        /// The warning check uses Length as a repeat count, and ElementSize 4 selects its second
        /// limit set.
        /// </summary>
        public int Length;
        public double ElementSize;
        public CTestCondition TestCondition;
        public double ElementPermeateFlow_gpd;
        public double ElementPermeateFlow_m3Hr;
        public double Rejection_percent;
        public double ActiveArea_ft2;
        public double ActiveArea_m2;
        public double FeedSpacerThickness_mils;
        public double BoronRejection_percent;

    }
}
