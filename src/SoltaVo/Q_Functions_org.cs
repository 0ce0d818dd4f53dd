/*
 * Implements a chain of water-chemistry calculations over per-ion concentrations. The pieces are:
 * a concentration total, a flow and recovery balance, fixed per-ion weight and signed-charge
 * tables, an ion-balance pass, a dose estimate for a pH change, and an osmotic-pressure estimate.
 * The class holds no fields, so all state moves through parameters and ref outputs.
 * Molecular_weight and Charge build the FW and C tables that Ion_Balance1, Chemical_Dose and
 * Osmotic_pressure divide and multiply by. The MF, pHppm2, M, K1 and K2 values that Ion_Balance1
 * writes are the same types Chemical_Dose takes as input, so Ion_Balance1 runs first for a given
 * water.
 */
using System;

namespace SoltaVo
{
    public static partial class Q_Functions_org
    {

        /// <summary>
        /// Returns the plain sum of all eighteen concentration fields, with no weighting by charge
        /// or weight; SiO2 and B count the same as any ion.
        /// </summary>
        public static double GetTDS(_Ioncomposition ions)
        {
            // The leading 0 adds nothing; an all-zero composition returns 0.
            return 0 + ions.NH4 + ions.Na + ions.K + ions.Mg + ions.Ca + ions.Sr + ions.Ba + ions.Fe + ions.F + ions.Cl + ions.SO4 + ions.NO3 + ions.Br + ions.CO3 + ions.HCO3 + ions.B + ions.PO4 + ions.SiO2;
        }

        //FLOWRATE BALANCE
        public static void Flowrate(ref double Total_P, ref double Rec, ref double Total_F, ref double Total_C)
        {
            // Fills in the missing members of the set product, recovery percent, feed and
            // concentrate from any two positive ones, using feed = product + concentrate and
            // recovery = product / feed × 100. Values of zero or below count as not given, and
            // with fewer than two given nothing changes.
            int inputcount = 0;
            if (Total_P > 0)
            { inputcount++; }
            if (Rec > 0)
            { inputcount++; }
            if (Total_F > 0)
            { inputcount++; }
            if (Total_C > 0)
            { inputcount++; }

            if (inputcount < 2)
            {
                return;
            }


            // When three or four values are given, the first matching pair in this order wins, and
            // the remaining values are overwritten. For example, with product, feed and
            // concentrate all set, option 2 recomputes concentrate from feed minus product.
            int options = 0;
            if ((Total_P > 0) && (Rec > 0))
            {
                options = 1;
            }
            else if ((Total_P > 0) && (Total_F > 0))
            {
                options = 2;
            }
            else if ((Total_P > 0) && (Total_C > 0))
            {
                options = 3;
            }
            else if ((Rec > 0) && (Total_F > 0))
            {
                options = 4;
            }
            else if ((Rec > 0) && (Total_C > 0))
            {
                options = 5;
            }
            else if ((Total_F > 0) && (Total_C > 0))
            {
                options = 6;
            }

            // Option stays 0 only if fewer than two inputs are positive, which returned above, so
            // default is reached only by the feed-and-concentrate pair.
            switch (options)
            {
                case 1: // Total_P & Rec
                    // Example: product 75 and recovery 75 give feed 75 / 0.75 = 100 and
                    // concentrate 25.
                    Total_F = Total_P / (Rec / 100);
                    Total_C = Total_F - Total_P;
                    break;
                case 2: // Total_P & Total_F
                    Rec = (Total_P / Total_F) * 100;
                    Total_C = Total_F - Total_P;
                    break;
                case 3: // Total_P & Total_C
                    Total_F = Total_P + Total_C;
                    Rec = (Total_P / Total_F) * 100;
                    break;
                case 4: // Rec & Total_F
                    Total_P = Total_F * (Rec / 100);
                    Total_C = Total_F - Total_P;
                    break;
                case 5: // Rec & Total_C
                    // Example: recovery 75 and concentrate 25 give feed 25 / 0.25 = 100 and
                    // product 75; recovery 100 divides by zero and yields an infinite feed.
                    Total_F = Total_C / (1 - Rec / 100);
                    Total_P = Total_F - Total_C;
                    break;
                default: // Total_F & Total_C
                    Total_P = Total_F - Total_C;
                    Rec = (Total_P / Total_F) * 100;
                    break;
            }
        }

