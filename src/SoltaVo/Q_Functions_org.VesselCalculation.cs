/*
 * Simulates a chain of No_M elements in series over ten passes, filling per-element flow,
 * pressure, flux, recovery and concentration arrays and per-pass permeate totals. For each
 * element, Q_Element.Element fills coefficient arrays through ref arguments, and each element's
 * outlet values in column i5 + 1 become the next element's inlet. Pass 0 solves flux from a
 * quadratic and also picks product-specific ec and kh values that later passes copy forward. Pass
 * 1 builds on pass 0's flux and permeate concentration, and passes 2 onward average the two
 * previous passes. Boron, Fe, PO4 and SiO2 are carried through each chain, then flow-weighted
 * permeate totals and overall recovery are stored for the pass.
 */
using System;
using System.Json;
using System.Linq;
using AppKit;

namespace SoltaVo
{
	public static partial class Q_Functions_org
	{
		/// <summary>
		/// 元プロジェクトの計算部分
		/// 多次元配列へのアクセスは最左項の配列が[0]からアクセス可能
		/// すなわち、配列名[x次元目地点][x次元目地点]
		/// </summary>
		public static void Calculation20180206(ref double TotalRec,
			ref double[] Total_PPM, ref double[] Total_Fe, ref double[] Total_PO4, ref double[] Total_SiO2, ref double[] Total_Boron3,
			ref double[,] FP,ref double[,] Flux,ref double[,] NDP,ref double[,] Jf,	ref double[,] T_OP3,ref double[,] Pressuredrop, ref double[,] ElementRec, ref double[,] Polar,ref double[,] T_feed, ref double[,] PPM,ref double[,] Per_flow, ref double[,] Per_PPM,		
			double FP0, int No_M, double[] T_feed0, double Flow_F, double T, double FF, double PF, double OS_C, double Visco, double Perm_back_pressure, double Beta, double pH, 
			_Uncharged Uncharged, _Ioncomposition CB2, double[,] elementNumber)
		{
			// Everything printed to the console here is diagnostic only; no result depends on it.
			Console.WriteLine("Calculate================");
			Console.WriteLine(string.Format("FP0:{0}/No_M:{1}/T_feed0[0]:{2}/Flow_F:{3}/T:{4}/FF:{5}/PF:{6}/OS_C:{7}/Visco:{8}/Perm_back_pressure:{9}/Beta:{10}/pH:{11}/element:{12}", FP0.ToString(), No_M.ToString(), T_feed0[0].ToString(), Flow_F.ToString(), T.ToString(), FF.ToString(), PF.ToString(), OS_C.ToString(), Visco.ToString(), Perm_back_pressure.ToString(), Beta.ToString(), pH.ToString(), elementNumber[0, 0].ToString()));
			Console.WriteLine("Uncharged");
			Console.WriteLine(string.Join(Environment.NewLine,Q_Math.PrintProperties(Uncharged)));
			Console.WriteLine("CB2");
			Console.WriteLine(string.Join(Environment.NewLine,Q_Math.PrintProperties(CB2)));

			// T_feed is printed before it is filled, so this shows the caller's array as passed
			// in.
			Console.WriteLine("T_Feed x:{0},y{1}",T_feed.GetLength(0).ToString(),T_feed.GetLength(1).ToString());
			Console.WriteLine("ElementNO:x" + elementNumber.GetLength(0).ToString() + "/y:" + elementNumber.GetLength(1).ToString());
			// ElementNO refers to the same array as elementNumber, not a copy. It is indexed [k1,
			// i5], so it needs at least 10 rows and No_M columns.
			var ElementNO = elementNumber;
			Console.WriteLine("ElementNO:x" + ElementNO.GetLength(0).ToString() + "/y:" + ElementNO.GetLength(1).ToString());
			// FP, Jf, NDP, Per_flow and Per_PPM are replaced with new arrays, so the caller gets
			// these new arrays back through ref. T_feed, Flux, PPM, Polar, ElementRec,
			// Pressuredrop and T_OP3 are written in place, so the caller must size them. Every
			// chain writes column i5 + 1, so each row must have at least No_M + 1 columns.
			FP = Q_Math.newDouble(10, No_M);
			Jf = Q_Math.newDouble(10,No_M);
			double[,] e;
            e = Q_Math.newDouble(10, No_M);
			double[,] f;
            f = Q_Math.newDouble(10, No_M);
			double[,] i2;
            i2 = Q_Math.newDouble(10, No_M);
			double[,] k;
            k = Q_Math.newDouble(10, No_M);
			double[,] n;
            n = Q_Math.newDouble(10, No_M);
			double[,] p;
            p = Q_Math.newDouble(10, No_M);
			double[,] s;
            s = Q_Math.newDouble(10, No_M);
			double[,] t;
            t = Q_Math.newDouble(10, No_M);
			double[,] x;
            x = Q_Math.newDouble(10, No_M);
			double[,] y;
            y = Q_Math.newDouble(10, No_M);
			double[,] z;
            z = Q_Math.newDouble(10, No_M);
			double[,] ar;
            ar = Q_Math.newDouble(10, No_M);
			double[,] as_;
            as_ = Q_Math.newDouble(10, No_M);
			double[,] bm;
            bm = Q_Math.newDouble(10, No_M);
			double[,] By;
            By = Q_Math.newDouble(10, No_M);
			NDP = Q_Math.newDouble(10,No_M);
			double[,] do_;
            do_ = Q_Math.newDouble(10, No_M);
			double[,] ec;
            ec = Q_Math.newDouble(10, No_M);
			double[,] el;
            el = Q_Math.newDouble(10, No_M);
			double[,] fi;
            fi = Q_Math.newDouble(10, No_M);
			double[,] fw;
            fw = Q_Math.newDouble(10, No_M);
			double[,] hd;
            hd = Q_Math.newDouble(10, No_M);

			double[,] if_;
            if_ = Q_Math.newDouble(10, No_M);
			double[,] in_;
            in_ = Q_Math.newDouble(10, No_M);
			double[,] is_;
            is_ = Q_Math.newDouble(10, No_M);

			double[,] kc;
            kc = Q_Math.newDouble(10, No_M);
			double[,] kd;
            kd = Q_Math.newDouble(10, No_M);
			double[,] ke;
            ke = Q_Math.newDouble(10, No_M);
			double[,] kf;
            kf = Q_Math.newDouble(10, No_M);
			double[,] kg;
            kg = Q_Math.newDouble(10, No_M);
			double[,] kh;
            kh = Q_Math.newDouble(10, No_M);
			double[,] ki;
            ki = Q_Math.newDouble(10, No_M);
			double[,] kj;
            kj = Q_Math.newDouble(10, No_M);
			double[,] kk;
            kk = Q_Math.newDouble(10, No_M);
			double[,] kl;
            kl = Q_Math.newDouble(10, No_M);
			double[,] km;
            km = Q_Math.newDouble(10, No_M);
			double[,] kn;
            kn = Q_Math.newDouble(10, No_M);
			double[,] ko;
            ko = Q_Math.newDouble(10, No_M);
			double[,] kp;
            kp = Q_Math.newDouble(10, No_M);
			double[,] kq;
            kq = Q_Math.newDouble(10, No_M);
			double[,] kr;
            kr = Q_Math.newDouble(10, No_M);
			double[,] ks;
            ks = Q_Math.newDouble(10, No_M);
			double[,] kt;
            kt = Q_Math.newDouble(10, No_M);
			double[,] ku;
            ku = Q_Math.newDouble(10, No_M);
			double[,] kv;
            kv = Q_Math.newDouble(10, No_M);
			double[,] kw;
            kw = Q_Math.newDouble(10, No_M);
			double[,] kx;
            kx = Q_Math.newDouble(10, No_M);
			double[,] ky;
            ky = Q_Math.newDouble(10, No_M);
			double[,] kz;
            kz = Q_Math.newDouble(10, No_M);
			double[,] la;
            la = Q_Math.newDouble(10, No_M);
			double[,] lb;
            lb = Q_Math.newDouble(10, No_M);
			double[,] lc;
            lc = Q_Math.newDouble(10, No_M);
			Per_flow = Q_Math.newDouble(10,No_M);
			Per_PPM = Q_Math.newDouble(10, No_M);
			double[,] ld;
            ld = Q_Math.newDouble(10, No_M);
			double[,] le;
            le = Q_Math.newDouble(10, No_M);
			double[,] lf;
            lf = Q_Math.newDouble(10, No_M);
			double[,] lg;
            lg = Q_Math.newDouble(10, No_M);
			double[,] lh;
            lh = Q_Math.newDouble(10, No_M);

			double[,] li;
            li = Q_Math.newDouble(10, No_M);
			double[,] lj;
            lj = Q_Math.newDouble(10, No_M);
			double[,] lk;
            lk = Q_Math.newDouble(10, No_M);
			double[,] ll;
            ll = Q_Math.newDouble(10, No_M);



			// The per-pass totals are reallocated with one slot per pass, matching the ten
			// iterations of the outer loop.
			TotalRec = 0;
			var Total_Boron1 = new double[10];
			var Total_Boron2 = new double[10];
			Total_Boron3 = new double[10];
			Total_Fe = new double[10];
			Total_PO4 = new double[10];
			Total_SiO2 = new double[10];
			Total_PPM = new double[10];
			// A single Q_Element instance serves every element in every pass.
			var e1 = new Q_Element();
			// i1 keeps the last element index after the inner loop so TotalRec can read the
			// chain's final outlet flow.
			int i1 = 0;

			// Each pass recomputes the whole chain. Pass 0 gives the first estimate, pass 1
			// refines it from pass 0, and later passes use the average of the two before.
			for (int k1 = 0; k1 < 10; k1++)
			{
				Console.WriteLine("K loop is:" + k1.ToString());
				// Elements are solved in order because element i5 reads the outlet flow,
				// concentration and pressure that element i5 - 1 wrote into column i5.
				for (int i5 = 0; i5 < No_M; i5++)
				{
					i1 = i5;
					// These fix the chain inlet for row k1. Repeating them on every i5 leaves
					// column 0 unchanged. T_feed0 needs at least ten entries, one per pass.
					FP[k1,0] = FP0;
					T_feed[k1,0] = T_feed0[k1];
					Jf[k1,0] = Flow_F;

					// 要素抵抗の計算
					var E_Resis = 0d;
					// Fills this element's coefficients from T, FF, PF and its element number.
					// Every branch below reads them.
					e1.Element(ref e[k1, i5], ref f[k1, i5], ref i2[k1, i5], ref k[k1, i5], ref n[k1, i5], ref p[k1, i5], ref s[k1, i5], ref t[k1, i5], ref x[k1, i5], ref y[k1, i5], ref z[k1, i5], ref ar[k1, i5], ref as_[k1, i5], ref bm[k1, i5], ref E_Resis, T, FF, PF, ElementNO[k1, i5]);


					// Only pass 0 solves flux as a quadratic and chooses the product-specific ec
					// and kh used by all later passes.
					if (k1 == 0)
					{
						Q_Math.printArray(T_feed, T_feed.GetLength(0), T_feed.GetLength(1));
						
						// Velocity-like term: the daily flow is divided by 24·60·60 to give a
						// per-second rate, then divided by a cross-section built from f, i2 and k.
						// The same expression is reused for the outlet at i5 + 1.
						do_[k1, i5] = ((Jf[k1, i5] / 24.0 / 60.0 / 60.0) * 3.785 / 1000.0) / ((f[k1, i5] / 1000.0 * i2[k1, i5] * k[k1, i5]) * 0.0254 * 0.0254);
						//12,13 高濃度流体で考慮する
						T_OP3[k1, i5] = 1.8 * (T_feed[k1, i5] / 55850) * 0.0821 * ((273.0 + T) * 14.7) * OS_C;
						//14
						ec[k1, i5] = p[k1, i5] * (1.0 - 0.000505 * T_OP3[k1, i5]);
						//15
						el[k1, i5] = 1000 + T_feed[k1, i5] / 1000;
						//16 フラックス0 フィードスペーサーによる粘性係数
						fi[k1, i5] = Visco * (1 + (0.001625 * el[k1, i5] * (T_feed[k1, i5] / 10000) / 100.0));
						//17
						fw[k1, i5] = (do_[k1, i5] * el[k1, i5] * n[k1, i5]) / fi[k1, i5];
						//18
						hd[k1, i5] = fi[k1, i5] / el[k1, i5] / 1e-9;

						// in_ is derived from if_ by dividing by n and, in this pass only, by a
						// fixed constant. Passes 1 and later divide by n alone.
						if_[k1, i5] = 0.12 * Q_Math.MathPow(fw[k1, i5], 0.875) * Q_Math.MathPow(hd[k1, i5], 0.25);
						//20
						in_[k1, i5] = ((if_[k1, i5] * 1e-9) / n[k1, i5]) / 4.713726851851852E-07;
						//21
						is_[k1, i5] = Jf[k1, i5] / 24.0 / 60.0;
						//22
						Pressuredrop[k1, i5] = x[k1, i5] * Q_Math.MathPow(is_[k1, i5], y[k1, i5]);
						//23
						NDP[k1, i5] = FP[k1, i5] - Perm_back_pressure - Pressuredrop[k1, i5] / 2;
						//26 温度補正あり
						kc[k1, i5] = (ec[k1, i5] * T_OP3[k1, i5] * e[k1, i5]) / (2.0 * in_[k1, i5] * Jf[k1, i5]);
						//27
						kd[k1, i5] = 1 + (ec[k1, i5] * T_OP3[k1, i5] * e[k1, i5]) / (2.0 * Jf[k1, i5]) + ec[k1, i5] * T_OP3[k1, i5] / in_[k1, i5];
						//28
						ke[k1, i5] = ec[k1, i5] * T_OP3[k1, i5] - ec[k1, i5] * NDP[k1, i5];
						//29
						Flux[k1, i5] = (-kd[k1, i5] + Q_Math.MathPow(Q_Math.MathPow(kd[k1, i5], 2) - 4 * kc[k1, i5] * ke[k1, i5], 0.5)) / (2 * kc[k1, i5]);
						//30
						ElementRec[k1, i5] = Flux[k1, i5] * e[k1, i5] / Jf[k1, i5] * 100;
						//31
						Polar[k1, i5] = 1 + Flux[k1, i5] / in_[k1, i5];
						//32
						kf[k1, i5] = (-Q_Math.log(1 - ElementRec[k1, i5] / 100) / (ElementRec[k1, i5] / 100) * T_feed[k1, i5] * Polar[k1, i5]);
						// kf is the log-mean concentration factor. For ElementRec 10 percent,
						// -ln(0.9)/0.1 ≈ 1.0536, so T_feed 1000 with Polar 1.1 gives kf ≈ 1159.
						Console.WriteLine("Cm[k,i]:" + kf[k1, i5].ToString());
						//33
						PPM[k1, i5] = s[k1, i5] * Beta / Flux[k1, i5] * kf[k1, i5];

						// Mass balance: permeate Flux·e leaves the feed. For example, Jf 1000 with
						// Flux 10 and e 5 gives 950 for the next element's inlet.
						Jf[k1, i5 + 1] = Jf[k1, i5] - Flux[k1, i5] * e[k1, i5];
						//41
						do_[k1, i5 + 1] = ((Jf[k1, i5 + 1] / 24.0 / 60.0 / 60.0) * 3.785 / 1000.0) / ((f[k1, i5] / 1000.0 * i2[k1, i5] * k[k1, i5]) * 0.0254 * 0.0254);
						// 濃度
						T_feed[k1, i5 + 1] = (T_feed[k1, i5] * Jf[k1, i5] - Flux[k1, i5] * e[k1, i5] * PPM[k1, i5]) / Jf[k1, i5 + 1];
						//43
						kg[k1, i5] = (T_feed[k1, i5] + T_feed[k1, i5 + 1]) / 2;
						//44
						FP[k1, i5 + 1] = FP[k1, i5] - Pressuredrop[k1, i5];
						// The product and condition lists are loaded again for each element of
						// pass 0, and product lookup runs inside the element loop.
						var productName = loadProductList();
						var cc = loadConditionList();
						var product = new products();
						editCondition inputCondition = new editCondition();
						try
						{
							// First() throws when nothing matches. The catch shows the message and
							// leaves product and inputCondition at their freshly constructed
							// defaults.
							product = productName.Where(item => item.ID == Q_Constants.ProductType).First();
							inputCondition = cc.Where(item => item.ProductName == product.productsName).First();
						}
						catch (Exception ex)
						{
							MessageBox.Show(ex.Message);
						}

						// The product name is split on spaces. The fourth token becomes qRO and
						// the fifth, if present, qSuffix; both are upper-cased. For a name with
						// fewer than four tokens, the index throws, the exception is swallowed,
						// and both stay empty.
						var splitedProductsName = product.productsName.Split(' ');
						var qRO = String.Empty;
						var qSuffix = String.Empty;
						try
						{
							if (splitedProductsName.Length > 4)
							{
								qRO = splitedProductsName[3].ToUpper();
								qSuffix = splitedProductsName[4].ToUpper();
							}
							else
							{
								qRO = splitedProductsName[3].ToUpper();
							}
						}
						catch
						{
						}

						if (product.waterType == waterTypeEnumurate.AirCooling)
						{
							ec[k1, i5] = p[k1, i5] * (-1.0 * 0.00101709558 * T_OP3[k1, i5] + 1.377243393645);
						}
						else
						{
							if (splitedProductsName.Length <= 4)
							{
								// For UES, ec stays equal to p below a T_OP3 of 24.4 and falls
								// linearly above it.
								if (qRO == "UES")
								{
									if (T_OP3[k1, i5] < 24.4)
									{
										ec[k1, i5] = p[k1, i5];
									}
									else
									{
										ec[k1, i5] = p[k1, i5] * (-1.0 * 0.002290888 * T_OP3[k1, i5] + 1.0560784767);
									}
								}
								else
								{
									ec[k1, i5] = p[k1, i5] * (-1.0 * 0.001705613 * T_OP3[k1, i5] + 1.03953851);
								}
							}
							else
							{
								// Names with a fifth token are matched on qRO and then qSuffix.
								// Any combination not listed falls back to the same generic linear
								// factor.
								switch (qRO)
								{
									case "R":
										switch (qSuffix)
										{
											case "DURA":
												// DURA and G2 share one curve: a log form up to a
												// T_OP3 of 130 and a linear form above. Math.Log
												// needs a positive T_OP3.
												if (T_OP3[k1, i5] <= 130)
												{
													ec[k1, i5] = p[k1, i5] * (-1.0 * 0.0094505267 * Math.Log(T_OP3[k1, i5]) + 1.03506282);
												}
												else
												{
													ec[k1, i5] = p[k1, i5] * (-1.0 * 0.0015290838 * T_OP3[k1, i5] + 1.1833511053);
												}

												break;
											case "G2":
												if (T_OP3[k1, i5] <= 130)
												{
													ec[k1, i5] = p[k1, i5] * (-1.0 * 0.0094505267 * Math.Log(T_OP3[k1, i5]) + 1.03506282);
												}
												else
												{
													ec[k1, i5] = p[k1, i5] * (-1.0 * 0.0015290838 * T_OP3[k1, i5] + 1.1833511053);
												}

												break;
											default:
												ec[k1, i5] = p[k1, i5] * (-1.0 * 0.001705613 * T_OP3[k1, i5] + 1.03953851);
												break;
										}

										break;
									case "ES":
										if (qSuffix == "L")
										{
										}
										else
										{
											ec[k1, i5] = p[k1, i5] * (-1.0 * 0.001705613 * T_OP3[k1, i5] + 1.03953851);
										}

										break;
									default:
										ec[k1, i5] = p[k1, i5] * (-1.0 * 0.001705613 * T_OP3[k1, i5] + 1.03953851);
										break;
								}
							}
						}

						// kh is not used in pass 0, where PPM is based on s. Later passes copy it
						// from the previous pass as the solute coefficient.
						if (product.waterType == waterTypeEnumurate.AirCooling)
						{
							//49
							kh[k1, i5] = s[k1, i5];
							// Under air cooling, kh is s itself, scaled by a pH quartic only when
							// qRO is ES.
							if (qRO == "ES")
							{
								kh[k1, i5] = kh[k1, i5] * (0.0040328564 * Q_Math.MathPow(pH, 4) - 0.1106368771 * Q_Math.MathPow(pH, 3) + 1.1495919122 * Q_Math.MathPow(pH, 2) - 5.42457803 * pH + 10.9523138341);
							}
						}
						else
						{
							// 式変更箇所
							var pashRateFGWL = false;

							// pashRateFGWL marks the branches that have already applied both a
							// concentration curve and their own pH curve. When it stays false, the
							// generic curves below run instead.
							if (splitedProductsName.Length <= 4)
							{
								if (qRO == "UES")
								{
									// Three kf bands, at 2713 and above, 216 up to 2713, and below
									// 216, each use their own quadratic in kf.
									if (kf[k1, i5] >= 2713)
									{
										kh[k1, i5] = s[k1, i5] * (-0.000000008 * Q_Math.MathPow(kf[k1, i5], 2) + 0.0002439444 * kf[k1, i5] + 0.4161379466);
									}
									else if (kf[k1, i5] >= 216 && kf[k1, i5] < 2713)
									{
										kh[k1, i5] = s[k1, i5] * (0.00000000310419 * Q_Math.MathPow(kf[k1, i5], 2) + 0.000150221267199 * kf[k1, i5] + 0.57062339090987600);
									}
									else
									{
										kh[k1, i5] = s[k1, i5] * (0.0000256666 * Q_Math.MathPow(kf[k1, i5], 2) - 0.0186455098 * kf[k1, i5] + 3.4467058753);
									}

									kh[k1, i5] = kh[k1, i5] * (0.0004371545 * Q_Math.MathPow(pH, 6) -
															   0.0198890083 * Q_Math.MathPow(pH, 5) + 0.3730853095 * Q_Math.MathPow(pH, 4) - 3.6987457614 * Q_Math.MathPow(pH, 3) +
															   20.5353673784 * Q_Math.MathPow(pH, 2) - 61.0822018509 * pH + 78.0880701382);

									pashRateFGWL = true;
								}
							}
							else
							{
								switch (qRO)
								{
									case "R":
										switch (qSuffix)
										{
											case "DURA":
												// The DURA bands are above 8951 (log form), above
												// 948 up to 8951 (quadratic), and 948 or below
												// (quadratic). The pH factor then switches form at
												// pH 4.9.
												if (kf[k1, i5] > 8951)
												{
													kh[k1, i5] = s[k1, i5] * (0.917904022 * Math.Log(kf[k1, i5]) - 6.6080675303);
												}
												else if (kf[k1, i5] <= 8951 && kf[k1, i5] > 948)
												{
													kh[k1, i5] = s[k1, i5] * (-0.000000004967648 * Q_Math.MathPow(kf[k1, i5], 2) +
																			  0.000170795522371 * kf[k1, i5] + 0.592263514394543);
												}
												else
												{
													kh[k1, i5] = s[k1, i5] * (0.00000264040 * Q_Math.MathPow(kf[k1, i5], 2) - 0.009215532 * kf[k1, i5] + 7.0848812776);
												}

												if (pH < 4.9)
												{
													kh[k1, i5] = kh[k1, i5] * (1630.402526089 * Math.Exp(-1.3331336034 * pH));
												}
												else
												{
													kh[k1, i5] = kh[k1, i5] * (-0.0207290203 * Q_Math.MathPow(pH, 3) + 0.5944415525 * Q_Math.MathPow(pH, 2) -
																			   5.410229707 * pH + 16.8656679654);
												}


												pashRateFGWL = true;
												break;
											case "G2":
												// The G2 bands are 1100 or below, above 1100 up to
												// 2600, and above 2600. The pH factor switches to an
												// exponential at pH 5 or below.
												if (kf[k1, i5] <= 1100)
												{
													kh[k1, i5] = s[k1, i5] * (0.0000013735 * Q_Math.MathPow(kf[k1, i5], 2) - 0.005121302 * kf[k1, i5] + 5.004889914);
												}
												else if (kf[k1, i5] > 1100 && kf[k1, i5] <= 2600)
												{
													kh[k1, i5] = s[k1, i5] * (0.0596447246 * Math.Log(kf[k1, i5]) + 0.5334333892);
												}
												else if (kf[k1, i5] > 2600)
												{
													kh[k1, i5] = s[k1, i5] * (0.4917324794 * Math.Log(kf[k1, i5]) - 2.8559857221);
												}

												if (pH <= 5)
												{
													kh[k1, i5] = kh[k1, i5] * (318.1694410601 * Math.Exp(-1.0143536362 * pH));
												}
												else
												{
													kh[k1, i5] = kh[k1, i5] * (0.0040451030 * Q_Math.MathPow(pH, 5) - 0.1606375044 * Q_Math.MathPow(pH, 4) +
																			   2.4928101276 * Q_Math.MathPow(pH, 3) - 18.7661615463 * Q_Math.MathPow(pH, 2) +
																			   67.9970319953 * pH - 92.7538252584);
												}

												pashRateFGWL = true;
												break;
											// Any other R suffix leaves the flag false, so the
											// generic kf and pH curves below apply.
											default:
												pashRateFGWL = false;
												break;
										}

										break;
									// ES applies nothing here, so the flag stays false and the
									// generic curves below set kh.
									case "ES":
										break;
								}
							}

							// nmb is set on every branch that has already applied its own pH
							// polynomial. When it is set, the generic pH factor below is skipped.
							var nmb = pashRateFGWL;
							if (pashRateFGWL == false)
							{
								// The kf test comes before the feed pressure test, so any kf below
								// 762.8 uses this curve at every pressure.
								if (kf[k1, i5] < 762.8)
								{
									kh[k1, i5] = s[k1, i5] * (-1.402313 * Q_Math.log(kf[k1, i5]) + 9.979083);
								}
								else if (inputCondition.FeedPressure == 150)
								{
									kh[k1, i5] = s[k1, i5] * ((0.4699 * Q_Math.log(kf[k1, i5]) - 2.6598));
								}
								else if (inputCondition.FeedPressure <= 125)
								{
									// This branch applies its own pH polynomial, so nmb is raised
									// to skip the generic pH factor.
									nmb = true;
									if (kf[k1, i5] >= 2713)
									{
										kh[k1, i5] = s[k1, i5] * (-0.000000008 * Q_Math.MathPow(kf[k1, i5], 2) + 0.0002439444 * kf[k1, i5] + 0.4161379466);
									}
									else if (kf[k1, i5] >= 216 && kf[k1, i5] < 2713)
									{
										kh[k1, i5] = s[k1, i5] * (0.00000000310419 * Q_Math.MathPow(kf[k1, i5], 2) + 0.000150221267199 * kf[k1, i5] + 0.57062339090987600);
									}
									else
									{
										kh[k1, i5] = s[k1, i5] * (0.0000256666 * Q_Math.MathPow(kf[k1, i5], 2) - 0.0186455098 * kf[k1, i5] + 3.4467058753);
									}

									kh[k1, i5] = kh[k1, i5] * (0.0004371545 * Q_Math.MathPow(pH, 6) -
															   0.0198890083 * Q_Math.MathPow(pH, 5) + 0.3730853095 * Q_Math.MathPow(pH, 4) - 3.6987457614 * Q_Math.MathPow(pH, 3) +
															   20.5353673784 * Q_Math.MathPow(pH, 2) - 61.0822018509 * pH + 78.0880701382);
								}
								else
								{
									kh[k1, i5] = s[k1, i5] * (0.3351056 * Q_Math.log(kf[k1, i5]) - 1.6339109);
								}
							}

							if (nmb == false)
							{
								// The generic pH factor is a power law below pH 5 and a
								// sixth-degree polynomial from pH 5 upward.
								if (pH < 5)
								{
									kh[k1, i5] = kh[k1, i5] * (64772.68619 * Q_Math.MathPow(pH, -6.4745));
								}
								else
								{
									kh[k1, i5] = kh[k1, i5] * (0.0010770089 * Q_Math.MathPow(pH, 6) - 0.0540420426 * Q_Math.MathPow(pH, 5) +
															   1.1163793533 * Q_Math.MathPow(pH, 4) - 12.164415332 * Q_Math.MathPow(pH, 3) + 73.8714481253 * Q_Math.MathPow(pH, 2) - 237.5558941883 * pH +
															   317.7335224109);
								}
							}
						}
					}
					else if (k1 == 1)
					{
						// ec and kh are copied forward from pass 0, so every later pass inherits
						// them through this chain of copies.
						ec[k1, i5] = ec[k1 - 1, i5];
						kh[k1, i5] = kh[k1 - 1, i5];
						// Recovery here comes from pass 0's flux at the element's current inlet
						// flow.
						ElementRec[k1, i5] = Flux[0, i5] * e[k1, i5] / Jf[k1, i5] * 100;
						// The flow is scaled by 1 − R/2 to approximate the element's mean feed
						// flow. At 20 percent recovery the factor is 0.9.
						do_[k1, i5] = (Jf[k1, i5] / 24.0 / 60.0 / 60.0) * 3.785 / 1000.0 * (1.0 - ElementRec[k1, i5] / 100.0 / 2) / ((f[k1, i5] / 1000.0 * i2[k1, i5] * k[k1, i5]) * 0.0254 * 0.0254);
						// ki is the previous pass's flux rescaled by fixed factors for use in the
						// exponential polarization term.
						ki[k1, i5] = Flux[0, i5] * 3.785 / 1000.0 * 10.76 / 24.0 / 60.0 / 60.0;
						// Unlike pass 0, density and viscosity use T_feed divided by 1 − R/2, a
						// concentration raised toward the element's midpoint.
						el[k1, i5] = 1000.0 + T_feed[k1, i5] / (1 - ElementRec[k1, i5] / 100.0 / 2) / 1000.0;
						fi[k1, i5] = Visco * (1 + (0.001625 * el[k1, i5] * (T_feed[k1, i5] / (1 - ElementRec[k1, i5] / 100.0 / 2)) / 10000.0) / 100);
						fw[k1, i5] = (do_[k1, i5] * el[k1, i5] * n[k1, i5]) / fi[k1, i5];
						hd[k1, i5] = fi[k1, i5] / el[k1, i5] / 1e-9;
						if_[k1, i5] = 0.12 * Q_Math.MathPow(fw[k1, i5], 0.875) * Q_Math.MathPow(hd[k1, i5], 0.25);
						in_[k1, i5] = (if_[k1, i5] * 1e-9) / n[k1, i5];
						//Cm
						Polar[k1, i5] = Math.Exp(ki[k1, i5] / in_[k1, i5]) * (1.0 - PPM[k1 - 1, i5] / kg[k1 - 1, i5]) + PPM[k1 - 1, i5] / kg[k1 - 1, i5];

						kf[k1, i5] = (-Q_Math.log(1 - ElementRec[k1, i5] / 100) / (ElementRec[k1, i5] / 100) * T_feed[k1, i5] * Polar[k1, i5]);
						// Permeate concentration from kh: with kh·Beta 0.5 and a previous flux of
						// 10, PPM is 0.5/10.5 of kf, about 47.6 when kf is 1000.
						PPM[k1, i5] = kh[k1, i5] * Beta / (kh[k1, i5] * Beta + Flux[k1 - 1, i5]) * kf[k1, i5];
						// By is built from the difference between kf and PPM, and NDP below
						// subtracts it from the feed pressure.
						By[k1, i5] = 1.8 * ((kf[k1, i5] - PPM[k1, i5]) / 55850) * 0.0821 * ((273.0 + T) * 14.7) * OS_C;
						//Pressure drop
						is_[k1, i5] = Jf[k1, i5] / 24.0 / 60.0;
						Pressuredrop[k1, i5] = x[k1, i5] * Q_Math.MathPow(is_[k1, i5], y[k1, i5]);
						NDP[k1, i5] = FP[k1, i5] - By[k1, i5] - Perm_back_pressure - Pressuredrop[k1, i5] / 2;
						// The flag is read from the first element of pass 0 only, so it applies
						// the By correction to every element and pass alike.
						if (z[0, 0] == 1)
						{
							Flux[k1, i5] = ec[k1, i5] * NDP[k1, i5] * (1 - 0.000505 * By[k1, i5]);
						}
						else
						{
							Flux[k1, i5] = ec[k1, i5] * NDP[k1, i5];
						}
						// The same mass balance as pass 0 carries flow, concentration and pressure
						// into column i5 + 1.
						Jf[k1, i5 + 1] = Jf[k1, i5] - Flux[k1, i5] * e[k1, i5];
						do_[k1, i5 + 1] = ((Jf[k1, i5 + 1] / 24.0 / 60.0 / 60.0) * 3.785 / 1000.0) / ((f[k1, i5] / 1000.0 * i2[k1, i5] * k[k1, i5]) * 0.0254 * 0.0254);
						T_feed[k1, i5 + 1] = (T_feed[k1, i5] * Jf[k1, i5] - Flux[k1, i5] * e[k1, i5] * PPM[k1, i5]) / Jf[k1, i5 + 1];
						kg[k1, i5] = (T_feed[k1, i5] + T_feed[k1, i5 + 1]) / 2;
						FP[k1, i5 + 1] = FP[k1, i5] - Pressuredrop[k1, i5];
					}
					else
					{
						// From pass 2 on, each input is the mean of the two previous passes. For
						// example, fluxes of 10 and 12 give kj 11.
						ec[k1, i5] = ec[k1 - 1, i5];
						kh[k1, i5] = kh[k1 - 1, i5];
						//55
						kj[k1, i5] = (Flux[k1 - 1, i5] + Flux[k1 - 2, i5]) / 2;
						//56
						kk[k1, i5] = (PPM[k1 - 1, i5] + PPM[k1 - 2, i5]) / 2;
						//57
						kl[k1, i5] = (kf[k1 - 1, i5] + kf[k1 - 2, i5]) / 2;
						//58
						ElementRec[k1, i5] = kj[k1, i5] * e[k1, i5] / Jf[k1, i5] * 100;
						//59
						do_[k1, i5] = (Jf[k1, i5] / 24.0 / 60.0 / 60.0) * 3.785 / 1000.0 * (1.0 - ElementRec[k1, i5] / 100.0 / 2) / ((f[k1, i5] / 1000.0 * i2[k1, i5] * k[k1, i5]) * 0.0254 * 0.0254);
						//60
						ki[k1, i5] = kj[k1, i5] * 3.785 / 1000.0 * 10.76 / 24.0 / 60.0 / 60.0;
						//72
						By[k1, i5] = 1.8 * (T_feed[k1, i5] / 55850) * 0.0821 * ((273.0 + T) * 14.7) * OS_C;
						//73 bulk
						el[k1, i5] = 1000.0 + T_feed[k1, i5] / 1000.0;
						//74,75,76
						fi[k1, i5] = Visco * (1 + (0.001625 * el[k1, i5] * (T_feed[k1, i5] / 10000.0) / 100));
						fw[k1, i5] = (do_[k1, i5] * el[k1, i5] * n[k1, i5]) / fi[k1, i5];
						hd[k1, i5] = fi[k1, i5] / el[k1, i5] / 1e-9;

						//77
						if_[k1, i5] = 0.12 * Q_Math.MathPow(fw[k1, i5], 0.875) * Q_Math.MathPow(hd[k1, i5], 0.25);
						in_[k1, i5] = (if_[k1, i5] * 1e-9) / n[k1, i5];
						//79
						Polar[k1, i5] = Math.Exp(ki[k1, i5] / in_[k1, i5]) * (1 - kk[k1, i5] / kl[k1, i5]) + kk[k1, i5] / kl[k1, i5];

						//80
						kf[k1, i5] = (-Q_Math.log(1 - ElementRec[k1, i5] / 100) / (ElementRec[k1, i5] / 100) * T_feed[k1, i5] * Polar[k1, i5]);
						//81
						PPM[k1, i5] = ((kh[k1, i5] * Beta) / (kh[k1, i5] * Beta + kj[k1, i5])) * kl[k1, i5];

						//82
						By[k1, i5] = 1.8 * ((kf[k1, i5] - PPM[k1, i5]) / 55850) * 0.0821 * ((273.0 + T) * 14.7) * OS_C;
						//83
						is_[k1, i5] = Jf[k1, i5] / 24.0 / 60.0;
						//84 Pressure drop
						Pressuredrop[k1, i5] = x[k1, i5] * Q_Math.MathPow(is_[k1, i5], y[k1, i5]);
						//85
						NDP[k1, i5] = FP[k1, i5] - By[k1, i5] - Perm_back_pressure - Pressuredrop[k1, i5] / 2;
						km[k1, i5] = kh[k1, i5] * Beta /
									 (kh[k1, i5] * Beta +
									  kj[k1, i5]) * kl[k1, i5];

						// As in pass 1, z[0, 0] from the first element of pass 0 decides whether
						// the By correction applies.
						if (z[0, 0] == 1)
						{
							Flux[k1, i5] = ec[k1, i5] * NDP[k1, i5] * (1.0 - 0.000505 * By[k1, i5]);
						}
						else
						{
							Flux[k1, i5] = ec[k1, i5] * NDP[k1, i5];
						}

						//90
						Jf[k1, i5 + 1] = Jf[k1, i5] - Flux[k1, i5] * e[k1, i5];
						//96
						do_[k1, i5 + 1] = ((Jf[k1, i5 + 1] / 24.0 / 60.0 / 60.0) * 3.785 / 1000.0) / ((f[k1, i5] / 1000.0 * i2[k1, i5] * k[k1, i5]) * 0.0254 * 0.0254);
						//98
						T_feed[k1, i5 + 1] = (T_feed[k1, i5] * Jf[k1, i5] - Flux[k1, i5] * e[k1, i5] * PPM[k1, i5]) / Jf[k1, i5 + 1];
						//99
						kg[k1, i5] = (T_feed[k1, i5] + T_feed[k1, i5 + 1]) / 2;
						//97
						FP[k1, i5 + 1] = FP[k1, i5] - Pressuredrop[k1, i5];
					}

					// Boron chain: the first element starts from Uncharged.BOH3. ko is the
					// polarized concentration, kp the permeate concentration t/(Flux + t)·ko, and
					// kq the outlet concentration by mass balance.
					if (i5 == 0)
					{
						kn[k1, i5] = Uncharged.BOH3;
						ko[k1, i5] = Polar[k1, i5] * kn[k1, i5];
						kp[k1, i5] = t[k1, i5] / (Flux[k1, i5] + t[k1, i5]) * ko[k1, i5];
						kq[k1, i5] = (kn[k1, i5] * Jf[k1, i5] - Flux[k1, i5] * e[k1, i5] * kp[k1, i5]) / Jf[k1, i5 + 1];
					}
					else
					{
						// Later elements take the previous element's outlet kq as their inlet, so
						// elements must run in order.
						ko[k1, i5] = Polar[k1, i5] * kq[k1, i5 - 1];
						kp[k1, i5] = t[k1, i5] / (Flux[k1, i5] + t[k1, i5]) * ko[k1, i5];
						kq[k1, i5] = (kq[k1, i5 - 1] * Jf[k1, i5] - Flux[k1, i5] * e[k1, i5] * kp[k1, i5]) / Jf[k1, i5 + 1];
					}
					// Per_flow is the element's permeate flow, the drop in Jf across it. Per_PPM
					// weights the permeate concentration by that flow.
					Per_flow[k1, i5] = Jf[k1, i5] - Jf[k1, i5 + 1];
					Per_PPM[k1, i5] = Per_flow[k1, i5] * PPM[k1, i5];

					if (i5 == 0)
					{
						// A second boron estimate. It starts from the inlet BOH3 and carries its
						// outlet ll forward as the next element's inlet. It is averaged with the
						// first estimate at Total_Boron3.
						li[k1, i5] = Polar[k1, i5] * (1 - kp[k1, i5] / ((kq[k1, i5] + Uncharged.BOH3) / 2)) + kp[k1, i5] / ((kq[k1, i5] + Uncharged.BOH3) / 2);
						lj[k1, i5] = (kq[k1, i5] + Uncharged.BOH3) / 2 * li[k1, i5];
						lk[k1, i5] = t[k1, i5] / (Flux[k1, i5] + t[k1, i5]) * lj[k1, i5];
						ll[k1, i5] = (Jf[k1, i5] * Uncharged.BOH3 - Flux[k1, i5] * e[k1, i5] * lk[k1, i5]) / Jf[k1, i5 + 1];
					}
					else
					{
						// The polarization term averages this element's kq with the previous one,
						// while lj pairs kq with the previous element's ll.
						li[k1, i5] = Polar[k1, i5] * (1 - kp[k1, i5] / ((kq[k1, i5] + kq[k1, i5 - 1]) / 2)) + kp[k1, i5] / ((kq[k1, i5] + kq[k1, i5 - 1]) / 2);
						lj[k1, i5] = (kq[k1, i5] + ll[k1, i5 - 1]) / 2 * li[k1, i5];
						lk[k1, i5] = t[k1, i5] / (Flux[k1, i5] + t[k1, i5]) * lj[k1, i5];
						ll[k1, i5] = (Jf[k1, i5] * ll[k1, i5 - 1] - Flux[k1, i5] * e[k1, i5] * lk[k1, i5]) / Jf[k1, i5 + 1];
					}

					if (i5 == 0)
					{
						// Fe, and PO4 and SiO2 below, follow the boron pattern. They use the main
						// solute's enrichment kf/T_feed as polarization and ar, as_ or bm as the
						// passage coefficient.
						kr[k1, i5] = CB2.Fe;
						ks[k1, i5] = kf[k1, i5] / T_feed[k1, i5] * kr[k1, i5];
						kt[k1, i5] = ar[k1, i5] / (Flux[k1, i5] + ar[k1, i5]) * ks[k1, i5];
						ku[k1, i5] = (kr[k1, i5] * Jf[k1, i5] - Flux[k1, i5] * e[k1, i5] * kt[k1, i5]) / Jf[k1, i5 + 1];
					}
					else
					{
						ks[k1, i5] = kf[k1, i5] / T_feed[k1, i5] * ku[k1, i5 - 1];
						kt[k1, i5] = ar[k1, i5] / (Flux[k1, i5] + ar[k1, i5]) * ks[k1, i5];
						ku[k1, i5] = (ku[k1, i5 - 1] * Jf[k1, i5] - Flux[k1, i5] * e[k1, i5] * kt[k1, i5]) / Jf[k1, i5 + 1];
					}

					if (i5 == 0)
					{
						kv[k1, i5] = CB2.PO4;
						kw[k1, i5] = kf[k1, i5] / T_feed[k1, i5] * kv[k1, i5];
						kx[k1, i5] = as_[k1, i5] / (Flux[k1, i5] + as_[k1, i5]) * kw[k1, i5];
						ky[k1, i5] = (kv[k1, i5] * Jf[k1, i5] - Flux[k1, i5] * e[k1, i5] * kx[k1, i5]) / Jf[k1, i5 + 1];
					}
					else
					{
						kw[k1, i5] = kf[k1, i5] / T_feed[k1, i5] * ky[k1, i5 - 1];
						kx[k1, i5] = as_[k1, i5] / (Flux[k1, i5] + as_[k1, i5]) * kw[k1, i5];
						ky[k1, i5] = (ky[k1, i5 - 1] * Jf[k1, i5] - Flux[k1, i5] * e[k1, i5] * kx[k1, i5]) / Jf[k1, i5 + 1];
					}

					if (i5 == 0)
					{
						kz[k1, i5] = CB2.SiO2;
						la[k1, i5] = kf[k1, i5] / T_feed[k1, i5] * kz[k1, i5];
						lb[k1, i5] = bm[k1, i5] / (Flux[k1, i5] + bm[k1, i5]) * la[k1, i5];
						lc[k1, i5] = (kz[k1, i5] * Jf[k1, i5] - Flux[k1, i5] * e[k1, i5] * lb[k1, i5]) / Jf[k1, i5 + 1];
					}
					else
					{
						la[k1, i5] = kf[k1, i5] / T_feed[k1, i5] * lc[k1, i5 - 1];
						lb[k1, i5] = bm[k1, i5] / (Flux[k1, i5] + bm[k1, i5]) * la[k1, i5];
						lc[k1, i5] = (lc[k1, i5 - 1] * Jf[k1, i5] - Flux[k1, i5] * e[k1, i5] * lb[k1, i5]) / Jf[k1, i5 + 1];
					}

					Per_flow[k1, i5] = Jf[k1, i5] - Jf[k1, i5 + 1];
					Per_PPM[k1, i5] = Per_flow[k1, i5] * PPM[k1, i5];
					// Each of ld to lh is the element's permeate concentration times its permeate
					// flow, a mass term summed over the chain below.
					ld[k1, i5] = kp[k1, i5] * Per_flow[k1, i5];
					le[k1, i5] = lk[k1, i5] * Per_flow[k1, i5];
					lf[k1, i5] = kt[k1, i5] * Per_flow[k1, i5];
					lg[k1, i5] = kx[k1, i5] * Per_flow[k1, i5];
					lh[k1, i5] = lb[k1, i5] * Per_flow[k1, i5];
				}

				// Each total divides summed permeate mass by summed permeate flow for pass k1. For
				// flows 50 and 40 at 20 and 30 ppm, this gives 2200/90 ≈ 24.4.
				Total_Boron1[k1] = Q_Math.SumArray(ld, k1) / Q_Math.SumArray(Per_flow, k1);
				Total_Boron2[k1] = Q_Math.SumArray(le, k1) /
								   Q_Math.SumArray(Per_flow, k1);
				// Total_Boron3 is the mean of the two boron estimates.
				Total_Boron3[k1] = (Total_Boron1[k1] + Total_Boron2[k1]) / 2.0;
				Total_Fe[k1] = Q_Math.SumArray(lf, k1) / Q_Math.SumArray(Per_flow, k1);
				Total_PO4[k1] = Q_Math.SumArray(lg, k1) /
								Q_Math.SumArray(Per_flow, k1);
				Total_SiO2[k1] = Q_Math.SumArray(lh, k1) / Q_Math.SumArray(Per_flow, k1);
				Total_PPM[k1] = Q_Math.SumArray(Per_PPM, k1) / Q_Math.SumArray(Per_flow, k1);
				// Overall recovery from the chain's inlet and final outlet flow. For example, 1000
				// in and 850 out gives 15 percent. Each pass overwrites it, so the last pass's
				// value is returned.
				TotalRec = (Jf[k1, 0] - Jf[k1, i1 + 1]) / Jf[k1, 0] * 100.0;
				Console.WriteLine("K " + k1.ToString() + " end");
			}

			// After all passes, the totals and the full per-element tables are printed.
			Console.WriteLine("");
			Console.WriteLine("Total_PPM");
			Console.WriteLine(Q_Math.printArray(Total_PPM));
			Console.WriteLine("");
			Console.WriteLine("Per_PPM");
			Console.WriteLine(Q_Math.printArray(Per_PPM, Per_PPM.GetLength(0), Per_PPM.GetLength(1)));

			Console.WriteLine("Per_flow");
			Console.WriteLine(Q_Math.printArray(Per_flow, Per_flow.GetLength(0), Per_flow.GetLength(1)));

			Console.WriteLine("Jf");
			Console.WriteLine(Q_Math.printArray(Jf, Jf.GetLength(0), Jf.GetLength(1)));

			Console.WriteLine("NDP");
			Console.WriteLine(Q_Math.printArray(NDP, NDP.GetLength(0), NDP.GetLength(1)));
		}

	}
}
