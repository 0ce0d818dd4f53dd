/*
 * Plain value types that hold one double per ion, per salt quantity or per named figure, each
 * marked [Serializable]. Structs that carry ions list them in one shared order, differing only in
 * which ions and extras (pH, pH2, TDS) they include. The report writer reads fields of
 * _Ioncomposition and _AdjFeed by name through reflection, so field names act as keys, and
 * renaming one breaks that lookup at run time. Being structs, they are copied on assignment, and a
 * new one starts with every field at 0.
 */
using System;

#region Definitions

[Serializable ()]
public struct _Flow
{
    public double P, F, C;
}

[Serializable ()]
public struct _Feed
{
    /// <summary>
    /// Twenty fields: the 18 ions of the shared list plus pH and TDS, the same list in the same
    /// order as _Conc and _AdjFeed.
    /// </summary>
    public double NH4, Na, K, Mg, Ca, Sr, Ba, Fe, F, Cl, SO4, NO3, Br, CO3, HCO3, B, PO4, SiO2, pH, TDS;
}

[Serializable ()]
public enum WaterType
{
    /// <summary>
    /// No explicit values are given, so SeaWater is 0 and BrackishWater is 1, and a WaterType left
    /// unset reads as SeaWater.
    /// </summary>
    SeaWater,
    BrackishWater
}

[Serializable ()]
public struct IonicStrengthIons
{
    /// <summary>
    /// The 18 ions only, without pH or TDS; MembraneIonProfile, ConcentrationProfile, PpmIons and
    /// FeedWaterIons have the same list.
    /// </summary>
    public double NH4, Na, K, Mg, Ca, Sr, Ba, Fe, F, Cl, SO4, NO3, Br, CO3, HCO3, B, PO4, SiO2;
}

[Serializable ()]
public struct MembraneIonProfile
{
    public double NH4, Na, K, Mg, Ca, Sr, Ba, Fe, F, Cl, SO4, NO3, Br, CO3, HCO3, B, PO4, SiO2;
}

[Serializable ()]
public struct MassFlowCarbonate
{
    public double HCO3, CO2, CO3;
}

[Serializable ()]
public struct ConcentrateBlendIons
{
    /// <summary>
    /// 17 ions: the shared list without SiO2.
    /// </summary>
    public double NH4, Na, K, Mg, Ca, Sr, Ba, Fe, F, Cl, SO4, NO3, Br, CO3, HCO3, B, PO4;
}

[Serializable ()]
public struct ConcentrateBlendIonsWithTds
{
    /// <summary>
    /// The shared 18 ions plus TDS, with no pH.
    /// </summary>
    public double NH4, Na, K, Mg, Ca, Sr, Ba, Fe, F, Cl, SO4, NO3, Br, CO3, HCO3, B, PO4, SiO2, TDS;
}

[Serializable ()]
public struct ConcentrationProfile
{
    public double NH4, Na, K, Mg, Ca, Sr, Ba, Fe, F, Cl, SO4, NO3, Br, CO3, HCO3, B, PO4, SiO2;
}

[Serializable ()]
public struct _Conc
{
    public double NH4, Na, K, Mg, Ca, Sr, Ba, Fe, F, Cl, SO4, NO3, Br, CO3, HCO3, B, PO4, SiO2, pH, TDS;
}

[Serializable ()]
public struct _AdjFeed
{
    /// <summary>
    /// Has every name of the report's _ionNames list, TDS and pH included, so the reflection lookup
    /// finds each one; the report still computes TDS with getTDS's _AdjFeed overload rather than
    /// reading this field.
    /// </summary>
    public double NH4, Na, K, Mg, Ca, Sr, Ba, Fe, F, Cl, SO4, NO3, Br, CO3, HCO3, B, PO4, SiO2, pH, TDS;
}

[Serializable ()]
public struct _Dow_Fix
{
    /// <summary>
    /// Has Fe but lacks B, 17 ions in all, so a name lookup of B on this type finds no field.
    /// </summary>
    public double NH4, Na, K, Mg, Ca, Sr, Ba, Fe, F, Cl, SO4, NO3, Br, CO3, HCO3, PO4, SiO2;
}

[Serializable ()]
public struct _Ioncomposition
{
    /// <summary>
    /// Like _AdjFeed plus pH2 between pH and TDS. The report reads pH by name, never pH2, and casts
    /// its raw water, feed, concentrate and permeate columns to this type.
    /// </summary>
    public double NH4, Na, K, Mg, Ca, Sr, Ba, Fe, F, Cl, SO4, NO3, Br, CO3, HCO3, B, PO4, SiO2,pH, pH2, TDS;
}

