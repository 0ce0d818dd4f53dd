/*
 * Computes water-chemistry quantities and sets up a membrane-element grid, returning results
 * through ref parameters and console output rather than return values. Ion_Balance4 adjusts a
 * per-ion charge balance by a correction term, turns the balanced values into per-ion
 * concentrations, and adds the uncharged CO2, B(OH)3 and NH3 parts to reach a feed total.
 * Solubility runs the same scaling sequence twice: once for the adjusted feed with the pH argument
 * and once for the concentrate with Conc.pH. Each pass goes molarity, then ionic strength, then
 * activity terms, then saturation percentages and indices. Element_selection fills a 10-row by
 * No_M-column grid by calling Q_Element.Element once per cell with a shared PA accumulator.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SoltaVo
{
    public static partial class Q_Functions
    {
        /// <summary>
        /// Writes every listed field of CB2 and of Uncharged, and replaces T_feed and CO2. The
        /// other ref and value inputs are only read. The incoming values of the ref outputs are
        /// never read, so callers can pass uninitialised holders.
        /// </summary>
        public static void Ion_Balance4(ref _Ioncomposition CB2, ref double T_feed,ref _Uncharged Uncharged, ref double CO2, _pHppm2 pHppm2, double T_pHppm2, double chemical, _FW FW, _C C, _Ioncomposition ppm, double T_Carbon, _MF MF)
        {
            // The console dump of all inputs only prints diagnostics and has no effect on any
            // value computed below.
            System.Console.WriteLine();
            System.Console.WriteLine();
            System.Console.WriteLine("Ion_Balance4 INPUT -----------------------");
            System.Console.WriteLine("pHppm2");
            System.Console.WriteLine(String.Join(System.Environment.NewLine + "\t", Q_Math.PrintProperties(pHppm2)));
            System.Console.WriteLine("T_pHppm2:{0}", T_pHppm2);
            System.Console.WriteLine("chemical:{0}", chemical);
            System.Console.WriteLine("FW");
            System.Console.WriteLine(String.Join(System.Environment.NewLine + "\t", Q_Math.PrintProperties(FW)));
            System.Console.WriteLine("C");
            System.Console.WriteLine(String.Join(System.Environment.NewLine + "\t", Q_Math.PrintProperties(C)));
            System.Console.WriteLine("ppm");
            System.Console.WriteLine(String.Join(System.Environment.NewLine + "\t", Q_Math.PrintProperties(ppm)));
            System.Console.WriteLine("T_Carbon:{0}", T_Carbon);
            System.Console.WriteLine("MF");
            System.Console.WriteLine(String.Join(System.Environment.NewLine + "\t", Q_Math.PrintProperties(MF)));
            System.Console.WriteLine();
            System.Console.WriteLine();
            System.Console.WriteLine();
            // Charge is declared without new, so C# definite assignment requires each branch below
            // to assign every field before CB reads them. Any field added to _Charge must be set
            // in both branches.
            _Charge Charge;

            // Only the HCO3 and CO3 entries receive the correction. With chemical == 3 and
            // T_pHppm2 = 10, CO3 and HCO3 each drop by 5. Any other chemical value takes the else
            // branch, where HCO3 alone drops by 10.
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
                Charge.CO3 = - T_pHppm2/2;
                Charge.HCO3 = -T_pHppm2/2;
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

            // CB is the pHppm2 entry plus the correction for each ion, so for every ion except CO3
            // and HCO3 it equals pHppm2 unchanged.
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

            double Cat = CB.NH4 + CB.Na + CB.K + CB.Mg + CB.Ca + CB.Sr + CB.Ba + CB.Fe;
            double An = CB.F + CB.Cl + CB.SO4 + CB.NO3 + CB.Br + CB.CO3 + CB.HCO3 + CB.B + CB.PO4;

            // Each ion is divided by its C entry and multiplied by its FW entry. For example,
            // CB.Ca = 4, C.Ca = 2 and FW.Ca = 40.08 give 80.16. A zero C entry gives Infinity or
            // NaN, since double division does not throw.
            CB2.NH4 = (CB.NH4 / C.NH4) * FW.NH4;
            CB2.Na = (CB.Na / C.Na) * FW.Na;
            CB2.K = (CB.K / C.K) * FW.K;
            CB2.Mg = (CB.Mg / C.Mg) * FW.Mg;
            CB2.Ca = (CB.Ca / C.Ca) * FW.Ca;
            CB2.Sr = (CB.Sr / C.Sr) * FW.Sr;
            CB2.Ba = (CB.Ba / C.Ba) * FW.Ba;
            CB2.Fe = (CB.Fe / C.Fe) * FW.Fe;
            CB2.F = (CB.F / C.F) * FW.F;
            CB2.Cl = (CB.Cl / C.Cl) * FW.Cl;
            CB2.SO4 = (CB.SO4 / C.SO4) * FW.SO4;
            CB2.NO3 = (CB.NO3 / C.NO3) * FW.NO3;
            CB2.Br = (CB.Br / C.Br) * FW.Br;
            CB2.CO3 = (CB.CO3 / C.CO3) * FW.CO3;
            CB2.HCO3 = (CB.HCO3 / C.HCO3) * FW.HCO3;
            CB2.B = (CB.B / C.B) * FW.B;
            CB2.PO4 = (CB.PO4 / C.PO4) * FW.PO4;
            // SiO2 has no term in the charge balance above, so it is copied straight from ppm.
            CB2.SiO2 = ppm.SiO2;

            // With T_Carbon = 0.002 and MF.CO2 = 0.5, this gives 0.002 * 0.5 * 44.009 * 1000 =
            // 44.009.
            Uncharged.CO2 = T_Carbon * MF.CO2 * 44.009 * 1000;// 44.009은 CO2의 분자량 (g/molCO2)

            //BOH3를 구할 때 pH의 크기나 제조수의 탄산화 정도에 따른 고려기 생략됨.
            Uncharged.BOH3 = ppm.B - CB2.B;
            // Like B(OH)3 just above, NH3 is whatever part of the ppm total the charged form does
            // not account for. For example, ppm.NH4 = 10 and CB2.NH4 = 7 leave 3. Nothing clamps
            // the result, so it goes negative when CB2 exceeds ppm.
            Uncharged.NH3 = ppm.NH4 - CB2.NH4;

            // Sums every charged CB2 entry, the three uncharged parts and SiO2. It therefore must
            // run after the Uncharged assignments above, or it would add stale values.
            T_feed = CB2.NH4 + CB2.Na + CB2.K + CB2.Mg + CB2.Ca + CB2.Sr + CB2.Ba + CB2.Fe + CB2.F
                   + CB2.Cl + CB2.SO4 + CB2.NO3 + CB2.Br + CB2.CO3 + CB2.HCO3 + CB2.B + Uncharged.CO2 + Uncharged.BOH3 + Uncharged.NH3 + CB2.PO4 + CB2.SiO2;

            // This CO2 output is derived separately from Uncharged.CO2: the MF ratio is scaled by
            // HCO3 divided by FW.HCO3. For example, a ratio of 0.5, CB2.HCO3 = 122 and FW.HCO3 =
            // 61 give 0.5 * 2 * 44 = 44.
            CO2 = (MF.CO2 / MF.HCO3 * CB2.HCO3 / FW.HCO3) * 44;// 44는 CO2의 분자량 (g/molCO2)
        }
        
        /// <summary>
        /// Fills S_AdjFeed from AdjFeed with the pH argument, then S_Conc from Conc with Conc.pH.
        /// Both passes use the same temperature T in degrees Celsius, and both gate their LSI on
        /// Feed.Ca. Apart from that, Feed is not read.
        /// </summary>
        public static void Solubility(ref _S_AdjFeed S_AdjFeed,ref _S_Conc S_Conc, _AdjFeed AdjFeed, _FW FW, _C C, double T, _Ioncomposition Feed, _Ioncomposition Conc, double pH)
        {
            // The bracketed dump is diagnostics only; the calculation starts at the molarity
            // block.
            System.Console.WriteLine("==Solubility==");
            System.Console.WriteLine("AdjFeed");
            System.Console.WriteLine(String.Join(System.Environment.NewLine + "\t", Q_Math.PrintProperties(AdjFeed)));
            System.Console.WriteLine("FW");
            System.Console.WriteLine(String.Join(System.Environment.NewLine + "\t", Q_Math.PrintProperties(FW)));
            System.Console.WriteLine("C");
            System.Console.WriteLine(String.Join(System.Environment.NewLine + "\t", Q_Math.PrintProperties(C)));
            System.Console.WriteLine("T");
            System.Console.WriteLine(T.ToString());
            System.Console.WriteLine("Feed");
            System.Console.WriteLine(String.Join(System.Environment.NewLine + "\t", Q_Math.PrintProperties(Feed)));
            System.Console.WriteLine("Conc");
            System.Console.WriteLine(String.Join(System.Environment.NewLine + "\t", Q_Math.PrintProperties(Conc)));
            System.Console.WriteLine("pH");
            System.Console.WriteLine(pH.ToString());
            System.Console.WriteLine("==Solubility==");

            //M 몰농도 (mol/L)
            _AdjFeed_M AdjFeed_M = new _AdjFeed_M();
            // Each ion is divided by its FW entry and then by 1000 to reach mol/L. For example,
            // AdjFeed.Ca = 80.16 with FW.Ca = 40.08 gives 0.002. A zero FW entry yields Infinity
            // or NaN rather than an exception.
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

            //IS 이온강도
            _AdjFeed_IS AdjFeed_IS;
            // Each term is the molarity times the square of the ion's C entry. This feeds the
            // standard half-sum ionic-strength formula on the next statement.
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

            // For example, 0.01 M of two ions whose squared C entry is 1 gives (0.01 + 0.01) / 2 =
            // 0.01. An all-zero feed gives 0, and every fit below then falls back to its constant
            // term.
            double AdjFeed_T_IS = (AdjFeed_IS.NH4 + AdjFeed_IS.Na + AdjFeed_IS.K + AdjFeed_IS.Mg + AdjFeed_IS.Ca + AdjFeed_IS.Sr + AdjFeed_IS.Ba + AdjFeed_IS.Fe
                                        + AdjFeed_IS.F + AdjFeed_IS.Cl + AdjFeed_IS.SO4 + AdjFeed_IS.NO3 + AdjFeed_IS.Br + AdjFeed_IS.CO3 + AdjFeed_IS.HCO3 + AdjFeed_IS.B + AdjFeed_IS.PO4) / 2;

            // These raw molarity products are held in S_AdjFeed only temporarily. They are
            // overwritten with percentages at the saturation step further down, so that step must
            // stay after this one.
            S_AdjFeed.CaSO4 = AdjFeed_M.Ca * AdjFeed_M.SO4;
            S_AdjFeed.SrSO4 = AdjFeed_M.Sr * AdjFeed_M.SO4;
            S_AdjFeed.BaSO4 = AdjFeed_M.Ba * AdjFeed_M.SO4;

            // This ionic-strength polynomial is the divisor for CaSO4. At zero ionic strength it
            // reduces to 0.6981e-4.
            double AdjFeed_debye_huckel_Ca_CO3 = 0.0001 * (1.1802 * Q_Math.MathPow(AdjFeed_T_IS, 3) - 6.6149 * Q_Math.MathPow(AdjFeed_T_IS, 2) + 22.163 * AdjFeed_T_IS + 0.6981);

            double AdjFeed_debye_huckel_Sr_SO4, AdjFeed_debye_huckel_Ba_SO4;
            // The SrSO4 fit switches polynomials at an ionic strength of 0.3. Values up to and
            // including 0.3 use the quartic; larger ones use the cubic.
            if (AdjFeed_T_IS <= 0.3)
            {
                AdjFeed_debye_huckel_Sr_SO4 = (152941 * Q_Math.MathPow(AdjFeed_T_IS, 4) - 51018 * Q_Math.MathPow(AdjFeed_T_IS, 3) + 3871.8 * Q_Math.MathPow(AdjFeed_T_IS, 2) + 2216.3 * AdjFeed_T_IS + 25.318) * 1e-8;
            }
            else
            {
                AdjFeed_debye_huckel_Sr_SO4 = (507.35 * Q_Math.MathPow(AdjFeed_T_IS, 3) - 2516.8 * Q_Math.MathPow(AdjFeed_T_IS, 2) + 4396.6 * AdjFeed_T_IS - 177.1) * 1e-8;
            }

            // T is converted from Celsius to Kelvin by adding 273.15. At 25 °C this gives -0.0101
            // * 298.15 + 13.368 ≈ 10.357.
            double AdjFeed_pkw = -0.0101 * (273.15 + T) + 13.368;//외부 파라미터
            // Math.Log10(10) is exactly 1, so the inner division leaves the Kelvin temperature
            // unchanged before its log is taken.
            double AdjFeed_pks = -1 * (-171.9065 - 0.077993 * (273.15 + T) + 2839.319 / (273.15 + T) + 71.595 * System.Math.Log10((273.15 + T) / System.Math.Log10(10)));
            // At 25 °C this linear fit gives -0.0333 * 298.15 + 23.955 ≈ 14.027.
            double AdjFeed_pKd = -0.0333 * (273.15 + T) + 23.955;//외부 파라미터

            // Unlike SrSO4, the BaSO4 fit uses a single quartic over the whole ionic-strength
            // range.
            AdjFeed_debye_huckel_Ba_SO4 = (3.872 * Q_Math.MathPow(AdjFeed_T_IS, 4) - 5.4453 * Q_Math.MathPow(AdjFeed_T_IS, 3) + 0.6729 * Q_Math.MathPow(AdjFeed_T_IS, 2) + 8.263 * AdjFeed_T_IS + 0.1374) * 1e-9;

            // The temperature factor is 10^0 = 1 at 298.15 K (25 °C), so Ksp is then exactly
            // 10^-10.6. Other temperatures shift it by the reciprocal-Kelvin difference.
            double AdjFeed_Ksp_CaF2 = Q_Math.MathPow(10, -10.6) * Q_Math.MathPow(10, -0.1669908814589666 * (1 / (273.15 + T) - 1 / 298.15));

            // The Ca and F activity factors both equal 1 at zero ionic strength, because the
            // exponent becomes 0.
            double AdjFeed_debye_huckel_Ca = Q_Math.MathPow(10, -(0.5 * Q_Math.MathPow(2, 2) * Q_Math.MathPow(AdjFeed_T_IS, 0.5) / (1 + 1.4 * Q_Math.MathPow(AdjFeed_T_IS, 0.5) - 0.2 * AdjFeed_T_IS)));
            double AdjFeed_debye_huckel_F = Q_Math.MathPow(10, -(0.5 * Q_Math.MathPow(AdjFeed_T_IS, 0.5) / (1 + Q_Math.MathPow(AdjFeed_T_IS, 0.5)) - 0.2 * AdjFeed_T_IS));
            // f and f2 are log10 exponents applied later as 10^-f. f2 is always exactly four times
            // f, and both are 0 at zero ionic strength.
            double AdjFeed_f = 0.5 * (Q_Math.MathPow(AdjFeed_T_IS, 0.5) / (1 + Q_Math.MathPow(AdjFeed_T_IS, 0.5)) - 0.3 * AdjFeed_T_IS);//CO3,HCO3
            double AdjFeed_f2 = 2 * (Q_Math.MathPow(AdjFeed_T_IS, 0.5) / (1 + Q_Math.MathPow(AdjFeed_T_IS, 0.5)) - 0.3 * AdjFeed_T_IS);//CO3


            double AdjFeed_H = Q_Math.MathPow(10, -pH);
            // The expression adds activity-scaled CO3 (counted twice) and HCO3, adds 10^(pH −
            // pKd), and subtracts H. At pH 7 and 25 °C, the pKd term is 10^(7 − 14.027) ≈ 9.4e-8.
            double AdjFeed_control = -AdjFeed_H + 2 * AdjFeed_M.CO3 * Q_Math.MathPow(10, -AdjFeed_f2) + AdjFeed_M.HCO3 * Q_Math.MathPow(10, -AdjFeed_f) + Q_Math.MathPow(10, pH - AdjFeed_pKd);

            double AdjFeed_CO3;
            // Log10 of zero is -Infinity and of a negative number is NaN. Non-positive sums
            // therefore take the fixed value 7 instead.
            if (AdjFeed_control > 0)
            {
                AdjFeed_CO3 = -System.Math.Log10(AdjFeed_control);
            }
            else
            {
                AdjFeed_CO3 = 7;
            }

            // Zero calcium makes Log10(0) = -Infinity, so pCa becomes +Infinity. The LSI branch
            // below guards against this using Feed.Ca.
            double AdjFeed_pCa = -System.Math.Log10(AdjFeed_M.Ca * Q_Math.MathPow(10, -AdjFeed_f2));
            // LSI below is pH minus this sum, so a rise in pCa or in the carbonate term lowers the
            // index one-for-one.
            double AdjFeed_DeltaK = AdjFeed_pkw - AdjFeed_pks + AdjFeed_pCa + AdjFeed_CO3;

            double AdjFeed_A = 0.0012 * Q_Math.MathPow(AdjFeed_T_IS, 3) - 0.0055 * Q_Math.MathPow(AdjFeed_T_IS, 2) + 0.0082 * AdjFeed_T_IS - 0.0166;
            double AdjFeed_B = 0.5649 * Q_Math.MathPow(AdjFeed_T_IS, 3) - 2.323 * Q_Math.MathPow(AdjFeed_T_IS, 2) + 2.9496 * AdjFeed_T_IS + 2.6339;
            // Unlike pkw, pks and pKd, this term uses T in Celsius directly, with no Kelvin
            // conversion.
            double AdjFeed_pCS = AdjFeed_A * T + AdjFeed_B;

            if (Feed.Ca == 0) //칼슘이없는 용액에 대해 LSI 값이 나오면 스케일이슈가 없을 것인데도 불구하고, 칼슘레벨이슈가 계속 나오기 때문에 0일 경우에 아주 큰 의미 없는 음수 값을 리턴시킴.
            {
                S_AdjFeed.LSI = -14;
            }
            else
            {
                S_AdjFeed.LSI = (pH - AdjFeed_DeltaK);
            }

            // Turns each molarity product into a percentage of its ionic-strength fit, so 100
            // means the product equals the fit. For example, a CaSO4 product of 1e-4 over a
            // divisor of 0.6981e-4 gives about 143.
            S_AdjFeed.CaSO4 = S_AdjFeed.CaSO4 / AdjFeed_debye_huckel_Ca_CO3 * 100;
            S_AdjFeed.SrSO4 = S_AdjFeed.SrSO4 / AdjFeed_debye_huckel_Sr_SO4 * 100;
            S_AdjFeed.BaSO4 = S_AdjFeed.BaSO4 / AdjFeed_debye_huckel_Ba_SO4 * 100;
            // The formula multiplies activity-scaled Ca by the square of activity-scaled F and
            // divides by the temperature-adjusted Ksp. It is then expressed as a percentage like
            // the sulfates.
            S_AdjFeed.CaF2 = AdjFeed_M.Ca * AdjFeed_debye_huckel_Ca * Q_Math.MathPow((AdjFeed_M.F * AdjFeed_debye_huckel_F), 2) / AdjFeed_Ksp_CaF2 * 100;
            Console.WriteLine("AdjFeed_M.Ca={0}/AdjFeed_debye_huckel_Ca={1}/AdjFeed_M.F={2}/AdjFeed_debye_huckel_F={3}/AdjFeed_Ksp_CaF2={4}"
                , AdjFeed_M.Ca, AdjFeed_debye_huckel_Ca, AdjFeed_M.F, AdjFeed_debye_huckel_F, AdjFeed_Ksp_CaF2);
            Console.WriteLine("S_AdjFeed.CaF2={0}",S_AdjFeed.CaF2.ToString());

            // Shares pCa and the carbonate term with the LSI but subtracts pCS instead of (pkw −
            // pks). This index has no zero-calcium guard.
            S_AdjFeed.Stiff_Davis_Index = (pH - (AdjFeed_pCa + AdjFeed_CO3 + AdjFeed_pCS));

            // pHs_NBS depends only on T. The concentrate pass reuses it, so this line must stay
            // before the Conc section. At 25 °C it is 125.
            double pHs_NBS = 2 * T + 75;
            double k_pHs;
            // pH above 7.6 uses an exponential factor, and pH above 7 up to 7.6 uses pHs_NBS
            // unchanged. pH 7 or below is scaled by (−0.125·pH + 1.875), which is 1 at pH 7 and
            // 1.25 at pH 5. At pH 7.6 the exponential factor is about 0.932.
            if (pH > 7.6)
            {
                k_pHs = pHs_NBS * 0.0124 * Q_Math.MathPow(System.Math.E, 0.5684 * pH);
            }
            else if (pH > 7)
            {
                k_pHs = pHs_NBS;
            }
            else
            {
                k_pHs = pHs_NBS * (-0.125 * pH + 1.875);
            }
            // SiO2 of 15 or less reports 0. Above 15, at 25 °C and pH 7.3, SiO2 = 30 gives 30 /
            // 125 * 100 = 24.
            if (AdjFeed.SiO2 > 15)
            {
                S_AdjFeed.SiO2 = AdjFeed.SiO2 / k_pHs * 100;
            }
            else
            {
                S_AdjFeed.SiO2 = 0;
            }

            // Repeats the feed sequence for the concentrate. Conc_M is declared without new, so
            // every field must be assigned before it is printed or read.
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
            Console.WriteLine(String.Join(System.Environment.NewLine + "\t", Q_Math.PrintProperties(Conc_M)));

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
            Console.WriteLine(String.Join(System.Environment.NewLine + "\t", Q_Math.PrintProperties(Conc_IS)));

            double Conc_T_IS = (Conc_IS.NH4 + Conc_IS.Na + Conc_IS.K + Conc_IS.Mg + Conc_IS.Ca + Conc_IS.Sr + Conc_IS.Ba + Conc_IS.Fe
                                + Conc_IS.F + Conc_IS.Cl + Conc_IS.SO4 + Conc_IS.NO3 + Conc_IS.Br + Conc_IS.CO3 + Conc_IS.HCO3 + Conc_IS.B + Conc_IS.PO4) / 2;

            S_Conc.CaSO4 = Conc_M.Ca * Conc_M.SO4;
            S_Conc.SrSO4 = Conc_M.Sr * Conc_M.SO4;
            S_Conc.BaSO4 = Conc_M.Ba * Conc_M.SO4;

            // Same polynomial as the feed's CaSO4 divisor, evaluated at the concentrate's ionic
            // strength.
            double Conc_debye_huckel_Ca_SO4 = 0.0001 * (1.1802 * Q_Math.MathPow(Conc_T_IS, 3) - 6.6149 * Q_Math.MathPow(Conc_T_IS, 2) + 22.163 * Conc_T_IS + 0.6981);

            double Conc_debye_huckel_Sr_SO4, Conc_debye_huckel_Ba_SO4;
            if (Conc_T_IS <= 0.3)
            {
                Conc_debye_huckel_Sr_SO4 = (152941 * Q_Math.MathPow(Conc_T_IS, 4) - 51018 * Q_Math.MathPow(Conc_T_IS, 3) + 3871.8 * Q_Math.MathPow(Conc_T_IS, 2) + 2216.3 * Conc_T_IS + 25.318) * 1e-8;
            }
            else
            {
                Conc_debye_huckel_Sr_SO4 = (507.35 * Q_Math.MathPow(Conc_T_IS, 3) - 2516.8 * Q_Math.MathPow(Conc_T_IS, 2) + 4396.6 * Conc_T_IS - 177.1) * 1e-8;
            }

            // These three values depend only on T, so they always equal the feed-pass values
            // computed earlier.
            double Conc_pkw = -0.0101 * (273.15 + T) + 13.368;//외부 파라미터
            double Conc_pks = -1 * (-171.9065 - 0.077993 * (273.15 + T) + 2839.319 / (273.15 + T) + 71.595 * System.Math.Log10((273.15 + T) / System.Math.Log10(10)));
            double Conc_pKd = -0.0333 * (273.15 + T) + 23.955;//외부 파라미터

            Conc_debye_huckel_Ba_SO4 = (3.872 * Q_Math.MathPow(Conc_T_IS, 4) - 5.4453 * Q_Math.MathPow(Conc_T_IS, 3) + 0.6729 * Q_Math.MathPow(Conc_T_IS, 2) + 8.263 * Conc_T_IS + 0.1374) * 1e-9;

            double Conc_Ksp_CaF2 = Q_Math.MathPow(10, -10.6) * Q_Math.MathPow(10, -0.1669908814589666 * (1 / (273.15 + T) - 1 / 298.15));

            double Conc_debye_huckel_Ca = Q_Math.MathPow(10, -(0.5 * Q_Math.MathPow(2, 2) * Q_Math.MathPow(Conc_T_IS, 0.5) / (1 + 1.4 * Q_Math.MathPow(Conc_T_IS, 0.5) - 0.2 * Conc_T_IS)));
            Console.WriteLine("Conc_T_IS={0}", Conc_T_IS);
            Console.WriteLine("Conc_debye_huckel_Ca={0}", Conc_debye_huckel_Ca);
            double Conc_debye_huckel_F = Q_Math.MathPow(10, -(0.5 * Q_Math.MathPow(Conc_T_IS, 0.5) / (1 + Q_Math.MathPow(Conc_T_IS, 0.5)) - 0.2 * Conc_T_IS));
            double Conc_f = 0.5 * (Q_Math.MathPow(Conc_T_IS, 0.5) / (1 + Q_Math.MathPow(Conc_T_IS, 0.5)) - 0.3 * Conc_T_IS);//CO3,HCO3
            double Conc_f2 = 2 * (Q_Math.MathPow(Conc_T_IS, 0.5) / (1 + Q_Math.MathPow(Conc_T_IS, 0.5)) - 0.3 * Conc_T_IS);//CO3


            // Reads the concentrate's own pH field, Conc.pH, rather than the pH argument used for
            // the feed.
            double Conc_H = Q_Math.MathPow(10, -Conc.pH);
            double Conc_control = -Conc_H + 2 * Conc_M.CO3 * Q_Math.MathPow(10, -Conc_f2) + Conc_M.HCO3 * Q_Math.MathPow(10, -Conc_f) + Q_Math.MathPow(10, Conc.pH - Conc_pKd);

            double Conc_CO3;
            if (Conc_control > 0)
            {
                Conc_CO3 = -System.Math.Log10(Conc_control);
            }
            else
            {
                Conc_CO3 = 7;
            }

            double Conc_pCa = -System.Math.Log10(Conc_M.Ca * Q_Math.MathPow(10, -Conc_f2));
            double Conc_DeltaK = Conc_pkw - Conc_pks + Conc_pCa + Conc_CO3;

            double Conc_A = 0.0012 * Q_Math.MathPow(Conc_T_IS, 3) - 0.0055 * Q_Math.MathPow(Conc_T_IS, 2) + 0.0082 * Conc_T_IS - 0.0166;
            double Conc_B = 0.5649 * Q_Math.MathPow(Conc_T_IS, 3) - 2.323 * Q_Math.MathPow(Conc_T_IS, 2) + 2.9496 * Conc_T_IS + 2.6339;
            double Conc_pCS = Conc_A * T + Conc_B;

            // Like the feed guard, this checks Feed.Ca and not Conc.Ca. Both LSI results therefore
            // switch to -14 together when the feed has no calcium.
            if (Feed.Ca == 0) //칼슘이없는 용액에 대해 LSI 값이 나오면 스케일이슈가 없을 것인데도 불구하고, 칼슘레벨이슈가 계속 나오기 때문에 0일 경우에 아주 큰 의미 없는 음수 값을 리턴시킴.
            {
                S_Conc.LSI = -14;
            }
            else
            {
                S_Conc.LSI = Conc.pH - Conc_DeltaK;
            }

            // Converts the stored concentrate products to percentages, replacing the raw values
            // written earlier in this pass.
            S_Conc.CaSO4 = S_Conc.CaSO4/ Conc_debye_huckel_Ca_SO4 * 100;
            S_Conc.SrSO4 = S_Conc.SrSO4/ Conc_debye_huckel_Sr_SO4 * 100;
            S_Conc.BaSO4 = S_Conc.BaSO4/ Conc_debye_huckel_Ba_SO4 * 100;
            S_Conc.CaF2 = Conc_M.Ca * Conc_debye_huckel_Ca * Q_Math.MathPow(Conc_M.F * Conc_debye_huckel_F, 2) / Conc_Ksp_CaF2 * 100;

            Console.WriteLine("Conc_M.Ca={0}/Conc_debye_huckel_Ca={1}/Conc_M.F={2}/Conc_debye_huckel_F={3}/Conc_Ksp_CaF2={4}"
                            , Conc_M.Ca, Conc_debye_huckel_Ca, Conc_M.F, Conc_debye_huckel_F, Conc_Ksp_CaF2);
            Console.WriteLine("S_Conc.CaF2={0}", S_Conc.CaF2);
            S_Conc.Stiff_Davis_Index = (Conc.pH - (Conc_pCa + Conc_CO3 + Conc_pCS));

            // Reuses pHs_NBS from the feed pass. The literal 2.718281828459045 is the double value
            // of Math.E, so the pH branches match the feed's exactly.
            double k_Conc_pHs;
            if (Conc.pH > 7.6)
            {
                k_Conc_pHs = pHs_NBS * 0.0124 * Q_Math.MathPow(2.718281828459045, 0.5684 * Conc.pH);
            }
            else if (Conc.pH > 7)
            {
                k_Conc_pHs = pHs_NBS;
            }
            else
            {
                k_Conc_pHs = pHs_NBS * (-0.125 * Conc.pH + 1.875);
            }

            // Uses the same 15 threshold as the feed, applied to the concentrate's SiO2.
            if (Conc.SiO2 > 15)
            {
                S_Conc.SiO2 = Conc.SiO2 / k_Conc_pHs * 100;
            }
            else
            {
                S_Conc.SiO2 = 0;
            }
        }
        

        /// <summary>
        /// The caller must supply ElementNO and A already sized to at least 10 × No_M, and
        /// elementNumber with at least No_M entries, or indexing throws. Area is replaced with a
        /// new array.
        /// </summary>
        public static void Element_selection(ref double[,] Area, ref double[,] ElementNO,ref double[,] A, double T, double FF, double PF, int No_M, int[] elementNumber)
        {
            // PA is passed by ref to every Element call. Each call sees whatever the previous call
            // left there, and its final value is discarded on return.
            double PA = 0;
            // Any array the caller passed in Area is dropped; the caller receives the newly
            // allocated 10 × No_M array.
            Area = Q_Math.newDouble(10, No_M);
            // These per-cell outputs of Element exist only inside this method and are discarded
            // after the loops.
            double[,] Dp = Q_Math.newDouble(10, No_M);
            double[,] l = Q_Math.newDouble(10, No_M);
            double[,] Df = Q_Math.newDouble(10, No_M);
            double[,] h = Q_Math.newDouble(10, No_M);
            double[,] AA = Q_Math.newDouble(10, No_M);

            double[,] w = Q_Math.newDouble(10, No_M);
            double[,] s = Q_Math.newDouble(10, No_M);
            double[,] e = Q_Math.newDouble(10, No_M);
            double[,] d = Q_Math.newDouble(10, No_M);
            double[,] delta = Q_Math.newDouble(10, No_M);
            double[,] u = Q_Math.newDouble(10, No_M);
            double[,] v = Q_Math.newDouble(10, No_M);


            Q_Element element = new Q_Element();
            // Visits rows 0–9 and, inside each, columns 0 to No_M − 1, so Element runs 10 × No_M
            // times in row-major order.
            for (int j = 0; j < 10; j++)
            {
                for (int i = 0; i < No_M; i++)
                {
                    // Each branch copies the first No_M entries of elementNumber into row j,
                    // repeating this on every column pass. It then calls Element for the current
                    // cell. If No_M is outside 1–8, no branch matches, so nothing is written and
                    // Area stays as allocated.
                    if (No_M == 1)
                    {
                        ElementNO[j,0] = elementNumber[0];

                        // Each call receives references to cell [j, i] of every grid, plus that
                        // cell's element number, so results land directly in Area, A and the
                        // scratch arrays.
                        element.Element(ref Area[j, i], ref Dp[j, i], ref l[j, i], ref Df[j, i], ref h[j, i], ref A[j, i], ref w[j, i], ref s[j, i], ref e[j, i], ref d[j, i], ref delta[j, i], ref u[j, i], ref v[j, i], ref AA[j, i], ref PA, T, FF, PF, ElementNO[j, i]);
                    }
                    else if (No_M == 2)
                    {
                        ElementNO[j, 0] = elementNumber[0];
                        ElementNO[j, 1] = elementNumber[1];

                        element.Element(ref Area[j, i], ref Dp[j, i], ref l[j, i], ref Df[j, i], ref h[j, i], ref A[j, i], ref w[j, i], ref s[j, i], ref e[j, i], ref d[j, i], ref delta[j, i], ref u[j, i], ref v[j, i], ref AA[j, i], ref PA, T, FF, PF, ElementNO[j, i]);
                    }
                    else if (No_M == 3)
                    {
                        ElementNO[j, 0] = elementNumber[0];
                        ElementNO[j, 1] = elementNumber[1];
                        ElementNO[j, 2] = elementNumber[2];

                        element.Element(ref Area[j, i], ref Dp[j, i], ref l[j, i], ref Df[j, i], ref h[j, i], ref A[j, i], ref w[j, i], ref s[j, i], ref e[j, i], ref d[j, i], ref delta[j, i], ref u[j, i], ref v[j, i], ref AA[j, i], ref PA, T, FF, PF, ElementNO[j, i]);

                    }

                    else if (No_M == 4)
                    {
                        ElementNO[j, 0] = elementNumber[0];
                        ElementNO[j, 1] = elementNumber[1];
                        ElementNO[j, 2] = elementNumber[2];
                        ElementNO[j, 3] = elementNumber[3];

                        element.Element(ref Area[j, i], ref Dp[j, i], ref l[j, i], ref Df[j, i], ref h[j, i], ref A[j, i], ref w[j, i], ref s[j, i], ref e[j, i], ref d[j, i], ref delta[j, i], ref u[j, i], ref v[j, i], ref AA[j, i], ref PA, T, FF, PF, ElementNO[j, i]);

                    }

                    else if (No_M == 5)
                    {
                        ElementNO[j, 0] = elementNumber[0];
                        ElementNO[j, 1] = elementNumber[1];
                        ElementNO[j, 2] = elementNumber[2];
                        ElementNO[j, 3] = elementNumber[3];
                        ElementNO[j, 4] = elementNumber[4];

                        element.Element(ref Area[j, i], ref Dp[j, i], ref l[j, i], ref Df[j, i], ref h[j, i], ref A[j, i], ref w[j, i], ref s[j, i], ref e[j, i], ref d[j, i], ref delta[j, i], ref u[j, i], ref v[j, i], ref AA[j, i], ref PA, T, FF, PF, ElementNO[j, i]);

                    }

                    else if (No_M == 6)
                    {
                        ElementNO[j, 0] = elementNumber[0];
                        ElementNO[j, 1] = elementNumber[1];
                        ElementNO[j, 2] = elementNumber[2];
                        ElementNO[j, 3] = elementNumber[3];
                        ElementNO[j, 4] = elementNumber[4];
                        ElementNO[j, 5] = elementNumber[5];

                        element.Element(ref Area[j, i], ref Dp[j, i], ref l[j, i], ref Df[j, i], ref h[j, i], ref A[j, i], ref w[j, i], ref s[j, i], ref e[j, i], ref d[j, i], ref delta[j, i], ref u[j, i], ref v[j, i], ref AA[j, i], ref PA, T, FF, PF, ElementNO[j, i]);

                    }

                    else if (No_M == 7)
                    {
                        ElementNO[j, 0] = elementNumber[0];
                        ElementNO[j, 1] = elementNumber[1];
                        ElementNO[j, 2] = elementNumber[2];
                        ElementNO[j, 3] = elementNumber[3];
                        ElementNO[j, 4] = elementNumber[4];
                        ElementNO[j, 5] = elementNumber[5];
                        ElementNO[j, 6] = elementNumber[6];

                        element.Element(ref Area[j, i], ref Dp[j, i], ref l[j, i], ref Df[j, i], ref h[j, i], ref A[j, i], ref w[j, i], ref s[j, i], ref e[j, i], ref d[j, i], ref delta[j, i], ref u[j, i], ref v[j, i], ref AA[j, i], ref PA, T, FF, PF, ElementNO[j, i]);

                    }

                    else if (No_M == 8)
                    {
                        ElementNO[j, 0] = elementNumber[0];
                        ElementNO[j, 1] = elementNumber[1];
                        ElementNO[j, 2] = elementNumber[2];
                        ElementNO[j, 3] = elementNumber[3];
                        ElementNO[j, 4] = elementNumber[4];
                        ElementNO[j, 5] = elementNumber[5];
                        ElementNO[j, 6] = elementNumber[6];
                        ElementNO[j, 7] = elementNumber[7];

                        element.Element(ref Area[j, i], ref Dp[j, i], ref l[j, i], ref Df[j, i], ref h[j, i], ref A[j, i], ref w[j, i], ref s[j, i], ref e[j, i], ref d[j, i], ref delta[j, i], ref u[j, i], ref v[j, i], ref AA[j, i], ref PA, T, FF, PF, ElementNO[j, i]);

                    }
                }
            }

            List<String> Result = new List<String>();
            // Walks Area row by row: GetLength(0) is 10 and GetLength(1) is No_M. Each entry is
            // formatted as "Area[row,column]=value".
            for (int a = 0; a < Area.GetLength(0); a++)
            {
                for (int j = 0; j < Area.GetLength(1); j++)
                {
                    Result.Add(string.Format("Area[{0},{1}]={2}",a.ToString(),j.ToString(), Area[a,j].ToString()));
                }
            }
        }

    } 
}
