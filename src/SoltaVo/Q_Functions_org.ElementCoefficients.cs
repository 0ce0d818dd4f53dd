/*
 * Derives per-element membrane coefficients from a built-in table of test-condition constants
 * chosen by `ElementNO`. It rebuilds the test point from those constants: flux, channel velocity,
 * feed density and viscosity, the Reynolds and Schmidt numbers, and a mass-transfer coefficient
 * that gives concentration polarisation. From these it gets the surface concentration, the osmotic
 * pressure and the net driving pressure. The water (`A`), salt (`B`) and boron (`B_boricacid`)
 * coefficients are then scaled by temperature factors and the caller's `FF` and `PF` multipliers.
 * All results go back through `ref` parameters, so the caller's earlier values are overwritten.
 */
using System;


namespace SoltaVo
{
	public static partial class Q_Functions_org
	{

		public static void Element(ref double Area, ref double Spacer, ref double Leaf_Length, ref double No_leaves, ref double hd, ref double A, ref double B, ref double B_boricacid, ref double Pre_factor_psid, ref double Power_factor_psid, ref double SC, ref double B_Fe, ref double B_PO4, ref double B_SiO2, ref double ElementNoReturn, double T, double FF, double PF, double ElementNO)
		{
			// The selector comes back unchanged, so callers receive it alongside the coefficients.
			ElementNoReturn = ElementNO;

			double Actual_Flow;
			double Rejection_feed;
			double Area_Value;
			double TCF_A_Energy;
			double TCF_B_Energy;
			double Recovery;
			double Spacer_Value;
			double Leaf_Length_Value;
			double No_leaves_Value;
			double Rej_B;
			double Feed_TDS;
			double Test_pressure;

			// Exact equality on a double picks the row; any value outside 1 to 13 (0, negatives,
			// 14, fractions) falls into the final branch. Rows 9 and 10 are identical, and so are
			// rows 12 and 13, so those pairs give the same outputs.
			if (ElementNO == 1)
			{
				Actual_Flow = 13700;
				Rejection_feed = 99.8;
				Area_Value = 400;
				TCF_A_Energy = 3070;
				TCF_B_Energy = 5030;
				Recovery = 8;
				Spacer_Value = 28;
				Leaf_Length_Value = 30;
				No_leaves_Value = 26;
				Rej_B = 89;
				Feed_TDS = 32000;
				Test_pressure = 800;
			}
			else if (ElementNO == 2)
			{
				Actual_Flow = 9000;
				Rejection_feed = 99.85;
				Area_Value = 400;
				TCF_A_Energy = 3070;
				TCF_B_Energy = 5030;
				Recovery = 8;
				Spacer_Value = 28;
				Leaf_Length_Value = 30;
				No_leaves_Value = 26;
				Rej_B = 93;
				Feed_TDS = 32000;
				Test_pressure = 800;
			}
			else if (ElementNO == 3)
			{
				Actual_Flow = 6000;
				Rejection_feed = 99.85;
				Area_Value = 400;
				TCF_A_Energy = 3070;
				TCF_B_Energy = 5030;
				Recovery = 8;
				Spacer_Value = 28;
				Leaf_Length_Value = 30;
				No_leaves_Value = 26;
				Rej_B = 93;
				Feed_TDS = 32000;
				Test_pressure = 800;
			}
			else if (ElementNO == 4)
			{
				Actual_Flow = 7500;
				Rejection_feed = 99.85;
				Area_Value = 400;
				TCF_A_Energy = 3070;
				TCF_B_Energy = 5030;
				Recovery = 8;
				Spacer_Value = 28;
				Leaf_Length_Value = 30;
				No_leaves_Value = 26;
				Rej_B = 93;
				Feed_TDS = 32000;
				Test_pressure = 800;
			}
			else if (ElementNO == 5)
			{
				Actual_Flow = 15070;
				Rejection_feed = 99.8;
				Area_Value = 440;
				TCF_A_Energy = 3070;
				TCF_B_Energy = 5030;
				Recovery = 8;
				Spacer_Value = 28;
				Leaf_Length_Value = 31.75;
				No_leaves_Value = 27;
				Rej_B = 89;
				Feed_TDS = 32000;
				Test_pressure = 800;
			}
			else if (ElementNO == 6)
			{
				Actual_Flow = 9900;
				Rejection_feed = 99.85;
				Area_Value = 440;
				TCF_A_Energy = 3070;
				TCF_B_Energy = 5030;
				Recovery = 8;
				Spacer_Value = 28;
				Leaf_Length_Value = 31.75;
				No_leaves_Value = 27;
				Rej_B = 93;
				Feed_TDS = 32000;
				Test_pressure = 800;
			}
			else if (ElementNO == 7)
			{
				Actual_Flow = 6600;
				Rejection_feed = 99.85;
				Area_Value = 440;
				TCF_A_Energy = 3070;
				TCF_B_Energy = 5030;
				Recovery = 8;
				Spacer_Value = 28;
				Leaf_Length_Value = 31.75;
				No_leaves_Value = 27;
				Rej_B = 93;
				Feed_TDS = 32000;
				Test_pressure = 800;
			}
			else if (ElementNO == 8)
			{
				Actual_Flow = 8250;
				Rejection_feed = 99.85;
				Area_Value = 440;
				TCF_A_Energy = 3070;
				TCF_B_Energy = 5030;
				Recovery = 8;
				Spacer_Value = 28;
				Leaf_Length_Value = 31.75;
				No_leaves_Value = 27;
				Rej_B = 93;
				Feed_TDS = 32000;
				Test_pressure = 800;
			}
			else if (ElementNO == 9)
			{
				Actual_Flow = 10500;
				Rejection_feed = 99.6;
				Area_Value = 400;
				TCF_A_Energy = 3400;
				TCF_B_Energy = 5500;
				Recovery = 15;
				Spacer_Value = 34;
				Leaf_Length_Value = 31;
				No_leaves_Value = 25;
				Rej_B = 75;
				Feed_TDS = 2000;
				Test_pressure = 225;
			}
			else if (ElementNO == 10)
			{
				Actual_Flow = 10500;
				Rejection_feed = 99.6;
				Area_Value = 400;
				TCF_A_Energy = 3400;
				TCF_B_Energy = 5500;
				Recovery = 15;
				Spacer_Value = 34;
				Leaf_Length_Value = 31;
				No_leaves_Value = 25;
				Rej_B = 75;
				Feed_TDS = 2000;
				Test_pressure = 225;
			}
			else if (ElementNO == 11)
			{
				Actual_Flow = 10500;
				Rejection_feed = 99.6;
				Area_Value = 400;
				TCF_A_Energy = 3400;
				TCF_B_Energy = 5500;
				Recovery = 15;
				Spacer_Value = 34;
				Leaf_Length_Value = 31;
				No_leaves_Value = 25;
				Rej_B = 75;
				Feed_TDS = 2000;
				Test_pressure = 150;
			}
			else if (ElementNO == 12)
			{
				Actual_Flow = 11550;
				Rejection_feed = 99.6;
				Area_Value = 440;
				TCF_A_Energy = 3400;
				TCF_B_Energy = 5500;
				Recovery = 15;
				Spacer_Value = 28;
				Leaf_Length_Value = 31.75;
				No_leaves_Value = 27;
				Rej_B = 75;
				Feed_TDS = 2000;
				Test_pressure = 225;
			}
			else if (ElementNO == 13)
			{
				Actual_Flow = 11550;
				Rejection_feed = 99.6;
				Area_Value = 440;
				TCF_A_Energy = 3400;
				TCF_B_Energy = 5500;
				Recovery = 15;
				Spacer_Value = 28;
				Leaf_Length_Value = 31.75;
				No_leaves_Value = 27;
				Rej_B = 75;
				Feed_TDS = 2000;
				Test_pressure = 225;
			}
			else
			{
				Actual_Flow = 11550;
				Rejection_feed = 99.6;
				Area_Value = 440;
				TCF_A_Energy = 3400;
				TCF_B_Energy = 5500;
				Recovery = 15;
				Spacer_Value = 28;
				Leaf_Length_Value = 31.75;
				No_leaves_Value = 27;
				Rej_B = 75;
				Feed_TDS = 2000;
				Test_pressure = 150;
			}

			// Area, Spacer, Leaf_Length and No_leaves are written back before the geometry
			// formulas below read Spacer, Leaf_Length and No_leaves.
			Area = Area_Value;
			// Each factor is exponential in 1/(T+273.15) with its own energy constant, so it rises
			// with T and equals 1 when 1/(T+273.15) equals the fixed constant.
			double TCF_A = Math.Exp(TCF_A_Energy * (0.0033540164346805303 - 1 / (T + 273.15)));
			double TCF_B = Math.Exp(TCF_B_Energy * (0.0033540164346805303 - 1 / (T + 273.15)));
			Spacer = Spacer_Value;
			Leaf_Length = Leaf_Length_Value;
			No_leaves = No_leaves_Value;
			// Both factors are linear in spacer; for Spacer 28 they give about 0.0200 and 1.460,
			// and for Spacer 34 about 0.0090 and 1.560.
			Pre_factor_psid = -0.0018333 * Spacer + 0.071333;
			Power_factor_psid = 0.0166667 * Spacer + 0.993333;
			double pH = 8;

			double Flux = Actual_Flow / Area * 3.785 / 1000 * 10.76 / 24 / 60 / 60;
			// Feed flow is permeate flow divided by recovery, reduced by half the recovery to give
			// a mid-element flow, and divided by the channel cross-section (spacer × leaf length ×
			// leaves).
			double Velocity = Actual_Flow / (Recovery / 100) / 24 / 60 / 60 * 3.785 / 1000 * (1 - Recovery / 100 / 2) / (Spacer / 1000 * Leaf_Length * No_leaves * 0.0254 * 0.0254);
			// For Feed_TDS 32000 and Recovery 8: 1000 + 32000/0.96/1000 ≈ 1033.3.
			double Density = 1000 + Feed_TDS / (1 - Recovery / 100 / 2) / 1000;
			double Viscosity = 99.5 / (2.1482 * (16.564999999999998 + Q_Math.MathPow(8078.4 + Q_Math.MathPow(16.564999999999998, 2d), 0.5)) - 120) * 0.001005 * (1 + 0.001625 * Density * (Feed_TDS / (1 - Recovery / 100 / 2) / 10000) / 100);
			// For leaf length 30 and spacer 28: 2·30·0.028/30.028·0.0254 ≈ 0.00142.
			hd = 2 * Leaf_Length * Spacer / 1000 / (Spacer / 1000 + Leaf_Length) * 2.54 / 100;
			double Reynolds = Velocity * Density * hd / Viscosity;
			double Schmidt = Viscosity / Density / 1e-09;
			double Mass_transfer = 0.12 * Q_Math.MathPow(Reynolds, 0.875) * Q_Math.MathPow(Schmidt, 0.25) * 1e-09 / hd;
			// Polarisation grows exponentially with the ratio of flux to mass transfer, so lower
			// velocity (smaller Reynolds) raises CP.
			double CP = Math.Exp(Flux / Mass_transfer);
			double Surface_TDS = Feed_TDS * CP * -Q_Math.log(1 - Recovery / 100) / (Recovery / 100);
			double Pressure_drop = 0.026 * Q_Math.MathPow(Actual_Flow / 24 / 60 / (Recovery / 100) * (1 - Recovery / 100 / 2), 1.4);
			// Permeate TDS comes from nominal rejection, for example (1−0.998)·32000 = 64 for
			// element 1.
			double Perm_TDS = (1 - Rejection_feed / 100) * Feed_TDS;
			double Osmotic_pressure = 1.8 * ((Surface_TDS - Perm_TDS) / 55850) * 0.0821 * 4380.599999999999;
			// Only half the pressure drop is subtracted, which takes the mid-element pressure.
			double Net_pressure_driving = Test_pressure - Osmotic_pressure - Pressure_drop / 2;

			// Boron uses a fixed feed value of 5; with Rej_B 89 and Recovery 8, Perm_B = 0.55 and
			// the mass balance gives Conc_B = (5−0.044)/0.92 ≈ 5.387.
			double Perm_B = 5 * (1 - Rej_B / 100);
			double Conc_B = (5 - Perm_B * (Recovery / 100)) / (1 - Recovery / 100);
			double Boron_CP = CP * (1 - Perm_B / ((5 + Conc_B) / 2)) + Perm_B / ((5 + Conc_B) / 2);
			double Surface_B = (5 + Conc_B) / 2 * Boron_CP;
			// The borate share depends on pH relative to 9.055; only the remaining boric acid
			// counts in the permeability below.
			double Borate = Surface_B * Q_Math.MathPow(10d, pH - 9.055) / (1 + Q_Math.MathPow(10d, pH - 9.055));
			double Boric_acid = Surface_B - Borate;
			B_boricacid = Perm_B / (Boric_acid - Perm_B) * (Actual_Flow / Area) * TCF_B * PF;

			SC = 2;
			// `A` is inversely proportional to the net driving pressure, so a higher osmotic
			// pressure or pressure drop gives a larger `A` for the same flow.
			A = Actual_Flow / Area / Net_pressure_driving * TCF_A * FF;
			B = Perm_TDS / Surface_TDS * (Actual_Flow / Area) * TCF_B * PF;
			// `SC` and these three coefficients are the same for every element number.
			B_Fe = 0.014;
			B_PO4 = 0.014;
			B_SiO2 = 0.0145;
		}
	}
}