[Serializable ()]
public struct CountPair
{
    public int H, M;
}

[Serializable ()]
public struct _IonPass
{
    /// <summary>
    /// 14 ions: lacks Fe, Br, PO4 and SiO2.
    /// </summary>
    public double NH4, Na, K, Mg, Ca, Sr, Ba, F, Cl, SO4, NO3, CO3, HCO3, B;
}

[Serializable ()]
public struct _S_Conc
{
    /// <summary>
    /// _S_Conc and _S_AdjFeed declare the same seven fields but are distinct types, so a value of
    /// one has to be copied field by field into the other.
    /// </summary>
    public double CaSO4, SrSO4, BaSO4, LSI, CaF2, Stiff_Davis_Index, SiO2;
}
[Serializable ()]
public struct _S_AdjFeed
{
    public double CaSO4, SrSO4, BaSO4, LSI, CaF2, Stiff_Davis_Index, SiO2;
}

[Serializable ()]
public struct _Charge
{
    /// <summary>
    /// 17 ions with no SiO2, like _Conc_IS, _AdjFeed_IS and _Conc_M.
    /// </summary>
    public double NH4, Na, K, Mg, Ca, Sr, Ba, Fe, F, Cl, SO4, NO3, Br, CO3, HCO3, B, PO4;
}

[Serializable ()]
public struct RejectionData
{
    public double feed, B, NH3, CO2;
}

[Serializable ()]
public struct PermeateIonProfile
{
    /// <summary>
    /// The same 21 fields in the same order as _Ioncomposition.
    /// </summary>
    public double NH4, Na, K, Mg, Ca, Sr, Ba, Fe, F, Cl, SO4, NO3, Br, CO3, HCO3, B, PO4, SiO2, pH, pH2, TDS;
}

[Serializable ()]
public struct _Uncharged
{
    public double CO2, BOH3, NH3;
}

[Serializable ()]
public struct FeedWaterIons
{
    public double NH4, Na, K, Mg, Ca, Sr, Ba, Fe, F, Cl, SO4, NO3, Br, CO3, HCO3,B, PO4, SiO2;
}

[Serializable ()]
public struct OsmoticPressureIons
{
    /// <summary>
    /// 17 ions: has Fe and SiO2 but lacks B.
    /// </summary>
    public double NH4, Na, K, Mg, Ca, Sr, Ba, Fe, F, Cl, SO4, NO3, Br, CO3, HCO3, PO4, SiO2;
}

[Serializable ()]
public struct PpmIons
{
    public double NH4, Na, K, Mg, Ca, Sr, Ba, Fe, F, Cl, SO4, NO3, Br, CO3, HCO3, B, PO4, SiO2;
}

[Serializable ()]
public struct TemperatureCorrection
{
    public double A, B;
}

[Serializable ()]
public struct TemperatureCorrectionSecond
{
    public double A, B;
}

[Serializable ()]
public struct _Perm
{
    public double ppm, B;
}

[Serializable ()]
public struct _Conc_IS
{
    public double NH4, Na, K, Mg, Ca, Sr, Ba, Fe, F, Cl, SO4, NO3, Br, CO3, HCO3, B, PO4;
}

[Serializable ()]
public struct _AdjFeed_IS
{
    public double NH4, Na, K, Mg, Ca, Sr, Ba, Fe, F, Cl, SO4, NO3, Br, CO3, HCO3, B, PO4;
}

[Serializable ()]
public struct _Conc_M
{
    public double NH4, Na, K, Mg, Ca, Sr, Ba, Fe, F, Cl, SO4, NO3, Br, CO3, HCO3, B, PO4;
}

[Serializable ()]
public struct _AdjFeed_M
{
    /// <summary>
    /// Unlike _Conc_M, this carries SiO2, 18 ions in all.
    /// </summary>
    public double NH4, Na, K, Mg, Ca, Sr, Ba, Fe, F, Cl, SO4, NO3, Br, CO3, HCO3, B, PO4, SiO2;
}

[Serializable ()]
public struct BoronConcentration
{
    /// <summary>
    /// A single double field, 0 by default.
    /// </summary>
    public double B;
}
#endregion

#region Salts XY

