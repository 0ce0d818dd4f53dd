/*
 * Loads text for Q_Calculate's messages from an XML file and computes summary figures over an
 * array of QFlowComposition entries. SetLanguage copies attributes of one XML element into string
 * fields of the class. The three getIonType methods sort a water analysis into one of three cases:
 * 0 for TDS only, 1 for only Na and Cl, and 2 for anything else. The remaining helpers fold the
 * per-entry values of a QFlowComposition array into single results, mostly averages weighted by
 * each entry's Qp, plus a recovery percentage and an element count. Apart from SetLanguage, which
 * writes the language fields, the methods read only their arguments and keep no state between
 * calls.
 */
using System;
using System.IO;
using System.Xml;
using System.Json;
using Newtonsoft.Json;

namespace SoltaVo
{
    public partial class Q_Calculate
    {
        #region Language

        /// <summary>
        /// Builds a path under the application startup folder and reads the lanStrings/lang element
        /// of that file into the message fields. If the file is absent, nothing is changed and the
        /// fields keep whatever values they already had.
        /// </summary>
        private void SetLanguage()
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();

                // The path is joined by plain string concatenation with a backslash separator, so
                // it is always resolved relative to the folder the executable started from.
                string LangXMLPath = QuasaNor.Application.StartupPath + @"\lang\default\Calculate.xml";