        /// <summary>
        /// Returns the per-ion weight table. _fw is declared without new, so C# requires every
        /// field to be assigned before the return; a field added to the struct must be set here
        /// too.
        /// </summary>
        public static _FW Molecular_weight()
        {

            _FW _fw;
            {
                _fw.NH4 = 18.039;
                _fw.Na = 22.99;
                _fw.K = 39.1;
                _fw.Mg = 24.31;
                _fw.Ca = 40.08;
                _fw.Sr = 87.62;
                _fw.Ba = 137.33;
                _fw.Fe = 55.847;
                _fw.F = 19;
                _fw.Cl = 35.45;
                _fw.SO4 = 96.06;
                _fw.NO3 = 62;
                _fw.Br = 79.904;
                _fw.CO3 = 60.01;
                _fw.HCO3 = 61.02;
                _fw.B = 10.81;
                _fw.PO4 = 94.9;
                _fw.SiO2 = 60.0843;
            }
            return _fw;
        }

        /// <summary>
        /// Returns signed per-ion charges, positive for the first eight ions and negative for the
        /// rest. SiO2 is not assigned, so it keeps whatever value the new _C() leaves.
        /// </summary>
        public static _C Charge()
        {
            _C _C = new _C();
            {
                _C.NH4 = 1;
                _C.Na = 1;
                _C.K = 1;
                _C.Mg = 2;
                _C.Ca = 2;
                _C.Sr = 2;
                _C.Ba = 2;
                _C.Fe = 2;
                _C.F = -1;
                _C.Cl = -1;
                _C.SO4 = -2;
                _C.NO3 = -1;
                _C.Br = -1;
                _C.CO3 = -2;
                _C.HCO3 = -1;
                _C.B = -1;
                _C.PO4 = -3;
            }
            return _C;

        }

