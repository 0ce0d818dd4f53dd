/*
 * Computes per-ion concentrations for four streams (feed, adjusted feed, permeate and concentrate)
 * and then sums each stream into a TDS total. Each method walks a fixed ion order, and the caller
 * sees the results through the ref parameters. For each ion, the raw ppm value is copied into
 * Feed. A zero raw value zeroes the other three streams. A nonzero value takes its adjusted-feed
 * figure from CB2 (or ppm plus CB2 minus pHppm for NH4 and B in the second method), gets a
 * permeate figure, and derives the concentrate by mass balance at recovery TotalRec percent. The
 * TDS sums run only after every ion is set, so they must stay last. The second method also logs
 * its inputs and has a mode, selected by ion, that keeps only Na and Cl.
 */
using System;


using AppKit;



using ProjectionQplus;

using SoltaVo;

namespace SoltaVo
{
	public static partial class Q_Functions_org
	{
		#region OLD
		/// <summary>
		/// Fills Feed, AdjFeed, Per and Conc ion by ion. Most permeate values are the adjusted feed
		/// scaled by Total_PPM2 over T_feed[last row, 0], divided by Beta and multiplied by that
		/// ion's IonPass factor. Fe, PO4 and SiO2 instead take the last element of their own
		/// arrays. Preconditions: T_feed has at least one row and column, and the four arrays are
		/// non-empty, or indexing throws. Beta of zero or TotalRec of 100 gives Infinity or NaN in
		/// double arithmetic rather than an exception.
		/// </summary>
		public static void Ion_calculation(ref _Feed Feed,
								   ref _AdjFeed AdjFeed,
		                           ref _Ioncomposition Conc, ref PermeateIonProfile Per,
		                           _Ioncomposition ppm, _Ioncomposition CB2,
		                           double Total_PPM2,
		                           double[,] T_feed,
		                           double Beta, _IonPass IonPass,
		                           double TotalRec,
		                           _Uncharged Uncharged,
		                           double[] Total_Boron3, double[] Total_Fe, double[] Total_PO4, double[] Total_SiO2)
		{
			Feed.NH4 = ppm.NH4;
			// The test is exact double equality, so only a raw value of exactly 0 takes the
			// zeroing path; any tiny nonzero input goes through the full formula.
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
				// Uncharged.NH3 passes straight into permeate, and only the remainder AdjFeed.NH4
				// − NH3 is scaled. With NH3=1, AdjFeed=11, Total_PPM2/T_feed=0.2, Beta=1 and
				// IonPass=0.5, this gives 1 + 0.2*10*0.5 = 2.
				Per.NH4 = Uncharged.NH3 + Total_PPM2 / T_feed[T_feed.GetLength(0) - 1, 0] * (AdjFeed.NH4 - Uncharged.NH3) / Beta * IonPass.NH4;

				// Mass balance with recovery as a percentage: feed = rec*perm + (1−rec)*conc,
				// solved for conc. For example, AdjFeed=100, Per=2 and TotalRec=75 give (100 −
				// 1.5) / 0.25 = 394.
				Conc.NH4 = (AdjFeed.NH4 - (Per.NH4 * (TotalRec) / 100.0)) / (1 - TotalRec / 100.0);

			}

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
				// Worked example: Total_PPM2=200, T_feed[last,0]=1000, AdjFeed.Na=500, Beta=1.1
				// and IonPass.Na=0.5 give 0.2*500/1.1*0.5 ≈ 45.45.
				Per.Na = Total_PPM2 / T_feed[T_feed.GetLength(0) - 1, 0] * AdjFeed.Na / Beta * IonPass.Na;

				Conc.Na = (AdjFeed.Na - (Per.Na * (TotalRec) / 100.0)) / (1 - TotalRec / 100.0);

			}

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

