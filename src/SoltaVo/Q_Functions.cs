/*
 * Water-chemistry helpers that total ion concentrations, work out the feed, permeate and
 * concentrate flow balance, and supply fixed formula-weight and charge tables. They also compute
 * pH-dependent speciation, chemical dosing and osmotic pressure. Ion_Balance1 takes the
 * Molecular_weight() and Charge() tables as FW and C. It returns scaled ppm, molarities, carbonate
 * fractions, K1 and K2 through ref parameters. Chemical_Dose reads those outputs (MF, pHppm2, M,
 * K1, K2), so it must run after Ion_Balance1. The shown methods keep no static state and pass
 * every result through return values or ref parameters.
 */
using System;
using System.Linq;

namespace SoltaVo
{
	public static partial class Q_Functions
	{
		/// <summary>
		/// Adds the eighteen ion fields of one composition, including uncharged SiO2, with no
		/// weighting; for example Na 10 plus Cl 15 with all others 0 gives 25.
		/// </summary>
		public static double GetTDS(_Ioncomposition ions)
		{
			return 0
			+ ions.NH4
			+ ions.Na
			+ ions.K
			+ ions.Mg
			+ ions.Ca
			+ ions.Sr
			+ ions.Ba
			+ ions.Fe
			+ ions.F
			+ ions.Cl
			+ ions.SO4
			+ ions.NO3
			+ ions.Br
			+ ions.CO3
			+ ions.HCO3
			+ ions.B
			+ ions.PO4
			+ ions.SiO2;
		}

		/// <summary>
		/// Fills in the unknown members of permeate, recovery (in percent), feed and concentrate
		/// flow from two known positive values; zero or negative counts as unknown. With fewer than
		/// two knowns every argument is left unchanged. With more than two positive values, the
		/// first matching pair below wins and the rest are overwritten.
		/// </summary>
		public static void Flowrate(ref double Total_P, ref double Rec, ref double Total_F, ref double Total_C)
		{
			int cnt = 0;
			if (Total_P > 0) { ++cnt; }
			if (Rec > 0) { ++cnt; }
			if (Total_F > 0) { ++cnt; }
			if (Total_C > 0) { ++cnt; }
			if (cnt < 2) { return; }

			// Pairs are tested in a fixed priority, and since at least two values are positive
			// here, one of the six pair branches always matches.
			int co = 0;
			if (Total_P > 0 && Rec > 0) {
				co = 1;
			} else if (Total_P > 0 && Total_F > 0) {
				co = 2;
			} else if (Total_P > 0 && Total_C > 0) {
				co = 3;
			} else if (Rec > 0 && Total_F > 0) {
				co = 4;
			} else if (Rec > 0 && Total_C > 0) {
				co = 5;
			} else if (Total_F > 0 && Total_C > 0) {
				co = 6;
			} else {
				co = 0;
			}

			switch (co) {
				case 1:
					// Example: Total_P 75 and Rec 75 give Total_F 75 / 0.75 = 100 and Total_C 25.
					Total_F = Total_P / (Rec / 100);
					Total_C = Total_F - Total_P;
					break;
				case 2:
					Rec = Total_P / Total_F * 100;
					Total_C = Total_F - Total_P;
					break;
				case 3:
					Total_F = Total_P + Total_C;
					Rec = Total_P / Total_F * 100;
					break;
				case 4:
					Total_P = Total_F * (Rec / 100);
					Total_C = Total_F - Total_P;
					break;
				case 5:
					// Concentrate is the (100 − Rec) percent share of feed, so Total_C 25 at Rec
					// 75 gives Total_F 100 and Total_P 75.
					Total_F = Total_C / (1 - (Rec / 100));
					Total_P = Total_F - Total_C;
					break;
				// Reached by the feed plus concentrate pair.
				default:
					Total_P = Total_F - Total_C;
					Rec = Total_P / Total_F * 100;
					break;
			}
		}

		/// <summary>
		/// Returns the fixed formula-weight table that Ion_Balance1 and Osmotic_pressure divide ppm
		/// values by.
		/// </summary>
		public static _FW Molecular_weight()
		{
			_FW ret;
			ret.NH4 = 18.039;
			ret.Na = 22.99;
			ret.K = 39.1;
			ret.Mg = 24.31;
			ret.Ca = 40.08;
			ret.Sr = 87.62;
			ret.Ba = 137.33;
			ret.Fe = 55.847;
			ret.F = 19;
			ret.Cl = 35.45;
			ret.SO4 = 96.06;
			ret.NO3 = 62;
			ret.Br = 79.904;
			ret.CO3 = 60.01;
			ret.HCO3 = 61.02;
			ret.B = 10.81;
			ret.PO4 = 94.9;
			ret.SiO2 = 60.0843;
			return ret;
		}

