/*
 * Splits an ion composition into permeate and concentrate values for one membrane pass.
 * Ion_calculation2 copies each ion's feed value from ppm and sets its adjusted feed, mostly from
 * CB2. It then estimates the permeate value and derives the concentrate from a recovery mass
 * balance, writing the results through the ref parameters Feed, AdjFeed, Per and Conc. When ion is
 * 2, all eighteen ions are processed; any other value keeps only Na and Cl and splits the permeate
 * total by the feed-water Na:Cl ratio. Both branches end by summing the per-ion values into TDS
 * fields and logging to the console.
 */
using System;
using System.Linq;

namespace SoltaVo
{
	public static partial class Q_Functions
	{
		/// <summary>
		/// Feed, AdjFeed, Conc and Per are outputs that are overwritten field by field. The other
		/// arguments are only read, apart from CB2.TDS, which is assigned near the end. TotalRec is
		/// a percentage. T_feed, Total_Boron3, Total_Fe, Total_PO4 and Total_SiO2 are read only at
		/// their last row or element, so each must be non-empty when that path runs.
		/// </summary>
		public static void Ion_calculation2(ref _Ioncomposition Feed, ref _AdjFeed AdjFeed, ref _Ioncomposition Conc, ref _Ioncomposition Per, _Ioncomposition ppm, _Ioncomposition CB2, double Total_PPM2, double[,] T_feed, double Beta, _IonPass IonPass, double TotalRec,
				_Uncharged Uncharged, double[] Total_Boron3, double[] Total_Fe, double[] Total_PO4, double[] Total_SiO2, double ion, FeedWaterIons FW, _pHppm pHppm)
		{
            // ion is a double compared exactly with 2, so any value other than exactly 2.0 takes
            // the Na/Cl-only branch.
            if (ion == 2)
            {
                // Dumps every input to the console before computing; this only logs and changes no
                // values.
                Console.WriteLine("===Ion calculation  INPUT==============================");
                Console.WriteLine("ppm--------------------"); Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(ppm)));
                Console.WriteLine("CB2--------------------"); Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(CB2)));
                Console.WriteLine(string.Format("Total_PPM2:" + Total_PPM2));
                Console.WriteLine("T_feed--------------------"); Console.WriteLine(Q_Math.printArray(T_feed, T_feed.GetLength(0), T_feed.GetLength(1)));
                Console.WriteLine(string.Format("Beta:" + Beta));
                Console.WriteLine("IonPass--------------------"); Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(IonPass)));
                Console.WriteLine(string.Format("TotalRec:" + TotalRec));
                Console.WriteLine("_Uncharged--------------------"); Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(Uncharged)));
                Console.WriteLine("Total_Boron3--------------------"); Console.WriteLine(Q_Math.printArray(Total_Boron3));
                Console.WriteLine("Total_Fe--------------------"); Console.WriteLine(Q_Math.printArray(Total_Fe));
                Console.WriteLine("Total_PO4--------------------"); Console.WriteLine(Q_Math.printArray(Total_PO4));
                Console.WriteLine("Total_SiO2--------------------"); Console.WriteLine(Q_Math.printArray(Total_SiO2));
                Console.WriteLine(string.Format("Ion:" + ion));
                Console.WriteLine("FW--------------------"); Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(FW)));
                Console.WriteLine("===Ion calculation==============================");


                // Each ion block follows one pattern: a zero feed value zeros the adjusted feed,
                // permeate and concentrate, and skips the divisions entirely. NH4 differs from
                // most ions because its adjusted feed is ppm plus CB2 minus pHppm, not CB2 alone.
                Feed.NH4 = ppm.NH4;
                if (Feed.NH4 == 0) { AdjFeed.NH4 = 0; Per.NH4 = 0; Conc.NH4 = 0; }
                else
                {
                    Feed.NH4 = ppm.NH4;
                    AdjFeed.NH4 = ppm.NH4+CB2.NH4-pHppm.NH4;
                    
                    // Only AdjFeed.NH4 minus Uncharged.NH3 goes through the scaled passage term.
                    // Uncharged.NH3 is then added to the permeate unscaled.
                    Per.NH4 = (Uncharged.NH3 +((Total_PPM2 / T_feed[T_feed.GetLength(0) - 1, 0]) * (AdjFeed.NH4 - Uncharged.NH3) / Beta * IonPass.NH4));
                    // Concentrate follows from the mass balance AdjFeed = Rec·Per + (1 −
                    // Rec)·Conc, with TotalRec in percent. Example: AdjFeed 100, Per 2 and
                    // TotalRec 75 give (100 − 1.5) / 0.25 = 394. At TotalRec 100 the divisor is
                    // zero, and the double result becomes infinite or NaN.
                    Conc.NH4 = ((AdjFeed.NH4 - ((Per.NH4 * TotalRec) / 100)) / (1 - TotalRec / 100));
                }


                Feed.Na = ppm.Na;
                if (Feed.Na == 0) { AdjFeed.Na = 0; Per.Na = 0; Conc.Na = 0; }
                else
                {
                    AdjFeed.Na = CB2.Na;
                    // Permeate is the adjusted feed scaled by Total_PPM2 over the first column of
                    // the last T_feed row, divided by Beta and multiplied by the ion's passage
                    // factor, evaluated left to right. Example: Total_PPM2 200, T_feed value
                    // 40000, AdjFeed 10000, Beta 1.1 and IonPass 1 give 0.005 × 10000 / 1.1 ≈
                    // 45.45.
                    Per.Na = ((Total_PPM2 / T_feed[T_feed.GetLength(0) - 1, 0]) * AdjFeed.Na / Beta * IonPass.Na);
                    Conc.Na = ((AdjFeed.Na - ((Per.Na * TotalRec) / 100)) / (1 - TotalRec / 100));
                }
                Feed.K = ppm.K;
                if (Feed.K == 0) { AdjFeed.K = 0; Per.K = 0; Conc.K = 0; }
                else
                {
                    AdjFeed.K = CB2.K;
                    Per.K = ((Total_PPM2 / T_feed[T_feed.GetLength(0) - 1, 0]) * AdjFeed.K / Beta * IonPass.K);
                    Conc.K = ((AdjFeed.K - ((Per.K * TotalRec) / 100)) / (1 - TotalRec / 100));
                }
                Feed.Mg = ppm.Mg;
                if (Feed.Mg == 0) { AdjFeed.Mg = 0; Per.Mg = 0; Conc.Mg = 0; }
                else
                {
                    AdjFeed.Mg = CB2.Mg;
                    Per.Mg = ((Total_PPM2 / T_feed[T_feed.GetLength(0) - 1, 0]) * AdjFeed.Mg / Beta * IonPass.Mg);
                    Conc.Mg = ((AdjFeed.Mg - ((Per.Mg * TotalRec) / 100)) / (1 - TotalRec / 100));
                }
                Feed.Ca = ppm.Ca;
                if (Feed.Ca == 0) { AdjFeed.Ca = 0; Per.Ca = 0; Conc.Ca = 0; }
                else
                {
                    AdjFeed.Ca = CB2.Ca;
                    Per.Ca = ((Total_PPM2 / T_feed[T_feed.GetLength(0) - 1, 0]) * AdjFeed.Ca / Beta * IonPass.Ca);
                    Conc.Ca = ((AdjFeed.Ca - ((Per.Ca * TotalRec) / 100)) / (1 - TotalRec / 100));
                }
                Feed.Sr = ppm.Sr;
                if (Feed.Sr == 0) { AdjFeed.Sr = 0; Per.Sr = 0; Conc.Sr = 0; }
                else
                {
                    AdjFeed.Sr = CB2.Sr;
                    Per.Sr = ((Total_PPM2 / T_feed[T_feed.GetLength(0) - 1, 0]) * AdjFeed.Sr / Beta * IonPass.Sr);
                    Conc.Sr = ((AdjFeed.Sr - ((Per.Sr * TotalRec) / 100)) / (1 - TotalRec / 100));
                }
                Feed.Ba = ppm.Ba;
                if (Feed.Ba == 0) { AdjFeed.Ba = 0; Per.Ba = 0; Conc.Ba = 0; }
                else
                {
                    AdjFeed.Ba = CB2.Ba;
                    Per.Ba = ((Total_PPM2 / T_feed[T_feed.GetLength(0) - 1, 0]) * AdjFeed.Ba / Beta * IonPass.Ba);
                    Conc.Ba = ((AdjFeed.Ba - ((Per.Ba * TotalRec) / 100)) / (1 - TotalRec / 100));
                }
                Feed.Fe = ppm.Fe;
                if (Feed.Fe == 0) { AdjFeed.Fe = 0; Per.Fe = 0; Conc.Fe = 0; }
                else
                {
                    AdjFeed.Fe = CB2.Fe;
                    // Fe skips the passage formula and takes its permeate directly from the last
                    // entry of Total_Fe. PO4 and SiO2 below do the same with their own arrays.
                    Per.Fe = Total_Fe[Total_Fe.Length-1];
                    Conc.Fe = ((AdjFeed.Fe - ((Per.Fe * TotalRec) / 100)) / (1 - TotalRec / 100));
                }
                Feed.F = ppm.F;
                if (Feed.F == 0) { AdjFeed.F = 0; Per.F = 0; Conc.F = 0; }
                else
                {
                    AdjFeed.F = CB2.F;
                    Per.F = ((Total_PPM2 / T_feed[T_feed.GetLength(0) - 1, 0]) * AdjFeed.F / Beta * IonPass.F);
                    Conc.F = ((AdjFeed.F - ((Per.F * TotalRec) / 100)) / (1 - TotalRec / 100));
                }
                Feed.Cl = ppm.Cl;
                if (Feed.Cl == 0) { AdjFeed.Cl = 0; Per.Cl = 0; Conc.Cl = 0; }
                else
                {
                    AdjFeed.Cl = CB2.Cl;
                    Per.Cl = ((Total_PPM2 / T_feed[T_feed.GetLength(0) - 1, 0]) * AdjFeed.Cl / Beta * IonPass.Cl);
                    Conc.Cl = ((AdjFeed.Cl - ((Per.Cl * TotalRec) / 100)) / (1 - TotalRec / 100));
                }
                Feed.SO4 = ppm.SO4;
                if (Feed.SO4 == 0) { AdjFeed.SO4 = 0; Per.SO4 = 0; Conc.SO4 = 0; }
                else
                {
                    AdjFeed.SO4 = CB2.SO4;
                    Per.SO4 = ((Total_PPM2 / T_feed[T_feed.GetLength(0) - 1, 0]) * AdjFeed.SO4 / Beta * IonPass.SO4);
                    Conc.SO4 = ((AdjFeed.SO4 - ((Per.SO4 * TotalRec) / 100)) / (1 - TotalRec / 100));
                }
                Feed.NO3 = ppm.NO3;
                if (Feed.NO3 == 0) { AdjFeed.NO3 = 0; Per.NO3 = 0; Conc.NO3 = 0; }
                else
                {
                    AdjFeed.NO3 = CB2.NO3;
                    Per.NO3 = ((Total_PPM2 / T_feed[T_feed.GetLength(0) - 1, 0]) * AdjFeed.NO3 / Beta * IonPass.NO3);
                    Conc.NO3 = ((AdjFeed.NO3 - ((Per.NO3 * TotalRec) / 100)) / (1 - TotalRec / 100));
                }
                Feed.Br = ppm.Br;
                if (Feed.Br == 0) { AdjFeed.Br = 0; Per.Br = 0; Conc.Br = 0; }
                else
                {
                    AdjFeed.Br = CB2.Br;
                    Per.Br = ((Total_PPM2 / T_feed[T_feed.GetLength(0) - 1, 0]) * AdjFeed.Br / Beta * IonPass.Cl);
                    Conc.Br = ((AdjFeed.Br - ((Per.Br * TotalRec) / 100)) / (1 - TotalRec / 100));
                }
                Feed.CO3 = ppm.CO3;
                // Unlike the other ions, CO3 is zeroed only when both CO3 and HCO3 are zero. A
                // feed with bicarbonate but no carbonate therefore still gets CB2.CO3 as its
                // adjusted feed, along with a computed permeate and concentrate.
                if (Feed.CO3 == 0 && ppm.HCO3 == 0) { AdjFeed.CO3 = 0; Per.CO3 = 0; Conc.CO3 = 0; }
                else
                {
                    AdjFeed.CO3 = CB2.CO3;
                    Per.CO3 = ((Total_PPM2 / T_feed[T_feed.GetLength(0) - 1, 0]) * AdjFeed.CO3 / Beta * IonPass.CO3);
                    Conc.CO3 = ((AdjFeed.CO3 - ((Per.CO3 * TotalRec) / 100)) / (1 - TotalRec / 100));
                }
                Feed.HCO3 = ppm.HCO3;
                if (Feed.HCO3 == 0) { AdjFeed.HCO3 = 0; Per.HCO3 = 0; Conc.HCO3 = 0; }
                else
                {
                    AdjFeed.HCO3 = CB2.HCO3;
                    Per.HCO3 = ((Total_PPM2 / T_feed[T_feed.GetLength(0) - 1, 0]) * AdjFeed.HCO3 / Beta * IonPass.HCO3);
                    Conc.HCO3 = ((AdjFeed.HCO3 - ((Per.HCO3 * TotalRec) / 100)) / (1 - TotalRec / 100));
                }
                Feed.B = ppm.B;
                if (Feed.B == 0) { AdjFeed.B = 0; Per.B = 0; Conc.B = 0; }
                else
                {
                    // Boron's adjusted feed is built the same way as NH4's: ppm plus CB2 minus
                    // pHppm.
                    AdjFeed.B = ppm.B + CB2.B-pHppm.B;
                    Console.WriteLine("AdjFeed.B("+ AdjFeed.B+") = CB2.B("+ CB2.B+") + Uncharged.BOH3(" + Uncharged.BOH3 + ");");
                    // Only AdjFeed.B minus Uncharged.BOH3 goes through the passage formula. The
                    // last entry of Total_Boron3 is then added as a separate permeate
                    // contribution.
                    Per.B = ((((Total_PPM2 / T_feed[T_feed.GetLength(0) - 1, 0])) * (AdjFeed.B - Uncharged.BOH3) / Beta * IonPass.B) + Total_Boron3[Total_Boron3.Length-1]);
                    Conc.B = ((AdjFeed.B - ((Per.B * TotalRec) / 100)) / (1 - TotalRec / 100));
                }
                Feed.PO4 = ppm.PO4;
                if (Feed.PO4 == 0) { AdjFeed.PO4 = 0; Per.PO4 = 0; Conc.PO4 = 0; }
                else
                {
                    AdjFeed.PO4 = CB2.PO4;
                    Per.PO4 = Total_PO4[Total_PO4.Length-1];
                    Conc.PO4 = ((AdjFeed.PO4 - ((Per.PO4 * TotalRec) / 100)) / (1 - TotalRec / 100));
                }
                Feed.SiO2 = ppm.SiO2;
                if (Feed.SiO2 == 0) { AdjFeed.SiO2 = 0; Per.SiO2 = 0; Conc.SiO2 = 0; }
                else
                {
                    AdjFeed.SiO2 = CB2.SiO2;
                    Per.SiO2 = Total_SiO2[Total_SiO2.Length-1];
                    Conc.SiO2 = ((AdjFeed.SiO2 - ((Per.SiO2 * TotalRec) / 100)) / (1 - TotalRec / 100));
                }

                // CB2.TDS is recomputed from its eighteen ion fields, after every per-ion block
                // has already read them.
                CB2.TDS = CB2.NH4 + CB2.Na + CB2.K + CB2.Mg + CB2.Ca + CB2.Sr + CB2.Ba + CB2.Fe + CB2.F + CB2.Cl + CB2.SO4 + CB2.NO3 + CB2.Br + CB2.CO3 + CB2.HCO3 + CB2.B + CB2.PO4 + CB2.SiO2;
                // Only AdjFeed.TDS also adds the uncharged NH3, CO2 and BOH3, so it can exceed the
                // sum of its ion fields. Conc.TDS and Per.TDS sum the ion fields alone.
                AdjFeed.TDS = AdjFeed.NH4 + AdjFeed.Na + AdjFeed.K + AdjFeed.Mg + AdjFeed.Ca + AdjFeed.Sr + AdjFeed.Ba + AdjFeed.Fe + AdjFeed.F + AdjFeed.Cl + AdjFeed.SO4 + AdjFeed.NO3 + AdjFeed.Br + AdjFeed.CO3 + AdjFeed.HCO3 + AdjFeed.B + AdjFeed.PO4 + AdjFeed.SiO2 + Uncharged.NH3 + Uncharged.CO2 + Uncharged.BOH3;
                Conc.TDS = Conc.NH4 + Conc.Na + Conc.K + Conc.Mg + Conc.Ca + Conc.Sr + Conc.Ba + Conc.Fe + Conc.F + Conc.Cl + Conc.SO4 + Conc.NO3 + Conc.Br + Conc.CO3 + Conc.HCO3 + Conc.B + Conc.PO4 + Conc.SiO2;
                Per.TDS = Per.NH4 + Per.Na + Per.K + Per.Mg + Per.Ca + Per.Sr + Per.Ba + Per.Fe + Per.F + Per.Cl + Per.SO4 + Per.NO3 + Per.Br + Per.CO3 + Per.HCO3 + Per.B + Per.PO4 + Per.SiO2;

            }
            else
            {
                // This fallback branch zeros every ion except Na and Cl, whatever values ppm or
                // CB2 hold for them.
                Feed.NH4 = 0;
                AdjFeed.NH4 = 0;
                Per.NH4 = 0;
                Conc.NH4 = 0;

                Feed.Na = ppm.Na;
                // Unlike the ion == 2 branch, Na is not checked for zero, so a zero feed still
                // goes through the ratio and the mass balance.
                AdjFeed.Na = CB2.Na;
                // Total_PPM2 is split between Na and Cl in the ratio of the FeedWaterIons values,
                // so Per.Na and Per.Cl add up to Total_PPM2. Example: FW.Na 39, FW.Cl 61 and
                // Total_PPM2 200 give Per.Na 78 and Per.Cl 122. If FW.Na and FW.Cl are both zero,
                // the division yields NaN.
                Per.Na =  Total_PPM2 * FW.Na / (FW.Na + FW.Cl);
                Conc.Na = ((AdjFeed.Na - ((Per.Na * TotalRec) / 100)) / (1 - TotalRec / 100));

                Feed.K = 0;
                AdjFeed.K = 0;
                Per.K = 0;
                Conc.K = 0;

                Feed.Mg = 0;
                AdjFeed.Mg = 0;
                Per.Mg = 0;
                Conc.Mg = 0;

                Feed.Ca = 0;
                AdjFeed.Ca = 0;
                Per.Ca = 0;
                Conc.Ca = 0;

                Feed.Sr = 0;
                AdjFeed.Sr = 0;
                Per.Sr = 0;
                Conc.Sr = 0;

                Feed.Ba = 0;
                AdjFeed.Ba = 0;
                Per.Ba = 0;
                Conc.Ba = 0;

                Feed.Fe = 0;
                AdjFeed.Fe = 0;
                Per.Fe = 0;
                Conc.Fe = 0;

                Feed.F = 0;
                AdjFeed.F = 0;
                Per.F = 0;
                Conc.F = 0;

                // Cl mirrors the Na block and takes the remaining share of Total_PPM2.
                Feed.Cl = ppm.Cl;
                AdjFeed.Cl = CB2.Cl;
                Per.Cl = Total_PPM2 * FW.Cl / (FW.Na + FW.Cl);
                Conc.Cl = ((AdjFeed.Cl - ((Per.Cl * TotalRec) / 100)) / (1 - TotalRec / 100));

                Feed.SO4 = 0;
                AdjFeed.SO4 = 0;
                Per.SO4 = 0;
                Conc.SO4 = 0;

                Feed.NO3 = 0;
                AdjFeed.NO3 = 0;
                Per.NO3 = 0;
                Conc.NO3 = 0;

                Feed.Br = 0;
                AdjFeed.Br = 0;
                Per.Br = 0;
                Conc.Br = 0;

                Feed.CO3 = 0;
                AdjFeed.CO3 = 0;
                Per.CO3 = 0;
                Conc.CO3 = 0;

                Feed.HCO3 = 0;
                AdjFeed.HCO3 = 0;
                Per.HCO3 = 0;
                Conc.HCO3 = 0;

                Feed.B = 0;
                AdjFeed.B = 0;
                Per.B = 0;
                Conc.B = 0;

                Feed.PO4 = 0;
                AdjFeed.PO4 = 0;
                Per.PO4 = 0;
                Conc.PO4 = 0;

                Feed.SiO2 = 0;
                AdjFeed.SiO2 = 0;
                Per.SiO2 = 0;
                Conc.SiO2 = 0;

                // The zeroed ions add nothing to the AdjFeed, Per and Conc totals. CB2.TDS still
                // sums every CB2 field, and AdjFeed.TDS still adds the uncharged terms, so both
                // can include more than Na and Cl.
                CB2.TDS = CB2.NH4 + CB2.Na + CB2.K + CB2.Mg + CB2.Ca + CB2.Sr + CB2.Ba + CB2.Fe + CB2.F + CB2.Cl + CB2.SO4 + CB2.NO3 + CB2.Br + CB2.CO3 + CB2.HCO3 + CB2.B + CB2.PO4 + CB2.SiO2;
                AdjFeed.TDS = AdjFeed.NH4 + AdjFeed.Na + AdjFeed.K + AdjFeed.Mg + AdjFeed.Ca + AdjFeed.Sr + AdjFeed.Ba + AdjFeed.Fe + AdjFeed.F + AdjFeed.Cl + AdjFeed.SO4 + AdjFeed.NO3 + AdjFeed.Br + AdjFeed.CO3 + AdjFeed.HCO3 + AdjFeed.B + AdjFeed.PO4 + AdjFeed.SiO2 + Uncharged.NH3 + Uncharged.CO2 + Uncharged.BOH3;
                Conc.TDS = Conc.NH4 + Conc.Na + Conc.K + Conc.Mg + Conc.Ca + Conc.Sr + Conc.Ba + Conc.Fe + Conc.F + Conc.Cl + Conc.SO4 + Conc.NO3 + Conc.Br + Conc.CO3 + Conc.HCO3 + Conc.B + Conc.PO4 + Conc.SiO2;
                Per.TDS = Per.NH4 + Per.Na + Per.K + Per.Mg + Per.Ca + Per.Sr + Per.Ba + Per.Fe + Per.F + Per.Cl + Per.SO4 + Per.NO3 + Per.Br + Per.CO3 + Per.HCO3 + Per.B + Per.PO4 + Per.SiO2;

            }
			// Runs after either branch and logs the final adjusted feed.
			Console.WriteLine("AdjFeed====(Ion_calculation2)=======================");
			Console.WriteLine(string.Join(Environment.NewLine + "\t",Q_Math.PrintProperties(AdjFeed)));
			Console.WriteLine("AdjFeed===========================END");
		}
	}
}
