/*
 * Derives membrane model coefficients for one element from a product catalogue and its rated test
 * conditions; both lists are read as JSON from the data folder when the object is built. Element
 * finds the product by number and then its test condition. It picks leaf geometry, pressure-drop
 * factors and temperature coefficients from the product's area, spacer, size, water type and
 * space-separated name tokens. It then runs a concentration-polarization calculation at the rated
 * condition and returns a water coefficient, salt and boric-acid coefficients and fixed constants
 * through ref parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using System.IO;

namespace SoltaVo
{
	public class Q_Element
	{
		/// <summary>
		/// The setters replace these lists wholesale, and Element reads whichever list is current.
		/// </summary>
		private List<products> _productList = new List<products>();
		private List<editCondition> _testConditionList = new List<editCondition>();

		private string _productListBin = _appPath + "product.bin";
		private string _testConditionBin = _appPath + "TestCondition.bin";   // test condition

		private static string _appPath = AppDomain.CurrentDomain.BaseDirectory.Replace("MonoBundle/", "") + "/Resources/data/";

		public Q_Element()
		{
			_productList = loadProductList();
			_testConditionList = loadConditionList();
		}

		/// <summary>
		/// Any read or parse failure, such as a missing file, gives an empty list, so the problem
		/// shows up later when Element finds no product.
		/// </summary>
		private List<products> loadProductList()
		{
			try
			{
				return Newtonsoft.Json.JsonConvert.DeserializeObject<List<products>>(File.ReadAllText(_productListBin));
			}
			catch
			{
				return new List<products> { };
			}
		}
		private List<editCondition> loadConditionList()
		{
			try
			{
				return Newtonsoft.Json.JsonConvert.DeserializeObject<List<editCondition>>(File.ReadAllText(_testConditionBin));
			}
			catch
			{
				return new List<editCondition> { };
			}
		}

		public void setProductList(List<products> value) { _productList = value; }

		public void setTestConditionList(List<editCondition> value) { _testConditionList = value; }

		// temperature correction factor relative to 25 degrees C
		private static double temperatureCorrection(double coefficient, double T)
		{
			// The constant equals 1/(25 + 273.15), so at T = 25 the exponent is zero and the
			// factor is 1. At T = 35 with coefficient 3070 the exponent is about 0.334, which
			// gives a factor of roughly 1.40.
			return Math.Exp(coefficient * (0.0033540164346805303 - 1d / (T + 273.15)));
		}

		public void Element(ref double Area, ref double Spacer, ref double Leaf_Length, ref double No_leaves, ref double hd, ref double A, ref double B, ref double B_boricacid,
		                    ref double Pre_factor_psid, ref double Power_factor_psid, ref double SC,
		                    ref double B_Fe, ref double B_PO4, ref double B_SiO2, ref double ElementNoReturn, double T, double FF, double PF, double ElementNO)
		{
			_Rej rejection = default(_Rej);
			_Perm permeate = default(_Perm);
			_TCF tcf;
			_Con concentrate;

			// Every ref parameter is only an output: its incoming value is overwritten before
			// anything reads it.
			ElementNoReturn = ElementNO;
			// ElementNO must be a whole number: 12 formats as "12" and parses, but 12.5 makes
			// int.Parse throw. First throws when no product or test condition matches.
			products product = _productList.Where(x => x.No == int.Parse(ElementNO.ToString())).First();
			editCondition condition = _testConditionList.Where(x => x.No == int.Parse(product.testCondition)).First();

			double feedTds = condition.TDS;
			double gpd = product.gpd;
			rejection.feed = product.rejection;
			Area = product.ft2;
			double recovery = condition.Recovery;
			Spacer = product.feedSpacer;

			// Geometry is chosen by area band. Area 365 with spacer 34 gives length 31 and 25
			// leaves, area 90 gives 33 and 5 leaves, and an area above 400 gives 31.75 and 27
			// leaves.
			Leaf_Length = 30.0;
			No_leaves = 26.0;
			if (Area > 400.0)
			{
				Leaf_Length = 31.75;
				No_leaves = 27.0;
			}
			if (Area > 100.0 && Area <= 400.0)
			{
				if (Spacer <= 28.0)
				{
					Leaf_Length = 30.0;
					No_leaves = 26.0;
				}
				if (Spacer > 28.0)
				{
					Leaf_Length = 31.0;
					No_leaves = 25.0;
				}
			}
			if (Area <= 100.0 && Area > 80.0)
			{
				Leaf_Length = 33.0;
				No_leaves = 5.0;
			}
			if (Area <= 80.0)
			{
				Leaf_Length = 36.6;
				No_leaves = 4.0;
			}

			rejection.B = product.boronRejection;

			// The pressure-drop factors start out linear in spacer: spacer 28 gives 0.01392 and
			// 1.5619. The name, size and water-type checks below can override them, and the last
			// override that applies wins.
			Pre_factor_psid = -0.0009810654 * Spacer + 0.0413928275;
			Power_factor_psid = 0.0156503 * Spacer + 1.1236761;
			// Name tokens are split on single spaces. Token 3 acts as the series code and token 4
			// as the variant.
			string[] nameParts = product.productsName.Split(' ');
			//if LPRO
			if (nameParts.Length > 4 && nameParts[4] == "L")
			{
				Pre_factor_psid = 0.0077512608;
				Power_factor_psid = 1.49998083;
			}

			// Small elements replace any earlier override with factors chosen by spacer alone.
			if (product.elementSize <= 4f)
			{
				if (product.feedSpacer <= 31f)
				{
					Pre_factor_psid = 0.1741;
					Power_factor_psid = 1.5022;
				}
				else
				{
					Pre_factor_psid = 0.0807;
					Power_factor_psid = 1.711;
				}
			}

			// Every branch below assigns both tcf.A and tcf.B, so both temperature factors are set
			// before use.
			if ((int)product.waterType == 0)
			{
				string[] typeParts = product.productsName.Split(' ');
				if (typeParts.Length <= 4)
				{
					if (typeParts.Length == 4)
					{
						switch (typeParts[3].ToUpper())
						{
							case "ES":
								tcf.A = temperatureCorrection(3343, T);
								tcf.B = temperatureCorrection(6137, T);
								Console.WriteLine("[ES]:" + product.productsName);
								break;
							case "GR":
							case "SR":
								tcf.A = temperatureCorrection(3070, T);
								tcf.B = temperatureCorrection(6200, T);
								break;
							case "R":
								tcf.A = temperatureCorrection(3070, T);
								tcf.B = temperatureCorrection(6800, T);
								break;
							default:
								tcf.A = temperatureCorrection(3070, T);
								tcf.B = temperatureCorrection(5030, T);
								break;
						}
					}
					else
					{
						Console.WriteLine("@@TCF INFO: ELSE(" + product.productsName + ")");
						tcf.A = temperatureCorrection(3070, T);
						tcf.B = temperatureCorrection(5030, T);
					}
				}
				else
				{
					string variant = typeParts[4].ToUpper();
					string series = typeParts[3].ToUpper();
					if (series == "XX")
					{
						// In the XX series the variant token is itself the A coefficient, and a
						// non-numeric token makes double.Parse throw.
						tcf.A = temperatureCorrection(double.Parse(variant), T);
						tcf.B = temperatureCorrection(5030, T);
					}
					else if (series == "ES")
					{
						tcf.A = temperatureCorrection(3343, T);
						tcf.B = temperatureCorrection(6137, T);
						Console.WriteLine("[ES2]:" + product.productsName);
					}
					else if (series == "GR" || series == "SR")
					{
						tcf.A = temperatureCorrection(3070, T);
						tcf.B = temperatureCorrection(6200, T);
						Console.WriteLine("[ES2]:" + product.productsName);
					}
					else if (series == "R")
					{
						tcf.A = temperatureCorrection(3070, T);
						tcf.B = temperatureCorrection(6800, T);
						Console.WriteLine("[ES2]:" + product.productsName);
					}
					else if (variant == "G2")
					{
						tcf.A = temperatureCorrection(3070, T);
						tcf.B = temperatureCorrection(6200, T);
					}
					else
					{
						tcf.A = temperatureCorrection(3070, T);
						tcf.B = temperatureCorrection(5030, T);
					}
				}
			}
			else
			{
				Console.WriteLine("@@TCF INFO: ELSE(" + product.productsName + ")");
				string[] typeParts = product.productsName.Split(' ');
				string series = string.Empty;
				if (typeParts.Length > 3)
				{
					series = typeParts[3].ToUpper();
				}

				if (typeParts.Length <= 4)
				{
					if (series == "UES")
					{
						tcf.A = temperatureCorrection(2636, T);
						tcf.B = temperatureCorrection(4527, T);
					}
					else
					{
						tcf.A = temperatureCorrection(3400, T);
						tcf.B = temperatureCorrection(4300, T);
					}
				}
				else
				{
					string variant = typeParts[4].ToUpper();
					switch (series)
					{
						case "R":
							if (variant == "DURA")
							{
								tcf.A = temperatureCorrection(3400, T);
								tcf.B = temperatureCorrection(3800, T);
								// Only an area of exactly 400 gets the fixed factors here, while
								// the G2 cases accept any area up to 400.
								if (Area == 400)
								{
									Pre_factor_psid = 0.0077512608;
									Power_factor_psid = 1.49998083;
								}
							}
							else if (variant == "G2")
							{
								tcf.A = temperatureCorrection(3400, T);
								tcf.B = temperatureCorrection(3800, T);
								if (Area <= 400)
								{
									Pre_factor_psid = 0.0077512608;
									Power_factor_psid = 1.49998083;
								}
							}
							else
							{
								tcf.A = temperatureCorrection(3400, T);
								tcf.B = temperatureCorrection(4300, T);
							}
							break;
						case "AFR":
							if (variant == "G2")
							{
								tcf.A = temperatureCorrection(3400, T);
								tcf.B = temperatureCorrection(3800, T);
								if (Area <= 400)
								{
									Pre_factor_psid = 0.0077512608;
									Power_factor_psid = 1.49998083;
								}
							}
							else
							{
								tcf.A = temperatureCorrection(3400, T);
								tcf.B = temperatureCorrection(4300, T);
							}
							break;
						default:
							tcf.A = temperatureCorrection(3400, T);
							tcf.B = temperatureCorrection(4300, T);
							break;
					}
				}
			}

			double ph = condition.Ph;
			// Flux is the rated flow per unit area. Velocity takes the average channel flow, which
			// is feed flow (gpd divided by the recovery fraction r) times (1 - r/2), and divides
			// it by a channel section built from spacer, leaf length and leaf count. Recovery must
			// lie strictly between 0 and 100 for these ratios and the logarithm below to be
			// finite.
			double flux = gpd / Area * 3.785 / 1000d * 10.76 / 24d / 60d / 60d;
			double velocity = gpd / (recovery / 100d) / 24d / 60d / 60d * 3.785 / 1000d * (1d - recovery / 100d / 2d) / (Spacer / 1000d * Leaf_Length * No_leaves * 0.0254 * 0.0254);
			double density = 1000d + feedTds / (1d - recovery / 100d / 2d) / 1000d;
			double viscosity = 99.5 / (2.1482 * (condition.Temputure - 8.435 + Q_Math.MathPow(8078.4 + Q_Math.MathPow(condition.Temputure - 8.435, 2d), 0.5)) - 120d) * 0.001005 * (1d + 0.001625 * density * (feedTds / (1d - recovery / 100d / 2d) / 10000d) / 100d);
			// The channel's hydraulic diameter comes from spacer and leaf length. It feeds the
			// Reynolds and Schmidt numbers and the mass-transfer correlation, and the ratio of
			// flux to mass transfer sets the polarization factor.
			hd = 2d * Leaf_Length * Spacer / 1000d / (Spacer / 1000d + Leaf_Length) * 2.54 / 100d;
			double reynolds = velocity * density * hd / viscosity;
			double schmidt = viscosity / density / 1e-09;
			double massTransfer = 0.12 * Q_Math.MathPow(reynolds, 0.875) * Q_Math.MathPow(schmidt, 0.25) * 1e-09 / hd;
			double polarization = Math.Exp(flux / massTransfer);
			// Surface concentration is feed TDS times polarization times the recovery factor
			// -log(1 - r)/r.
			double averageConcentration = feedTds * polarization * -Q_Math.log(1d - recovery / 100d) / (recovery / 100d);
			double pressureDrop = 0.026 * Q_Math.MathPow(gpd / 24d / 60d / (recovery / 100d) * (1d - recovery / 100d / 2d), 1.4);

			permeate.ppm = (1d - rejection.feed / 100d) * feedTds;
			double osmoticPressure = 1.8 * ((averageConcentration - permeate.ppm) / 55850d) * 0.0821 * ((273d + condition.Temputure) * 14.7);
			double netPressure = condition.FeedPressure - osmoticPressure - pressureDrop / 2d;

			// Concentrate boron comes from a mass balance over feed, permeate and recovery. The
			// boron polarization blends the salt polarization with the ratio of permeate boron to
			// average boron.
			permeate.B = condition.Boron * (1d - rejection.B / 100d);
			concentrate.B = (condition.Boron - permeate.B * (recovery / 100d)) / (1d - recovery / 100d);
			double boronPolarization = polarization * (1d - permeate.B / ((condition.Boron + concentrate.B) / 2d)) + permeate.B / ((condition.Boron + concentrate.B) / 2d);
			double boronAtMembrane = (condition.Boron + concentrate.B) / 2d * boronPolarization;
			// The borate share of membrane boron is half at pH 9.055 and 0.1/1.1, about 9 percent,
			// at pH 8.055; the remainder is boric acid.
			double borate = boronAtMembrane * Q_Math.MathPow(10d, ph - 9.055) / (1d + Q_Math.MathPow(10d, ph - 9.055));
			double boricAcid = boronAtMembrane - borate;
			B_boricacid = permeate.B / (boricAcid - permeate.B) * (gpd / Area) * tcf.B * PF;

			// These outputs are fixed values, independent of the product and of the inputs.
			SC = 2d;
			// A is rated flux per unit of net pressure. B is the ratio of permeate to surface
			// concentration times rated flux. Both are then scaled by the temperature factors and
			// by the caller's FF or PF.
			A = gpd / Area / netPressure * tcf.A * FF;
			B = permeate.ppm / averageConcentration * (gpd / Area) * tcf.B * PF;
			B_Fe = 0.014;
			B_PO4 = 0.014;
			B_SiO2 = 0.0145;
		}
	}

}
