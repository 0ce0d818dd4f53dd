/*
 * Holds a project's computed results as one serializable object: plant-wide figures, per-stage
 * tables, solubility figures and ion compositions. The lists and solubility are created with the
 * object, while the composition properties and QFlowDataList start null until assigned.
 */
using System;
using System.Collections.Generic;

namespace SoltaVo
{
	[Serializable]
	public class ProjectExportData
	{
		public double ChemicalDosing { get; set; }
		public double AverageFlux { get; set; }
		public double Feedsalinity_ppm { get; set; }
		public double OsmoticPressureFeed_psi { get; set; }
		public double OsmoticPressureConcentrate_psi { get; set; }
		/// <summary>
		/// Created empty with the object, so per-stage values can be appended without a null check.
		/// </summary>
		public List<double> stageAverageFluxList = new List<double>();

		public double PumpEfficiency_percent { get; set; }
		public double AverageNDP_psi { get; set; }
		public double SpecificEnergy_kwh { get; set; }
		public double FeedPressure_psi { get; set; }

		public List<StageTable> stageTableList = new List<StageTable>();
		/// <summary>
		/// Held as text rather than a number, and null until set.
		/// </summary>
		public string numberOfElementsCount;

		public double PermeateFlow_gpd;
		public double FeedFlow_gpd;
		public double ConcentrateFlow_gpd;
		public double Recovery;
		public double PermeateTDS_ppm { get; set; }

		/// <summary>
		/// These composition properties have no initializer, so reading them before assignment
		/// yields null.
		/// </summary>
		public _Ioncomposition TPer { get; set; }
		public _Ioncomposition TConc { get; set; }
		public Solubility solubility = new Solubility();
		public _Ioncomposition Feed_original { get; set; }//originalFeed
		public _Ioncomposition Feed { get; set; }//conditionedFeed
		public _AdjFeed AdjFeed { get; set; }

		public QFlowComposition[] QFlowDataList { get; set; }
	}
}
