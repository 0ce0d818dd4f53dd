/*
 * Carries one stage's results for export: stage totals and pressures, plus value lists, most with
 * a matching bool list. Every list is created empty with the object, so code can append without
 * null checks.
 */
using System;
using System.Collections.Generic;

namespace SoltaVo
{
	[Serializable]
	public class StageTable
	{
		public int stageNumber;
		public int numberOfVessels;
		public int numberOfElements;
		/// <summary>
		/// This flag and warningMsgs are separate fields, so setting one leaves the other
		/// unchanged.
		/// </summary>
		public bool isWarning;
		public double RoFeedFlow_gpd{ get; set; }
		public double PermeateFlow_gpd{ get; set; }
		public double ConcentrateFlow_gpd{ get; set; }
		public List<string> warningMsgs = new List<string>();
		public double ROFeedPressure_psi { get; set; }
		public double ConcentratePressure_psi { get; set; }
		public List<double> ROFeedFlowList = new List<double>();
		/// <summary>
		/// Each ErrList sits beside its value list, but nothing here keeps their lengths equal;
		/// readers must pair entries by index.
		/// </summary>
		public List<bool> ROFeedFlowErrList = new List<bool>();

		public List<double> PermeateFlowList = new List<double>();
		public double VesselPressureDrop_psi { get; set; }
		public double PermeateBackPressure_psi { get; set; }

		public List<double> FluxList = new List<double>();
		public List<bool> FluxErrList = new List<bool>();
		public double AverageFlux_gfd { get; set; }
		public double PermeateTDS_ppm { get; set; }
		public List<double> ElementRecoveryList = new List<double>();
		public List<bool> ElementRecoveryErrList = new List<bool>();

		public List<double> PressuredropList = new List<double>();
		public List<bool> PressureDropErrList = new List<bool>();
		public List<double> NetDrivingPressureList = new List<double>();
		public List<bool> NetDrivingPressureErrList = new List<bool>();

		public List<double> PolarizationList = new List<double>();
		public List<bool> PolarizationErrList = new List<bool>();

		public List<double> FeedSalinityList = new List<double>();
		public List<double> PermeateSalinityList = new List<double>();
	}
}