[Serializable ()]
public struct _NH42SO4
{
    /// <summary>
    /// Every salt struct from here on except _CaCO3 has the same 22 fields: seven salt quantities
    /// (f, mol, cation, anion, sum, ppm, beta) followed by 15 ions without Fe, PO4 or SiO2.
    /// </summary>
    public double f, mol, cation, anion, sum, ppm, beta, NH4, Na, K, Mg, Ca, Sr, Ba, F, Cl, SO4, NO3, Br, CO3, HCO3, B;
}

[Serializable ()]
public struct _NH42CO3
{
    public double f, mol, cation, anion, sum, ppm, beta, NH4, Na, K, Mg, Ca, Sr, Ba, F, Cl, SO4, NO3, Br, CO3, HCO3, B;
}

[Serializable ()]
public struct _NH4HCO3
{
    public double f, mol, cation, anion, sum, ppm, beta, NH4, Na, K, Mg, Ca, Sr, Ba, F, Cl, SO4, NO3, Br, CO3, HCO3, B;
}

[Serializable ()]
public struct _Na2CO3
{
    public double f, mol, cation, anion, sum, ppm, beta, NH4, Na, K, Mg, Ca, Sr, Ba, F, Cl, SO4, NO3, Br, CO3, HCO3, B;
}

[Serializable ()]
public struct _Na2SO4
{
    public double f, mol, cation, anion, sum, ppm, beta, NH4, Na, K, Mg, Ca, Sr, Ba, F, Cl, SO4, NO3, Br, CO3, HCO3, B;
}

[Serializable ()]
public struct _NaHCO3
{
    public double f, mol, cation, anion, sum, ppm, beta, NH4, Na, K, Mg, Ca, Sr, Ba, F, Cl, SO4, NO3, Br, CO3, HCO3, B;
}

[Serializable ()]
public struct _NaCl
{
    public double f, mol, cation, anion, sum, ppm, beta, NH4, Na, K, Mg, Ca, Sr, Ba, F, Cl, SO4, NO3, Br, CO3, HCO3, B;
}
[Serializable ()]
public struct _NaF
{
    public double f, mol, cation, anion, sum, ppm, beta, NH4, Na, K, Mg, Ca, Sr, Ba, F, Cl, SO4, NO3, Br, CO3, HCO3, B;
}
[Serializable ()]
public struct _NaNO3
{
    public double f, mol, cation, anion, sum, ppm, beta, NH4, Na, K, Mg, Ca, Sr, Ba, F, Cl, SO4, NO3, Br, CO3, HCO3, B;
}
[Serializable ()]
public struct _NH4Cl
{
    public double f, mol, cation, anion, sum, ppm, beta, NH4, Na, K, Mg, Ca, Sr, Ba, F, Cl, SO4, NO3, Br, CO3, HCO3, B;
}
[Serializable ()]
public struct _NH4F
{
    public double f, mol, cation, anion, sum, ppm, beta, NH4, Na, K, Mg, Ca, Sr, Ba, F, Cl, SO4, NO3, Br, CO3, HCO3, B;
}
[Serializable ()]
public struct _NH4NO3
{
    public double f, mol, cation, anion, sum, ppm, beta, NH4, Na, K, Mg, Ca, Sr, Ba, F, Cl, SO4, NO3, Br, CO3, HCO3, B;
}
[Serializable ()]
public struct _K2CO3
{
    public double f, mol, cation, anion, sum, ppm, beta, NH4, Na, K, Mg, Ca, Sr, Ba, F, Cl, SO4, NO3, Br, CO3, HCO3, B;
}
[Serializable ()]
public struct _K2SO4
{
    public double f, mol, cation, anion, sum, ppm, beta, NH4, Na, K, Mg, Ca, Sr, Ba, F, Cl, SO4, NO3, Br, CO3, HCO3, B;
}
[Serializable ()]
public struct _KHCO3
{
    public double f, mol, cation, anion, sum, ppm, beta, NH4, Na, K, Mg, Ca, Sr, Ba, F, Cl, SO4, NO3, Br, CO3, HCO3, B;
}
[Serializable ()]
public struct _KCl
{
    public double f, mol, cation, anion, sum, ppm, beta, NH4, Na, K, Mg, Ca, Sr, Ba, F, Cl, SO4, NO3, Br, CO3, HCO3, B;
}
[Serializable ()]
public struct _KF
{
    public double f, mol, cation, anion, sum, ppm, beta, NH4, Na, K, Mg, Ca, Sr, Ba, F, Cl, SO4, NO3, Br, CO3, HCO3, B;
}
[Serializable ()]
public struct _KNO3
{
    public double f, mol, cation, anion, sum, ppm, beta, NH4, Na, K, Mg, Ca, Sr, Ba, F, Cl, SO4, NO3, Br, CO3, HCO3, B;
}
[Serializable ()]
public struct _MgSO4
{
    public double f, mol, cation, anion, sum, ppm, beta, NH4, Na, K, Mg, Ca, Sr, Ba, F, Cl, SO4, NO3, Br, CO3, HCO3, B;
}
[Serializable ()]
public struct _MgCO3
{
    public double f, mol, cation, anion, sum, ppm, beta, NH4, Na, K, Mg, Ca, Sr, Ba, F, Cl, SO4, NO3, Br, CO3, HCO3, B;
}
[Serializable ()]
public struct _MgHCO32
{
    public double f, mol, cation, anion, sum, ppm, beta, NH4, Na, K, Mg, Ca, Sr, Ba, F, Cl, SO4, NO3, Br, CO3, HCO3, B;
}
[Serializable ()]
public struct _MgCl2
{
    public double f, mol, cation, anion, sum, ppm, beta, NH4, Na, K, Mg, Ca, Sr, Ba, F, Cl, SO4, NO3, Br, CO3, HCO3, B;
}

