/*
 * Derives per-ion output values for a two-stream split from a feed analysis. Ion_calculation reads
 * the raw ppm values and the adjusted values in CB2, and writes results through its ref parameters
 * Feed, AdjFeed, Per and Conc. For each ion, Per is either computed from a shared scale factor and
 * an ion-specific passage factor, or read from the last element of a precomputed profile array.
 * Conc is then obtained by mass balance from AdjFeed, Per and the recovery percentage TotalRec.
 * Each object's TDS is set last, from the ion values that were just written.
 */
using System;
using System.Xml.Serialization;

namespace SoltaVo
{
    public static partial class Q_Functions
    {
        /// <summary>
        /// Clamps negatives to zero and returns any other input unchanged; NaN fails the comparison
        /// and comes back as NaN.
        /// </summary>
        public static Double SetMinusToZero(Double value)
        {
            if (value < 0.0)
                return 0;
            else
                return value;
        }
       
        public static void Element(
        ref Double Area, ref Double Spacer, ref Double Leaf_Length, ref Double No_leaves, ref Double hd,
        ref Double A, ref Double B, ref Double B_boricacid, ref Double Pre_factor_psid, ref Double Power_factor_psid,
        ref Double SC, ref Double B_Fe, ref Double B_PO4, ref Double B_SiO2, ref Double ElementNoReturn,
        Double T, Double FF,  Double PF, Double ElementNO)
        {
                  
        }

