/* Solves the calculations to get the percentage of [HCO3-], [H2CO3] and [CO2] at a given
 * Temperature and pH.
 */


namespace SoltaVo
{
    public partial class Q_Calculate
    {
        /// <summary>
        /// Runs the two ion-balance steps in order and returns the CO2 amount; as a side effect it
        /// overwrites the Uncharged field through Ion_Balance2.
        /// </summary>
        private double getCO2(_Ioncomposition feed, double mixing_factor, _FW fW, _C c, double t, double pH, double bm)
        {
            _Ioncomposition x1;
            double x2 = 0.0;
            _pHppm x3;
            _pHppm2 x4;
            double x5 = 0.0;
            double x6 = 0.0;
            _MF x7;
            _M x8;
            double x9 = 0.0;
            double x10 = 0.0;
            _Ioncomposition x11;
            double x12 = 0.0;
            double x13 = 0.0;

            x1 = default(_Ioncomposition);
            x3 = default(_pHppm);
            x4 = default(_pHppm2);
            x7 = default(_MF);
            x8 = default(_M);
            x11 = default(_Ioncomposition);

            //Call both Ion_Balance_1() and Ion_Balance_2()
            Q_Functions.Ion_Balance1(ref x1, ref x2, ref x3, ref x4, ref x5, ref x6, ref x7, ref x8, ref x9, ref x10, feed, mixing_factor, fW, c, t, pH);

            // Must follow Ion_Balance1, since x1, x4, x5, x6 and x7 are its outputs and feed this
            // step.
            Q_Functions.Ion_Balance2(ref x11, ref x13, ref Uncharged, ref x12, x4, x5, bm, fW, c, x1, x6, x7);

            // Only x12 is read back; the other outputs are discarded.
            return x12; //return CO2
        }
    }
}
