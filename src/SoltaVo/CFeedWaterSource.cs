/*
 * Holds feed water totals, a charge balance choice and five ion selection flags, and turns them
 * into one integer code. getBM maps ChargeBalance to a code; for SpecifiedIons it defers to
 * getSpecifiedTypeValue, which numbers every on/off combination of sodium, magnesium, calcium,
 * chloride and sulfate. The constructor clears all flags and totals and selects AllAnions, so a
 * fresh instance yields 3.
 */
using System;

namespace SoltaVo
{
    [Serializable()]
    public class CFeedWaterSource
    {
        public double TotalDissolvedSolid;
        public double TotalOsmoticPressure;
        public ChargeBalanceType ChargeBalance;
        /// <summary>
        /// A ChargeBalance value outside the four listed cases returns 0. An empty selection under
        /// SpecifiedIons also yields 1, the same as AllIons.
        /// </summary>
        public int getBM()
        {
            int ret = 0;
            switch (ChargeBalance)
            {
                case ChargeBalanceType.AllIons:
                    ret = 1;
                    break;
                case ChargeBalanceType.AllAnions:
                    ret = 3;
                    break;
                case ChargeBalanceType.AllCations:
                    ret = 2;
                    break;
                case ChargeBalanceType.SpecifiedIons:
                    ret = this.getSpecifiedTypeValue();
                    break;

                default:
                    break;

            }
            return ret;
        }

