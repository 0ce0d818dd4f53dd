/*
 * Groups scaling indicators for feed and concentrate as matching public fields, each zero until
 * set.
 */
using System;

namespace SoltaVo
{
	[Serializable]
	public class Solubility
	{
		public double Feed_LSI;
		public double Feed_CaSO4_percent;
		public double Feed_SrSO4_percent;
		public double Feed_BaSO4_percent;
		public double Feed_CaF2_percent;
		public double Feed_SiO2_percent;
		public double Feed_StiffDavisIndex;

		/// <summary>
		/// Mirrors the feed fields above one for one, for the concentrate.
		/// </summary>
		public double Concentrate_LSI;
		public double Concentrate_CaSO4_percent;
		public double Concentrate_SrSO4_percent;
		public double Concentrate_BaSO4_percent;
		public double Concentrate_CaF2_percent;
		public double Concentrate_SiO2_percent;
		public double Concentrate_StiffDavisIndex;
	}
}
