/*
 * Converts values between the units the program saves and the units a user picks for display, and
 * sums ion concentrations into a TDS figure. The ...ForSave methods turn user input into gfd for
 * flux, psi for pressure and gpd for flow. The ...ForPrint methods turn those saved values into
 * the chosen display unit, optionally rounded to two decimals. Both sets delegate to one-factor
 * converters that pass every result through twoPoint. String helpers map unit labels to enum
 * values and text to doubles.
 */
using System;

namespace SoltaVo
{
    public static class Q_Conversion
    {
        /// <summary>
        /// Sums sixteen ion fields, leaving out Fe and PO4 as well as TDS and pH. So a composition
        /// holding only Fe 2 and Na 10 gives 10.
        /// </summary>
        public static double getTDS(_Ioncomposition ion)
        {
            return ion.NH4 + ion.Na + ion.K + ion.Mg + ion.Ca + ion.Sr + ion.Ba + ion.F + ion.Cl + ion.SO4 + ion.NO3 + ion.CO3 + ion.HCO3 + ion.B + ion.Br + ion.SiO2;

        }

        /// <summary>
        /// Adds the same sixteen fields from an _AdjFeed, so both overloads give equal totals for
        /// equal field values.
        /// </summary>
        public static double getTDS(_AdjFeed ion)
        {
            return ion.NH4 + ion.Na + ion.K + ion.Mg + ion.Ca + ion.Sr + ion.Ba + ion.F + ion.Cl + ion.SO4 + ion.NO3 + ion.CO3 + ion.HCO3 + ion.B + ion.Br + ion.SiO2;
        }


