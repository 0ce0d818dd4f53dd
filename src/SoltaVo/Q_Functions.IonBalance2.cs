/*
 * Removes a residual charge from an ion composition, then derives feed-side results from the
 * balanced ions. Ion_Balance2 uses the numeric mode BM to pick which ions absorb the negated
 * imbalance T_pHppm2. It gives that amount either wholly to one side or half to cations and half
 * to anions, weighting each chosen ion by its share of its group. The adjusted ions are rescaled
 * ion by ion with FW over C into CB2, and silica is copied from ppm. The uncharged boron, ammonia
 * and CO2 figures and the total T_feed are then derived from CB2 and the carbon inputs, and the
 * method returns them only through its ref parameters.
 */
namespace SoltaVo
{
    public static partial class Q_Functions
    {
        /// <summary>
        /// Writes its results into CB2, T_feed, Uncharged and CO2; the other parameters are only
        /// read. T_pHppm2 is negated and added to pHppm2 entries, so it must be in the same units
        /// as those fields. BM is a double compared for exact equality with 1 through 33, so a
        /// fractional value, NaN or anything outside that range takes the final else branch. In CB2
        /// and Uncharged only the fields assigned here change; any others keep the values the
        /// caller passed in.
        /// </summary>
        public static void Ion_Balance2(ref _Ioncomposition CB2, ref double T_feed, ref _Uncharged Uncharged, ref double CO2,
     _pHppm2 pHppm2, double T_pHppm2, double BM, FeedWaterIons FW, ConcentrationProfile C, _Ioncomposition ppm, double T_Carbon, MassFlowCarbonate MF)
        {

            // Ch holds the amount added to each ion. It is declared without an initializer, so
            // every field read below must be assigned in every branch of the chain, or the method
            // will not compile. In every branch the seventeen amounts add up to -T_pHppm2,
            // provided no group sum used as a divisor is zero.
            _Charge Ch;



            // Mode 1 spreads half of -T_pHppm2 over the eight cations and half over the nine
            // anions, each ion getting its fraction of its own group total. Example: T_pHppm2 =
            // 10, Na = 30, Ca = 10, other cations 0; the cation half is -5, so Na gets 30/40 * -5
            // = -3.75 and Ca gets -1.25.
            if (BM == 1)
            {
                // The cation divisor is the sum of all eight cation entries. If they are all zero,
                // each division is 0/0 and every cation amount becomes NaN, which then carries
                // through CB, CB2 and T_feed.
                Ch.NH4 = pHppm2.NH4 / (pHppm2.NH4 + pHppm2.Na + pHppm2.K + pHppm2.Mg + pHppm2.Ca + pHppm2.Sr + pHppm2.Ba + pHppm2.Fe) * ((-T_pHppm2) / 2);
                Ch.Na = pHppm2.Na / (pHppm2.NH4 + pHppm2.Na + pHppm2.K + pHppm2.Mg + pHppm2.Ca + pHppm2.Sr + pHppm2.Ba + pHppm2.Fe) * ((-T_pHppm2) / 2);
                Ch.K = pHppm2.K / (pHppm2.NH4 + pHppm2.Na + pHppm2.K + pHppm2.Mg + pHppm2.Ca + pHppm2.Sr + pHppm2.Ba + pHppm2.Fe) * ((-T_pHppm2) / 2);
                Ch.Mg = pHppm2.Mg / (pHppm2.NH4 + pHppm2.Na + pHppm2.K + pHppm2.Mg + pHppm2.Ca + pHppm2.Sr + pHppm2.Ba + pHppm2.Fe) * ((-T_pHppm2) / 2);
                Ch.Ca = pHppm2.Ca / (pHppm2.NH4 + pHppm2.Na + pHppm2.K + pHppm2.Mg + pHppm2.Ca + pHppm2.Sr + pHppm2.Ba + pHppm2.Fe) * ((-T_pHppm2) / 2);
                Ch.Sr = pHppm2.Sr / (pHppm2.NH4 + pHppm2.Na + pHppm2.K + pHppm2.Mg + pHppm2.Ca + pHppm2.Sr + pHppm2.Ba + pHppm2.Fe) * ((-T_pHppm2) / 2);
                Ch.Ba = pHppm2.Ba / (pHppm2.NH4 + pHppm2.Na + pHppm2.K + pHppm2.Mg + pHppm2.Ca + pHppm2.Sr + pHppm2.Ba + pHppm2.Fe) * ((-T_pHppm2) / 2);
                Ch.Fe = pHppm2.Fe / (pHppm2.NH4 + pHppm2.Na + pHppm2.K + pHppm2.Mg + pHppm2.Ca + pHppm2.Sr + pHppm2.Ba + pHppm2.Fe) * ((-T_pHppm2) / 2);
                // Anion shares use the nine-anion sum as divisor, CO3, HCO3, B and PO4 included,
                // so in this mode those ions also take part of the correction.
                Ch.F = pHppm2.F / (pHppm2.F + pHppm2.Cl + pHppm2.SO4 + pHppm2.NO3 + pHppm2.Br + pHppm2.CO3 + pHppm2.HCO3 + pHppm2.B + pHppm2.PO4) * ((-T_pHppm2) / 2);
                Ch.Cl = pHppm2.Cl / (pHppm2.F + pHppm2.Cl + pHppm2.SO4 + pHppm2.NO3 + pHppm2.Br + pHppm2.CO3 + pHppm2.HCO3 + pHppm2.B + pHppm2.PO4) * ((-T_pHppm2) / 2);
                Ch.SO4 = pHppm2.SO4 / (pHppm2.F + pHppm2.Cl + pHppm2.SO4 + pHppm2.NO3 + pHppm2.Br + pHppm2.CO3 + pHppm2.HCO3 + pHppm2.B + pHppm2.PO4) * ((-T_pHppm2) / 2);
                Ch.NO3 = pHppm2.NO3 / (pHppm2.F + pHppm2.Cl + pHppm2.SO4 + pHppm2.NO3 + pHppm2.Br + pHppm2.CO3 + pHppm2.HCO3 + pHppm2.B + pHppm2.PO4) * ((-T_pHppm2) / 2);
                Ch.Br = pHppm2.Br / (pHppm2.F + pHppm2.Cl + pHppm2.SO4 + pHppm2.NO3 + pHppm2.Br + pHppm2.CO3 + pHppm2.HCO3 + pHppm2.B + pHppm2.PO4) * ((-T_pHppm2) / 2);
                Ch.CO3 = pHppm2.CO3 / (pHppm2.F + pHppm2.Cl + pHppm2.SO4 + pHppm2.NO3 + pHppm2.Br + pHppm2.CO3 + pHppm2.HCO3 + pHppm2.B + pHppm2.PO4) * ((-T_pHppm2) / 2);
                Ch.HCO3 = pHppm2.HCO3 / (pHppm2.F + pHppm2.Cl + pHppm2.SO4 + pHppm2.NO3 + pHppm2.Br + pHppm2.CO3 + pHppm2.HCO3 + pHppm2.B + pHppm2.PO4) * ((-T_pHppm2) / 2);
                Ch.B = pHppm2.B / (pHppm2.F + pHppm2.Cl + pHppm2.SO4 + pHppm2.NO3 + pHppm2.Br + pHppm2.CO3 + pHppm2.HCO3 + pHppm2.B + pHppm2.PO4) * ((-T_pHppm2) / 2);
                Ch.PO4 = pHppm2.PO4 / (pHppm2.F + pHppm2.Cl + pHppm2.SO4 + pHppm2.NO3 + pHppm2.Br + pHppm2.CO3 + pHppm2.HCO3 + pHppm2.B + pHppm2.PO4) * ((-T_pHppm2) / 2);
            }
            else if (BM == 2)
            {
                // Mode 2 puts the whole of -T_pHppm2 on the cations, in proportion to each
                // cation's share of the eight-cation total.
                Ch.NH4 = pHppm2.NH4 / (pHppm2.NH4 + pHppm2.Na + pHppm2.K + pHppm2.Mg + pHppm2.Ca + pHppm2.Sr + pHppm2.Ba + pHppm2.Fe) * (-T_pHppm2);
                Ch.Na = pHppm2.Na / (pHppm2.NH4 + pHppm2.Na + pHppm2.K + pHppm2.Mg + pHppm2.Ca + pHppm2.Sr + pHppm2.Ba + pHppm2.Fe) * (-T_pHppm2);
                Ch.K = pHppm2.K / (pHppm2.NH4 + pHppm2.Na + pHppm2.K + pHppm2.Mg + pHppm2.Ca + pHppm2.Sr + pHppm2.Ba + pHppm2.Fe) * (-T_pHppm2);
                Ch.Mg = pHppm2.Mg / (pHppm2.NH4 + pHppm2.Na + pHppm2.K + pHppm2.Mg + pHppm2.Ca + pHppm2.Sr + pHppm2.Ba + pHppm2.Fe) * (-T_pHppm2);
                Ch.Ca = pHppm2.Ca / (pHppm2.NH4 + pHppm2.Na + pHppm2.K + pHppm2.Mg + pHppm2.Ca + pHppm2.Sr + pHppm2.Ba + pHppm2.Fe) * (-T_pHppm2);
                Ch.Sr = pHppm2.Sr / (pHppm2.NH4 + pHppm2.Na + pHppm2.K + pHppm2.Mg + pHppm2.Ca + pHppm2.Sr + pHppm2.Ba + pHppm2.Fe) * (-T_pHppm2);
                Ch.Ba = pHppm2.Ba / (pHppm2.NH4 + pHppm2.Na + pHppm2.K + pHppm2.Mg + pHppm2.Ca + pHppm2.Sr + pHppm2.Ba + pHppm2.Fe) * (-T_pHppm2);
                Ch.Fe = pHppm2.Fe / (pHppm2.NH4 + pHppm2.Na + pHppm2.K + pHppm2.Mg + pHppm2.Ca + pHppm2.Sr + pHppm2.Ba + pHppm2.Fe) * (-T_pHppm2);
                // Every anion amount is set to zero explicitly because each Ch field must be
                // assigned on this path too; the anions then pass into CB unchanged.
                Ch.F = 0;
                Ch.Cl = 0;
                Ch.SO4 = 0;
                Ch.NO3 = 0;
                Ch.Br = 0;
                Ch.CO3 = 0;
                Ch.HCO3 = 0;
                Ch.B = 0;
                Ch.PO4 = 0;
            }
            else if (BM == 3)
            {
                // Mode 3 mirrors mode 2: the cations are left unchanged here.
                Ch.NH4 = 0;
                Ch.Na = 0;
                Ch.K = 0;
                Ch.Mg = 0;
                Ch.Ca = 0;
                Ch.Sr = 0;
                Ch.Ba = 0;
                Ch.Fe = 0;
                // The full -T_pHppm2 is divided among the nine anions by each one's share of the
                // anion total.
                Ch.F = pHppm2.F / (pHppm2.F + pHppm2.Cl + pHppm2.SO4 + pHppm2.NO3 + pHppm2.Br + pHppm2.CO3 + pHppm2.HCO3 + pHppm2.B + pHppm2.PO4) * (-T_pHppm2);
                Ch.Cl = pHppm2.Cl / (pHppm2.F + pHppm2.Cl + pHppm2.SO4 + pHppm2.NO3 + pHppm2.Br + pHppm2.CO3 + pHppm2.HCO3 + pHppm2.B + pHppm2.PO4) * (-T_pHppm2);
                Ch.SO4 = pHppm2.SO4 / (pHppm2.F + pHppm2.Cl + pHppm2.SO4 + pHppm2.NO3 + pHppm2.Br + pHppm2.CO3 + pHppm2.HCO3 + pHppm2.B + pHppm2.PO4) * (-T_pHppm2);
                Ch.NO3 = pHppm2.NO3 / (pHppm2.F + pHppm2.Cl + pHppm2.SO4 + pHppm2.NO3 + pHppm2.Br + pHppm2.CO3 + pHppm2.HCO3 + pHppm2.B + pHppm2.PO4) * (-T_pHppm2);
                Ch.Br = pHppm2.Br / (pHppm2.F + pHppm2.Cl + pHppm2.SO4 + pHppm2.NO3 + pHppm2.Br + pHppm2.CO3 + pHppm2.HCO3 + pHppm2.B + pHppm2.PO4) * (-T_pHppm2);
                Ch.CO3 = pHppm2.CO3 / (pHppm2.F + pHppm2.Cl + pHppm2.SO4 + pHppm2.NO3 + pHppm2.Br + pHppm2.CO3 + pHppm2.HCO3 + pHppm2.B + pHppm2.PO4) * (-T_pHppm2);
                Ch.HCO3 = pHppm2.HCO3 / (pHppm2.F + pHppm2.Cl + pHppm2.SO4 + pHppm2.NO3 + pHppm2.Br + pHppm2.CO3 + pHppm2.HCO3 + pHppm2.B + pHppm2.PO4) * (-T_pHppm2);
                Ch.B = pHppm2.B / (pHppm2.F + pHppm2.Cl + pHppm2.SO4 + pHppm2.NO3 + pHppm2.Br + pHppm2.CO3 + pHppm2.HCO3 + pHppm2.B + pHppm2.PO4) * (-T_pHppm2);
                Ch.PO4 = pHppm2.PO4 / (pHppm2.F + pHppm2.Cl + pHppm2.SO4 + pHppm2.NO3 + pHppm2.Br + pHppm2.CO3 + pHppm2.HCO3 + pHppm2.B + pHppm2.PO4) * (-T_pHppm2);
            }
            else if (BM == 4)
            {
                // Modes 4 to 8 each load the entire correction onto one ion with no weighting: Na
                // in 4, Mg in 5, Ca in 6, Cl in 7 and SO4 in 8. No division occurs, so these modes
                // still give a number when the chosen ion is zero.
                Ch.NH4 = 0;
                // No lower bound is applied, so CB.Na goes below zero when T_pHppm2 is larger than
                // pHppm2.Na.
                Ch.Na = -T_pHppm2;
                Ch.K = 0;
                Ch.Mg = 0;
                Ch.Ca = 0;
                Ch.Sr = 0;
                Ch.Ba = 0;
                Ch.Fe = 0;
                Ch.F = 0;
                Ch.Cl = 0;
                Ch.SO4 = 0;
                Ch.NO3 = 0;
                Ch.Br = 0;
                Ch.CO3 = 0;
                Ch.HCO3 = 0;
                Ch.B = 0;
                Ch.PO4 = 0;
            }
            else if (BM == 5)
            {
                Ch.NH4 = 0;
                Ch.Na = 0;
                Ch.K = 0;
                Ch.Mg = -T_pHppm2;
                Ch.Ca = 0;
                Ch.Sr = 0;
                Ch.Ba = 0;
                Ch.Fe = 0;
                Ch.F = 0;
                Ch.Cl = 0;
                Ch.SO4 = 0;
                Ch.NO3 = 0;
                Ch.Br = 0;
                Ch.CO3 = 0;
                Ch.HCO3 = 0;
                Ch.B = 0;
                Ch.PO4 = 0;
            }
            else if (BM == 6)
            {
                Ch.NH4 = 0;
                Ch.Na = 0;
                Ch.K = 0;
                Ch.Mg = 0;
                Ch.Ca = -T_pHppm2;
                Ch.Sr = 0;
                Ch.Ba = 0;
                Ch.Fe = 0;
                Ch.F = 0;
                Ch.Cl = 0;
                Ch.SO4 = 0;
                Ch.NO3 = 0;
                Ch.Br = 0;
                Ch.CO3 = 0;
                Ch.HCO3 = 0;
                Ch.B = 0;
                Ch.PO4 = 0;
            }
            else if (BM == 7)
            {
                Ch.NH4 = 0;
                Ch.Na = 0;
                Ch.K = 0;
                Ch.Mg = 0;
                Ch.Ca = 0;
                Ch.Sr = 0;
                Ch.Ba = 0;
                Ch.Fe = 0;
                Ch.F = 0;
                Ch.Cl = -T_pHppm2;
                Ch.SO4 = 0;
                Ch.NO3 = 0;
                Ch.Br = 0;
                Ch.CO3 = 0;
                Ch.HCO3 = 0;
                Ch.B = 0;
                Ch.PO4 = 0;
            }
            else if (BM == 8)
            {
                Ch.NH4 = 0;
                Ch.Na = 0;
                Ch.K = 0;
                Ch.Mg = 0;
                Ch.Ca = 0;
                Ch.Sr = 0;
                Ch.Ba = 0;
                Ch.Fe = 0;
                Ch.F = 0;
                Ch.Cl = 0;
                Ch.SO4 = -T_pHppm2;
                Ch.NO3 = 0;
                Ch.Br = 0;
                Ch.CO3 = 0;
                Ch.HCO3 = 0;
                Ch.B = 0;
                Ch.PO4 = 0;
            }
            else if (BM == 9)
            {
                // Modes 9 and 10 share the full correction between two cations, Na with Mg in 9
                // and Na with Ca in 10, by each one's fraction of the pair's sum. Example for mode
                // 9: Na = 30, Mg = 10, T_pHppm2 = 8 gives Na -6 and Mg -2. If both ions are zero,
                // both amounts are NaN.
                Ch.NH4 = 0;
                Ch.Na = (pHppm2.Na / (pHppm2.Na + pHppm2.Mg) * -T_pHppm2);
                Ch.K = 0;
                Ch.Mg = (pHppm2.Mg / (pHppm2.Na + pHppm2.Mg) * -T_pHppm2);
                Ch.Ca = 0;
                Ch.Sr = 0;
                Ch.Ba = 0;
                Ch.Fe = 0;
                Ch.F = 0;
                Ch.Cl = 0;
                Ch.SO4 = 0;
                Ch.NO3 = 0;
                Ch.Br = 0;
                Ch.CO3 = 0;
                Ch.HCO3 = 0;
                Ch.B = 0;
                Ch.PO4 = 0;
            }
            else if (BM == 10)
            {
                Ch.NH4 = 0;
                Ch.Na = (pHppm2.Na / (pHppm2.Na + pHppm2.Ca) * (-T_pHppm2));
                Ch.K = 0;
                Ch.Mg = 0;
                Ch.Ca = (pHppm2.Ca / (pHppm2.Na + pHppm2.Ca) * (-T_pHppm2));
                Ch.Sr = 0;
                Ch.Ba = 0;
                Ch.Fe = 0;
                Ch.F = 0;
                Ch.Cl = 0;
                Ch.SO4 = 0;
                Ch.NO3 = 0;
                Ch.Br = 0;
                Ch.CO3 = 0;
                Ch.HCO3 = 0;
                Ch.B = 0;
                Ch.PO4 = 0;
            }
            else if (BM == 11)
            {
                Ch.NH4 = 0;
                // Modes 11, 12 and 14 to 17 split the correction evenly, half to one cation and
                // half to one anion, pairing Na, Mg or Ca with Cl or SO4. These halves are fixed
                // and do not depend on how large the two ions are.
                Ch.Na = (-T_pHppm2) / 2;
                Ch.K = 0;
                Ch.Mg = 0;
                Ch.Ca = 0;
                Ch.Sr = 0;
                Ch.Ba = 0;
                Ch.Fe = 0;
                Ch.F = 0;
                Ch.Cl = (-T_pHppm2) / 2;
                Ch.SO4 = 0;
                Ch.NO3 = 0;
                Ch.Br = 0;
                Ch.CO3 = 0;
                Ch.HCO3 = 0;
                Ch.B = 0;
                Ch.PO4 = 0;
            }
            else if (BM == 12)
            {
                Ch.NH4 = 0;
                Ch.Na = (-T_pHppm2) / 2;
                Ch.K = 0;
                Ch.Mg = 0;
                Ch.Ca = 0;
                Ch.Sr = 0;
                Ch.Ba = 0;
                Ch.Fe = 0;
                Ch.F = 0;
                Ch.Cl = 0;
                Ch.SO4 = (-T_pHppm2) / 2;
                Ch.NO3 = 0;
                Ch.Br = 0;
                Ch.CO3 = 0;
                Ch.HCO3 = 0;
                Ch.B = 0;
                Ch.PO4 = 0;
            }
            else if (BM == 13)
            {
                Ch.NH4 = 0;
                Ch.Na = 0;
                Ch.K = 0;
                // Mode 13 divides the whole correction between Mg and Ca by their shares of Mg +
                // Ca and leaves the anions unchanged.
                Ch.Mg = (pHppm2.Mg / (pHppm2.Mg + pHppm2.Ca) * -T_pHppm2);
                Ch.Ca = (pHppm2.Ca / (pHppm2.Mg + pHppm2.Ca) * -T_pHppm2);
                Ch.Sr = 0;
                Ch.Ba = 0;
                Ch.Fe = 0;
                Ch.F = 0;
                Ch.Cl = 0;
                Ch.SO4 = 0;
                Ch.NO3 = 0;
                Ch.Br = 0;
                Ch.CO3 = 0;
                Ch.HCO3 = 0;
                Ch.B = 0;
                Ch.PO4 = 0;
            }
            else if (BM == 14)
            {
                Ch.NH4 = 0;
                Ch.Na = 0;
                Ch.K = 0;
                Ch.Mg = (-T_pHppm2) / 2;
                Ch.Ca = 0;
                Ch.Sr = 0;
                Ch.Ba = 0;
                Ch.Fe = 0;
                Ch.F = 0;
                Ch.Cl = (-T_pHppm2) / 2;
                Ch.SO4 = 0;
                Ch.NO3 = 0;
                Ch.Br = 0;
                Ch.CO3 = 0;
                Ch.HCO3 = 0;
                Ch.B = 0;
                Ch.PO4 = 0;
            }
            else if (BM == 15)
            {
                Ch.NH4 = 0;
                Ch.Na = 0;
                Ch.K = 0;
                Ch.Mg = (-T_pHppm2) / 2;
                Ch.Ca = 0;
                Ch.Sr = 0;
                Ch.Ba = 0;
                Ch.Fe = 0;
                Ch.F = 0;
                Ch.Cl = 0;
                Ch.SO4 = (-T_pHppm2) / 2;
                Ch.NO3 = 0;
                Ch.Br = 0;
                Ch.CO3 = 0;
                Ch.HCO3 = 0;
                Ch.B = 0;
                Ch.PO4 = 0;
            }
            else if (BM == 16)
            {
                Ch.NH4 = 0;
                Ch.Na = 0;
                Ch.K = 0;
                Ch.Mg = 0;
                Ch.Ca = (-T_pHppm2) / 2;
                Ch.Sr = 0;
                Ch.Ba = 0;
                Ch.Fe = 0;
                Ch.F = 0;
                Ch.Cl = (-T_pHppm2) / 2;
                Ch.SO4 = 0;
                Ch.NO3 = 0;
                Ch.Br = 0;
                Ch.CO3 = 0;
                Ch.HCO3 = 0;
                Ch.B = 0;
                Ch.PO4 = 0;
            }
            else if (BM == 17)
            {
                Ch.NH4 = 0;
                Ch.Na = 0;
                Ch.K = 0;
                Ch.Mg = 0;
                Ch.Ca = (-T_pHppm2) / 2;
                Ch.Sr = 0;
                Ch.Ba = 0;
                Ch.Fe = 0;
                Ch.F = 0;
                Ch.Cl = 0;
                Ch.SO4 = (-T_pHppm2) / 2;
                Ch.NO3 = 0;
                Ch.Br = 0;
                Ch.CO3 = 0;
                Ch.HCO3 = 0;
                Ch.B = 0;
                Ch.PO4 = 0;
            }
            else if (BM == 18)
            {
                Ch.NH4 = 0;
                Ch.Na = 0;
                Ch.K = 0;
                Ch.Mg = 0;
                Ch.Ca = 0;
                Ch.Sr = 0;
                Ch.Ba = 0;
                Ch.Fe = 0;
                Ch.F = 0;
                // Mode 18 is the anion counterpart of mode 9: all of -T_pHppm2 goes to Cl and SO4
                // in proportion to each one's part of their sum.
                Ch.Cl = (pHppm2.Cl / (pHppm2.Cl + pHppm2.SO4) * -T_pHppm2);
                Ch.SO4 = (pHppm2.SO4 / (pHppm2.Cl + pHppm2.SO4) * -T_pHppm2);
                Ch.NO3 = 0;
                Ch.Br = 0;
                Ch.CO3 = 0;
                Ch.HCO3 = 0;
                Ch.B = 0;
                Ch.PO4 = 0;
            }
            else if (BM == 19)
            {
                Ch.NH4 = 0;
                // Mode 19 weights the full correction across Na, Mg and Ca by their three-ion
                // total. For Na 20, Mg 10, Ca 10 and T_pHppm2 4, the amounts are -2, -1 and -1.
                Ch.Na = (pHppm2.Na / (pHppm2.Na + pHppm2.Mg + pHppm2.Ca) * -T_pHppm2);
                Ch.K = 0;
                Ch.Mg = (pHppm2.Mg / (pHppm2.Na + pHppm2.Mg + pHppm2.Ca) * -T_pHppm2);
                Ch.Ca = (pHppm2.Ca / (pHppm2.Na + pHppm2.Mg + pHppm2.Ca) * -T_pHppm2);
                Ch.Sr = 0;
                Ch.Ba = 0;
                Ch.Fe = 0;
                Ch.F = 0;
                Ch.Cl = 0;
                Ch.SO4 = 0;
                Ch.NO3 = 0;
                Ch.Br = 0;
                Ch.CO3 = 0;
                Ch.HCO3 = 0;
                Ch.B = 0;
                Ch.PO4 = 0;
            }
            else if (BM == 20)
            {
                Ch.NH4 = 0;
                // Modes 20 to 23 combine a weighted half on a cation pair, Na/Mg or Na/Ca, with a
                // fixed half given wholly to Cl or to SO4.
                Ch.Na = (pHppm2.Na / (pHppm2.Na + pHppm2.Mg) * (-T_pHppm2 / 2));
                Ch.K = 0;
                Ch.Mg = (pHppm2.Mg / (pHppm2.Na + pHppm2.Mg) * (-T_pHppm2 / 2));
                Ch.Ca = 0;
                Ch.Sr = 0;
                Ch.Ba = 0;
                Ch.Fe = 0;
                Ch.F = 0;
                Ch.Cl = (-T_pHppm2 / 2);
                Ch.SO4 = 0;
                Ch.NO3 = 0;
                Ch.Br = 0;
                Ch.CO3 = 0;
                Ch.HCO3 = 0;
                Ch.B = 0;
                Ch.PO4 = 0;
            }
            else if (BM == 21)
            {
                Ch.NH4 = 0;
                Ch.Na = (pHppm2.Na / (pHppm2.Na + pHppm2.Mg) * (-T_pHppm2 / 2));
                Ch.K = 0;
                Ch.Mg = (pHppm2.Mg / (pHppm2.Na + pHppm2.Mg) * (-T_pHppm2 / 2));
                Ch.Ca = 0;
                Ch.Sr = 0;
                Ch.Ba = 0;
                Ch.Fe = 0;
                Ch.F = 0;
                Ch.Cl = 0;
                Ch.SO4 = (-T_pHppm2 / 2);
                Ch.NO3 = 0;
                Ch.Br = 0;
                Ch.CO3 = 0;
                Ch.HCO3 = 0;
                Ch.B = 0;
                Ch.PO4 = 0;
            }
            else if (BM == 22)
            {
                Ch.NH4 = 0;
                Ch.Na = (pHppm2.Na / (pHppm2.Na + pHppm2.Ca) * (-T_pHppm2 / 2));
                Ch.K = 0;
                Ch.Mg = 0;
                Ch.Ca = (pHppm2.Ca / (pHppm2.Na + pHppm2.Ca) * (-T_pHppm2 / 2));
                Ch.Sr = 0;
                Ch.Ba = 0;
                Ch.Fe = 0;
                Ch.F = 0;
                Ch.Cl = (-T_pHppm2 / 2);
                Ch.SO4 = 0;
                Ch.NO3 = 0;
                Ch.Br = 0;
                Ch.CO3 = 0;
                Ch.HCO3 = 0;
                Ch.B = 0;
                Ch.PO4 = 0;
            }
            else if (BM == 23)
            {
                Ch.NH4 = 0;
                Ch.Na = (pHppm2.Na / (pHppm2.Na + pHppm2.Ca) * (-T_pHppm2 / 2));
                Ch.K = 0;
                Ch.Mg = 0;
                Ch.Ca = (pHppm2.Ca / (pHppm2.Na + pHppm2.Ca) * (-T_pHppm2 / 2));
                Ch.Sr = 0;
                Ch.Ba = 0;
                Ch.Fe = 0;
                Ch.F = 0;
                Ch.Cl = 0;
                Ch.SO4 = (-T_pHppm2 / 2);
                Ch.NO3 = 0;
                Ch.Br = 0;
                Ch.CO3 = 0;
                Ch.HCO3 = 0;
                Ch.B = 0;
                Ch.PO4 = 0;
            }
            else if (BM == 24)
            {
                Ch.NH4 = 0;
                // Modes 24, 27 and 28 reverse that pattern. One cation, Na, Mg or Ca, takes a
                // fixed half, while Cl and SO4 share the other half by their fractions of Cl +
                // SO4.
                Ch.Na = (-T_pHppm2 / 2);
                Ch.K = 0;
                Ch.Mg = 0;
                Ch.Ca = 0;
                Ch.Sr = 0;
                Ch.Ba = 0;
                Ch.Fe = 0;
                Ch.F = 0;
                // If Cl and SO4 are both zero, these two amounts are 0/0, which makes CB.Cl,
                // CB.SO4 and then T_feed NaN.
                Ch.Cl = (pHppm2.Cl / (pHppm2.Cl + pHppm2.SO4) * (-T_pHppm2 / 2));
                Ch.SO4 = (pHppm2.SO4 / (pHppm2.Cl + pHppm2.SO4) * (-T_pHppm2 / 2));
                Ch.NO3 = 0;
                Ch.Br = 0;
                Ch.CO3 = 0;
                Ch.HCO3 = 0;
                Ch.B = 0;
                Ch.PO4 = 0;
            }
            else if (BM == 25)
            {
                Ch.NH4 = 0;
                Ch.Na = 0;
                Ch.K = 0;
                // Modes 25 and 26 weight the cation half between Mg and Ca and give the anion half
                // wholly to Cl in 25 and to SO4 in 26.
                Ch.Mg = (pHppm2.Mg / (pHppm2.Mg + pHppm2.Ca) * (-T_pHppm2 / 2));
                Ch.Ca = (pHppm2.Ca / (pHppm2.Mg + pHppm2.Ca) * (-T_pHppm2 / 2));
                Ch.Sr = 0;
                Ch.Ba = 0;
                Ch.Fe = 0;
                Ch.F = 0;
                Ch.Cl = (-T_pHppm2 / 2);
                Ch.SO4 = 0;
                Ch.NO3 = 0;
                Ch.Br = 0;
                Ch.CO3 = 0;
                Ch.HCO3 = 0;
                Ch.B = 0;
                Ch.PO4 = 0;
            }
            else if (BM == 26)
            {
                Ch.NH4 = 0;
                Ch.Na = 0;
                Ch.K = 0;
                Ch.Mg = (pHppm2.Mg / (pHppm2.Mg + pHppm2.Ca) * (-T_pHppm2 / 2));
                Ch.Ca = (pHppm2.Ca / (pHppm2.Mg + pHppm2.Ca) * (-T_pHppm2 / 2));
                Ch.Sr = 0;
                Ch.Ba = 0;
                Ch.Fe = 0;
                Ch.F = 0;
                Ch.Cl = 0;
                Ch.SO4 = (-T_pHppm2 / 2);
                Ch.NO3 = 0;
                Ch.Br = 0;
                Ch.CO3 = 0;
                Ch.HCO3 = 0;
                Ch.B = 0;
                Ch.PO4 = 0;
            }
            else if (BM == 27)
            {
                Ch.NH4 = 0;
                Ch.Na = 0;
                Ch.K = 0;
                Ch.Mg = (-T_pHppm2 / 2);
                Ch.Ca = 0;
                Ch.Sr = 0;
                Ch.Ba = 0;
                Ch.Fe = 0;
                Ch.F = 0;
                Ch.Cl = (pHppm2.Cl / (pHppm2.Cl + pHppm2.SO4) * (-T_pHppm2 / 2));
                Ch.SO4 = (pHppm2.SO4 / (pHppm2.Cl + pHppm2.SO4) * (-T_pHppm2 / 2));
                Ch.NO3 = 0;
                Ch.Br = 0;
                Ch.CO3 = 0;
                Ch.HCO3 = 0;
                Ch.B = 0;
                Ch.PO4 = 0;
            }
            else if (BM == 28)
            {
                Ch.NH4 = 0;
                Ch.Na = 0;
                Ch.K = 0;
                Ch.Mg = 0;
                Ch.Ca = (-T_pHppm2 / 2);
                Ch.Sr = 0;
                Ch.Ba = 0;
                Ch.Fe = 0;
                Ch.F = 0;
                Ch.Cl = (pHppm2.Cl / (pHppm2.Cl + pHppm2.SO4) * (-T_pHppm2 / 2));
                Ch.SO4 = (pHppm2.SO4 / (pHppm2.Cl + pHppm2.SO4) * (-T_pHppm2 / 2));
                Ch.NO3 = 0;
                Ch.Br = 0;
                Ch.CO3 = 0;
                Ch.HCO3 = 0;
                Ch.B = 0;
                Ch.PO4 = 0;
            }
            else if (BM == 29)
            {
                Ch.NH4 = 0;
                // Modes 29 and 30 weight the cation half across Na, Mg and Ca, and the anion half
                // goes entirely to Cl in 29 and to SO4 in 30.
                Ch.Na = (pHppm2.Na / (pHppm2.Na + pHppm2.Mg + pHppm2.Ca) * (-T_pHppm2 / 2));
                Ch.K = 0;
                Ch.Mg = (pHppm2.Mg / (pHppm2.Na + pHppm2.Mg + pHppm2.Ca) * (-T_pHppm2 / 2));
                Ch.Ca = (pHppm2.Ca / (pHppm2.Na + pHppm2.Mg + pHppm2.Ca) * (-T_pHppm2 / 2));
                Ch.Sr = 0;
                Ch.Ba = 0;
                Ch.Fe = 0;
                Ch.F = 0;
                Ch.Cl = (-T_pHppm2 / 2);
                Ch.SO4 = 0;
                Ch.NO3 = 0;
                Ch.Br = 0;
                Ch.CO3 = 0;
                Ch.HCO3 = 0;
                Ch.B = 0;
                Ch.PO4 = 0;
            }
            else if (BM == 30)
            {
                Ch.NH4 = 0;
                Ch.Na = (pHppm2.Na / (pHppm2.Na + pHppm2.Mg + pHppm2.Ca) * (-T_pHppm2 / 2));
                Ch.K = 0;
                Ch.Mg = (pHppm2.Mg / (pHppm2.Na + pHppm2.Mg + pHppm2.Ca) * (-T_pHppm2 / 2));
                Ch.Ca = (pHppm2.Ca / (pHppm2.Na + pHppm2.Mg + pHppm2.Ca) * (-T_pHppm2 / 2));
                Ch.Sr = 0;
                Ch.Ba = 0;
                Ch.Fe = 0;
                Ch.F = 0;
                Ch.Cl = 0;
                Ch.SO4 = (-T_pHppm2 / 2);
                Ch.NO3 = 0;
                Ch.Br = 0;
                Ch.CO3 = 0;
                Ch.HCO3 = 0;
                Ch.B = 0;
                Ch.PO4 = 0;
            }
            else if (BM == 31)
            {
                Ch.NH4 = 0;
                // Modes 31 to 33 weight both halves: the cation half across a pair (Na/Mg, Na/Ca
                // or Mg/Ca) and the anion half across Cl and SO4. A zero pair sum on either side
                // turns both of that side's amounts into NaN.
                Ch.Na = (pHppm2.Na / (pHppm2.Na + pHppm2.Mg) * (-T_pHppm2 / 2));
                Ch.K = 0;
                Ch.Mg = (pHppm2.Mg / (pHppm2.Na + pHppm2.Mg) * (-T_pHppm2 / 2));
                Ch.Ca = 0;
                Ch.Sr = 0;
                Ch.Ba = 0;
                Ch.Fe = 0;
                Ch.F = 0;
                Ch.Cl = (pHppm2.Cl / (pHppm2.Cl + pHppm2.SO4) * (-T_pHppm2 / 2));
                Ch.SO4 = (pHppm2.SO4 / (pHppm2.Cl + pHppm2.SO4) * (-T_pHppm2 / 2));
                Ch.NO3 = 0;
                Ch.Br = 0;
                Ch.CO3 = 0;
                Ch.HCO3 = 0;
                Ch.B = 0;
                Ch.PO4 = 0;
            }
            else if (BM == 32)
            {
                Ch.NH4 = 0;
                Ch.Na = (pHppm2.Na / (pHppm2.Na + pHppm2.Ca) * (-T_pHppm2 / 2));
                Ch.K = 0;
                Ch.Mg = 0;
                Ch.Ca = (pHppm2.Ca / (pHppm2.Na + pHppm2.Ca) * (-T_pHppm2 / 2));
                Ch.Sr = 0;
                Ch.Ba = 0;
                Ch.Fe = 0;
                Ch.F = 0;
                Ch.Cl = (pHppm2.Cl / (pHppm2.Cl + pHppm2.SO4) * (-T_pHppm2 / 2));
                Ch.SO4 = (pHppm2.SO4 / (pHppm2.Cl + pHppm2.SO4) * (-T_pHppm2 / 2));
                Ch.NO3 = 0;
                Ch.Br = 0;
                Ch.CO3 = 0;
                Ch.HCO3 = 0;
                Ch.B = 0;
                Ch.PO4 = 0;
            }
            else if (BM == 33)
            {
                Ch.NH4 = 0;
                Ch.Na = 0;
                Ch.K = 0;
                // The divisor is written Ca + Mg here and Mg + Ca on the next line. Adding two
                // doubles gives the same result in either order, so the two shares still add up to
                // the half.
                Ch.Mg = (pHppm2.Mg / (pHppm2.Ca + pHppm2.Mg) * (-T_pHppm2 / 2));
                Ch.Ca = (pHppm2.Ca / (pHppm2.Mg + pHppm2.Ca) * (-T_pHppm2 / 2));
                Ch.Sr = 0;
                Ch.Ba = 0;
                Ch.Fe = 0;
                Ch.F = 0;
                Ch.Cl = (pHppm2.Cl / (pHppm2.Cl + pHppm2.SO4) * (-T_pHppm2 / 2));
                Ch.SO4 = (pHppm2.SO4 / (pHppm2.Cl + pHppm2.SO4) * (-T_pHppm2 / 2));
                Ch.NO3 = 0;
                Ch.Br = 0;
                Ch.CO3 = 0;
                Ch.HCO3 = 0;
                Ch.B = 0;
                Ch.PO4 = 0;
            }
            else
            {
                // Any BM not matched above, including fractions, values outside 1 to 33 and NaN,
                // gets this split. Half of the correction is weighted across Na, Mg and Ca, and
                // half across Cl and SO4. Example: T_pHppm2 = 6, Cl = 30, SO4 = 10 gives Cl -2.25
                // and SO4 -0.75.
                Ch.NH4 = 0;
                Ch.Na = pHppm2.Na / (pHppm2.Na + pHppm2.Mg + pHppm2.Ca) * (-T_pHppm2 / 2);
                Ch.K = 0;
                Ch.Mg = pHppm2.Mg / (pHppm2.Na + pHppm2.Mg + pHppm2.Ca) * (-T_pHppm2 / 2);
                Ch.Ca = pHppm2.Ca / (pHppm2.Na + pHppm2.Mg + pHppm2.Ca) * (-T_pHppm2 / 2);
                Ch.Sr = 0;
                Ch.Ba = 0;
                Ch.Fe = 0;
                Ch.F = 0;
                Ch.Cl = pHppm2.Cl / (pHppm2.Cl + pHppm2.SO4) * (-T_pHppm2 / 2);
                Ch.SO4 = pHppm2.SO4 / (pHppm2.Cl + pHppm2.SO4) * (-T_pHppm2 / 2);
                Ch.NO3 = 0;
                Ch.Br = 0;
                Ch.CO3 = 0;
                Ch.HCO3 = 0;
                Ch.B = 0;
                Ch.PO4 = 0;
            }




            // CB is the balanced composition, each pHppm2 entry plus its Ch amount. Like Ch it has
            // no initializer, so each field must be assigned before it is read in the rescaling
            // below.
            ConcentrateBlendIons CB;

            // Ions that the chosen mode leaves out have an amount of zero and pass through
            // unchanged. No SiO2 entry is set in CB, because CB2.SiO2 is taken from ppm instead.
            CB.NH4 = pHppm2.NH4 + Ch.NH4;
            CB.Na = pHppm2.Na + Ch.Na;
            CB.K = pHppm2.K + Ch.K;
            CB.Mg = pHppm2.Mg + Ch.Mg;
            CB.Ca = pHppm2.Ca + Ch.Ca;
            CB.Sr = pHppm2.Sr + Ch.Sr;
            CB.Ba = pHppm2.Ba + Ch.Ba;
            CB.Fe = pHppm2.Fe + Ch.Fe;
            CB.F = pHppm2.F + Ch.F;
            CB.Cl = pHppm2.Cl + Ch.Cl;
            CB.SO4 = pHppm2.SO4 + Ch.SO4;
            CB.NO3 = pHppm2.NO3 + Ch.NO3;
            CB.Br = pHppm2.Br + Ch.Br;
            CB.CO3 = pHppm2.CO3 + Ch.CO3;
            CB.HCO3 = pHppm2.HCO3 + Ch.HCO3;
            CB.B = pHppm2.B + Ch.B;
            CB.PO4 = pHppm2.PO4 + Ch.PO4;



            // Each balanced ion is divided by its matching entry in C and multiplied by its
            // matching entry in FW, one ion at a time with no mixing between ions. Example: CB.Na
            // = 120, C.Na = 4, FW.Na = 0.5 gives CB2.Na = 15. A zero entry in C gives an infinite
            // value, or NaN when the CB entry is also zero.
            CB2.NH4 = CB.NH4 / C.NH4 * FW.NH4;
            CB2.Na = CB.Na / C.Na * FW.Na;
            CB2.K = CB.K / C.K * FW.K;
            CB2.Mg = CB.Mg / C.Mg * FW.Mg;
            CB2.Ca = CB.Ca / C.Ca * FW.Ca;
            CB2.Sr = CB.Sr / C.Sr * FW.Sr;
            CB2.Ba = CB.Ba / C.Ba * FW.Ba;
            CB2.Fe = CB.Fe / C.Fe * FW.Fe;
            CB2.F = CB.F / C.F * FW.F;
            CB2.Cl = CB.Cl / C.Cl * FW.Cl;
            CB2.SO4 = CB.SO4 / C.SO4 * FW.SO4;
            CB2.NO3 = CB.NO3 / C.NO3 * FW.NO3;
            CB2.Br = CB.Br / C.Br * FW.Br;
            CB2.CO3 = CB.CO3 / C.CO3 * FW.CO3;
            CB2.HCO3 = CB.HCO3 / C.HCO3 * FW.HCO3;
            CB2.B = CB.B / C.B * FW.B;
            CB2.PO4 = CB.PO4 / C.PO4 * FW.PO4;
            // Silica takes no part in the balancing or the rescaling; CB2 just receives the ppm
            // value.
            CB2.SiO2 = ppm.SiO2;



            // The uncharged CO2 figure is the product of T_Carbon, MF.CO2 and the fixed factors
            // 44.009 and 1000. It does not depend on BM or on the balancing above.
            Uncharged.CO2 = T_Carbon * MF.CO2 * 44.009 * 1000;


            // Uncharged boron and ammonia are what is left of the ppm totals after the charged CB2
            // entries are subtracted, so these two lines must run after CB2 is filled. The
            // difference is not clamped: when CB2.B or CB2.NH4 is larger than its ppm value, the
            // result is negative.
            Uncharged.BOH3 = ppm.B - CB2.B;
            Uncharged.NH3 = ppm.NH4 - CB2.NH4;

            // T_feed adds the seventeen rescaled ion entries and silica, eighteen terms in all,
            // and leaves out the uncharged BOH3, NH3 and CO2 values. It reads CB2, so it must come
            // after the rescaling.
            T_feed = (CB2.NH4 + CB2.Na + CB2.K + CB2.Mg + CB2.Ca + CB2.Sr + CB2.Ba + CB2.Fe +
                CB2.F + CB2.Cl + CB2.SO4 + CB2.NO3 + CB2.Br + CB2.CO3 + CB2.HCO3 + CB2.B + CB2.PO4 + CB2.SiO2);

            // The CO2 output gets the same product as Uncharged.CO2 with its first two factors
            // swapped. Multiplying two doubles gives the same value in either order, so the two
            // outputs match exactly.
            CO2 = MF.CO2 * T_Carbon * 44.009 * 1000;

        }
    }
}
