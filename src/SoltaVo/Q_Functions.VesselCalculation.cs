/*
 * Simulates a vessel of membrane elements in series. It runs a fixed ten passes over the same
 * elements, and each pass feeds on the results of the ones before it. Pass 0 solves a quadratic
 * for each element's flux and picks product-specific flux and passage coefficients from the
 * product and test-condition lists. Pass 1 reuses pass 0's flux and coefficients with a
 * film-theory polarisation term. Passes 2 to 9 average the two previous passes. Within every pass,
 * each element's concentrate flow, concentration and pressure become the next element's feed
 * through the [k, i + 1] entries, and boron, Fe, PO4 and SiO2 are carried down the vessel the same
 * way before flow-weighted permeate totals are formed per pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace SoltaVo
{
    public static partial class Q_Functions
    {
        /// <summary>
        /// Results come back through the ref parameters, each a [pass, element] table or a per-pass
        /// array. FP, Jf, NDP, Per_flow, Per_PPM and the Total arrays are replaced by new arrays.
        /// T_feed, Flux, T_OP3, Pressuredrop, ElementRec, Polar and PPM are written in place, so
        /// the caller must pass them in already sized for every index written here. T_feed0 is read
        /// at indices 0 to 9 and elementNumber at [k, i] for every pass and element.
        /// </summary>
        public static void Calculation20180206(ref double TotalRec, ref double[] Total_PPM, ref double[] Total_Fe, ref double[] Total_PO4
            , ref double[] Total_SiO2, ref double[] Total_Boron3, ref double[,] FP, ref double[,] Flux, ref double[,] NDP, ref double[,] Jf, ref double[,] T_OP3, ref double[,] Pressuredrop, ref double[,] ElementRec, ref double[,] Polar, ref double[,] T_feed, ref double[,] PPM, ref double[,] Per_flow, ref double[,] Per_PPM, double FP0, int No_M, double[] T_feed0, double Flow_F, double T, double FF, double PF, double OS_C, double Visco, double Perm_back_pressure, double Beta, double pH
            , _Uncharged Uncharged, _Ioncomposition CB2, double[,] elementNumber)
        {
            double[,] ElementNO;
            Console.WriteLine("Calculate================");
            // Per-element intermediates for the whole run, indexed [pass, element]. They are kept
            // rather than reused because passes 1 and later read rows k - 1 and k - 2.
            double[,] No, d, E, L, Dh, K, B3, KB, R, r, PD, KFe, KPO4, KSiO2, DT_OP3, _GPM, _Cw_n, _Cb, _Cw, _Fw, _Dw, _Vw, MassTransfer, _Jn,
                CoefA, CoefB, CoefC, Cm, AvgFeed, kb_n, Kr, N_Flux, AvgPPM, AvgCm, PPM2, BoronFeed, BoronWall, BoronPer, BoronConc, FeFeed, FeWall, FePer, FeConc,
                PO4Feed, PO4Wall, PO4Per, PO4Conc, SiO2Feed, SiO2Wall, SiO2Per, SiO2Conc, B3_Per, B3_Per2, Fe_Per, PO4_Per, SiO2_Per, BoronPolar2, BoronWall2, BoronPer2, BoronConc2;
            // Per-pass flow-weighted boron permeate concentrations from the two boron estimates;
            // Total_Boron3 is their mean.
            double[] B3Total, B3Total2;
            // Supplies each element's constants (No, d, E, L, Dh, K, B3, KB, R, r, PD and the Fe,
            // PO4, SiO2 coefficients) from the element number, T, FF and PF.
            Q_Element Element;

            // Only the diagnostic line is guarded: if T_feed0 or elementNumber is empty, the
            // exception message is printed and the run goes on to the allocations.
            try
            {
                Console.WriteLine($"FP0:{FP0.ToString()}/No_M:{No_M.ToString()}/T_feed0[0]:{T_feed0[0].ToString()}/Flow_F:{Flow_F.ToString()}/T:{T.ToString()}/FF:{FF.ToString()}/PF:{PF.ToString()}/OS_C:{OS_C.ToString()}/Visco:{Visco.ToString()}/Perm_back_pressure:{Perm_back_pressure.ToString()}/Beta:{Beta.ToString()}/pH:{pH.ToString()}/element:{elementNumber[0, 0].ToString()}");
            }
            catch(Exception e)
            {
                Console.WriteLine("calculate err:" + e.Message);
            }

            Console.WriteLine("Uncharged");
            // Dumps every property of both ion inputs; Uncharged.BOH3 and CB2.Fe, PO4 and SiO2
            // seed the solute chains further down.
            Console.WriteLine(string.Join(Environment.NewLine, Q_Math.PrintProperties(Uncharged)));
            Console.WriteLine("CB2");
            Console.WriteLine(string.Join(Environment.NewLine, Q_Math.PrintProperties(CB2)));

            Console.WriteLine("T_Feed x:{0},y{1}", T_feed.GetLength(0).ToString(), T_feed.GetLength(1).ToString());
            Console.WriteLine("ElementNO:x" + elementNumber.GetLength(0).ToString() + "/y:" + elementNumber.GetLength(1).ToString());

            ElementNO = elementNumber;
            Console.WriteLine("ElementNO:x" + ElementNO.GetLength(0).ToString() + "/y:" + ElementNO.GetLength(1).ToString());
            // Reassigning the ref parameter FP, and below it Jf, NDP, Per_flow and Per_PPM, hands
            // the caller the new arrays and drops whatever it passed in.
            FP = Q_Math.newDouble(10, No_M);
            Jf = Q_Math.newDouble(10, No_M);
            No = Q_Math.newDouble(10, No_M);
            d = Q_Math.newDouble(10, No_M);
            E = Q_Math.newDouble(10, No_M);
            L = Q_Math.newDouble(10, No_M);
            Dh = Q_Math.newDouble(10, No_M);
            K = Q_Math.newDouble(10, No_M);
            B3 = Q_Math.newDouble(10, No_M);
            KB = Q_Math.newDouble(10, No_M);
            R = Q_Math.newDouble(10, No_M);
            r = Q_Math.newDouble(10, No_M);
            PD = Q_Math.newDouble(10, No_M);
            KFe = Q_Math.newDouble(10, No_M);
            KPO4 = Q_Math.newDouble(10, No_M);
            KSiO2 = Q_Math.newDouble(10, No_M);
            DT_OP3 = Q_Math.newDouble(10, No_M);
            NDP = Q_Math.newDouble(10, No_M);
            _GPM = Q_Math.newDouble(10, No_M);
            _Cw_n = Q_Math.newDouble(10, No_M);
            _Cb = Q_Math.newDouble(10, No_M);
            _Cw = Q_Math.newDouble(10, No_M);
            _Fw = Q_Math.newDouble(10, No_M);
            _Dw = Q_Math.newDouble(10, No_M);
            _Vw = Q_Math.newDouble(10, No_M);
            MassTransfer = Q_Math.newDouble(10, No_M);
            _Jn = Q_Math.newDouble(10, No_M);
            CoefA = Q_Math.newDouble(10, No_M);
            CoefB = Q_Math.newDouble(10, No_M);
            CoefC = Q_Math.newDouble(10, No_M);
            Cm = Q_Math.newDouble(10, No_M);
            AvgFeed = Q_Math.newDouble(10, No_M);
            kb_n = Q_Math.newDouble(10, No_M);
            Kr = Q_Math.newDouble(10, No_M);
            N_Flux = Q_Math.newDouble(10, No_M);
            AvgPPM = Q_Math.newDouble(10, No_M);
            AvgCm = Q_Math.newDouble(10, No_M);
            PPM2 = Q_Math.newDouble(10, No_M);
            BoronFeed = Q_Math.newDouble(10, No_M);
            BoronWall = Q_Math.newDouble(10, No_M);
            BoronPer = Q_Math.newDouble(10, No_M);
            BoronConc = Q_Math.newDouble(10, No_M);
            FeFeed = Q_Math.newDouble(10, No_M);
            FeWall = Q_Math.newDouble(10, No_M);
            FePer = Q_Math.newDouble(10, No_M);
            FeConc = Q_Math.newDouble(10, No_M);
            PO4Feed = Q_Math.newDouble(10, No_M);
            PO4Wall = Q_Math.newDouble(10, No_M);
            PO4Per = Q_Math.newDouble(10, No_M);
            PO4Conc = Q_Math.newDouble(10, No_M);
            SiO2Feed = Q_Math.newDouble(10, No_M);
            SiO2Wall = Q_Math.newDouble(10, No_M);
            SiO2Per = Q_Math.newDouble(10, No_M);
            SiO2Conc = Q_Math.newDouble(10, No_M);
            Per_flow = Q_Math.newDouble(10, No_M);
            Per_PPM = Q_Math.newDouble(10, No_M);
            B3_Per = Q_Math.newDouble(10, No_M);
            B3_Per2 = Q_Math.newDouble(10, No_M);
            Fe_Per = Q_Math.newDouble(10, No_M);
            PO4_Per = Q_Math.newDouble(10, No_M);
            SiO2_Per = Q_Math.newDouble(10, No_M);
            BoronPolar2 = Q_Math.newDouble(10, No_M);
            BoronWall2 = Q_Math.newDouble(10, No_M);
            BoronPer2 = Q_Math.newDouble(10, No_M);
            BoronConc2 = Q_Math.newDouble(10, No_M);
            // TotalRec is overwritten at the end of every pass, so the value returned is the
            // recovery of pass 9.
            TotalRec = 0;
            B3Total = new double[10];
            B3Total2 = new double[10];

            // One slot per pass; each is filled when that pass's element loop ends.
            Total_Boron3 = new double[10];
            Total_Fe = new double[10];
            Total_PO4 = new double[10];
            Total_SiO2 = new double[10];
            Total_PPM = new double[10];
            Element = new Q_Element();
            // Keeps the last element index so the pass total can read the outlet concentrate Jf[k,
            // No_M] after the inner loop; it stays 0 if No_M is 0.
            int i_No_M = 0;

            // A fixed count of ten passes with no convergence test: pass 0 starts the solution,
            // pass 1 refines it, and passes 2 to 9 damp it by averaging.
            for (int k = 0; k < 10; k++)
            {
                Console.WriteLine("K loop is:" + k.ToString());

                // Elements must run in order, because element i writes the [k, i + 1] feed flow,
                // concentration, velocity and pressure that element i + 1 reads.
                for (int i = 0; i < No_M; i++)
                {
                    i_No_M = i;
                    // Seeds the vessel inlet of this pass. Repeating it for every element changes
                    // nothing after i = 0, because later elements read only index i.
                    FP[k, 0] = FP0;
                    T_feed[k, 0] = T_feed0[k];
                    Jf[k, 0] = Flow_F;
                    double dGPD = 0;
                    // The design GPD value is written into a local and not used further.
                    Element.Element(ref No[k, i], ref d[k, i], ref E[k, i], ref L[k, i], ref Dh[k, i], ref K[k, i], ref B3[k, i], ref KB[k, i], ref R[k, i], ref r[k, i], ref PD[k, i], ref KFe[k, i], ref KPO4[k, i], ref KSiO2[k, i], ref dGPD, T, FF, PF, ElementNO[k, i]);

                    if (k == 0)
                    {
                        // Prints the whole T_feed table once for every element of pass 0.
                        Q_Math.printArray(T_feed, T_feed.GetLength(0), T_feed.GetLength(1));

                        // Feed flow per day is turned into a cubic-metre-per-second flow and
                        // divided by a section term built from d, E, L and 0.0254 (inches to
                        // metres). The result serves as the velocity in the Reynolds-type group
                        // _Fw.
                        _GPM[k, i] = Jf[k, i] / 24 / 60 / 60 * 3.785 / 1000 / (d[k, i] / 1000 * E[k, i] * L[k, i] * 0.0254 * 0.0254);
                        // Osmotic pressure of the feed: linear in T_feed and in absolute
                        // temperature (273 + T), scaled by OS_C. Doubling T_feed doubles T_OP3.
                        T_OP3[k, i] = 1.8 * (T_feed[k, i] / 55850) * 0.0821 * ((273 + T) * 14.7) * OS_C;
                        // Provisional permeability used only by the quadratic below. The product
                        // block later overwrites _Cw_n[0, i], and passes 1 and later copy that
                        // overwritten value.
                        _Cw_n[k, i] = K[k, i] * (1 - 0.000505 * T_OP3[k, i]);
                        // Density and viscosity estimates rise with feed concentration. With Visco
                        // as the base viscosity, _Fw is a Reynolds number, _Dw a Schmidt number
                        // and _Vw = 0.12·Re^0.875·Sc^0.25 a Sherwood number.
                        _Cb[k, i] = 1000 + (T_feed[k, i] / 1000);
                        _Cw[k, i] = Visco * (1 + 0.001625 * _Cb[k, i] * (T_feed[k, i] / 10000) / 100);
                        _Fw[k, i] = _GPM[k, i] * _Cb[k, i] * Dh[k, i] / _Cw[k, i];
                        // 10E-10 is 1e-9, not 1e-10. It is the diffusivity in both the Schmidt
                        // number here and the mass-transfer coefficient below.
                        _Dw[k, i] = _Cw[k, i] / _Cb[k, i] / 10E-10;
                        _Vw[k, i] = 0.12 * Q_Math.MathPow(_Fw[k, i], 0.875) * Q_Math.MathPow(_Dw[k, i], 0.25);
                        // 4.713726851851852E-07 = 3.785 / 1000 * 10.76 / 86400 turns m/s into gfd, the
                        // unit of Flux in this pass. Passes 1 and later keep MassTransfer in m/s and
                        // turn the flux into m/s instead (Kr), so each pass compares like units.
                        MassTransfer[k, i] = _Vw[k, i] * 10E-10 / Dh[k, i] / 4.713726851851852E-07;

                        // Feed flow per minute. Both pressure-drop terms use it, and the final
                        // dump prints it under the heading "Element GPM".
                        _Jn[k, i] = Jf[k, i] / 24 / 60;
                        // Pressure drop is a power law of the per-minute flow, with the element's
                        // R as coefficient and r as exponent.
                        Pressuredrop[k, i] = R[k, i] * Q_Math.MathPow(_Jn[k, i], r[k, i]);
                        // Osmotic pressure is not subtracted here; CoefC below carries it.
                        NDP[k, i] = FP[k, i] - Perm_back_pressure - Pressuredrop[k, i] / 2;
                        // CoefA to CoefC come from J = Cw_n·(NDP − OP·(1 + J/MassTransfer)·(1 +
                        // J·No/(2·Jf))). Here OP is T_OP3, the first bracket is linear
                        // polarisation and the second is the rise in concentration at mid-element.
                        // Expanding gives A·J² + B·J + C = 0.
                        CoefA[k, i] = _Cw_n[k, i] * T_OP3[k, i] * No[k, i] / (2 * MassTransfer[k, i] * Jf[k, i]);
                        CoefB[k, i] = 1 + _Cw_n[k, i] * T_OP3[k, i] * No[k, i] / (2 * Jf[k, i]) + _Cw_n[k, i] * T_OP3[k, i] / MassTransfer[k, i];
                        CoefC[k, i] = _Cw_n[k, i] * T_OP3[k, i] - _Cw_n[k, i] * NDP[k, i];
                        // Takes the root with the plus sign. Because A and B are positive when C
                        // is negative (NDP above OP), this is the positive flux.
                        Flux[k, i] = (-CoefB[k, i] + Q_Math.MathPow(Q_Math.MathPow(CoefB[k, i], 2) - 4 * CoefA[k, i] * CoefC[k, i], 0.5)) / (2 * CoefA[k, i]);
                        // Percent of the element's feed taken as permeate; No turns flux into
                        // flow. Example: flux 15 with No 400 on feed 40000 gives 15 %.
                        ElementRec[k, i] = Flux[k, i] * No[k, i] / Jf[k, i] * 100;
                        Polar[k, i] = 1 + Flux[k, i] / MassTransfer[k, i];
                        // -ln(1 − R)/R is the log-mean concentration factor over the element.
                        // Example: R = 10 % gives 1.0536, so feed 2000 with Polar 1.1 gives Cm ≈
                        // 2318. An ElementRec of 0 makes the factor 0/0.
                        Cm[k, i] = -Q_Math.log(1 - ElementRec[k, i] / 100) / (ElementRec[k, i] / 100) * T_feed[k, i] * Polar[k, i];
                        Console.WriteLine("Cm[k,i]:" + Cm[k, i].ToString());
                        // Permeate concentration from passage coefficient B3 scaled by Beta over
                        // flux, applied to the wall concentration. Higher flux dilutes the
                        // permeate.
                        PPM[k, i] = B3[k, i] * Beta / Flux[k, i] * Cm[k, i];
                        // Concentrate leaving the element becomes the next element's feed. A NaN
                        // or negative value is clamped to 0 so later elements see no flow.
                        Jf[k, i + 1] = Jf[k, i] - Flux[k, i] * No[k, i];
                        if (double.IsNaN(Jf[k, i + 1])) Jf[k, i + 1] = 0;
                        else if (Jf[k, i + 1] < 0) Jf[k, i + 1] = 0;
                        _GPM[k, i + 1] = Jf[k, i + 1] / 24 / 60 / 60 * 3.785 / 1000 / (d[k, i] / 1000 * E[k, i] * L[k, i] * 0.0254 * 0.0254);
                        // Salt balance on the element. Example: feed 10000 at 2000 ppm losing 1000
                        // of permeate at 20 ppm leaves (20,000,000 − 20,000) / 9000 ≈ 2220 ppm in
                        // the concentrate.
                        T_feed[k, i + 1] = ((T_feed[k, i] * Jf[k, i]) - (Flux[k, i] * No[k, i] * PPM[k, i])) / Jf[k, i + 1];
                        // Mean of inlet and outlet concentration; pass 1 divides this pass's PPM
                        // by it to get a rejection ratio.
                        AvgFeed[k, i] = (T_feed[k, i] + T_feed[k, i + 1]) / 2;
                        // Each element's inlet pressure is the previous inlet less its full
                        // pressure drop; NDP used only half of it.
                        FP[k, i + 1] = FP[k, i] - Pressuredrop[k, i];

                        {
                            // Both lists are loaded again for every element of pass 0.
                            List<products> productDsns = new List<products>();
                            productDsns = loadProductList();

                            List<editCondition> editConditions = new List<editCondition>();
                            editConditions = loadConditionList();

                            products productDsn = new products();
                            editCondition editCondition = new editCondition();
                            // A missing product or condition number makes First throw, and a
                            // non-numeric testCondition makes int.Parse throw. Either case shows a
                            // message box and keeps the objects made by the default constructors.
                            try
                            {
                                productDsn = productDsns.Where(x => x.No == (int)ElementNO[k, i]).First();
                                editCondition = editConditions.Where(c => c.No == int.Parse(productDsn.testCondition)).First();
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message);
                            }

                            // The product name is split on single spaces. The fourth word becomes
                            // ElementType and, if there are more than four words, the fifth
                            // becomes ElementModel. With fewer than four words the empty catch
                            // leaves both empty.
                            string[] ary = productDsn.productsName.Split(new[] { ' ' });
                            string ElementType = string.Empty;
                            string ElementModel = string.Empty;

                            try
                            {
                                // Example: a four-word name ending in UES gives ElementType "UES"
                                // and ElementModel "", which selects the short-name branches
                                // below.
                                if (ary.Length <= 4)
                                    ElementType = ary[3].ToUpper();
                                else
                                {
                                    ElementType = ary[3].ToUpper();
                                    ElementModel = ary[4].ToUpper();
                                }
                            }
                            catch { }


                            // Sea water elements take this correction, which is 1 at the sea water
                            // test osmotic pressure (about 371 psi), before any name-based curve.
                            // The name-based curves below are 1 near brackish test pressures.
                            if (productDsn.waterType == WaterType.SeaWater)
                                _Cw_n[k, i] = K[k, i] * (-0.00101709558 * T_OP3[k, i] + 1.377243393645);
                            else if (ary.Length <= 4)
                            {
                                // The UES curve joins the flat part almost exactly: at T_OP3 =
                                // 24.4 the factor is 1.0002.
                                if (ElementType == "UES")
                                {
                                    if (T_OP3[k, i] < 24.4)
                                        _Cw_n[k, i] = K[k, i];
                                    else
                                        _Cw_n[k, i] = K[k, i] * (-0.002290888 * T_OP3[k, i] + 1.0560784767);
                                }
                                else
                                {
                                    // This generic curve reaches 1 at T_OP3 ≈ 23.2 and falls by
                                    // about 0.0017 for each unit above it. Every type without a
                                    // curve of its own uses it.
                                    _Cw_n[k, i] = K[k, i] * (-0.001705613 * T_OP3[k, i] + 1.03953851);
                                }
                            }

                            else
                            {
                                // Longer names select by type and model. DURA and G2 under R, and
                                // G2 under AFR, all share one curve that is logarithmic up to
                                // T_OP3 130 and linear above it.
                                switch (ElementType)
                                {
                                    case "R":
                                        switch (ElementModel)
                                        {
                                            case "DURA":
                                                if (T_OP3[k, i] <= 130)
                                                    _Cw_n[k, i] = K[k, i] * (-0.0094505267 * Math.Log(T_OP3[k, i]) + 1.03506282);
                                                else
                                                    _Cw_n[k, i] = K[k, i] * (-0.0015290838 * T_OP3[k, i] + 1.1833511053);
                                                break;
                                            case "G2":
                                                if (T_OP3[k, i] <= 130)
                                                    _Cw_n[k, i] = K[k, i] * (-0.0094505267 * Math.Log(T_OP3[k, i]) + 1.03506282);
                                                else
                                                    _Cw_n[k, i] = K[k, i] * (-0.0015290838 * T_OP3[k, i] + 1.1833511053);
                                                break;
                                            default:
                                                _Cw_n[k, i] = K[k, i] * (-0.001705613 * T_OP3[k, i] + 1.03953851);
                                                break;
                                        }
                                        break;
                                    case "AFR":
                                        if (ElementModel == "G2")
                                        {
                                            if (T_OP3[k, i] <= 130)
                                                _Cw_n[k, i] = K[k, i] * (-0.0094505267 * Math.Log(T_OP3[k, i]) + 1.03506282);
                                            else
                                                _Cw_n[k, i] = K[k, i] * (-0.0015290838 * T_OP3[k, i] + 1.1833511053);
                                        }
                                        else
                                            _Cw_n[k, i] = K[k, i] * (-0.001705613 * T_OP3[k, i] + 1.03953851);
                                        break;
                                    // An ES element whose model is L gets no correction and keeps
                                    // the provisional _Cw_n from the start of the pass.
                                    case "ES":
                                        if (ElementModel != "L")
                                            _Cw_n[k, i] = K[k, i] * (-0.001705613 * T_OP3[k, i] + 1.03953851);
                                        break;
                                    default:
                                        _Cw_n[k, i] = K[k, i] * (-0.001705613 * T_OP3[k, i] + 1.03953851);
                                        break;
                                }
                            }

                            // Boron passage coefficient. Sea water starts from B3 unchanged and
                            // applies a quartic pH factor only for the ES type.
                            if (productDsn.waterType == WaterType.SeaWater)
                            {
                                kb_n[k, i] = B3[k, i];
                                if (ElementType == "ES")
                                {
                                    kb_n[k, i] = kb_n[k, i] * (0.0040328564 * Q_Math.MathPow(pH, 4) - 0.1106368771 * Q_Math.MathPow(pH, 3) + 1.1495919122 * Q_Math.MathPow(pH, 2) - 5.42457803 * pH + 10.9523138341);
                                }
                            }
                            else
                            {
                                // The flag records whether a name-based boron curve set kb_n. When
                                // it stays false, the test-condition fallback below chooses the
                                // curve instead.
                                bool CB2approch = false;
                                if (ary.Length <= 4)
                                {
                                    if (ElementType == "UES")
                                    {
                                        // A three-range fit in Cm. The pieces nearly meet at 2713:
                                        // the log form gives about 1.004 and the quadratic about
                                        // 1.001.
                                        if (Cm[k, i] >= 2713)
                                        {
                                            kb_n[k, i] = B3[k, i] * (0.889774824188068 * Math.Log(Cm[k, i]) - 6.03039220013511);
                                        }
                                        else if (Cm[k, i] >= 216 && Cm[k, i] < 2713)
                                        {
                                            kb_n[k, i] = B3[k, i] * (3.10419e-09 * Q_Math.MathPow(Cm[k, i], 2) + 0.000150221267199 * Cm[k, i] + 0.570623390909876);
                                        }
                                        else
                                        {
                                            kb_n[k, i] = B3[k, i] * (2.56666e-05 * Q_Math.MathPow(Cm[k, i], 2) - 0.0186455098 * Cm[k, i] + 3.4467058753);
                                        }
                                        // After the concentration factor, a sixth-degree
                                        // polynomial in pH scales kb_n.
                                        kb_n[k, i] = kb_n[k, i] * (0.0004371545 * Q_Math.MathPow(pH, 6) - 0.0198890083 * Q_Math.MathPow(pH, 5) + 0.3730853095 * Q_Math.MathPow(pH, 4) - 3.6987457614 * Q_Math.MathPow(pH, 3) + 20.5353673784 * Q_Math.MathPow(pH, 2) - 61.0822018509 * pH + 78.0880701382);
                                        CB2approch = true;
                                    }
                                }
                                else
                                {
                                    // Only R with DURA or G2, and AFR with G2, set the flag here.
                                    // Any other R model, AFR with another model, ES and unknown
                                    // types all fall through to the fallback.
                                    switch (ElementType)
                                    {
                                        case "R":
                                            switch (ElementModel)
                                            {
                                                case "DURA":
                                                    // The three Cm ranges meet near 0.90 at Cm = 405. A
                                                    // NaN Cm fails all three tests and leaves kb_n as it
                                                    // was before the pH factor.
                                                    if (Cm[k, i] <= 405)
                                                    {
                                                        kb_n[k, i] = B3[k, i] * (9.2704e-06 * Q_Math.MathPow(Cm[k, i], 2) - 0.0090713711 * Cm[k, i] + 3.0561181564);
                                                    }
                                                    else if (Cm[k, i] > 405 && Cm[k, i] <= 2563)
                                                    {
                                                        kb_n[k, i] = B3[k, i] * (1.034e-07 * Q_Math.MathPow(Cm[k, i], 2) - 0.0002733199 * Cm[k, i] + 0.995796447);
                                                    }
                                                    else if (Cm[k, i] > 2563)
                                                    {
                                                        kb_n[k, i] = B3[k, i] * (0.6663823943 * Math.Log(Cm[k, i]) - 4.2591420904);
                                                    }
                                                    // At pH 5 or below a power law scales kb_n; above 5
                                                    // a sixth-degree polynomial does.
                                                    if (pH <= 5)
                                                    {
                                                        kb_n[k, i] = kb_n[k, i] * (403.4481854596 * Q_Math.MathPow(pH, -3.3801016433));
                                                    }
                                                    else
                                                    {
                                                        kb_n[k, i] = kb_n[k, i] * (0.0009422883 * Q_Math.MathPow(pH, 6) - 0.034982161 * Q_Math.MathPow(pH, 5) + 0.5072339391 * Q_Math.MathPow(pH, 4) - 3.5680850481 * Q_Math.MathPow(pH, 3) + 12.0752607008 * Q_Math.MathPow(pH, 2) - 15.6029300134 * pH + 1.60312319409994);
                                                    }
                                                    CB2approch = true;
                                                    break;
                                                case "G2":
                                                    if (Cm[k, i] <= 405)
                                                    {
                                                        kb_n[k, i] = B3[k, i] * (9.2704e-06 * Q_Math.MathPow(Cm[k, i], 2) - 0.0090713711 * Cm[k, i] + 3.0561181564);
                                                    }
                                                    else if (Cm[k, i] > 405 && Cm[k, i] <= 2563)
                                                    {
                                                        kb_n[k, i] = B3[k, i] * (1.034e-07 * Q_Math.MathPow(Cm[k, i], 2) - 0.0002733199 * Cm[k, i] + 0.995796447);
                                                    }
                                                    else if (Cm[k, i] > 2563)
                                                    {
                                                        kb_n[k, i] = B3[k, i] * (0.6663823943 * Math.Log(Cm[k, i]) - 4.2591420904);
                                                    }
                                                    if (pH <= 5)
                                                    {
                                                        kb_n[k, i] = kb_n[k, i] * (403.4481854596 * Q_Math.MathPow(pH, -3.3801016433));
                                                    }
                                                    else
                                                    {
                                                        kb_n[k, i] = kb_n[k, i] * (0.0009422883 * Q_Math.MathPow(pH, 6) - 0.034982161 * Q_Math.MathPow(pH, 5) + 0.5072339391 * Q_Math.MathPow(pH, 4) - 3.5680850481 * Q_Math.MathPow(pH, 3) + 12.0752607008 * Q_Math.MathPow(pH, 2) - 15.6029300134 * pH + 1.60312319409994);
                                                    }
                                                    CB2approch = true;
                                                    break;
                                            }
                                            break;
                                        case "AFR":
                                            if (ElementModel == "G2")
                                            {
                                                if (Cm[k, i] <= 405)
                                                {
                                                    kb_n[k, i] = B3[k, i] * (9.2704e-06 * Q_Math.MathPow(Cm[k, i], 2) - 0.0090713711 * Cm[k, i] + 3.0561181564);
                                                }
                                                else if (Cm[k, i] > 405 && Cm[k, i] <= 2563)
                                                {
                                                    kb_n[k, i] = B3[k, i] * (1.034e-07 * Q_Math.MathPow(Cm[k, i], 2) - 0.0002733199 * Cm[k, i] + 0.995796447);
                                                }
                                                else if (Cm[k, i] > 2563)
                                                {
                                                    kb_n[k, i] = B3[k, i] * (0.6663823943 * Math.Log(Cm[k, i]) - 4.2591420904);
                                                }
                                                if (pH <= 5)
                                                {
                                                    kb_n[k, i] = kb_n[k, i] * (403.4481854596 * Q_Math.MathPow(pH, -3.3801016433));
                                                }
                                                else
                                                {
                                                    kb_n[k, i] = kb_n[k, i] * (0.0009422883 * Q_Math.MathPow(pH, 6) - 0.034982161 * Q_Math.MathPow(pH, 5) + 0.5072339391 * Q_Math.MathPow(pH, 4) - 3.5680850481 * Q_Math.MathPow(pH, 3) + 12.0752607008 * Q_Math.MathPow(pH, 2) - 15.6029300134 * pH + 1.60312319409994);
                                                }
                                                CB2approch = true;
                                            }
                                            break;
                                        case "ES":
                                            // ES sets nothing here, so its kb_n always comes from
                                            // the fallback.
                                            break;
                                    }
                                }
                                // The fallback chooses curves by the feed pressure of the
                                // product's test condition. A defaulted condition from a failed
                                // lookup goes to the last branch.
                                if (!CB2approch)
                                {
                                    // At 125 it uses the same Cm and pH curves as the UES branch.
                                    if (editCondition.FeedPressure == 125)
                                    {
                                        if (Cm[k, i] >= 2713)
                                        {
                                            kb_n[k, i] = B3[k, i] * (0.889774824188068 * Math.Log(Cm[k, i]) - 6.03039220013511);
                                        }
                                        else if (Cm[k, i] >= 216 && Cm[k, i] < 2713)
                                        {
                                            kb_n[k, i] = B3[k, i] * (3.10419e-09 * Q_Math.MathPow(Cm[k, i], 2) + 0.000150221267199 * Cm[k, i] + 0.570623390909876);
                                        }
                                        else
                                        {
                                            kb_n[k, i] = B3[k, i] * (2.56666e-05 * Q_Math.MathPow(Cm[k, i], 2) - 0.0186455098 * Cm[k, i] + 3.4467058753);
                                        }
                                        kb_n[k, i] = kb_n[k, i] * (0.0004371545 * Q_Math.MathPow(pH, 6) - 0.0198890083 * Q_Math.MathPow(pH, 5) + 0.3730853095 * Q_Math.MathPow(pH, 4) - 3.6987457614 * Q_Math.MathPow(pH, 3) + 20.5353673784 * Q_Math.MathPow(pH, 2) - 61.0822018509 * pH + 78.0880701382);
                                    }
                                    else if (editCondition.FeedPressure == 150)
                                    {
                                        if (Cm[k, i] <= 405)
                                        {
                                            kb_n[k, i] = B3[k, i] * (9.2704e-06 * Q_Math.MathPow(Cm[k, i], 2) - 0.0090713711 * Cm[k, i] + 3.0561181564);
                                        }
                                        else if (Cm[k, i] > 405 && Cm[k, i] <= 2563)
                                        {
                                            kb_n[k, i] = B3[k, i] * (1.034e-07 * Q_Math.MathPow(Cm[k, i], 2) - 0.0002733199 * Cm[k, i] + 0.995796447);
                                        }
                                        else if (Cm[k, i] > 2563)
                                        {
                                            kb_n[k, i] = B3[k, i] * (0.6663823943 * Math.Log(Cm[k, i]) - 4.2591420904);
                                        }
                                        if (pH <= 5)
                                        {
                                            kb_n[k, i] = kb_n[k, i] * (403.4481854596 * Q_Math.MathPow(pH, -3.3801016433));
                                        }
                                        else
                                        {
                                            kb_n[k, i] = kb_n[k, i] * (0.0055813883 * Q_Math.MathPow(pH, 6) - 0.2448059482 * Q_Math.MathPow(pH, 5) + 4.4303370094 * Q_Math.MathPow(pH, 4) - 42.3610243027 * Q_Math.MathPow(pH, 3) + 225.9247347677 * Q_Math.MathPow(pH, 2) - 638.2822499907 * pH + 749.064741865001);
                                        }

                                    }
                                    else
                                    {
                                        // Any other test pressure keeps the pH polynomial of the
                                        // name-based branches but uses a steeper power law at pH 5
                                        // or below.
                                        if (Cm[k, i] <= 405)
                                        {
                                            kb_n[k, i] = B3[k, i] * (9.2704e-06 * Q_Math.MathPow(Cm[k, i], 2) - 0.0090713711 * Cm[k, i] + 3.0561181564);
                                        }
                                        else if (Cm[k, i] > 405 && Cm[k, i] <= 2563)
                                        {
                                            kb_n[k, i] = B3[k, i] * (1.034e-07 * Q_Math.MathPow(Cm[k, i], 2) - 0.0002733199 * Cm[k, i] + 0.995796447);
                                        }
                                        else if (Cm[k, i] > 2563)
                                        {
                                            kb_n[k, i] = B3[k, i] * (0.6663823943 * Math.Log(Cm[k, i]) - 4.2591420904);
                                        }
                                        if (pH <= 5)
                                        {
                                            kb_n[k, i] = kb_n[k, i] * (38170.4669936884 * Q_Math.MathPow(pH, -6.0771553215));
                                        }
                                        else
                                        {
                                            kb_n[k, i] = kb_n[k, i] * (0.0009422883 * Q_Math.MathPow(pH, 6) - 0.034982161 * Q_Math.MathPow(pH, 5) + 0.5072339391 * Q_Math.MathPow(pH, 4) - 3.5680850481 * Q_Math.MathPow(pH, 3) + 12.0752607008 * Q_Math.MathPow(pH, 2) - 15.6029300134 * pH + 1.60312319409994);
                                        }
                                    }
                                }
                            }

                        }
                    }
                    else if (k == 1)
                    {
                        // Pass 1 reuses the coefficients chosen in pass 0 for this element. The
                        // same copy in later passes carries them forward unchanged.
                        _Cw_n[k, i] = _Cw_n[k - 1, i]; kb_n[k, i] = kb_n[k - 1, i];
                        // Recovery comes from pass 0's flux applied to this pass's feed flow,
                        // because pass 1 has no flux of its own yet.
                        ElementRec[k, i] = Flux[0, i] * No[k, i] / Jf[k, i] * 100;
                        // Flow is scaled by (1 − Rec/2), the average of inlet and outlet flow
                        // along the element. Example: 20 % recovery gives 0.9 of the inlet flow.
                        _GPM[k, i] = Jf[k, i] / 24 / 60 / 60 * 3.785 / 1000 * (1 - ElementRec[k, i] / 100 / 2) / (d[k, i] / 1000 * E[k, i] * L[k, i] * 0.0254 * 0.0254);
                        // Pass 0's flux, in the same m/s units as MassTransfer below, is the
                        // exponent numerator in the film-theory polarisation.
                        Kr[k, i] = Flux[0, i] * 3.785 / 1000 * 10.76 / 24 / 60 / 60;

                        // Density and viscosity use the mid-element concentration T_feed/(1 −
                        // Rec/2) instead of the inlet value.
                        _Cb[k, i] = 1000 + (T_feed[k, i] / (1 - ElementRec[k, i] / 100 / 2)) / 1000;
                        _Cw[k, i] = Visco * (1 + 0.001625 * _Cb[k, i] * (T_feed[k, i] / (1 - ElementRec[k, i] / 100 / 2)) / 10000 / 100);
                        _Fw[k, i] = _GPM[k, i] * _Cb[k, i] * Dh[k, i] / _Cw[k, i];
                        _Dw[k, i] = _Cw[k, i] / _Cb[k, i] / 10E-10;
                        _Vw[k, i] = 0.12 * Q_Math.MathPow(_Fw[k, i], 0.875) * Q_Math.MathPow(_Dw[k, i], 0.25);
                        // Unlike pass 0, MassTransfer stays in m/s, matching Kr.
                        MassTransfer[k, i] = _Vw[k, i] * 10E-10 / Dh[k, i];
                        // Film-theory polarisation exp(J/k)·(1 − Cp/Cb) + Cp/Cb, with Cp/Cb taken
                        // from pass 0's permeate and mean bulk concentration. With Cp = 0 it
                        // reduces to exp(J/k).
                        Polar[k, i] = Math.Exp(Kr[k, i] / MassTransfer[k, i]) * (1 - PPM[k - 1, i] / AvgFeed[k - 1, i]) + PPM[k - 1, i] / AvgFeed[k - 1, i];
                        Cm[k, i] = -Q_Math.log(1 - ElementRec[k, i] / 100) / (ElementRec[k, i] / 100) * T_feed[k, i] * Polar[k, i];

                        // From pass 1 on, kb_n·Beta replaces B3·Beta as the passage term, in the
                        // bounded form kb/(kb + J), so PPM never exceeds Cm for positive values.
                        PPM[k, i] = kb_n[k, i] * Beta / (kb_n[k, i] * Beta + Flux[k - 1, i]) * Cm[k, i];
                        // Osmotic difference across the membrane from wall minus permeate
                        // concentration, with the same constants as T_OP3.
                        DT_OP3[k, i] = 1.8 * ((Cm[k, i] - PPM[k, i]) / 55850) * 0.0821 * ((273 + T) * 14.7) * OS_C;

                        _Jn[k, i] = Jf[k, i] / 24 / 60;
                        Pressuredrop[k, i] = R[k, i] * Q_Math.MathPow(_Jn[k, i], r[k, i]);
                        // With the osmotic difference inside NDP, flux becomes linear in NDP and
                        // no quadratic is needed.
                        NDP[k, i] = FP[k, i] - DT_OP3[k, i] - Perm_back_pressure - Pressuredrop[k, i] / 2;

                        if (PD[0, 0] == 1)
                        {
                            Flux[k, i] = _Cw_n[k, i] * NDP[k, i];
                        }
                        else
                        {
                            Flux[k, i] = _Cw_n[k, i] * NDP[k, i];
                        }

                        // Downstream bookkeeping repeats pass 0: clamped concentrate flow, salt
                        // balance, mean concentration and pressure for the next element.
                        Jf[k, i + 1] = Jf[k, i] - Flux[k, i] * No[k, i];
                        if (double.IsNaN(Jf[k, i + 1])) Jf[k, i + 1] = 0;
                        else if (Jf[k, i + 1] < 0) Jf[k, i + 1] = 0;
                        _GPM[k, i + 1] = Jf[k, i + 1] / 24 / 60 / 60 * 3.785 / 1000 / (d[k, i] / 1000 * E[k, i] * L[k, i] * 0.0254 * 0.0254);
                        T_feed[k, i + 1] = ((T_feed[k, i] * Jf[k, i]) - (Flux[k, i] * No[k, i] * PPM[k, i])) / Jf[k, i + 1];
                        AvgFeed[k, i] = (T_feed[k, i] + T_feed[k, i + 1]) / 2;
                        FP[k, i + 1] = FP[k, i] - Pressuredrop[k, i];

                    }
                    else
                    {

                        // Passes 2 to 9 work from the averages of the two previous passes, which
                        // damps swings between successive passes.
                        _Cw_n[k, i] = _Cw_n[k - 1, i]; kb_n[k, i] = kb_n[k - 1, i];
                        // Example: fluxes of 20 and 16 in the last two passes give N_Flux 18 for
                        // this pass's recovery and polarisation.
                        N_Flux[k, i] = (Flux[k - 1, i] + Flux[k - 2, i]) / 2;
                        AvgPPM[k, i] = (PPM[k - 1, i] + PPM[k - 2, i]) / 2;
                        AvgCm[k, i] = (Cm[k - 1, i] + Cm[k - 2, i]) / 2;

                        ElementRec[k, i] = N_Flux[k, i] * No[k, i] / Jf[k, i] * 100;
                        _GPM[k, i] = Jf[k, i] / 24 / 60 / 60 * 3.785 / 1000 * (1 - ElementRec[k, i] / 100 / 2) / (d[k, i] / 1000 * E[k, i] * L[k, i] * 0.0254 * 0.0254);
                        Kr[k, i] = N_Flux[k, i] * 3.785 / 1000 * 10.76 / 24 / 60 / 60;

                        // This osmotic value from the bulk feed is replaced by the
                        // wall-minus-permeate value before anything reads it.
                        DT_OP3[k, i] = 1.8 * (T_feed[k, i] / 55850) * 0.0821 * ((273 + T) * 14.7) * OS_C;

                        // Density and viscosity here use the inlet T_feed directly, not the
                        // mid-element value pass 1 used.
                        _Cb[k, i] = 1000 + (T_feed[k, i] / 1000);

                        _Cw[k, i] = Visco * (1 + 0.001625 * _Cb[k, i] * (T_feed[k, i] / 10000) / 100);
                        _Fw[k, i] = _GPM[k, i] * _Cb[k, i] * Dh[k, i] / _Cw[k, i];
                        _Dw[k, i] = _Cw[k, i] / _Cb[k, i] / 10E-10;
                        _Vw[k, i] = 0.12 * Q_Math.MathPow(_Fw[k, i], 0.875) * Q_Math.MathPow(_Dw[k, i], 0.25);
                        MassTransfer[k, i] = _Vw[k, i] * 10E-10 / Dh[k, i];

                        // Same film-theory form as pass 1, but Cp/Cb is the ratio of averaged
                        // permeate to averaged wall concentration.
                        Polar[k, i] = Math.Exp(Kr[k, i] / MassTransfer[k, i]) * (1 - AvgPPM[k, i] / AvgCm[k, i]) + AvgPPM[k, i] / AvgCm[k, i];
                        Cm[k, i] = -Q_Math.log(1 - ElementRec[k, i] / 100) / (ElementRec[k, i] / 100) * T_feed[k, i] * Polar[k, i];

                        // Permeate uses the averaged wall concentration AvgCm. The fresh Cm only
                        // enters DT_OP3 and the averages of later passes.
                        PPM[k, i] = kb_n[k, i] * Beta / (kb_n[k, i] * Beta + N_Flux[k, i]) * AvgCm[k, i];
                        DT_OP3[k, i] = 1.8 * ((Cm[k, i] - PPM[k, i]) / 55850) * 0.0821 * ((273 + T) * 14.7) * OS_C;

                        _Jn[k, i] = Jf[k, i] / 24 / 60;
                        Pressuredrop[k, i] = R[k, i] * Q_Math.MathPow(_Jn[k, i], r[k, i]);
                        NDP[k, i] = FP[k, i] - DT_OP3[k, i] - Perm_back_pressure - Pressuredrop[k, i] / 2;

                        // Same expression as PPM above; it is only printed at the end.
                        PPM2[k, i] = kb_n[k, i] * Beta / (kb_n[k, i] * Beta + N_Flux[k, i]) * AvgCm[k, i];

                        // When the first element's PD flag is 1, flux also takes the (1 −
                        // 0.000505·DT_OP3) factor that pass 0 applied to the permeability.
                        if (PD[0, 0] == 1)
                        {
                            Flux[k, i] = _Cw_n[k, i] * NDP[k, i] * (1 - 0.000505 * DT_OP3[k, i]);
                        }
                        else
                        {
                            Flux[k, i] = _Cw_n[k, i] * NDP[k, i];
                        }

                        // Same downstream bookkeeping as the earlier passes.
                        Jf[k, i + 1] = Jf[k, i] - Flux[k, i] * No[k, i];
                        if (double.IsNaN(Jf[k, i + 1])) Jf[k, i + 1] = 0;
                        else if (Jf[k, i + 1] < 0) Jf[k, i + 1] = 0;
                        _GPM[k, i + 1] = Jf[k, i + 1] / 24 / 60 / 60 * 3.785 / 1000 / (d[k, i] / 1000 * E[k, i] * L[k, i] * 0.0254 * 0.0254);
                        T_feed[k, i + 1] = ((T_feed[k, i] * Jf[k, i]) - (Flux[k, i] * No[k, i] * PPM[k, i])) / Jf[k, i + 1];
                        AvgFeed[k, i] = (T_feed[k, i] + T_feed[k, i + 1]) / 2;
                        FP[k, i + 1] = FP[k, i] - Pressuredrop[k, i];
                    }

                    // Boron enters at Uncharged.BOH3 and is carried element by element: wall =
                    // Polar × bulk, permeate = KB/(Flux + KB) × wall, then a concentrate balance
                    // on the outgoing flow.
                    if (i == 0)
                    {
                        BoronFeed[k, i] = Uncharged.BOH3;
                        BoronWall[k, i] = Polar[k, i] * BoronFeed[k, i];
                        // Example: KB 1 and flux 19 pass 5 % of the wall concentration into the
                        // permeate.
                        BoronPer[k, i] = KB[k, i] / (Flux[k, i] + KB[k, i]) * BoronWall[k, i];
                        BoronConc[k, i] = (BoronFeed[k, i] * Jf[k, i] - Flux[k, i] * No[k, i] * BoronPer[k, i]) / (Jf[k, i + 1]);
                    }
                    else
                    {
                        BoronWall[k, i] = Polar[k, i] * BoronConc[k, i - 1];
                        BoronPer[k, i] = KB[k, i] / (Flux[k, i] + KB[k, i]) * BoronWall[k, i];
                        BoronConc[k, i] = (BoronConc[k, i - 1] * Jf[k, i] - Flux[k, i] * No[k, i] * BoronPer[k, i]) / (Jf[k, i + 1]);
                    }

                    // Permeate flow of the element is the drop in feed flow across it.
                    Per_flow[k, i] = Jf[k, i] - Jf[k, i + 1];
                    Per_PPM[k, i] = Per_flow[k, i] * PPM[k, i];

                    // Second boron estimate: polarisation is corrected by this element's
                    // permeate-to-bulk ratio, and the wall uses the mean of inlet and outlet bulk
                    // boron instead of the inlet alone.
                    if (i == 0)
                    {
                        BoronPolar2[k, i] = Polar[k, i] * (1 - BoronPer[k, i] / ((BoronConc[k, i] + Uncharged.BOH3) / 2)) + BoronPer[k, i] / ((BoronConc[k, i] + Uncharged.BOH3) / 2);
                        BoronWall2[k, i] = (BoronConc[k, i] + Uncharged.BOH3) / 2 * BoronPolar2[k, i];
                        BoronPer2[k, i] = KB[k, i] / (Flux[k, i] + KB[k, i]) * BoronWall2[k, i];
                        BoronConc2[k, i] = (Jf[k, i] * Uncharged.BOH3 - Flux[k, i] * No[k, i] * BoronPer2[k, i]) / (Jf[k, i + 1]);
                    }
                    else
                    {
                        BoronPolar2[k, i] = Polar[k, i] * (1 - BoronPer[k, i] / ((BoronConc[k, i] + BoronConc[k, i - 1]) / 2)) + BoronPer[k, i] / ((BoronConc[k, i] + BoronConc[k, i - 1]) / 2);
                        // For later elements, the mean combines this element's first-estimate
                        // outlet with the previous element's second-estimate outlet.
                        BoronWall2[k, i] = (BoronConc[k, i] + BoronConc2[k, i - 1]) / 2 * BoronPolar2[k, i];
                        BoronPer2[k, i] = KB[k, i] / (Flux[k, i] + KB[k, i]) * BoronWall2[k, i];
                        BoronConc2[k, i] = (Jf[k, i] * BoronConc2[k, i - 1] - Flux[k, i] * No[k, i] * BoronPer2[k, i]) / (Jf[k, i + 1]);
                    }

                    if (i == 0)
                    {
                        // Fe, PO4 and SiO2 follow one pattern: the wall value is bulk scaled by
                        // Cm/T_feed, the salt's own wall-to-feed ratio including the log-mean
                        // factor, and each permeate uses its own coefficient in K/(Flux + K).
                        FeFeed[k, i] = CB2.Fe;
                        FeWall[k, i] = Cm[k, i] / T_feed[k, i] * FeFeed[k, i];
                        FePer[k, i] = KFe[k, i] / (Flux[k, i] + KFe[k, i]) * FeWall[k, i];
                        FeConc[k, i] = (FeFeed[k, i] * Jf[k, i] - Flux[k, i] * No[k, i] * FePer[k, i]) / (Jf[k, i + 1]);
                    }
                    else
                    {
                        FeWall[k, i] = Cm[k, i] / T_feed[k, i] * FeConc[k, i - 1];
                        FePer[k, i] = KFe[k, i] / (Flux[k, i] + KFe[k, i]) * FeWall[k, i];
                        FeConc[k, i] = (FeConc[k, i - 1] * Jf[k, i] - Flux[k, i] * No[k, i] * FePer[k, i]) / (Jf[k, i + 1]);
                    }

                    if (i == 0)
                    {
                        // PO4 starts from CB2.PO4 and follows the Fe steps with KPO4.
                        PO4Feed[k, i] = CB2.PO4;
                        PO4Wall[k, i] = Cm[k, i] / T_feed[k, i] * PO4Feed[k, i];
                        PO4Per[k, i] = KPO4[k, i] / (Flux[k, i] + KPO4[k, i]) * PO4Wall[k, i];
                        PO4Conc[k, i] = (PO4Feed[k, i] * Jf[k, i] - Flux[k, i] * No[k, i] * PO4Per[k, i]) / (Jf[k, i + 1]);
                    }
                    else
                    {
                        PO4Wall[k, i] = Cm[k, i] / T_feed[k, i] * PO4Conc[k, i - 1];
                        PO4Per[k, i] = KPO4[k, i] / (Flux[k, i] + KPO4[k, i]) * PO4Wall[k, i];
                        PO4Conc[k, i] = (PO4Conc[k, i - 1] * Jf[k, i] - Flux[k, i] * No[k, i] * PO4Per[k, i]) / (Jf[k, i + 1]);
                    }

                    if (i == 0)
                    {
                        // SiO2 starts from CB2.SiO2 and follows the Fe steps with KSiO2.
                        SiO2Feed[k, i] = CB2.SiO2;
                        SiO2Wall[k, i] = Cm[k, i] / T_feed[k, i] * SiO2Feed[k, i];
                        SiO2Per[k, i] = KSiO2[k, i] / (Flux[k, i] + KSiO2[k, i]) * SiO2Wall[k, i];
                        SiO2Conc[k, i] = (SiO2Feed[k, i] * Jf[k, i] - Flux[k, i] * No[k, i] * SiO2Per[k, i]) / (Jf[k, i + 1]);
                    }
                    else
                    {
                        SiO2Wall[k, i] = Cm[k, i] / T_feed[k, i] * SiO2Conc[k, i - 1];
                        SiO2Per[k, i] = KSiO2[k, i] / (Flux[k, i] + KSiO2[k, i]) * SiO2Wall[k, i];
                        SiO2Conc[k, i] = (SiO2Conc[k, i - 1] * Jf[k, i] - Flux[k, i] * No[k, i] * SiO2Per[k, i]) / (Jf[k, i + 1]);
                    }

                    Per_flow[k, i] = Jf[k, i] - Jf[k, i + 1];
                    Per_PPM[k, i] = Per_flow[k, i] * PPM[k, i];

                    // Solute flow per element is permeate concentration times permeate flow; the
                    // pass totals sum these values.
                    B3_Per[k, i] = BoronPer[k, i] * Per_flow[k, i];
                    B3_Per2[k, i] = BoronPer2[k, i] * Per_flow[k, i];
                    Fe_Per[k, i] = FePer[k, i] * Per_flow[k, i];
                    PO4_Per[k, i] = PO4Per[k, i] * Per_flow[k, i];
                    SiO2_Per[k, i] = SiO2Per[k, i] * Per_flow[k, i];
                }

                // Each total divides Q_Math.SumArray of a solute-flow array by that of Per_flow
                // for pass k, so element permeate concentrations are weighted by permeate flow.
                B3Total[k] = Q_Math.SumArray(B3_Per, k) / Q_Math.SumArray(Per_flow, k);
                B3Total2[k] = Q_Math.SumArray(B3_Per2, k) / Q_Math.SumArray(Per_flow, k);
                // Reported boron is the mean of the two boron estimates.
                Total_Boron3[k] = (B3Total[k] + B3Total2[k]) / 2;
                Total_Fe[k] = Q_Math.SumArray(Fe_Per, k) / Q_Math.SumArray(Per_flow, k);
                Total_PO4[k] = Q_Math.SumArray(PO4_Per, k) / Q_Math.SumArray(Per_flow, k);
                Total_SiO2[k] = Q_Math.SumArray(SiO2_Per, k) / Q_Math.SumArray(Per_flow, k);
                Total_PPM[k] = Q_Math.SumArray(Per_PPM, k) / Q_Math.SumArray(Per_flow, k);
                // Recovery of the whole vessel for this pass. Example: inlet 10000 and final
                // concentrate 5500 give 45 %.
                TotalRec = (Jf[k, 0] - Jf[k, i_No_M + 1]) / Jf[k, 0] * 100;

                Console.WriteLine("K " + k.ToString() + " end");
            }
            // After all passes, the main tables are printed row by row for inspection; nothing
            // below changes the results.
            Console.WriteLine("");
            Console.WriteLine("Flux");
            Console.WriteLine(Q_Math.printArray(Flux, Flux.GetLength(0), Flux.GetLength(1)));
            Console.WriteLine("N_Flux");
            Console.WriteLine(Q_Math.printArray(N_Flux, N_Flux.GetLength(0), N_Flux.GetLength(1)));
            Console.WriteLine("Polar");
            Console.WriteLine(Q_Math.printArray(Polar, Polar.GetLength(0), Polar.GetLength(1)));
            Console.WriteLine("Cm");
            Console.WriteLine(Q_Math.printArray(Cm, Cm.GetLength(0), Cm.GetLength(1)));
            Console.WriteLine("PPM");
            Console.WriteLine(Q_Math.printArray(PPM, PPM.GetLength(0), PPM.GetLength(1)));
            Console.WriteLine("PPM2");
            Console.WriteLine(Q_Math.printArray(PPM2, PPM2.GetLength(0), PPM2.GetLength(1)));
            Console.WriteLine("T_OP-ar");
            Console.WriteLine(Q_Math.printArray(DT_OP3, DT_OP3.GetLength(0), DT_OP3.GetLength(1)));
            Console.WriteLine("Element GPM");
            // Under this heading _Jn is printed, the per-minute feed flow used in the
            // pressure-drop law.
            Console.WriteLine(Q_Math.printArray(_Jn, _Jn.GetLength(0), _Jn.GetLength(1)));
            Console.WriteLine("Pressure Drop");
            Console.WriteLine(Q_Math.printArray(Pressuredrop, Pressuredrop.GetLength(0), Pressuredrop.GetLength(1)));
            Console.WriteLine("NDP");
            Console.WriteLine(Q_Math.printArray(NDP, NDP.GetLength(0), NDP.GetLength(1)));
            Console.WriteLine("FP");
            Console.WriteLine(Q_Math.printArray(FP, FP.GetLength(0), FP.GetLength(1)));
            Console.WriteLine("Jf");
            Console.WriteLine(Q_Math.printArray(Jf, Jf.GetLength(0), Jf.GetLength(1)));
            Console.WriteLine("Per_flow");
            Console.WriteLine(Q_Math.printArray(Per_flow, Per_flow.GetLength(0), Per_flow.GetLength(1)));
            Console.WriteLine("Per_PPM");
            Console.WriteLine(Q_Math.printArray(Per_PPM, Per_PPM.GetLength(0), Per_PPM.GetLength(1)));
            Console.WriteLine("Total_PPM");
            Console.WriteLine(Q_Math.printArray(Total_PPM));
            Console.WriteLine("TotalRec");
            Console.WriteLine(Q_Math.printArray(Total_PPM));
        }
    }
}