		/// <summary>
		/// Signed charges for the seventeen charged species; Ion_Balance1 squares them for ionic
		/// strength and multiplies by them for the charge sum. SiO2 gets no value here.
		/// </summary>
		public static _C Charge()
		{
			return new _C() {
				NH4 = 1,
				Na = 1,
				K = 1,
				Mg = 2,
				Ca = 2,
				Sr = 2,
				Ba = 2,
				Fe = 2,
				F = -1,
				Cl = -1,
				SO4 = -2,
				NO3 = -1,
				Br = -1,
				CO3 = -2,
				HCO3 = -1,
				B = -1,
				PO4 = -3
			};
		}

		/// <summary>
		/// Scales Feed by Mixing_factor, then for temperature T and the given pH derives total ppm,
		/// molarities, ionic strength, pKa values, carbonate fractions, pH-adjusted ppm and a
		/// signed charge sum, all returned through ref parameters. FW and C are expected from
		/// Molecular_weight and Charge.
		/// </summary>
		public static void Ion_Balance1(
			ref _Ioncomposition ppm,
			ref double T_ppm,
			ref _pHppm pHppm,
			ref _pHppm2 pHppm2,
			ref double T_pHppm2,
			ref double T_Carbon,
			ref _MF MF,
			ref _M M,
			ref double K1,
			ref double K2,
			_Ioncomposition Feed,
			double Mixing_factor,
			_FW FW,
			_C C,
			double T,
			double pH
		)
		{
			// Prints the inputs to the console; this has no effect on results.
			Console.WriteLine();
			Console.WriteLine();
			Console.WriteLine("Ion_Balance1 INPUT -----------------------");
			Console.WriteLine("Feed");
			Console.WriteLine(string.Join(System.Environment.NewLine + "\t", Q_Math.PrintProperties(Feed))); ;
			Console.WriteLine($"Mixing_factor:{Mixing_factor}");
			Console.WriteLine("FW");
			Console.WriteLine(string.Join(System.Environment.NewLine + "\t", Q_Math.PrintProperties(FW))); ;
			Console.WriteLine("C");
			Console.WriteLine(string.Join(System.Environment.NewLine + "\t", Q_Math.PrintProperties(C))); ;
			Console.WriteLine($"T:{T}");
			Console.WriteLine($"pH:{pH}");
			Console.WriteLine();
			Console.WriteLine();
			Console.WriteLine();

			double NH4 = Feed.NH4;
			double Na = Feed.Na;
			double K = Feed.K;
			double Mg = Feed.Mg;
			double Ca = Feed.Ca;
			double Sr = Feed.Sr;
			double Ba = Feed.Ba;
			double Fe = Feed.Fe;
			double F = Feed.F;
			double Cl = Feed.Cl;
			double SO4 = Feed.SO4;
			double NO3 = Feed.NO3;
			double Br = Feed.Br;
			double CO3 = Feed.CO3;
			double HCO3 = Feed.HCO3;
			double B = Feed.B;
			double PO4 = Feed.PO4;
			double SiO2 = Feed.SiO2;
			ppm.NH4 = NH4 * Mixing_factor;
			ppm.Na = Na * Mixing_factor;
			ppm.K = K * Mixing_factor;
			ppm.Mg = Mg * Mixing_factor;
			ppm.Ca = Ca * Mixing_factor;
			ppm.Sr = Sr * Mixing_factor;
			ppm.Ba = Ba * Mixing_factor;
			ppm.Fe = Fe * Mixing_factor;
			ppm.F = F * Mixing_factor;
			ppm.Cl = Cl * Mixing_factor;
			ppm.SO4 = SO4 * Mixing_factor;
			ppm.NO3 = NO3 * Mixing_factor;
			ppm.Br = Br * Mixing_factor;
			ppm.CO3 = CO3 * Mixing_factor;
			ppm.HCO3 = HCO3 * Mixing_factor;
			ppm.B = B * Mixing_factor;
			ppm.PO4 = PO4 * Mixing_factor;
			ppm.SiO2 = SiO2 * Mixing_factor;

			// Mixing-scaled total including SiO2, equal to GetTDS(ppm); it feeds the boron pKa
			// terms below.
			T_ppm = 0
			+ ppm.NH4
			+ ppm.Na
			+ ppm.K
			+ ppm.Mg
			+ ppm.Ca
			+ ppm.Sr
			+ ppm.Ba
			+ ppm.Fe
			+ ppm.F
			+ ppm.Cl
			+ ppm.SO4
			+ ppm.NO3
			+ ppm.Br
			+ ppm.CO3
			+ ppm.HCO3
			+ ppm.B
			+ ppm.PO4
			+ ppm.SiO2;
			// ppm divided by formula weight and by 1000 gives moles per litre, e.g. Na 22.99 ppm
			// becomes 0.001. SiO2 gets no molarity here.
			M.NH4 = ppm.NH4 / FW.NH4 / 1000;
			M.Na = ppm.Na / FW.Na / 1000;
			M.K = ppm.K / FW.K / 1000;
			M.Mg = ppm.Mg / FW.Mg / 1000;
			M.Ca = ppm.Ca / FW.Ca / 1000;
			M.Sr = ppm.Sr / FW.Sr / 1000;
			M.Ba = ppm.Ba / FW.Ba / 1000;
			M.Fe = ppm.Fe / FW.Fe / 1000;
			M.F = ppm.F / FW.F / 1000;
			M.Cl = ppm.Cl / FW.Cl / 1000;
			M.SO4 = ppm.SO4 / FW.SO4 / 1000;
			M.NO3 = ppm.NO3 / FW.NO3 / 1000;
			M.Br = ppm.Br / FW.Br / 1000;
			M.CO3 = ppm.CO3 / FW.CO3 / 1000;
			M.HCO3 = ppm.HCO3 / FW.HCO3 / 1000;
			M.B = ppm.B / FW.B / 1000;
			M.PO4 = ppm.PO4 / FW.PO4 / 1000;

			_IS Is = default;
			Is.NH4 = M.NH4 * Q_Math.MathPow(C.NH4, 2);
			Is.Na = M.Na * Q_Math.MathPow(C.Na, 2);
			Is.K = M.K * Q_Math.MathPow(C.K, 2);
			Is.Mg = M.Mg * Q_Math.MathPow(C.Mg, 2);
			Is.Ca = M.Ca * Q_Math.MathPow(C.Ca, 2);
			Is.Sr = M.Sr * Q_Math.MathPow(C.Sr, 2);
			Is.Ba = M.Ba * Q_Math.MathPow(C.Ba, 2);
			Is.Fe = M.Fe * Q_Math.MathPow(C.Fe, 2);
			Is.F = M.F * Q_Math.MathPow(C.F, 2);
			Is.Cl = M.Cl * Q_Math.MathPow(C.Cl, 2);
			Is.SO4 = M.SO4 * Q_Math.MathPow(C.SO4, 2);
			Is.NO3 = M.NO3 * Q_Math.MathPow(C.NO3, 2);
			Is.Br = M.Br * Q_Math.MathPow(C.Br, 2);
			Is.CO3 = M.CO3 * Q_Math.MathPow(C.CO3, 2);
			Is.HCO3 = M.HCO3 * Q_Math.MathPow(C.HCO3, 2);
			Is.B = M.B * Q_Math.MathPow(C.B, 2);
			Is.PO4 = M.PO4 * Q_Math.MathPow(C.PO4, 2);
			double I = (0
				+ Is.NH4
				+ Is.Na
				+ Is.K
				+ Is.Mg
				+ Is.Ca
				+ Is.Sr
				+ Is.Ba
				+ Is.Fe
				+ Is.F
				+ Is.Cl
				+ Is.SO4
				+ Is.NO3
				+ Is.Br
				+ Is.CO3
				+ Is.HCO3
				+ Is.B
				+ Is.PO4) / 2;

			_pKa pKa;
			// Each pKa shifts with temperature T and with the square root of I, so saltier water
			// lowers these values.
			pKa.NH4 = 9.245 - 6251.50421179302 * (0.0033557046979865771 - 1 / (273 + T)) - 0.5 * Q_Math.MathPow(I, 0.5) / (1 + 1.4 * Q_Math.MathPow(I, 0.5));
			pKa.CO3 = -0.0101 * (273 + T) + 13.368 - 2 * Q_Math.MathPow(I, 0.5) / (1 + 1.4 * Q_Math.MathPow(I, 0.5));
			pKa.HCO3 = -0.007 * (273 + T) + 8.4454 - 0.5 * Q_Math.MathPow(I, 0.5) / (1 + 1.4 * Q_Math.MathPow(I, 0.5));
			// A1 and A2 are fits in T and T_ppm/1000 that differ only in coefficients. pKa.B uses
			// A1 whenever Ca, Mg or SO4 is positive, and A2 only when all three are zero or less.
			double A1 = Math.Exp((-8966.9 - 2890.51 * Q_Math.MathPow((T_ppm / 1000), 0.5) - 77.942 * (T_ppm / 1000) + 1.726 * Q_Math.MathPow((T_ppm / 1000), 1.5) - 0.0993 * Q_Math.MathPow((T_ppm / 1000), 2)) / (T + 273.15) + (148.0248 + 137.194 * Q_Math.MathPow((T_ppm / 1000), 0.5) + 1.62247 * (T_ppm / 1000)) + (-24.4344 - 25.085 * Q_Math.MathPow((T_ppm / 1000), 0.5) - 0.2474 * (T_ppm / 1000)) * Q_Math.log(T + 273.15) + 0.053105 * Q_Math.MathPow((T_ppm / 1000), 0.5) * (T + 273.15));
			double A2 = Math.Exp((-8966.9 - 2890.5 * Q_Math.MathPow((T_ppm / 1000), 0.5) - 77.9752 * (T_ppm / 1000) + 1.732465 * Q_Math.MathPow((T_ppm / 1000), 1.5) - 0.069156 * Q_Math.MathPow((T_ppm / 1000), 2)) / (T + 273.15) + (147.7312 + 137.2976 * Q_Math.MathPow((T_ppm / 1000), 0.5) + 1.425244 * (T_ppm / 1000)) + (-24.3823 - 24.981 * Q_Math.MathPow((T_ppm / 1000), 0.5) - 0.21611 * (T_ppm / 1000)) * Q_Math.log(T + 273.15) + 0.050786 * Q_Math.MathPow((T_ppm / 1000), 0.5) * (T + 273.15));
			pKa.B = -(ppm.Ca > 0 ? Math.Log10(A1) : ppm.Mg > 0 ? Math.Log10(A1) : ppm.SO4 > 0 ? Math.Log10(A1) : Math.Log10(A2));

			pKa.B2 = 2291.9 / (273 + T) + 0.01756 * (273 + T) - 3.385 - 0.027132 * Q_Math.MathPow(T_ppm, (1.0 / 3.0));
			// K1 and K2 are also returned so that Chemical_Dose can re-speciate carbonate at a
			// target pH.
			K1 = Q_Math.MathPow(10, -pKa.HCO3);
			K2 = Q_Math.MathPow(10, -pKa.CO3);
			double E = Q_Math.MathPow(10, -pH);
			// The three fractions split carbon among CO2, HCO3 and CO3 at hydrogen activity E and
			// sum to 1. At pH equal to pKa.HCO3, MF.CO2 and MF.HCO3 are each about one half when
			// K2 is small.
			MF.HCO3 = 1 / (E / K1 + 1 + K2 / E);
			MF.CO2 = 1 / (1 + K1 / E + K1 * K2 / Q_Math.MathPow(E, 2));
			MF.CO3 = 1 / (Q_Math.MathPow(E, 2) / (K1 * K2) + E / K2 + 1);
			// Total carbon counts only the HCO3 and CO3 molarities from the feed composition.
			T_Carbon = M.HCO3 + M.CO3;

			// Only NH4, CO3 and B depend on pH; the other ions keep their mixed ppm. NH4 keeps the
			// fraction 1/(1+10^(pH−pKa)), so half remains at pH equal to pKa.NH4.
			pHppm.NH4 = M.NH4 / (1 + Q_Math.MathPow(10, pH - pKa.NH4)) * FW.NH4 * 1000;
			pHppm.Na = ppm.Na;
			pHppm.K = ppm.K;
			pHppm.Mg = ppm.Mg;
			pHppm.Ca = ppm.Ca;
			pHppm.Sr = ppm.Sr;
			pHppm.Ba = ppm.Ba;
			pHppm.Fe = ppm.Fe;
			pHppm.F = ppm.F;
			pHppm.Cl = ppm.Cl;
			pHppm.SO4 = ppm.SO4;
			pHppm.NO3 = ppm.NO3;
			pHppm.Br = ppm.Br;
			pHppm.CO3 = T_Carbon * MF.CO3 * FW.CO3 * 1000;
			pHppm.HCO3 = ppm.HCO3;
			// Boron takes the complementary fraction 10^(pH−pKa)/(1+10^(pH−pKa)), which grows as
			// pH rises.
			pHppm.B = M.B * Q_Math.MathPow(10, (pH - pKa.B)) / (1 + Q_Math.MathPow(10, (pH - pKa.B))) * FW.B * 1000;
			pHppm.PO4 = ppm.PO4;

			// ppm over formula weight times signed charge gives milliequivalents per litre, so
			// T_pHppm2 is the net charge: positive means excess cations and zero means balanced.
			// Example: Na 22.99 and Cl 35.45 alone give 1 − 1 = 0.
			pHppm2.NH4 = pHppm.NH4 / FW.NH4 * C.NH4;
			pHppm2.Na = pHppm.Na / FW.Na * C.Na;
			pHppm2.K = pHppm.K / FW.K * C.K;
			pHppm2.Mg = pHppm.Mg / FW.Mg * C.Mg;
			pHppm2.Ca = pHppm.Ca / FW.Ca * C.Ca;
			pHppm2.Sr = pHppm.Sr / FW.Sr * C.Sr;
			pHppm2.Ba = pHppm.Ba / FW.Ba * C.Ba;
			pHppm2.Fe = pHppm.Fe / FW.Fe * C.Fe;
			pHppm2.F = pHppm.F / FW.F * C.F;
			pHppm2.Cl = pHppm.Cl / FW.Cl * C.Cl;
			pHppm2.SO4 = pHppm.SO4 / FW.SO4 * C.SO4;
			pHppm2.NO3 = pHppm.NO3 / FW.NO3 * C.NO3;
			pHppm2.Br = pHppm.Br / FW.Br * C.Br;
			pHppm2.CO3 = pHppm.CO3 / FW.CO3 * C.CO3;
			pHppm2.HCO3 = pHppm.HCO3 / FW.HCO3 * C.HCO3;
			pHppm2.B = pHppm.B / FW.B * C.B;
			pHppm2.PO4 = pHppm.PO4 / FW.PO4 * C.PO4;
			T_pHppm2 = 0
			+ pHppm2.NH4
			+ pHppm2.Na
			+ pHppm2.K
			+ pHppm2.Mg
			+ pHppm2.Ca
			+ pHppm2.Sr
			+ pHppm2.Ba
			+ pHppm2.Fe
			+ pHppm2.F
			+ pHppm2.Cl
			+ pHppm2.SO4
			+ pHppm2.NO3
			+ pHppm2.Br
			+ pHppm2.CO3
			+ pHppm2.HCO3
			+ pHppm2.B
			+ pHppm2.PO4;
		}