        /// <summary>
        /// Runs the ion-balance pipeline: scale the feed by the mixing factor, convert to molar
        /// values, compute ionic strength, adjust the constants for temperature and strength, split
        /// carbonate by pH, and total the signed charge-weighted concentrations. Results go out
        /// through the ref parameters, and the inputs are first echoed to the console.
        /// </summary>
        public static void Ion_Balance1(ref _Ioncomposition ppm, ref double T_ppm, ref _pHppm pHppm, ref _pHppm2 pHppm2, ref double T_pHppm2, ref double T_Carbon, ref _MF MF, ref _M M, ref double K1, ref double K2, _Ioncomposition Feed, double Mixing_factor, _FW FW, _C C, double T, double pH)
        {
            Console.WriteLine();
            Console.WriteLine();
            Console.WriteLine("Ion_Balance1 INPUT -----------------------");

            Console.WriteLine("Feed");
            Console.WriteLine(String.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(Feed)));
            Console.WriteLine(string.Format("Mixing_factor:{0}", Mixing_factor));
            Console.WriteLine("FW");
            Console.WriteLine(String.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(FW)));
            Console.WriteLine("C");
            Console.WriteLine(String.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(C)));
            Console.WriteLine(string.Format("T:{0}", T));
            Console.WriteLine(string.Format("pH:{0}", pH));


            Console.WriteLine();
            Console.WriteLine();
            Console.WriteLine();





            //VAPIABLE DECLARATION

            double val_NH4 = Feed.NH4;
            double val_Na = Feed.Na;
            double val_K = Feed.K;
            double val_Mg = Feed.Mg;
            double val_Ca = Feed.Ca;
            double val_Sr = Feed.Sr;
            double val_Ba = Feed.Ba;
            double val_Fe = Feed.Fe;
            double val_F = Feed.F;
            double val_Cl = Feed.Cl;
            double val_SO4 = Feed.SO4;
            double val_NO3 = Feed.NO3;
            double val_Br = Feed.Br;
            double val_CO3 = Feed.CO3;
            double val_HCO3 = Feed.HCO3;
            double val_B = Feed.B;
            double val_PO4 = Feed.PO4;
            double val_SiO2 = Feed.SiO2;


            //MIXING PROCESS
            ppm.NH4 = val_NH4 * Mixing_factor;
            // Each output concentration is the feed value times Mixing_factor; a factor of 1
            // copies the feed unchanged.
            ppm.Na = val_Na * Mixing_factor;
            ppm.K = val_K * Mixing_factor;
            ppm.Mg = val_Mg * Mixing_factor;
            ppm.Ca = val_Ca * Mixing_factor;
            ppm.Sr = val_Sr * Mixing_factor;
            ppm.Ba = val_Ba * Mixing_factor;
            ppm.Fe = val_Fe * Mixing_factor;
            ppm.F = val_F * Mixing_factor;
            ppm.Cl = val_Cl * Mixing_factor;
            ppm.SO4 = val_SO4 * Mixing_factor;
            ppm.NO3 = val_NO3 * Mixing_factor;
            ppm.Br = val_Br * Mixing_factor;
            ppm.CO3 = val_CO3 * Mixing_factor;
            ppm.HCO3 = val_HCO3 * Mixing_factor;
            ppm.B = val_B * Mixing_factor;
            ppm.PO4 = val_PO4 * Mixing_factor;
            ppm.SiO2 = val_SiO2 * Mixing_factor;

            // T_ppm includes SiO2, unlike the molar, strength and charge sums below.
            T_ppm = ppm.NH4 + ppm.Na + ppm.K + ppm.Mg + ppm.Ca + ppm.Sr + ppm.Ba + ppm.Fe + ppm.F + ppm.Cl
            + ppm.SO4 + ppm.NO3 + ppm.Br + ppm.CO3 + ppm.HCO3 + ppm.B + ppm.PO4 + ppm.SiO2;

            ///////////milimolar//////////////////////////////////////////////
            M.NH4 = ppm.NH4 / FW.NH4 / 1000;
            // ppm divided by the table weight and by 1000. Example: Na at 22.99 gives 22.99 /
            // 22.99 / 1000 = 0.001.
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

            ///////////강도보정//////////////////////////////////////////////
            _IS el = new _IS();
            // Each ion contributes its molar value times its charge squared, so a divalent ion
            // counts four times and PO4 nine times. SiO2 has no term.
            el.NH4 = M.NH4 * Q_Math.MathPow(C.NH4, 2);
            el.Na = M.Na * Q_Math.MathPow(C.Na, 2);
            el.K = M.K * Q_Math.MathPow(C.K, 2);
            el.Mg = M.Mg * Q_Math.MathPow(C.Mg, 2);
            el.Ca = M.Ca * Q_Math.MathPow(C.Ca, 2);
            el.Sr = M.Sr * Q_Math.MathPow(C.Sr, 2);
            el.Ba = M.Ba * Q_Math.MathPow(C.Ba, 2);
            el.Fe = M.Fe * Q_Math.MathPow(C.Fe, 2);
            el.F = M.F * Q_Math.MathPow(C.F, 2);
            el.Cl = M.Cl * Q_Math.MathPow(C.Cl, 2);
            el.SO4 = M.SO4 * Q_Math.MathPow(C.SO4, 2);
            el.NO3 = M.NO3 * Q_Math.MathPow(C.NO3, 2);
            el.Br = M.Br * Q_Math.MathPow(C.Br, 2);
            el.CO3 = M.CO3 * Q_Math.MathPow(C.CO3, 2);
            el.HCO3 = M.HCO3 * Q_Math.MathPow(C.HCO3, 2);
            el.B = M.B * Q_Math.MathPow(C.B, 2);
            el.PO4 = M.PO4 * Q_Math.MathPow(C.PO4, 2);

            // Half the charge-squared sum. Example: Na and Cl each at 0.001 give (0.001 + 0.001) /
            // 2 = 0.001.
            double I = (el.NH4 + el.Na + el.K + el.Mg + el.Ca + el.Sr + el.Ba + el.Fe + el.F +
            el.Cl + el.SO4 + el.NO3 + el.Br + el.CO3 + el.HCO3 + el.B + el.PO4) / 2;

            ///////////pKa 상수보정//////////////////////////////////////////////
            _pKa _pka;
            _pka.NH4 = 9.245 - 6251.50421179302 * (3.355704697986577E-03 - 1 / (273 + T))
            - 0.5 * Q_Math.MathPow(I, 0.5) / (1 + 1.4 * Q_Math.MathPow(I, 0.5));
            _pka.CO3 = -0.0101 * (273 + T) + 13.368 - 2 * Q_Math.MathPow(I, 0.5) / (1 + 1.4 * Q_Math.MathPow(I, 0.5));
            _pka.HCO3 = -0.007 * (273 + T) + 8.4454 - 0.5 * Q_Math.MathPow(I, 0.5) / (1 + 1.4 * Q_Math.MathPow(I, 0.5));

            // K2_s and K1_s share one form in T_ppm/1000 and absolute temperature T + 273.15 but
            // differ in their coefficients; only one of them feeds _pka.B.
            double K2_s = Math.Exp((-8966.9 - 2890.51 * Q_Math.MathPow((T_ppm / 1000), (0.5))
            - 77.942 * (T_ppm/1000) + 1.726 * Q_Math.MathPow(T_ppm/1000, 1.5) - 0.0993 * Q_Math.MathPow(T_ppm / 1000, 2)) / (T + 273.15)
            + (148.0248 + 137.194 * Q_Math.MathPow((T_ppm/1000), 0.5)
            + 1.62247 * (T_ppm/1000)) + (-24.4344 - 25.085 * Q_Math.MathPow((T_ppm/1000), 0.5)
            - 0.2474 * (T_ppm/1000)) * Q_Math.log(T + 273.15)
            + 0.053105 * Q_Math.MathPow((T_ppm/1000), 0.5) * (T + 273.15));
            double K1_s = Math.Exp((-8966.9 - 2890.5 * Q_Math.MathPow((T_ppm/1000), 0.5) - 77.9752 * (T_ppm/1000)
            + 1.732465 * Q_Math.MathPow((T_ppm/1000), 1.5) - 0.069156 * Q_Math.MathPow((T_ppm/1000), 2)) / (T + 273.15) + (147.7312
            + 137.2976 * Q_Math.MathPow((T_ppm/1000), 0.5) + 1.425244 * (T_ppm/1000)) + (-24.3823 - 24.981 * Q_Math.MathPow((T_ppm/1000), 0.5)
            - 0.21611 * (T_ppm/1000)) * Q_Math.log(T + 273.15) + 0.050786 * Q_Math.MathPow((T_ppm/1000), 0.5) * (T + 273.15));
            // Any positive Ca, Mg or SO4 selects K2_s; only when all three are zero or less is
            // K1_s used.
            if (ppm.Ca > 0)
            {
                _pka.B = -Math.Log10(K2_s);
            }
            else if (ppm.Mg > 0)
            {
                _pka.B = -Math.Log10(K2_s);
            }
            else if (ppm.SO4 > 0)
            {
                _pka.B = -Math.Log10(K2_s);
            }
            else
            {
                _pka.B = -Math.Log10(K1_s);
            }
            _pka.B2 = 2291.9 / (273 + T) + 0.01756 * (273 + T) - 3.385 - 0.027132 * Q_Math.MathPow(T_ppm, 1.0 / 3);

            ///////////탄산계산//////////////////////////////////////////////
            K1 = Q_Math.MathPow(10, -_pka.HCO3);
            // K1 and K2 are written back to the caller as ref outputs, and Chemical_Dose reuses
            // them for its target-pH split.
            K2 = Q_Math.MathPow(10, -_pka.CO3);
            double H = Q_Math.MathPow(10, -pH);
            // The three fractions always sum to 1. Example: when H equals K1 and K2 is much
            // smaller than H, MF.HCO3 and MF.CO2 are each close to 0.5 and MF.CO3 is close to 0.
            MF.HCO3 = 1 / (H / K1 + 1 + K2 / H);
            MF.CO2 = 1 / (1 + K1 / H + K1 * K2 / Q_Math.MathPow(H, 2));
            MF.CO3 = 1 / (Q_Math.MathPow(H, 2) / (K1 * K2) + H / K2 + 1);
            // This total is in the same molar units as M; it is not T_ppm.
            T_Carbon = M.HCO3 + M.CO3;

            ///////////pH조정//////////////////////////////////////////////

            pHppm.NH4 = M.NH4 / (1 + Q_Math.MathPow(10, pH - _pka.NH4)) * FW.NH4 * 1000;
            // Only NH4, CO3 and B are altered for pH; every other ion carries over from the scaled
            // ppm.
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
            // CO3 is rebuilt from the carbon total times its pH fraction and converted back to
            // ppm, so the input CO3 value only matters through T_Carbon.
            pHppm.CO3 = T_Carbon * MF.CO3 * FW.CO3 * 1000;
            pHppm.HCO3 = ppm.HCO3;
            // The share of B kept is 10^(pH−pKa) / (1 + 10^(pH−pKa)), so at pH = pKa half remains.
            // NH4 above uses the complementary 1 / (1 + 10^(pH−pKa)).
            pHppm.B = M.B * Q_Math.MathPow(10, (pH - _pka.B)) / (1 + Q_Math.MathPow(10, (pH - _pka.B))) * FW.B * 1000;
            pHppm.PO4 = ppm.PO4;

            // Concentration divided by weight times signed charge. For example, 22.99 Na gives +1
            // and 35.45 Cl gives −1. T_pHppm2 then sums these with their signs, so it is 0 for a
            // balanced water and its sign shows which side is in excess.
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

            ////meq/L를 계산하여 체계적으로 든다
            T_pHppm2 = pHppm2.NH4 + pHppm2.Na + pHppm2.K + pHppm2.Mg + pHppm2.Ca + pHppm2.Sr + pHppm2.Ba 
                + pHppm2.Fe + pHppm2.F + pHppm2.Cl + pHppm2.SO4 + pHppm2.NO3 + pHppm2.Br + pHppm2.CO3 + pHppm2.HCO3 + pHppm2.B + pHppm2.PO4;




        }
        



        //pH_Target   -  계산된 pH  - 계산된 pH로 화학 약품의 양을 계산한다.

        public static void Chemical_Dose(ref double Add_Cl, ref double Add_SO4, ref double Add_Na, ref double Add_HCO3, ref double Dosing
            , ref double pH_old, ref double pH, double pH_Target, _MF MF, _pHppm2 pHppm2, _C C, _M M, double K1, double K2
            , double chemical, double chemical_dosingFactor, _FW FW, _Uncharged Uncharged, _Ioncomposition CB2)
        {
            // Estimates the dose needed to move the water from its current pH to pH_Target, and
            // splits that dose into added ion amounts for one of three chemical choices. pH is
            // overwritten with a nonzero target, and the earlier value is kept in pH_old.
            Console.WriteLine("");
            Console.WriteLine("");
            Console.WriteLine("");
            Console.WriteLine("Chemical_Dose --------------- INPUT ------------------");
            Console.WriteLine(string.Format("pH:{0}", pH));
            Console.WriteLine(string.Format("pH_Target:{0}", pH_Target));
            Console.WriteLine("MF ------------");
            Console.WriteLine(String.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(MF)));
            Console.WriteLine("pHppm2 ------------");
            Console.WriteLine(String.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(pHppm2)));
            Console.WriteLine("C ------------");
            Console.WriteLine(String.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(C)));
            Console.WriteLine("M ------------");
            Console.WriteLine(String.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(M)));
            Console.WriteLine(string.Format("K1:{0}", K1));
            Console.WriteLine(string.Format("K2:{0}", K2));
            Console.WriteLine(string.Format("chemical:{0}", chemical));
            Console.WriteLine(string.Format("chemical_dosingFactor:{0}", chemical_dosingFactor));
            Console.WriteLine("FW ------------");
            Console.WriteLine(String.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(FW)));
            Console.WriteLine("Uncharged ------------");
            Console.WriteLine(String.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(Uncharged)));
            Console.WriteLine("CB2 ------------");
            Console.WriteLine(String.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(CB2)));
            Console.WriteLine("Chemical_Dose --------------- INPUT  END--------------");
            Console.WriteLine("");
            Console.WriteLine("");
            Console.WriteLine("");

            // A target of 0 means no pH change. A negative target still overwrites pH here but
            // then falls into the no-dose branch below.
            if (pH_Target == 0)
            {
                pH_old = pH;
            }
            else
            {
                pH_old = pH;
                pH = pH_Target;
            }

            if (pH_Target > 0)
            {
                // H comes from the old pH and H_t from the target, and both are used in the same
                // fraction formulas as Ion_Balance1.
                double H = Q_Math.MathPow(10, -pH_old);
                double H_t = Q_Math.MathPow(10, -pH_Target);


                // Undoes the charge weighting of Ion_Balance1 by dividing by the signed charge,
                // then divides by 1000 again. CO2 comes from the stored fraction times the molar
                // carbon total.
                double val_CO3 = pHppm2.CO3 / C.CO3 / 1000;
                double val_HCO3 = pHppm2.HCO3 / C.HCO3 / 1000;
                double val_CO2 = MF.CO2 * (M.CO3 + M.HCO3);
                //Tot[Carb] 계산 
                double T_CARB = val_CO3 + val_HCO3 + val_CO2;
                //	Alk 계산 
                double Alk = val_CO3 * 0 + val_HCO3 * 1 + val_CO2 * 2;
                // The same carbon total is re-split at H_t. Alkalinity weights are 0 for CO3, 1
                // for HCO3 and 2 for CO2, so CA is the absolute change in H plus alkalinity, and
                // it stays non-negative whichever way the pH moves.
                double val_CO3_t = T_CARB / (H_t * H_t / (K1 * K2) + H_t / K2 + 1);
                double val_HCO3_t = T_CARB / (H_t / K1 + K2 / H_t + 1);
                double val_CO2_t = T_CARB / (K1 / H_t + K1 * K2 / (H_t * H_t) + 1);
                double Alk_t = val_CO3_t * 0 + val_HCO3_t * 1 + val_CO2_t * 2;
                double CA = Math.Abs(H - H_t + (Alk - Alk_t));

                // chemical is compared as a double. 1 and 2 pick their own weights, and any other
                // value, including 0, takes the third branch. With the Molecular_weight table this
                // gives 36.45, 98.06 and 39.99.
                double chem;
                if (chemical == 1)
                {
                    chem = FW.Cl + 1;
                }
                else if (chemical == 2)
                {
                    chem = 2 + FW.SO4;
                }
                else
                {
                    chem = FW.Na + 17;
                }

                if (chemical == 2)
                {
                    // Example: CA 0.001, chemical 1 and factor 100 give 0.001 × 36.45 × 1000 / 1 =
                    // 36.45. Choice 2 is halved, and a factor of 0 gives an infinite dose.
                    Dosing = CA * chem * 1000 / (chemical_dosingFactor / 100) / 2;
                }
                else
                {
                    Dosing = CA * chem * 1000 / (chemical_dosingFactor / 100);
                }

                if (chemical == 1)
                {
                    // The dose is split in proportion to the parts of chem. In the 36.45 example,
                    // 35.45 goes to Cl and 1 goes to Add_HCO3.
                    Add_Cl = Dosing * FW.Cl / (FW.Cl + 1);
                    Add_SO4 = 0;
                    Add_Na = 0;
                    Add_HCO3 = Dosing * 1 / (FW.Cl + 1);

                    // Add_HCO3 is capped at the CB2 value for choices 1 and 2, and at
                    // Uncharged.CO2 for the third choice.
                    if (Add_HCO3 > CB2.CO3)
                        Add_HCO3 = CB2.CO3;
                }

                else if (chemical == 2)
                {
                    Add_Cl = 0;
                    Add_SO4 = Dosing * FW.SO4 / (2 + FW.SO4);
                    Add_Na = 0;
                    Add_HCO3 = Dosing * 2 / (2 + FW.SO4);

                    if (Add_HCO3 > CB2.CO3)
                        Add_HCO3 = CB2.CO3;
                }

                else
                {
                    Add_Cl = 0;
                    Add_SO4 = 0;
                    Add_Na = Dosing * FW.Na / (FW.Na + 17);
                    Add_HCO3 = Dosing * 17 / (FW.Na + 17);

                    if (Add_HCO3 > Uncharged.CO2)
                        Add_HCO3 = Uncharged.CO2;
                }
            }
            else
            {
                // With no target, Add_HCO3 and Dosing are not assigned, so the caller's earlier
                // values remain.
                Add_Cl = 0;
                Add_SO4 = 0;
                Add_Na = 0;

            }
        }

        /// <summary>
        /// Returns T_OP by one of two methods chosen by ion. When ion is 2, it sums per-ion molar
        /// terms scaled by fixed coefficients. Any other value uses a formula driven only by T_feed
        /// and temperature, ignoring CB2.
        /// </summary>
        public static void Osmotic_pressure(ref double T_OP, _Ioncomposition CB2, _FW FW, double ion, double T_feed, double T)
        {
            // _Dow is a struct local assigned field by field. B has no coefficient, so boron never
            // adds to the sum.
            _Dow_Fix _Dow;
            _Dow.NH4 = 326.5;
            _Dow.Na = 332.773904;
            _Dow.K = 329.4;
            _Dow.Mg = 172.3;
            _Dow.Ca = 173.4;
            _Dow.Sr = 181;
            _Dow.Ba = 188.9;
            _Dow.Fe = 180;
            _Dow.F = 335.1;
            _Dow.Cl = 344.585952;
            _Dow.SO4 = 204.6;
            _Dow.NO3 = 346.2;
            _Dow.Br = 344.585952;
            _Dow.CO3 = 195.098;
            _Dow.HCO3 = 348.499;
            _Dow.PO4 = 200;
            _Dow.SiO2 = 575;


            _OP _op;
            // Each term is concentration / weight × coefficient / 1000. Example: Na at 22.99 gives
            // 332.773904 / 1000 ≈ 0.3328.
            _op.NH4 = (CB2.NH4 / FW.NH4 * _Dow.NH4) / 1000;
            _op.Na = (CB2.Na / FW.Na * _Dow.Na) / 1000;
            _op.K = (CB2.K / FW.K * _Dow.K) / 1000;
            _op.Mg = (CB2.Mg / FW.Mg * _Dow.Mg) / 1000;
            _op.Ca = (CB2.Ca / FW.Ca * _Dow.Ca) / 1000;
            _op.Sr = (CB2.Sr / FW.Sr * _Dow.Sr) / 1000;
            _op.Ba = (CB2.Ba / FW.Ba * _Dow.Ba) / 1000;
            _op.Fe = (CB2.Fe / FW.Fe * _Dow.Fe) / 1000;
            _op.F = (CB2.F / FW.F * _Dow.F) / 1000;
            _op.Cl = (CB2.Cl / FW.Cl * _Dow.Cl) / 1000;
            _op.SO4 = (CB2.SO4 / FW.SO4 * _Dow.SO4) / 1000;
            _op.NO3 = (CB2.NO3 / FW.NO3 * _Dow.NO3) / 1000;
            _op.Br = (CB2.Br / FW.Br * _Dow.Br) / 1000;
            _op.CO3 = (CB2.CO3 / FW.CO3 * _Dow.CO3) / 1000;
            _op.HCO3 = (CB2.HCO3 / FW.HCO3 * _Dow.HCO3) / 1000;
            _op.PO4 = (CB2.PO4 / FW.PO4 * _Dow.PO4) / 1000;
            _op.SiO2 = (CB2.SiO2 / FW.SiO2 * _Dow.SiO2) / 1000;

            if (ion == 2) //OP - theoretical
            {
                // The sum is divided by 298 and multiplied by 273 + T, so at T = 25 it is
                // unchanged and it rises linearly with temperature.
                T_OP = ((_op.NH4 + _op.Na + _op.K + _op.Mg + _op.Ca + _op.Sr + _op.Ba + _op.Fe + _op.F + _op.Cl + _op.SO4 + _op.NO3 + _op.Br + _op.CO3 + _op.HCO3 + _op.PO4 + _op.SiO2) / 298) * (273 + T);
            }
            else //OP - empirical algorithm
            {
                // Example: T_feed 1000 and T 25 give 1.8 × 0.017905 × 0.0821 × 4380.6 ≈ 11.59.
                T_OP = 1.8 * (T_feed / 55850) * 0.0821 * ((273 + T) * 14.7);
            }

        }

    }
}
