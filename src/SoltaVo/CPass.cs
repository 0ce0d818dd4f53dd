/*
 * Holds one pass of the design: its stages, flows, recovery, aging, fouling and safety factors,
 * chemical, tank data, recirculation and permeate split settings, plus CO2 and flow result fields.
 * Only StageList, TankInfo and InterStagePressureLossList are created with the object; Chemical,
 * RecirculationInfo and PermeateSplitInfo start null and must be assigned before use.
 */
using System;
using System.Collections.Generic;

namespace SoltaVo
{
    [Serializable()]
    public class CPass
    {
        public double CO2_RawWater;
        public double CO2_AdjFeed;
        public double CO2_Permeate;
        public double pass1_bypass_productFlow;
        public double pass1_feedEndProductFlow;
        public double pass2_productflow;
        public double Total_blendedFlow;
        public double k1;
        public double k2;
        public double TOTAL_PS;
        public double RecirFlow_for_PFD;
        public _Ioncomposition Per_PS;//表用
        public _Ioncomposition Per_TotalPPM3;//--||--
        public _AdjFeed FirstAdjFeed;
        public double First_FP_end_1;
        public double First_FP_end_end;
        public double FP_end_1;
        public double FP_end_end;        
        public double CO2;
        /// <summary>
        /// A pass stays off until usePass is set.
        /// </summary>
        public bool usePass = false;
        public double FlowLossPerYear;
        public double SaltPassageIncreasePerYear;
        public double MembraneAge;
        public double FoulingFactor;
        public double SafetyFactor;
        public double PassageFactor;
        public double PermeateFlow;
        public double FeedFlow;
        public double ConcentrateFlow;
        public double Recovery;
        public double AverageFlux;
        public CChemical Chemical;
        public List<CStage> StageList = new List<CStage>();
        public CTankInfo TankInfo = new CTankInfo();
        public CRecirculation RecirculationInfo;
        public List<double> InterStagePressureLossList = new List<double>();
        public CPermeateSplit PermeateSplitInfo;
    }
}