		/// <summary>
		/// Sets pH to pH_Target when one is given. For a positive target it computes the Dosing
		/// that moves the carbonate system from pH_old to the target, split into added Cl, SO4 or
		/// Na plus an HCO3 share. Expects MF, pHppm2, M, K1 and K2 from Ion_Balance1 at the old pH.
		/// With target 0, Add_Cl, Add_SO4 and Add_Na are zeroed while Dosing and Add_HCO3 keep
		/// their prior values.
		/// </summary>
		public static void Chemical_Dose(
			ref double Add_Cl,
			ref double Add_SO4,
			ref double Add_Na,
			ref double Add_HCO3,
			ref double Dosing,
			ref double pH_old,
			ref double pH,
			double  pH_Target,
			_MF MF,
			_pHppm2 pHppm2,
			_C C,
			_M M,
			double K1,
			double K2,
			double chemical,
			double chemical_dosingFactor,
			_FW FW,
			_Uncharged Uncharged,
			_Ioncomposition CB2
		)
		{
			Console.WriteLine("");
			Console.WriteLine("");
			Console.WriteLine("");
			Console.WriteLine("Chemical_Dose --------------- INPUT ------------------");
			Console.WriteLine($"pH:{pH}");
			Console.WriteLine($"pH_Target:{pH_Target}");
			Console.WriteLine("MF ------------");
			Console.WriteLine(string.Join(System.Environment.NewLine + "\t", Q_Math.PrintProperties(MF))); ;
			Console.WriteLine("pHppm2 ------------");
			Console.WriteLine(string.Join(System.Environment.NewLine + "\t",Q_Math.PrintProperties(pHppm2))); ;
			Console.WriteLine("C ------------");
			Console.WriteLine(string.Join(System.Environment.NewLine + "\t", Q_Math.PrintProperties(C))); ;
			Console.WriteLine("M ------------");
			Console.WriteLine(string.Join(System.Environment.NewLine + "\t", Q_Math.PrintProperties(M))); ;
			Console.WriteLine($"K1:{K1}");
			Console.WriteLine($"K2:{K2}");
			Console.WriteLine($"chemical:{chemical}");
			Console.WriteLine($"chemical_dosingFactor:{chemical_dosingFactor}");
			Console.WriteLine("FW ------------");
			Console.WriteLine(string.Join(System.Environment.NewLine + "\t", Q_Math.PrintProperties(FW))); ;
			Console.WriteLine("Uncharged ------------");
			Console.WriteLine(string.Join(System.Environment.NewLine + "\t", Q_Math.PrintProperties(Uncharged))); ;
			Console.WriteLine("CB2 ------------");
			Console.WriteLine(string.Join(System.Environment.NewLine + "\t", Q_Math.PrintProperties(CB2))); ;
			Console.WriteLine("Chemical_Dose --------------- INPUT  END--------------");
			Console.WriteLine("");
			Console.WriteLine("");
			Console.WriteLine("");




			// pH_old always records the incoming pH, and the dose below is measured from it.
			if (pH_Target == 0) {
				pH_old = pH;
				pH = pH;
			} else {
				pH_old = pH;
				pH = pH_Target;
			}

			if (pH_Target > 0) {
				double X = Q_Math.MathPow(10, -pH_old);
				double Y = Q_Math.MathPow(10, -pH_Target);
				// pHppm2 values are milliequivalents, so dividing by the charge and by 1000 turns
				// them back into moles per litre.
				double CO3 = pHppm2.CO3 / C.CO3 / 1000;
				double HCO3 = pHppm2.HCO3 / C.HCO3 / 1000;
				double CO2 = MF.CO2 * (M.CO3 + M.HCO3);
				double Sum_DIC = CO3 + HCO3 + CO2;
				// Species are weighted 0, 1 and 2 by protons carried above CO3. Charge_target
				// minus Sum_charge_target is therefore the protons released or taken up when the
				// same total carbon re-speciates at hydrogen activity Y.
				double Charge_target = CO3 * 0 + HCO3 * 1 + CO2 * 2;

				double CO3_target = Sum_DIC / (Y * Y / (K1 * K2) + Y / K2 + 1);
				double HCO3_target = Sum_DIC / (Y / K1 + K2 / Y + 1);
				double CO2_target = Sum_DIC / (K1 / Y + K1 * K2 / (Y * Y) + 1);
				double Sum_charge_target = CO3_target * 0 + HCO3_target * 1 + CO2_target * 2;

				// Diff adds the change in free hydrogen ion; only its magnitude drives the dose.
				double Diff = Math.Abs(X - Y + (Charge_target - Sum_charge_target));
				// chemical 1 and 2 select the Cl and SO4 forms; any other value selects the Na
				// form.
				double Temp = (chemical == 1) ? (FW.Cl + 1) : ((chemical == 2) ? (2 + FW.SO4) : (FW.Na + 17));

				if (chemical == 2) {
					// chemical_dosingFactor is a percent strength, so 50 doubles the dose, and the
					// SO4 case is halved; e.g. Diff 0.001 with Temp 98.06 at 100 percent gives
					// 49.03.
					Dosing = Diff * Temp * 1000 / (chemical_dosingFactor / 100) / 2;
				} else {
					Dosing = Diff * Temp * 1000 / (chemical_dosingFactor / 100);
				}

				// Each Add_ value is the share of Dosing weighted by FW.Cl, FW.SO4 or FW.Na, and
				// Add_HCO3 is the share from the fixed remainder. So Add_Cl plus Add_HCO3 equals
				// Dosing before the cap, and likewise for SO4 and Na.
				Add_Cl = chemical == 1 ? Dosing * FW.Cl / (FW.Cl + 1) : 0;
				Add_SO4 = chemical == 2 ? Dosing * FW.SO4 / (2 + FW.SO4) : 0;
				Add_Na = chemical != 1 && chemical != 2 ? Dosing * FW.Na / (FW.Na + 17) : 0;
				Add_HCO3 = chemical == 1 ? Dosing * 1 / (FW.Cl + 1) : chemical == 2 ? Dosing * 2 / (2 + FW.SO4) : Dosing * 17 / (FW.Na + 17);
				// Add_HCO3 is capped by CB2.CO3 for chemicals 1 and 2 and by Uncharged.CO2
				// otherwise, so it never exceeds those input values.
				Add_HCO3 = chemical == 1 || chemical == 2 ? (Add_HCO3 > CB2.CO3 ? CB2.CO3 : Add_HCO3) : (Add_HCO3 > Uncharged.CO2 ? Uncharged.CO2 : Add_HCO3);
			} else {
				Add_Cl = 0;
				Add_SO4 = 0;
				Add_Na = 0;
			}
		}

