/*
 * Turns charge-based ion values into mass concentrations, rates how close an adjusted feed and a
 * concentrate are to scaling, and fills a grid of element results. Ion_Balance4 adds a carbonate
 * charge correction to pHppm2, divides each ion by its charge and multiplies by its formula
 * weight. It returns the ions, the uncharged species, a total and a CO2 value through ref
 * parameters. Solubility runs one chain of molarity, ionic strength, solubility products and
 * indices twice: on AdjFeed at the pH argument, then on Conc at Conc.pH. Element_selection calls
 * Q_Element.Element for every cell of a 10-row grid. The methods share no state, and Ion_Balance4
 * and Solubility print their inputs and intermediates to the console.
 */
using System;
using QPlus2.Core;
using QPlus2.Core.Calc;
using System.Collections.Generic;

namespace SoltaVo
{
    public static partial class Q_Functions_org
    {
        /// <summary>
        /// Writes every CB2 ion field, Uncharged.CO2, BOH3 and NH3, T_feed and CO2. Each C entry,
        /// and MF.HCO3 and FW.HCO3, must be nonzero, or the divisions below give infinity or NaN in
        /// those outputs.
        /// </summary>
        public static void Ion_Balance4(ref _Ioncomposition CB2, ref double T_feed, ref _Uncharged Uncharged, ref double CO2, _pHppm2 pHppm2, double T_pHppm2, double chemical, _FW FW, _C C, _Ioncomposition ppm, double T_Carbon, _MF MF)
        {
            // Console dump of the inputs only; nothing printed here feeds back into the results.
            Console.WriteLine();
            Console.WriteLine();
            Console.WriteLine("Ion_Balance4 INPUT -----------------------");
            Console.WriteLine("pHppm2");
            Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(pHppm2)));
            Console.WriteLine($"T_pHppm2:{T_pHppm2}");
            Console.WriteLine($"chemical:{chemical}");
            Console.WriteLine("FW");
            Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(FW)));
            Console.WriteLine("C");
            Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(C)));
            Console.WriteLine("ppm");
            Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(ppm)));
            Console.WriteLine($"T_Carbon:{T_Carbon}");
            Console.WriteLine("MF");
            Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(MF)));

            Console.WriteLine();
            Console.WriteLine();
            Console.WriteLine();

            // Charge is an unassigned struct local, so each field must be set in both branches
            // before it is read below; dropping one assignment stops the code compiling.
            _Charge Charge;
            // Chemical 3 splits the correction evenly between carbonate and bicarbonate; any other
            // value puts all of it on bicarbonate. With T_pHppm2 = 10, the first case gives CO3 -5
            // and HCO3 -5, and the second gives HCO3 -10 and CO3 0.
            if (chemical == 3)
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
                Charge.SO4 = 0;
                Charge.NO3 = 0;
                Charge.Br = 0;
                Charge.CO3 = -T_pHppm2 / 2;
                Charge.HCO3 = -T_pHppm2 / 2;
                Charge.B = 0;
                Charge.PO4 = 0;
            }
            else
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
                Charge.SO4 = 0;
                Charge.NO3 = 0;
                Charge.Br = 0;
                Charge.CO3 = 0;
                Charge.HCO3 = -T_pHppm2;
                Charge.B = 0;
                Charge.PO4 = 0;
            }

            // CB is pHppm2 plus the correction; every Charge field except CO3 and HCO3 is zero, so
            // the other ions pass through unchanged.
            _CB CB;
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

            double SumPositive = CB.NH4 + CB.Na + CB.K + CB.Mg + CB.Ca + CB.Sr + CB.Ba + CB.Fe;
            double SumNegative = CB.F + CB.Cl + CB.SO4 + CB.NO3 + CB.Br + CB.CO3 + CB.HCO3 + CB.B + CB.PO4;

            // Divides each value by the ion's charge and multiplies by its formula weight. For
            // CB.Ca = 2, C.Ca = 2 and FW.Ca = 40.08, this gives 40.08. A negative charge in C
            // keeps a negative CB positive.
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
            // Silica carries no charge term, so the ppm value is copied as is.
            CB2.SiO2 = ppm.SiO2;

            // Scales T_Carbon by the CO2 mole fraction from MF, then by 44.009 and by 1000.
            Uncharged.CO2 = T_Carbon * MF.CO2 * 44.009 * 1000;
            // Whatever boron and ammonium the charged results do not account for is booked as the
            // uncharged form. No clamp is applied, so a value is negative when the charged result
            // exceeds the ppm input.
            Uncharged.BOH3 = ppm.B - CB2.B;
            Uncharged.NH3 = ppm.NH4 - CB2.NH4;

            // The total adds every charged ion, the three uncharged species and silica, so it
            // counts each element once, in either its charged or its uncharged form.
            T_feed = CB2.NH4 + CB2.Na + CB2.K + CB2.Mg + CB2.Ca + CB2.Sr + CB2.Ba + CB2.Fe +
                CB2.F + CB2.Cl + CB2.SO4 + CB2.NO3 + CB2.Br + CB2.CO3 + CB2.HCO3 +
                CB2.B + Uncharged.CO2 + Uncharged.BOH3 + Uncharged.NH3 + CB2.PO4 + CB2.SiO2;

            // Converts charged bicarbonate to a molar amount, scales it by the ratio of the CO2
            // and HCO3 mole fractions, and multiplies by 44.
            CO2 = MF.CO2 / MF.HCO3 * CB2.HCO3 / FW.HCO3 * 44;
        }

        /// <summary>
        /// Computes ionic strength, sulfate and fluoride saturation percentages, an LSI-style
        /// value, a Stiff-Davis value and silica saturation, first for AdjFeed and then for Conc.
        /// Each FW entry must be nonzero. Only the fields assigned below are written in S_AdjFeed
        /// and S_Conc.
        /// </summary>
        public static void Solubility(ref _S_AdjFeed S_AdjFeed, ref _S_Conc S_Conc, _AdjFeed AdjFeed, _FW FW, _C C, double T, _Ioncomposition Feed, _Ioncomposition Conc, double pH)
        {
            Console.WriteLine("==Solubility==");
            Console.WriteLine("AdjFeed");
            Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(AdjFeed)));
            Console.WriteLine("FW");
            Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(FW)));
            Console.WriteLine("C");
            Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(C)));
            Console.WriteLine("T");
            Console.WriteLine(T.ToString());
            Console.WriteLine("Feed");
            Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(Feed)));
            Console.WriteLine("Conc");
            Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(Conc)));
            Console.WriteLine("pH");
            Console.WriteLine(pH.ToString());
            Console.WriteLine("==Solubility==");

            // Divides the mass value by formula weight and by 1000 to get a molar value: 400 Ca /
            // 40.08 / 1000 gives about 0.00998.
            _AdjFeed_M AdjFeed_M = new _AdjFeed_M();
            AdjFeed_M.NH4 = AdjFeed.NH4 / FW.NH4 / 1000;
            AdjFeed_M.Na = AdjFeed.Na / FW.Na / 1000;
            AdjFeed_M.K = AdjFeed.K / FW.K / 1000;
            AdjFeed_M.Mg = AdjFeed.Mg / FW.Mg / 1000;
            AdjFeed_M.Ca = AdjFeed.Ca / FW.Ca / 1000;
            AdjFeed_M.Sr = AdjFeed.Sr / FW.Sr / 1000;
            AdjFeed_M.Ba = AdjFeed.Ba / FW.Ba / 1000;
            AdjFeed_M.Fe = AdjFeed.Fe / FW.Fe / 1000;
            AdjFeed_M.F = AdjFeed.F / FW.F / 1000;
            AdjFeed_M.Cl = AdjFeed.Cl / FW.Cl / 1000;
            AdjFeed_M.SO4 = AdjFeed.SO4 / FW.SO4 / 1000;
            AdjFeed_M.NO3 = AdjFeed.NO3 / FW.NO3 / 1000;
            AdjFeed_M.Br = AdjFeed.Br / FW.Br / 1000;
            AdjFeed_M.CO3 = AdjFeed.CO3 / FW.CO3 / 1000;
            AdjFeed_M.HCO3 = AdjFeed.HCO3 / FW.HCO3 / 1000;
            AdjFeed_M.B = AdjFeed.B / FW.B / 1000;
            AdjFeed_M.PO4 = AdjFeed.PO4 / FW.PO4 / 1000;

            // Each ion contributes its molar value times its squared charge from C; the sign of
            // the charge drops out in the square.
            _AdjFeed_IS AdjFeed_IS;
            AdjFeed_IS.NH4 = AdjFeed_M.NH4 * Q_Math.MathPow(C.NH4, 2);
            AdjFeed_IS.Na = AdjFeed_M.Na * Q_Math.MathPow(C.Na, 2);
            AdjFeed_IS.K = AdjFeed_M.K * Q_Math.MathPow(C.K, 2);
            AdjFeed_IS.Mg = AdjFeed_M.Mg * Q_Math.MathPow(C.Mg, 2);
            AdjFeed_IS.Ca = AdjFeed_M.Ca * Q_Math.MathPow(C.Ca, 2);
            AdjFeed_IS.Sr = AdjFeed_M.Sr * Q_Math.MathPow(C.Sr, 2);
            AdjFeed_IS.Ba = AdjFeed_M.Ba * Q_Math.MathPow(C.Ba, 2);
            AdjFeed_IS.Fe = AdjFeed_M.Fe * Q_Math.MathPow(C.Fe, 2);
            AdjFeed_IS.F = AdjFeed_M.F * Q_Math.MathPow(C.F, 2);
            AdjFeed_IS.Cl = AdjFeed_M.Cl * Q_Math.MathPow(C.Cl, 2);
            AdjFeed_IS.SO4 = AdjFeed_M.SO4 * Q_Math.MathPow(C.SO4, 2);
            AdjFeed_IS.NO3 = AdjFeed_M.NO3 * Q_Math.MathPow(C.NO3, 2);
            AdjFeed_IS.Br = AdjFeed_M.Br * Q_Math.MathPow(C.Br, 2);
            AdjFeed_IS.CO3 = AdjFeed_M.CO3 * Q_Math.MathPow(C.CO3, 2);
            AdjFeed_IS.HCO3 = AdjFeed_M.HCO3 * Q_Math.MathPow(C.HCO3, 2);
            AdjFeed_IS.B = AdjFeed_M.B * Q_Math.MathPow(C.B, 2);
            AdjFeed_IS.PO4 = AdjFeed_M.PO4 * Q_Math.MathPow(C.PO4, 2);

            // Ionic strength is half the summed terms: 0.01 M Na and 0.01 M Cl with charges 1 and
            // -1 give (0.01 + 0.01) / 2 = 0.01.
            double AdjFeed_T_IS = (AdjFeed_IS.NH4 + AdjFeed_IS.Na + AdjFeed_IS.K + AdjFeed_IS.Mg + AdjFeed_IS.Ca + AdjFeed_IS.Sr + AdjFeed_IS.Ba + AdjFeed_IS.Fe + AdjFeed_IS.F + AdjFeed_IS.Cl + AdjFeed_IS.SO4 + AdjFeed_IS.NO3 + AdjFeed_IS.Br + AdjFeed_IS.CO3 + AdjFeed_IS.HCO3 + AdjFeed_IS.B + AdjFeed_IS.PO4) / 2;

            // These hold raw ion products for now; they become percentages of the solubility
            // product only further down, once the Ksp values exist.
            S_AdjFeed.CaSO4 = AdjFeed_M.Ca * AdjFeed_M.SO4;
            S_AdjFeed.SrSO4 = AdjFeed_M.Sr * AdjFeed_M.SO4;
            S_AdjFeed.BaSO4 = AdjFeed_M.Ba * AdjFeed_M.SO4;

            // The solubility product is a cubic in ionic strength. At zero ionic strength it is
            // 0.0001 * 0.6981 = 6.981e-5.
            double AdjFeed_Ksp_CaSO4 = 0.0001 * (1.1802 * Q_Math.MathPow(AdjFeed_T_IS, 3) - 6.6149 * Q_Math.MathPow(AdjFeed_T_IS, 2) + 22.163 * AdjFeed_T_IS + 0.6981);
            double AdjFeed_Ksp_SrSO4;
            // Strontium sulfate uses a quartic up to ionic strength 0.3 and a separate cubic above
            // it; the boundary value 0.3 takes the quartic.
            if (AdjFeed_T_IS <= 0.3)
                AdjFeed_Ksp_SrSO4 = (152941 * Q_Math.MathPow(AdjFeed_T_IS, 4) - 51018 * Q_Math.MathPow(AdjFeed_T_IS, 3) + 3871.8 * Q_Math.MathPow(AdjFeed_T_IS, 2) + 2216.3 * AdjFeed_T_IS + 25.318) * 1e-8;
            else
                AdjFeed_Ksp_SrSO4 = (507.35 * Q_Math.MathPow(AdjFeed_T_IS, 3) - 2516.8 * Q_Math.MathPow(AdjFeed_T_IS, 2) + 4396.6 * AdjFeed_T_IS - 177.1) * 1e-8;
            // Temperature terms add 273.15 to T and are linear in the result.
            double AdjFeed_pKw = -0.0101 * (273.15 + T) + 13.368;
            // Math.Log10(10) is 1, so the log argument reduces to 273.15 + T.
            double AdjFeed_pKc = -(-171.9065 - 0.077993 * (273.15 + T) + 2839.319 / (273.15 + T) + 71.595 * Math.Log10(273.15 + T / Math.Log10(10)));
            double AdjFeed_pKb = -0.0333 * (273.15 + T) + 23.955;
            double AdjFeed_Ksp_BaSO4 = (3.872 * Q_Math.MathPow(AdjFeed_T_IS, 4) - 5.4453 * Q_Math.MathPow(AdjFeed_T_IS, 3) + 0.6729 * Q_Math.MathPow(AdjFeed_T_IS, 2) + 8.263 * AdjFeed_T_IS + 0.1374) * 1e-9;
            // The second factor is 1 when 1/(273.15 + T) equals 0.0033540164346805303, which is at
            // T = 25, giving 10^-10.6 there. The correction grows or shrinks as temperature moves
            // away from that point.
            double AdjFeed_Ksp_CaF2 = Q_Math.MathPow(10, -10.6) * Q_Math.MathPow(10, -0.1669908814589666 * (1 / (273.15 + T) - 0.0033540164346805303));
            // The calcium factor uses charge 2 squared and the square root of ionic strength; at
            // zero ionic strength both it and the fluoride factor are 1.
            double AdjFeed_debye_huckel_Ca = Q_Math.MathPow(10, -0.5 * Q_Math.MathPow(2, 2) * Q_Math.MathPow(AdjFeed_T_IS, 0.5) / (1 + 1.4 * Q_Math.MathPow(AdjFeed_T_IS, 0.5) - 0.2 * AdjFeed_T_IS));
            double AdjFeed_debye_huckel_F = Q_Math.MathPow(10, -(0.5 * Q_Math.MathPow(AdjFeed_T_IS, 0.5) / (1 + Q_Math.MathPow(AdjFeed_T_IS, 0.5)) - 0.2 * AdjFeed_T_IS));
            // Both log terms share one bracket and are weighted 0.5 and 2, so the carbonate term
            // is always four times the bicarbonate term.
            double AdjFeed_LOG_HCO3 = 0.5 * (Q_Math.MathPow(AdjFeed_T_IS, 0.5) / (1 + Q_Math.MathPow(AdjFeed_T_IS, 0.5)) - 0.3 * AdjFeed_T_IS);
            double AdjFeed_LOG_CO3 = 2 * (Q_Math.MathPow(AdjFeed_T_IS, 0.5) / (1 + Q_Math.MathPow(AdjFeed_T_IS, 0.5)) - 0.3 * AdjFeed_T_IS);
            // Hydrogen ion from the supplied pH; the hydroxide term below uses pH minus pKb.
            double AdjFeed_H = Q_Math.MathPow(10, -pH);
            double AdjFeed_Charge_CO3 = 2 * AdjFeed_M.CO3 * Q_Math.MathPow(10, -AdjFeed_LOG_CO3);
            double AdjFeed_Charge_HCO3 = AdjFeed_M.HCO3 * Q_Math.MathPow(10, -AdjFeed_LOG_HCO3);
            double AdjFeed_OH = Q_Math.MathPow(10, pH - AdjFeed_pKb);
            // Sums the activity-scaled carbonate charge (counted twice), bicarbonate and
            // hydroxide, minus hydrogen.
            double AdjFeed_Checker_Charge = -AdjFeed_H + AdjFeed_Charge_CO3 + AdjFeed_Charge_HCO3 + AdjFeed_OH;
            double AdjFeed_pH_calc;
            // A sum of zero or less has no logarithm, so 7 is used in its place.
            if (AdjFeed_Checker_Charge > 0)
                AdjFeed_pH_calc = -Math.Log10(AdjFeed_Checker_Charge);
            else
                AdjFeed_pH_calc = 7;
            // Uses calcium molarity scaled by the carbonate log term. With zero calcium this is
            // -log10(0) = +infinity, which the Feed.Ca check below keeps out of the index.
            double AdjFeed_LogCa = -Math.Log10(AdjFeed_M.Ca * Q_Math.MathPow(10, -AdjFeed_LOG_CO3));
            double AdjFeed_LSI = AdjFeed_pKw - AdjFeed_pKc + AdjFeed_LogCa + AdjFeed_pH_calc;
            // Both coefficients are cubics in ionic strength; the Stiff-Davis constant is a times
            // T plus b, so it moves linearly with temperature.
            double AdjFeed_a = 0.0012 * Q_Math.MathPow(AdjFeed_T_IS, 3) - 0.0055 * Q_Math.MathPow(AdjFeed_T_IS, 2) + 0.0082 * AdjFeed_T_IS - 0.0166;
            double AdjFeed_b = 0.5649 * Q_Math.MathPow(AdjFeed_T_IS, 3) - 2.323 * Q_Math.MathPow(AdjFeed_T_IS, 2) + 2.9496 * AdjFeed_T_IS + 2.6339;
            double AdjFeed_Stiff_Davis_C = AdjFeed_a * T + AdjFeed_b;

            // Zero feed calcium gives the fixed value -14 instead of an index built on the
            // infinite log term.
            if (Feed.Ca == 0)
                S_AdjFeed.LSI = -14;
            else
                S_AdjFeed.LSI = pH - AdjFeed_LSI;

            // Each ion product over its solubility product, times 100, gives percent saturation: a
            // product of 1e-5 against a Ksp of 2e-4 reads 5.
            S_AdjFeed.CaSO4 = S_AdjFeed.CaSO4 / AdjFeed_Ksp_CaSO4 * 100;
            S_AdjFeed.SrSO4 = S_AdjFeed.SrSO4 / AdjFeed_Ksp_SrSO4 * 100;
            S_AdjFeed.BaSO4 = S_AdjFeed.BaSO4 / AdjFeed_Ksp_BaSO4 * 100;
            // Calcium and fluoride are scaled by their activity factors, and fluoride is squared
            // because the salt holds two fluoride ions.
            S_AdjFeed.CaF2 = AdjFeed_M.Ca * AdjFeed_debye_huckel_Ca * Q_Math.MathPow(AdjFeed_M.F * AdjFeed_debye_huckel_F, 2) / AdjFeed_Ksp_CaF2 * 100;

            Console.WriteLine($"AdjFeed_M.Ca={AdjFeed_M.Ca}/AdjFeed_debye_huckel_Ca={AdjFeed_debye_huckel_Ca}/AdjFeed_M.F={AdjFeed_M.F}/AdjFeed_debye_huckel_F={AdjFeed_debye_huckel_F}/AdjFeed_Ksp_CaF2={AdjFeed_Ksp_CaF2}");
            Console.WriteLine($"S_AdjFeed.CaF2={S_AdjFeed.CaF2.ToString()}");
            // Same form as the LSI line, but with the Stiff-Davis constant in place of pKw minus
            // pKc.
            S_AdjFeed.Stiff_Davis_Index = pH - (AdjFeed_LogCa + AdjFeed_pH_calc + AdjFeed_Stiff_Davis_C);
            // Base silica solubility rises by 2 per degree; T = 25 gives 125.
            double AdjFeed_Sat_SiO2 = 2 * T + 75;
            double AdjFeed_Sat_SiO2_Temp;
            // Below pH 7.75 the base is scaled linearly by -0.12 pH + 1.84, which is 1.0 at pH 7;
            // at 7.75 and above a cubic in pH is used.
            if (pH < 7.75)
                AdjFeed_Sat_SiO2_Temp = AdjFeed_Sat_SiO2 * (-0.12 * pH + 1.84);
            else
                AdjFeed_Sat_SiO2_Temp = AdjFeed_Sat_SiO2 * (0.3102 * Q_Math.MathPow(pH, 3) - 7.7173 * Q_Math.MathPow(pH, 2) + 64.611 * pH - 180.63);
            // Silica at or below 15 reports 0 saturation; above it, 30 against a limit of 125
            // gives 24.
            if (AdjFeed.SiO2 > 15)
                S_AdjFeed.SiO2 = AdjFeed.SiO2 / AdjFeed_Sat_SiO2_Temp * 100;
            else
                S_AdjFeed.SiO2 = 0;

            // The concentrate pass repeats every feed step on Conc values, with its own ionic
            // strength and constants.
            _Conc_M Conc_M;
            Conc_M.NH4 = Conc.NH4 / FW.NH4 / 1000;
            Conc_M.Na = Conc.Na / FW.Na / 1000;
            Conc_M.K = Conc.K / FW.K / 1000;
            Conc_M.Mg = Conc.Mg / FW.Mg / 1000;
            Conc_M.Ca = Conc.Ca / FW.Ca / 1000;
            Conc_M.Sr = Conc.Sr / FW.Sr / 1000;
            Conc_M.Ba = Conc.Ba / FW.Ba / 1000;
            Conc_M.Fe = Conc.Fe / FW.Fe / 1000;
            Conc_M.F = Conc.F / FW.F / 1000;
            Conc_M.Cl = Conc.Cl / FW.Cl / 1000;
            Conc_M.SO4 = Conc.SO4 / FW.SO4 / 1000;
            Conc_M.NO3 = Conc.NO3 / FW.NO3 / 1000;
            Conc_M.Br = Conc.Br / FW.Br / 1000;
            Conc_M.CO3 = Conc.CO3 / FW.CO3 / 1000;
            Conc_M.HCO3 = Conc.HCO3 / FW.HCO3 / 1000;
            Conc_M.B = Conc.B / FW.B / 1000;
            Conc_M.PO4 = Conc.PO4 / FW.PO4 / 1000;
            Console.WriteLine("솔루빌리티  ==> Conc_M");
            Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(Conc_M)));

            _Conc_IS Conc_IS;
            Conc_IS.NH4 = Conc_M.NH4 * Q_Math.MathPow(C.NH4, 2);
            Conc_IS.Na = Conc_M.Na * Q_Math.MathPow(C.Na, 2);
            Conc_IS.K = Conc_M.K * Q_Math.MathPow(C.K, 2);
            Conc_IS.Mg = Conc_M.Mg * Q_Math.MathPow(C.Mg, 2);
            Conc_IS.Ca = Conc_M.Ca * Q_Math.MathPow(C.Ca, 2);
            Conc_IS.Sr = Conc_M.Sr * Q_Math.MathPow(C.Sr, 2);
            Conc_IS.Ba = Conc_M.Ba * Q_Math.MathPow(C.Ba, 2);
            Conc_IS.Fe = Conc_M.Fe * Q_Math.MathPow(C.Fe, 2);
            Conc_IS.F = Conc_M.F * Q_Math.MathPow(C.F, 2);
            Conc_IS.Cl = Conc_M.Cl * Q_Math.MathPow(C.Cl, 2);
            Conc_IS.SO4 = Conc_M.SO4 * Q_Math.MathPow(C.SO4, 2);
            Conc_IS.NO3 = Conc_M.NO3 * Q_Math.MathPow(C.NO3, 2);
            Conc_IS.Br = Conc_M.Br * Q_Math.MathPow(C.Br, 2);
            Conc_IS.CO3 = Conc_M.CO3 * Q_Math.MathPow(C.CO3, 2);
            Conc_IS.HCO3 = Conc_M.HCO3 * Q_Math.MathPow(C.HCO3, 2);
            Conc_IS.B = Conc_M.B * Q_Math.MathPow(C.B, 2);
            Conc_IS.PO4 = Conc_M.PO4 * Q_Math.MathPow(C.PO4, 2);
            Console.WriteLine("솔루빌리티  ==> Conc_IS");
            Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(Conc_IS)));

            double Conc_T_IS = (Conc_IS.NH4 + Conc_IS.Na + Conc_IS.K + Conc_IS.Mg + Conc_IS.Ca + Conc_IS.Sr + Conc_IS.Ba + Conc_IS.Fe + Conc_IS.F + Conc_IS.Cl + Conc_IS.SO4 + Conc_IS.NO3 + Conc_IS.Br + Conc_IS.CO3 + Conc_IS.HCO3 + Conc_IS.B + Conc_IS.PO4) / 2;
            S_Conc.CaSO4 = Conc_M.Ca * Conc_M.SO4;
            S_Conc.SrSO4 = Conc_M.Sr * Conc_M.SO4;
            S_Conc.BaSO4 = Conc_M.Ba * Conc_M.SO4;
            double Conc_Ksp_CaSO4 = 0.0001 * (1.1802 * Q_Math.MathPow(Conc_T_IS, 3) - 6.6149 * Q_Math.MathPow(Conc_T_IS, 2) + 22.163 * Conc_T_IS + 0.6981);
            double Conc_Ksp_SrSO4;
            if (Conc_T_IS <= 0.3)
                Conc_Ksp_SrSO4 = (152941 * Q_Math.MathPow(Conc_T_IS, 4) - 51018 * Q_Math.MathPow(Conc_T_IS, 3) + 3871.8 * Q_Math.MathPow(Conc_T_IS, 2) + 2216.3 * Conc_T_IS + 25.318) * 1e-8;
            else
                Conc_Ksp_SrSO4 = (507.35 * Q_Math.MathPow(Conc_T_IS, 3) - 2516.8 * Q_Math.MathPow(Conc_T_IS, 2) + 4396.6 * Conc_T_IS - 177.1) * 1e-8;
            double Conc_pKw = -0.0101 * (273.15 + T) + 13.368;
            double Conc_pKc = -(-171.9065 - 0.077993 * (273.15 + T) + 2839.319 / (273.15 + T) + 71.595 * Math.Log10(273.15 + T / Math.Log10(10)));
            double Conc_pKb = -0.0333 * (273.15 + T) + 23.955;
            double Conc_Ksp_BaSO4 = (3.872 * Q_Math.MathPow(Conc_T_IS, 4) - 5.4453 * Q_Math.MathPow(Conc_T_IS, 3) + 0.6729 * Q_Math.MathPow(Conc_T_IS, 2) + 8.263 * Conc_T_IS + 0.1374) * 1e-9;
            double Conc_Ksp_CaF2 = Q_Math.MathPow(10, -10.6) * Q_Math.MathPow(10, -0.1669908814589666 * (1 / (273.15 + T) - 0.0033540164346805303));
            double Conc_debye_huckel_Ca = Q_Math.MathPow(10, -0.5 * Q_Math.MathPow(2, 2) * Q_Math.MathPow(Conc_T_IS, 0.5) / (1 + 1.4 * Q_Math.MathPow(Conc_T_IS, 0.5) - 0.2 * Conc_T_IS));
            Console.WriteLine($"Conc_T_IS={Conc_T_IS}");
            Console.WriteLine($"Conc_debye_huckel_Ca={Conc_debye_huckel_Ca}");
            double Conc_debye_huckel_F = Q_Math.MathPow(10, -(0.5 * Q_Math.MathPow(Conc_T_IS, 0.5) / (1 + Q_Math.MathPow(Conc_T_IS, 0.5)) - 0.2 * Conc_T_IS));
            double Conc_LOG_HCO3 = 0.5 * (Q_Math.MathPow(Conc_T_IS, 0.5) / (1 + Q_Math.MathPow(Conc_T_IS, 0.5)) - 0.3 * Conc_T_IS);
            double Conc_LOG_CO3 = 2 * (Q_Math.MathPow(Conc_T_IS, 0.5) / (1 + Q_Math.MathPow(Conc_T_IS, 0.5)) - 0.3 * Conc_T_IS);
            // Hydrogen, hydroxide and the indices here use Conc.pH, not the pH argument used for
            // the feed.
            double Conc_H = Q_Math.MathPow(10, -Conc.pH);
            double Conc_Charge_CO3 = 2 * Conc_M.CO3 * Q_Math.MathPow(10, -Conc_LOG_CO3);
            double Conc_Charge_HCO3 = Conc_M.HCO3 * Q_Math.MathPow(10, -Conc_LOG_HCO3);
            double Conc_OH = Q_Math.MathPow(10, Conc.pH - Conc_pKb);
            double Conc_Checker_Charge = -Conc_H + Conc_Charge_CO3 + Conc_Charge_HCO3 + Conc_OH;
            double Conc_pH_calc;
            if (Conc_Checker_Charge > 0)
                Conc_pH_calc = -Math.Log10(Conc_Checker_Charge);
            else
                Conc_pH_calc = 7;
            double Conc_LogCa = -Math.Log10(Conc_M.Ca * Q_Math.MathPow(10, -Conc_LOG_CO3));
            double Conc_LSI = Conc_pKw - Conc_pKc + Conc_LogCa + Conc_pH_calc;
            double Conc_a = 0.0012 * Q_Math.MathPow(Conc_T_IS, 3) - 0.0055 * Q_Math.MathPow(Conc_T_IS, 2) + 0.0082 * Conc_T_IS - 0.0166;
            double Conc_b = 0.5649 * Q_Math.MathPow(Conc_T_IS, 3) - 2.323 * Q_Math.MathPow(Conc_T_IS, 2) + 2.9496 * Conc_T_IS + 2.6339;
            double Conc_Stiff_Davis_C = Conc_a * T + Conc_b;
            // The zero test reads Feed.Ca, so the concentrate value is -14 whenever the feed has
            // no calcium, whatever Conc.Ca holds.
            if (Feed.Ca == 0)
                S_Conc.LSI = -14;
            else
                S_Conc.LSI = Conc.pH - Conc_LSI;

            S_Conc.CaSO4 = S_Conc.CaSO4 / Conc_Ksp_CaSO4 * 100;
            S_Conc.SrSO4 = S_Conc.SrSO4 / Conc_Ksp_SrSO4 * 100;
            S_Conc.BaSO4 = S_Conc.BaSO4 / Conc_Ksp_BaSO4 * 100;
            S_Conc.CaF2 = Conc_M.Ca * Conc_debye_huckel_Ca * Q_Math.MathPow(Conc_M.F * Conc_debye_huckel_F, 2) / Conc_Ksp_CaF2 * 100;
            Console.WriteLine($"Conc_M.Ca={Conc_M.Ca}/Conc_debye_huckel_Ca={Conc_debye_huckel_Ca}/Conc_M.F={Conc_M.F}/Conc_debye_huckel_F={Conc_debye_huckel_F}/Conc_Ksp_CaF2={Conc_Ksp_CaF2}");
            Console.WriteLine($"S_Conc.CaF2={S_Conc.CaF2}");

            S_Conc.Stiff_Davis_Index = Conc.pH - (Conc_LogCa + Conc_pH_calc + Conc_Stiff_Davis_C);
            // Reuses the feed's base silica solubility, which depends only on T, and applies the
            // pH factor with Conc.pH.
            double Conc_Sat_SiO2_Temp = 0;
            if (Conc.pH < 7.75)
                Conc_Sat_SiO2_Temp = AdjFeed_Sat_SiO2 * (-0.12 * Conc.pH + 1.84);
            else
                Conc_Sat_SiO2_Temp = AdjFeed_Sat_SiO2 * (0.3102 * Q_Math.MathPow(Conc.pH, 3) - 7.7173 * Q_Math.MathPow(Conc.pH, 2) + 64.611 * Conc.pH - 180.63);
            if (Conc.SiO2 > 15)
                S_Conc.SiO2 = Conc.SiO2 / Conc_Sat_SiO2_Temp * 100;
            else
                S_Conc.SiO2 = 0;
        }

        /// <summary>
        /// Fills ElementNO and A in place and replaces Area with a new 10 by No_M grid. The caller
        /// must size ElementNO and A to at least 10 rows by No_M columns, and elementNumber must
        /// hold at least No_M entries.
        /// </summary>
        public static void Element_selection(ref double[,] Area, ref double[,] ElementNO, ref double[,] A, double T, double FF, double PF, int No_M, int[] elementNumber)
        {

            // One pressure variable is passed by ref to every Element call, so whatever a call
            // leaves in it is the input to the next cell.
            double pressure = 0;

            // Width, Length and the other grids are local, so only Area, A and ElementNO reach the
            // caller.
            Area = Q_Math.newDouble(10, No_M);
            double[,] Width = Q_Math.newDouble(10, No_M);
            double[,] Length = Q_Math.newDouble(10, No_M);
            double[,] N = Q_Math.newDouble(10, No_M);
            double[,] PipeNO = Q_Math.newDouble(10, No_M);
            double[,] SPV = Q_Math.newDouble(10, No_M);
            double[,] SP = Q_Math.newDouble(10, No_M);
            double[,] P = Q_Math.newDouble(10, No_M);
            double[,] PL = Q_Math.newDouble(10, No_M);
            double[,] BPP = Q_Math.newDouble(10, No_M);
            double[,] BPT = Q_Math.newDouble(10, No_M);
            double[,] VV = Q_Math.newDouble(10, No_M);
            double[,] D = Q_Math.newDouble(10, No_M);

            Q_Element Element = new Q_Element();

            // Rows run 0 to 9 and columns 0 to No_M - 1, with each cell handled once in row-major
            // order.
            for (int i = 0; i < 10; i++)
            {
                for (int j = 0; j < No_M; j++)
                {
                    // Only No_M from 1 to 8 has a branch; for any other value the loop makes no
                    // Element calls and assigns no ElementNO entries. Each branch rewrites the
                    // whole ElementNO row with the same elementNumber values on every column pass,
                    // so cell [i, j] always receives elementNumber[j].
                    if (No_M == 1)
                    {
                        ElementNO[i, 0] = elementNumber[0];
                        // Element receives the cell's element number with T, FF and PF and writes
                        // that cell's area, dimensions, A value and other results through its ref
                        // arguments.
                        Element.Element(ref Area[i, j], ref Width[i, j], ref Length[i, j], ref PipeNO[i, j], ref N[i, j], ref A[i, j], ref SPV[i, j], ref SP[i, j], ref P[i, j], ref PL[i, j], ref BPP[i, j], ref BPT[i, j], ref VV[i, j], ref D[i, j], ref pressure, T, FF, PF, ElementNO[i, j]);
                    }
                    else if (No_M == 2)
                    {
                        ElementNO[i, 0] = elementNumber[0];
                        ElementNO[i, 1] = elementNumber[1];
                        Element.Element(ref Area[i, j], ref Width[i, j], ref Length[i, j], ref PipeNO[i, j], ref N[i, j], ref A[i, j], ref SPV[i, j], ref SP[i, j], ref P[i, j], ref PL[i, j], ref BPP[i, j], ref BPT[i, j], ref VV[i, j], ref D[i, j], ref pressure, T, FF, PF, ElementNO[i, j]);
                    }
                    else if (No_M == 3)
                    {
                        ElementNO[i, 0] = elementNumber[0];
                        ElementNO[i, 1] = elementNumber[1];
                        ElementNO[i, 2] = elementNumber[2];
                        Element.Element(ref Area[i, j], ref Width[i, j], ref Length[i, j], ref PipeNO[i, j], ref N[i, j], ref A[i, j], ref SPV[i, j], ref SP[i, j], ref P[i, j], ref PL[i, j], ref BPP[i, j], ref BPT[i, j], ref VV[i, j], ref D[i, j], ref pressure, T, FF, PF, ElementNO[i, j]);
                    }
                    else if (No_M == 4)
                    {
                        ElementNO[i, 0] = elementNumber[0];
                        ElementNO[i, 1] = elementNumber[1];
                        ElementNO[i, 2] = elementNumber[2];
                        ElementNO[i, 3] = elementNumber[3];
                        Element.Element(ref Area[i, j], ref Width[i, j], ref Length[i, j], ref PipeNO[i, j], ref N[i, j], ref A[i, j], ref SPV[i, j], ref SP[i, j], ref P[i, j], ref PL[i, j], ref BPP[i, j], ref BPT[i, j], ref VV[i, j], ref D[i, j], ref pressure, T, FF, PF, ElementNO[i, j]);
                    }
                    else if (No_M == 5)
                    {
                        ElementNO[i, 0] = elementNumber[0];
                        ElementNO[i, 1] = elementNumber[1];
                        ElementNO[i, 2] = elementNumber[2];
                        ElementNO[i, 3] = elementNumber[3];
                        ElementNO[i, 4] = elementNumber[4];
                        Element.Element(ref Area[i, j], ref Width[i, j], ref Length[i, j], ref PipeNO[i, j], ref N[i, j], ref A[i, j], ref SPV[i, j], ref SP[i, j], ref P[i, j], ref PL[i, j], ref BPP[i, j], ref BPT[i, j], ref VV[i, j], ref D[i, j], ref pressure, T, FF, PF, ElementNO[i, j]);
                    }
                    else if (No_M == 6)
                    {
                        ElementNO[i, 0] = elementNumber[0];
                        ElementNO[i, 1] = elementNumber[1];
                        ElementNO[i, 2] = elementNumber[2];
                        ElementNO[i, 3] = elementNumber[3];
                        ElementNO[i, 4] = elementNumber[4];
                        ElementNO[i, 5] = elementNumber[5];
                        Element.Element(ref Area[i, j], ref Width[i, j], ref Length[i, j], ref PipeNO[i, j], ref N[i, j], ref A[i, j], ref SPV[i, j], ref SP[i, j], ref P[i, j], ref PL[i, j], ref BPP[i, j], ref BPT[i, j], ref VV[i, j], ref D[i, j], ref pressure, T, FF, PF, ElementNO[i, j]);
                    }
                    else if (No_M == 7)
                    {
                        ElementNO[i, 0] = elementNumber[0];
                        ElementNO[i, 1] = elementNumber[1];
                        ElementNO[i, 2] = elementNumber[2];
                        ElementNO[i, 3] = elementNumber[3];
                        ElementNO[i, 4] = elementNumber[4];
                        ElementNO[i, 5] = elementNumber[5];
                        ElementNO[i, 6] = elementNumber[6];
                        Element.Element(ref Area[i, j], ref Width[i, j], ref Length[i, j], ref PipeNO[i, j], ref N[i, j], ref A[i, j], ref SPV[i, j], ref SP[i, j], ref P[i, j], ref PL[i, j], ref BPP[i, j], ref BPT[i, j], ref VV[i, j], ref D[i, j], ref pressure, T, FF, PF, ElementNO[i, j]);
                    }
                    else if (No_M == 8)
                    {
                        ElementNO[i, 0] = elementNumber[0];
                        ElementNO[i, 1] = elementNumber[1];
                        ElementNO[i, 2] = elementNumber[2];
                        ElementNO[i, 3] = elementNumber[3];
                        ElementNO[i, 4] = elementNumber[4];
                        ElementNO[i, 5] = elementNumber[5];
                        ElementNO[i, 6] = elementNumber[6];
                        ElementNO[i, 7] = elementNumber[7];
                        Element.Element(ref Area[i, j], ref Width[i, j], ref Length[i, j], ref PipeNO[i, j], ref N[i, j], ref A[i, j], ref SPV[i, j], ref SP[i, j], ref P[i, j], ref PL[i, j], ref BPP[i, j], ref BPT[i, j], ref VV[i, j], ref D[i, j], ref pressure, T, FF, PF, ElementNO[i, j]);
                    }
                }
            }
            // Builds one "Area[i,j]=value" string per cell, rows first, from the final Area grid.
            List<string> Print = new List<string>();
            for (int i = 0; i < Area.GetLength(0); i++)
            {
                for (int j = 0; j < Area.GetLength(1); j++)
                {
                    Print.Add($"Area[{i.ToString()},{j.ToString()}]={Area[i, j].ToString()}");
                }
            }
        }
    }
}