                if (File.Exists(LangXMLPath))
                {
                    // A malformed file makes Load throw, and the catch below reports it like any
                    // other error.
                    xmlDoc.Load(LangXMLPath);
                    // If the element is missing, node is null; if any attribute is missing, its
                    // indexer returns null. Either way the next .Value throws. Fields assigned
                    // before the failing line keep their new text, and later ones keep their old
                    // text.
                    XmlNode node = xmlDoc.SelectSingleNode("lanStrings/lang");
                    _loop500 = node.Attributes["loop500"].Value.ToString();
                    _Proposed_error01 = node.Attributes["Proposed_error01"].Value.ToString();
                    _Proposed_error02 = node.Attributes["Proposed_error02"].Value.ToString();
                    _Proposed_error03 = node.Attributes["Proposed_error03"].Value.ToString();
                    _Proposed_error04 = node.Attributes["Proposed_error04"].Value.ToString();
                    _Proposed_error05 = node.Attributes["Proposed_error05"].Value.ToString();
                    _Proposed_error06 = node.Attributes["Proposed_error06"].Value.ToString();
                    _Proposed_error07 = node.Attributes["Proposed_error07"].Value.ToString();
                    _Insufficient_error01 = node.Attributes["Insufficient_error01"].Value.ToString();
                    _Insufficient_error02 = node.Attributes["Insufficient_error02"].Value.ToString();
                    _Insufficient_error03 = node.Attributes["Insufficient_error03"].Value.ToString();
                    _Insufficient_error04 = node.Attributes["Insufficient_error04"].Value.ToString();
                    _Insufficient_error05 = node.Attributes["Insufficient_error05"].Value.ToString();
                    _Insufficient_error06 = node.Attributes["Insufficient_error06"].Value.ToString();
                    _Insufficient_error07 = node.Attributes["Insufficient_error07"].Value.ToString();
                    _moreInformationFlowinformation = node.Attributes["moreInformationFlowinformation"].Value.ToString();
                    _moreInformationWatersource = node.Attributes["moreInformationWatersource"].Value.ToString();
                    _moreInformationProductinformation = node.Attributes["moreInformationProductinformation"].Value.ToString();
                    _moreInformationWatertype = node.Attributes["moreInformationWatertype"].Value.ToString();
                    _moreInformation = node.Attributes["moreInformation"].Value.ToString();
                }
            }
            catch (Exception ex)
            {
                // The error is shown to the user and not rethrown, so the caller carries on with
                // whatever strings were loaded up to that point.
                MessageBox.Show(ex.Message);
                return;
            }

        }

        #endregion

        /******************** Calcucate part ********************/
        #region Calc Type

        private int getIonType3(_Ioncomposition per)
        {
            // Case 0 needs a nonzero TDS with every listed ion at zero, meaning only the total was
            // entered; pH is not examined. Example: TDS 500 with all ions 0 returns 0. TDS 0 with
            // all ions 0 fails this test and the next one, so it returns 2.
            if (per.TDS != 0 &&
                per.NH4 == 0 &&
                per.Na == 0 &&
                per.K == 0 &&
                per.Mg == 0 &&
                per.Ca == 0 &&
                per.Sr == 0 &&
                per.Ba == 0 &&
                per.Fe == 0 &&
                per.F == 0 &&
                per.Cl == 0 &&
                per.SO4 == 0 &&
                per.NO3 == 0 &&
                per.Br == 0 &&
                per.CO3 == 0 &&
                per.HCO3 == 0 &&
                per.B == 0 &&
                per.PO4 == 0 &&
                per.SiO2 == 0)
            {
                return 0;
            }

            // Case 1 needs Na and Cl both nonzero and every other listed ion zero, and TDS is not
            // checked here. So TDS 500, Na 190 and Cl 310 returns 1. One extra nonzero ion, such
            // as K 5, makes it fall through to 2.
            if (per.NH4 == 0 &&
                per.Na != 0 &&
                per.K == 0 &&
                per.Mg == 0 &&
                per.Ca == 0 &&
                per.Sr == 0 &&
                per.Ba == 0 &&
                per.Fe == 0 &&
                per.F == 0 &&
                per.Cl != 0 &&
                per.SO4 == 0 &&
                per.NO3 == 0 &&
                per.Br == 0 &&
                per.CO3 == 0 &&
                per.HCO3 == 0 &&
                per.B == 0 &&
                per.PO4 == 0 &&
                per.SiO2 == 0)
            {
                return 1;
            }

            return 2;
        }

        /// <summary>
        /// Runs the same three tests in the same order as getIonType3, so both methods return the
        /// same 0, 1 or 2 for any _Ioncomposition.
        /// </summary>
        private int getIonType2(_Ioncomposition per)
        {
            if (per.TDS != 0 &&
                per.NH4 == 0 &&
                per.Na == 0 &&
                per.K == 0 &&
                per.Mg == 0 &&
                per.Ca == 0 &&
                per.Sr == 0 &&
                per.Ba == 0 &&
                per.Fe == 0 &&
                per.F == 0 &&
                per.Cl == 0 &&
                per.SO4 == 0 &&
                per.NO3 == 0 &&
                per.Br == 0 &&
                per.CO3 == 0 &&
                per.HCO3 == 0 &&
                per.B == 0 &&
                per.PO4 == 0 &&
                per.SiO2 == 0)
            {
                return 0;
            }
            if (per.NH4 == 0 &&
                per.Na != 0 &&
                per.K == 0 &&
                per.Mg == 0 &&
                per.Ca == 0 &&
                per.Sr == 0 &&
                per.Ba == 0 &&
                per.Fe == 0 &&
                per.F == 0 &&
                per.Cl != 0 &&
                per.SO4 == 0 &&
                per.NO3 == 0 &&
                per.Br == 0 &&
                per.CO3 == 0 &&
                per.HCO3 == 0 &&
                per.B == 0 &&
                per.PO4 == 0 &&
                per.SiO2 == 0)
            {
                return 1;
            }

            return 2;
        }

        /// <summary>
        /// Classifies a waterType by its ppm values, but unlike getIonType2 and getIonType3, any
        /// nonzero TDS returns 0 at once, whatever the ions hold. So TDS 500 with only Na and Cl
        /// set gives 0 here and 1 from the other two.
        /// </summary>
        private int getIonType(waterType wt)
        {
            if (wt.TDS.ppm != 0)
            {
                return 0;
            }
            else
            {
                // TDS is already zero in this branch, so 1 means only Na and Cl were entered.
                // Every other mix, including an analysis that is all zeros, returns 2.
                if (wt.TDS.ppm == 0 &&
                    wt.NH4.ppm == 0 &&
                    wt.Na.ppm != 0 &&
                    wt.K.ppm == 0 &&
                    wt.Mg.ppm == 0 &&
                    wt.Ca.ppm == 0 &&
                    wt.Sr.ppm == 0 &&
                    wt.Ba.ppm == 0 &&
                    wt.Fe.ppm == 0 &&
                    wt.F.ppm == 0 &&
                    wt.Cl.ppm != 0 &&
                    wt.SO4.ppm == 0 &&
                    wt.NO3.ppm == 0 &&
                    wt.Br.ppm == 0 &&
                    wt.CO3.ppm == 0 &&
                    wt.HCO3.ppm == 0 &&
                    wt.B.ppm == 0 &&
                    wt.PO4.ppm == 0 &&
                    wt.SiO2.ppm == 0)
                {
                    return 1;
                }
                return 2;
            }
        }

        /// <summary>
        /// Returns the Qp-weighted mean of NNDP_double: sum(NNDP_double × Qp) / sum(Qp). Example:
        /// NNDP 10 with Qp 100 and NNDP 20 with Qp 300 gives (1000 + 6000) / 400 = 17.5. An empty
        /// array or a total Qp of zero divides 0 by 0 and returns NaN.
        /// </summary>
        private double getAverageNDP(QFlowComposition[] qFCA)
        {
            double tempSums = 0;
            double tempM = 0;
            foreach (QFlowComposition qFC in qFCA)
            {
                tempSums += qFC.NNDP_double * qFC.Qp;
                tempM += qFC.Qp;
            }
            return tempSums / tempM;
        }

        /// <summary>
        /// Adds _No.H × _No.M for every entry and returns the total as text. For example, entries
        /// with H 2, M 6 and H 1, M 6 give "18", and an empty array gives "0".
        /// </summary>
        private string getNumberOfElementsCount(QFlowComposition[] qFCA)
        {
            int tempH = 0;
            foreach (QFlowComposition qFC in qFCA)
            {
                tempH += qFC._No.H * qFC._No.M;
            }
            return tempH.ToString();
        }

        /// <summary>
        /// Measures each entry in the last row of its Jf table, taking column 0 minus column _No.M
        /// and scaling by _No.H. The sum is then given as a percentage of the first entry's
        /// column-0 value times its H. Example: a first entry with 100 and 55 and H 2 adds 90, and
        /// a second with 55 and 30 and H 1 adds 25, so the result is 115 / 200 × 100 = 57.5.
        /// </summary>
        private double getTRec(QFlowComposition[] qFCA)
        {
            double sums = 0;
            double _m = 0;

            foreach (QFlowComposition qFC in qFCA)
            {
                // GetLength(0) - 1 is the index of the last row. _No.M must be a valid column
                // index of that entry's Jf, or the access throws IndexOutOfRangeException.
                sums += (qFC.Jf[qFC.Jf.GetLength(0) - 1, 0] - qFC.Jf[qFC.Jf.GetLength(0) - 1, qFC._No.M]) * qFC._No.H;
            }

            // qFCA[0] is read directly, so an empty array throws here. The first entry's column-0
            // value is the single base that every entry's difference is measured against.
            _m = qFCA[0].Jf[qFCA[0].Jf.GetLength(0) - 1, 0] * qFCA[0]._No.H;
            return (sums / _m) * 100;
        }

        /// <summary>
        /// Each pass overwrites _m instead of adding to it, so the result comes from the last entry
        /// alone: its last-row Jf value in column _No.M times its H. An empty array returns 0.
        /// </summary>
        private double getQc1(QFlowComposition[] qFCA)
        {
            double _m = 0;

            foreach(QFlowComposition qFC in qFCA)
            {
                _m = qFC.Jf[qFC.Jf.GetLength(0) - 1, qFC._No.M] * qFC._No.H;
            }
            return _m;
        }

        /// <summary>
        /// Returns the Qp-weighted mean of one field of each entry's Per composition, chosen by
        /// ionType; every case runs the same loop over a different field. Example for Na: Per.Na 4
        /// with Qp 300 and Per.Na 8 with Qp 100 gives (1200 + 800) / 400 = 5. pH is weighted in the
        /// same linear way as the ions.
        /// </summary>
        private double getIonCompositionPermeate(QFlowComposition[] qFCA, IonType ionType)
        {
            double sums = 0;
            double _m = 0;

            switch (ionType)
            {
                case IonType.NH4:
                    foreach (QFlowComposition qFC in qFCA)
                    {
                        sums += qFC.Per.NH4 * qFC.Qp;
                        _m += qFC.Qp;
                    }
                    break;
                case IonType.Na:
                    foreach (QFlowComposition qFC in qFCA)
                    {
                        sums += qFC.Per.Na * qFC.Qp;
                        _m += qFC.Qp;
                    }
                    break;
                case IonType.K:
                    foreach (QFlowComposition qFC in qFCA)
                    {
                        sums += qFC.Per.K * qFC.Qp;
                        _m += qFC.Qp;
                    }
                    break;
                case IonType.Mg:
                    foreach (QFlowComposition qFC in qFCA)
                    {
                        sums += qFC.Per.Mg * qFC.Qp;
                        _m += qFC.Qp;
                    }
                    break;
                case IonType.Ca:
                    foreach (QFlowComposition qFC in qFCA)
                    {
                        sums += qFC.Per.Ca * qFC.Qp;
                        _m += qFC.Qp;
                    }
                    break;
                case IonType.Sr:
                    foreach (QFlowComposition qFC in qFCA)
                    {
                        sums += qFC.Per.Sr * qFC.Qp;
                        _m += qFC.Qp;
                    }
                    break;
                case IonType.Ba:
                    foreach (QFlowComposition qFC in qFCA)
                    {
                        sums += qFC.Per.Ba * qFC.Qp;
                        _m += qFC.Qp;
                    }
                    break;
                case IonType.Fe:
                    foreach (QFlowComposition qFC in qFCA)
                    {
                        sums += qFC.Per.Fe * qFC.Qp;
                        _m += qFC.Qp;
                    }
                    break;
                case IonType.F:
                    foreach (QFlowComposition qFC in qFCA)
                    {
                        sums += qFC.Per.F * qFC.Qp;
                        _m += qFC.Qp;
                    }
                    break;
                case IonType.Cl:
                    foreach (QFlowComposition qFC in qFCA)
                    {
                        sums += qFC.Per.Cl * qFC.Qp;
                        _m += qFC.Qp;
                    }
                    break;
                case IonType.SO4:
                    foreach (QFlowComposition qFC in qFCA)
                    {
                        sums += qFC.Per.SO4 * qFC.Qp;
                        _m += qFC.Qp;
                    }
                    break;
                case IonType.NO3:
                    foreach (QFlowComposition qFC in qFCA)
                    {
                        sums += qFC.Per.NO3 * qFC.Qp;
                        _m += qFC.Qp;
                    }
                    break;
                case IonType.Br:
                    foreach (QFlowComposition qFC in qFCA)
                    {
                        sums += qFC.Per.Br * qFC.Qp;
                        _m += qFC.Qp;
                    }
                    break;
                case IonType.CO3:
                    foreach (QFlowComposition qFC in qFCA)
                    {
                        sums += qFC.Per.CO3 * qFC.Qp;
                        _m += qFC.Qp;
                    }
                    break;
                case IonType.HCO3:
                    foreach (QFlowComposition qFC in qFCA)
                    {
                        sums += qFC.Per.HCO3 * qFC.Qp;
                        _m += qFC.Qp;
                    }
                    break;
                case IonType.B:
                    foreach (QFlowComposition qFC in qFCA)
                    {
                        sums += qFC.Per.B * qFC.Qp;
                        _m += qFC.Qp;
                    }
                    break;
                case IonType.PO4:
                    foreach (QFlowComposition qFC in qFCA)
                    {
                        sums += qFC.Per.PO4 * qFC.Qp;
                        _m += qFC.Qp;
                    }
                    break;
                case IonType.SiO2:
                    foreach (QFlowComposition qFC in qFCA)
                    {
                        sums += qFC.Per.SiO2 * qFC.Qp;
                        _m += qFC.Qp;
                    }
                    break;
                case IonType.TDS:
                    foreach (QFlowComposition qFC in qFCA)
                    {
                        sums += qFC.Per.TDS * qFC.Qp;
                        _m += qFC.Qp;
                    }
                    break;
                case IonType.pH:
                    foreach (QFlowComposition qFC in qFCA)
                    {
                        sums += qFC.Per.pH * qFC.Qp;
                        _m += qFC.Qp;
                    }
                    break;
            }
            // An ionType with no case here leaves both totals at 0, as does an empty array or a
            // total Qp of zero. In all of these cases 0 / 0 returns NaN.
            return sums / _m;
        }

        /// <summary>
        /// Computes the same Qp-weighted mean as getIonCompositionPermeate, but reads each entry's
        /// Conc composition instead of Per, still weighted by Qp. There is no pH case, so
        /// IonType.pH leaves both totals at zero and returns NaN.
        /// </summary>
        private double getIonCompositionConc(QFlowComposition[] qFCA, IonType ionType)
        {
            double sums = 0;
            double _m = 0;

            switch (ionType)
            {
                case IonType.NH4:
                    foreach (QFlowComposition qFC in qFCA)
                    {
                        sums += qFC.Conc.NH4 * qFC.Qp;
                        _m += qFC.Qp;
                    }
                    break;
                case IonType.Na:
                    foreach (QFlowComposition qFC in qFCA)
                    {
                        sums += qFC.Conc.Na * qFC.Qp;
                        _m += qFC.Qp;
                    }
                    break;
                case IonType.K:
                    foreach (QFlowComposition qFC in qFCA)
                    {
                        sums += qFC.Conc.K * qFC.Qp;
                        _m += qFC.Qp;
                    }
                    break;
                case IonType.Mg:
                    foreach (QFlowComposition qFC in qFCA)
                    {
                        sums += qFC.Conc.Mg * qFC.Qp;
                        _m += qFC.Qp;
                    }
                    break;
                case IonType.Ca:
                    foreach (QFlowComposition qFC in qFCA)
                    {
                        sums += qFC.Conc.Ca * qFC.Qp;
                        _m += qFC.Qp;
                    }
                    break;
                case IonType.Sr:
                    foreach (QFlowComposition qFC in qFCA)
                    {
                        sums += qFC.Conc.Sr * qFC.Qp;
                        _m += qFC.Qp;
                    }
                    break;
                case IonType.Ba:
                    foreach (QFlowComposition qFC in qFCA)
                    {
                        sums += qFC.Conc.Ba * qFC.Qp;
                        _m += qFC.Qp;
                    }
                    break;
                case IonType.Fe:
                    foreach (QFlowComposition qFC in qFCA)
                    {
                        sums += qFC.Conc.Fe * qFC.Qp;
                        _m += qFC.Qp;
                    }
                    break;
                case IonType.F:
                    foreach (QFlowComposition qFC in qFCA)
                    {
                        sums += qFC.Conc.F * qFC.Qp;
                        _m += qFC.Qp;
                    }
                    break;
                case IonType.Cl:
                    foreach (QFlowComposition qFC in qFCA)
                    {
                        sums += qFC.Conc.Cl * qFC.Qp;
                        _m += qFC.Qp;
                    }
                    break;
                case IonType.SO4:
                    foreach (QFlowComposition qFC in qFCA)
                    {
                        sums += qFC.Conc.SO4 * qFC.Qp;
                        _m += qFC.Qp;
                    }
                    break;
                case IonType.NO3:
                    foreach (QFlowComposition qFC in qFCA)
                    {
                        sums += qFC.Conc.NO3 * qFC.Qp;
                        _m += qFC.Qp;
                    }
                    break;
                case IonType.Br:
                    foreach (QFlowComposition qFC in qFCA)
                    {
                        sums += qFC.Conc.Br * qFC.Qp;
                        _m += qFC.Qp;
                    }
                    break;
                case IonType.CO3:
                    foreach (QFlowComposition qFC in qFCA)
                    {
                        sums += qFC.Conc.CO3 * qFC.Qp;
                        _m += qFC.Qp;
                    }
                    break;
                case IonType.HCO3:
                    foreach (QFlowComposition qFC in qFCA)
                    {
                        sums += qFC.Conc.HCO3 * qFC.Qp;
                        _m += qFC.Qp;
                    }
                    break;
                case IonType.B:
                    foreach (QFlowComposition qFC in qFCA)
                    {
                        sums += qFC.Conc.B * qFC.Qp;
                        _m += qFC.Qp;
                    }
                    break;
                case IonType.PO4:
                    foreach (QFlowComposition qFC in qFCA)
                    {
                        sums += qFC.Conc.PO4 * qFC.Qp;
                        _m += qFC.Qp;
                    }
                    break;
                case IonType.SiO2:
                    foreach (QFlowComposition qFC in qFCA)
                    {
                        sums += qFC.Conc.SiO2 * qFC.Qp;
                        _m += qFC.Qp;
                    }
                    break;
                case IonType.TDS:
                    foreach (QFlowComposition qFC in qFCA)
                    {
                        sums += qFC.Conc.TDS * qFC.Qp;
                        _m += qFC.Qp;
                    }
                    break;
            }
            return sums / _m;
        }

        #endregion
    }
}
