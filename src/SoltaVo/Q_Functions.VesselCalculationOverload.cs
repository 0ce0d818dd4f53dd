/*
 * Adapts a vessel calculation that takes one feed temperature to the Calculation20180206 overload
 * that expects a temperature array, by repeating the scalar value and forwarding every other
 * argument unchanged.
 */
namespace SoltaVo
{
    public static partial class Q_Functions
    {
        public static void Calculation20180206(ref double TotalRec, ref double[] Total_PPM, ref double[] Total_Fe, ref double[] Total_PO4, ref double[] Total_SiO2, ref double[] Total_Boron3, ref double[,] FP, ref double[,] Flux, ref double[,] NDP, ref double[,] Jf, ref double[,] T_OP3, ref double[,] Pressuredrop, ref double[,] ElementRec, ref double[,] Polar, ref double[,] T_feed, ref double[,] PPM, ref double[,] Per_flow, ref double[,] Per_PPM, double FP0, int No_M, double T_feed0, double Flow_F, double T, double FF, double PF, double OS_C, double Visco, double Perm_back_pressure, double Beta, double pH, _Uncharged Uncharged, _Ioncomposition CB2, double[,] elementNumber)
        {
            // Always ten entries, each equal to T_feed0, whatever No_M is; for example, T_feed0 =
            // 25 gives ten 25s.
            double[] T_feed01 = { T_feed0, T_feed0, T_feed0, T_feed0, T_feed0, T_feed0, T_feed0, T_feed0, T_feed0, T_feed0 };
            // Outputs are passed by ref, so the called overload's results and any array
            // reassignments reach this method's caller.
            Calculation20180206(ref TotalRec, ref Total_PPM, ref Total_Fe, ref Total_PO4, ref Total_SiO2, ref Total_Boron3, ref FP, ref Flux, ref NDP, ref Jf, ref T_OP3, ref Pressuredrop, ref ElementRec, ref Polar, ref T_feed, ref PPM, ref Per_flow, ref Per_PPM, FP0, No_M, T_feed01, Flow_F, T, FF, PF, OS_C, Visco, Perm_back_pressure, Beta, pH, Uncharged, CB2, elementNumber);
        }
    }
}