        /// <summary>
        /// Each ion block follows one pattern: copy ppm into Feed, then test that raw value rather
        /// than CB2. Only an exact zero takes the all-zero branch, so a zero ppm ion ends with zero
        /// AdjFeed, Per and Conc even if CB2 holds a value. Negative or tiny values take the
        /// formula branch. T_feed must have at least one row and the profile arrays at least one
        /// element, or indexing throws. TotalRec of 100 makes every Conc divide by zero and yield
        /// infinity or NaN rather than throw.
        /// </summary>
        public static void Ion_calculation(ref _Feed Feed,
            ref _AdjFeed AdjFeed, ref _Ioncomposition Conc, ref _Per Per,
            _Ioncomposition ppm, _Ioncomposition CB2, double Total_PPM2,
            double[,] T_feed, double Beta, _IonPass IonPass, double TotalRec,
            _Uncharged Uncharged, double[] Total_Boron3, double[] Total_Fe, double[] Total_PO4, double[] Total_SiO2)
        {
            //NH4--------------------------------------------------------------------------------------------------
            Feed.NH4 = ppm.NH4;
            // NH4 differs from the other scaled ions because the uncharged NH3 part is handled
            // separately.
            if (Feed.NH4 == 0)
            {
                AdjFeed.NH4 = 0;
                Per.NH4 = 0;
                Conc.NH4 = 0;
            }
            else
            {
                Feed.NH4 = ppm.NH4;
                AdjFeed.NH4 = CB2.NH4;
                // The scale factor is Total_PPM2 divided by column 0 of the last T_feed row. Only
                // the part of AdjFeed above Uncharged.NH3 is scaled, divided by Beta and
                // multiplied by the passage factor. Uncharged.NH3 is then added back in full, so
                // Per.NH4 is never less than NH3 while the scaled term is positive.
                Per.NH4 = Uncharged.NH3 + ((Total_PPM2 / T_feed[T_feed.GetLength(0) - 1, 0]) * (AdjFeed.NH4 - Uncharged.NH3)) / Beta * IonPass.NH4;
                // Mass balance with recovery r = TotalRec/100: Conc = (AdjFeed − Per·r)/(1 − r).
                // For example, AdjFeed 500, Per 0.8 and TotalRec 75 give (500 − 0.6)/0.25 =
                // 1997.6.
                Conc.NH4 = (AdjFeed.NH4 - Per.NH4 * TotalRec / 100) / (1 - TotalRec / 100);
            }

            //Na_Secondary--------------------------------------------------------------------------------------------------
            Feed.Na = ppm.Na;
            if (Feed.Na == 0)
            {
                AdjFeed.Na = 0;
                Per.Na = 0;
                Conc.Na = 0;
            }
            else
            {
                AdjFeed.Na = CB2.Na;

                // Typical scaled ion. With Total_PPM2 100, a last T_feed value of 1000, AdjFeed.Na
                // 500, Beta 1.25 and IonPass.Na 0.02, this gives 0.1 × 500 / 1.25 × 0.02 = 0.8.
                // The same expression, with the ion swapped in, is used for K, Mg, Ca, Sr, Ba, F,
                // Cl, SO4, NO3, CO3 and HCO3.
                Per.Na = Total_PPM2 / T_feed[T_feed.GetLength(0) - 1, 0] * AdjFeed.Na / Beta * IonPass.Na;
                Conc.Na = (AdjFeed.Na - Per.Na * TotalRec / 100) / (1 - TotalRec / 100);
            }

            //K--------------------------------------------------------------------------------------------------
            Feed.K = ppm.K;
            if (Feed.K == 0)
            {
                AdjFeed.K = 0;
                Per.K = 0;
                Conc.K = 0;
            }
            else
            {
                AdjFeed.K = CB2.K;
                Per.K = Total_PPM2 / T_feed[T_feed.GetLength(0) - 1, 0] * AdjFeed.K / Beta * IonPass.K;
                Conc.K = (AdjFeed.K - Per.K * TotalRec / 100) / (1 - TotalRec / 100);
            }

            //Mg_Secondary--------------------------------------------------------------------------------------------------
            Feed.Mg = ppm.Mg;
            if (Feed.Mg == 0)
            {
                AdjFeed.Mg = 0;
                Per.Mg = 0;
                Conc.Mg = 0;
            }
            else
            {
                AdjFeed.Mg = CB2.Mg;

                // The parentheses do not change the result. Evaluation is left to right, exactly
                // as in the Na line.
                Per.Mg = (Total_PPM2 / T_feed[T_feed.GetLength(0) - 1, 0] * AdjFeed.Mg / Beta) * IonPass.Mg;
                Conc.Mg = (AdjFeed.Mg - Per.Mg * TotalRec / 100) / (1 - TotalRec / 100);
            }

            //Ca--------------------------------------------------------------------------------------------------
            Feed.Ca = ppm.Ca;
            if (Feed.Ca == 0)
            {
                AdjFeed.Ca = 0;
                Per.Ca = 0;
                Conc.Ca = 0;
            }
            else
            {
                AdjFeed.Ca = CB2.Ca;
                Per.Ca = Total_PPM2 / T_feed[T_feed.GetLength(0) - 1, 0] * AdjFeed.Ca / Beta * IonPass.Ca;
                Conc.Ca = (AdjFeed.Ca - Per.Ca * TotalRec / 100) / (1 - TotalRec / 100);
            }

            //Sr_Secondary--------------------------------------------------------------------------------------------------
            Feed.Sr = ppm.Sr;
            if (Feed.Sr == 0)
            {
                AdjFeed.Sr = 0;
                Per.Sr = 0;
                Conc.Sr = 0;
            }
            else
            {
                AdjFeed.Sr = CB2.Sr;
                Per.Sr = Total_PPM2 / T_feed[T_feed.GetLength(0) - 1, 0] * AdjFeed.Sr / Beta * IonPass.Sr;
                Conc.Sr = (AdjFeed.Sr - Per.Sr * TotalRec / 100) / (1 - TotalRec / 100);
            }

            //Ba_Secondary--------------------------------------------------------------------------------------------------
            Feed.Ba = ppm.Ba;
            if (Feed.Ba == 0)
            {
                AdjFeed.Ba = 0;
                Per.Ba = 0;
                Conc.Ba = 0;
            }
            else
            {
                AdjFeed.Ba = CB2.Ba;
                Per.Ba = Total_PPM2 / T_feed[T_feed.GetLength(0) - 1, 0] * AdjFeed.Ba / Beta * IonPass.Ba;
                Conc.Ba = (AdjFeed.Ba - Per.Ba * TotalRec / 100) / (1 - TotalRec / 100);
            }

            //Fe_Secondary--------------------------------------------------------------------------------------------------
            Feed.Fe = ppm.Fe;
            if (Feed.Fe == 0)
            {
                AdjFeed.Fe = 0;
                Per.Fe = 0;
                Conc.Fe = 0;
            }
            else
            {
                AdjFeed.Fe = CB2.Fe;
                // Fe skips the scale-factor formula entirely. Its Per value is the last entry of
                // Total_Fe, so the caller must fill that array before this call.
                Per.Fe = Total_Fe[Total_Fe.Length - 1];
                Conc.Fe = (AdjFeed.Fe - Per.Fe * TotalRec / 100) / (1 - TotalRec / 100);
            }

            //F--------------------------------------------------------------------------------------------------
            Feed.F = ppm.F;
            if (Feed.F == 0)
            {
                AdjFeed.F = 0;
                Per.F = 0;
                Conc.F = 0;
            }
            else
            {
                AdjFeed.F = CB2.F;
                Per.F = Total_PPM2 / T_feed[T_feed.GetLength(0) - 1, 0] * AdjFeed.F / Beta * IonPass.F;
                Conc.F = (AdjFeed.F - Per.F * TotalRec / 100) / (1 - TotalRec / 100);
            }

            //Cl_Secondary--------------------------------------------------------------------------------------------------
            Feed.Cl = ppm.Cl;
            if (Feed.Cl == 0)
            {
                AdjFeed.Cl = 0;
                Per.Cl = 0;
                Conc.Cl = 0;
            }
            else
            {
                AdjFeed.Cl = CB2.Cl;
                Per.Cl = Total_PPM2 / T_feed[T_feed.GetLength(0) - 1, 0] * AdjFeed.Cl / Beta * IonPass.Cl;
                Conc.Cl = (AdjFeed.Cl - Per.Cl * TotalRec / 100) / (1 - TotalRec / 100);
            }

            //SO4_Secondary--------------------------------------------------------------------------------------------------
            Feed.SO4 = ppm.SO4;
            if (Feed.SO4 == 0)
            {
                AdjFeed.SO4 = 0;
                Per.SO4 = 0;
                Conc.SO4 = 0;
            }
            else
            {
                AdjFeed.SO4 = CB2.SO4;
                Per.SO4 = Total_PPM2 / T_feed[T_feed.GetLength(0) - 1, 0] * AdjFeed.SO4 / Beta * IonPass.SO4;
                Conc.SO4 = (AdjFeed.SO4 - Per.SO4 * TotalRec / 100) / (1 - TotalRec / 100);
            }

            //NO3--------------------------------------------------------------------------------------------------
            Feed.NO3 = ppm.NO3;

            if (Feed.NO3 == 0)
            {
                AdjFeed.NO3 = 0;
                Per.NO3 = 0;
                Conc.NO3 = 0;
            }
            else
            {
                AdjFeed.NO3 = CB2.NO3;
                Per.NO3 = Total_PPM2 / T_feed[T_feed.GetLength(0) - 1, 0] * AdjFeed.NO3 / Beta * IonPass.NO3;
                Conc.NO3 = (AdjFeed.NO3 - Per.NO3 * TotalRec / 100) / (1 - TotalRec / 100);
            }

            //Br--------------------------------------------------------------------------------------------------
            Feed.Br = ppm.Br;

            if (Feed.Br == 0)
            {
                AdjFeed.Br = 0;
                Per.Br = 0;
                Conc.Br = 0;
            }
            else
            {
                AdjFeed.Br = CB2.Br;
                // Br uses the same scaled formula, but its passage factor is read from IonPass.Cl.
                Per.Br = Total_PPM2 / T_feed[T_feed.GetLength(0) - 1, 0] * AdjFeed.Br / Beta * IonPass.Cl;
                Conc.Br = (AdjFeed.Br - Per.Br * TotalRec / 100) / (1 - TotalRec / 100);
            }

            //CO3_Secondary--------------------------------------------------------------------------------------------------
            Feed.CO3 = ppm.CO3;

            if (Feed.CO3 == 0)
            {
                AdjFeed.CO3 = 0;
                Per.CO3 = 0;
                Conc.CO3 = 0;
            }
            else
            {
                AdjFeed.CO3 = CB2.CO3;
                Per.CO3 = Total_PPM2 / T_feed[T_feed.GetLength(0) - 1, 0] * AdjFeed.CO3 / Beta * IonPass.CO3;
                Conc.CO3 = (AdjFeed.CO3 - Per.CO3 * TotalRec / 100) / (1 - TotalRec / 100);
            }

            //HCO3_Secondary--------------------------------------------------------------------------------------------------
            Feed.HCO3 = ppm.HCO3;
            if (Feed.HCO3 == 0)
            {
                AdjFeed.HCO3 = 0;
                Per.HCO3 = 0;
                Conc.HCO3 = 0;
            }
            else
            {
                AdjFeed.HCO3 = CB2.HCO3;
                Per.HCO3 = Total_PPM2 / T_feed[T_feed.GetLength(0) - 1, 0] * AdjFeed.HCO3 / Beta * IonPass.HCO3;
                Conc.HCO3 = (AdjFeed.HCO3 - Per.HCO3 * TotalRec / 100) / (1 - TotalRec / 100);
            }

            //B--------------------------------------------------------------------------------------------------
            Feed.B = ppm.B;
            if (Feed.B == 0)
            {
                AdjFeed.B = 0;
                Per.B = 0;
                Conc.B = 0;
            }
            else
            {
                AdjFeed.B = CB2.B;
                // Boron combines the two approaches. The charged part (AdjFeed.B minus
                // Uncharged.BOH3) goes through the scaled formula, and the last Total_Boron3 entry
                // is added on top. If AdjFeed.B is below BOH3, the scaled term turns negative.
                Per.B = Total_PPM2 / T_feed[T_feed.GetLength(0) - 1, 0] * (AdjFeed.B - Uncharged.BOH3) / Beta * IonPass.B +
                    Total_Boron3[Total_Boron3.Length - 1];
                // The mass balance for boron uses the full Per.B, including the Total_Boron3
                // contribution.
                Conc.B = (AdjFeed.B - Per.B * TotalRec / 100) / (1 - TotalRec / 100);
            }

            //PO4_Secondary--------------------------------------------------------------------------------------------------
            Feed.PO4 = ppm.PO4;
            if (Feed.PO4 == 0)
            {
                AdjFeed.PO4 = 0;
                Per.PO4 = 0;
                Conc.PO4 = 0;
            }
            else
            {
                AdjFeed.PO4 = CB2.PO4;
                // PO4 follows the same pattern as Fe: Per is read directly from the last element
                // of Total_PO4.
                Per.PO4 = Total_PO4[Total_PO4.Length - 1];
                Conc.PO4 = (AdjFeed.PO4 - Per.PO4 * TotalRec / 100) / (1 - TotalRec / 100);
            }

            //SiO2--------------------------------------------------------------------------------------------------
            Feed.SiO2 = ppm.SiO2;

            if (Feed.SiO2 == 0)
            {
                AdjFeed.SiO2 = 0;
                Per.SiO2 = 0;
                Conc.SiO2 = 0;
            }
            else
            {
                AdjFeed.SiO2 = CB2.SiO2;
              
                // SiO2 also reads Per from a profile array: the last element of Total_SiO2, with
                // no scaling.
                Per.SiO2 = Total_SiO2[Total_SiO2.Length - 1];
                Conc.SiO2 = (AdjFeed.SiO2 - Per.SiO2 * TotalRec / 100) / (1 - TotalRec / 100);
            }
            // CB2.TDS sums the 18 ion fields of CB2. It is computed after every ion block, so
            // every ion field is included.
            CB2.TDS = CB2.NH4 + CB2.Na + CB2.K + CB2.Mg + CB2.Ca + CB2.Sr +
                      CB2.Ba + CB2.Fe + CB2.F + CB2.Cl + CB2.SO4 + CB2.NO3 + CB2.Br +
                      CB2.CO3 + CB2.HCO3 + CB2.B + CB2.PO4 + CB2.SiO2;
            // AdjFeed.TDS adds Uncharged.NH3, CO2 and BOH3 to the 18 ions, unlike the CB2, Conc
            // and Per totals. Zero-feed ions contribute 0 here because their AdjFeed values were
            // set to zero.
            AdjFeed.TDS = AdjFeed.NH4 + AdjFeed.Na + AdjFeed.K + AdjFeed.Mg + AdjFeed.Ca + AdjFeed.Sr +
                    AdjFeed.Ba + AdjFeed.Fe + AdjFeed.F + AdjFeed.Cl + AdjFeed.SO4 + AdjFeed.NO3 + AdjFeed.Br +
                    AdjFeed.CO3 + AdjFeed.HCO3 + AdjFeed.B + AdjFeed.PO4 + AdjFeed.SiO2 + Uncharged.NH3 + Uncharged.CO2 + Uncharged.BOH3;
            // Conc.TDS sums the 18 ion concentrations with no uncharged terms. Any infinity or NaN
            // from a TotalRec of 100 carries through into this total.
            Conc.TDS = Conc.NH4 + Conc.Na + Conc.K + Conc.Mg + Conc.Ca + Conc.Sr +
                   Conc.Ba + Conc.Fe + Conc.F + Conc.Cl + Conc.SO4 + Conc.NO3 + Conc.Br +
                   Conc.CO3 + Conc.HCO3 + Conc.B + Conc.PO4 + Conc.SiO2;
            // Per.TDS covers the same 18 ions. NH4 already includes Uncharged.NH3 and B includes
            // the Total_Boron3 entry, so those parts reach this total through the ion fields.
            Per.TDS = Per.NH4 + Per.Na + Per.K + Per.Mg + Per.Ca + Per.Sr +
                  Per.Ba + Per.Fe + Per.F + Per.Cl + Per.SO4 + Per.NO3 + Per.Br +
                  Per.CO3 + Per.HCO3 + Per.B + Per.PO4 + Per.SiO2;
        }

    }
}