				Conc.K = (AdjFeed.K - (Per.K * (TotalRec) / 100.0)) / (1 - TotalRec / 100.0);

			}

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
				Per.Mg = Total_PPM2 / T_feed[T_feed.GetLength(0) - 1, 0] * AdjFeed.Mg / Beta * IonPass.Mg;

				Conc.Mg = (AdjFeed.Mg - (Per.Mg * (TotalRec) / 100.0)) / (1 - TotalRec / 100.0);

			}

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

				Conc.Ca = (AdjFeed.Ca - (Per.Ca * (TotalRec) / 100.0))
					/ (1 - TotalRec / 100.0);

			}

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

				Conc.Sr = (AdjFeed.Sr - (Per.Sr * (TotalRec) / 100.0))
					/ (1 - TotalRec / 100.0);

			}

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

				Conc.Ba = (AdjFeed.Ba - (Per.Ba * (TotalRec) / 100.0))
					/ (1 - TotalRec / 100.0);

			}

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
				// Fe permeate is not scaled by Beta or IonPass; it is the final element of
				// Total_Fe, so its meaning depends on how that array is filled.
				Per.Fe = Total_Fe[Total_Fe.Length - 1];

				Conc.Fe = (AdjFeed.Fe - (Per.Fe * (TotalRec) / 100.0)) / (1 - TotalRec / 100.0);
			}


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

				Conc.F = (AdjFeed.F - (Per.F * (TotalRec) / 100.0)) / (1 - TotalRec / 100.0);
			}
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

				Conc.Cl = (AdjFeed.Cl - (Per.Cl * (TotalRec) / 100.0))
					/ (1 - TotalRec / 100.0);
			}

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

				Conc.SO4 = (AdjFeed.SO4 - (Per.SO4 * (TotalRec) / 100.0))
					/ (1 - TotalRec / 100.0);
			}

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

				Conc.NO3 = (AdjFeed.NO3 - (Per.NO3 * (TotalRec) / 100.0))
					/ (1 - TotalRec / 100.0);
			}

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
				Per.Br = Total_PPM2 / T_feed[T_feed.GetLength(0) - 1, 0] * AdjFeed.Br / Beta * IonPass.Cl;

				Conc.Br = (AdjFeed.Br - (Per.Br * (TotalRec) / 100.0))
					/ (1 - TotalRec / 100.0);
			}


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

				Conc.CO3 = (AdjFeed.CO3 - (Per.CO3 * (TotalRec) / 100.0))
					/ (1 - TotalRec / 100.0);
			}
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

				Conc.HCO3 = (AdjFeed.HCO3 - (Per.HCO3 * (TotalRec) / 100.0))
					/ (1 - TotalRec / 100.0);

			}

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
				// Boron permeate has two parts: the charged part (AdjFeed.B minus Uncharged.BOH3)
				// scaled like the other ions, plus the last element of Total_Boron3 added
				// unscaled.
				Per.B = Total_PPM2 / T_feed[T_feed.GetLength(0) - 1, 0] * (AdjFeed.B - Uncharged.BOH3) / Beta * IonPass.B + Total_Boron3[Total_Boron3.Length - 1];
				Conc.B = (AdjFeed.B - (Per.B * (TotalRec) / 100.0)) / (1 - TotalRec / 100.0);
			}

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
				// As with Fe, PO4 permeate is the last element of Total_PO4 and takes no IonPass
				// or Beta factor.
				Per.PO4 = Total_PO4[Total_PO4.Length - 1];

				Conc.PO4 = (AdjFeed.PO4 - (Per.PO4 * (TotalRec) / 100.0)) / (1 - TotalRec / 100.0);
			}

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
				// SiO2 permeate comes from the last element of Total_SiO2, unscaled.
				Per.SiO2 = Total_SiO2[Total_SiO2.Length - 1];

				Conc.SiO2 = (AdjFeed.SiO2 - (Per.SiO2 * (TotalRec) / 100.0)) / (1 - TotalRec / 100.0);
			}

			// Sums every CB2 field as given, including ions whose Feed value was zero and whose
			// other streams were zeroed above, so CB2.TDS can exceed AdjFeed's ionic sum.
			CB2.TDS = CB2.NH4 + CB2.Na + CB2.K + CB2.Mg + CB2.Ca + CB2.Sr + CB2.Ba + CB2.Fe + CB2.F + CB2.Cl + CB2.SO4 + CB2.NO3 + CB2.Br + CB2.CO3 + CB2.HCO3 + CB2.B + CB2.PO4 + CB2.SiO2;

			// Only the adjusted-feed total adds the uncharged NH3, CO2 and B(OH)3. Conc.TDS and
			// Per.TDS below sum the ionic fields alone.
			AdjFeed.TDS = AdjFeed.NH4 + AdjFeed.Na + AdjFeed.K + AdjFeed.Mg + AdjFeed.Ca + AdjFeed.Sr + AdjFeed.Ba
				+ AdjFeed.Fe + AdjFeed.F + AdjFeed.Cl + AdjFeed.SO4 + AdjFeed.NO3 + AdjFeed.Br + AdjFeed.CO3 + AdjFeed.HCO3 + AdjFeed.B + AdjFeed.PO4 + AdjFeed.SiO2
					+ Uncharged.NH3 + Uncharged.CO2 + Uncharged.BOH3;

			Conc.TDS = Conc.NH4 +  Conc.Na + Conc.K + Conc.Mg + Conc.Ca + Conc.Sr + Conc.Ba + Conc.Fe + Conc.F +
					   Conc.Cl + Conc.SO4 + Conc.NO3 + Conc.Br + Conc.CO3 + Conc.HCO3 + Conc.B + Conc.PO4 + Conc.SiO2;

			Per.TDS = Per.NH4 + Per.Na + Per.K + Per.Mg + Per.Ca + Per.Sr + Per.Ba +
						 Per.Fe + Per.F + Per.Cl + Per.SO4 + Per.NO3 + Per.Br + Per.CO3 + Per.HCO3 + Per.B + Per.PO4 + Per.SiO2;
		}

		/// <summary>
		/// Same per-ion scheme as Ion_calculation, but only when ion == 2. Any other value of ion
		/// (tested with exact double equality) takes the Na/Cl-only branch. Here NH4 and B get
		/// their adjusted feed as ppm + CB2 − pHppm, and CO3 is computed whenever either CO3 or
		/// HCO3 is nonzero. AdjFeed is printed to the console on both branches before returning.
		/// </summary>
		public static void Ion_calculation2(ref _Ioncomposition Feed,
										  ref _AdjFeed AdjFeed,
										  ref _Ioncomposition Conc,
										  ref _Ioncomposition Per,
										  _Ioncomposition ppm,
										  _Ioncomposition CB2,
										  double Total_PPM2,
										  double[,] T_feed,
										  double Beta,
										  _IonPass IonPass,
										  double TotalRec,
										  _Uncharged Uncharged,
										  double[] Total_Boron3,
										  double[] Total_Fe,
										  double[] Total_PO4,
									     double[] Total_SiO2, double ion, FeedWaterIons FW, PhAdjustmentPpm pHppm)
		{
			//----- 일반적인 경우 -------
			if (ion == 2)
			{



				// Dumps every input to standard output before computing: ppm, CB2, scalars, the
				// T_feed matrix, IonPass, Uncharged, the four arrays, ion and FW. The dumps go
				// through Q_Math.PrintProperties and Q_Math.printArray. pHppm is read later but
				// not printed here.
				Console.WriteLine("===Ion calculation  INPUT==============================");
				Console.WriteLine("ppm--------------------");
				Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(ppm)));

				Console.WriteLine("CB2--------------------");

				Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(CB2)));

				Console.WriteLine(string.Format($"Total_PPM2:{Total_PPM2}"));

				Console.WriteLine("T_feed--------------------");
				// printArray receives the row and column counts taken from T_feed itself, so the
				// whole matrix is printed.
				Console.WriteLine(Q_Math.printArray(T_feed, T_feed.GetLength(0), T_feed.GetLength(1)));


				Console.WriteLine(string.Format($"Beta:{Beta}"));


				Console.WriteLine("IonPass--------------------");
				Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(IonPass)));

				Console.WriteLine(string.Format($"TotalRec:{TotalRec}"));


				Console.WriteLine("_Uncharged--------------------");
				Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(Uncharged)));


				Console.WriteLine("Total_Boron3--------------------");
				Console.WriteLine(Q_Math.printArray(Total_Boron3));

				Console.WriteLine("Total_Fe--------------------");
				Console.WriteLine(Q_Math.printArray(Total_Fe));

				Console.WriteLine("Total_PO4--------------------");
				Console.WriteLine(Q_Math.printArray(Total_PO4));

				Console.WriteLine("Total_SiO2--------------------");
				Console.WriteLine(Q_Math.printArray(Total_SiO2));

				Console.WriteLine(string.Format($"Ion:{ion}"));

				Console.WriteLine("FW--------------------");
				Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(FW)));


				Console.WriteLine("===Ion calculation==============================");



				Feed.NH4 = ppm.NH4;
				if (Feed.NH4 == 0)
				{
					AdjFeed.NH4 = 0;
					Per.NH4 = 0;
					Conc.NH4 = 0;
				}
				else
				{
					Feed.NH4 = ppm.NH4;

					// Unlike the other ions, the adjusted value combines three sources: raw ppm
					// plus CB2 minus the pH-adjustment amount in pHppm. For example, ppm=5, CB2=2
					// and pHppm=1 give 6.
					AdjFeed.NH4 = ppm.NH4 + CB2.NH4 - pHppm.NH4;
					// The NH3 pass-through and scaled-remainder form is the same as in
					// Ion_calculation. The scaled part uses AdjFeed.NH4 − Uncharged.NH3, so it
					// depends on the three-term value set just above.
					Per.NH4 = Uncharged.NH3 + Total_PPM2 / T_feed[T_feed.GetLength(0) - 1, 0] *
						(AdjFeed.NH4 - Uncharged.NH3) / Beta * IonPass.NH4;
					// Same mass balance as before, with TotalRec in percent. A TotalRec of 100
					// makes the divisor zero, giving Infinity or NaN.
					Conc.NH4 = (AdjFeed.NH4 - Per.NH4 * (TotalRec) / 100.0) / (1 - TotalRec / 100.0);

				}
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
					Per.Na = Total_PPM2 / T_feed[T_feed.GetLength(0) - 1, 0] * AdjFeed.Na / Beta * IonPass.Na;
					Conc.Na = (AdjFeed.Na - Per.Na * (TotalRec) / 100.0) / (1 - TotalRec / 100.0);
				}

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
					Conc.K = (AdjFeed.K - Per.K * (TotalRec) / 100.0) / (1 - TotalRec / 100.0);
				}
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
					Per.Mg = Total_PPM2 / T_feed[T_feed.GetLength(0) - 1, 0] * AdjFeed.Mg / Beta * IonPass.Mg;
					Conc.Mg = (AdjFeed.Mg - Per.Mg * (TotalRec) / 100.0) / (1 - TotalRec / 100.0);
				}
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

					Conc.Ca = (AdjFeed.Ca - Per.Ca * (TotalRec) / 100.0)
						/ (1 - TotalRec / 100.0);

				}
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

					Conc.Sr = (AdjFeed.Sr - Per.Sr * (TotalRec) / 100.0) / (1 - TotalRec / 100.0);

				}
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

					Conc.Ba = (AdjFeed.Ba - Per.Ba * (TotalRec) / 100.0) / (1 - TotalRec / 100.0);
				}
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
					// Fe permeate is read from the last element of Total_Fe, so the array must be
					// non-empty even though only one value is used.
					Per.Fe = Total_Fe[Total_Fe.Length - 1];
					Conc.Fe = (AdjFeed.Fe - Per.Fe * (TotalRec) / 100.0) / (1 - TotalRec / 100.0);
				}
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
					Conc.F = (AdjFeed.F - Per.F * (TotalRec) / 100.0) / (1 - TotalRec / 100.0);
				}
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

					Conc.Cl = (AdjFeed.Cl - Per.Cl * (TotalRec) / 100.0) / (1 - TotalRec / 100.0);
				}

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

					Conc.SO4 = (AdjFeed.SO4 - Per.SO4 * (TotalRec) / 100.0) / (1 - TotalRec / 100.0);
				}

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

					Conc.NO3 = (AdjFeed.NO3 - Per.NO3 * (TotalRec) / 100.0)
						/ (1 - TotalRec / 100.0);
				}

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
					Per.Br = Total_PPM2 / T_feed[T_feed.GetLength(0) - 1, 0] * AdjFeed.Br / Beta * IonPass.Cl;

					Conc.Br = (AdjFeed.Br - Per.Br * (TotalRec) / 100.0) / (1 - TotalRec / 100.0);
				}


				Feed.CO3 = ppm.CO3;
				// The raw bicarbonate is read from ppm, because Feed.HCO3 is set only at the HCO3
				// step below. Carbonate is computed whenever either
				// CO3 or HCO3 is nonzero, so CO3 can come out nonzero from CB2 even when the raw
				// feed has no CO3.
				if ((Feed.CO3 == 0) && (ppm.HCO3 == 0))
				{
					AdjFeed.CO3 = 0;
					Per.CO3 = 0;
					Conc.CO3 = 0;
				}
				else
				{
					AdjFeed.CO3 = CB2.CO3;
					Per.CO3 = Total_PPM2 / T_feed[T_feed.GetLength(0) - 1, 0] * AdjFeed.CO3 / Beta * IonPass.CO3;

					Conc.CO3 = (AdjFeed.CO3 - Per.CO3 * (TotalRec) / 100.0) / (1 - TotalRec / 100.0);
				}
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

					Conc.HCO3 = (AdjFeed.HCO3 - Per.HCO3 * (TotalRec) / 100.0)
						/ (1 - TotalRec / 100.0);
				}

				Feed.B = ppm.B;

				if (Feed.B == 0)
				{
					AdjFeed.B = 0;
					Per.B = 0;
					Conc.B = 0;
				}
				else
				{
					// Boron also uses ppm + CB2 − pHppm, while the permeate line below still
					// subtracts Uncharged.BOH3 from this value before scaling.
					AdjFeed.B = ppm.B + CB2.B - pHppm.B;
					Console.WriteLine("AdjFeed.B(" + AdjFeed.B + ") = CB2.B(" + CB2.B + ") + Uncharged.BOH3(" + Uncharged.BOH3 + ");");

					// The charged boron part is scaled by the shared Total_PPM2/T_feed/Beta factor
					// and IonPass.B, then the last Total_Boron3 element is added unscaled.
					Per.B = Total_PPM2 / T_feed[T_feed.GetLength(0) - 1, 0] * (AdjFeed.B - Uncharged.BOH3) / Beta * IonPass.B + Total_Boron3[Total_Boron3.Length - 1];
					Conc.B = (AdjFeed.B - Per.B * (TotalRec) / 100.0) / (1 - TotalRec / 100.0);
				}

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
					// PO4 and SiO2 below take permeate from the last element of their arrays,
					// unscaled, exactly as in Ion_calculation.
					Per.PO4 = Total_PO4[Total_PO4.Length - 1];

					Conc.PO4 = (AdjFeed.PO4 - Per.PO4 * (TotalRec) / 100.0) / (1 - TotalRec / 100.0);
				}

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
					Per.SiO2 = Total_SiO2[Total_SiO2.Length - 1];

					Conc.SiO2 = (AdjFeed.SiO2 - Per.SiO2 * (TotalRec) / 100.0) / (1 - TotalRec / 100.0);
				}

				// Runs after every ion step, so each TDS reflects the values just written. CB2.TDS
				// includes all CB2 fields regardless of which ions were zeroed.
				CB2.TDS = CB2.NH4 + CB2.Na + CB2.K + CB2.Mg + CB2.Ca + CB2.Sr + CB2.Ba + CB2.Fe + CB2.F
					+ CB2.Cl + CB2.SO4 + CB2.NO3 + CB2.Br
				+ CB2.CO3 + CB2.HCO3 + CB2.B + CB2.PO4 + CB2.SiO2;

				// The adjusted-feed total adds the uncharged species. The concentrate and permeate
				// totals below do not, so AdjFeed.TDS is not directly comparable to the sum of the
				// other two.
				AdjFeed.TDS = AdjFeed.NH4 + AdjFeed.Na + AdjFeed.K + AdjFeed.Mg + AdjFeed.Ca + AdjFeed.Sr + AdjFeed.Ba
					+ AdjFeed.Fe + AdjFeed.F + AdjFeed.Cl + AdjFeed.SO4 + AdjFeed.NO3 + AdjFeed.Br + AdjFeed.CO3 + AdjFeed.HCO3 + AdjFeed.B + AdjFeed.PO4 + AdjFeed.SiO2
					+ Uncharged.NH3 + Uncharged.CO2 + Uncharged.BOH3;



				Conc.TDS = Conc.NH4 + Conc.Na + Conc.K + Conc.Mg + Conc.Ca + Conc.Sr + Conc.Ba + Conc.Fe + Conc.F +
					Conc.Cl + Conc.SO4 + Conc.NO3 + Conc.Br + Conc.CO3 + Conc.HCO3 + Conc.B + Conc.PO4 + Conc.SiO2;

				Per.TDS = Per.NH4 + Per.Na + Per.K + Per.Mg + Per.Ca + Per.Sr + Per.Ba +
							 Per.Fe + Per.F + Per.Cl + Per.SO4 + Per.NO3 + Per.Br + Per.CO3 + Per.HCO3 + Per.B + Per.PO4 + Per.SiO2;
			}
			else
			{
				// This branch keeps only Na and Cl. Every other ion is forced to zero in all four
				// streams, whatever ppm holds, and Beta, IonPass, pHppm and the Total_* arrays are
				// not used.
				Feed.NH4 = 0;
				AdjFeed.NH4 = 0;
				Per.NH4 = 0;
				Conc.NH4 = 0;

				Feed.Na = ppm.Na;
				AdjFeed.Na = CB2.Na;
				// Total_PPM2 is split between Na and Cl in proportion to FW. With FW.Na=40,
				// FW.Cl=60 and Total_PPM2=200, Per.Na is 80 and Per.Cl is 120, so the two sum back
				// to Total_PPM2. FW.Na + FW.Cl of zero yields NaN.
				Per.Na = Total_PPM2 * FW.Na / (FW.Na + FW.Cl);
				// Unlike the ion == 2 branch, Na has no zero check here, so AdjFeed and Conc are
				// taken from CB2 even when ppm.Na is 0.
				Conc.Na = (AdjFeed.Na - Per.Na * (TotalRec) / 100.0) / (1 - TotalRec / 100.0);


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

				Feed.Cl = ppm.Cl;
				AdjFeed.Cl = CB2.Cl;
				// This is the complementary share of Total_PPM2 to the Na line above, and uses the
				// same denominator.
				Per.Cl = Total_PPM2 * FW.Cl / (FW.Na + FW.Cl);
				Conc.Cl = (AdjFeed.Cl - Per.Cl * (TotalRec) / 100.0) / (1 - TotalRec / 100.0);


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


				// CB2.TDS still sums every CB2 field, including ions that this branch zeroed in
				// the other streams.
				CB2.TDS = CB2.NH4 + CB2.Na + CB2.K + CB2.Mg + CB2.Ca + CB2.Sr + CB2.Ba + CB2.Fe + CB2.F
					+ CB2.Cl + CB2.SO4 + CB2.NO3 + CB2.Br
				+ CB2.CO3 + CB2.HCO3 + CB2.B + CB2.PO4 + CB2.SiO2;

				// AdjFeed.TDS here is AdjFeed.Na + AdjFeed.Cl plus the three Uncharged values,
				// because every other AdjFeed ion is zero.
				AdjFeed.TDS = AdjFeed.NH4 + AdjFeed.Na + AdjFeed.K + AdjFeed.Mg + AdjFeed.Ca + AdjFeed.Sr + AdjFeed.Ba
					+ AdjFeed.Fe + AdjFeed.F + AdjFeed.Cl + AdjFeed.SO4 + AdjFeed.NO3 + AdjFeed.Br + AdjFeed.CO3 + AdjFeed.HCO3 + AdjFeed.B + AdjFeed.PO4 + AdjFeed.SiO2
					+ Uncharged.NH3 + Uncharged.CO2 + Uncharged.BOH3;



				Conc.TDS = Conc.NH4 + Conc.Na + Conc.K + Conc.Mg + Conc.Ca + Conc.Sr + Conc.Ba + Conc.Fe + Conc.F +
					Conc.Cl + Conc.SO4 + Conc.NO3 + Conc.Br + Conc.CO3 + Conc.HCO3 + Conc.B + Conc.PO4 + Conc.SiO2;

				// Per.TDS reduces to Per.Na + Per.Cl, which equals Total_PPM2 whenever FW.Na +
				// FW.Cl is nonzero.
				Per.TDS = Per.NH4 + Per.Na + Per.K + Per.Mg + Per.Ca + Per.Sr + Per.Ba +
							 Per.Fe + Per.F + Per.Cl + Per.SO4 + Per.NO3 + Per.Br + Per.CO3 + Per.HCO3 + Per.B + Per.PO4 + Per.SiO2;
			}

			// Runs after either branch, so the console always shows the final AdjFeed values.
			Console.WriteLine("AdjFeed====(Ion_calculation2)=======================");
			Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(AdjFeed)));
			Console.WriteLine("AdjFeed===========================END");
		}
		#endregion
	}
}
