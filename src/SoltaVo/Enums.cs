/*
 * Declares SoltaVo's enums for units, chemicals, ions and calculation modes, and the plain structs
 * for ion values, pKa values and batch calculation rows.
 */
using System;

namespace SoltaVo
{
    // Enums and structs the code uses but whose definitions were missing; members are those the
    // callers use. Enums are stored as numbers in the JSON data files, so keep the order.
    public enum IonType { None, NH4, Na, K, Mg, Ca, Sr, Ba, Fe, F, Cl, SO4, NO3, Br, CO3, HCO3, B, PO4, SiO2, TDS, pH }
    /// <summary>
    /// Values count from zero in declaration order, so m3PerHour is stored as 3 and mld as 4.
    /// </summary>
    public enum FlowType { gpd, gpm, m3PerDay, m3PerHour, mld }
    public enum PressureType { psi, bar, MPa }
    /// <summary>
    /// Here lmh is 0 and gfd is 1; the wizard's flux combo lists gfd first and maps its indexes
    /// through an array, not through these numbers.
    /// </summary>
    public enum FluxType { lmh, gfd }
    public enum TempType { C, F }
    public enum ChemicalType { None, HCl, H2SO4, NaOH }
    public enum ERDType { None, Isobaric, TurboCharger }
    public enum ChargeBalanceType { AllIons, AllAnions, AllCations, SpecifiedIons }
    /// <summary>
    /// Inside SoltaVo this name hides System.ValueType; its gpd is 1, not 0 as in FlowType, because
    /// percent comes first.
    /// </summary>
    public enum ValueType { percent, gpd, gpm, m3PerDay, m3PerHour, mld }
    public enum beforeAfterPump { before, after, none }
    public enum NomalCaseType { Temp, pH, MembrageAge, FlowParameter }
    public enum BatchCalculationType { Normal, Specific }
    public enum enumWaterType { NaCl, TDS, USerDefine }
    public enum ScalingControlType { }
    public enum TestConditionType { }

    [Serializable()]
    public struct _pHppm
    {
        public double NH4, Na, K, Mg, Ca, Sr, Ba, Fe, F, Cl, SO4, NO3, Br, CO3, HCO3, B, PO4;
    }

    [Serializable()]
    public struct _pHppm2
    {
        public double NH4, Na, K, Mg, Ca, Sr, Ba, Fe, F, Cl, SO4, NO3, Br, CO3, HCO3, B, PO4;
    }

    public struct _pKa
    {
        public double NH4, CO3, HCO3, B, B2;
    }

    /// <summary>
    /// Pairs one ion type with its raw-water value.
    /// </summary>
    [Serializable()]
    public struct Ion
    {
        public IonType Type;
        public double RawWater;
    }

    [Serializable()]
    public struct BatckCalculationOneRow
    {
        public double FeedTemperature, FeedpH;
        public string FeedTDS;
        public double MembraneAge_1stPass, MembraneAge_2ndPass, MembraneAge_3rdPass;
        public double FlowParameter_1stPass, FlowParameter_2ndPass, FlowParameter_3rdPass;
    }
}
