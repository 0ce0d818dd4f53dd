/*
 * Lets callers supply one T_feed0 value where a per-entry array is expected, by copying it into a
 * ten-entry array and passing every other argument unchanged to the array-taking overload of
 * Calculation20180206.
 */
using System;

namespace SoltaVo
{
	public static partial class Q_Functions_org
	{

		/// <summary>
		/// The ref parameters pass straight through, so whatever the forwarded call assigns to them
		/// reaches this method's caller.
		/// </summary>
		public static void Calculation20180206(
			ref double TotalRec,
			ref double[] Total_PPM,
			ref double[] Total_Fe,
			ref double[] Total_PO4,
			ref double[] Total_SiO2,
			ref double[] Total_Boron3,
            ref Double[,] FP,
			ref Double[,] Flux,
			ref Double[,] NDP,
			ref Double[,] Jf,
			ref Double[,] T_OP3,
			ref Double[,] Pressuredrop,
			ref Double[,] ElementRec,
			ref Double[,] Polar,
			ref Double[,] T_feed,
			ref Double[,] PPM,
			ref Double[,] Per_flow,
			ref Double[,] Per_PPM,
			double FP0,
			int No_M,
			double T_feed0,
			double Flow_F,
			double T,
			double FF,
			double PF,
			double OS_C,
			double Visco,
			double Perm_back_pressure,
			double Beta,
			double pH,
			_Uncharged Uncharged,
			_Ioncomposition CB2,
            double[,] elementNumber
		)
		{
			// Ten entries; with T_feed0 = 25, the array becomes {25, 25, …, 25}.
			double[] T_feed0list = new double[10];
			for (int i = 0; i <= 9; i++)
			{
				T_feed0list[i] = T_feed0;
			}

			// Passing the double[] T_feed0list makes overload resolution pick the array version
			// instead of recursing into this method.
			Calculation20180206(ref TotalRec,
								ref Total_PPM,
								ref Total_Fe,
								ref Total_PO4,
								ref Total_SiO2,
								ref Total_Boron3,
								ref FP,
								ref Flux,
								ref NDP,
								ref Jf,
								ref T_OP3,
								ref Pressuredrop,
								ref ElementRec,
								ref Polar,
								ref T_feed,
								ref PPM,
								ref Per_flow,
								ref Per_PPM,
								FP0,
								No_M,
								T_feed0list,
								Flow_F,
								T,
								FF,
								PF,
								OS_C,
								Visco,
								Perm_back_pressure,
								Beta,
								pH,
								Uncharged,
								CB2,
								elementNumber);
		}
	}
}
