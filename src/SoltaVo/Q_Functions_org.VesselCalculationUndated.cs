/*
 * Simulates the membrane elements of one pressure vessel in series, repeating the whole vessel for
 * 10 passes (k = 0..9) that refine each other. Within a pass, each element i takes feed flow Jf,
 * feed concentration T_feed and feed pressure FP at column i and writes the values for element i +
 * 1. Pass 0 solves a quadratic for flux, pass 1 reuses pass-0 results, and passes 2 and later
 * average the two passes before them. After the salt balance, boron, Fe, PO4 and SiO2 are carried
 * through the same elements, and permeate loads are summed into per-pass flow-weighted totals. The
 * ref arrays are the shared state: some are reallocated here, and T_feed, Flux, T_OP3,
 * Pressuredrop, ElementRec, Polar and PPM are written in place, so the caller's arrays must be
 * large enough.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SoltaVo
{
    public static partial class Q_Functions_org
    {
        /// <summary>
        /// 物理的な計算を行うメソッド
        /// </summary>
        /// <param name="TotalRec">Water Recovery</param>
        /// <param name="Total_PPM">TDS</param>
        /// <param name="Total_Fe">Fe</param>
        /// <param name="Total_PO4">PO4</param>
        /// <param name="Total_SiO2">SiO2</param>
        /// <param name="Total_Boron3">Boron</param>
        /// <param name="FP">Pressurevessel/Elementの積分数</param>
        /// <param name="Flux">Flux(15.0L/h/m^2)/流束</param>
        /// <param name="NDP">Net Driving Pressure</param>
        /// <param name="Jf">Feed Flow</param>
        /// <param name="T_OP3">Total Osmotic Pressure</param>
        /// <param name="Pressuredrop">Pressure Drop</param>
        /// <param name="ElementRec">Element Recovery</param>
        /// <param name="Polar">Concentration Polar</param>
        /// <param name="T_feed">Element Point</param>
        /// <param name="PPM">PPM</param>
        /// <param name="Per_flow">Permeate Flow</param>
        /// <param name="Per_PPM">Permeate PPM</param>
        /// <param name="FP0">Feed Pressure</param>
        /// <param name="No_M">Pressure Vessel</param>
        /// <param name="T_feed0">Feed TDS</param>
        /// <param name="Flow_F">Feed Flow</param>
        /// <param name="T">Feed Temp</param>
        /// <param name="FF">Feed Flux</param>
        /// <param name="PF">Type of Element</param>
        /// <param name="OS_C">Osmotic Pressure Coefficient</param>
        /// <param name="Visco">Viscosity</param>
        /// <param name="Perm_back_pressure">Permeate Back Pressure</param>
        /// <param name="Beta">Concentration Polarization Coefficient</param>
        /// <param name="pH">pH</param>
        public static void Calculation(ref double TotalRec, ref double[] Total_PPM, ref double[] Total_Fe, ref double[] Total_PO4, ref double[] Total_SiO2, ref double[] Total_Boron3, ref double[,] FP, ref double[,] Flux,
            ref double[,] NDP, ref double[,] Jf, ref double[,] T_OP3, ref double[,] Pressuredrop, ref double[,] ElementRec, ref double[,] Polar, ref double[,] T_feed, ref double[,] PPM, ref double[,] Per_flow,
            ref double[,] Per_PPM, double FP0, int No_M, double T_feed0, double Flow_F, double T, double FF, double PF, double OS_C, double Visco, double Perm_back_pressure, double Beta, double pH,
            _Uncharged Uncharged, _Ioncomposition CB2, int[] elementNumber) {
            // Diagnostic console output only; nothing below reads it.
            Console.WriteLine("Calculate================");
            // Reads elementNumber[0], so elementNumber must hold at least one entry before any
            // calculation starts.
            Console.WriteLine($"FP0:{FP0.ToString()}/No_M:{No_M.ToString()}/T_feed0:{T_feed0.ToString()}/Flow_F:{Flow_F.ToString()}/T:{T.ToString()}/FF:{FF.ToString()}/PF:{PF.ToString()}/OS_C:{OS_C.ToString()}/Visco:{Visco.ToString()}" +
                              $"/Perm_back_pressure:{Perm_back_pressure.ToString()}/Beta:{Beta.ToString()}/pH:{pH.ToString()}/element:{elementNumber[0].ToString()}");
            // T_feed is not reallocated below, unlike FP and Jf, so this prints the shape the
            // caller supplied.
            Console.WriteLine("T_Feed x:{0},y{1}", T_feed.GetLength(0).ToString(), T_feed.GetLength(1).ToString());
            // FP and Jf are replaced with new arrays, so whatever the caller passed in is
            // discarded and the caller receives these arrays through ref.
            FP = Q_Math.newDouble(10, No_M);
            Jf = Q_Math.newDouble(10, No_M);
            // Holds the element number for each pass and position; element.Element reads
            // ElementNO0[k, i] to fill that element's coefficients.
            double[,] ElementNO0 = Q_Math.newDouble(10, No_M); 

            // 各配列確保
            double[,] Area = Q_Math.newDouble(10, No_M);
            // The arrays from Area through SiO2_B are filled per element by element.Element; the
            // later arrays hold intermediate values per pass k and element i.
            double[,] S_Area = Q_Math.newDouble(10, No_M);
            double[,] E_A = Q_Math.newDouble(10, No_M);
            double[,] ID = Q_Math.newDouble(10, No_M);
            double[,] C_Factor = Q_Math.newDouble(10, No_M);
            double[,] Qp0 = Q_Math.newDouble(10, No_M);
            double[,] Qs = Q_Math.newDouble(10, No_M);
            double[,] BOH3_B = Q_Math.newDouble(10, No_M);
            double[,] DP_Coef = Q_Math.newDouble(10, No_M);
            double[,] DP_Exp = Q_Math.newDouble(10, No_M);
            double[,] Uncharged_F = Q_Math.newDouble(10, No_M);
            double[,] Fe_B = Q_Math.newDouble(10, No_M);
            double[,] PO4_B = Q_Math.newDouble(10, No_M);
            double[,] SiO2_B = Q_Math.newDouble(10, No_M);
            double[,] For_BOH3 = Q_Math.newDouble(10, No_M);
            // NDP is also reallocated, so the caller's array is replaced rather than filled.
            NDP = Q_Math.newDouble(10, No_M);
            double[,] D_Polar = Q_Math.newDouble(10, No_M);
            double[,] C_D_Polar = Q_Math.newDouble(10, No_M);
            double[,] D_TDS = Q_Math.newDouble(10, No_M);
            double[,] D_Visco = Q_Math.newDouble(10, No_M);
            double[,] D_Velo = Q_Math.newDouble(10, No_M);
            double[,] D_NU = Q_Math.newDouble(10, No_M);
            double[,] R_NO = Q_Math.newDouble(10, No_M);
            double[,] K_Co = Q_Math.newDouble(10, No_M);
            double[,] S_V = Q_Math.newDouble(10, No_M);
            double[,] Diaphram0 = Q_Math.newDouble(10, No_M);
            double[,] Q_2 = Q_Math.newDouble(10, No_M);
            double[,] Q_3 = Q_Math.newDouble(10, No_M);
            double[,] For_POT = Q_Math.newDouble(10, No_M);
            double[,] For_Pressure = Q_Math.newDouble(10, No_M);
            double[,] K_CO = Q_Math.newDouble(10, No_M);
            double[,] Flow_S = Q_Math.newDouble(10, No_M);
            double[,] For_TFE = Q_Math.newDouble(10, No_M);
            double[,] For_T_FE = Q_Math.newDouble(10, No_M);
            double[,] For_HUM = Q_Math.newDouble(10, No_M);
            double[,] For_BOH3_PC = Q_Math.newDouble(10, No_M);
            double[,] For_T_BOH3 = Q_Math.newDouble(10, No_M);
            double[,] For_B_TD = Q_Math.newDouble(10, No_M);
            double[,] T_BOH3 = Q_Math.newDouble(10, No_M);
            double[,] For_FE_PC = Q_Math.newDouble(10, No_M);
            double[,] For_FE = Q_Math.newDouble(10, No_M);
            double[,] For_FE_TD = Q_Math.newDouble(10, No_M);
            double[,] T_FE = Q_Math.newDouble(10, No_M);
            double[,] For_PO4_PC = Q_Math.newDouble(10, No_M);
            double[,] For_PO4 = Q_Math.newDouble(10, No_M);
            double[,] For_PO4_TD = Q_Math.newDouble(10, No_M);
            double[,] T_PO4 = Q_Math.newDouble(10, No_M);
            double[,] For_SiO2_PC = Q_Math.newDouble(10, No_M);
            double[,] For_SiO2 = Q_Math.newDouble(10, No_M);
            double[,] For_SiO2_TD = Q_Math.newDouble(10, No_M);
            double[,] T_SiO2 = Q_Math.newDouble(10, No_M);
            // Per_flow and Per_PPM are reallocated and receive each element's permeate flow and
            // permeate salt load (flow times concentration).
            Per_flow = Q_Math.newDouble(10, No_M);
            Per_PPM = Q_Math.newDouble(10, No_M);
            double[,] Per_A = Q_Math.newDouble(10, No_M);
            double[,] Per_B = Q_Math.newDouble(10, No_M);
            double[,] Per_Fe = Q_Math.newDouble(10, No_M);
            double[,] Per_PO4 = Q_Math.newDouble(10, No_M);
            double[,] Per_SiO2 = Q_Math.newDouble(10, No_M);
            double[,] Polar_BOH3 = Q_Math.newDouble(10, No_M);
            double[,] For_T_BOH3_M = Q_Math.newDouble(10, No_M);
            double[,] For_B_TD_M = Q_Math.newDouble(10, No_M);
            double[,] T_BOH3_M = Q_Math.newDouble(10, No_M);

            // Recovery, TDS, Boronの各要素
            TotalRec = 0;
            // Two boron permeate estimates per pass: one from the element-by-element concentrate
            // chain and one from the averaged-concentration chain. They are averaged into
            // Total_Boron3.
            double[] For_Boron_B = new double[10];
            double[] For_Boron_I = new double[10];

            // ホウ酸、鉄、リン酸、ケイ酸、TDSの初期化
            Total_Boron3 = new double[10];
            Total_Fe = new double[10];
            Total_PO4 = new double[10];
            Total_SiO2 = new double[10];
            Total_PPM = new double[10];

            // A single Q_Element instance serves every element call in every pass.
            var element = new SoltaVo.Q_Element();
            // M keeps the last element index reached. After the inner loop it equals No_M - 1, and
            // the recovery at the end of each pass uses it to read the last concentrate flow Jf[k,
            // M + 1].
            int M = 0;
            // The outer loop runs 10 passes. Passes 1 and later read values from rows k - 1 and k
            // - 2, so the passes must run in this order.
            for (int k = 0; k < 10; k++) {
                for (int i = 0; i < No_M; i++) {
                    M = i;
                    // Column 0 is reset to the inlet feed pressure, concentration and flow on
                    // every i. Only element 0 reads column 0 inside the loop, so every pass starts
                    // from the same feed.
                    FP[k, 0] = FP0;
                    T_feed[k, 0] = T_feed0;
                    Jf[k, 0] = Flow_F;
               
                    // Receives the flux value that element.Element writes through ref.
                    double Flux_0 = 0;
                        // Each branch copies the first No_M entries of elementNumber into row k,
                        // then calls Element for position i. Element is called only when No_M is 1
                        // to 8, and elementNumber needs at least No_M entries.
                        if (No_M == 1) {
                        ElementNO0[k, 0] = elementNumber[0];
                        // Element fills area, spacer and geometry factors, permeability Qp0, salt
                        // coefficient Qs, the boron, Fe, PO4 and SiO2 coefficients, the
                        // pressure-drop coefficient and exponent, and the Uncharged_F flag for
                        // position i from T, FF, PF and the element number.
                        element.Element(ref Area[k, i], ref S_Area[k, i], ref E_A[k, i], ref ID[k, i], ref C_Factor[k, i], ref Qp0[k, i], ref Qs[k, i],
                            ref BOH3_B[k, i], ref DP_Coef[k, i], ref DP_Exp[k, i], ref Uncharged_F[k, i], ref Fe_B[k, i], ref PO4_B[k, i], ref SiO2_B[k, i],
                            ref Flux_0, T, FF, PF, ElementNO0[k, i]);
                    }
                    else if (No_M == 2) {
                        ElementNO0[k, 0] = elementNumber[0];
                        ElementNO0[k, 1] = elementNumber[1];
                        element.Element(ref Area[k, i], ref S_Area[k, i], ref E_A[k, i], ref ID[k, i], ref C_Factor[k, i], ref Qp0[k, i], ref Qs[k, i],
                            ref BOH3_B[k, i], ref DP_Coef[k, i], ref DP_Exp[k, i], ref Uncharged_F[k, i], ref Fe_B[k, i], ref PO4_B[k, i], ref SiO2_B[k, i],
                            ref Flux_0, T, FF, PF, ElementNO0[k, i]);
                    }
                    else if (No_M == 3) {
                        ElementNO0[k, 0] = elementNumber[0];
                        ElementNO0[k, 1] = elementNumber[1];
                        ElementNO0[k, 2] = elementNumber[2];
                        element.Element(ref Area[k, i], ref S_Area[k, i], ref E_A[k, i], ref ID[k, i], ref C_Factor[k, i], ref Qp0[k, i], ref Qs[k, i],
                            ref BOH3_B[k, i], ref DP_Coef[k, i], ref DP_Exp[k, i], ref Uncharged_F[k, i], ref Fe_B[k, i], ref PO4_B[k, i], ref SiO2_B[k, i],
                            ref Flux_0, T, FF, PF, ElementNO0[k, i]);
                    }
                    else if (No_M == 4) {
                        ElementNO0[k, 0] = elementNumber[0];
                        ElementNO0[k, 1] = elementNumber[1];
                        ElementNO0[k, 2] = elementNumber[2];
                        ElementNO0[k, 3] = elementNumber[3];
                        element.Element(ref Area[k, i], ref S_Area[k, i], ref E_A[k, i], ref ID[k, i], ref C_Factor[k, i], ref Qp0[k, i], ref Qs[k, i],
                            ref BOH3_B[k, i], ref DP_Coef[k, i], ref DP_Exp[k, i], ref Uncharged_F[k, i], ref Fe_B[k, i], ref PO4_B[k, i], ref SiO2_B[k, i],
                            ref Flux_0, T, FF, PF, ElementNO0[k, i]);
                    }
                    else if (No_M == 5) {
                        ElementNO0[k, 0] = elementNumber[0];
                        ElementNO0[k, 1] = elementNumber[1];
                        ElementNO0[k, 2] = elementNumber[2];
                        ElementNO0[k, 3] = elementNumber[3];
                        ElementNO0[k, 4] = elementNumber[4];
                        element.Element(ref Area[k, i], ref S_Area[k, i], ref E_A[k, i], ref ID[k, i], ref C_Factor[k, i], ref Qp0[k, i], ref Qs[k, i],
                            ref BOH3_B[k, i], ref DP_Coef[k, i], ref DP_Exp[k, i], ref Uncharged_F[k, i], ref Fe_B[k, i], ref PO4_B[k, i], ref SiO2_B[k, i],
                            ref Flux_0, T, FF, PF, ElementNO0[k, i]);
                    }
                    else if (No_M == 6) {
                        ElementNO0[k, 0] = elementNumber[0];
                        ElementNO0[k, 1] = elementNumber[1];
                        ElementNO0[k, 2] = elementNumber[2];
                        ElementNO0[k, 3] = elementNumber[3];
                        ElementNO0[k, 4] = elementNumber[4];
                        ElementNO0[k, 5] = elementNumber[5];
                        element.Element(ref Area[k, i], ref S_Area[k, i], ref E_A[k, i], ref ID[k, i], ref C_Factor[k, i], ref Qp0[k, i], ref Qs[k, i],
                            ref BOH3_B[k, i], ref DP_Coef[k, i], ref DP_Exp[k, i], ref Uncharged_F[k, i], ref Fe_B[k, i], ref PO4_B[k, i], ref SiO2_B[k, i],
                            ref Flux_0, T, FF, PF, ElementNO0[k, i]);
                    }
                    else if (No_M == 7) {
                        ElementNO0[k, 0] = elementNumber[0];
                        ElementNO0[k, 1] = elementNumber[1];
                        ElementNO0[k, 2] = elementNumber[2];
                        ElementNO0[k, 3] = elementNumber[3];
                        ElementNO0[k, 4] = elementNumber[4];
                        ElementNO0[k, 5] = elementNumber[5];
                        ElementNO0[k, 6] = elementNumber[6];
                        element.Element(ref Area[k, i], ref S_Area[k, i], ref E_A[k, i], ref ID[k, i], ref C_Factor[k, i], ref Qp0[k, i], ref Qs[k, i],
                            ref BOH3_B[k, i], ref DP_Coef[k, i], ref DP_Exp[k, i], ref Uncharged_F[k, i], ref Fe_B[k, i], ref PO4_B[k, i], ref SiO2_B[k, i],
                            ref Flux_0, T, FF, PF, ElementNO0[k, i]);
                    }
                    else if (No_M == 8) {
                        ElementNO0[k, 0] = elementNumber[0];
                        ElementNO0[k, 1] = elementNumber[1];
                        ElementNO0[k, 2] = elementNumber[2];
                        ElementNO0[k, 3] = elementNumber[3];
                        ElementNO0[k, 4] = elementNumber[4];
                        ElementNO0[k, 5] = elementNumber[5];
                        ElementNO0[k, 6] = elementNumber[6];
                        ElementNO0[k, 7] = elementNumber[7];
                        // This is the largest size handled; it copies all eight element numbers
                        // before the call, just as the smaller branches copy theirs.
                        element.Element(ref Area[k, i], ref S_Area[k, i], ref E_A[k, i], ref ID[k, i], ref C_Factor[k, i], ref Qp0[k, i], ref Qs[k, i],
                            ref BOH3_B[k, i], ref DP_Coef[k, i], ref DP_Exp[k, i], ref Uncharged_F[k, i], ref Fe_B[k, i], ref PO4_B[k, i], ref SiO2_B[k, i],
                            ref Flux_0, T, FF, PF, ElementNO0[k, i]);
                    }
                        

                    // Pass 0 has no earlier flux to start from, so it derives flux from a
                    // quadratic built from osmotic pressure, mass transfer and NDP.
                    if (k == 0) {
                        // Prints the whole T_feed array for every element in pass 0, so the
                        // console shows concentrations as they fill in element by element.
                        Q_Math.printArray(T_feed,T_feed.GetLength(0),T_feed.GetLength(1));
                        // 膜供給水側の透過流束の計算(Q2)
                        D_Polar[k, i] = (Jf[k, i] / 24 / 60 / 60) * 3.785 / 1000 / (((S_Area[k, i] / 1000) * E_A[k, i] * ID[k, i]) * 0.0254 * 0.0254);
                        // 膜供給水側の浸透圧の計算(C_OP3)
                        T_OP3[k, i] = 1.8 * (T_feed[k, i] / 55850) * 0.0821 * ((273 + T) * 14.7) * OS_C;
                        // 膜供給水側の透過係数(C_D_Polar)
                        C_D_Polar[k, i] = Qp0[k, i] * (1 - 0.000505 * T_OP3[k, i]);
                        // 膜供給水の密度(D_Density)
                        D_TDS[k, i] = (1000 + (T_feed[k, i] / 1000));
                        // 膜供給水の粘度(D_Visco)
                        D_Visco[k, i] = Visco * (1 + 0.001625 * D_TDS[k, i] * (T_feed[k, i] / 10000) / 100);
                        // 膜面流速(D_Velo)
                        D_Velo[k, i] = D_Polar[k, i] * D_TDS[k, i] * C_Factor[k, i] / D_Visco[k, i];
                        // 膜供給水の動粘度
                        D_NU[k, i] = D_Visco[k, i] / D_TDS[k, i] / 1e-9;
                        // レイノルズ加重(R_NO)
                        R_NO[k, i] = 0.12 * Q_Math.MathPow(D_Velo[k, i], 0.875) * Q_Math.MathPow(D_NU[k, i], 0.25);
                        // 物質移動係数(K_Co)
                        K_Co[k, i] = R_NO[k, i] * 1e-9 / C_Factor[k, i] / 4.713726851851852e-07;
                        // 供給水流量(S_V)
                        S_V[k, i] = (Jf[k, i] / 24 / 60);
                        //圧力損失(Pressuredrop)
                        Pressuredrop[k, i] = DP_Coef[k, i] * Q_Math.MathPow(S_V[k, i], DP_Exp[k, i]);
                        // NDP(ERD)の計算(NDP)
                        NDP[k, i] = FP[k, i] - Perm_back_pressure - (Pressuredrop[k, i] / 2);
                        // Flux(15L/h/m^2)の計算(Flux)
                        // 2乗の演算に必要になってしまう
                        Diaphram0[k, i] = C_D_Polar[k, i] * T_OP3[k, i] * Area[k, i] / (2 * K_Co[k, i] * Jf[k, i]);
                        // Q_2 is the linear coefficient b of the quadratic. Diaphram0 above is the
                        // squared coefficient a, and Q_3 below is the constant c.
                        Q_2[k, i] = 1 + C_D_Polar[k, i] * T_OP3[k, i] * Area[k, i] / (2 * Jf[k, i]) + C_D_Polar[k, i] * T_OP3[k, i] / K_Co[k, i];
                        // c = C_D_Polar * (T_OP3 - NDP). It is negative whenever NDP exceeds the
                        // osmotic term, which makes the square root below larger than Q_2 and the
                        // flux positive.
                        Q_3[k, i] = C_D_Polar[k, i] * T_OP3[k, i] - C_D_Polar[k, i] * NDP[k, i];
                        // Takes the + root (-b + sqrt(b² - 4ac)) / (2a). For example, a = 1, b =
                        // 3, c = -4 gives (-3 + sqrt(9 + 16)) / 2 = (-3 + 5) / 2 = 1. The element
                        // recovery that follows is Flux * Area / Jf * 100, so Flux 2, Area 400 and
                        // Jf 8000 give 10 percent.
                        Flux[k, i] = (-(Q_2[k, i]) + Q_Math.MathPow(Q_Math.MathPow(Q_2[k, i], 2) - 4 * Diaphram0[k, i] * Q_3[k, i], 0.5)) / (2 * Diaphram0[k, i]);
                        // 膜エレメント回収率(ElementRec)
                        ElementRec[k, i] = Flux[k, i] * Area[k, i] / Jf[k, i] * 100;
                        // 濃度分極(Polar)
                        Polar[k, i] = 1 + Flux[k, i] / K_Co[k, i];
                        // 膜濃縮水塩化物物質濃度(PPM)
                        For_POT[k, i] = -(Q_Math.log(1 - ElementRec[k, i] / 100) / (ElementRec[k, i] / 100)) * T_feed[k, i] * Polar[k, i];
                        // Permeate concentration is the salt-to-water passage ratio Qs * Beta /
                        // Flux times the log-mean, polarized concentrate concentration For_POT.
                        // For example, Qs = 0.05, Beta = 1 and Flux = 10 give 0.005 * For_POT. The
                        // concentrate concentration for the next element then follows from the
                        // mass balance (T_feed * Jf - permeate salt) / remaining flow.
                        PPM[k, i] = (Qs[k, i] * Beta / Flux[k, i]) * For_POT[k, i];
                        // 透過流量の計算(Jf)
                        Jf[k, i + 1] = Jf[k, i] - Flux[k, i] * Area[k, i];

                        // パーミエイト側の透過流束計算(Q2)
                        D_Polar[k, i + 1] = Jf[k, i + 1] / 24 / 60 / 60 * 3.785 / 1000 / (((S_Area[k, i] / 1000) * E_A[k, i] * ID[k, i]) * 0.0254 * 0.0254);
                        // 膜濃縮水塩化物物質濃度(C_FP)
                        T_feed[k, i + 1] = ((T_feed[k, i] * Jf[k, i]) - (Flux[k, i] * Area[k, i] * PPM[k, i])) / Jf[k, i + 1];

                        // 平均圧力の計算(For_Pressure)
                        For_Pressure[k, i] = (T_feed[k, i] + T_feed[k, i + 1]) / 2;
                        // With Jf[k, i + 1] and T_feed[k, i + 1] above, this hands element i + 1
                        // its feed pressure: this element's feed pressure less its pressure drop.
                        FP[k, i + 1] = FP[k, i] - Pressuredrop[k, i];

                        // The empty list is replaced at once by the loaded product list. Loading
                        // happens again for every element in pass 0 because it sits inside the
                        // element loop.
                        List<products> pro = new List<products> { }; 
                        pro = loadProductList();
                        // The condition list is loaded the same way; the branches below only read
                        // FeedPressure from it.
                        List<editCondition> condition = new List<editCondition> { };
                        condition = loadConditionList();

                        //　条件を取得して、膜エレメント諸元の計算式を切り分ける
                        var product = new products();
                        // These defaults remain in use if either lookup below throws, so the
                        // branches then read the default waterType and FeedPressure.
                        var conditionMaster = new editCondition();
                        // First() throws InvalidOperationException when nothing matches. The catch
                        // shows the message and lets the calculation continue with whatever
                        // product and conditionMaster hold at that point.
                        try {
                            // Picks the first product whose typeName equals the literal string;
                            // its waterType chooses every coefficient set below.
                            product = pro.Where(x => x.typeName == "EW8040„ER  ").First();
                            // Picks the first edit condition with a non-null waterQuality.
                            conditionMaster = condition.Where(x => x.waterQuality != null).First();
                        }catch (Exception e) {
                            // A failed lookup shows a message box and does not stop the loop, so
                            // the rest of pass 0 runs on default or partially assigned objects.
                            MessageBox.Show(e.Message);
                        }
                        // WaterType:Sea
                        if (product.waterType == WaterType.Sea) {
                            // Flux for pass 0 is already computed, so this recalculated
                            // permeability only takes effect from pass 1, which copies C_D_Polar
                            // from row k - 1. It is linear in the feed-side osmotic pressure
                            // T_OP3.
                            C_D_Polar[k, i] = Qp0[k, i] * ((-0.00101709558) * T_OP3[k, i] + 1.377243393645);
                        }
                        else {
                            // Non-sea water uses its own slope and intercept against T_OP3, also
                            // applied from pass 1 onward.
                            C_D_Polar[k, i] = Qp0[k, i] * ((-0.001705613) * T_OP3[k, i] + 1.03953851);
                        }
                        // 標準的な透過係数(C_B)
                        if (product.waterType == WaterType.Sea) {
                            // For sea water, the salt coefficient passed to later passes is Qs
                            // unchanged.
                            K_CO[k, i] = Qs[k, i];
                        }
                        else {
                            // For non-sea water, the salt coefficient scales Qs by a function of
                            // log(For_POT). For_POT below 762.8 uses a falling curve, and higher
                            // values use a rising one.
                            if (For_POT[k, i] < 762.8) {
                                // Below the 762.8 break, the factor is -1.402313 * log(For_POT) +
                                // 9.979083.
                                K_CO[k, i] = Qs[k, i] * (-1.402313 * Q_Math.log(For_POT[k, i]) + 9.979083);
                            }
                            else {
                                // An exact comparison against 150: only a FeedPressure of exactly
                                // 150 selects this coefficient set.
                                if (conditionMaster.FeedPressure == 150) {
                                    // The coefficient set used when FeedPressure equals exactly
                                    // 150 and For_POT is at or above 762.8.
                                    K_CO[k, i] = Qs[k, i] * (0.4699 * Q_Math.log(For_POT[k, i]) - 2.6598);
                                }
                                else {
                                    // Every other FeedPressure at or above the 762.8 break uses
                                    // this set.
                                    K_CO[k, i] = Qs[k, i] * (0.3351056 * Q_Math.log(For_POT[k, i]) - 1.6339109);
                                }
                            }

                        }

                        // ブラキッシュ処理
                        if (product.waterType == WaterType.BrackishWater) {
                            // Only brackish-water products get a pH correction on top of the
                            // coefficient above. Sea and other types keep it as it is.
                            if (pH < 5) {
                                // Below pH 5 the factor is a power law, 64772.68619 * pH^-6.4745,
                                // which rises steeply as pH falls.
                                K_CO[k, i] = K_CO[k, i] * (64772.68619 * Q_Math.MathPow(pH, -6.4745));
                            }
                            else {
                                // From pH 5 up the factor is a cubic. For example, pH 7 gives
                                // -0.029852*343 + 0.79903*49 - 6.8336*7 + 19.789, about -10.239 +
                                // 39.152 - 47.835 + 19.789 = 0.867.
                                K_CO[k, i] = K_CO[k, i] * (-0.029852 * Q_Math.MathPow(pH, 3) + 0.79903 * Q_Math.MathPow(pH, 2) - 6.8336 * pH + 19.789);
                            }
                        }
                    }
                        else if (k == 1) {

                        // 透過係数(C_D_Polar)
                        C_D_Polar[k, i] = C_D_Polar[k - 1, i];

                        // 標準的な透過係数(C_B)
                        K_CO[k, i] = K_CO[k - 1, i];

                        // 膜エレメント回収率(ElementRec)
                        ElementRec[k, i] = Flux[0, i] * Area[k, i] / Jf[k, i] * 100;

                        // 透過流東の体積流量
                        D_Polar[k, i] = Jf[k, i] / 24 / 60 / 60 * 3.785 / 1000 * (1 - (ElementRec[k, i] / 100 / 2)) / (((S_Area[k, i] / 1000) * E_A[k, i] * ID[k, i]) * 0.0254 * 0.0254);

                        // 透過流東の平均体積流量
                        Flow_S[k, i] = Flux[0, i] * 3.785 / 1000 * 10.76 / 24 / 60 / 60;

                        // 膜供給水の密度(D_Density)
                        D_TDS[k, i] = (1000 + (T_feed[k, i] / ((1 - (ElementRec[k, i] / 100 / 2))) / 1000));

                        // 膜供給水の粘度(D_Visco)
                        D_Visco[k, i] = Visco * (1 + 0.001625 * D_TDS[k, i] * (T_feed[k, i] / ((1 - (ElementRec[k, i] / 100 / 2)))) / 10000 / 100);

                        // 膜面流速(D_Velo)
                        D_Velo[k, i] = D_Polar[k, i] * D_TDS[k, i] * C_Factor[k, i] / D_Visco[k, i];

                        // 膜供給水の動粘度
                        D_NU[k, i] = D_Visco[k, i] / D_TDS[k, i] / 1e-9;

                        // レイノルズ加重(R_NO)
                        R_NO[k, i] = 0.12 * Q_Math.MathPow(D_Velo[k, i], 0.875) * Q_Math.MathPow(D_NU[k, i], 0.25);

                        // 物質移動係数(K_Co)
                        K_Co[k, i] = R_NO[k, i] * 1e-9 / C_Factor[k, i];

                        // 濃度分極(Polar)
                        Polar[k, i] = System.Math.Exp((Flow_S[k, i] / K_Co[k, i])) * (1 - (PPM[k - 1, i] / For_Pressure[k - 1, i])) + (PPM[k - 1, i] / For_Pressure[k - 1, i]);

                        // 膜濃縮水塩化物物質濃度(PPM)
                        For_POT[k, i] = -(Q_Math.log(1 - ElementRec[k, i] / 100) / (ElementRec[k, i] / 100)) * T_feed[k, i] * Polar[k, i];
                        // Pass 1 drives everything from pass 0: recovery from Flux[0, i],
                        // polarization from the pass-0 permeate-to-mean-concentration ratio PPM /
                        // For_Pressure, and passage from K_CO * Beta / (K_CO * Beta + previous
                        // flux). For example, K_CO * Beta = 0.05 with a previous flux of 9.95
                        // gives 0.005 * For_POT.
                        PPM[k, i] = (K_CO[k, i] * Beta / ((K_CO[k, i] * Beta) + Flux[k - 1, i])) * For_POT[k, i];

                        // 平均浸透圧(For_BOH3)
                        For_BOH3[k, i] = 1.8 * ((For_POT[k, i] - PPM[k, i]) / 55850) * 0.0821 * ((273 + T) * 14.7) * OS_C;

                        // 膜供給水の体積流量
                        S_V[k, i] = (Jf[k, i] / 24 / 60);

                        // 圧力損失(Pressuredrop)
                        Pressuredrop[k, i] = DP_Coef[k, i] * Q_Math.MathPow(S_V[k, i], DP_Exp[k, i]);

                        // NDP(ERD)の計算(NDP)
                        NDP[k, i] = FP[k, i] - For_BOH3[k, i] - Perm_back_pressure - (Pressuredrop[k, i] / 2);

                        // Flux(15L/h/m^2)の計算(Flux)
                        if (Uncharged_F[0, 0] == 1) {
                            // Uncharged_F[0, 0] is read from element 0 of pass 0, so that single
                            // value selects the flux formula for every element and pass. A value
                            // of 1 adds the (1 - 0.000505 * osmotic) factor.
                            Flux[k, i] = C_D_Polar[k, i] * NDP[k, i] * (1 - 0.000505 * For_BOH3[k, i]);
                        }
                        else {
                            // Otherwise flux is the permeability times the net driving pressure,
                            // which already subtracts the average osmotic pressure For_BOH3.
                            Flux[k, i] = C_D_Polar[k, i] * NDP[k, i];
                        }

                        // 透過流量の計算(Jf)
                        Jf[k, i + 1] = Jf[k, i] - Flux[k, i] * Area[k, i];

                        // パーミエイト側の透過流束計算(Q2)
                        D_Polar[k, i + 1] = Jf[k, i + 1] / 24 / 60 / 60 * 3.785 / 1000 / (((S_Area[k, i] / 1000) * E_A[k, i] * ID[k, i]) * 0.0254 * 0.0254);

                        // 膜濃縮水塩化物物質濃度(C_FP)
                        T_feed[k, i + 1] = ((T_feed[k, i] * Jf[k, i]) - (Flux[k, i] * Area[k, i] * PPM[k, i])) / Jf[k, i + 1];

                        // 平均圧力の計算(For_Pressure)
                        For_Pressure[k, i] = (T_feed[k, i] + T_feed[k, i + 1]) / 2;
                        // Same hand-off to the next element as in pass 0: remaining flow,
                        // concentrate concentration and reduced feed pressure at column i + 1.
                        FP[k, i + 1] = FP[k, i] - Pressuredrop[k, i];
                    }
                    else {

                        // 透過係数(C_D_Polar)
                        C_D_Polar[k, i] = C_D_Polar[k - 1, i];

                        // 標準的な透過係数(C_B)
                        K_CO[k, i] = K_CO[k - 1, i];

                        // 供給水側流束の平均
                        For_TFE[k, i] = (Flux[k - 1, i] + Flux[k - 2, i]) / 2;

                        // 平均濃度
                        For_T_FE[k, i] = (PPM[k - 1, i] + PPM[k - 2, i]) / 2;

                        // 平均濃縮濃度
                        For_HUM[k, i] = (For_POT[k - 1, i] + For_POT[k - 2, i]) / 2;

                        // 膜エレメント回収率(ElementRec)
                        ElementRec[k, i] = For_TFE[k, i] * Area[k, i] / Jf[k, i] * 100;

                        // 透過流東の体積流量
                        D_Polar[k, i] = Jf[k, i] / 24 / 60 / 60 * 3.785 / 1000 * (1 - (ElementRec[k, i] / 100 / 2)) / (((S_Area[k, i] / 1000) * E_A[k, i] * ID[k, i]) * 0.0254 * 0.0254);

                        // 透過流東の平均体積流量
                        Flow_S[k, i] = For_TFE[k, i] * 3.785 / 1000 * 10.76 / 24 / 60 / 60;

                        // 平均浸透圧
                        For_BOH3[k, i] = 1.8 * ((T_feed[k, i] / 55850)) * 0.0821 * ((273 + T) * 14.7) * OS_C;

                        // 膜供給水の密度(D_Density)
                        D_TDS[k, i] = (1000 + (T_feed[k, i] / 1000));

                        // 膜供給水の粘度(D_Visco)
                        D_Visco[k, i] = Visco * (1 + 0.001625 * D_TDS[k, i] * (T_feed[k, i] / 10000) / 100);

                        // 膜面流速(D_Velo)
                        D_Velo[k, i] = D_Polar[k, i] * D_TDS[k, i] * C_Factor[k, i] / D_Visco[k, i];

                        // 膜供給水の動粘度
                        D_NU[k, i] = D_Visco[k, i] / D_TDS[k, i] / 1e-9;

                        // レイノルズ加重(R_NO)
                        R_NO[k, i] = 0.12 * Q_Math.MathPow(D_Velo[k, i], 0.875) * Q_Math.MathPow(D_NU[k, i], 0.25);

                        // 物質移動係数(K_Co)
                        K_Co[k, i] = R_NO[k, i] * 1e-9 / C_Factor[k, i];

                        // 濃度分極(Polar)
                        Polar[k, i] = System.Math.Exp((Flow_S[k, i] / K_Co[k, i])) * (1 - (For_T_FE[k, i] / For_HUM[k, i])) + (For_T_FE[k, i] / For_HUM[k, i]);

                        // 膜濃縮水塩化物物質濃度(PPM)
                        For_POT[k, i] = -(Q_Math.log(1 - ElementRec[k, i] / 100) / (ElementRec[k, i] / 100)) * T_feed[k, i] * Polar[k, i];
                        // From pass 2 on, flux, permeate concentration and concentrate
                        // concentration are averages of the two previous passes. For example,
                        // fluxes of 10 and 12 give For_TFE = 11. Permeate concentration applies
                        // the passage ratio to the averaged For_HUM, not to this pass's For_POT.
                        PPM[k, i] = K_CO[k, i] * Beta / (K_CO[k, i] * Beta + For_TFE[k, i]) * For_HUM[k, i];

                        // 平均浸透圧(For_BOH3)
                        For_BOH3[k, i] = 1.8 * ((For_POT[k, i] - PPM[k, i]) / 55850) * 0.0821 * ((273 + T) * 14.7) * OS_C;

                        // 膜供給水の体積流量
                        S_V[k, i] = (Jf[k, i] / 24 / 60);

                        // 圧力損失(Pressuredrop)
                        Pressuredrop[k, i] = DP_Coef[k, i] * Q_Math.MathPow(S_V[k, i], DP_Exp[k, i]);

                        // NDP(ERD)の計算(NDP)
                        NDP[k, i] = (FP[k, i] - For_BOH3[k, i]) - Perm_back_pressure - (Pressuredrop[k, i] / 2);

                        // Flux(15L/h/m^2)の計算(Flux)
                        if (Uncharged_F[0, 0] == 1) {
                            // Same flag test on Uncharged_F[0, 0] as in pass 1, now using this
                            // pass's NDP and average osmotic pressure.
                            Flux[k, i] = C_D_Polar[k, i] * NDP[k, i] * (1 - 0.000505 * For_BOH3[k, i]);
                        }
                        else {
                            // Plain permeability times NDP when the flag is not 1.
                            Flux[k, i] = C_D_Polar[k, i] * NDP[k, i];
                        }


                        // 透過流量の計算(Jf)
                        Jf[k, i + 1] = Jf[k, i] - Flux[k, i] * Area[k, i];

                        // パーミエイト側の透過流束計算(Q2)
                        D_Polar[k, i + 1] = Jf[k, i + 1] / 24 / 60 / 60 * 3.785 / 1000 / (((S_Area[k, i] / 1000) * E_A[k, i] * ID[k, i]) * 0.0254 * 0.0254);

                        // 膜濃縮水塩化物物質濃度(C_FP)
                        T_feed[k, i + 1] = ((T_feed[k, i] * Jf[k, i]) - (Flux[k, i] * Area[k, i] * PPM[k, i])) / Jf[k, i + 1];

                        // 平均圧力の計算(For_Pressure)
                        For_Pressure[k, i] = (T_feed[k, i] + T_feed[k, i + 1]) / 2;
                        // The hand-off to element i + 1 is the same in every pass, so the chain of
                        // Jf, T_feed and FP columns stays consistent across passes.
                        FP[k, i + 1] = FP[k, i] - Pressuredrop[k, i];
                    }
                        
                    // ホウ酸の平均水量
                    if (i == 0) {
                        // Element 0 takes the feed boron from Uncharged.BOH3; later elements take
                        // the concentrate boron of the element before.
                        For_BOH3_PC[k, i] = Uncharged.BOH3;
                        // The membrane-surface boron is the polarization factor times the
                        // element's feed boron.
                        For_T_BOH3[k, i] = Polar[k, i] * For_BOH3_PC[k, i];
                        // Boron passage is BOH3_B / (Flux + BOH3_B). For example, BOH3_B = 1 and
                        // Flux = 9 give 0.1, so a surface concentration of 5.5 yields permeate
                        // boron 0.55.
                        For_B_TD[k, i] = BOH3_B[k, i] / (Flux[k, i] + BOH3_B[k, i]) * For_T_BOH3[k, i];
                        // Concentrate boron mass balance. With feed boron 5, Jf 100, permeate
                        // volume 10 at 0.55 and 90 remaining, it gives (500 - 5.5) / 90 ≈ 5.494.
                        T_BOH3[k, i] = (For_BOH3_PC[k, i] * Jf[k, i] - (Flux[k, i] * Area[k, i] * For_B_TD[k, i])) / Jf[k, i + 1];
                    }
                    else {
                        // Downstream elements chain from T_BOH3 of element i - 1, so the elements
                        // must be processed in increasing i.
                        For_T_BOH3[k, i] = Polar[k, i] * T_BOH3[k, i - 1];
                        // Uses the same passage formula as element 0, with this element's BOH3_B
                        // and flux.
                        For_B_TD[k, i] = BOH3_B[k, i] / (Flux[k, i] + BOH3_B[k, i]) * For_T_BOH3[k, i];
                        // Uses the same mass balance as element 0, with the previous concentrate
                        // as feed.
                        T_BOH3[k, i] = (T_BOH3[k, i - 1] * Jf[k, i] - (Flux[k, i] * Area[k, i] * For_B_TD[k, i])) / Jf[k, i + 1];
                    }

                    // ホウ酸の平均濃度による計算
                    if (i == 0) {
                        // Second boron estimate: polarization is rescaled by the ratio of permeate
                        // boron to the mean of inlet and outlet boron, in the same form as the
                        // salt polarization in later passes.
                        Polar_BOH3[k, i] = Polar[k, i] * (1 - For_B_TD[k, i] / ((T_BOH3[k, i] + Uncharged.BOH3) / 2)) + For_B_TD[k, i] / ((T_BOH3[k, i] + Uncharged.BOH3) / 2);
                        // The surface concentration here uses the inlet/outlet mean rather than
                        // the inlet alone.
                        For_T_BOH3_M[k, i] = (T_BOH3[k, i] + Uncharged.BOH3) / 2 * Polar_BOH3[k, i];
                        // Same passage ratio BOH3_B / (Flux + BOH3_B), applied to the mean-based
                        // surface concentration.
                        For_B_TD_M[k, i] = BOH3_B[k, i] / (Flux[k, i] + BOH3_B[k, i]) * For_T_BOH3_M[k, i];
                        // The mean-based concentrate boron for element 0 starts from the feed
                        // boron Uncharged.BOH3.
                        T_BOH3_M[k, i] = (Jf[k, i] * Uncharged.BOH3 - Flux[k, i] * Area[k, i] * For_B_TD_M[k, i]) / Jf[k, i + 1];
                    }
                    else {
                        // Downstream, the mean takes the previous element's T_BOH3 as the inlet
                        // side.
                        Polar_BOH3[k, i] = Polar[k, i] * (1 - For_B_TD[k, i] / ((T_BOH3[k, i] + T_BOH3[k, i - 1]) / 2)) + For_B_TD[k, i] / ((T_BOH3[k, i] + T_BOH3[k, i - 1]) / 2);
                        // This chain continues from T_BOH3_M of the previous element rather than
                        // from T_BOH3.
                        For_T_BOH3_M[k, i] = (T_BOH3[k, i] + T_BOH3_M[k, i - 1]) / 2 * Polar_BOH3[k, i];
                        // The passage ratio matches the first estimate; only the surface
                        // concentration differs.
                        For_B_TD_M[k, i] = BOH3_B[k, i] / (Flux[k, i] + BOH3_B[k, i]) * For_T_BOH3_M[k, i];
                        // The mean-based concentrate carries forward in its own chain, T_BOH3_M.
                        T_BOH3_M[k, i] = (Jf[k, i] * T_BOH3_M[k, i - 1] - Flux[k, i] * Area[k, i] * For_B_TD_M[k, i]) / Jf[k, i + 1];
                    }

                    // 鉄の計算

                    if (i == 0) {
                        // Element 0 starts iron from the feed ion composition CB2.Fe.
                        For_FE_PC[k, i] = CB2.Fe;
                        // Surface iron scales the feed iron by For_POT / T_feed, the factor by
                        // which salt is concentrated at the membrane. For example, 1100 / 1000
                        // gives 1.1 times.
                        For_FE[k, i] = For_POT[k, i] / T_feed[k, i] * For_FE_PC[k, i];
                        // Iron passage follows the same coefficient / (Flux + coefficient) form as
                        // boron, with Fe_B.
                        For_FE_TD[k, i] = Fe_B[k, i] / (Flux[k, i] + Fe_B[k, i]) * For_FE[k, i];
                        // Concentrate iron mass balance, read by element i + 1.
                        T_FE[k, i] = (For_FE_PC[k, i] * Jf[k, i] - (Flux[k, i] * Area[k, i] * For_FE_TD[k, i])) / Jf[k, i + 1];
                    }
                    else {
                        // Downstream elements scale the previous element's concentrate iron by
                        // this element's concentration factor.
                        For_FE[k, i] = For_POT[k, i] / T_feed[k, i] * T_FE[k, i - 1];
                        // Iron passage for downstream elements.
                        For_FE_TD[k, i] = Fe_B[k, i] / (Flux[k, i] + Fe_B[k, i]) * For_FE[k, i];
                        // Chains the concentrate iron forward, so the elements must be processed
                        // in increasing i.
                        T_FE[k, i] = (T_FE[k, i - 1] * Jf[k, i] - (Flux[k, i] * Area[k, i] * For_FE_TD[k, i])) / Jf[k, i + 1];
                    }

                    // リン酸の計算
                    if (i == 0) {
                        // Phosphate uses the same scheme as iron, starting from CB2.PO4.
                        For_PO4_PC[k, i] = CB2.PO4;
                        // Surface phosphate uses the salt concentration factor For_POT / T_feed.
                        For_PO4[k, i] = For_POT[k, i] / T_feed[k, i] * For_PO4_PC[k, i];
                        // Phosphate passage with PO4_B.
                        For_PO4_TD[k, i] = PO4_B[k, i] / (Flux[k, i] + PO4_B[k, i]) * For_PO4[k, i];
                        // Concentrate phosphate passed to element i + 1.
                        T_PO4[k, i] = (For_PO4_PC[k, i] * Jf[k, i] - (Flux[k, i] * Area[k, i] * For_PO4_TD[k, i])) / Jf[k, i + 1];
                    }
                    else {
                        // Downstream phosphate starts from the previous concentrate.
                        For_PO4[k, i] = For_POT[k, i] / T_feed[k, i] * T_PO4[k, i - 1];
                        // Phosphate passage downstream.
                        For_PO4_TD[k, i] = PO4_B[k, i] / (Flux[k, i] + PO4_B[k, i]) * For_PO4[k, i];
                        // Concentrate phosphate chain for the following element.
                        T_PO4[k, i] = (T_PO4[k, i - 1] * Jf[k, i] - (Flux[k, i] * Area[k, i] * For_PO4_TD[k, i])) / Jf[k, i + 1];
                    }

                    // ケイ酸の計算
                    if (i == 0) {
                        // Silica uses the same scheme, starting from CB2.SiO2.
                        For_SiO2_PC[k, i] = CB2.SiO2;
                        // Surface silica uses the salt concentration factor.
                        For_SiO2[k, i] = For_POT[k, i] / T_feed[k, i] * For_SiO2_PC[k, i];
                        // Silica passage with SiO2_B.
                        For_SiO2_TD[k, i] = SiO2_B[k, i] / (Flux[k, i] + SiO2_B[k, i]) * For_SiO2[k, i];
                        // Concentrate silica passed to element i + 1.
                        T_SiO2[k, i] = (For_SiO2_PC[k, i] * Jf[k, i] - (Flux[k, i] * Area[k, i] * For_SiO2_TD[k, i])) / Jf[k, i + 1];
                    }
                    else {
                        // Downstream silica starts from the previous concentrate.
                        For_SiO2[k, i] = For_POT[k, i] / T_feed[k, i] * T_SiO2[k, i - 1];
                        // Silica passage downstream.
                        For_SiO2_TD[k, i] = SiO2_B[k, i] / (Flux[k, i] + SiO2_B[k, i]) * For_SiO2[k, i];
                        // Concentrate silica chain. Below, each element's permeate flow Jf[i] -
                        // Jf[i + 1] multiplies every permeate concentration to give the loads
                        // summed at the end of the pass.
                        T_SiO2[k, i] = (T_SiO2[k, i - 1] * Jf[k, i] - (Flux[k, i] * Area[k, i] * For_SiO2_TD[k, i])) / Jf[k, i + 1];
                    }
                    

                    // 透過流量の計算
                    // パーミエイト総供給量
                    Per_flow[k, i] = Jf[k, i] - Jf[k, i + 1];

                    // パーミエイト総濃度
                    Per_PPM[k, i] = Per_flow[k, i] * PPM[k, i];

                    // パーミエイト総ホウ酸
                    Per_A[k, i] = For_B_TD[k, i] * Per_flow[k, i];

                    // パーミエイト総ホウ酸(平均濃度)
                    Per_B[k, i] = For_B_TD_M[k, i] * Per_flow[k, i];

                    // パーミエイト総鉄
                    Per_Fe[k, i] = For_FE_TD[k, i] * Per_flow[k, i];

                    // パーミエイト総リン酸
                    Per_PO4[k, i] = For_PO4_TD[k, i] * Per_flow[k, i];

                    // パーミエイト総ケイ酸
                    Per_SiO2[k, i] = For_SiO2_TD[k, i] * Per_flow[k, i];

                }

                // 透過流量の計算後、累積データを取得
                For_Boron_B[k] = Q_Math.SumArray(Per_A, k) / Q_Math.SumArray(Per_flow, k);
                // Both boron estimates divide summed permeate boron load by summed permeate flow
                // for pass k, using Q_Math.SumArray.
                For_Boron_I[k] = Q_Math.SumArray(Per_B, k) / Q_Math.SumArray(Per_flow, k);
                // The reported boron is the mean of the two estimates. For example, 0.4 and 0.6
                // give 0.5.
                Total_Boron3[k] = (For_Boron_B[k] + For_Boron_I[k]) / 2;
                    // A NaN, such as 0 / 0 when summed permeate flow is zero, is reported as 0.
                    // Only boron is checked this way.
                    if (double.IsNaN(Total_Boron3[k])) {
                        // Replaces the NaN boron with 0.
                        Total_Boron3[k] = 0;
                    }
                    // Flow-weighted permeate iron for pass k.
                    Total_Fe[k] = Q_Math.SumArray(Per_Fe, k) / Q_Math.SumArray(Per_flow, k);
                    // Flow-weighted permeate phosphate for pass k.
                    Total_PO4[k] = Q_Math.SumArray(Per_PO4, k) / Q_Math.SumArray(Per_flow, k);
                    // Flow-weighted permeate silica for pass k.
                    Total_SiO2[k] = Q_Math.SumArray(Per_SiO2, k) / Q_Math.SumArray(Per_flow, k);
                    // Flow-weighted permeate TDS. For example, elements with permeate flows 10 and
                    // 5 at 100 and 200 give (1000 + 1000) / 15 ≈ 133.3.
                    Total_PPM[k] = Q_Math.SumArray(Per_PPM, k)  / Q_Math.SumArray(Per_flow, k);
                

                    // Recovery from the vessel inlet flow to the last element's concentrate flow.
                    // For example, 100 in and 55 out give 45 percent. It is overwritten each pass,
                    // so the caller receives the value from pass 9.
                    TotalRec = ((Jf[k, 0] - Jf[k, M + 1]) / Jf[k, 0]) * 100;

            }
        }

    }
}
