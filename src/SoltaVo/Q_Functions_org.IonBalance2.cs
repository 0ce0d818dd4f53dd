/*
 * Rebalances a set of ion values by adding a correction that totals -T_pHppm2, spread over a group
 * of ions chosen by the mode number BM, then rescales the corrected values onto feed-water
 * concentrations. The method first fills a local _Charge struct with one signed delta per ion and
 * adds it to pHppm2 to form a ConcentrateBlendIons struct. It then divides each result by the
 * matching ConcentrationProfile value and multiplies by the FeedWaterIons value to write CB2.
 * Last, it derives boron, ammonium and carbon-dioxide values into Uncharged, sums the charged ions
 * plus silica into T_feed, and writes a carbon-dioxide value to CO2. All results leave through the
 * ref parameters.
 */
using GemBox.Spreadsheet;




namespace SoltaVo
{
public static partial class Q_Functions_org
    {
        /// <summary>
        /// BM is a double tested by exact equality against 1 through 33, so any other value,
        /// including zero or a fraction such as 2.5, falls to the final else branch. pHppm2 gives
        /// both the base values and the weights for the proportional splits, and T_pHppm2 sets the
        /// size of the correction. C and FW drive the rescaling, while ppm, T_Carbon and MF feed
        /// only the silica copy and the uncharged and carbon outputs. CB2, T_feed and CO2 are
        /// written here without being read first.
        /// </summary>
        public static void Ion_Balance2(ref _Ioncomposition CB2, ref double T_feed, ref _Uncharged Uncharged, ref double CO2, IonConcentrationPpm pHppm2,
            double T_pHppm2, double BM, FeedWaterIons FW, ConcentrationProfile C, _Ioncomposition ppm, double T_Carbon, MassFlowCarbonate MF) 
        {
            // It is declared with no initialiser, so under C#'s definite-assignment rule every
            // field read when CB is built must be set in every branch below. That holds only
            // because _Charge is a struct, and it is why each branch writes all seventeen fields,
            // including the zeros.
            _Charge Charge;

            //Charge balance             
            if (BM == 1)
            {
                // Mode 1 corrects both sides: the cation group NH4 to Fe and the anion group F to
                // PO4 each receive -T_pHppm2/2, shared in proportion to each ion's current value.
                // Example with T_pHppm2 = 4, Na = 30, Ca = 10 and the other cations zero: the
                // cation sum is 40, so Na gets 30/40 × -2 = -1.5 and Ca gets -0.5, a total of -2.
                // If every ion in a group is zero, each ratio is 0/0 and gives NaN.
                Charge.NH4 = pHppm2.NH4 / (pHppm2.NH4 + pHppm2.Na + pHppm2.K + pHppm2.Mg + pHppm2.Ca + pHppm2.Sr + pHppm2.Ba + pHppm2.Fe) * (-T_pHppm2 / 2);
                Charge.Na = pHppm2.Na / (pHppm2.NH4 + pHppm2.Na + pHppm2.K + pHppm2.Mg + pHppm2.Ca + pHppm2.Sr + pHppm2.Ba + pHppm2.Fe) * (-T_pHppm2 / 2);
                Charge.K = pHppm2.K / (pHppm2.NH4 + pHppm2.Na + pHppm2.K + pHppm2.Mg + pHppm2.Ca + pHppm2.Sr + pHppm2.Ba + pHppm2.Fe) * (-T_pHppm2 / 2);
                Charge.Mg = pHppm2.Mg / (pHppm2.NH4 + pHppm2.Na + pHppm2.K + pHppm2.Mg + pHppm2.Ca + pHppm2.Sr + pHppm2.Ba + pHppm2.Fe) * (-T_pHppm2 / 2);
                Charge.Ca = pHppm2.Ca / (pHppm2.NH4 + pHppm2.Na + pHppm2.K + pHppm2.Mg + pHppm2.Ca + pHppm2.Sr + pHppm2.Ba + pHppm2.Fe) * (-T_pHppm2 / 2);
                Charge.Sr = pHppm2.Sr / (pHppm2.NH4 + pHppm2.Na + pHppm2.K + pHppm2.Mg + pHppm2.Ca + pHppm2.Sr + pHppm2.Ba + pHppm2.Fe) * (-T_pHppm2 / 2);
                Charge.Ba = pHppm2.Ba / (pHppm2.NH4 + pHppm2.Na + pHppm2.K + pHppm2.Mg + pHppm2.Ca + pHppm2.Sr + pHppm2.Ba + pHppm2.Fe) * (-T_pHppm2 / 2);
                Charge.Fe = pHppm2.Fe / (pHppm2.NH4 + pHppm2.Na + pHppm2.K + pHppm2.Mg + pHppm2.Ca + pHppm2.Sr + pHppm2.Ba + pHppm2.Fe) * (-T_pHppm2 / 2);
                // The nine anion shares use the same nine-ion sum and add up to -T_pHppm2/2, so
                // with the cation half the whole correction is -T_pHppm2. B, CO3 and HCO3 are
                // weighted like any other anion here.
                Charge.F = pHppm2.F / (pHppm2.F + pHppm2.Cl + pHppm2.SO4 + pHppm2.NO3 + pHppm2.Br + pHppm2.CO3 + pHppm2.HCO3 + pHppm2.B + pHppm2.PO4) * (-T_pHppm2 / 2);
                Charge.Cl = pHppm2.Cl / (pHppm2.F + pHppm2.Cl + pHppm2.SO4 + pHppm2.NO3 + pHppm2.Br + pHppm2.CO3 + pHppm2.HCO3 + pHppm2.B + pHppm2.PO4) * (-T_pHppm2 / 2);
                Charge.SO4 = pHppm2.SO4 / (pHppm2.F + pHppm2.Cl + pHppm2.SO4 + pHppm2.NO3 + pHppm2.Br + pHppm2.CO3 + pHppm2.HCO3 + pHppm2.B + pHppm2.PO4) * (-T_pHppm2 / 2);
                Charge.NO3 = pHppm2.NO3 / (pHppm2.F + pHppm2.Cl + pHppm2.SO4 + pHppm2.NO3 + pHppm2.Br + pHppm2.CO3 + pHppm2.HCO3 + pHppm2.B + pHppm2.PO4) * (-T_pHppm2 / 2);
                Charge.Br = pHppm2.Br / (pHppm2.F + pHppm2.Cl + pHppm2.SO4 + pHppm2.NO3 + pHppm2.Br + pHppm2.CO3 + pHppm2.HCO3 + pHppm2.B + pHppm2.PO4) * (-T_pHppm2 / 2);
                Charge.CO3 = pHppm2.CO3 / (pHppm2.F + pHppm2.Cl + pHppm2.SO4 + pHppm2.NO3 + pHppm2.Br + pHppm2.CO3 + pHppm2.HCO3 + pHppm2.B + pHppm2.PO4) * (-T_pHppm2 / 2);
                Charge.HCO3 = pHppm2.HCO3 / (pHppm2.F + pHppm2.Cl + pHppm2.SO4 + pHppm2.NO3 + pHppm2.Br + pHppm2.CO3 + pHppm2.HCO3 + pHppm2.B + pHppm2.PO4) * (-T_pHppm2 / 2);
                Charge.B = pHppm2.B / (pHppm2.F + pHppm2.Cl + pHppm2.SO4 + pHppm2.NO3 + pHppm2.Br + pHppm2.CO3 + pHppm2.HCO3 + pHppm2.B + pHppm2.PO4) * (-T_pHppm2 / 2);
                Charge.PO4 = pHppm2.PO4 / (pHppm2.F + pHppm2.Cl + pHppm2.SO4 + pHppm2.NO3 + pHppm2.Br + pHppm2.CO3 + pHppm2.HCO3 + pHppm2.B + pHppm2.PO4) * (-T_pHppm2 / 2);
            
            }  //Cations only
            else if (BM == 2)
            {
                // In mode 2 the cations carry the full -T_pHppm2, so each share is twice what the
                // same ion would get in mode 1.
                Charge.NH4 = pHppm2.NH4 / (pHppm2.NH4 + pHppm2.Na + pHppm2.K + pHppm2.Mg + pHppm2.Ca + pHppm2.Sr + pHppm2.Ba + pHppm2.Fe) * (-T_pHppm2);
                Charge.Na = pHppm2.Na / (pHppm2.NH4 + pHppm2.Na + pHppm2.K + pHppm2.Mg + pHppm2.Ca + pHppm2.Sr + pHppm2.Ba + pHppm2.Fe) * (-T_pHppm2);
                Charge.K = pHppm2.K / (pHppm2.NH4 + pHppm2.Na + pHppm2.K + pHppm2.Mg + pHppm2.Ca + pHppm2.Sr + pHppm2.Ba + pHppm2.Fe) * (-T_pHppm2);
                Charge.Mg = pHppm2.Mg / (pHppm2.NH4 + pHppm2.Na + pHppm2.K + pHppm2.Mg + pHppm2.Ca + pHppm2.Sr + pHppm2.Ba + pHppm2.Fe) * (-T_pHppm2);
                Charge.Ca = pHppm2.Ca / (pHppm2.NH4 + pHppm2.Na + pHppm2.K + pHppm2.Mg + pHppm2.Ca + pHppm2.Sr + pHppm2.Ba + pHppm2.Fe) * (-T_pHppm2);
                Charge.Sr = pHppm2.Sr / (pHppm2.NH4 + pHppm2.Na + pHppm2.K + pHppm2.Mg + pHppm2.Ca + pHppm2.Sr + pHppm2.Ba + pHppm2.Fe) * (-T_pHppm2);
                Charge.Ba = pHppm2.Ba / (pHppm2.NH4 + pHppm2.Na + pHppm2.K + pHppm2.Mg + pHppm2.Ca + pHppm2.Sr + pHppm2.Ba + pHppm2.Fe) * (-T_pHppm2);
                Charge.Fe = pHppm2.Fe / (pHppm2.NH4 + pHppm2.Na + pHppm2.K + pHppm2.Mg + pHppm2.Ca + pHppm2.Sr + pHppm2.Ba + pHppm2.Fe) * (-T_pHppm2);
                // A zero delta leaves these anions at their pHppm2 values when CB is formed.
                Charge.F = 0;
                Charge.Cl = 0;
                Charge.SO4 = 0;
                Charge.NO3 = 0;
                Charge.Br = 0;
                Charge.CO3 = 0;
                Charge.HCO3 = 0;
                Charge.B = 0;
                Charge.PO4 = 0;
             }  //Anions Only
            else if (BM == 3)
            {
                // Mode 3 mirrors mode 2: the cations stay unchanged and the nine anions take the
                // whole correction in proportion to their current values.
                Charge.NH4 = 0;
                Charge.Na = 0;
                Charge.K = 0;
                Charge.Mg = 0;
                Charge.Ca = 0;
                Charge.Sr = 0;
                Charge.Ba = 0;
                Charge.Fe = 0;

                Charge.F = pHppm2.F / (pHppm2.F + pHppm2.Cl + pHppm2.SO4 + pHppm2.NO3 + pHppm2.Br + pHppm2.CO3 + pHppm2.HCO3 + pHppm2.B + pHppm2.PO4) * (-T_pHppm2);
                Charge.Cl = pHppm2.Cl / (pHppm2.F + pHppm2.Cl + pHppm2.SO4 + pHppm2.NO3 + pHppm2.Br + pHppm2.CO3 + pHppm2.HCO3 + pHppm2.B + pHppm2.PO4) * (-T_pHppm2);
                Charge.SO4 = pHppm2.SO4 / (pHppm2.F + pHppm2.Cl + pHppm2.SO4 + pHppm2.NO3 + pHppm2.Br + pHppm2.CO3 + pHppm2.HCO3 + pHppm2.B + pHppm2.PO4) * (-T_pHppm2);
                Charge.NO3 = pHppm2.NO3 / (pHppm2.F + pHppm2.Cl + pHppm2.SO4 + pHppm2.NO3 + pHppm2.Br + pHppm2.CO3 + pHppm2.HCO3 + pHppm2.B + pHppm2.PO4) * (-T_pHppm2);
                Charge.Br = pHppm2.Br / (pHppm2.F + pHppm2.Cl + pHppm2.SO4 + pHppm2.NO3 + pHppm2.Br + pHppm2.CO3 + pHppm2.HCO3 + pHppm2.B + pHppm2.PO4) * (-T_pHppm2);
                Charge.CO3 = pHppm2.CO3 / (pHppm2.F + pHppm2.Cl + pHppm2.SO4 + pHppm2.NO3 + pHppm2.Br + pHppm2.CO3 + pHppm2.HCO3 + pHppm2.B + pHppm2.PO4) * (-T_pHppm2);
                Charge.HCO3 = pHppm2.HCO3 / (pHppm2.F + pHppm2.Cl + pHppm2.SO4 + pHppm2.NO3 + pHppm2.Br + pHppm2.CO3 + pHppm2.HCO3 + pHppm2.B + pHppm2.PO4) * (-T_pHppm2);
                Charge.B = pHppm2.B / (pHppm2.F + pHppm2.Cl + pHppm2.SO4 + pHppm2.NO3 + pHppm2.Br + pHppm2.CO3 + pHppm2.HCO3 + pHppm2.B + pHppm2.PO4) * (-T_pHppm2);
                Charge.PO4 = pHppm2.PO4 / (pHppm2.F + pHppm2.Cl + pHppm2.SO4 + pHppm2.NO3 + pHppm2.Br + pHppm2.CO3 + pHppm2.HCO3 + pHppm2.B + pHppm2.PO4) * (-T_pHppm2);
            }
            //First adjust to Na
            else if (BM == 4)
            {
                Charge.NH4 = 0;
                // Modes 4 to 8 put the entire correction on one ion with no weighting. Here Na
                // changes by exactly -T_pHppm2, so T_pHppm2 = -3 raises Na by 3. No ratio is
                // computed, so these modes avoid the 0/0 case even when the ion starts at zero.
                Charge.Na = -T_pHppm2;
                Charge.K = 0;
                Charge.Mg = 0;
                Charge.Ca = 0;
                Charge.Sr = 0;
                Charge.Ba = 0;
                Charge.Fe = 0;
                Charge.F = 0;
                Charge.Cl = 0;
                Charge.SO4 = 0;
                Charge.NO3 = 0;
                Charge.Br = 0;
                Charge.CO3 = 0;
                Charge.HCO3 = 0;
                Charge.B = 0;
                Charge.PO4 = 0;
            }
            else if (BM == 5)
            {
                Charge.NH4 = 0;
                Charge.Na = 0;
                Charge.K = 0;
                // The whole correction goes on Mg alone.
                Charge.Mg = -T_pHppm2;
                Charge.Ca = 0;
                Charge.Sr = 0;
                Charge.Ba = 0;
                Charge.Fe = 0;
                Charge.F = 0;
                Charge.Cl = 0;
                Charge.SO4 = 0;
                Charge.NO3 = 0;
                Charge.Br = 0;
                Charge.CO3 = 0;
                Charge.HCO3 = 0;
                Charge.B = 0;
                Charge.PO4 = 0;
            }
            else if (BM == 6)
            {
                Charge.NH4 = 0;
                Charge.Na = 0;
                Charge.K = 0;
                Charge.Mg = 0;
                // The whole correction goes on Ca alone.
                Charge.Ca = -T_pHppm2;
                Charge.Sr = 0;
                Charge.Ba = 0;
                Charge.Fe = 0;
                Charge.F = 0;
                Charge.Cl = 0;
                Charge.SO4 = 0;
                Charge.NO3 = 0;
                Charge.Br = 0;
                Charge.CO3 = 0;
                Charge.HCO3 = 0;
                Charge.B = 0;
                Charge.PO4 = 0;
            }
            else if (BM == 7)
            {
                Charge.NH4 = 0;
                Charge.Na = 0;
                Charge.K = 0;
                Charge.Mg = 0;
                Charge.Ca = 0;
                Charge.Sr = 0;
                Charge.Ba = 0;
                Charge.Fe = 0;
                Charge.F = 0;
                // The whole correction goes on Cl alone, and all cations stay untouched.
                Charge.Cl = -T_pHppm2;
                Charge.SO4 = 0;
                Charge.NO3 = 0;
                Charge.Br = 0;
                Charge.CO3 = 0;
                Charge.HCO3 = 0;
                Charge.B = 0;
                Charge.PO4 = 0;
            }
            else if (BM == 8)
            {
                Charge.NH4 = 0;
                Charge.Na = 0;
                Charge.K = 0;
                Charge.Mg = 0;
                Charge.Ca = 0;
                Charge.Sr = 0;
                Charge.Ba = 0;
                Charge.Fe = 0;
                Charge.F = 0;
                Charge.Cl = 0;
                // The whole correction goes on SO4 alone.
                Charge.SO4 = -T_pHppm2;
                Charge.NO3 = 0;
                Charge.Br = 0;
                Charge.CO3 = 0;
                Charge.HCO3 = 0;
                Charge.B = 0;
                Charge.PO4 = 0;
            }
            else if (BM == 9)
            {
                Charge.NH4 = 0;
                // Modes 9, 10, 13 and 19 share the full correction among a small cation subset by
                // relative value. Example: Na = 10, Mg = 30 and T_pHppm2 = 8 give Na 10/40 × -8 =
                // -2 and Mg 30/40 × -8 = -6, which sum to -8. If both ions are zero the shares
                // become NaN.
                Charge.Na = pHppm2.Na / (pHppm2.Na + pHppm2.Mg) * (-T_pHppm2);
                Charge.K = 0;
                Charge.Mg = pHppm2.Mg / (pHppm2.Na + pHppm2.Mg) * (-T_pHppm2);
                Charge.Ca = 0;
                Charge.Sr = 0;
                Charge.Ba = 0;
                Charge.Fe = 0;
                Charge.F = 0;
                Charge.Cl = 0;
                Charge.SO4 = 0;
                Charge.NO3 = 0;
                Charge.Br = 0;
                Charge.CO3 = 0;
                Charge.HCO3 = 0;
                Charge.B = 0;
                Charge.PO4 = 0;
            }
            else if (BM == 10)
            {
                Charge.NH4 = 0;
                // The same proportional split of the full correction, over Na and Ca.
                Charge.Na = pHppm2.Na / (pHppm2.Na + pHppm2.Ca) * (-T_pHppm2);
                Charge.K = 0;
                Charge.Mg = 0;
                Charge.Ca = pHppm2.Ca / (pHppm2.Na + pHppm2.Ca) * (-T_pHppm2);
                Charge.Sr = 0;
                Charge.Ba = 0;
                Charge.Fe = 0;
                Charge.F = 0;
                Charge.Cl = 0;
                Charge.SO4 = 0;
                Charge.NO3 = 0;
                Charge.Br = 0;
                Charge.CO3 = 0;
                Charge.HCO3 = 0;
                Charge.B = 0;
                Charge.PO4 = 0;
            }
            else if (BM == 11)
            {
                Charge.NH4 = 0;
                // Modes 11, 12 and 14 to 17 pair one cation with one anion, and each takes exactly
                // half. T_pHppm2 = 6 lowers both Na and Cl by 3.
                Charge.Na = -T_pHppm2 / 2;
                Charge.K = 0;
                Charge.Mg = 0;
                Charge.Ca = 0;
                Charge.Sr = 0;
                Charge.Ba = 0;
                Charge.Fe = 0;
                Charge.F = 0;
                Charge.Cl = -T_pHppm2 / 2;
                Charge.SO4 = 0;
                Charge.NO3 = 0;
                Charge.Br = 0;
                Charge.CO3 = 0;
                Charge.HCO3 = 0;
                Charge.B = 0;
                Charge.PO4 = 0;
            }
            else if (BM == 12)
            {
                Charge.NH4 = 0;
                // Na takes half and SO4 takes half.
                Charge.Na = -T_pHppm2 / 2;
                Charge.K = 0;
                Charge.Mg = 0;
                Charge.Ca = 0;
                Charge.Sr = 0;
                Charge.Ba = 0;
                Charge.Fe = 0;
                Charge.F = 0;
                Charge.Cl = 0;
                Charge.SO4 = -T_pHppm2 / 2;
                Charge.NO3 = 0;
                Charge.Br = 0;
                Charge.CO3 = 0;
                Charge.HCO3 = 0;
                Charge.B = 0;
                Charge.PO4 = 0;
            }
            else if (BM == 13)
            {
                Charge.NH4 = 0;
                Charge.Na = 0;
                Charge.K = 0;
                // The full correction is split over Mg and Ca only, by their current values.
                Charge.Mg = pHppm2.Mg / (pHppm2.Mg + pHppm2.Ca) * (-T_pHppm2);
                Charge.Ca = pHppm2.Ca / (pHppm2.Mg + pHppm2.Ca) * (-T_pHppm2);
                Charge.Sr = 0;
                Charge.Ba = 0;
                Charge.Fe = 0;
                Charge.F = 0;
                Charge.Cl = 0;
                Charge.SO4 = 0;
                Charge.NO3 = 0;
                Charge.Br = 0;
                Charge.CO3 = 0;
                Charge.HCO3 = 0;
                Charge.B = 0;
                Charge.PO4 = 0;
            }
            else if (BM == 14)
            {
                Charge.NH4 = 0;
                Charge.Na = 0;
                Charge.K = 0;
                // Mg takes half and Cl takes half.
                Charge.Mg = -T_pHppm2 / 2;
                Charge.Ca = 0;
                Charge.Sr = 0;
                Charge.Ba = 0;
                Charge.Fe = 0;
                Charge.F = 0;
                Charge.Cl = -T_pHppm2 / 2;
                Charge.SO4 = 0;
                Charge.NO3 = 0;
                Charge.Br = 0;
                Charge.CO3 = 0;
                Charge.HCO3 = 0;
                Charge.B = 0;
                Charge.PO4 = 0;
            }
            else if (BM == 15)
            {
                Charge.NH4 = 0;
                Charge.Na = 0;
                Charge.K = 0;
                // Mg takes half and SO4 takes half.
                Charge.Mg = -T_pHppm2 / 2;
                Charge.Ca = 0;
                Charge.Sr = 0;
                Charge.Ba = 0;
                Charge.Fe = 0;
                Charge.F = 0;
                Charge.Cl = 0;
                Charge.SO4 = -T_pHppm2 / 2;
                Charge.NO3 = 0;
                Charge.Br = 0;
                Charge.CO3 = 0;
                Charge.HCO3 = 0;
                Charge.B = 0;
                Charge.PO4 = 0;
            }
            else if (BM == 16)
            {
                Charge.NH4 = 0;
                Charge.Na = 0;
                Charge.K = 0;
                Charge.Mg = 0;
                // Ca takes half and Cl takes half.
                Charge.Ca = -T_pHppm2 / 2;
                Charge.Sr = 0;
                Charge.Ba = 0;
                Charge.Fe = 0;
                Charge.F = 0;
                Charge.Cl = -T_pHppm2 / 2;
                Charge.SO4 = 0;
                Charge.NO3 = 0;
                Charge.Br = 0;
                Charge.CO3 = 0;
                Charge.HCO3 = 0;
                Charge.B = 0;
                Charge.PO4 = 0;
            }
            else if (BM == 17)
            {
                Charge.NH4 = 0;
                Charge.Na = 0;
                Charge.K = 0;
                Charge.Mg = 0;
                // Ca takes half and SO4 takes half.
                Charge.Ca = -T_pHppm2 / 2;
                Charge.Sr = 0;
                Charge.Ba = 0;
                Charge.Fe = 0;
                Charge.F = 0;
                Charge.Cl = 0;
                Charge.SO4 = -T_pHppm2 / 2;
                Charge.NO3 = 0;
                Charge.Br = 0;
                Charge.CO3 = 0;
                Charge.HCO3 = 0;
                Charge.B = 0;
                Charge.PO4 = 0;
            }
            else if (BM == 18)
            {
                Charge.NH4 = 0;
                Charge.Na = 0;
                Charge.K = 0;
                Charge.Mg = 0;
                Charge.Ca = 0;
                Charge.Sr = 0;
                Charge.Ba = 0;
                Charge.Fe = 0;
                Charge.F = 0;
                // Mode 18 is the anion-only counterpart of modes 9 and 10: Cl and SO4 share the
                // full correction by their current values. If both are zero, the shares become
                // NaN.
                Charge.Cl = pHppm2.Cl / (pHppm2.Cl + pHppm2.SO4) * (-T_pHppm2);
                Charge.SO4 = pHppm2.SO4 / (pHppm2.Cl + pHppm2.SO4) * (-T_pHppm2);
                Charge.NO3 = 0;
                Charge.Br = 0;
                Charge.CO3 = 0;
                Charge.HCO3 = 0;
                Charge.B = 0;
                Charge.PO4 = 0;
            }
            else if (BM == 19)
            {
                Charge.NH4 = 0;
                // The full correction is spread over Na, Mg and Ca. Na 20, Mg 10 and Ca 10 with
                // T_pHppm2 = 4 give -2, -1 and -1.
                Charge.Na = pHppm2.Na / (pHppm2.Na + pHppm2.Mg + pHppm2.Ca) * (-T_pHppm2);
                Charge.K = 0;
                Charge.Mg = pHppm2.Mg / (pHppm2.Na + pHppm2.Mg + pHppm2.Ca) * (-T_pHppm2);
                Charge.Ca = pHppm2.Ca / (pHppm2.Na + pHppm2.Mg + pHppm2.Ca) * (-T_pHppm2);
                Charge.Sr = 0;
                Charge.Ba = 0;
                Charge.Fe = 0;
                Charge.F = 0;
                Charge.Cl = 0;
                Charge.SO4 = 0;
                Charge.NO3 = 0;
                Charge.Br = 0;
                Charge.CO3 = 0;
                Charge.HCO3 = 0;
                Charge.B = 0;
                Charge.PO4 = 0;
            }
            else if (BM == 20)
            {
                Charge.NH4 = 0;
                // Modes 20 to 23 split -T_pHppm2/2 over two cations by weight and give the other
                // half to a single anion. Here Na and Mg share their half and Cl takes the rest.
                Charge.Na = pHppm2.Na / (pHppm2.Na + pHppm2.Mg) * (-T_pHppm2 / 2);
                Charge.K = 0;
                Charge.Mg = pHppm2.Mg / (pHppm2.Na + pHppm2.Mg) * (-T_pHppm2 / 2);
                Charge.Ca = 0;
                Charge.Sr = 0;
                Charge.Ba = 0;
                Charge.Fe = 0;
                Charge.F = 0;
                Charge.Cl = -T_pHppm2 / 2;
                Charge.SO4 = 0;
                Charge.NO3 = 0;
                Charge.Br = 0;
                Charge.CO3 = 0;
                Charge.HCO3 = 0;
                Charge.B = 0;
                Charge.PO4 = 0;
            }
            else if (BM == 21)
            {
                Charge.NH4 = 0;
                // Na and Mg share one half by weight, and SO4 takes the other half.
                Charge.Na = pHppm2.Na / (pHppm2.Na + pHppm2.Mg) * (-T_pHppm2 / 2);
                Charge.K = 0;
                Charge.Mg = pHppm2.Mg / (pHppm2.Na + pHppm2.Mg) * (-T_pHppm2 / 2);
                Charge.Ca = 0;
                Charge.Sr = 0;
                Charge.Ba = 0;
                Charge.Fe = 0;
                Charge.F = 0;
                Charge.Cl = 0;
                Charge.SO4 = -T_pHppm2 / 2;
                Charge.NO3 = 0;
                Charge.Br = 0;
                Charge.CO3 = 0;
                Charge.HCO3 = 0;
                Charge.B = 0;
                Charge.PO4 = 0;
            }
            else if (BM == 22)
            {
                Charge.NH4 = 0;
                // Na and Ca share one half by weight, and Cl takes the other half.
                Charge.Na = pHppm2.Na / (pHppm2.Na + pHppm2.Ca) * (-T_pHppm2 / 2);
                Charge.K = 0;
                Charge.Mg = 0;
                Charge.Ca = pHppm2.Ca / (pHppm2.Na + pHppm2.Ca) * (-T_pHppm2 / 2);
                Charge.Sr = 0;
                Charge.Ba = 0;
                Charge.Fe = 0;
                Charge.F = 0;
                Charge.Cl = -T_pHppm2 / 2;
                Charge.SO4 = 0;
                Charge.NO3 = 0;
                Charge.Br = 0;
                Charge.CO3 = 0;
                Charge.HCO3 = 0;
                Charge.B = 0;
                Charge.PO4 = 0;
            }
            else if (BM == 23)
            {
                Charge.NH4 = 0;
                // Na and Ca share one half by weight, and SO4 takes the other half.
                Charge.Na = pHppm2.Na / (pHppm2.Na + pHppm2.Ca) * (-T_pHppm2 / 2);
                Charge.K = 0;
                Charge.Mg = 0;
                Charge.Ca = pHppm2.Ca / (pHppm2.Na + pHppm2.Ca) * (-T_pHppm2 / 2);
                Charge.Sr = 0;
                Charge.Ba = 0;
                Charge.Fe = 0;
                Charge.F = 0;
                Charge.Cl = 0;
                Charge.SO4 = -T_pHppm2 / 2;
                Charge.NO3 = 0;
                Charge.Br = 0;
                Charge.CO3 = 0;
                Charge.HCO3 = 0;
                Charge.B = 0;
                Charge.PO4 = 0;
            }
            else if (BM == 24)
            {
                Charge.NH4 = 0;
                // Modes 24, 27 and 28 reverse that pattern: one cation takes a fixed half while Cl
                // and SO4 split the other half by value. Example: Cl 30, SO4 10 and T_pHppm2 = 8
                // give Cl -3, SO4 -1 and Na -4.
                Charge.Na = -T_pHppm2 / 2;
                Charge.K = 0;
                Charge.Mg = 0;
                Charge.Ca = 0;
                Charge.Sr = 0;
                Charge.Ba = 0;
                Charge.Fe = 0;
                Charge.F = 0;
                Charge.Cl = pHppm2.Cl / (pHppm2.Cl + pHppm2.SO4) * (-T_pHppm2 / 2);
                Charge.SO4 = pHppm2.SO4 / (pHppm2.Cl + pHppm2.SO4) * (-T_pHppm2 / 2);
                Charge.NO3 = 0;
                Charge.Br = 0;
                Charge.CO3 = 0;
                Charge.HCO3 = 0;
                Charge.B = 0;
                Charge.PO4 = 0;
            }
            else if (BM == 25)
            {
                Charge.NH4 = 0;
                Charge.Na = 0;
                Charge.K = 0;
                // Mg and Ca share one half by weight, and Cl takes the fixed other half.
                Charge.Mg = pHppm2.Mg / (pHppm2.Mg + pHppm2.Ca) * (-T_pHppm2 / 2);
                Charge.Ca = pHppm2.Ca / (pHppm2.Mg + pHppm2.Ca) * (-T_pHppm2 / 2);
                Charge.Sr = 0;
                Charge.Ba = 0;
                Charge.Fe = 0;
                Charge.F = 0;
                Charge.Cl = -T_pHppm2 / 2;
                Charge.SO4 = 0;
                Charge.NO3 = 0;
                Charge.Br = 0;
                Charge.CO3 = 0;
                Charge.HCO3 = 0;
                Charge.B = 0;
                Charge.PO4 = 0;
            }
            else if (BM == 26)
            {
                Charge.NH4 = 0;
                Charge.Na = 0;
                Charge.K = 0;
                // Mg and Ca share one half by weight, and SO4 takes the fixed other half.
                Charge.Mg = pHppm2.Mg / (pHppm2.Mg + pHppm2.Ca) * (-T_pHppm2 / 2);
                Charge.Ca = pHppm2.Ca / (pHppm2.Mg + pHppm2.Ca) * (-T_pHppm2 / 2);
                Charge.Sr = 0;
                Charge.Ba = 0;
                Charge.Fe = 0;
                Charge.F = 0;
                Charge.Cl = 0;
                Charge.SO4 = -T_pHppm2 / 2;
                Charge.NO3 = 0;
                Charge.Br = 0;
                Charge.CO3 = 0;
                Charge.HCO3 = 0;
                Charge.B = 0;
                Charge.PO4 = 0;
            }
            else if (BM == 27)
            {
                Charge.NH4 = 0;
                Charge.Na = 0;
                Charge.K = 0;
                // Mg takes a fixed half, and Cl and SO4 split the other half by weight.
                Charge.Mg = -T_pHppm2 / 2;
                Charge.Ca = 0;
                Charge.Sr = 0;
                Charge.Ba = 0;
                Charge.Fe = 0;
                Charge.F = 0;
                Charge.Cl = pHppm2.Cl / (pHppm2.Cl + pHppm2.SO4) * (-T_pHppm2 / 2);
                Charge.SO4 = pHppm2.SO4 / (pHppm2.Cl + pHppm2.SO4) * (-T_pHppm2 / 2);
                Charge.NO3 = 0;
                Charge.Br = 0;
                Charge.CO3 = 0;
                Charge.HCO3 = 0;
                Charge.B = 0;
                Charge.PO4 = 0;
            }
            else if (BM == 28)
            {
                Charge.NH4 = 0;
                Charge.Na = 0;
                Charge.K = 0;
                Charge.Mg = 0;
                // Ca takes a fixed half, and Cl and SO4 split the other half by weight.
                Charge.Ca = -T_pHppm2 / 2;
                Charge.Sr = 0;
                Charge.Ba = 0;
                Charge.Fe = 0;
                Charge.F = 0;
                Charge.Cl = pHppm2.Cl / (pHppm2.Cl + pHppm2.SO4) * (-T_pHppm2 / 2) ;
                Charge.SO4 = pHppm2.SO4 / (pHppm2.Cl + pHppm2.SO4) * (-T_pHppm2 / 2) ;
                Charge.NO3 = 0;
                Charge.Br = 0;
                Charge.CO3 = 0;
                Charge.HCO3 = 0;
                Charge.B = 0;
                Charge.PO4 = 0;
            }
            else if (BM == 29)
            {
                Charge.NH4 = 0;
                // Na, Mg and Ca share one half by weight, and Cl takes the other half outright.
                Charge.Na = pHppm2.Na / (pHppm2.Na + pHppm2.Mg + pHppm2.Ca) * (-T_pHppm2 / 2);
                Charge.K = 0;
                Charge.Mg = pHppm2.Mg / (pHppm2.Na + pHppm2.Mg + pHppm2.Ca) * (-T_pHppm2 / 2);
                Charge.Ca = pHppm2.Ca / (pHppm2.Na + pHppm2.Mg + pHppm2.Ca) * (-T_pHppm2 / 2);
                Charge.Sr = 0;
                Charge.Ba = 0;
                Charge.Fe = 0;
                Charge.F = 0;
                Charge.Cl = -T_pHppm2 / 2;
                Charge.SO4 = 0;
                Charge.NO3 = 0;
                Charge.Br = 0;
                Charge.CO3 = 0;
                Charge.HCO3 = 0;
                Charge.B = 0;
                Charge.PO4 = 0;
            }
            else if (BM == 30)
            {
                Charge.NH4 = 0;
                // Na, Mg and Ca share one half by weight, and SO4 takes the other half outright.
                Charge.Na = pHppm2.Na / (pHppm2.Na + pHppm2.Mg + pHppm2.Ca) * (-T_pHppm2 / 2);
                Charge.K = 0;
                Charge.Mg = pHppm2.Mg / (pHppm2.Na + pHppm2.Mg + pHppm2.Ca) * (-T_pHppm2 / 2);
                Charge.Ca = pHppm2.Ca / (pHppm2.Na + pHppm2.Mg + pHppm2.Ca) * (-T_pHppm2 / 2);
                Charge.Sr = 0;
                Charge.Ba = 0;
                Charge.Fe = 0;
                Charge.F = 0;
                Charge.Cl = 0;
                Charge.SO4 = -T_pHppm2 / 2;
                Charge.NO3 = 0;
                Charge.Br = 0;
                Charge.CO3 = 0;
                Charge.HCO3 = 0;
                Charge.B = 0;
                Charge.PO4 = 0;
            }
            else if (BM == 31)  // add Na, Mg to get neutrality
            {
                Charge.NH4 = 0;
                // Both sides are weighted: Na and Mg split one half, and Cl and SO4 split the
                // other. Four ions move, and each pair totals -T_pHppm2/2.
                Charge.Na = pHppm2.Na / (pHppm2.Na + pHppm2.Mg) * (-T_pHppm2 / 2);
                Charge.K = 0;
                Charge.Mg = pHppm2.Mg / (pHppm2.Na + pHppm2.Mg) * (-T_pHppm2 / 2);
                Charge.Ca = 0;
                Charge.Sr = 0;
                Charge.Ba = 0;
                Charge.Fe = 0;
                Charge.F = 0;
                Charge.Cl = pHppm2.Cl / (pHppm2.Cl + pHppm2.SO4) * (-T_pHppm2 / 2);
                Charge.SO4 = pHppm2.SO4 / (pHppm2.Cl + pHppm2.SO4) * (-T_pHppm2 / 2);
                Charge.NO3 = 0;
                Charge.Br = 0;
                Charge.CO3 = 0;
                Charge.HCO3 = 0;
                Charge.B = 0;
                Charge.PO4 = 0;
            }
            else if (BM == 32) // add Na, Ca to get neutrality
            {
                Charge.NH4 = 0;
                // Na and Ca split the cation half, and Cl and SO4 split the anion half, each by
                // current value.
                Charge.Na = pHppm2.Na / (pHppm2.Na + pHppm2.Ca) * (-T_pHppm2 / 2);
                Charge.K = 0;
                Charge.Mg = 0;
                Charge.Ca = pHppm2.Ca / (pHppm2.Na + pHppm2.Ca) * (-T_pHppm2 / 2);
                Charge.Sr = 0;
                Charge.Ba = 0;
                Charge.Fe = 0;
                Charge.F = 0;
                Charge.Cl = pHppm2.Cl / (pHppm2.Cl + pHppm2.SO4) * (-T_pHppm2 / 2);
                Charge.SO4 = pHppm2.SO4 / (pHppm2.Cl + pHppm2.SO4) * (-T_pHppm2 / 2);
                Charge.NO3 = 0;
                Charge.Br = 0;
                Charge.CO3 = 0;
                Charge.HCO3 = 0;
                Charge.B = 0;
                Charge.PO4 = 0;
            }
            
            else if (BM == 33) // add Mg, Ca to get neutrality
            {
                Charge.NH4 = 0;
                Charge.Na = 0;
                Charge.K = 0;
                // This denominator is written Ca + Mg, while the next line uses Mg + Ca. Adding
                // two doubles gives the same result in either order, so both lines divide by one
                // sum, and the two shares still total -T_pHppm2/2 up to rounding.
                Charge.Mg = pHppm2.Mg / (pHppm2.Ca + pHppm2.Mg) * (-T_pHppm2 / 2);
                Charge.Ca = pHppm2.Ca / (pHppm2.Mg + pHppm2.Ca) * (-T_pHppm2 / 2);
                Charge.Sr = 0;
                Charge.Ba = 0;
                Charge.Fe = 0;
                Charge.F = 0;
                Charge.Cl = pHppm2.Cl / (pHppm2.Cl + pHppm2.SO4) * (-T_pHppm2 / 2);
                Charge.SO4 = pHppm2.SO4 / (pHppm2.Cl + pHppm2.SO4) * (-T_pHppm2 / 2);
                Charge.NO3 = 0;
                Charge.Br = 0;
                Charge.CO3 = 0;
                Charge.HCO3 = 0;
                Charge.B = 0;
                Charge.PO4 = 0;
            }
           

            else  //Default - adjust Na, Mg, Ca and Cl, SO4
            {
                Charge.NH4 = 0;
                // This branch is reached for any BM outside 1 to 33. Example with Na 20, Mg 10, Ca
                // 10, Cl 30, SO4 10 and T_pHppm2 = 8: the cation half of -4 gives Na -2, Mg -1 and
                // Ca -1, and the anion half gives Cl -3 and SO4 -1, a total of -8.
                Charge.Na = pHppm2.Na / (pHppm2.Na + pHppm2.Mg + pHppm2.Ca) * (-T_pHppm2 / 2);
                Charge.K = 0;
                Charge.Mg = pHppm2.Mg / (pHppm2.Na + pHppm2.Mg + pHppm2.Ca) * (-T_pHppm2 / 2);
                Charge.Ca = pHppm2.Ca / (pHppm2.Na + pHppm2.Mg + pHppm2.Ca) * (-T_pHppm2 / 2);
                Charge.Sr = 0;
                Charge.Ba = 0;
                Charge.Fe = 0;
                Charge.F = 0;
                Charge.Cl = pHppm2.Cl / (pHppm2.Cl + pHppm2.SO4) * (-T_pHppm2 / 2);
                Charge.SO4 = pHppm2.SO4 / (pHppm2.Cl + pHppm2.SO4) * (-T_pHppm2 / 2);
                Charge.NO3 = 0;
                Charge.Br = 0;
                Charge.CO3 = 0;
                Charge.HCO3 = 0;
                Charge.B = 0;
                Charge.PO4 = 0;
            }

            // This is also a struct filled one field at a time, holding the balanced values on the
            // pHppm2 scale before rescaling.
            ConcentrateBlendIons CB;

            // Each balanced value is the pHppm2 value plus its delta. When no ratio was 0/0, the
            // deltas in every mode total -T_pHppm2, so the sum over all ions here is the pHppm2
            // sum shifted by -T_pHppm2. Nothing clamps the result, so a large positive T_pHppm2
            // can take an ion below zero.
            CB.NH4 = pHppm2.NH4 + Charge.NH4;
            CB.Na = pHppm2.Na + Charge.Na;
            CB.K = pHppm2.K + Charge.K;
            CB.Mg = pHppm2.Mg + Charge.Mg;
            CB.Ca = pHppm2.Ca + Charge.Ca;
            CB.Sr = pHppm2.Sr + Charge.Sr;
            CB.Ba = pHppm2.Ba + Charge.Ba;
            CB.Fe = pHppm2.Fe + Charge.Fe;
            CB.F = pHppm2.F + Charge.F;
            CB.Cl = pHppm2.Cl + Charge.Cl;
            CB.SO4 = pHppm2.SO4 + Charge.SO4;
            CB.NO3 = pHppm2.NO3 + Charge.NO3;
            CB.Br = pHppm2.Br + Charge.Br;
            CB.CO3 = pHppm2.CO3 + Charge.CO3;
            CB.HCO3 = pHppm2.HCO3 + Charge.HCO3;
            CB.B = pHppm2.B + Charge.B;
            CB.PO4 = pHppm2.PO4 + Charge.PO4;


            //Calculate ion concentrations to maintain feed ppm after charge balance
            CB2.NH4 = CB.NH4 / C.NH4 * FW.NH4;
            // Each ion, including NH4 on the line above, is rescaled as FW × CB/C, which carries
            // the change relative to C onto the feed value. Example: CB.Na 12, C.Na 10 and FW.Na 5
            // give 6. A zero C makes the division infinite or NaN, and a zero FW with a nonzero C
            // gives zero whatever the balance did.
            CB2.Na = CB.Na  / C.Na * FW.Na;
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
            // Silica takes no part in the charge adjustment and is copied straight from ppm. It
            // still counts in T_feed below.
            CB2.SiO2 = ppm.SiO2;

            // This value is the product of T_Carbon, MF.CO2 and two constant factors. The same
            // expression is written to the ref CO2 at the end.
            Uncharged.CO2 = T_Carbon * MF.CO2 * 44.009 * 1000;
            // Boron not held in the rescaled CB2.B counts as a remainder: ppm.B 5 and CB2.B 3 give
            // BOH3 2. The line reads CB2 after the rescaling, so it must stay after that block. A
            // negative difference is kept as it is.
            Uncharged.BOH3 = ppm.B - CB2.B;
            // Ammonium follows the same remainder rule: ppm.NH4 minus the rescaled CB2.NH4 becomes
            // NH3.
            Uncharged.NH3 = ppm.NH4 - CB2.NH4;

            // T_feed adds only the seventeen rescaled charged ions and silica. The CO2, BOH3 and
            // NH3 values computed above are left out of this total.
            T_feed = CB2.NH4 + CB2.Na + CB2.K + CB2.Mg + CB2.Ca + CB2.Sr + CB2.Ba + CB2.Fe  
                        + CB2.F + CB2.Cl + CB2.SO4 + CB2.NO3 + CB2.Br + CB2.CO3 + CB2.HCO3
                         + CB2.B + CB2.PO4  + CB2.SiO2;

            // This uses the same factors as Uncharged.CO2 in a different order. Multiplying two
            // doubles gives the same result either way, so the two outputs are equal.
            CO2 = MF.CO2 * T_Carbon * 44.009 * 1000;



        }

       }

}
