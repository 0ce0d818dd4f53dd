/*
 * Resets a project's calculated results for three passes while keeping each pass's selected ion
 * types, and starts a calculation with an empty argument. Clearing rebuilds tank info and the PPM
 * composition, clears stage warnings, then replaces the export data.
 */
using System;

using Foundation;
using AppKit;
using CoreGraphics;
using System.Collections.Generic;
using System.Timers;
using System.Json;
using Newtonsoft.Json;
namespace QuasaNor
{
    public partial class ucProjectController : NSViewController
    {
        internal void clearResult()
        {
            // All three ion-type arrays are read before anything is reset, so if any pass is
            // missing the outer catch ends the method with no pass changed.
            try
            {
                // 기존 이온 타입 List에 넣고
                string[] Pass1SelectedTypes = _Project.passList[0].TankInfo.selectedIonTypes;
                string[] Pass2SelectedTypes = _Project.passList[1].TankInfo.selectedIonTypes;
                string[] Pass3SelectedTypes = _Project.passList[2].TankInfo.selectedIonTypes;
                // 다시 초기화 및 ion type setting
                try
                {
                    // A fresh tank info drops the old selection, so the saved array is assigned
                    // back afterwards. Each pass has its own try, so a failure in one pass does
                    // not stop the others.
                    _Project.passList[0].TankInfo = new SoltaVo.CTankInfo();
                    _Project.passList[0].Per_TotalPPM3 = new _Ioncomposition();
                    _Project.passList[0].TankInfo.selectedIonTypes = Pass1SelectedTypes;
                }
                catch { }
                try
                {
                    _Project.passList[1].TankInfo = new SoltaVo.CTankInfo();
                    _Project.passList[1].Per_TotalPPM3 = new _Ioncomposition();
                    _Project.passList[1].TankInfo.selectedIonTypes = Pass2SelectedTypes;
                }
                catch { }
                try
                {
                    _Project.passList[2].TankInfo = new SoltaVo.CTankInfo();
                    _Project.passList[2].Per_TotalPPM3 = new _Ioncomposition();
                    _Project.passList[2].TankInfo.selectedIonTypes = Pass3SelectedTypes;
                }
                catch { }

                // Every stage gets its warning flag reset and a new empty message list; a failure
                // inside one pass skips only that pass's remaining stages.
                for (int pass_index = 0; pass_index <= 2; pass_index++)
                {
                    try
                    {
                        for (int stage_index = 0; stage_index < _Project.passList[pass_index].StageList.Count; stage_index++)
                        {
                            _Project.passList[pass_index].StageList[stage_index].isWarning = false;
                            _Project.passList[pass_index].StageList[stage_index].warningMsgs = new List<string>();
                        }
                    }
                    catch { }
                }
                // Unlike the next two lines, this has no local try, so a failure here goes to the
                // outer catch.
                _Project.passExportList[0] = new SoltaVo.ProjectExportData();
                try { _Project.passExportList[1] = new SoltaVo.ProjectExportData(); } catch (Exception) { }
                try { _Project.passExportList[2] = new SoltaVo.ProjectExportData(); } catch (Exception) { }
            }
            catch (Exception)
            {
            }
        }

        void hideloading()
        {

        }

        public void StartCalculationFromSummaryExcelForm()
        {
            // The calculation is started with an empty string.
            START_CALCULATION(String.Empty);
        }
    }
}