        /// <summary>
        /// Each if below matches exactly one of the 32 flag combinations, so exactly one assigns
        /// ret and block order does not matter. Codes go by count of chosen ions (none 1, singles 2
        /// to 6, pairs 7 to 16, triples 17 to 26, fours 27 to 31, all five 32), then in dictionary
        /// order over Na, Mg, Ca, Cl, SO4.
        /// </summary>
        private int getSpecifiedTypeValue()
        {
            // Starts at 0, but since every combination has its own branch, ret is always
            // overwritten.
            int ret = 0;
            bool Na = SpecifiedIons_Sodium;
            bool Mg = SpecifiedIons_Magnesium;
            bool Ca = SpecifiedIons_Calcium;
            bool Cl = SpecifiedIons_Chloride;
            bool SO4 = SpecifiedIons_Sulfate;

            // With nothing chosen the raw code is 1, the only one the final shift leaves
            // unchanged.
            if ((!Na && !Mg && !Ca && !Cl && !SO4))//none
            {
                ret = 1;
            }

            // Singles take codes 2 through 6 in the order Na, Mg, Ca, Cl, SO4; the negated tests
            // in the outer ifs rule out ions earlier in that order.
            if ((Na && !Mg && !Ca && !Cl && !SO4))//only Na
            {
                ret = 2;
            }
            if (!Na)
            {
                if ((Mg && !Ca && !Cl && !SO4))//only Mg
                {
                    ret = 3;
                }
            }
            if (!Na && !Mg)
            {
                if ((Ca && !Cl && !SO4))//only Ca
                {
                    ret = 4;
                }
            }

            if (!Na && !Mg && !Ca)
            {
                if ((Cl && !SO4))//only Cl
                {
                    ret = 5;
                }
            }

            if (!Na && !Mg && !Ca && !Cl)
            {
                if ((SO4))//only SO4
                {
                    ret = 6;
                }
            }

            // Pairs start at 7 with Na and Mg and end at 16 with Cl and SO4, running through Na's
            // partners first, then Mg's, Ca's and Cl's.
            if (Na)
            {
                if ((Mg && !Ca && !Cl && !SO4))//both Na,Mg
                {
                    ret = 7;
                }
            }
            if (Na && !Mg)
            {
                if ((Ca && !Cl && !SO4))//both Na,Ca
                {
                    ret = 8;
                }
            }

            if (Na && !Mg && !Ca)
            {
                if ((Cl && !SO4))//both Na,Cl
                {
                    ret = 9;
                }
            }

            if (Na && !Mg && !Ca && !Cl)
            {
                if ((SO4))//both Na,SO4
                {
                    ret = 10;
                }
            }
            // Pairs without Na, codes 11 to 16, begin here: Mg with Ca, Cl or SO4, then Ca with Cl
            // or SO4, then Cl with SO4.
            if (!Na)
            {
                if (Mg)
                {
                    if ((Ca && !Cl && !SO4))//both Mg Ca
                    {
                        ret = 11;
                    }
                }
            }
            if (!Na)
            {
                if (Mg && !Ca)
                {
                    if ((Cl && !SO4))//both Mg Cl
                    {
                        ret = 12;
                    }
                }
            }
            if (!Na)
            {
                if (Mg && !Ca && !Cl)
                {
                    if ((SO4))//both Mg SO4
                    {
                        ret = 13;
                    }
                }
            }
            if (!Na && !Mg)
            {
                if (Ca)
                {
                    if ((Cl && !SO4))//both Ca Cl
                    {
                        ret = 14;
                    }
                }
            }
            if (!Na && !Mg)
            {
                if (Ca && !Cl)
                {
                    if ((SO4))//both Ca SO4
                    {
                        ret = 15;
                    }
                }
            }
            if (!Na && !Mg && !Ca)
            {
                if (Cl)
                {
                    if ((SO4))//both Cl SO4
                    {
                        ret = 16;
                    }
                }
            }

            // Triples 17 to 26 follow the same order, Na, Mg and Ca first and Ca, Cl and SO4 last.
            if (Na)
            {
                if (Mg)
                {
                    if ((Ca && !Cl && !SO4))//Na, Mg, Ca
                    {
                        ret = 17;
                    }
                }
            }
            if (Na)
            {
                if (Mg && !Ca)
                {
                    if ((Cl && !SO4))//Na, Mg, Cl
                    {
                        ret = 18;
                    }
                }
            }
            if (Na)
            {
                if (Mg && !Ca && !Cl)
                {
                    if ((SO4))//Na, Mg, SO4
                    {
                        ret = 19;
                    }
                }
            }
            if (Na && !Mg)
            {
                if (Ca)
                {
                    if ((Cl && !SO4))//Na, Ca, Cl
                    {
                        ret = 20;
                    }
                }
            }
            if (Na && !Mg)
            {
                if (Ca && !Cl)
                {
                    if ((SO4))//Na, Ca, SO4
                    {
                        ret = 21;
                    }
                }
            }
            if (Na && !Mg && !Ca)
            {
                if (Cl)
                {
                    if ((SO4))//Na, Cl, SO4
                    {
                        ret = 22;
                    }
                }
            }

            // Triples without Na take codes 23 to 26.
            if (!Na)
            {
                if (Mg)
                {
                    if (Ca)
                    {
                        if ((Cl && !SO4))//Mg,Ca,Cl
                        {
                            ret = 23;
                        }
                    }
                }
            }
            if (!Na)
            {
                if (Mg)
                {
                    if (Ca && !Cl)
                    {
                        if ((SO4))//Mg,Ca,SO4
                        {
                            ret = 24;
                        }
                    }
                }
            }
            if (!Na)
            {
                if (Mg && !Ca)
                {
                    if (Cl)
                    {
                        if ((SO4))//Mg,Cl,SO4
                        {
                            ret = 25;
                        }
                    }
                }
            }
            if (!Na && !Mg)
            {
                if (Ca)
                {
                    if (Cl)
                    {
                        if ((SO4))//Ca,Cl,SO4
                        {
                            ret = 26;
                        }
                    }
                }
            }

            // Four-ion sets 27 to 31 go by the one ion left out: SO4, Cl, Ca, Mg, then Na.
            if (Na)
            {
                if (Mg)
                {
                    if (Ca)
                    {
                        if ((Cl && !SO4))//all without S04
                        {
                            ret = 27;
                        }
                    }
                }
            }
            if (Na)
            {
                if (Mg)
                {
                    if (Ca && !Cl)
                    {
                        if ((SO4))//all without Cl
                        {
                            ret = 28;
                        }
                    }
                }
            }
            if (Na)
            {
                if (Mg && !Ca)
                {
                    if (Cl)
                    {
                        if ((SO4))//all without Ca
                        {
                            ret = 29;
                        }
                    }
                }
            }
            if (Na && !Mg)
            {
                if (Ca)
                {
                    if (Cl)
                    {
                        if ((SO4))//all without Mg
                        {
                            ret = 30;
                        }
                    }
                }
            }

            // Code 31 is the only four-ion set without Na.
            if (!Na)
            {
                if (Mg)
                {
                    if (Ca)
                    {
                        if (Cl)
                        {
                            if ((SO4))//all without Na
                            {
                                ret = 31;
                            }
                        }
                    }
                }
            }

            // All five chosen gives 32, the largest raw code.
            if (Na)
            {
                if (Mg)
                {
                    if (Ca)
                    {
                        if (Cl)
                        {
                            if ((SO4))//all
                            {
                                ret = 32;
                            }
                        }
                    }
                }
            }
            // Every combination but the empty one moves up by 2, so results are 1 or 4 to 34: Na
            // with Cl gives 9, returned as 11, and all five give 34.
            if (ret > 1)//none以外はイオン種を追加する
            {
                ret += 2;//Ca,Kの強制計算追加
            }

            return ret;
        }

        /// <summary>
        /// Created by initializers, so both are set on a new instance even though the constructor
        /// does not touch them.
        /// </summary>
        public waterSource WaterSource = new waterSource();
        public waterType WaterType = new waterType();

        /// <summary>
        /// Read only when ChargeBalance is SpecifiedIons.
        /// </summary>
        public bool SpecifiedIons_Sodium;
        public bool SpecifiedIons_Magnesium;
        public bool SpecifiedIons_Calcium;
        public bool SpecifiedIons_Chloride;
        public bool SpecifiedIons_Sulfate;

        public CFeedWaterSource()
        {
            this.SpecifiedIons_Calcium = false;
            this.SpecifiedIons_Chloride = false;
            this.SpecifiedIons_Magnesium = false;
            this.SpecifiedIons_Sodium = false;
            this.SpecifiedIons_Sulfate = false;
            this.TotalDissolvedSolid = 0;
            this.TotalOsmoticPressure = 0;
            this.ChargeBalance = ChargeBalanceType.AllAnions;
        }
    }
}
