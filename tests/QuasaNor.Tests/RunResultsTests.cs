/*
 * Tests that start the app, design a project through its own loaded lists, run the calculation and
 * then check the results twice: in the project model (passList and passExportList) and in the
 * views and modal windows, which are reached through App.Field, App.Outlet and App.Rows. Each test
 * builds its own project through Design or App.Design, so no test depends on another's state.
 * App.Run returns the messages a run ends with, so a clean run yields just "Calculation finished".
 * One test rewrites product.bin to add an element and restores the shipped text in a finally
 * block, so later tests see the original product list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AppKit;
using Q_Plus_Projection_Software_v3._1;
using Newtonsoft.Json;
using SoltaVo;
using Xunit;

namespace QuasaNor.Tests
{
    public class RunResultsTests
    {
        // The started app's project, designed from its own loaded lists: a seawater feed, pass 1 of
        // one stage of 10 vessels x 7 elements, 220 000 gpd (34.7 m3/h) permeate at 40 % recovery.
        static ucProjectController Design(string waterType = "Standard Seawater")
        {
            ucProjectController app = App.Start().Project();
            // The default water type goes through to App.Design, and passing null leaves the
            // project without one. 220 000 gpd at 40 % gives a pass 1 feed of 550 000 gpd.
            App.Design(app._Project, waterType, "Seawater-Open Intake (SDI<5)", 220000, 40, (10, "SELSALIO SW 400 SR"));
            return app;
        }

        /// <summary>
        /// Looks up the named part field on the _ucCanvas controller and returns its view, for
        /// example "_pump1", "_ucTank1" or "_ucStage1_1".
        /// </summary>
        static object Canvas(ucProjectController app, string part) => ((NSViewController)App.Field(App.Field(app, "_ucCanvas"), part)).View;

        [Fact]
        public void RunShowsPassResultsPumpAndTank()
        {
            ucProjectController app = Design();
            // The whole message list is compared, so any extra warning or error message fails the
            // test.
            Assert.Equal(new[] { "Calculation finished" }, App.Run(app));
            // The report name is only digits plus .xlsx, with no folder, so it resolves against
            // the working directory.
            Assert.Matches(@"^\d+\.xlsx$", (string)App.Field(app, "_excelFileName"));
            Project p = app._Project;
            ProjectExportData r = p.passExportList[0];
            // Worked: 220 000 / 0.40 = 550 000, compared to 0 decimal places.
            Assert.Equal(550000, p.passList[0].FeedFlow, 0);                // 220 000 / 40 %
            Assert.InRange(r.Feedsalinity_ppm, 34000, 36000);
            Assert.InRange(r.TPer.TDS, 50, 500);
            // Pump: the feed pressure in bar (about 40 to 70 for seawater) and its energy per m3 of permeate.
            double bar = Q_Conversion.pressureChangeForPrint(r.FeedPressure_psi, PressureType.bar, false);
            Assert.InRange(bar, 40, 70);
            object pump = Canvas(app, "_pump1");
            Assert.Equal(Math.Round(bar, 2) + "bar", App.Outlet<NSTextField>(pump, "txt_psi").StringValue);
            Assert.Equal(Math.Round(r.SpecificEnergy_kwh / 3.785011355034065, 2) + "kwh/m3", App.Outlet<NSTextField>(pump, "txt_SEC").StringValue);
            // One bar over one m³ is 100 kJ, which is 1/36 kWh. Dividing by recovery 0.4 gives the
            // work per m³ of permeate, and the upper bound allows 60 % efficiency. At 54 bar the
            // range is 3.75 to 6.25.
            Assert.InRange(r.SpecificEnergy_kwh / 3.785011355034065, bar / 36 / 0.4, bar / 36 / 0.4 / 0.6);   // pump work / recovery, at 60-100 % efficiency
            // Tank: the default ions TDS, Cl and B of the permeate.
            object tank = Canvas(app, "_ucTank1");
            Assert.Equal(new[] { "TDS", "Cl", "B" }, new[] { "lbl_ion1", "lbl_ion2", "lbl_ion3" }.Select(f => App.Outlet<NSTextField>(tank, f).StringValue));
            // Each permeate value is rounded to 2 decimals with "ppm" appended, in the same order
            // as the three labels.
            Assert.Equal(new[] { r.TPer.TDS, r.TPer.Cl, r.TPer.B }.Select(v => Math.Round(v, 2) + "ppm"),
                         new[] { "txt_ion1", "txt_ion2", "txt_ion3" }.Select(f => App.Outlet<NSTextField>(tank, f).StringValue));
        }

        [Fact]
        public void ElementInformationListsEachElementOfTheRun()
        {
            ucProjectController app = Design();
            App.Run(app);
            App.Send(Canvas(app, "_ucStage1_1"), "btn_openInformationClicked:");
            // After the click the element window is the application's modal window, and the test
            // reads it from there.
            var window = (frm_elementInformation)NSApplication.SharedApplication.ModalWindow;
            Assert.Equal(new[] { "SELSALIO SW 400 SR" }, App.Rows(window, "elementGrid", "col_ElementName"));
            Assert.Equal(Enumerable.Range(1, 7).Select(i => i.ToString()), App.Rows(window, "reportGrid", "col2_position"));
            Assert.All(App.Rows(window, "reportGrid", "col2_element"), x => Assert.Equal("SELSALIO SW 400 SR", x));
            // Each vessel gets a tenth of the feed; its 7 elements make a tenth of the permeate.
            Project p = app._Project;
            // The first row is a tenth of 550 000 gpd in the project's flow unit. A row marked
            // under the concentrate minimum starts with "▶ ", so that prefix is stripped before
            // comparing.
            Assert.Equal(Q_Conversion.flowChangeForPrint(p.passList[0].FeedFlow / 10, p.nowUnit.Flow, true).ToString(), App.Rows(window, "reportGrid", "col2_ROFeed")[0].Replace("▶ ", ""));
            // Seven element rows per vessel times 10 vessels should give about 34.7 m³/h, within 2
            // %.
            double permeate = App.Rows(window, "reportGrid", "col2_PermeateFlow").Sum(double.Parse) * 10;
            Assert.InRange(permeate, 34.7 * 0.98, 34.7 * 1.02);
            // The salinity rises along the vessel as water leaves through the membrane.
            double[] salinity = App.Rows(window, "reportGrid", "col2_FeedSalinity").Select(double.Parse).ToArray();
            Assert.Equal(Math.Round(p.passExportList[0].Feedsalinity_ppm, 2), salinity[0]);
            // The salinity must be non-decreasing from element 1 to element 7.
            Assert.Equal(salinity.OrderBy(x => x), salinity);
        }

        [Fact]
        public void ElementInformationMarksTheElementUnderTheConcentrateMinimum()
        {
            // Brackish well water, 4 vessels at 85 %: the concentrate falls below the element minimum
            // (13 gpm, 18 716 gpd) near the vessel's end; the message, and its marker, come once.
            ucProjectController app = App.Start().Project();
            // Worked: the feed is 300 000 / 0.85 ≈ 352 941 gpd, or about 88 235 gpd per vessel,
            // and that vessel's concentrate ends near 88 235 × 0.15 ≈ 13 235 gpd, well under 18
            // 716.
            App.Design(app._Project, "Brackish Well Water", "Brackish Well Water (SDI<3)", 300000, 85, (4, "SELSALIO BW 400 R"));
            App.Run(app);
            StageTable stage = app._Project.passExportList[0].stageTableList[0];
            // Finds the first element whose feed minus permeate falls under the minimum. First
            // throws if no element does, so the design must produce at least one.
            int first = Enumerable.Range(0, 7).First(i => stage.ROFeedFlowList[i] - stage.PermeateFlowList[i] < 18716.28);
            App.Send(Canvas(app, "_ucStage1_1"), "btn_openInformationClicked:");
            var window = (frm_elementInformation)NSApplication.SharedApplication.ModalWindow;
            var feeds = App.Rows(window, "reportGrid", "col2_ROFeed");
            Assert.StartsWith("▶ ", feeds[first]);
            // Later elements are also under the limit, yet only the first of them carries the
            // marker.
            Assert.Single(feeds, f => f.StartsWith("▶ "));

            // 4-inch elements from the open seawater intake, added to the product file as the Edit
            // tab does: one vessel of 4 000 gpd concentrate, under the small elements' 4 230 gpd.
            string bin = Application.StartupPath + "product.bin", shipped = File.ReadAllText(bin);
            var list = JsonConvert.DeserializeObject<List<products>>(shipped);
            // The serialize and deserialize round trip makes a separate products object, so the
            // edits below leave the listed SELSALIO BW 400 R entry unchanged.
            products small = JsonConvert.DeserializeObject<products>(JsonConvert.SerializeObject(list.First(x => x.productsName == "SELSALIO BW 400 R")));
            (small.No, small.productsName, small.elementSize, small.ft2, small.m2, small.gpd, small.m3hr) = (list.Max(x => x.No) + 1, "SELSALIO BW 4040", 4, 80, 7.4f, 2100, 0.33f);
            list.Add(small);
            File.WriteAllText(bin, JsonConvert.SerializeObject(list));
            try
            {
                app = App.Start().Project();
                // Worked: 4 000 gpd at 50 % is an 8 000 gpd feed, which leaves 4 000 gpd of
                // concentrate in the single vessel.
                App.Design(app._Project, "Brackish Well Water", "Seawater-Open Intake (SDI<5)", 4000, 50, (1, "SELSALIO BW 4040"));
                Assert.Equal(new[] { "Calculation finished" }, App.Run(app));
                Assert.Contains(app._Project.passList[0].StageList[0].warningMsgs, m => m.StartsWith("Element concentrate flow is below"));
            }
            finally
            {
                // Restores the product file even when an assertion above fails.
                File.WriteAllText(bin, shipped);
            }
        }

        [Fact]
        public void TankInfoStoresTheChosenIonsForAllPassesAndTheTankShowsThem()
        {
            ucProjectController app = Design();
            App.Run(app);
            App.Send(Canvas(app, "_ucTank1"), "tank_clicked:");
            var window = (frm_tankInfo)NSApplication.SharedApplication.ModalWindow;
            // The chained assignment switches both TDS and boron off.
            App.Outlet<NSButton>(window, "chk_tds").State = App.Outlet<NSButton>(window, "chk_boron").State = NSCellStateValue.Off;
            App.Outlet<NSButton>(window, "chk_sodium").State = NSCellStateValue.On;
            // 1000 is the first button's return code for the alert that Save raises.
            NSAlert.QueuedAnswers.Enqueue(1000);                                    // apply to all passes
            App.Send(window, "btnSave_clicked:");
            // Sodium takes the first slot, Cl keeps the second, and the third is null because
            // boron was switched off.
            Assert.All(app._Project.passList, pass => Assert.Equal(new[] { "Na", "Cl", null }, pass.TankInfo.selectedIonTypes));
            object tank = Canvas(app, "_ucTank1");
            Assert.Equal("Na", App.Outlet<NSTextField>(tank, "lbl_ion1").StringValue);
            Assert.Equal(Math.Round(app._Project.passExportList[0].TPer.Na, 2) + "ppm", App.Outlet<NSTextField>(tank, "txt_ion1").StringValue);
        }

        [Fact]
        public void SummaryOpensForTheProject()
        {
            ucProjectController app = Design();
            // The summary is opened without a run, so it needs only a designed project.
            App.Send(((NSViewController)App.Field(app, "_ucButtonBox")).View, "btnSummary_clicked:");
            var window = (frm_Summary)NSApplication.SharedApplication.ModalWindow;
            Assert.Same(app, App.Field(window, "_parent"));
            Assert.True(window.IsVisible);
        }

        [Fact]
        public void TwoPassAndConcentrateRecirculationDesignsRun()
        {
            // Pass 2: pass 1's permeate through 4 brackish vessels at 85 % recovery.
            ucProjectController app = Design();
            Project p = app._Project;
            // The chained assignment enables pass 2 and its recovery setting together.
            p.passList[1].usePass = p.DesignCondition.useRecovery2 = true;
            p.passList[1].Recovery = 85;
            App.Stages(p, 1, (4, "SELSALIO BW 400 R"));
            Assert.Equal(new[] { "Calculation finished" }, App.Run(app));
            Assert.Equal(p.passList[0].PermeateFlow, p.passList[1].FeedFlow, 0);
            // Worked: pass 2 takes pass 1's 220 000 gpd permeate, and 220 000 × 0.85 = 187 000.
            Assert.Equal(187000, p.passList[1].PermeateFlow, 0);
            Assert.InRange(p.passExportList[1].TPer.TDS, 0.1, p.passExportList[0].TPer.TDS / 10);
            Assert.InRange(p.passExportList[1].FeedPressure_psi, 50, p.passExportList[0].FeedPressure_psi / 2);

            // 10 % of pass 1's concentrate back to its feed, before the pump.
            app = Design();
            CRecirculation recirculation = app._Project.passList[0].RecirculationInfo;
            recirculation.UseRecirculation = true;
            recirculation.Concentrate = 10;
            // The namespace is written out because System.ValueType is also in scope.
            recirculation.ConcentrateValueType = SoltaVo.ValueType.percent;
            recirculation.targetPassNumber = 1;
            recirculation.pumpBeforeAfter = beforeAfterPump.before;
            Assert.Equal(new[] { "Calculation finished" }, App.Run(app));
            ProjectExportData r = app._Project.passExportList[0];
            // The membrane feed is the fresh seawater (as pass 1 of the run above took it) blended
            // with the recycled 10 % of the concentrate; the pass flows stay the design's.
            double seawater = p.passExportList[0].Feedsalinity_ppm, recycled = 0.1 * (550000 - 220000);
            Assert.Equal(550000, app._Project.passList[0].FeedFlow, 0);
            // Mass balance: the recycled flow is 0.1 × 330 000 = 33 000 gpd, mixed with 517 000
            // gpd of fresh seawater, and the result must hold within ±0.5 %.
            Assert.InRange(r.Feedsalinity_ppm * 550000, ((550000 - recycled) * seawater + recycled * r.TConc.TDS) * 0.995, ((550000 - recycled) * seawater + recycled * r.TConc.TDS) * 1.005);
            // The blended feed must be at least 2 % saltier than seawater alone.
            Assert.True(r.Feedsalinity_ppm > seawater * 1.02);
        }

        [Fact]
        public void RunWithoutFlowOrWaterTypeEndsInTheCodesMessage()
        {
            ucProjectController app = Design();
            app._Project.passList[0].PermeateFlow = app._Project.passList[0].Recovery = 0;
            Assert.Equal(new[] { "More information(Flow information) is needed to make the calculation" }, App.Run(app));
            // A run stopped for missing flow leaves no per-element flow data.
            Assert.Null(app._Project.passExportList[0].QFlowDataList);

            // Without a water type the check stops on that message instead of the flow one.
            app = Design(waterType: null);
            Assert.Equal(new[] { "More information(Water type) is needed to make the calculation" }, App.Run(app));
        }
    }
}
