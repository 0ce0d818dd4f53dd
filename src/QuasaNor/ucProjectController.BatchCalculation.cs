/*
 * Runs batch calculations on the open project and checks results for negative values.
 * startCalculate either sweeps one design input or walks seven preset cases. A sweep covers feed
 * temperature, feed pH, membrane age or first-pass permeate flow, from a start point to an end
 * point by an increment. For each value it writes into _Project, builds an .xlsx path under the
 * chosen folder, hands it to START_CALCULATION and reports progress to the batch window. _Project
 * is deep-copied first and the copy is put back at the end, dropping the sweep's edits. The
 * ionCheck overloads, checkIonList and CheckProjectResultIonCheck20201227 return false as soon as
 * a checked value is below zero.
 */
using System;
using System.Collections.Generic;

using Foundation;
using AppKit;
using CoreGraphics;
using System.Json;
using System.Runtime.InteropServices;
using System.IO;
using QuasaNor;

using System.Diagnostics;
using System.Security.Policy;
using System.Linq;
using SoltaVo;
using System.Security.Principal;

namespace QuasaNor
{
    public partial class ucProjectController : NSViewController
    {
        /// <summary>
        /// Removes "MonoBundle/" from the assembly's base directory and appends "/Resources/data/",
        /// so the path points at a Resources/data folder under the parent of that directory.
        /// </summary>
        private static string _appPath = AppDomain.CurrentDomain.BaseDirectory.Replace("MonoBundle/", "") + "/Resources/data/";


        private void showReportButton()
        {
        }

        private delegate void showReportButtonDelegate();