        /// <summary>
        /// Maps a unit label to a ValueType; the cubic-metre labels must use the superscript ³. Any
        /// other text, including null, matches no case and falls back to gpd.
        /// </summary>
        public static ValueType StringToValueType(string text)
        {
            ValueType vt = ValueType.gpd;
            switch (text)
            {
                case "gpd":
                    vt = ValueType.gpd;
                    break;
                case "gpm":
                    vt = ValueType.gpm;
                    break;
                case "m³/d":
                    vt = ValueType.m3PerDay;
                    break;
                case "m³/h":
                    vt = ValueType.m3PerHour;
                    break;
                case "mld":
                    vt = ValueType.mld;
                    break;
                case "%":
                    vt = ValueType.percent;
                    break;
            }
            return vt;
        }
        /// <summary>
        /// Removes every comma before parsing, so "1,234.5" reads as 1234.5; under a culture with a
        /// decimal comma, "1,5" reads as 15. Null, empty or malformed text returns 0 instead of
        /// throwing, so a real 0 and bad input look the same to the caller.
        /// </summary>
        public static double doubleParse(string s)
        {
            try
            {
                return double.Parse(s.Replace(",", ""));
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Converts a flux saved in gfd to the display unit: gfd passes through, and lmh divides by
        /// 0.589, so 10 gfd shows as about 16.98 lmh. The value is rounded to two decimals only
        /// when useDecimalPointLength is true, and a FluxType with no case yields 0.
        /// </summary>
        public static double fluxChangeForPrint(double value, FluxType fluxType, bool useDecimalPointLength = false)
        {
            double _value = 0;
            switch (fluxType)
            {
                case FluxType.lmh:
                    _value = gfd2lmh(value);
                    break;
                case FluxType.gfd:
                    _value = value;
                    break;
            }
            if (useDecimalPointLength)
            {
                return System.Math.Round(_value, 2);
            }
            else
            {
                return _value;
            }
        }

        /// <summary>
        /// Reverses fluxChangeForPrint: lmh input is multiplied by 0.589, so 17 lmh is saved as
        /// 10.013 gfd, while gfd is kept as is. Nothing is rounded on this side.
        /// </summary>
        public static double fluxChangeForSave(double value, FluxType fluxType)
        {
            double _value = 0;
            switch (fluxType)
            {
                case FluxType.lmh:
                    _value = lmh2gfd(value);
                    break;
                case FluxType.gfd:
                    _value = value;
                    break;
            }
            return _value;
        }

        /// <summary>
        /// Pressure is saved in psi; bar divides by 14.504 and MPa by 145.038. So 145.038 psi shows
        /// as 1 MPa or about 10.0 bar.
        /// </summary>
        public static double pressureChangeForPrint(double value, PressureType pressureType, bool useDecimalPointLength = false)
        {
            double _value = 0;
            switch (pressureType)
            {
                case PressureType.psi:
                    _value = value;
                    break;
                case PressureType.bar:
                    _value = psi2Bar(value);
                    break;
                case PressureType.MPa:
                    _value = psi2MPa(value);
                    break;
            }
            if (useDecimalPointLength)
            {
                return System.Math.Round(_value, 2);
            }
            else
            {
                return _value;
            }
        }

        /// <summary>
        /// Multiplies by the same factors to turn bar or MPa back into psi. A PressureType with no
        /// case yields 0.
        /// </summary>
        public static double pressureChangeForSave(double value, PressureType pressureType)
        {
            double _value = 0;
            switch (pressureType)
            {
                case PressureType.psi:
                    _value = value;
                    break;
                case PressureType.bar:
                    _value = bar2Psi(value);
                    break;
                case PressureType.MPa:
                    _value = MPa2Psi(value);
                    break;
            }
            return _value;
        }

        /// <summary>
        /// Flow is saved in gpd: 14400 gpd shows as 10 gpm, 264.172 gpd as 1 m³/d, and 264200 gpd
        /// as 1 mld.
        /// </summary>
        public static double flowChangeForPrint(double value, FlowType flowType, bool useDecimalPointLength = false)
        {
            double _value = 0;
            switch (flowType)
            {
                case FlowType.gpd:
                    _value = value;
                    break;
                case FlowType.gpm:
                    _value = GPD2GPM(value);
                    break;
                case FlowType.m3PerDay:
                    _value = GPD2M3d(value);
                    break;
                case FlowType.m3PerHour:
                    _value = GPD2M3h(value);
                    break;
                case FlowType.mld:
                    _value = GPD2Mld(value);
                    break;
            }
            if (useDecimalPointLength)
            {
                return System.Math.Round(_value, 2);
            }
            else
            {
                return _value;
            }
        }

        /// <summary>
        /// Uses the multiplying converters that pair with flowChangeForPrint, so a round trip
        /// returns the input up to floating-point error, unless the print side rounded it.
        /// </summary>
        public static double flowChangeForSave(double value, FlowType flowType)
        {
            double _value = 0;
            switch (flowType)
            {
                case FlowType.gpd:
                    _value = value;
                    break;
                case FlowType.gpm:
                    _value = GPM2GPD(value);
                    break;
                case FlowType.m3PerDay:
                    _value = M3d2GPD(value);
                    break;
                case FlowType.m3PerHour:
                    _value = M3h2GPD(value);
                    break;
                case FlowType.mld:
                    _value = Mld2GPD(value);
                    break;
            }
            return _value;
        }

        /// <summary>
        /// Gives a display label for a FlowType. The two cubic-metre units get the ASCII labels
        /// "m3/d" and "m3/hr", and every other member gets its enum name, such as "gpd". These
        /// labels are not the superscript ones StringToValueType matches, so they do not map back
        /// through it.
        /// </summary>
        public static string flowConvert(FlowType t)
        {
            if (t == FlowType.m3PerDay)
            {
                return "m3/d";
            }
            else if (t == FlowType.m3PerHour)
            {
                return "m3/hr";
            }
            return t.ToString();
        }

        /// <summary>
        /// Returns its argument unchanged. Every converter below passes its result through it, so a
        /// change here alters all of them at once.
        /// </summary>
        public static double twoPoint(double value)
        {
            return value;
        }
        /// <summary>
        /// 100 gives about 212. The float literal 1.8f widens to a double slightly below 1.8, so
        /// results can differ from exact values in the later digits.
        /// </summary>
        public static double CtoF(double value)
        {
            return twoPoint((value * 1.8f) + 32);
        }
        public static double FtoC(double value)
        {
            return twoPoint((value - 32) / 1.8);
        }
        /// <summary>
        /// 1440 is the number of minutes in a day, so 1 gpm equals 1440 gpd, and GPD2GPM divides by
        /// the same number.
        /// </summary>
        public static double GPM2GPD(double value)
        {
            return twoPoint(value * 1440);
        }
        public static double M3d2GPD(double value)
        {
            return twoPoint(value * 264.172);
        }
        public static double M3h2GPD(double value)
        {
            return twoPoint(value * 6340.149);
        }
        public static double Mld2GPD(double value)
        {
            return twoPoint(value * 264200f);
        }
        public static double GPD2GPM(double value)
        {
            return twoPoint(value / 1440);
        }
        public static double GPD2M3d(double value)
        {
            return twoPoint(value / 264.172);
        }
        public static double GPD2M3h(double value)
        {
            return twoPoint(value / 6340.149);
        }
        public static double GPD2Mld(double value)
        {
            return twoPoint(value / 264200f);
        }
        public static double psi2Bar(double value)
        {
            return twoPoint(value / 14.504);
        }
        public static double psi2MPa(double value)
        {
            return twoPoint(value / 145.038);
        }
        public static double bar2Psi(double value)
        {
            return twoPoint(value * 14.504);
        }
        public static double MPa2Psi(double value)
        {
            return twoPoint(value * 145.038);
        }
        /// <summary>
        /// lmh2gfd and gfd2lmh use the same 0.589 factor in opposite directions, so each undoes the
        /// other.
        /// </summary>
        public static double lmh2gfd(double value)
        {
            return twoPoint(value * 0.589);
        }
        public static double gfd2lmh(double value)
        {
            return twoPoint(value / 0.589);
        }
        public static double kgal2m3(double value)
        {
            return twoPoint(value * 0.264);
        }
        public static double m32kgal(double value)
        {
            return twoPoint(value * 3.785);
        }
    }
}
