/*
 * Checks one stage's simulated results against element and vessel limits and turns each breach
 * into a localized message. warningCheck expands the stage's product list into one entry per
 * element position. It then walks the stage table's per-element lists by the same index and
 * records true or false per check in the table's error lists. Last, it writes the warning flag and
 * messages onto the table and onto the matching stage of the project passed by ref. The class also
 * holds a language folder path and a JSON-based deep copy helper.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using GemBox.Spreadsheet;
using SoltaVo;
using Newtonsoft.Json;

namespace QPlus
{
    public partial class ReportExcelSave
    {
        /// <summary>
        /// Built once from the application base directory with the "MonoBundle/" segment removed,
        /// so the language folder is found beside that folder rather than inside it.
        /// </summary>
        private static string _appPath = System.AppDomain.CurrentDomain.BaseDirectory.Replace("MonoBundle/", "") + "/Resources/data/lang/default/";


        private static double _PageHeightForCut = 35138.0;


        /// <summary>
        /// Copies by writing JSON and reading it back with Json.NET, so only what Json.NET writes
        /// by default (public fields and properties) survives, and a null input comes back as
        /// default(T).
        /// </summary>
        public static T DeepCopy<T>(T other)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(other));
            }
        }

        private void Spreadsheet1_DocumentLoaded(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// Returns each distinct message once, in first-seen order, while errCount counts every
        /// breach including repeats. Every per-element list of the table, and the expanded product
        /// list, must be at least as long as ROFeedFlowList or indexing throws.
        /// </summary>
        public IEnumerable<string> warningCheck(int pi, int si, StageTable st, WarningProperty warning, WarningProperty warning4, ref Project p, SoltaVo.CStage stageForElement, string watertype)
        {
            // A product with Length 3 followed by one with Length 4 gives seven entries: indices 0
            // to 2 for the first, 3 to 6 for the second, lining up with the table's per-element
            // lists.
            var pList = new List<CProduct>();
            foreach(var item in stageForElement.ElementList)
            {
                for (int i = 0; i < item.Length; i++ )
                {
                    pList.Add(item);
                }
            }

            int passNumber = pi;
            int stageId = si;
            List<string> warnings = new List<string>();
            int errCount = 0;

            // Cleared so each run rebuilds the lists from index 0; the feed-flow list relies on
            // its Count matching the current index.
            st.FluxErrList.Clear();
            st.ElementRecoveryErrList.Clear();
            st.PressureDropErrList.Clear();
            st.PolarizationErrList.Clear();
            st.ROFeedFlowErrList.Clear();

            var pername = p.FeedWaterSource.WaterSource.Name;
            // For any pass after the first, messages name "RO Permeate" instead of the feed water
            // source.
            if (passNumber > 0)
            {
                pername = "RO Permeate";
            }

            for (int i = 0; i < st.ROFeedFlowList.Count; i++)
            {
                var pWarning = warning;
                var product = pList[i];

                // Elements of size 4 are judged against the second limit set; every other size
                // uses warning.
                if (product.ElementSize == 4)
                {
                    pWarning = warning4;
                }
                if (st.FluxList[i] > pWarning.MaximumElementFlux)
                {
                    warnings.Add(SoltaVo.Localization.Language.extractText("report.message.flux.over.detail","Element maximum flux (Max {0} {1}) is over for {2}.").Replace("{0}", Math.Round(Q_Conversion.fluxChangeForPrint(pWarning.MaximumElementFlux, p.nowUnit.Flux, false), 1).ToString()).Replace("{1}", p.nowUnit.Flux.ToString()).Replace("{2}", pername));
                    errCount++;
                    st.FluxErrList.Add(true);
                }
                else
                {
                    st.FluxErrList.Add(false);
                }
                // Only a breach is recorded here; the false entry comes after the concentrate
                // check, so each index gets exactly one entry, true if feed flow is too high or
                // concentrate flow too low.
                if (st.ROFeedFlowList[i] > pWarning.MaximumElementFeedFlow)
                {
                    warnings.Add(SoltaVo.Localization.Language.extractText("report.message.recovery.over.detail", "Element maximum feed flow (Max {0} {1}) is over.").Replace("{0}", Math.Round(Q_Conversion.flowChangeForPrint(pWarning.MaximumElementFeedFlow, p.nowUnit.Flow, false), 1).ToString()).Replace("{1}", Q_Conversion.flowConvert(p.nowUnit.Flow)));
                    errCount++;
                    st.ROFeedFlowErrList.Add(true);
                }
                if (st.ElementRecoveryList[i] > pWarning.MaximumElementRecovery)
                {
                    // Recovery counts only once some element up to and including this one has a
                    // flux breach: with flux over only at index 2, recovery breaches at 0 and 1
                    // record false and from 2 on true.
                    if (st.FluxErrList.Where(x => x).Count() > 0)
                    {
                        warnings.Add(SoltaVo.Localization.Language.extractText("report.message.recovery.over.detail2", "Element maximum recovery (Max {0}%) is over for {1}.").Replace("{0}", Math.Round(pWarning.MaximumElementRecovery, 1).ToString()).Replace("{1}", pername));
                        errCount++;
                        st.ElementRecoveryErrList.Add(true);
                    }
                    else
                    {
                        st.ElementRecoveryErrList.Add(false);
                    }
                }
                else
                {
                    st.ElementRecoveryErrList.Add(false);
                }
                if (st.ROFeedFlowList[i] - st.PermeateFlowList[i] < pWarning.MinimumElementConcentrageFlow)
                {
                    warnings.Add(SoltaVo.Localization.Language.extractText("report.message.concmin","Element minimum concentration flow (Min {0} {1}) for {2}.").Replace("{0}", Math.Round(Q_Conversion.flowChangeForPrint(pWarning.MinimumElementConcentrageFlow, p.nowUnit.Flow, false), 1).ToString()).Replace("{1}", Q_Conversion.flowConvert(p.nowUnit.Flow)).Replace("{2}", pername));
                    errCount++;
                    // Adds true only if the feed-flow check above did not already add an entry for
                    // this index.
                    if (st.ROFeedFlowErrList.Count <= i)
                    {
                        st.ROFeedFlowErrList.Add(true);
                    }
                }
                else if (st.ROFeedFlowErrList.Count <= i)
                {
                    st.ROFeedFlowErrList.Add(false);
                }
                if (st.PolarizationList[i] > pWarning.MaxPolarizationIndex)
                {
                    // Reported only on the first pass for non-"roperm" water of type seawaterwell
                    // or seawatersurface, compared case-insensitively; any other case records
                    // false even when the index is over.
                    if (passNumber == 0 && watertype.ToLower() != "roperm")
                    {
                        if (watertype.ToLower() == "seawaterwell" || watertype.ToLower() == "seawatersurface")
                        {
                            warnings.Add(SoltaVo.Localization.Language.extractText("report.message.cconc.over.detail", "Discharge Concentration Polarization (Max {0}) is over for {1}.").Replace("{0}", Math.Round(pWarning.MaxPolarizationIndex, 1).ToString()).Replace("{1}", pername));
                            errCount++;
                            st.PolarizationErrList.Add(true);
                        }
                        else
                        {
                            st.PolarizationErrList.Add(false);
                        }
                            
                    }
                    else
                    {
                        st.PolarizationErrList.Add(false);
                    }
                }
                else
                {
                    st.PolarizationErrList.Add(false);
                }
                if (st.PressuredropList[i] > pWarning.Maximum_P_erElement)
                {
                    warnings.Add(SoltaVo.Localization.Language.extractText("report.message.deltaep.over.detail","Element pressure drop (Max {0} {1}) is over.").Replace("{0}", Math.Round(Q_Conversion.pressureChangeForPrint(pWarning.Maximum_P_erElement, p.nowUnit.Pressure, false), 1).ToString()).Replace("{1}", p.nowUnit.Pressure.ToString()));
                    errCount++;
                    st.PressureDropErrList.Add(true);
                }
                else
                {
                    st.PressureDropErrList.Add(false);
                }
            }
            // Checked once per stage after the loop, always against the general limits and never
            // warning4; it adds a message but no list entry.
            if (st.VesselPressureDrop_psi > warning.Maximum_P_perVessel)
            {
                warnings.Add(SoltaVo.Localization.Language.extractText("report.message.ppvsl.over.detail","Vessel pressure drop (Max {0} {1}) is over.").Replace("{0}", Math.Round(Q_Conversion.pressureChangeForPrint(warning.Maximum_P_perVessel, p.nowUnit.Pressure, false), 1).ToString()).Replace("{1}", p.nowUnit.Pressure.ToString()));
                errCount++;
            }
            // Reset on both table and project stage first, so a stage that warned on an earlier
            // run is cleared when nothing fails now.
            st.isWarning = false;
            st.warningMsgs = new List<string>();
            p.passList[passNumber].StageList[stageId].isWarning = false;
            p.passList[passNumber].StageList[stageId].warningMsgs = new List<string>();
            // The table keeps the full list with repeats; the project stage gets the copy without
            // repeats.
            if (errCount > 0)
            {
                List<string> cwarnings = new List<string>();
                foreach (var str in warnings)
                {
                    if (cwarnings.Where(x => x == str).Count() <= 0)
                    {
                        cwarnings.Add(str);
                    }
                }
                st.isWarning = true;
                st.warningMsgs = warnings;
                p.passList[passNumber].StageList[stageId].isWarning = true;
                p.passList[passNumber].StageList[stageId].warningMsgs = cwarnings;
            }
            // Messages carry no element index, so three elements over the flux limit give three
            // equal strings that collapse to one here.
            var distinctWarnings = new List<string>();
            foreach (var str in warnings)
            {
                if (distinctWarnings.Where(x => x == str).Count() <= 0)
                {
                    distinctWarnings.Add(str);
                }
            }

            return distinctWarnings;
        }

        /// <summary>
        /// Stores the path as given, without checking it.
        /// </summary>
        internal void setPDFImage(string imgPath)
        {
            _pfdImgPath = imgPath;
        }


    }
}