[Serializable ()]
public struct _MgF2
{
    public double f, mol, cation, anion, sum, ppm, beta, NH4, Na, K, Mg, Ca, Sr, Ba, F, Cl, SO4, NO3, Br, CO3, HCO3, B;
}

[Serializable ()]
public struct _MgBOH42
{
    /// <summary>
    /// Same field list as every salt struct but _CaCO3, so B is its only boron field.
    /// </summary>
    public double f, mol, cation, anion, sum, ppm, beta, NH4, Na, K, Mg, Ca, Sr, Ba, F, Cl, SO4, NO3, Br, CO3, HCO3, B;
}

[Serializable ()]
public struct _MgNO32
{
    public double f, mol, cation, anion, sum, ppm, beta, NH4, Na, K, Mg, Ca, Sr, Ba, F, Cl, SO4, NO3, Br, CO3, HCO3, B;
}
[Serializable ()]
public struct _CaSO4
{
    public double f, mol, cation, anion, sum, ppm, beta, NH4, Na, K, Mg, Ca, Sr, Ba, F, Cl, SO4, NO3, Br, CO3, HCO3, B;
}
[Serializable ()]
public struct _CaCO3
{
    /// <summary>
    /// The one salt struct with a different list: 18 ions first, Fe, PO4 and SiO2 included, then
    /// the seven salt quantities, 25 fields in all. Code that reads by name sees the same salt
    /// fields, but the declaration order, and so the sequential field layout, differs from the
    /// other salts.
    /// </summary>
    public double NH4, Na, K, Mg, Ca, Sr, Ba, Fe, F, Cl, SO4, NO3, Br, CO3, HCO3, B, PO4, SiO2, f, mol, cation, anion, sum, ppm, beta;
}
[Serializable ()]
public struct _CaHCO32
{
    public double f, mol, cation, anion, sum, ppm, beta, NH4, Na, K, Mg, Ca, Sr, Ba, F, Cl, SO4, NO3, Br, CO3, HCO3, B;
}
[Serializable ()]
public struct _CaCl2
{
    public double f, mol, cation, anion, sum, ppm, beta, NH4, Na, K, Mg, Ca, Sr, Ba, F, Cl, SO4, NO3, Br, CO3, HCO3, B;
}
[Serializable ()]
public struct _CaF2
{
    public double f, mol, cation, anion, sum, ppm, beta, NH4, Na, K, Mg, Ca, Sr, Ba, F, Cl, SO4, NO3, Br, CO3, HCO3, B;
}
[Serializable ()]
public struct _CaNO32
{
    public double f, mol, cation, anion, sum, ppm, beta, NH4, Na, K, Mg, Ca, Sr, Ba, F, Cl, SO4, NO3, Br, CO3, HCO3, B;
}
[Serializable ()]
public struct _CaBOH42
{
    public double f, mol, cation, anion, sum, ppm, beta, NH4, Na, K, Mg, Ca, Sr, Ba, F, Cl, SO4, NO3, Br, CO3, HCO3, B;
}
[Serializable ()]
public struct _SrSO4
{
    public double f, mol, cation, anion, sum, ppm, beta, NH4, Na, K, Mg, Ca, Sr, Ba, F, Cl, SO4, NO3, Br, CO3, HCO3, B;
}
[Serializable ()]
public struct _SrCO3
{
    public double f, mol, cation, anion, sum, ppm, beta, NH4, Na, K, Mg, Ca, Sr, Ba, F, Cl, SO4, NO3, Br, CO3, HCO3, B;
}
[Serializable ()]
public struct _SrHCO32
{
    public double f, mol, cation, anion, sum, ppm, beta, NH4, Na, K, Mg, Ca, Sr, Ba, F, Cl, SO4, NO3, Br, CO3, HCO3, B;
}
[Serializable ()]
public struct _SrCl2
{
    public double f, mol, cation, anion, sum, ppm, beta, NH4, Na, K, Mg, Ca, Sr, Ba, F, Cl, SO4, NO3, Br, CO3, HCO3, B;
}
[Serializable ()]
public struct _SrF2
{
    public double f, mol, cation, anion, sum, ppm, beta, NH4, Na, K, Mg, Ca, Sr, Ba, F, Cl, SO4, NO3, Br, CO3, HCO3, B;
}
[Serializable ()]
public struct _SrNO32
{
    public double f, mol, cation, anion, sum, ppm, beta, NH4, Na, K, Mg, Ca, Sr, Ba, F, Cl, SO4, NO3, Br, CO3, HCO3, B;
}
[Serializable ()]
public struct _SrBOH42
{
    public double f, mol, cation, anion, sum, ppm, beta, NH4, Na, K, Mg, Ca, Sr, Ba, F, Cl, SO4, NO3, Br, CO3, HCO3, B;
}
[Serializable ()]
public struct _BaSO4
{
    public double f, mol, cation, anion, sum, ppm, beta, NH4, Na, K, Mg, Ca, Sr, Ba, F, Cl, SO4, NO3, Br, CO3, HCO3, B;
}
[Serializable ()]
public struct _BaCO3
{
    public double f, mol, cation, anion, sum, ppm, beta, NH4, Na, K, Mg, Ca, Sr, Ba, F, Cl, SO4, NO3, Br, CO3, HCO3, B;
}
[Serializable ()]
public struct _BaHCO32
{
    public double f, mol, cation, anion, sum, ppm, beta, NH4, Na, K, Mg, Ca, Sr, Ba, F, Cl, SO4, NO3, Br, CO3, HCO3, B;
}
[Serializable ()]
public struct _BaCl2
{
    public double f, mol, cation, anion, sum, ppm, beta, NH4, Na, K, Mg, Ca, Sr, Ba, F, Cl, SO4, NO3, Br, CO3, HCO3, B;
}
[Serializable ()]
public struct _BaF2
{
    public double f, mol, cation, anion, sum, ppm, beta, NH4, Na, K, Mg, Ca, Sr, Ba, F, Cl, SO4, NO3, Br, CO3, HCO3, B;
}
[Serializable ()]
public struct _BaNO32
{
    public double f, mol, cation, anion, sum, ppm, beta, NH4, Na, K, Mg, Ca, Sr, Ba, F, Cl, SO4, NO3, Br, CO3, HCO3, B;
}
[Serializable ()]
public struct _BaBOH42
{
    public double f, mol, cation, anion, sum, ppm, beta, NH4, Na, K, Mg, Ca, Sr, Ba, F, Cl, SO4, NO3, Br, CO3, HCO3, B;
}
[Serializable ()]
public struct _NH4BOH4
{
    public double f, mol, cation, anion, sum, ppm, beta, NH4, Na, K, Mg, Ca, Sr, Ba, F, Cl, SO4, NO3, Br, CO3, HCO3, B;
}
[Serializable ()]
public struct _KBOH4
{
    public double f, mol, cation, anion, sum, ppm, beta, NH4, Na, K, Mg, Ca, Sr, Ba, F, Cl, SO4, NO3, Br, CO3, HCO3, B;
}
[Serializable ()]
public struct _NaBOH4
{
    /// <summary>
    /// Last of the salt structs; like the others, all 22 fields are 0 when it is created with new
    /// or default.
    /// </summary>
    public double f, mol, cation, anion, sum, ppm, beta, NH4, Na, K, Mg, Ca, Sr, Ba, F, Cl, SO4, NO3, Br, CO3, HCO3, B;
}
#endregion