        /// <summary>
        /// Returns false at the first negative value found in any pass export. It checks each flow
        /// composition's Conc, AdjFeed and Per ions, then every per-element stage figure. Empty
        /// lists pass, so a project with no exports returns true.
        /// </summary>
        private bool CheckProjectResultIonCheck20201227(Project project)
        {
            foreach (ProjectExportData list in project.passExportList)
            {
                foreach (QFlowComposition table in list.QFlowDataList)
                {
                    bool b = ionCheck(table.Conc);
                    bool b1 = ionCheck(table.AdjFeed);
                    bool b2 = ionCheck(table.Per);
                    if (!b || !b1 || !b2)
                        return false;
                }

                foreach (StageTable table in list.stageTableList)
                {
                    // ROFeedFlowList sets the element count, and the eight other lists are read at
                    // the same index. Each must be at least that long, or the indexer throws
                    // ArgumentOutOfRangeException.
                    for (int i = 0; i < table.ROFeedFlowList.Count; i++)
                    {
                        if (table.ROFeedFlowList[i] < 0)
                            return false;
                        if (table.PermeateFlowList[i] < 0)
                            return false;
                        if (table.FluxList[i] < 0)
                            return false;
                        if (table.ElementRecoveryList[i] < 0)
                            return false;
                        if (table.PressuredropList[i] < 0)
                            return false;
                        if (table.NetDrivingPressureList[i] < 0)
                            return false;
                        if (table.PolarizationList[i] < 0)
                            return false;
                        if (table.FeedSalinityList[i] < 0)
                            return false;
                        if (table.PermeateSalinityList[i] < 0)
                            return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Tests all twenty fields of one composition, pH and TDS included, in a fixed order and
        /// stops at the first negative one. Zero counts as valid; only values below zero fail.
        /// </summary>
        private bool ionCheck(_Ioncomposition data)
        {
            if (data.B < 0)
                return false;
            if (data.Ba < 0)
                return false;
            if (data.Br < 0)
                return false;
            if (data.Ca < 0)
                return false;
            if (data.Cl < 0)
                return false;
            if (data.CO3 < 0)
                return false;
            if (data.F < 0)
                return false;
            if (data.Fe < 0)
                return false;
            if (data.HCO3 < 0)
                return false;
            if (data.K < 0)
                return false;
            if (data.Mg < 0)
                return false;
            if (data.Na < 0)
                return false;
            if (data.NH4 < 0)
                return false;
            if (data.NO3 < 0)
                return false;
            if (data.pH < 0)
                return false;
            if (data.PO4 < 0)
                return false;
            if (data.SiO2 < 0)
                return false;
            if (data.SO4 < 0)
                return false;
            if (data.Sr < 0)
                return false;
            if (data.TDS < 0)
                return false;
            return true;
        }


        /// <summary>
        /// Same twenty checks for _AdjFeed. Both overloads must list the same fields to give the
        /// same verdict on equivalent data.
        /// </summary>
        private bool ionCheck(_AdjFeed data)
        {
            if (data.B < 0)
                return false;
            if (data.Ba < 0)
                return false;
            if (data.Br < 0)
                return false;
            if (data.Ca < 0)
                return false;
            if (data.Cl < 0)
                return false;
            if (data.CO3 < 0)
                return false;
            if (data.F < 0)
                return false;
            if (data.Fe < 0)
                return false;
            if (data.HCO3 < 0)
                return false;
            if (data.K < 0)
                return false;
            if (data.Mg < 0)
                return false;
            if (data.Na < 0)
                return false;
            if (data.NH4 < 0)
                return false;
            if (data.NO3 < 0)
                return false;
            if (data.pH < 0)
                return false;
            if (data.PO4 < 0)
                return false;
            if (data.SiO2 < 0)
                return false;
            if (data.SO4 < 0)
                return false;
            if (data.Sr < 0)
                return false;
            if (data.TDS < 0)
                return false;
            return true;
        }

        /// <summary>
        /// Narrower check of one export. Only the Per composition of each flow entry is tested, on
        /// the same twenty fields; Conc, AdjFeed and the stage tables are not read. An empty
        /// QFlowDataList returns true.
        /// </summary>
        private bool checkIonList(ProjectExportData senderdata)
        {
            foreach (var item in senderdata.QFlowDataList)
            {
                if (item.Per.B < 0)
                    return false;
                if (item.Per.Ba < 0)
                    return false;
                if (item.Per.Br < 0)
                    return false;
                if (item.Per.Ca < 0)
                    return false;
                if (item.Per.Cl < 0)
                    return false;
                if (item.Per.CO3 < 0)
                    return false;
                if (item.Per.F < 0)
                    return false;
                if (item.Per.Fe < 0)
                    return false;
                if (item.Per.HCO3 < 0)
                    return false;
                if (item.Per.K < 0)
                    return false;
                if (item.Per.Mg < 0)
                    return false;
                if (item.Per.Na < 0)
                    return false;
                if (item.Per.NH4 < 0)
                    return false;
                if (item.Per.NO3 < 0)
                    return false;
                if (item.Per.pH < 0)
                    return false;
                if (item.Per.PO4 < 0)
                    return false;
                if (item.Per.SiO2 < 0)
                    return false;
                if (item.Per.SO4 < 0)
                    return false;
                if (item.Per.Sr < 0)
                    return false;
                if (item.Per.TDS < 0)
                    return false;
            }
            return true;
        }

        private delegate void showCancelStateDelegate();


        private void showCancelState()
        {
        }

        /// <summary>
        /// Needs a non-empty _Project.fileName, since FileInfo throws on an empty path. It also
        /// needs at least three entries in passList and _windowBatchCalculation set. selectedPath
        /// is the output folder; each run's file path is selectedPath, a "/", then the generated
        /// name.
        /// </summary>
        public void startCalculate(string batchType, string selectedPath)
        {
            List<string> printList = new List<string>();
            // Snapshot taken before any edit. Every branch below changes _Project in place, and
            // the snapshot replaces it after the sweep to undo those changes.
            Project myProject = DeepCopy(_Project);
            double startTemp = _Project.DesignCondition.temperature;
            double startpH = _Project.DesignCondition.ph;
            string startTDS = _Project.FeedWaterSource.WaterType.Name;
            double startMemage1 = _Project.passList[0].MembraneAge;
            double startMemage2 = _Project.passList[1].MembraneAge;
            double startMemage3 = _Project.passList[2].MembraneAge;
            double startFlow1 = _Project.passList[0].FeedFlow;
            double startFlow2 = _Project.passList[1].FeedFlow;
            double startFlow3 = _Project.passList[2].FeedFlow;

            // totalcounter is the planned run count sent to the progress bar. counter is the
            // number of runs reported so far, and fileCounter counts runs started.
            int totalcounter = 0;
            int counter = 0;
            int fileCounter = 0;


            FileInfo f = new FileInfo(_Project.fileName);
            string filename = f.Name.Substring(0, f.Name.Length - 6);
            f = null;


            // CalculationType chooses the mode. A value other than Normal or Specific writes no
            // files but still reaches the restore and the finished message.
            switch (_Project.batchCalculation.CalculationType)
            {
                case BatchCalculationType.Normal:
                    #region normal
                    // Shared by the four sweeps. For temperature and flow they hold display-unit
                    // values, not stored ones.
                    double start = 0;
                    double end = 0;
                    double incerment = 0;

                    // nomalCaseType picks which input the Normal mode sweeps. An unlisted value
                    // writes nothing and falls through to the restore.
                    switch (_Project.batchCalculation.nomalCaseType)
                    {
                        case NomalCaseType.Temp:
                            // Stored temperatures are in Celsius. In Fahrenheit mode the bounds
                            // are converted so the loop steps in display units, while the
                            // increment is taken as stored without conversion.
                            if (_Project.nowUnit.temperature == TempType.C)
                            {
                                start = _Project.batchCalculation.StartPoint.FeedTemperature;
                                end = _Project.batchCalculation.EndPoint.FeedTemperature;
                            }
                            else
                            {
                                start = Q_Conversion.CtoF(_Project.batchCalculation.StartPoint.FeedTemperature);
                                end = Q_Conversion.CtoF(_Project.batchCalculation.EndPoint.FeedTemperature);
                            }
                            incerment = _Project.batchCalculation.Increment.FeedTemperature;
                            try
                            {
                                // Planned steps are round((end − start) / increment), plus one for
                                // the start point. For example, 10 to 21 by 5 gives 2.2, which
                                // rounds to 2, so 3 runs are planned; Math.Round sends halves to
                                // even, so 2.5 would also give 2. A zero increment yields an
                                // infinite or NaN quotient whose text int.Parse rejects. The catch
                                // then shows _BatchCalculation, clears the loading state and
                                // returns before _Project is touched.
                                totalcounter = int.Parse(Math.Round((end - start) / incerment, 0).ToString());
                            }
                            catch
                            {
                                MessageBox.Show(_BatchCalculation);
                                _windowBatchCalculation.clearLoading();
                                return;
                            }

                            totalcounter++;
                            counter = 0;

                            double lastInv1 = 0;
                            // Steps from start while i stays at or below end. With 10 to 21 by 5
                            // it runs at 10, 15 and 20, and it stops when i reaches 25.
                            for (double i = start; i <= end; )
                            {
                                fileCounter++;
                                // Each display-unit value is turned back into Celsius before it is
                                // stored as the design temperature.
                                if (_Project.nowUnit.temperature == TempType.C)
                                    _Project.DesignCondition.temperature = i;
                                else
                                    _Project.DesignCondition.temperature = Q_Conversion.FtoC(i);
                                String temp = String.Empty;
                                // Temperature label for the file name, in the display unit. In
                                // Fahrenheit mode the stored Celsius value is converted back for
                                // the text.
                                if (_Project.nowUnit.temperature == TempType.C)
                                    temp = _Project.DesignCondition.temperature.ToString() + "℃";
                                else
                                    temp = (Q_Conversion.CtoF(_Project.DesignCondition.temperature).ToString() + "℉");
                                // Project name and case each get a trailing underscore. It is
                                // dropped when the name is empty or null, so the file name does
                                // not start with a bare "_".
                                string prefix = _Project.ProjectName + "_";
                                if (prefix == "_")
                                {
                                    prefix = "";
                                }
                                string postfix = _Project.ProjectCase + "_";
                                if (postfix == "_")
                                {
                                    postfix = "";
                                }
                                // Pattern: [name_][case_] water type _ temperature _ pH "pH_"
                                // first-pass age "Yr_" first-pass recovery "%.xlsx". For example,
                                // name "P", an empty case, 25 ℃, pH 7, age 0 and recovery 75 give
                                // "P_", then the water type, then "_25℃_7pH_0Yr_75%.xlsx".
                                string saveFilename = prefix + postfix + _Project.FeedWaterSource.WaterType.Name + "_" + temp + "_" + _Project.DesignCondition.ph + "pH_" + _Project.passList[0].MembraneAge + "Yr_" + _Project.passList[0].Recovery + "%.xlsx";
                                // A "/" inside any part would act as a folder separator in the
                                // path. It is replaced before the output folder is prepended.
                                saveFilename = saveFilename.Replace("/", "_");
                                {
                                    string tempselectedPath = selectedPath;
                                    tempselectedPath += "/";
                                    saveFilename = tempselectedPath + saveFilename;
                                }

                                printList.Add(saveFilename);

                                // START_CALCULATION gets only the path. It works from the current
                                // _Project, so all edits for this run must be made before this
                                // call.
                                START_CALCULATION(saveFilename);
                                i = i + incerment;
                                // lastInv1 ends one increment past the last run; in the example
                                // above it is 25.
                                lastInv1 = i;
                                counter++;
                                _windowBatchCalculation.updateProgress(totalcounter, counter);

                            }
                            // If the last run fell short of end, one more run is made at exactly
                            // end. With 10 to 21 by 5, 25 − 5 = 20 ≠ 21, so a fourth run uses 21.
                            // With 10 to 20 by 5 the check gives 20 and no extra run is made. When
                            // start exceeds end the loop never runs and lastInv1 stays 0, so this
                            // makes a single run at end unless end equals minus the increment.
                            if (lastInv1 - incerment != end)
                            {
                                fileCounter++;
                                if (_Project.nowUnit.temperature == TempType.C)
                                    _Project.DesignCondition.temperature = end;
                                else
                                    _Project.DesignCondition.temperature = Q_Conversion.FtoC(end);

                                String temp = String.Empty;
                                if (_Project.nowUnit.temperature == TempType.C)
                                    temp = _Project.DesignCondition.temperature.ToString() + "℃";
                                else
                                    temp = (Q_Conversion.CtoF(_Project.DesignCondition.temperature).ToString() + "℉");
                                string prefix = _Project.ProjectName + "_";
                                if (prefix == "_")
                                {
                                    prefix = "";
                                }
                                string postfix = _Project.ProjectCase + "_";
                                if (postfix == "_")
                                {
                                    postfix = "";
                                }
                                string saveFilename = prefix + postfix + _Project.FeedWaterSource.WaterType.Name + "_" + temp + "_" + _Project.DesignCondition.ph + "pH_" + _Project.passList[0].MembraneAge + "Yr_" + _Project.passList[0].Recovery + "%.xlsx";
                                saveFilename = saveFilename.Replace("/", "_");
                                {
                                    string tempselectedPath = selectedPath;
                                    tempselectedPath += "/";
                                    saveFilename = tempselectedPath + saveFilename;
                                }

                                MessageBox.Show(saveFilename);
                                printList.Add(saveFilename);
                                START_CALCULATION(saveFilename);
                                _windowBatchCalculation.updateProgress(totalcounter, counter);
                            }
                            break;
                        // pH has no unit conversion, so the bounds and increment are used exactly
                        // as stored.
                        case NomalCaseType.pH:
                            start = _Project.batchCalculation.StartPoint.FeedpH;
                            end = _Project.batchCalculation.EndPoint.FeedpH;
                            incerment = _Project.batchCalculation.Increment.FeedpH;
                            // Same step count as the temperature sweep: the rounded quotient plus
                            // one.
                            totalcounter = int.Parse(Math.Round((end - start) / incerment, 0).ToString());
                            totalcounter++;
                            counter = 0;
                            double lastInv2 = 0;
                            for (double i = start; i <= end; )
                            {
                                fileCounter++;

                                _Project.DesignCondition.ph = i;
                                String temp = String.Empty;
                                if (_Project.nowUnit.temperature == TempType.C)
                                    temp = _Project.DesignCondition.temperature.ToString() + "℃";
                                else
                                    temp = (Q_Conversion.CtoF(_Project.DesignCondition.temperature).ToString() + "℉");
                                string prefix = _Project.ProjectName + "_";
                                if (prefix == "_")
                                {
                                    prefix = "";
                                }
                                string postfix = _Project.ProjectCase + "_";
                                if (postfix == "_")
                                {
                                    postfix = "";
                                }
                                string saveFilename = prefix + postfix + _Project.FeedWaterSource.WaterType.Name + "_" + temp + "_" + _Project.DesignCondition.ph + "pH_" + _Project.passList[0].MembraneAge + "Yr_" + _Project.passList[0].Recovery + "%.xlsx";
                                saveFilename = saveFilename.Replace("/", "_");
                                {
                                    string tempselectedPath = selectedPath;
                                    tempselectedPath += "/";
                                    saveFilename = tempselectedPath + saveFilename;
                                }

                                printList.Add(saveFilename);
                                START_CALCULATION(saveFilename);
                                i = i + incerment;
                                lastInv2 = i;
                                counter++;
                                _windowBatchCalculation.updateProgress(totalcounter, counter);
                            }
                            // Same end-point top-up as the temperature sweep, applied to the
                            // design pH.
                            if (lastInv2 - incerment != end)
                            {
                                fileCounter++;
                                _Project.DesignCondition.ph = end;
                                String temp = String.Empty;
                                if (_Project.nowUnit.temperature == TempType.C)
                                    temp = _Project.DesignCondition.temperature.ToString() + "℃";
                                else
                                    temp = (Q_Conversion.CtoF(_Project.DesignCondition.temperature).ToString() + "℉");
                                string prefix = _Project.ProjectName + "_";
                                if (prefix == "_")
                                {
                                    prefix = "";
                                }
                                string postfix = _Project.ProjectCase + "_";
                                if (postfix == "_")
                                {
                                    postfix = "";
                                }
                                string saveFilename = prefix + postfix + _Project.FeedWaterSource.WaterType.Name + "_" + temp + "_" + _Project.DesignCondition.ph + "pH_" + _Project.passList[0].MembraneAge + "Yr_" + _Project.passList[0].Recovery + "%.xlsx";
                                saveFilename = saveFilename.Replace("/", "_");
                                {
                                    string tempselectedPath = selectedPath;
                                    tempselectedPath += "/";
                                    saveFilename = tempselectedPath + saveFilename;
                                }

                                printList.Add(saveFilename);
                                START_CALCULATION(saveFilename);
                                counter++;
                                _windowBatchCalculation.updateProgress(totalcounter, counter);
                            }
                            break;
                        // Only the first pass's start, end and increment drive the loop. Passes 2
                        // and 3 begin at their own start points and advance by the first pass's
                        // increment on every run; their end points are never read. For example,
                        // starts 0, 2 and 4 with increment 1 give ages (0,2,4), then (1,3,5), and
                        // so on.
                        case NomalCaseType.MembrageAge:
                            start = _Project.batchCalculation.StartPoint.MembraneAge_1stPass;
                            double start2 = _Project.batchCalculation.StartPoint.MembraneAge_2ndPass;
                            double start3 = _Project.batchCalculation.StartPoint.MembraneAge_3rdPass;
                            end = _Project.batchCalculation.EndPoint.MembraneAge_1stPass;
                            incerment = _Project.batchCalculation.Increment.MembraneAge_1stPass;
                            totalcounter = int.Parse(Math.Round((end - start) / incerment, 0).ToString());
                            totalcounter++;
                            counter = 0;
                            double lastInv3 = 0;
                            for (double i = start; i <= end; )
                            {
                                fileCounter++;
                                _Project.passList[0].MembraneAge = i;
                                _Project.passList[1].MembraneAge = start2;
                                _Project.passList[2].MembraneAge = start3;
                                String temp = String.Empty;
                                if (_Project.nowUnit.temperature == TempType.C)
                                    temp = _Project.DesignCondition.temperature.ToString() + "℃";
                                else
                                    temp = (Q_Conversion.CtoF(_Project.DesignCondition.temperature).ToString() + "℉");
                                string prefix = _Project.ProjectName + "_";
                                if (prefix == "_")
                                {
                                    prefix = "";
                                }
                                string postfix = _Project.ProjectCase + "_";
                                if (postfix == "_")
                                {
                                    postfix = "";
                                }
                                string saveFilename = prefix + postfix + _Project.FeedWaterSource.WaterType.Name + "_" + temp + "_" + _Project.DesignCondition.ph + "pH_" + _Project.passList[0].MembraneAge + "Yr_" + _Project.passList[0].Recovery + "%.xlsx";
                                saveFilename = saveFilename.Replace("/", "_");
                                {
                                    string tempselectedPath = selectedPath;
                                    tempselectedPath += "/";
                                    saveFilename = tempselectedPath + saveFilename;
                                }


                                printList.Add(saveFilename);
                                START_CALCULATION(saveFilename);
                                i = i + incerment;
                                // Passes 2 and 3 advance after the run so the next run sees the
                                // new values.
                                start2 = start2 + incerment;
                                start3 = start3 + incerment;
                                lastInv3 = i;
                                counter++;
                                _windowBatchCalculation.updateProgress(totalcounter, counter);
                            }
                            if (lastInv3 - incerment != end)
                            {
                                fileCounter++;
                                // The top-up run pins pass 1 to end, while passes 2 and 3 keep the
                                // values the loop already advanced them to.
                                _Project.passList[0].MembraneAge = end;
                                _Project.passList[1].MembraneAge = start2;
                                _Project.passList[2].MembraneAge = start3;
                                String temp = String.Empty;
                                if (_Project.nowUnit.temperature == TempType.C)
                                    temp = _Project.DesignCondition.temperature.ToString() + "℃";
                                else
                                    temp = (Q_Conversion.CtoF(_Project.DesignCondition.temperature).ToString() + "℉");
                                string prefix = _Project.ProjectName + "_";
                                if (prefix == "_")
                                {
                                    prefix = "";
                                }
                                string postfix = _Project.ProjectCase + "_";
                                if (postfix == "_")
                                {
                                    postfix = "";
                                }
                                string saveFilename = prefix + postfix + _Project.FeedWaterSource.WaterType.Name + "_" + temp + "_" + _Project.DesignCondition.ph + "pH_" + _Project.passList[0].MembraneAge + "Yr_" + _Project.passList[0].Recovery + "%.xlsx";
                                saveFilename = saveFilename.Replace("/", "_");
                                {
                                    string tempselectedPath = selectedPath;
                                    tempselectedPath += "/";
                                    saveFilename = tempselectedPath + saveFilename;
                                }

                                printList.Add(saveFilename);
                                START_CALCULATION(saveFilename);
                                start2 = start2 + incerment;
                                start3 = start3 + incerment;

                                _windowBatchCalculation.updateProgress(totalcounter, counter);

                            }
                            break;
                        case NomalCaseType.FlowParameter:
                            // Stored flow bounds and increment are converted to the display flow
                            // unit, and the loop steps in that unit.
                            start = Q_Conversion.flowChangeForPrint(_Project.batchCalculation.StartPoint.FlowParameter_1stPass, _Project.nowUnit.Flow, false);
                            end = Q_Conversion.flowChangeForPrint(_Project.batchCalculation.EndPoint.FlowParameter_1stPass, _Project.nowUnit.Flow, false);
                            incerment = Q_Conversion.flowChangeForPrint(_Project.batchCalculation.Increment.FlowParameter_1stPass, _Project.nowUnit.Flow, false);
                            // Rounded to a whole number of steps, as in the other cases.
                            totalcounter = int.Parse(Math.Round((end - start) / incerment, 0).ToString());
                            totalcounter++;
                            counter = 0;
                            double lastInv4 = 0;
                            for (double i = start; i <= end; )
                            {
                                fileCounter++;
                                // Each display-unit value is converted back for storage. Only the
                                // first pass's permeate flow changes between runs.
                                _Project.passList[0].PermeateFlow = Q_Conversion.flowChangeForSave(i, _Project.nowUnit.Flow);

                                String temp = String.Empty;
                                if (_Project.nowUnit.temperature == TempType.C)
                                    temp = _Project.DesignCondition.temperature.ToString() + "℃";
                                else
                                    temp = (Q_Conversion.CtoF(_Project.DesignCondition.temperature).ToString() + "℉");
                                string prefix = _Project.ProjectName + "_";
                                if (prefix == "_")
                                {
                                    prefix = "";
                                }
                                string postfix = _Project.ProjectCase + "_";
                                if (postfix == "_")
                                {
                                    postfix = "";
                                }
                                string saveFilename = prefix + postfix + _Project.FeedWaterSource.WaterType.Name + "_" + temp + "_" + _Project.DesignCondition.ph + "pH_" + _Project.passList[0].MembraneAge + "Yr_" + _Project.passList[0].Recovery + "%.xlsx";
                                saveFilename = saveFilename.Replace("/", "_");
                                {
                                    string tempselectedPath = selectedPath;
                                    tempselectedPath += "/";
                                    saveFilename = tempselectedPath + saveFilename;
                                }

                                printList.Add(saveFilename);
                                START_CALCULATION(saveFilename);
                                i = i + incerment;
                                lastInv4 = i;
                                counter++;
                                _windowBatchCalculation.updateProgress(totalcounter, counter);
                            }
                            // Same end-point top-up, applied to the first-pass permeate flow.
                            if (lastInv4 - incerment != end)
                            {
                                _Project.passList[0].PermeateFlow = Q_Conversion.flowChangeForSave(end, _Project.nowUnit.Flow);
                                String temp = String.Empty;
                                if (_Project.nowUnit.temperature == TempType.C)
                                    temp = _Project.DesignCondition.temperature.ToString() + "℃";
                                else
                                    temp = (Q_Conversion.CtoF(_Project.DesignCondition.temperature).ToString() + "℉");
                                string prefix = _Project.ProjectName + "_";
                                if (prefix == "_")
                                {
                                    prefix = "";
                                }
                                string postfix = _Project.ProjectCase + "_";
                                if (postfix == "_")
                                {
                                    postfix = "";
                                }
                                string saveFilename = prefix + postfix + _Project.FeedWaterSource.WaterType.Name + "_" + temp + "_" + _Project.DesignCondition.ph + "pH_" + _Project.passList[0].MembraneAge + "Yr_" + _Project.passList[0].Recovery + "%.xlsx";
                                saveFilename = saveFilename.Replace("/", "_");
                                {
                                    string tempselectedPath = selectedPath;
                                    tempselectedPath += "/";
                                    saveFilename = tempselectedPath + saveFilename;
                                }
                                printList.Add(saveFilename);

                                START_CALCULATION(saveFilename);
                                counter++;
                                _windowBatchCalculation.updateProgress(totalcounter, counter);
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                #endregion
                case BatchCalculationType.Specific:
                    #region specific
                    // Seven preset cases, indices 0 to 6, are always planned. SpecificCase must
                    // hold at least seven entries or indexing throws.
                    totalcounter = 7;
                    counter = 0;
                    for (int i = 0; i <= 6; i++)
                    {
                        fileCounter++;
                        _Project.DesignCondition.temperature = _Project.batchCalculation.SpecificCase[i].FeedTemperature;
                        _Project.DesignCondition.ph = _Project.batchCalculation.SpecificCase[i].FeedpH;
                        // A case whose pH is zero or below is skipped. Its temperature and pH are
                        // still written to _Project, but no file is made and no progress step is
                        // reported.
                        if (_Project.DesignCondition.ph > 0)
                        {
                            // The feed water type is matched by name in editWaterTypeList. First
                            // throws InvalidOperationException when no entry matches, which ends
                            // the batch with _Project still holding the sweep's edits.
                            waterType type = _Project.editWaterTypeList.Where(x => x.Name == _Project.batchCalculation.SpecificCase[i].FeedTDS).First();
                            _Project.FeedWaterSource.WaterType = type;
                            _Project.passList[0].MembraneAge = _Project.batchCalculation.SpecificCase[i].MembraneAge_1stPass;
                            _Project.passList[1].MembraneAge = _Project.batchCalculation.SpecificCase[i].MembraneAge_2ndPass;
                            _Project.passList[2].MembraneAge = _Project.batchCalculation.SpecificCase[i].MembraneAge_3rdPass;
                            String temp = String.Empty;
                            if (_Project.nowUnit.temperature == TempType.C)
                                temp = _Project.DesignCondition.temperature.ToString() + "℃";
                            else
                                temp = (Q_Conversion.CtoF(_Project.DesignCondition.temperature).ToString() + "℉");
                            string prefix = _Project.ProjectName + "_";
                            if (prefix == "_")
                            {
                                prefix = "";
                            }
                            string postfix = _Project.ProjectCase + "_";
                            if (postfix == "_")
                            {
                                postfix = "";
                            }
                            string saveFilename = prefix + postfix + _Project.FeedWaterSource.WaterType.Name + "_" + temp + "_" + _Project.DesignCondition.ph + "pH_" + _Project.passList[0].MembraneAge + "Yr_" + _Project.passList[0].Recovery + "%.xlsx";
                            saveFilename = saveFilename.Replace("/", "_");
                            {
                                string tempselectedPath = selectedPath;
                                tempselectedPath += "/";
                                saveFilename = tempselectedPath + saveFilename;
                            }

                            printList.Add(saveFilename);
                            START_CALCULATION(saveFilename);
                            counter++;
                            _windowBatchCalculation.updateProgress(totalcounter, counter);
                        }

                    }
                    break;
                    #endregion
            }
            // Puts back the snapshot, dropping every value the runs wrote, then refreshes all
            // project controls to show it.
            _Project = myProject;
            updateProjectBoxAllControls();
            _windowBatchCalculation.clearLoading();

            MessageBox.Show(_BatchCalculationFinished);
            // Opens the output folder with the macOS open command. Backslashes are doubled and
            // quotes escaped before the path is wrapped in quotes, and a null path becomes an
            // empty argument.
            Process.Start(new ProcessStartInfo() { FileName = "open", Arguments = "\"" + (selectedPath ?? string.Empty).Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"" });
            return;
        }

    }
}
