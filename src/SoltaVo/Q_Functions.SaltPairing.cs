/*
 * Splits a water composition into a fixed, ordered series of salts and derives weighting factors
 * from that split. ComputeBeta first turns CB2 into per-ion amounts by dividing by FW. It then
 * walks 49 salt records in a set order. Each record takes the smaller of its cation and anion
 * amounts, adjusted for how many of each ion the formula holds, and hands the ions it leaves over
 * to the next record, so every step depends on the ones before it. The amount times a per-salt
 * constant f gives IonPass, an amount-weighted f for each ion, while summed ppm and beta give Beta
 * as a ppm-weighted mean of f, which the ion argument may override.
 */
namespace SoltaVo
{
	public static partial class Q_Functions
	{
		/// <summary>
		/// Beta and IonPass are only written, never read. Beta ends as a ppm-weighted mean of f or
		/// as 1.0, and each IonPass entry becomes that ion's amount-weighted f. FW is used twice:
		/// as the divisor that builds M, and as the cation and anion terms in every salt's sum. A
		/// zero FW entry makes the matching M entry infinite or NaN under double division.
		/// </summary>
		public static void ComputeBeta(ref double Beta, ref _IonPass IonPass, _Ioncomposition CB2, FeedWaterIons FW, double ion)
		{
			// M keeps the starting amounts for the whole method. Each IonPass ratio at the end
			// divides by these untouched values, not by what the salt chain leaves over.
			MembraneIonProfile M = default(MembraneIonProfile);
			// Dividing by FW and 1000 puts each ion on the mol scale. Later, ppm = mol * sum *
			// 1000 multiplies the same FW terms back. Example: CB2.Na 20 with FW.Na 10 gives M.Na
			// 0.002. If a 1:1 chloride record takes all of it and FW.Cl is 15, then sum is 25 and
			// ppm is 0.002 * 25 * 1000 = 50.
			M.NH4 = CB2.NH4 / FW.NH4 / 1000.0;
			M.Na = CB2.Na / FW.Na / 1000.0;
			M.K = CB2.K / FW.K / 1000.0;
			M.Mg = CB2.Mg / FW.Mg / 1000.0;
			M.Ca = CB2.Ca / FW.Ca / 1000.0;
			M.Sr = CB2.Sr / FW.Sr / 1000.0;
			M.Ba = CB2.Ba / FW.Ba / 1000.0;
			M.F = CB2.F / FW.F / 1000.0;
			M.Cl = CB2.Cl / FW.Cl / 1000.0;
			M.SO4 = CB2.SO4 / FW.SO4 / 1000.0;
			M.NO3 = CB2.NO3 / FW.NO3 / 1000.0;
			// Br is computed and passed along from record to record, but no salt in the chain
			// takes any Br, and no IonPass entry is set for it here.
			M.Br = CB2.Br / FW.Br / 1000.0;
			M.CO3 = CB2.CO3 / FW.CO3 / 1000.0;
			M.HCO3 = CB2.HCO3 / FW.HCO3 / 1000.0;
			M.B = CB2.B / FW.B / 1000.0;
			// Each record holds its salt's f, mol, the FW cation and anion terms, sum, ppm and
			// beta. It also holds fifteen ion amounts: what remains once this salt and all earlier
			// ones have taken their share. The next record starts from those leftovers, so moving
			// a salt earlier gives it first claim on any ion that runs short.
			_BaSO4 Ba_SO = default(_BaSO4);
			_SrSO4 Sr_SO = default(_SrSO4);
			_CaSO4 Ca_SO = default(_CaSO4);
			_MgSO4 Mg_SO = default(_MgSO4);
			_BaCO3 Ba_CO = default(_BaCO3);
			_CaCO3 Ca_CO = default(_CaCO3);
			_SrCO3 Sr_CO = default(_SrCO3);
			_MgCO3 Mg_CO = default(_MgCO3);
			_Na2SO4 Na_SO = default(_Na2SO4);
			_K2SO4 K_SO = default(_K2SO4);
			_NH42SO4 NH__SO = default(_NH42SO4);
			_BaBOH42 Ba_BOH = default(_BaBOH42);
			_SrBOH42 Sr_BOH = default(_SrBOH42);
			_CaBOH42 Ca_BOH = default(_CaBOH42);
			_MgBOH42 Mg_BOH = default(_MgBOH42);
			_BaCl2 Ba_Cl = default(_BaCl2);
			_SrCl2 Sr_Cl = default(_SrCl2);
			_CaCl2 Ca_Cl = default(_CaCl2);
			_MgCl2 Mg_Cl = default(_MgCl2);
			_BaF2 Ba_F = default(_BaF2);
			_CaF2 Ca_F = default(_CaF2);
			_SrF2 Sr_F = default(_SrF2);
			_MgF2 Mg_F = default(_MgF2);
			_BaHCO32 Ba_HC = default(_BaHCO32);
			_CaHCO32 Ca_HC = default(_CaHCO32);
			_SrHCO32 Sr_HC = default(_SrHCO32);
			_MgHCO32 Mg_HC = default(_MgHCO32);
			_BaNO32 Ba_NO = default(_BaNO32);
			_CaNO32 Ca_NO = default(_CaNO32);
			_SrNO32 Sr_NO = default(_SrNO32);
			_MgNO32 Mg_NO = default(_MgNO32);
			_Na2CO3 Na_CO = default(_Na2CO3);
			_K2CO3 K_CO = default(_K2CO3);
			_NaBOH4 Na_BO = default(_NaBOH4);
			_KBOH4 K_BO = default(_KBOH4);
			_NH4BOH4 NH__BO = default(_NH4BOH4);
			_NaCl Na_Cl = default(_NaCl);
			_NH42CO3 NH__CO = default(_NH42CO3);
			_NaHCO3 Na_HC = default(_NaHCO3);
			_NaF Na_F = default(_NaF);
			_KCl K_Cl = default(_KCl);
			_KHCO3 K_HC = default(_KHCO3);
			_KF K_F = default(_KF);
			_NH4Cl NH__Cl = default(_NH4Cl);
			_NH4HCO3 NH__HC = default(_NH4HCO3);
			_NH4F NH__F = default(_NH4F);
			_NaNO3 Na_NO = default(_NaNO3);
			_KNO3 K_NO = default(_KNO3);
			_NH4NO3 NH__NO = default(_NH4NO3);
			// num is the total of the four divalent cations, and num2 to num5 are each cation's
			// percent share of it. Example: Mg 1, Ca 3, Sr 0, Ba 0 give num 4, num2 25 and num3
			// 75. When num is zero the shares are NaN, but they are read only in the sulfate else
			// branches, and num 0 reaches those only if M.SO4 is negative.
			double num = M.Mg + M.Ca + M.Sr + M.Ba;
			double num2 = M.Mg / num * 100.0;
			double num3 = M.Ca / num * 100.0;
			double num4 = M.Sr / num * 100.0;
			double num5 = M.Ba / num * 100.0;
			// f is a fixed per-salt constant that nothing in the method changes. It feeds both
			// beta, for the ppm-weighted Beta, and the mol * f terms that make up IonPass.
			Ba_SO.f = 0.090706001436654;
			// Divalent sulfates split SO4 differently from every later salt. If the four divalent
			// cations together are no more than SO4, each cation is used in full. Otherwise SO4 is
			// shared out by each cation's percent share. Example: num 4 and SO4 2 give Ca 0.75 * 2
			// = 1.5 and Mg 0.25 * 2 = 0.5, leaving no SO4. The shares come from M, not from the
			// leftovers, so the four sulfate steps do not depend on each other's deductions.
			if (num <= M.SO4)
			{
				Ba_SO.mol = M.Ba;
			}
			else
			{
				Ba_SO.mol = num5 / 100.0 * M.SO4;
			}
			// cation and anion copy the FW terms for this salt's two ions. They are used only to
			// build sum, which converts mol back to ppm.
			Ba_SO.cation = FW.Ba;
			Ba_SO.anion = FW.SO4;
			// A 1:1 salt adds one cation term and one anion term. Later salts with two monovalent
			// cations double the cation term, and divalent salts with two monovalent anions double
			// the anion term, matching the amounts each one subtracts.
			Ba_SO.sum = Ba_SO.cation + Ba_SO.anion;
			// ppm reverses the scaling used to build M: mol times the formula sum times 1000.
			Ba_SO.ppm = Ba_SO.mol * Ba_SO.sum * 1000.0;
			// beta is ppm weighted by f. Beta at the end is the total of these divided by the
			// total ppm.
			Ba_SO.beta = Ba_SO.ppm * Ba_SO.f;
			// Only Ba_SO starts from M. Each later record copies its predecessor's leftover
			// fields, which chains the steps in order.
			Ba_SO.NH4 = M.NH4;
			Ba_SO.Na = M.Na;
			Ba_SO.K = M.K;
			Ba_SO.Mg = M.Mg;
			Ba_SO.Ca = M.Ca;
			Ba_SO.Sr = M.Sr;
			// Ba and SO4 each drop by mol because the salt is 1:1. With non-negative inputs,
			// neither leftover can go below zero. In the full branch mol equals M.Ba, and in the
			// share branch mol = share * SO4, which is less than share * num, which equals M.Ba.
			Ba_SO.Ba = M.Ba - Ba_SO.mol;
			Ba_SO.F = M.F;
			Ba_SO.Cl = M.Cl;
			// All four divalent sulfates subtract from the same running SO4 total. In the share
			// branch the four amounts add up to M.SO4, so nothing is left for the monovalent
			// sulfates.
			Ba_SO.SO4 = M.SO4 - Ba_SO.mol;
			Ba_SO.NO3 = M.NO3;
			Ba_SO.Br = M.Br;
			Ba_SO.CO3 = M.CO3;
			Ba_SO.HCO3 = M.HCO3;
			Ba_SO.B = M.B;
			// Strontium sulfate follows the same pattern, starting from Ba_SO's leftovers and
			// using num4 as its share.
			Sr_SO.f = 0.0911087490709706;
			if (num <= M.SO4)
			{
				Sr_SO.mol = M.Sr;
			}
			else
			{
				Sr_SO.mol = num4 / 100.0 * M.SO4;
			}
			Sr_SO.cation = FW.Sr;
			Sr_SO.anion = FW.SO4;
			Sr_SO.sum = Sr_SO.cation + Sr_SO.anion;
			Sr_SO.ppm = Sr_SO.mol * Sr_SO.sum * 1000.0;
			Sr_SO.beta = Sr_SO.ppm * Sr_SO.f;
			// These copies pass on Ba_SO's leftovers. Only Sr and SO4 below are reduced by this
			// salt.
			Sr_SO.NH4 = Ba_SO.NH4;
			Sr_SO.Na = Ba_SO.Na;
			Sr_SO.K = Ba_SO.K;
			Sr_SO.Mg = Ba_SO.Mg;
			Sr_SO.Ca = Ba_SO.Ca;
			Sr_SO.Sr = Ba_SO.Sr - Sr_SO.mol;
			Sr_SO.Ba = Ba_SO.Ba;
			Sr_SO.F = Ba_SO.F;
			Sr_SO.Cl = Ba_SO.Cl;
			Sr_SO.SO4 = Ba_SO.SO4 - Sr_SO.mol;
			Sr_SO.NO3 = Ba_SO.NO3;
			Sr_SO.Br = Ba_SO.Br;
			Sr_SO.CO3 = Ba_SO.CO3;
			Sr_SO.HCO3 = Ba_SO.HCO3;
			Sr_SO.B = Ba_SO.B;
			// Calcium sulfate follows the same pattern, using num3.
			Ca_SO.f = 0.0912423455707402;
			if (num <= M.SO4)
			{
				Ca_SO.mol = M.Ca;
			}
			else
			{
				Ca_SO.mol = num3 / 100.0 * M.SO4;
			}
			Ca_SO.cation = FW.Ca;
			Ca_SO.anion = FW.SO4;
			Ca_SO.sum = Ca_SO.cation + Ca_SO.anion;
			Ca_SO.ppm = Ca_SO.mol * Ca_SO.sum * 1000.0;
			Ca_SO.beta = Ca_SO.ppm * Ca_SO.f;
			Ca_SO.NH4 = Sr_SO.NH4;
			Ca_SO.Na = Sr_SO.Na;
			Ca_SO.K = Sr_SO.K;
			Ca_SO.Mg = Sr_SO.Mg;
			Ca_SO.Ca = Sr_SO.Ca - Ca_SO.mol;
			Ca_SO.Sr = Sr_SO.Sr;
			Ca_SO.Ba = Sr_SO.Ba;
			Ca_SO.F = Sr_SO.F;
			Ca_SO.Cl = Sr_SO.Cl;
			Ca_SO.SO4 = Sr_SO.SO4 - Ca_SO.mol;
			Ca_SO.NO3 = Sr_SO.NO3;
			Ca_SO.Br = Sr_SO.Br;
			Ca_SO.CO3 = Sr_SO.CO3;
			Ca_SO.HCO3 = Sr_SO.HCO3;
			Ca_SO.B = Sr_SO.B;
			// Magnesium sulfate is the last divalent sulfate. After it, SO4 is M.SO4 - num in the
			// full branch or zero in the share branch. Example: num 1 with SO4 3 leaves 2 for the
			// monovalent sulfates.
			Mg_SO.f = 0.0917190926099345;
			if (num <= M.SO4)
			{
				Mg_SO.mol = M.Mg;
			}
			else
			{
				Mg_SO.mol = num2 / 100.0 * M.SO4;
			}
			Mg_SO.cation = FW.Mg;
			Mg_SO.anion = FW.SO4;
			Mg_SO.sum = Mg_SO.cation + Mg_SO.anion;
			Mg_SO.ppm = Mg_SO.mol * Mg_SO.sum * 1000.0;
			Mg_SO.beta = Mg_SO.ppm * Mg_SO.f;
			Mg_SO.NH4 = Ca_SO.NH4;
			Mg_SO.Na = Ca_SO.Na;
			Mg_SO.K = Ca_SO.K;
			Mg_SO.Mg = Ca_SO.Mg - Mg_SO.mol;
			Mg_SO.Ca = Ca_SO.Ca;
			Mg_SO.Sr = Ca_SO.Sr;
			Mg_SO.Ba = Ca_SO.Ba;
			Mg_SO.F = Ca_SO.F;
			Mg_SO.Cl = Ca_SO.Cl;
			Mg_SO.SO4 = Ca_SO.SO4 - Mg_SO.mol;
			Mg_SO.NO3 = Ca_SO.NO3;
			Mg_SO.Br = Ca_SO.Br;
			Mg_SO.CO3 = Ca_SO.CO3;
			Mg_SO.HCO3 = Ca_SO.HCO3;
			Mg_SO.B = Ca_SO.B;
			// Divalent carbonates pair 1:1 with CO3, taken in the order Ba, Ca, Sr, Mg. Each takes
			// the smaller of its cation and the CO3 left after the earlier carbonates.
			Ba_CO.f = 0.101940495949118;
			// The comparison picks the smaller amount. Example: Ba 0.3 and CO3 0.5 give mol 0.3,
			// leaving Ba 0 and CO3 0.2 for Ca_CO. On a tie, the else branch takes CO3, which is
			// the same value.
			if (Mg_SO.Ba < Mg_SO.CO3)
			{
				Ba_CO.mol = Mg_SO.Ba;
			}
			else
			{
				Ba_CO.mol = Mg_SO.CO3;
			}
			Ba_CO.cation = FW.Ba;
			Ba_CO.anion = FW.CO3;
			Ba_CO.sum = Ba_CO.cation + Ba_CO.anion;
			Ba_CO.ppm = Ba_CO.mol * Ba_CO.sum * 1000.0;
			Ba_CO.beta = Ba_CO.ppm * Ba_CO.f;
			Ba_CO.NH4 = Mg_SO.NH4;
			Ba_CO.Na = Mg_SO.Na;
			Ba_CO.K = Mg_SO.K;
			Ba_CO.Mg = Mg_SO.Mg;
			Ba_CO.Ca = Mg_SO.Ca;
			Ba_CO.Sr = Mg_SO.Sr;
			Ba_CO.Ba = Mg_SO.Ba - Ba_CO.mol;
			Ba_CO.F = Mg_SO.F;
			Ba_CO.Cl = Mg_SO.Cl;
			// Carbonate steps leave SO4 untouched, so the SO4 still unpaired after the divalent
			// sulfates reaches Na_SO.
			Ba_CO.SO4 = Mg_SO.SO4;
			Ba_CO.NO3 = Mg_SO.NO3;
			Ba_CO.Br = Mg_SO.Br;
			Ba_CO.CO3 = Mg_SO.CO3 - Ba_CO.mol;
			Ba_CO.HCO3 = Mg_SO.HCO3;
			Ba_CO.B = Mg_SO.B;
			// Calcium carbonate can take only the CO3 left after barium. When barium has used all
			// of it, Ca_CO.mol is zero.
			Ca_CO.f = 0.102451475878688;
			if (Ba_CO.Ca < Ba_CO.CO3)
			{
				Ca_CO.mol = Ba_CO.Ca;
			}
			else
			{
				Ca_CO.mol = Ba_CO.CO3;
			}
			Ca_CO.cation = FW.Ca;
			Ca_CO.anion = FW.CO3;
			Ca_CO.sum = Ca_CO.cation + Ca_CO.anion;
			Ca_CO.ppm = Ca_CO.mol * Ca_CO.sum * 1000.0;
			Ca_CO.beta = Ca_CO.ppm * Ca_CO.f;
			Ca_CO.NH4 = Ba_CO.NH4;
			Ca_CO.Na = Ba_CO.Na;
			Ca_CO.K = Ba_CO.K;
			Ca_CO.Mg = Ba_CO.Mg;
			Ca_CO.Ca = Ba_CO.Ca - Ca_CO.mol;
			Ca_CO.Sr = Ba_CO.Sr;
			Ca_CO.Ba = Ba_CO.Ba;
			Ca_CO.F = Ba_CO.F;
			Ca_CO.Cl = Ba_CO.Cl;
			Ca_CO.SO4 = Ba_CO.SO4;
			Ca_CO.NO3 = Ba_CO.NO3;
			Ca_CO.Br = Ba_CO.Br;
			Ca_CO.CO3 = Ba_CO.CO3 - Ca_CO.mol;
			Ca_CO.HCO3 = Ba_CO.HCO3;
			Ca_CO.B = Ba_CO.B;
			Sr_CO.f = 0.102706965843473;
			if (Ca_CO.Sr < Ca_CO.CO3)
			{
				Sr_CO.mol = Ca_CO.Sr;
			}
			else
			{
				Sr_CO.mol = Ca_CO.CO3;
			}
			Sr_CO.cation = FW.Sr;
			Sr_CO.anion = FW.CO3;
			Sr_CO.sum = Sr_CO.cation + Sr_CO.anion;
			Sr_CO.ppm = Sr_CO.mol * Sr_CO.sum * 1000.0;
			Sr_CO.beta = Sr_CO.ppm * Sr_CO.f;
			Sr_CO.NH4 = Ca_CO.NH4;
			Sr_CO.Na = Ca_CO.Na;
			Sr_CO.K = Ca_CO.K;
			Sr_CO.Mg = Ca_CO.Mg;
			Sr_CO.Ca = Ca_CO.Ca;
			Sr_CO.Sr = Ca_CO.Sr - Sr_CO.mol;
			Sr_CO.Ba = Ca_CO.Ba;
			Sr_CO.F = Ca_CO.F;
			Sr_CO.Cl = Ca_CO.Cl;
			Sr_CO.SO4 = Ca_CO.SO4;
			Sr_CO.NO3 = Ca_CO.NO3;
			Sr_CO.Br = Ca_CO.Br;
			Sr_CO.CO3 = Ca_CO.CO3 - Sr_CO.mol;
			Sr_CO.HCO3 = Ca_CO.HCO3;
			Sr_CO.B = Ca_CO.B;
			// Magnesium is the last divalent carbonate. Any CO3 it leaves goes to Na2CO3, K2CO3
			// and the ammonium carbonate much further down.
			Mg_CO.f = 0.103984415667396;
			if (Sr_CO.Mg < Sr_CO.CO3)
			{
				Mg_CO.mol = Sr_CO.Mg;
			}
			else
			{
				Mg_CO.mol = Sr_CO.CO3;
			}
			Mg_CO.cation = FW.Mg;
			Mg_CO.anion = FW.CO3;
			Mg_CO.sum = Mg_CO.cation + Mg_CO.anion;
			Mg_CO.ppm = Mg_CO.mol * Mg_CO.sum * 1000.0;
			Mg_CO.beta = Mg_CO.ppm * Mg_CO.f;
			Mg_CO.NH4 = Sr_CO.NH4;
			Mg_CO.Na = Sr_CO.Na;
			Mg_CO.K = Sr_CO.K;
			Mg_CO.Mg = Sr_CO.Mg - Mg_CO.mol;
			Mg_CO.Ca = Sr_CO.Ca;
			Mg_CO.Sr = Sr_CO.Sr;
			Mg_CO.Ba = Sr_CO.Ba;
			Mg_CO.F = Sr_CO.F;
			Mg_CO.Cl = Sr_CO.Cl;
			Mg_CO.SO4 = Sr_CO.SO4;
			Mg_CO.NO3 = Sr_CO.NO3;
			Mg_CO.Br = Sr_CO.Br;
			Mg_CO.CO3 = Sr_CO.CO3 - Mg_CO.mol;
			Mg_CO.HCO3 = Sr_CO.HCO3;
			Mg_CO.B = Sr_CO.B;
			// Sodium sulfate holds two Na per SO4, so Na is halved before it is compared with SO4.
			Na_SO.f = 0.169414807630133;
			// Example: Na 1.0 and SO4 0.3 compare 0.5 with 0.3 and pick the SO4 branch. mol is
			// 0.3, Na drops by 0.6 to 0.4, and SO4 falls to zero.
			if (Mg_CO.Na / 2.0 < Mg_CO.SO4)
			{
				Na_SO.mol = Mg_CO.Na / 2.0;
			}
			else
			{
				Na_SO.mol = Mg_CO.SO4;
			}
			Na_SO.cation = FW.Na;
			Na_SO.anion = FW.SO4;
			// The cation term is doubled because the formula carries two Na, which matches the Na
			// subtraction of twice mol.
			Na_SO.sum = 2.0 * Na_SO.cation + Na_SO.anion;
			Na_SO.ppm = Na_SO.mol * Na_SO.sum * 1000.0;
			Na_SO.beta = Na_SO.ppm * Na_SO.f;
			Na_SO.NH4 = Mg_CO.NH4;
			// Na is reduced by twice mol, keeping it at or above zero because mol never exceeds
			// half the Na on hand.
			Na_SO.Na = Mg_CO.Na - Na_SO.mol * 2.0;
			Na_SO.K = Mg_CO.K;
			Na_SO.Mg = Mg_CO.Mg;
			Na_SO.Ca = Mg_CO.Ca;
			Na_SO.Sr = Mg_CO.Sr;
			Na_SO.Ba = Mg_CO.Ba;
			Na_SO.F = Mg_CO.F;
			Na_SO.Cl = Mg_CO.Cl;
			Na_SO.SO4 = Mg_CO.SO4 - Na_SO.mol;
			Na_SO.NO3 = Mg_CO.NO3;
			Na_SO.Br = Mg_CO.Br;
			Na_SO.CO3 = Mg_CO.CO3;
			Na_SO.HCO3 = Mg_CO.HCO3;
			Na_SO.B = Mg_CO.B;
			// Potassium sulfate works like the sodium step and takes SO4 from what sodium leaves.
			K_SO.f = 0.171271441152641;
			if (Na_SO.K / 2.0 < Na_SO.SO4)
			{
				K_SO.mol = Na_SO.K / 2.0;
			}
			else
			{
				K_SO.mol = Na_SO.SO4;
			}
			K_SO.cation = FW.K;
			K_SO.anion = FW.SO4;
			K_SO.sum = 2.0 * K_SO.cation + K_SO.anion;
			K_SO.ppm = K_SO.mol * K_SO.sum * 1000.0;
			K_SO.beta = K_SO.ppm * K_SO.f;
			K_SO.NH4 = Na_SO.NH4;
			K_SO.Na = Na_SO.Na;
			K_SO.K = Na_SO.K - K_SO.mol * 2.0;
			K_SO.Mg = Na_SO.Mg;
			K_SO.Ca = Na_SO.Ca;
			K_SO.Sr = Na_SO.Sr;
			K_SO.Ba = Na_SO.Ba;
			K_SO.F = Na_SO.F;
			K_SO.Cl = Na_SO.Cl;
			K_SO.SO4 = Na_SO.SO4 - K_SO.mol;
			K_SO.NO3 = Na_SO.NO3;
			K_SO.Br = Na_SO.Br;
			K_SO.CO3 = Na_SO.CO3;
			K_SO.HCO3 = Na_SO.HCO3;
			K_SO.B = Na_SO.B;
			// Ammonium sulfate is the last sulfate. Any SO4 still left after it stays unpaired and
			// adds nothing to the IonPass.SO4 numerator, though it still counts in M.SO4.
			NH__SO.f = 0.175123866716263;
			if (K_SO.NH4 / 2.0 < K_SO.SO4)
			{
				NH__SO.mol = K_SO.NH4 / 2.0;
			}
			else
			{
				NH__SO.mol = K_SO.SO4;
			}
			NH__SO.cation = FW.NH4;
			NH__SO.anion = FW.SO4;
			NH__SO.sum = 2.0 * NH__SO.cation + NH__SO.anion;
			NH__SO.ppm = NH__SO.mol * NH__SO.sum * 1000.0;
			NH__SO.beta = NH__SO.ppm * NH__SO.f;
			NH__SO.NH4 = K_SO.NH4 - NH__SO.mol * 2.0;
			NH__SO.Na = K_SO.Na;
			NH__SO.K = K_SO.K;
			NH__SO.Mg = K_SO.Mg;
			NH__SO.Ca = K_SO.Ca;
			NH__SO.Sr = K_SO.Sr;
			NH__SO.Ba = K_SO.Ba;
			NH__SO.F = K_SO.F;
			NH__SO.Cl = K_SO.Cl;
			NH__SO.SO4 = K_SO.SO4 - NH__SO.mol;
			NH__SO.NO3 = K_SO.NO3;
			NH__SO.Br = K_SO.Br;
			NH__SO.CO3 = K_SO.CO3;
			NH__SO.HCO3 = K_SO.HCO3;
			NH__SO.B = K_SO.B;
			// Divalent borates hold two B per cation, so B is halved in the comparison. All four
			// share f 0.25.
			Ba_BOH.f = 0.25;
			// Example: Ba 0.2 and B 0.3 compare 0.2 with 0.15, so mol is 0.15. That leaves Ba 0.05
			// and B 0.
			if (NH__SO.Ba < NH__SO.B / 2.0)
			{
				Ba_BOH.mol = NH__SO.Ba;
			}
			else
			{
				Ba_BOH.mol = NH__SO.B / 2.0;
			}
			Ba_BOH.cation = FW.Ba;
			Ba_BOH.anion = FW.B;
			// The anion term is doubled because the formula carries two B.
			Ba_BOH.sum = Ba_BOH.cation + 2.0 * Ba_BOH.anion;
			Ba_BOH.ppm = Ba_BOH.mol * Ba_BOH.sum * 1000.0;
			Ba_BOH.beta = Ba_BOH.ppm * Ba_BOH.f;
			Ba_BOH.NH4 = NH__SO.NH4;
			Ba_BOH.Na = NH__SO.Na;
			Ba_BOH.K = NH__SO.K;
			Ba_BOH.Mg = NH__SO.Mg;
			Ba_BOH.Ca = NH__SO.Ca;
			Ba_BOH.Sr = NH__SO.Sr;
			Ba_BOH.Ba = NH__SO.Ba - Ba_BOH.mol;
			Ba_BOH.F = NH__SO.F;
			Ba_BOH.Cl = NH__SO.Cl;
			Ba_BOH.SO4 = NH__SO.SO4;
			Ba_BOH.NO3 = NH__SO.NO3;
			Ba_BOH.Br = NH__SO.Br;
			Ba_BOH.CO3 = NH__SO.CO3;
			Ba_BOH.HCO3 = NH__SO.HCO3;
			// B is reduced by twice mol, and Ba only by mol.
			Ba_BOH.B = NH__SO.B - Ba_BOH.mol * 2.0;
			// Strontium borate repeats the barium step, using the B left after barium.
			Sr_BOH.f = 0.25;
			if (Ba_BOH.Sr < Ba_BOH.B / 2.0)
			{
				Sr_BOH.mol = Ba_BOH.Sr;
			}
			else
			{
				Sr_BOH.mol = Ba_BOH.B / 2.0;
			}
			Sr_BOH.cation = FW.Sr;
			Sr_BOH.anion = FW.B;
			Sr_BOH.sum = Sr_BOH.cation + 2.0 * Sr_BOH.anion;
			Sr_BOH.ppm = Sr_BOH.mol * Sr_BOH.sum * 1000.0;
			Sr_BOH.beta = Sr_BOH.ppm * Sr_BOH.f;
			Sr_BOH.NH4 = Ba_BOH.NH4;
			Sr_BOH.Na = Ba_BOH.Na;
			Sr_BOH.K = Ba_BOH.K;
			Sr_BOH.Mg = Ba_BOH.Mg;
			Sr_BOH.Ca = Ba_BOH.Ca;
			// Sr is read from NH__SO instead of Ba_BOH. The barium borate step does not change Sr,
			// so the two values are equal.
			Sr_BOH.Sr = NH__SO.Sr - Sr_BOH.mol;
			Sr_BOH.Ba = Ba_BOH.Ba;
			Sr_BOH.F = Ba_BOH.F;
			Sr_BOH.Cl = Ba_BOH.Cl;
			Sr_BOH.SO4 = Ba_BOH.SO4;
			Sr_BOH.NO3 = Ba_BOH.NO3;
			Sr_BOH.Br = Ba_BOH.Br;
			Sr_BOH.CO3 = Ba_BOH.CO3;
			Sr_BOH.HCO3 = Ba_BOH.HCO3;
			Sr_BOH.B = Ba_BOH.B - Sr_BOH.mol * 2.0;
			Ca_BOH.f = 0.25;
			if (Sr_BOH.Ca < Sr_BOH.B / 2.0)
			{
				Ca_BOH.mol = Sr_BOH.Ca;
			}
			else
			{
				Ca_BOH.mol = Sr_BOH.B / 2.0;
			}
			Ca_BOH.cation = FW.Ca;
			Ca_BOH.anion = FW.B;
			Ca_BOH.sum = Ca_BOH.cation + 2.0 * Ca_BOH.anion;
			Ca_BOH.ppm = Ca_BOH.mol * Ca_BOH.sum * 1000.0;
			Ca_BOH.beta = Ca_BOH.ppm * Ca_BOH.f;
			Ca_BOH.NH4 = Sr_BOH.NH4;
			Ca_BOH.Na = Sr_BOH.Na;
			Ca_BOH.K = Sr_BOH.K;
			Ca_BOH.Mg = Sr_BOH.Mg;
			Ca_BOH.Ca = Sr_BOH.Ca - Ca_BOH.mol;
			Ca_BOH.Sr = Sr_BOH.Sr;
			Ca_BOH.Ba = Sr_BOH.Ba;
			Ca_BOH.F = Sr_BOH.F;
			Ca_BOH.Cl = Sr_BOH.Cl;
			Ca_BOH.SO4 = Sr_BOH.SO4;
			Ca_BOH.NO3 = Sr_BOH.NO3;
			Ca_BOH.Br = Sr_BOH.Br;
			Ca_BOH.CO3 = Sr_BOH.CO3;
			Ca_BOH.HCO3 = Sr_BOH.HCO3;
			Ca_BOH.B = Sr_BOH.B - Ca_BOH.mol * 2.0;
			Mg_BOH.f = 0.25;
			if (Ca_BOH.Mg < Ca_BOH.B / 2.0)
			{
				Mg_BOH.mol = Ca_BOH.Mg;
			}
			else
			{
				Mg_BOH.mol = Ca_BOH.B / 2.0;
			}
			Mg_BOH.cation = FW.Mg;
			Mg_BOH.anion = FW.B;
			Mg_BOH.sum = Mg_BOH.cation + 2.0 * Mg_BOH.anion;
			Mg_BOH.ppm = Mg_BOH.mol * Mg_BOH.sum * 1000.0;
			Mg_BOH.beta = Mg_BOH.ppm * Mg_BOH.f;
			Mg_BOH.NH4 = Ca_BOH.NH4;
			Mg_BOH.Na = Ca_BOH.Na;
			Mg_BOH.K = Ca_BOH.K;
			Mg_BOH.Mg = Ca_BOH.Mg - Mg_BOH.mol;
			Mg_BOH.Ca = Ca_BOH.Ca;
			Mg_BOH.Sr = Ca_BOH.Sr;
			Mg_BOH.Ba = Ca_BOH.Ba;
			Mg_BOH.F = Ca_BOH.F;
			Mg_BOH.Cl = Ca_BOH.Cl;
			Mg_BOH.SO4 = Ca_BOH.SO4;
			Mg_BOH.NO3 = Ca_BOH.NO3;
			Mg_BOH.Br = Ca_BOH.Br;
			Mg_BOH.CO3 = Ca_BOH.CO3;
			Mg_BOH.HCO3 = Ca_BOH.HCO3;
			Mg_BOH.B = Ca_BOH.B - Mg_BOH.mol * 2.0;
			// Divalent chlorides hold two Cl per cation, so they compare the cation with half the
			// remaining Cl.
			Ba_Cl.f = 0.330351690196501;
			// The Cl limit is read from NH__SO. No step between it and here changes Cl, so it
			// equals Mg_BOH.Cl.
			if (Mg_BOH.Ba < NH__SO.Cl / 2.0)
			{
				Ba_Cl.mol = Mg_BOH.Ba;
			}
			else
			{
				Ba_Cl.mol = NH__SO.Cl / 2.0;
			}
			Ba_Cl.cation = FW.Ba;
			Ba_Cl.anion = FW.Cl;
			// Two Cl per formula double the anion term, and below, Cl drops by twice mol.
			Ba_Cl.sum = Ba_Cl.cation + 2.0 * Ba_Cl.anion;
			Ba_Cl.ppm = Ba_Cl.mol * Ba_Cl.sum * 1000.0;
			Ba_Cl.beta = Ba_Cl.ppm * Ba_Cl.f;
			Ba_Cl.NH4 = Mg_BOH.NH4;
			Ba_Cl.Na = Mg_BOH.Na;
			Ba_Cl.K = Mg_BOH.K;
			Ba_Cl.Mg = Mg_BOH.Mg;
			Ba_Cl.Ca = Mg_BOH.Ca;
			Ba_Cl.Sr = Mg_BOH.Sr;
			Ba_Cl.Ba = Mg_BOH.Ba - Ba_Cl.mol;
			Ba_Cl.F = Mg_BOH.F;
			Ba_Cl.Cl = Mg_BOH.Cl - Ba_Cl.mol * 2.0;
			Ba_Cl.SO4 = Mg_BOH.SO4;
			Ba_Cl.NO3 = Mg_BOH.NO3;
			Ba_Cl.Br = Mg_BOH.Br;
			Ba_Cl.CO3 = Mg_BOH.CO3;
			Ba_Cl.HCO3 = Mg_BOH.HCO3;
			Ba_Cl.B = Mg_BOH.B;
			// Strontium, calcium and magnesium chlorides repeat the barium pattern, each on the Cl
			// left by the one before.
			Sr_Cl.f = 0.331520476135338;
			if (Ba_Cl.Sr < Ba_Cl.Cl / 2.0)
			{
				Sr_Cl.mol = Ba_Cl.Sr;
			}
			else
			{
				Sr_Cl.mol = Ba_Cl.Cl / 2.0;
			}
			Sr_Cl.cation = FW.Sr;
			Sr_Cl.anion = FW.Cl;
			Sr_Cl.sum = Sr_Cl.cation + 2.0 * Sr_Cl.anion;
			Sr_Cl.ppm = Sr_Cl.mol * Sr_Cl.sum * 1000.0;
			Sr_Cl.beta = Sr_Cl.ppm * Sr_Cl.f;
			Sr_Cl.NH4 = Ba_Cl.NH4;
			Sr_Cl.Na = Ba_Cl.Na;
			Sr_Cl.K = Ba_Cl.K;
			Sr_Cl.Mg = Ba_Cl.Mg;
			Sr_Cl.Ca = Ba_Cl.Ca;
			Sr_Cl.Sr = Ba_Cl.Sr - Sr_Cl.mol;
			Sr_Cl.Ba = Ba_Cl.Ba;
			Sr_Cl.F = Ba_Cl.F;
			Sr_Cl.Cl = Ba_Cl.Cl - Sr_Cl.mol * 2.0;
			Sr_Cl.SO4 = Ba_Cl.SO4;
			Sr_Cl.NO3 = Ba_Cl.NO3;
			Sr_Cl.Br = Ba_Cl.Br;
			Sr_Cl.CO3 = Ba_Cl.CO3;
			Sr_Cl.HCO3 = Ba_Cl.HCO3;
			Sr_Cl.B = Ba_Cl.B;
			Ca_Cl.f = 0.331588036342446;
			if (Sr_Cl.Ca < Sr_Cl.Cl / 2.0)
			{
				Ca_Cl.mol = Sr_Cl.Ca;
			}
			else
			{
				Ca_Cl.mol = Sr_Cl.Cl / 2.0;
			}
			Ca_Cl.cation = FW.Ca;
			Ca_Cl.anion = FW.Cl;
			Ca_Cl.sum = Ca_Cl.cation + 2.0 * Ca_Cl.anion;
			Ca_Cl.ppm = Ca_Cl.mol * Ca_Cl.sum * 1000.0;
			Ca_Cl.beta = Ca_Cl.ppm * Ca_Cl.f;
			Ca_Cl.NH4 = Sr_Cl.NH4;
			Ca_Cl.Na = Sr_Cl.Na;
			Ca_Cl.K = Sr_Cl.K;
			Ca_Cl.Mg = Sr_Cl.Mg;
			Ca_Cl.Ca = Sr_Cl.Ca - Ca_Cl.mol;
			Ca_Cl.Sr = Sr_Cl.Sr;
			Ca_Cl.Ba = Sr_Cl.Ba;
			Ca_Cl.F = Sr_Cl.F;
			Ca_Cl.Cl = Sr_Cl.Cl - Ca_Cl.mol * 2.0;
			Ca_Cl.SO4 = Sr_Cl.SO4;
			Ca_Cl.NO3 = Sr_Cl.NO3;
			Ca_Cl.Br = Sr_Cl.Br;
			Ca_Cl.CO3 = Sr_Cl.CO3;
			Ca_Cl.HCO3 = Sr_Cl.HCO3;
			Ca_Cl.B = Sr_Cl.B;
			Mg_Cl.f = 0.333857497100161;
			if (Ca_Cl.Mg < Ca_Cl.Cl / 2.0)
			{
				Mg_Cl.mol = Ca_Cl.Mg;
			}
			else
			{
				Mg_Cl.mol = Ca_Cl.Cl / 2.0;
			}
			Mg_Cl.cation = FW.Mg;
			Mg_Cl.anion = FW.Cl;
			Mg_Cl.sum = Mg_Cl.cation + 2.0 * Mg_Cl.anion;
			Mg_Cl.ppm = Mg_Cl.mol * Mg_Cl.sum * 1000.0;
			Mg_Cl.beta = Mg_Cl.ppm * Mg_Cl.f;
			Mg_Cl.NH4 = Ca_Cl.NH4;
			Mg_Cl.Na = Ca_Cl.Na;
			Mg_Cl.K = Ca_Cl.K;
			Mg_Cl.Mg = Ca_Cl.Mg - Mg_Cl.mol;
			Mg_Cl.Ca = Ca_Cl.Ca;
			Mg_Cl.Sr = Ca_Cl.Sr;
			Mg_Cl.Ba = Ca_Cl.Ba;
			Mg_Cl.F = Ca_Cl.F;
			Mg_Cl.Cl = Ca_Cl.Cl - Mg_Cl.mol * 2.0;
			Mg_Cl.SO4 = Ca_Cl.SO4;
			Mg_Cl.NO3 = Ca_Cl.NO3;
			Mg_Cl.Br = Ca_Cl.Br;
			Mg_Cl.CO3 = Ca_Cl.CO3;
			Mg_Cl.HCO3 = Ca_Cl.HCO3;
			Mg_Cl.B = Ca_Cl.B;
			// Divalent fluorides hold two F per cation and are taken in the order Ba, Ca, Sr, Mg.
			// Each gets at most half the F left by the earlier ones.
			Ba_F.f = 0.34604664271239;
			if (Mg_Cl.Ba < Mg_Cl.F / 2.0)
			{
				Ba_F.mol = Mg_Cl.Ba;
			}
			else
			{
				Ba_F.mol = Mg_Cl.F / 2.0;
			}
			Ba_F.cation = FW.Ba;
			Ba_F.anion = FW.F;
			Ba_F.sum = Ba_F.cation + 2.0 * Ba_F.anion;
			Ba_F.ppm = Ba_F.mol * Ba_F.sum * 1000.0;
			Ba_F.beta = Ba_F.ppm * Ba_F.f;
			Ba_F.NH4 = Mg_Cl.NH4;
			Ba_F.Na = Mg_Cl.Na;
			Ba_F.K = Mg_Cl.K;
			Ba_F.Mg = Mg_Cl.Mg;
			Ba_F.Ca = Mg_Cl.Ca;
			Ba_F.Sr = Mg_Cl.Sr;
			Ba_F.Ba = Mg_Cl.Ba - Ba_F.mol;
			Ba_F.F = Mg_Cl.F - Ba_F.mol * 2.0;
			Ba_F.Cl = Mg_Cl.Cl;
			Ba_F.SO4 = Mg_Cl.SO4;
			Ba_F.NO3 = Mg_Cl.NO3;
			Ba_F.Br = Mg_Cl.Br;
			Ba_F.CO3 = Mg_Cl.CO3;
			Ba_F.HCO3 = Mg_Cl.HCO3;
			Ba_F.B = Mg_Cl.B;
			Ca_F.f = 0.347165997781353;
			if (Ba_F.Ca < Ba_F.F / 2.0)
			{
				Ca_F.mol = Ba_F.Ca;
			}
			else
			{
				Ca_F.mol = Ba_F.F / 2.0;
			}
			Ca_F.cation = FW.Ca;
			Ca_F.anion = FW.F;
			Ca_F.sum = Ca_F.cation + 2.0 * Ca_F.anion;
			Ca_F.ppm = Ca_F.mol * Ca_F.sum * 1000.0;
			Ca_F.beta = Ca_F.ppm * Ca_F.f;
			Ca_F.NH4 = Ba_F.NH4;
			Ca_F.Na = Ba_F.Na;
			Ca_F.K = Ba_F.K;
			Ca_F.Mg = Ba_F.Mg;
			Ca_F.Ca = Ba_F.Ca - Ca_F.mol;
			Ca_F.Sr = Ba_F.Sr;
			Ca_F.Ba = Ba_F.Ba;
			Ca_F.F = Ba_F.F - Ca_F.mol * 2.0;
			Ca_F.Cl = Ba_F.Cl;
			Ca_F.SO4 = Ba_F.SO4;
			Ca_F.NO3 = Ba_F.NO3;
			Ca_F.Br = Ba_F.Br;
			Ca_F.CO3 = Ba_F.CO3;
			Ca_F.HCO3 = Ba_F.HCO3;
			Ca_F.B = Ba_F.B;
			Sr_F.f = 0.34729908630964;
			if (Ca_F.Sr < Ca_F.F / 2.0)
			{
				// Sr is read from Ba_F. Calcium fluoride does not touch Sr, so this equals
				// Ca_F.Sr, while the F limit correctly comes from Ca_F.
				Sr_F.mol = Ba_F.Sr;
			}
			else
			{
				Sr_F.mol = Ca_F.F / 2.0;
			}
			Sr_F.cation = FW.Sr;
			Sr_F.anion = FW.F;
			Sr_F.sum = Sr_F.cation + 2.0 * Sr_F.anion;
			Sr_F.ppm = Sr_F.mol * Sr_F.sum * 1000.0;
			Sr_F.beta = Sr_F.ppm * Sr_F.f;
			// These ions are copied from Ba_F. Ca_F changed only Ca and F, so the values match
			// Ca_F's, and Ca and F themselves are taken from Ca_F.
			Sr_F.NH4 = Ba_F.NH4;
			Sr_F.Na = Ba_F.Na;
			Sr_F.K = Ba_F.K;
			Sr_F.Mg = Ba_F.Mg;
			Sr_F.Ca = Ca_F.Ca;
			Sr_F.Sr = Ba_F.Sr - Sr_F.mol;
			Sr_F.Ba = Ba_F.Ba;
			Sr_F.F = Ca_F.F - Sr_F.mol * 2.0;
			Sr_F.Cl = Ba_F.Cl;
			Sr_F.SO4 = Ba_F.SO4;
			Sr_F.NO3 = Ba_F.NO3;
			Sr_F.Br = Ba_F.Br;
			Sr_F.CO3 = Ba_F.CO3;
			Sr_F.HCO3 = Ba_F.HCO3;
			Sr_F.B = Ba_F.B;
			// Magnesium fluoride is the last divalent fluoride. Its leftover F goes to the sodium,
			// potassium and ammonium fluorides near the end.
			Mg_F.f = 0.34914401253515;
			if (Sr_F.Mg < Sr_F.F / 2.0)
			{
				Mg_F.mol = Sr_F.Mg;
			}
			else
			{
				Mg_F.mol = Sr_F.F / 2.0;
			}
			Mg_F.cation = FW.Mg;
			Mg_F.anion = FW.F;
			Mg_F.sum = Mg_F.cation + 2.0 * Mg_F.anion;
			Mg_F.ppm = Mg_F.mol * Mg_F.sum * 1000.0;
			Mg_F.beta = Mg_F.ppm * Mg_F.f;
			Mg_F.NH4 = Sr_F.NH4;
			Mg_F.Na = Sr_F.Na;
			Mg_F.K = Sr_F.K;
			Mg_F.Mg = Sr_F.Mg - Mg_F.mol;
			Mg_F.Ca = Sr_F.Ca;
			Mg_F.Sr = Sr_F.Sr;
			Mg_F.Ba = Sr_F.Ba;
			Mg_F.F = Sr_F.F - Mg_F.mol * 2.0;
			Mg_F.Cl = Sr_F.Cl;
			Mg_F.SO4 = Sr_F.SO4;
			Mg_F.NO3 = Sr_F.NO3;
			Mg_F.Br = Sr_F.Br;
			Mg_F.CO3 = Sr_F.CO3;
			Mg_F.HCO3 = Sr_F.HCO3;
			Mg_F.B = Sr_F.B;
			// Divalent bicarbonates hold two HCO3 per cation, so each takes the smaller of its
			// cation and half the HCO3 left.
			Ba_HC.f = 0.375194888969121;
			if (Mg_F.Ba < Mg_F.HCO3 / 2.0)
			{
				Ba_HC.mol = Mg_F.Ba;
			}
			else
			{
				Ba_HC.mol = Mg_F.HCO3 / 2.0;
			}
			Ba_HC.cation = FW.Ba;
			Ba_HC.anion = FW.HCO3;
			Ba_HC.sum = Ba_HC.cation + 2.0 * Ba_HC.anion;
			Ba_HC.ppm = Ba_HC.mol * Ba_HC.sum * 1000.0;
			Ba_HC.beta = Ba_HC.ppm * Ba_HC.f;
			Ba_HC.NH4 = Mg_F.NH4;
			Ba_HC.Na = Mg_F.Na;
			Ba_HC.K = Mg_F.K;
			Ba_HC.Mg = Mg_F.Mg;
			Ba_HC.Ca = Mg_F.Ca;
			Ba_HC.Sr = Mg_F.Sr;
			Ba_HC.Ba = Mg_F.Ba - Ba_HC.mol;
			Ba_HC.F = Mg_F.F;
			Ba_HC.Cl = Mg_F.Cl;
			Ba_HC.SO4 = Mg_F.SO4;
			Ba_HC.NO3 = Mg_F.NO3;
			Ba_HC.Br = Mg_F.Br;
			Ba_HC.CO3 = Mg_F.CO3;
			Ba_HC.HCO3 = Mg_F.HCO3 - Ba_HC.mol * 2.0;
			Ba_HC.B = Mg_F.B;
			Ca_HC.f = 0.3760714086119;
			if (Ba_HC.Ca < Ba_HC.HCO3 / 2.0)
			{
				Ca_HC.mol = Ba_HC.Ca;
			}
			else
			{
				Ca_HC.mol = Ba_HC.HCO3 / 2.0;
			}
			Ca_HC.cation = FW.Ca;
			Ca_HC.anion = FW.HCO3;
			Ca_HC.sum = Ca_HC.cation + 2.0 * Ca_HC.anion;
			Ca_HC.ppm = Ca_HC.mol * Ca_HC.sum * 1000.0;
			Ca_HC.beta = Ca_HC.ppm * Ca_HC.f;
			Ca_HC.NH4 = Ba_HC.NH4;
			Ca_HC.Na = Ba_HC.Na;
			Ca_HC.K = Ba_HC.K;
			Ca_HC.Mg = Ba_HC.Mg;
			Ca_HC.Ca = Ba_HC.Ca - Ca_HC.mol;
			Ca_HC.Sr = Ba_HC.Sr;
			Ca_HC.Ba = Ba_HC.Ba;
			Ca_HC.F = Ba_HC.F;
			Ca_HC.Cl = Ba_HC.Cl;
			Ca_HC.SO4 = Ba_HC.SO4;
			Ca_HC.NO3 = Ba_HC.NO3;
			Ca_HC.Br = Ba_HC.Br;
			Ca_HC.CO3 = Ba_HC.CO3;
			Ca_HC.HCO3 = Ba_HC.HCO3 - Ca_HC.mol * 2.0;
			Ca_HC.B = Ba_HC.B;
			Sr_HC.f = 0.37619680754775;
			if (Ca_HC.Sr < Ca_HC.HCO3 / 2.0)
			{
				Sr_HC.mol = Ca_HC.Sr;
			}
			else
			{
				Sr_HC.mol = Ca_HC.HCO3 / 2.0;
			}
			Sr_HC.cation = FW.Sr;
			Sr_HC.anion = FW.HCO3;
			Sr_HC.sum = Sr_HC.cation + 2.0 * Sr_HC.anion;
			Sr_HC.ppm = Sr_HC.mol * Sr_HC.sum * 1000.0;
			Sr_HC.beta = Sr_HC.ppm * Sr_HC.f;
			Sr_HC.NH4 = Ca_HC.NH4;
			Sr_HC.Na = Ca_HC.Na;
			Sr_HC.K = Ca_HC.K;
			Sr_HC.Mg = Ca_HC.Mg;
			Sr_HC.Ca = Ca_HC.Ca;
			Sr_HC.Sr = Ca_HC.Sr - Sr_HC.mol;
			Sr_HC.Ba = Ca_HC.Ba;
			Sr_HC.F = Ca_HC.F;
			Sr_HC.Cl = Ca_HC.Cl;
			Sr_HC.SO4 = Ca_HC.SO4;
			Sr_HC.NO3 = Ca_HC.NO3;
			Sr_HC.Br = Ca_HC.Br;
			Sr_HC.CO3 = Ca_HC.CO3;
			Sr_HC.HCO3 = Ca_HC.HCO3 - Sr_HC.mol * 2.0;
			Sr_HC.B = Ca_HC.B;
			// Magnesium bicarbonate is the last divalent bicarbonate. Any HCO3 it leaves goes
			// later to NaHCO3, KHCO3 and NH4HCO3.
			Mg_HC.f = 0.378203190521338;
			if (Sr_HC.Mg < Sr_HC.HCO3 / 2.0)
			{
				Mg_HC.mol = Sr_HC.Mg;
			}
			else
			{
				Mg_HC.mol = Sr_HC.HCO3 / 2.0;
			}
			Mg_HC.cation = FW.Mg;
			Mg_HC.anion = FW.HCO3;
			Mg_HC.sum = Mg_HC.cation + 2.0 * Mg_HC.anion;
			Mg_HC.ppm = Mg_HC.mol * Mg_HC.sum * 1000.0;
			Mg_HC.beta = Mg_HC.ppm * Mg_HC.f;
			Mg_HC.NH4 = Sr_HC.NH4;
			Mg_HC.Na = Sr_HC.Na;
			Mg_HC.K = Sr_HC.K;
			Mg_HC.Mg = Sr_HC.Mg - Mg_HC.mol;
			Mg_HC.Ca = Sr_HC.Ca;
			Mg_HC.Sr = Sr_HC.Sr;
			Mg_HC.Ba = Sr_HC.Ba;
			Mg_HC.F = Sr_HC.F;
			Mg_HC.Cl = Sr_HC.Cl;
			Mg_HC.SO4 = Sr_HC.SO4;
			Mg_HC.NO3 = Sr_HC.NO3;
			Mg_HC.Br = Sr_HC.Br;
			Mg_HC.CO3 = Sr_HC.CO3;
			Mg_HC.HCO3 = Sr_HC.HCO3 - Mg_HC.mol * 2.0;
			Mg_HC.B = Sr_HC.B;
			// Divalent nitrates hold two NO3 per cation. They are the last step that uses Ba, Ca,
			// Sr or Mg, so any of those cations still left stays unpaired.
			Ba_NO.f = 0.479291377519694;
			if (Mg_HC.Ba < Mg_HC.NO3 / 2.0)
			{
				Ba_NO.mol = Mg_HC.Ba;
			}
			else
			{
				Ba_NO.mol = Mg_HC.NO3 / 2.0;
			}
			Ba_NO.cation = FW.Ba;
			Ba_NO.anion = FW.NO3;
			Ba_NO.sum = Ba_NO.cation + 2.0 * Ba_NO.anion;
			Ba_NO.ppm = Ba_NO.mol * Ba_NO.sum * 1000.0;
			Ba_NO.beta = Ba_NO.ppm * Ba_NO.f;
			Ba_NO.NH4 = Mg_HC.NH4;
			Ba_NO.Na = Mg_HC.Na;
			Ba_NO.K = Mg_HC.K;
			Ba_NO.Mg = Mg_HC.Mg;
			Ba_NO.Ca = Mg_HC.Ca;
			Ba_NO.Sr = Mg_HC.Sr;
			Ba_NO.Ba = Mg_HC.Ba - Ba_NO.mol;
			Ba_NO.F = Mg_HC.F;
			Ba_NO.Cl = Mg_HC.Cl;
			Ba_NO.SO4 = Mg_HC.SO4;
			Ba_NO.NO3 = Mg_HC.NO3 - Ba_NO.mol * 2.0;
			Ba_NO.Br = Mg_HC.Br;
			Ba_NO.CO3 = Mg_HC.CO3;
			Ba_NO.HCO3 = Mg_HC.HCO3;
			Ba_NO.B = Mg_HC.B;
			Ca_NO.f = 0.480691381543412;
			if (Ba_NO.Ca < Ba_NO.NO3 / 2.0)
			{
				Ca_NO.mol = Ba_NO.Ca;
			}
			else
			{
				Ca_NO.mol = Ba_NO.NO3 / 2.0;
			}
			Ca_NO.cation = FW.Ca;
			Ca_NO.anion = FW.NO3;
			Ca_NO.sum = Ca_NO.cation + 2.0 * Ca_NO.anion;
			Ca_NO.ppm = Ca_NO.mol * Ca_NO.sum * 1000.0;
			Ca_NO.beta = Ca_NO.ppm * Ca_NO.f;
			Ca_NO.NH4 = Ba_NO.NH4;
			Ca_NO.Na = Ba_NO.Na;
			Ca_NO.K = Ba_NO.K;
			Ca_NO.Mg = Ba_NO.Mg;
			Ca_NO.Ca = Ba_NO.Ca - Ca_NO.mol;
			Ca_NO.Sr = Ba_NO.Sr;
			Ca_NO.Ba = Ba_NO.Ba;
			Ca_NO.F = Ba_NO.F;
			Ca_NO.Cl = Ba_NO.Cl;
			Ca_NO.SO4 = Ba_NO.SO4;
			Ca_NO.NO3 = Ba_NO.NO3 - Ca_NO.mol * 2.0;
			Ca_NO.Br = Ba_NO.Br;
			Ca_NO.CO3 = Ba_NO.CO3;
			Ca_NO.HCO3 = Ba_NO.HCO3;
			Ca_NO.B = Ba_NO.B;
			Sr_NO.f = 0.480823454128735;
			if (Ca_NO.Sr < Ca_NO.NO3 / 2.0)
			{
				Sr_NO.mol = Ca_NO.Sr;
			}
			else
			{
				Sr_NO.mol = Ca_NO.NO3 / 2.0;
			}
			Sr_NO.cation = FW.Sr;
			Sr_NO.anion = FW.NO3;
			Sr_NO.sum = Sr_NO.cation + 2.0 * Sr_NO.anion;
			Sr_NO.ppm = Sr_NO.mol * Sr_NO.sum * 1000.0;
			Sr_NO.beta = Sr_NO.ppm * Sr_NO.f;
			Sr_NO.NH4 = Ca_NO.NH4;
			Sr_NO.Na = Ca_NO.Na;
			Sr_NO.K = Ca_NO.K;
			Sr_NO.Mg = Ca_NO.Mg;
			Sr_NO.Ca = Ca_NO.Ca;
			Sr_NO.Sr = Ca_NO.Sr - Sr_NO.mol;
			Sr_NO.Ba = Ca_NO.Ba;
			Sr_NO.F = Ca_NO.F;
			Sr_NO.Cl = Ca_NO.Cl;
			Sr_NO.SO4 = Ca_NO.SO4;
			Sr_NO.NO3 = Ca_NO.NO3 - Sr_NO.mol * 2.0;
			Sr_NO.Br = Ca_NO.Br;
			Sr_NO.CO3 = Ca_NO.CO3;
			Sr_NO.HCO3 = Ca_NO.HCO3;
			Sr_NO.B = Ca_NO.B;
			// Magnesium nitrate closes the divalent part of the chain. From here on only NH4, Na
			// and K are paired.
			Mg_NO.f = 0.484276808980454;
			if (Sr_NO.Mg < Sr_NO.NO3 / 2.0)
			{
				Mg_NO.mol = Sr_NO.Mg;
			}
			else
			{
				Mg_NO.mol = Sr_NO.NO3 / 2.0;
			}
			Mg_NO.cation = FW.Mg;
			Mg_NO.anion = FW.NO3;
			Mg_NO.sum = Mg_NO.cation + 2.0 * Mg_NO.anion;
			Mg_NO.ppm = Mg_NO.mol * Mg_NO.sum * 1000.0;
			Mg_NO.beta = Mg_NO.ppm * Mg_NO.f;
			Mg_NO.NH4 = Sr_NO.NH4;
			Mg_NO.Na = Sr_NO.Na;
			Mg_NO.K = Sr_NO.K;
			Mg_NO.Mg = Sr_NO.Mg - Mg_NO.mol;
			Mg_NO.Ca = Sr_NO.Ca;
			Mg_NO.Sr = Sr_NO.Sr;
			Mg_NO.Ba = Sr_NO.Ba;
			Mg_NO.F = Sr_NO.F;
			Mg_NO.Cl = Sr_NO.Cl;
			Mg_NO.SO4 = Sr_NO.SO4;
			Mg_NO.NO3 = Sr_NO.NO3 - Mg_NO.mol * 2.0;
			Mg_NO.Br = Sr_NO.Br;
			Mg_NO.CO3 = Sr_NO.CO3;
			Mg_NO.HCO3 = Sr_NO.HCO3;
			Mg_NO.B = Sr_NO.B;
			// Sodium carbonate takes the CO3 left after the divalent carbonates, with two Na per
			// CO3. Na here is what remains after sodium sulfate.
			Na_CO.f = 0.658653129215105;
			if (Mg_NO.Na / 2.0 < Mg_NO.CO3)
			{
				Na_CO.mol = Mg_NO.Na / 2.0;
			}
			else
			{
				Na_CO.mol = Mg_NO.CO3;
			}
			Na_CO.cation = FW.Na;
			Na_CO.anion = FW.CO3;
			Na_CO.sum = 2.0 * Na_CO.cation + Na_CO.anion;
			Na_CO.ppm = Na_CO.mol * Na_CO.sum * 1000.0;
			Na_CO.beta = Na_CO.ppm * Na_CO.f;
			Na_CO.NH4 = Mg_NO.NH4;
			Na_CO.Na = Mg_NO.Na - Na_CO.mol * 2.0;
			Na_CO.K = Mg_NO.K;
			Na_CO.Mg = Mg_NO.Mg;
			Na_CO.Ca = Mg_NO.Ca;
			Na_CO.Sr = Mg_NO.Sr;
			Na_CO.Ba = Mg_NO.Ba;
			Na_CO.F = Mg_NO.F;
			Na_CO.Cl = Mg_NO.Cl;
			Na_CO.SO4 = Mg_NO.SO4;
			Na_CO.NO3 = Mg_NO.NO3;
			Na_CO.Br = Mg_NO.Br;
			Na_CO.CO3 = Mg_NO.CO3 - Na_CO.mol;
			Na_CO.HCO3 = Mg_NO.HCO3;
			Na_CO.B = Mg_NO.B;
			// Potassium carbonate takes the same two-per-CO3 form, using the CO3 that sodium
			// leaves.
			K_CO.f = 0.843372373754485;
			if (Na_CO.K / 2.0 < Na_CO.CO3)
			{
				K_CO.mol = Na_CO.K / 2.0;
			}
			else
			{
				K_CO.mol = Na_CO.CO3;
			}
			K_CO.cation = FW.K;
			K_CO.anion = FW.CO3;
			K_CO.sum = 2.0 * K_CO.cation + K_CO.anion;
			K_CO.ppm = K_CO.mol * K_CO.sum * 1000.0;
			K_CO.beta = K_CO.ppm * K_CO.f;
			K_CO.NH4 = Na_CO.NH4;
			K_CO.Na = Na_CO.Na;
			K_CO.K = Na_CO.K - K_CO.mol * 2.0;
			K_CO.Mg = Na_CO.Mg;
			K_CO.Ca = Na_CO.Ca;
			K_CO.Sr = Na_CO.Sr;
			K_CO.Ba = Na_CO.Ba;
			K_CO.F = Na_CO.F;
			K_CO.Cl = Na_CO.Cl;
			K_CO.SO4 = Na_CO.SO4;
			K_CO.NO3 = Na_CO.NO3;
			K_CO.Br = Na_CO.Br;
			K_CO.CO3 = Na_CO.CO3 - K_CO.mol;
			K_CO.HCO3 = Na_CO.HCO3;
			K_CO.B = Na_CO.B;
			// Monovalent borates are 1:1, so they compare the full B amount rather than half of
			// it.
			Na_BO.f = 0.88;
			// Example: Na 0.4 and B 0.1 give mol 0.1, leaving Na 0.3 for NaCl and B 0 for the
			// potassium and ammonium borates.
			if (K_CO.Na < K_CO.B)
			{
				Na_BO.mol = K_CO.Na;
			}
			else
			{
				Na_BO.mol = K_CO.B;
			}
			Na_BO.cation = FW.Na;
			Na_BO.anion = FW.B;
			Na_BO.sum = Na_BO.cation + Na_BO.anion;
			Na_BO.ppm = Na_BO.mol * Na_BO.sum * 1000.0;
			Na_BO.beta = Na_BO.ppm * Na_BO.f;
			Na_BO.NH4 = K_CO.NH4;
			Na_BO.Na = K_CO.Na - Na_BO.mol;
			Na_BO.K = K_CO.K;
			Na_BO.Mg = K_CO.Mg;
			Na_BO.Ca = K_CO.Ca;
			Na_BO.Sr = K_CO.Sr;
			Na_BO.Ba = K_CO.Ba;
			Na_BO.F = K_CO.F;
			Na_BO.Cl = K_CO.Cl;
			Na_BO.SO4 = K_CO.SO4;
			Na_BO.NO3 = K_CO.NO3;
			Na_BO.Br = K_CO.Br;
			Na_BO.CO3 = K_CO.CO3;
			Na_BO.HCO3 = K_CO.HCO3;
			Na_BO.B = K_CO.B - Na_BO.mol;
			K_BO.f = 0.89;
			if (Na_BO.K < Na_BO.B)
			{
				K_BO.mol = Na_BO.K;
			}
			else
			{
				K_BO.mol = Na_BO.B;
			}
			K_BO.cation = FW.K;
			K_BO.anion = FW.B;
			K_BO.sum = K_BO.cation + K_BO.anion;
			K_BO.ppm = K_BO.mol * K_BO.sum * 1000.0;
			K_BO.beta = K_BO.ppm * K_BO.f;
			K_BO.NH4 = Na_BO.NH4;
			K_BO.Na = Na_BO.Na;
			K_BO.K = Na_BO.K - K_BO.mol;
			K_BO.Mg = Na_BO.Mg;
			K_BO.Ca = Na_BO.Ca;
			K_BO.Sr = Na_BO.Sr;
			K_BO.Ba = Na_BO.Ba;
			K_BO.F = Na_BO.F;
			K_BO.Cl = Na_BO.Cl;
			K_BO.SO4 = Na_BO.SO4;
			K_BO.NO3 = Na_BO.NO3;
			K_BO.Br = Na_BO.Br;
			K_BO.CO3 = Na_BO.CO3;
			K_BO.HCO3 = Na_BO.HCO3;
			K_BO.B = Na_BO.B - K_BO.mol;
			// The ammonium borate step uses the NH4 left after ammonium sulfate.
			NH__BO.f = 0.97;
			if (K_BO.NH4 < K_BO.B)
			{
				NH__BO.mol = K_BO.NH4;
			}
			else
			{
				NH__BO.mol = K_BO.B;
			}
			NH__BO.cation = FW.NH4;
			NH__BO.anion = FW.B;
			NH__BO.sum = NH__BO.cation + NH__BO.anion;
			NH__BO.ppm = NH__BO.mol * NH__BO.sum * 1000.0;
			NH__BO.beta = NH__BO.ppm * NH__BO.f;
			NH__BO.NH4 = K_BO.NH4 - NH__BO.mol;
			NH__BO.Na = K_BO.Na;
			NH__BO.K = K_BO.K;
			NH__BO.Mg = K_BO.Mg;
			NH__BO.Ca = K_BO.Ca;
			NH__BO.Sr = K_BO.Sr;
			NH__BO.Ba = K_BO.Ba;
			NH__BO.F = K_BO.F;
			NH__BO.Cl = K_BO.Cl;
			NH__BO.SO4 = K_BO.SO4;
			NH__BO.NO3 = K_BO.NO3;
			NH__BO.Br = K_BO.Br;
			NH__BO.CO3 = K_BO.CO3;
			NH__BO.HCO3 = K_BO.HCO3;
			NH__BO.B = K_BO.B - NH__BO.mol;
			// With f 1.0, sodium chloride's beta equals its ppm, and its IonPass terms count at
			// full weight.
			Na_Cl.f = 1.0;
			if (NH__BO.Na < NH__BO.Cl)
			{
				Na_Cl.mol = NH__BO.Na;
			}
			else
			{
				Na_Cl.mol = NH__BO.Cl;
			}
			Na_Cl.cation = FW.Na;
			Na_Cl.anion = FW.Cl;
			Na_Cl.sum = Na_Cl.cation + Na_Cl.anion;
			Na_Cl.ppm = Na_Cl.mol * Na_Cl.sum * 1000.0;
			Na_Cl.beta = Na_Cl.ppm * Na_Cl.f;
			Na_Cl.NH4 = NH__BO.NH4;
			Na_Cl.Na = NH__BO.Na - Na_Cl.mol;
			Na_Cl.K = NH__BO.K;
			Na_Cl.Mg = NH__BO.Mg;
			Na_Cl.Ca = NH__BO.Ca;
			Na_Cl.Sr = NH__BO.Sr;
			Na_Cl.Ba = NH__BO.Ba;
			Na_Cl.F = NH__BO.F;
			Na_Cl.Cl = NH__BO.Cl - Na_Cl.mol;
			Na_Cl.SO4 = NH__BO.SO4;
			Na_Cl.NO3 = NH__BO.NO3;
			Na_Cl.Br = NH__BO.Br;
			Na_Cl.CO3 = NH__BO.CO3;
			Na_Cl.HCO3 = NH__BO.HCO3;
			Na_Cl.B = NH__BO.B;
			// The ammonium carbonate step comes after NaCl and uses the CO3 left after Na2CO3 and
			// K2CO3. It holds two NH4 per CO3.
			NH__CO.f = 1.06360472339895;
			if (Na_Cl.NH4 / 2.0 < Na_Cl.CO3)
			{
				NH__CO.mol = Na_Cl.NH4 / 2.0;
			}
			else
			{
				NH__CO.mol = Na_Cl.CO3;
			}
			NH__CO.cation = FW.NH4;
			NH__CO.anion = FW.CO3;
			NH__CO.sum = 2.0 * NH__CO.cation + NH__CO.anion;
			NH__CO.ppm = NH__CO.mol * NH__CO.sum * 1000.0;
			NH__CO.beta = NH__CO.ppm * NH__CO.f;
			NH__CO.NH4 = Na_Cl.NH4 - NH__CO.mol * 2.0;
			NH__CO.Na = Na_Cl.Na;
			NH__CO.K = Na_Cl.K;
			NH__CO.Mg = Na_Cl.Mg;
			NH__CO.Ca = Na_Cl.Ca;
			NH__CO.Sr = Na_Cl.Sr;
			NH__CO.Ba = Na_Cl.Ba;
			NH__CO.F = Na_Cl.F;
			NH__CO.Cl = Na_Cl.Cl;
			NH__CO.SO4 = Na_Cl.SO4;
			NH__CO.NO3 = Na_Cl.NO3;
			NH__CO.Br = Na_Cl.Br;
			NH__CO.CO3 = Na_Cl.CO3 - NH__CO.mol;
			NH__CO.HCO3 = Na_Cl.HCO3;
			NH__CO.B = Na_Cl.B;
			// Sodium bicarbonate is 1:1 and takes the HCO3 left after the divalent bicarbonates.
			Na_HC.f = 1.06727034301297;
			if (NH__CO.Na < NH__CO.HCO3)
			{
				Na_HC.mol = NH__CO.Na;
			}
			else
			{
				Na_HC.mol = NH__CO.HCO3;
			}
			Na_HC.cation = FW.Na;
			Na_HC.anion = FW.HCO3;
			Na_HC.sum = Na_HC.cation + Na_HC.anion;
			Na_HC.ppm = Na_HC.mol * Na_HC.sum * 1000.0;
			Na_HC.beta = Na_HC.ppm * Na_HC.f;
			Na_HC.NH4 = NH__CO.NH4;
			Na_HC.Na = NH__CO.Na - Na_HC.mol;
			Na_HC.K = NH__CO.K;
			Na_HC.Mg = NH__CO.Mg;
			Na_HC.Ca = NH__CO.Ca;
			Na_HC.Sr = NH__CO.Sr;
			Na_HC.Ba = NH__CO.Ba;
			Na_HC.F = NH__CO.F;
			Na_HC.Cl = NH__CO.Cl;
			Na_HC.SO4 = NH__CO.SO4;
			Na_HC.NO3 = NH__CO.NO3;
			Na_HC.Br = NH__CO.Br;
			Na_HC.CO3 = NH__CO.CO3;
			Na_HC.HCO3 = NH__CO.HCO3 - Na_HC.mol;
			Na_HC.B = NH__CO.B;
			// Sodium fluoride is 1:1 and takes the F left after the divalent fluorides.
			Na_F.f = 1.0860006466214;
			if (Na_HC.Na < Na_HC.F)
			{
				Na_F.mol = Na_HC.Na;
			}
			else
			{
				Na_F.mol = Na_HC.F;
			}
			Na_F.cation = FW.Na;
			Na_F.anion = FW.F;
			Na_F.sum = Na_F.cation + Na_F.anion;
			Na_F.ppm = Na_F.mol * Na_F.sum * 1000.0;
			Na_F.beta = Na_F.ppm * Na_F.f;
			Na_F.NH4 = Na_HC.NH4;
			Na_F.Na = Na_HC.Na - Na_F.mol;
			Na_F.K = Na_HC.K;
			Na_F.Mg = Na_HC.Mg;
			Na_F.Ca = Na_HC.Ca;
			Na_F.Sr = Na_HC.Sr;
			Na_F.Ba = Na_HC.Ba;
			Na_F.F = Na_HC.F - Na_F.mol;
			Na_F.Cl = Na_HC.Cl;
			Na_F.SO4 = Na_HC.SO4;
			Na_F.NO3 = Na_HC.NO3;
			Na_F.Br = Na_HC.Br;
			Na_F.CO3 = Na_HC.CO3;
			Na_F.HCO3 = Na_HC.HCO3;
			Na_F.B = Na_HC.B;
			// Potassium chloride uses the Cl left after the divalent chlorides and NaCl.
			K_Cl.f = 1.15308830414197;
			if (Na_F.K < Na_F.Cl)
			{
				K_Cl.mol = Na_F.K;
			}
			else
			{
				K_Cl.mol = Na_F.Cl;
			}
			K_Cl.cation = FW.K;
			K_Cl.anion = FW.Cl;
			K_Cl.sum = K_Cl.cation + K_Cl.anion;
			K_Cl.ppm = K_Cl.mol * K_Cl.sum * 1000.0;
			K_Cl.beta = K_Cl.ppm * K_Cl.f;
			// Most of these copies come from Na_HC instead of Na_F. NaF changes only Na and F, and
			// those two are taken from Na_F, so the values are the same.
			K_Cl.NH4 = Na_HC.NH4;
			K_Cl.Na = Na_F.Na;
			K_Cl.K = Na_HC.K - K_Cl.mol;
			K_Cl.Mg = Na_HC.Mg;
			K_Cl.Ca = Na_HC.Ca;
			K_Cl.Sr = Na_HC.Sr;
			K_Cl.Ba = Na_HC.Ba;
			K_Cl.F = Na_F.F;
			K_Cl.Cl = Na_HC.Cl - K_Cl.mol;
			K_Cl.SO4 = Na_HC.SO4;
			K_Cl.NO3 = Na_HC.NO3;
			K_Cl.Br = Na_HC.Br;
			K_Cl.CO3 = Na_HC.CO3;
			K_Cl.HCO3 = Na_HC.HCO3;
			K_Cl.B = Na_HC.B;
			K_HC.f = 1.23129215110378;
			if (K_Cl.K < K_Cl.HCO3)
			{
				K_HC.mol = K_Cl.K;
			}
			else
			{
				K_HC.mol = K_Cl.HCO3;
			}
			K_HC.cation = FW.K;
			K_HC.anion = FW.HCO3;
			K_HC.sum = K_HC.cation + K_HC.anion;
			K_HC.ppm = K_HC.mol * K_HC.sum * 1000.0;
			K_HC.beta = K_HC.ppm * K_HC.f;
			K_HC.NH4 = K_Cl.NH4;
			K_HC.Na = K_Cl.Na;
			K_HC.K = K_Cl.K - K_HC.mol;
			K_HC.Mg = K_Cl.Mg;
			K_HC.Ca = K_Cl.Ca;
			K_HC.Sr = K_Cl.Sr;
			K_HC.Ba = K_Cl.Ba;
			K_HC.F = K_Cl.F;
			K_HC.Cl = K_Cl.Cl;
			K_HC.SO4 = K_Cl.SO4;
			K_HC.NO3 = K_Cl.NO3;
			K_HC.Br = K_Cl.Br;
			K_HC.CO3 = K_Cl.CO3;
			K_HC.HCO3 = K_Cl.HCO3 - K_HC.mol;
			K_HC.B = K_Cl.B;
			// Potassium fluoride takes the F that NaF leaves.
			K_F.f = 1.26923353227101;
			if (K_HC.K < K_HC.F)
			{
				K_F.mol = K_HC.K;
			}
			else
			{
				K_F.mol = K_HC.F;
			}
			K_F.cation = FW.K;
			K_F.anion = FW.F;
			K_F.sum = K_F.cation + K_F.anion;
			K_F.ppm = K_F.mol * K_F.sum * 1000.0;
			K_F.beta = K_F.ppm * K_F.f;
			K_F.NH4 = K_HC.NH4;
			K_F.Na = K_HC.Na;
			K_F.K = K_HC.K - K_F.mol;
			K_F.Mg = K_HC.Mg;
			K_F.Ca = K_HC.Ca;
			K_F.Sr = K_HC.Sr;
			K_F.Ba = K_HC.Ba;
			K_F.F = K_HC.F - K_F.mol;
			K_F.Cl = K_HC.Cl;
			K_F.SO4 = K_HC.SO4;
			K_F.NO3 = K_HC.NO3;
			K_F.Br = K_HC.Br;
			K_F.CO3 = K_HC.CO3;
			K_F.HCO3 = K_HC.HCO3;
			K_F.B = K_HC.B;
			// The ammonium chloride, bicarbonate and fluoride steps each pair 1:1, using the NH4
			// left after the earlier ammonium salts.
			NH__Cl.f = 1.31322297229349;
			if (K_F.NH4 < K_F.Cl)
			{
				NH__Cl.mol = K_F.NH4;
			}
			else
			{
				NH__Cl.mol = K_F.Cl;
			}
			NH__Cl.cation = FW.NH4;
			NH__Cl.anion = FW.Cl;
			NH__Cl.sum = NH__Cl.cation + NH__Cl.anion;
			NH__Cl.ppm = NH__Cl.mol * NH__Cl.sum * 1000.0;
			NH__Cl.beta = NH__Cl.ppm * NH__Cl.f;
			NH__Cl.NH4 = K_F.NH4 - NH__Cl.mol;
			NH__Cl.Na = K_F.Na;
			NH__Cl.K = K_F.K;
			NH__Cl.Mg = K_F.Mg;
			NH__Cl.Ca = K_F.Ca;
			NH__Cl.Sr = K_F.Sr;
			NH__Cl.Ba = K_F.Ba;
			NH__Cl.F = K_F.F;
			NH__Cl.Cl = K_F.Cl - NH__Cl.mol;
			NH__Cl.SO4 = K_F.SO4;
			NH__Cl.NO3 = K_F.NO3;
			NH__Cl.Br = K_F.Br;
			NH__Cl.CO3 = K_F.CO3;
			NH__Cl.HCO3 = K_F.HCO3;
			NH__Cl.B = K_F.B;
			NH__HC.f = 1.40246169853801;
			if (NH__Cl.NH4 < NH__Cl.HCO3)
			{
				NH__HC.mol = NH__Cl.NH4;
			}
			else
			{
				NH__HC.mol = NH__Cl.HCO3;
			}
			NH__HC.cation = FW.NH4;
			NH__HC.anion = FW.HCO3;
			NH__HC.sum = NH__HC.cation + NH__HC.anion;
			NH__HC.ppm = NH__HC.mol * NH__HC.sum * 1000.0;
			NH__HC.beta = NH__HC.ppm * NH__HC.f;
			NH__HC.NH4 = NH__Cl.NH4 - NH__HC.mol;
			NH__HC.Na = NH__Cl.Na;
			NH__HC.K = NH__Cl.K;
			NH__HC.Mg = NH__Cl.Mg;
			NH__HC.Ca = NH__Cl.Ca;
			NH__HC.Sr = NH__Cl.Sr;
			NH__HC.Ba = NH__Cl.Ba;
			NH__HC.F = NH__Cl.F;
			NH__HC.Cl = NH__Cl.Cl;
			NH__HC.SO4 = NH__Cl.SO4;
			NH__HC.NO3 = NH__Cl.NO3;
			NH__HC.Br = NH__Cl.Br;
			NH__HC.CO3 = NH__Cl.CO3;
			NH__HC.HCO3 = NH__Cl.HCO3 - NH__HC.mol;
			NH__HC.B = NH__Cl.B;
			NH__F.f = 1.463211413434;
			if (NH__HC.NH4 < NH__HC.F)
			{
				NH__F.mol = NH__HC.NH4;
			}
			else
			{
				NH__F.mol = NH__HC.F;
			}
			NH__F.cation = FW.NH4;
			NH__F.anion = FW.F;
			NH__F.sum = NH__F.cation + NH__F.anion;
			NH__F.ppm = NH__F.mol * NH__F.sum * 1000.0;
			NH__F.beta = NH__F.ppm * NH__F.f;
			NH__F.NH4 = NH__HC.NH4 - NH__F.mol;
			NH__F.Na = NH__HC.Na;
			NH__F.K = NH__HC.K;
			NH__F.Mg = NH__HC.Mg;
			NH__F.Ca = NH__HC.Ca;
			NH__F.Sr = NH__HC.Sr;
			NH__F.Ba = NH__HC.Ba;
			NH__F.F = NH__HC.F - NH__F.mol;
			NH__F.Cl = NH__HC.Cl;
			NH__F.SO4 = NH__HC.SO4;
			NH__F.NO3 = NH__HC.NO3;
			NH__F.Br = NH__HC.Br;
			NH__F.CO3 = NH__HC.CO3;
			NH__F.HCO3 = NH__HC.HCO3;
			NH__F.B = NH__HC.B;
			// Monovalent nitrates come last, in the order Na, K, NH4, and they carry the largest f
			// constants. Whatever Na, K or NH4 is still left after them is never paired.
			Na_NO.f = 3.45877788554801;
			if (NH__F.Na < NH__F.NO3)
			{
				Na_NO.mol = NH__F.Na;
			}
			else
			{
				Na_NO.mol = NH__F.NO3;
			}
			Na_NO.cation = FW.Na;
			Na_NO.anion = FW.NO3;
			Na_NO.sum = Na_NO.cation + Na_NO.anion;
			Na_NO.ppm = Na_NO.mol * Na_NO.sum * 1000.0;
			Na_NO.beta = Na_NO.ppm * Na_NO.f;
			Na_NO.NH4 = NH__F.NH4;
			Na_NO.Na = NH__F.Na - Na_NO.mol;
			Na_NO.K = NH__F.K;
			Na_NO.Mg = NH__F.Mg;
			Na_NO.Ca = NH__F.Ca;
			Na_NO.Sr = NH__F.Sr;
			Na_NO.Ba = NH__F.Ba;
			Na_NO.F = NH__F.F;
			Na_NO.Cl = NH__F.Cl;
			Na_NO.SO4 = NH__F.SO4;
			Na_NO.NO3 = NH__F.NO3 - Na_NO.mol;
			Na_NO.Br = NH__F.Br;
			Na_NO.CO3 = NH__F.CO3;
			Na_NO.HCO3 = NH__F.HCO3;
			Na_NO.B = NH__F.B;
			K_NO.f = 6.95274609500442;
			if (Na_NO.K < Na_NO.NO3)
			{
				K_NO.mol = Na_NO.K;
			}
			else
			{
				K_NO.mol = Na_NO.NO3;
			}
			K_NO.cation = FW.K;
			K_NO.anion = FW.NO3;
			K_NO.sum = K_NO.cation + K_NO.anion;
			K_NO.ppm = K_NO.mol * K_NO.sum * 1000.0;
			K_NO.beta = K_NO.ppm * K_NO.f;
			K_NO.NH4 = Na_NO.NH4;
			K_NO.Na = Na_NO.Na;
			K_NO.K = Na_NO.K - K_NO.mol;
			K_NO.Mg = Na_NO.Mg;
			K_NO.Ca = Na_NO.Ca;
			K_NO.Sr = Na_NO.Sr;
			K_NO.Ba = Na_NO.Ba;
			K_NO.F = Na_NO.F;
			K_NO.Cl = Na_NO.Cl;
			K_NO.SO4 = Na_NO.SO4;
			K_NO.NO3 = Na_NO.NO3 - K_NO.mol;
			K_NO.Br = Na_NO.Br;
			K_NO.CO3 = Na_NO.CO3;
			K_NO.HCO3 = Na_NO.HCO3;
			K_NO.B = Na_NO.B;
			// Ammonium nitrate is the final step. None of its leftover fields are read afterwards.
			NH__NO.f = 8.27;
			if (K_NO.NH4 < K_NO.NO3)
			{
				NH__NO.mol = K_NO.NH4;
			}
			else
			{
				NH__NO.mol = K_NO.NO3;
			}
			NH__NO.cation = FW.NH4;
			NH__NO.anion = FW.NO3;
			NH__NO.sum = NH__NO.cation + NH__NO.anion;
			NH__NO.ppm = NH__NO.mol * NH__NO.sum * 1000.0;
			NH__NO.beta = NH__NO.ppm * NH__NO.f;
			NH__NO.NH4 = K_NO.NH4 - NH__NO.mol;
			NH__NO.K = K_NO.K;
			NH__NO.Mg = K_NO.Mg;
			NH__NO.Ca = K_NO.Ca;
			NH__NO.Sr = K_NO.Sr;
			NH__NO.Ba = K_NO.Ba;
			NH__NO.F = K_NO.F;
			NH__NO.Cl = K_NO.Cl;
			NH__NO.SO4 = K_NO.SO4;
			NH__NO.NO3 = K_NO.NO3 - NH__NO.mol;
			NH__NO.Br = K_NO.Br;
			NH__NO.CO3 = K_NO.CO3;
			NH__NO.HCO3 = K_NO.HCO3;
			NH__NO.B = K_NO.B;
			// Each IonPass entry adds mol * f over every salt that contains the ion, doubling the
			// term where the formula holds two of that ion, then divides by the ion's starting
			// amount in M. Example: M.NH4 0.01, all in NH4Cl with f about 1.31, gives about 1.31.
			// Unpaired leftovers lower the ratio. A zero M entry gives a NaN or infinite result.
			IonPass.NH4 = (NH__SO.mol * NH__SO.f * 2.0 + NH__CO.mol * NH__CO.f * 2.0 + NH__Cl.mol * NH__Cl.f + NH__HC.mol * NH__HC.f + NH__F.mol * NH__F.f + NH__NO.mol * NH__NO.f + NH__BO.mol * NH__BO.f) / M.NH4;
			// Na2SO4 and Na2CO3 hold two Na each, so their terms are doubled, while the 1:1 sodium
			// salts count once.
			IonPass.Na = (Na_SO.mol * Na_SO.f * 2.0 + Na_CO.mol * Na_CO.f * 2.0 + Na_BO.mol * Na_BO.f + Na_Cl.mol * Na_Cl.f + Na_HC.mol * Na_HC.f + Na_F.mol * Na_F.f + Na_NO.mol * Na_NO.f) / M.Na;
			IonPass.K = (K_SO.mol * K_SO.f * 2.0 + K_CO.mol * K_CO.f * 2.0 + K_BO.mol * K_BO.f + K_Cl.mol * K_Cl.f + K_HC.mol * K_HC.f + K_F.mol * K_F.f + K_NO.mol * K_NO.f) / M.K;
			// Each divalent cation appears once in every formula it is part of, so none of its
			// terms is doubled.
			IonPass.Mg = (Mg_SO.mol * Mg_SO.f + Mg_CO.mol * Mg_CO.f + Mg_BOH.mol * Mg_BOH.f + Mg_Cl.mol * Mg_Cl.f + Mg_F.mol * Mg_F.f + Mg_HC.mol * Mg_HC.f + Mg_NO.mol * Mg_NO.f) / M.Mg;
			IonPass.Ca = (Ca_SO.mol * Ca_SO.f + Ca_CO.mol * Ca_CO.f + Ca_BOH.mol * Ca_BOH.f + Ca_Cl.mol * Ca_Cl.f + Ca_F.mol * Ca_F.f + Ca_HC.mol * Ca_HC.f + Ca_NO.mol * Ca_NO.f) / M.Ca;
			IonPass.Sr = (Sr_SO.mol * Sr_SO.f + Sr_CO.mol * Sr_CO.f + Sr_BOH.mol * Sr_BOH.f + Sr_Cl.mol * Sr_Cl.f + Sr_F.mol * Sr_F.f + Sr_HC.mol * Sr_HC.f + Sr_NO.mol * Sr_NO.f) / M.Sr;
			IonPass.Ba = (Ba_SO.mol * Ba_SO.f + Ba_CO.mol * Ba_CO.f + Ba_BOH.mol * Ba_BOH.f + Ba_Cl.mol * Ba_Cl.f + Ba_F.mol * Ba_F.f + Ba_HC.mol * Ba_HC.f + Ba_NO.mol * Ba_NO.f) / M.Ba;
			// The four divalent fluorides hold two F each, so their terms are doubled, and the
			// monovalent fluorides count once.
			IonPass.F = (Ba_F.mol * Ba_F.f * 2.0 + Ca_F.mol * Ca_F.f * 2.0 + Sr_F.mol * Sr_F.f * 2.0 + Mg_F.mol * Mg_F.f * 2.0 + Na_F.mol * Na_F.f + K_F.mol * K_F.f + NH__F.mol * NH__F.f) / M.F;
			IonPass.Cl = (Ba_Cl.mol * Ba_Cl.f * 2.0 + Sr_Cl.mol * Sr_Cl.f * 2.0 + Ca_Cl.mol * Ca_Cl.f * 2.0 + Mg_Cl.mol * Mg_Cl.f * 2.0 + Na_Cl.mol * Na_Cl.f + K_Cl.mol * K_Cl.f + NH__Cl.mol * NH__Cl.f) / M.Cl;
			// Each sulfate formula holds exactly one SO4, so none of these terms is doubled,
			// including the two-cation sulfates.
			IonPass.SO4 = (Ba_SO.mol * Ba_SO.f + Sr_SO.mol * Sr_SO.f + Ca_SO.mol * Ca_SO.f + Mg_SO.mol * Mg_SO.f + Na_SO.mol * Na_SO.f + K_SO.mol * K_SO.f + NH__SO.mol * NH__SO.f) / M.SO4;
			IonPass.NO3 = (Ba_NO.mol * Ba_NO.f * 2.0 + Ca_NO.mol * Ca_NO.f * 2.0 + Sr_NO.mol * Sr_NO.f * 2.0 + Mg_NO.mol * Mg_NO.f * 2.0 + Na_NO.mol * Na_NO.f + K_NO.mol * K_NO.f + NH__NO.mol * NH__NO.f) / M.NO3;
			IonPass.CO3 = (Ba_CO.mol * Ba_CO.f + Ca_CO.mol * Ca_CO.f + Sr_CO.mol * Sr_CO.f + Mg_CO.mol * Mg_CO.f + Na_CO.mol * Na_CO.f + K_CO.mol * K_CO.f + NH__CO.mol * NH__CO.f) / M.CO3;
			// Divalent bicarbonates carry two HCO3 and are doubled, while the sodium, potassium
			// and ammonium bicarbonates count once.
			IonPass.HCO3 = (Ba_HC.mol * Ba_HC.f * 2.0 + Ca_HC.mol * Ca_HC.f * 2.0 + Sr_HC.mol * Sr_HC.f * 2.0 + Mg_HC.mol * Mg_HC.f * 2.0 + NH__HC.mol * NH__HC.f + K_HC.mol * K_HC.f + Na_HC.mol * Na_HC.f) / M.HCO3;
			// Divalent borates hold two B each and are doubled, while the 1:1 monovalent borates
			// count once.
			IonPass.B = (Ba_BOH.mol * Ba_BOH.f * 2.0 + Sr_BOH.mol * Sr_BOH.f * 2.0 + Ca_BOH.mol * Ca_BOH.f * 2.0 + Mg_BOH.mol * Mg_BOH.f * 2.0 + Na_BO.mol * Na_BO.f + K_BO.mol * K_BO.f + NH__BO.mol * NH__BO.f) / M.B;
			// num6 is the total ppm over all 49 salt records, and it is the denominator of Beta.
			double num6 = Ba_SO.ppm + Sr_SO.ppm + Ca_SO.ppm + Mg_SO.ppm + Ba_CO.ppm + Ca_CO.ppm + Sr_CO.ppm + Mg_CO.ppm + Na_SO.ppm + K_SO.ppm + NH__SO.ppm + Ba_BOH.ppm + Sr_BOH.ppm + Ca_BOH.ppm + Mg_BOH.ppm + Ba_Cl.ppm + Sr_Cl.ppm + Ca_Cl.ppm + Mg_Cl.ppm + Ba_F.ppm + Ca_F.ppm + Sr_F.ppm + Mg_F.ppm + Ba_HC.ppm + Ca_HC.ppm + Sr_HC.ppm + Mg_HC.ppm + Ba_NO.ppm + Ca_NO.ppm + Sr_NO.ppm + Mg_NO.ppm + Na_CO.ppm + K_CO.ppm + Na_BO.ppm + K_BO.ppm + NH__BO.ppm + Na_Cl.ppm + NH__CO.ppm + Na_HC.ppm + Na_F.ppm + K_Cl.ppm + K_HC.ppm + K_F.ppm + NH__Cl.ppm + NH__HC.ppm + NH__F.ppm + Na_NO.ppm + K_NO.ppm + NH__NO.ppm;
			// num7 is the total f-weighted ppm over the same 49 records.
			double num7 = Ba_SO.beta + Sr_SO.beta + Ca_SO.beta + Mg_SO.beta + Ba_CO.beta + Ca_CO.beta + Sr_CO.beta + Mg_CO.beta + Na_SO.beta + K_SO.beta + NH__SO.beta + Ba_BOH.beta + Sr_BOH.beta + Ca_BOH.beta + Mg_BOH.beta + Ba_Cl.beta + Sr_Cl.beta + Ca_Cl.beta + Mg_Cl.beta + Ba_F.beta + Ca_F.beta + Sr_F.beta + Mg_F.beta + Ba_HC.beta + Ca_HC.beta + Sr_HC.beta + Mg_HC.beta + Ba_NO.beta + Ca_NO.beta + Sr_NO.beta + Mg_NO.beta + Na_CO.beta + K_CO.beta + Na_BO.beta + K_BO.beta + NH__BO.beta + Na_Cl.beta + NH__CO.beta + Na_HC.beta + Na_F.beta + K_Cl.beta + K_HC.beta + K_F.beta + NH__Cl.beta + NH__HC.beta + NH__F.beta + Na_NO.beta + K_NO.beta + NH__NO.beta;
			// Beta is the ppm-weighted mean of f. Example: two salts with ppm 100 at f 1.0 and ppm
			// 50 at f 0.25 give (100 + 12.5) / 150 = 0.75. If no salt forms, this is 0 / 0, which
			// is NaN.
			Beta = num7 / num6;
			// Only an ion value of exactly 2.0 keeps the computed Beta; any other value replaces
			// it with 1.0. IonPass is computed the same way in either case.
			if (ion != 2.0)
			{
				Beta = 1.0;
			}
			// Every IonPass entry is passed through SetMinusToZero after Beta is settled. Br has
			// no IonPass entry, because no salt takes Br.
			IonPass.NH4 = SetMinusToZero(IonPass.NH4);
			IonPass.Na = SetMinusToZero(IonPass.Na);
			IonPass.K = SetMinusToZero(IonPass.K);
			IonPass.Mg = SetMinusToZero(IonPass.Mg);
			IonPass.Ca = SetMinusToZero(IonPass.Ca);
			IonPass.Sr = SetMinusToZero(IonPass.Sr);
			IonPass.Ba = SetMinusToZero(IonPass.Ba);
			IonPass.F = SetMinusToZero(IonPass.F);
			IonPass.Cl = SetMinusToZero(IonPass.Cl);
			IonPass.SO4 = SetMinusToZero(IonPass.SO4);
			IonPass.NO3 = SetMinusToZero(IonPass.NO3);
			IonPass.CO3 = SetMinusToZero(IonPass.CO3);
			IonPass.HCO3 = SetMinusToZero(IonPass.HCO3);
			// B is the last of the fourteen IonPass entries set here. The method returns through
			// the ref parameters only.
			IonPass.B = SetMinusToZero(IonPass.B);
		}
	}
}