		/// <summary>
		/// Computes total osmotic pressure T_OP at temperature T. It works from the per-ion
		/// composition CB2 when ion is 2, and from the total T_feed alone otherwise.
		/// </summary>
		public static void Osmotic_pressure(
			ref double T_OP,
			_Ioncomposition CB2,
			_FW FW,
			double ion,
			double T_feed,
			double T
		)
		{
			// Fixed per-species factors, each multiplied by the ion's CB2 concentration over its
			// formula weight. Boron has no factor and adds nothing.
			_Dow_Fix DF;
			DF.NH4 = 326.5;
			DF.Na = 332.773904;
			DF.K = 329.4;
			DF.Mg = 172.3;
			DF.Ca = 173.4;
			DF.Sr = 181;
			DF.Ba = 188.9;
			DF.Fe = 180;
			DF.F = 335.1;
			DF.Cl = 344.585952;
			DF.SO4 = 204.6;
			DF.NO3 = 346.2;
			DF.Br = 344.585952;
			DF.CO3 = 195.098;
			DF.HCO3 = 348.499;
			DF.PO4 = 200;
			DF.SiO2 = 575;

			_OP OP;
			OP.NH4 = (CB2.NH4 / FW.NH4 * DF.NH4) / 1000;
			OP.Na = (CB2.Na / FW.Na * DF.Na) / 1000;
			OP.K = (CB2.K / FW.K * DF.K) / 1000;
			OP.Mg = (CB2.Mg / FW.Mg * DF.Mg) / 1000;
			OP.Ca = (CB2.Ca / FW.Ca * DF.Ca) / 1000;
			OP.Sr = (CB2.Sr / FW.Sr * DF.Sr) / 1000;
			OP.Ba = (CB2.Ba / FW.Ba * DF.Ba) / 1000;
			OP.Fe = (CB2.Fe / FW.Fe * DF.Fe) / 1000;
			OP.F = (CB2.F / FW.F * DF.F) / 1000;
			OP.Cl = (CB2.Cl / FW.Cl * DF.Cl) / 1000;
			OP.SO4 = (CB2.SO4 / FW.SO4 * DF.SO4) / 1000;
			OP.NO3 = (CB2.NO3 / FW.NO3 * DF.NO3) / 1000;
			OP.Br = (CB2.Br / FW.Br * DF.Br) / 1000;
			OP.CO3 = (CB2.CO3 / FW.CO3 * DF.CO3) / 1000;
			OP.HCO3 = (CB2.HCO3 / FW.HCO3 * DF.HCO3) / 1000;
			OP.PO4 = (CB2.PO4 / FW.PO4 * DF.PO4) / 1000;
			OP.SiO2 = (CB2.SiO2 / FW.SiO2 * DF.SiO2) / 1000;

			if (ion == 2) {
				// Per-ion terms are summed and scaled by (273 + T)/298, which is 1 at T = 25.
				T_OP = (OP.NH4 + OP.Na + OP.K + OP.Mg + OP.Ca + OP.Sr + OP.Ba + OP.Fe + OP.F + OP.Cl + OP.SO4 + OP.NO3 + OP.Br + OP.CO3 + OP.HCO3 + OP.PO4 + OP.SiO2) / 298 * (273 + T);

			} else {
				// This branch ignores CB2 and FW, and scales linearly with T_feed and with 273 +
				// T.
				T_OP = 1.8 * (T_feed / 55850) * 0.0821 * ((273 + T) * 14.7);
			}
		}
	}
}
