using System;
using System.IO;
using System.Linq;
using AppKit;
using ClosedXML.Excel;
using SoltaVo;
using Xunit;

namespace QuasaNor.Tests
{
    public class ReportExportBatchTests
    {
        // The started app's project, designed from its own lists: brackish well water, pass 1 of
        // 6 + 3 vessels x 7 elements, 300 000 gpd permeate at 85 % recovery.
        static ucProjectController Design()
        {
            ucProjectController app = App.Start().Project();
            App.Design(app._Project, "Brackish Well Water", "Brackish Well Water (SDI<3)", 300000, 85, App.Brackish);
            return app;
        }

        static NSView ButtonBox(ucProjectController app) => ((NSViewController)App.Field(app, "_ucButtonBox")).View;

        static double FeedPressure(IXLWorksheet sheet) =>
            sheet.Column(1).CellsUsed().First(c => c.GetString().StartsWith("Feed pressure")).CellRight().GetDouble();

        [Fact]
        public void RunWritesTheReportAndDesignExportOpensIt()
        {
            ucProjectController app = Design();
            App.Send(ButtonBox(app), "btnRun_clicked:");

            // The report is named <ticks>.xlsx, relative to the working directory.
            string report = (string)App.Field(app, "_excelFileName");
            Assert.True(File.Exists(report));
            ProjectExportData result = app._Project.passExportList[0];
            CUnit unit = app._Project.nowUnit;
            using (var workbook = new XLWorkbook(report))
            {
                IXLWorksheet sheet = workbook.Worksheet(1);
                IXLCell Label(string text) => sheet.Column(1).CellsUsed().First(c => c.GetString().StartsWith(text));

                // Pass information in the project's units; feed = permeate / recovery.
                Assert.Equal(Q_Conversion.pressureChangeForPrint(result.FeedPressure_psi, unit.Pressure, true), FeedPressure(sheet));
                Assert.InRange(result.FeedPressure_psi, 100, 300);
                double feed = Label("Feed flow").CellRight().GetDouble(), permeate = Label("Permeate flow").CellRight().GetDouble();
                Assert.InRange(permeate / feed, 0.84, 0.86);

                // One stage row per stage with its vessels; the feed pressure falls from stage 1 to 2.
                IXLRow stage1 = Label("Stage").WorksheetRow().RowBelow(), stage2 = stage1.RowBelow();
                Assert.Equal(new double[] { 1, 6, 2, 3 }, new[] { stage1.Cell(1).GetDouble(), stage1.Cell(2).GetDouble(), stage2.Cell(1).GetDouble(), stage2.Cell(2).GetDouble() });
                Assert.Equal(Q_Conversion.pressureChangeForPrint(result.stageTableList[1].ROFeedPressure_psi, unit.Pressure, true), stage2.Cell(7).GetDouble());
                Assert.True(stage2.Cell(7).GetDouble() < stage1.Cell(7).GetDouble());

                // Water analysis: feed (column C) and permeate (column F); the membrane rejects most salt.
                IXLRow sodium = Label("Na").WorksheetRow(), tds = Label("TDS").WorksheetRow();
                Assert.Equal(Math.Round(result.Feed.Na, 3), sodium.Cell(3).GetDouble());
                Assert.Equal(Math.Round(result.TPer.Na, 3), sodium.Cell(6).GetDouble());
                Assert.InRange(tds.Cell(6).GetDouble(), 0.001, tds.Cell(3).GetDouble() * 0.1);

                // Every warning the run's check left on a stage is listed; among them stage 2's
                // concentrate of 300 000 / 0.85 x 0.15 / 3 vessels = 17 600 gpd, under the 18 716
                // gpd minimum for brackish well water.
                Assert.Contains(app._Project.passList[0].StageList[1].warningMsgs, m => m.StartsWith("Element concentrate flow is below"));
                string text = string.Join("\n", sheet.CellsUsed().Select(c => c.GetString()));
                foreach (CStage stage in app._Project.passList[0].StageList)
                    Assert.All(stage.warningMsgs, m => Assert.Contains(m, text));
            }

            // Design export hands that same file to `open`, which finds it.
            Assert.Equal("open: " + report, App.Opened(() => App.Send(ButtonBox(app), "btnDesignExport_clicked:")));
            File.Delete(report);
        }

        // Opens the batch window from the button box (saving the project first, as the app asks),
        // lets fill set its fields, then starts the batch into a new folder. Returns the reports.
        static string[] Batch(ucProjectController app, Action<frmBatchCalculation> fill)
        {
            string folder = Path.Combine(Path.GetTempPath(), "batch-" + Guid.NewGuid());
            Directory.CreateDirectory(folder);
            NSSavePanel.QueuedAnswers.Enqueue(1);
            NSSavePanel.QueuedPaths.Enqueue(Path.Combine(folder, "plant.qplus"));
            App.Send(ButtonBox(app), "btnBatch_clicked:");
            frmBatchCalculation window = ((frmBatchCalculationController)App.Field(app, "_windowBatchCalculation")).Window;
            fill(window);
            NSSavePanel.QueuedAnswers.Enqueue(1);
            NSSavePanel.QueuedPaths.Enqueue(folder);
            // The batch ends by opening the folder.
            Assert.Equal("open: " + folder, App.Opened(() => App.Send(window, "btnStartBatchCalculation_Click:")));
            Assert.Contains(NSAlert.Shown, a => a.MessageText == (string)App.Field(app, "_BatchCalculationFinished"));
            return Directory.GetFiles(folder, "*.xlsx").OrderBy(f => f).ToArray();
        }

        // The feed pressure the calculation gives the same design at temperature t, pH and membrane age.
        static double Expected(double t, double ph, double age)
        {
            Project project = CalculationTests.NewProject("Brackish Well Water", 300000, 85, App.Brackish);
            project.FeedWaterSource.WaterSource = project.editWaterSourceList.First(x => x.Name == "Brackish Well Water (SDI<3)");
            project.DesignCondition.temperature = t;
            project.DesignCondition.ph = ph;
            project.passList[0].MembraneAge = age;
            new Q_Calculate(ref project, 0);
            return Q_Conversion.pressureChangeForPrint(project.passExportList[0].FeedPressure_psi, project.nowUnit.Pressure, true);
        }

        static double ReportFeedPressure(string file)
        {
            using (var workbook = new XLWorkbook(file))
                return FeedPressure(workbook.Worksheet(1));
        }

        [Fact]
        public void NormalBatchWritesOneReportPerTemperature()
        {
            ucProjectController app = Design();
            double ph = app._Project.DesignCondition.ph;
            string[] reports = Batch(app, window =>
            {
                object normal = ((NSViewController)App.Field(window, "_NormalCase")).View;
                App.Outlet<NSButton>(normal, "radio_temp").State = NSCellStateValue.On;
                App.Outlet<NSTextField>(normal, "txt_startTemperature").DoubleValue = 15;
                App.Outlet<NSTextField>(normal, "txt_endTemperature").DoubleValue = 25;
                App.Outlet<NSTextField>(normal, "txt_increTemperature").DoubleValue = 5;
            });
            // 15, 20 and 25 °C, each report with the figures of its temperature: warmer water, lower pressure.
            Assert.Equal(new[] { "15", "20", "25" }, reports.Select(f => Path.GetFileName(f).Split('_')[1].TrimEnd('℃')));
            double[] pressures = reports.Select(ReportFeedPressure).ToArray();
            Assert.Equal(new[] { Expected(15, ph, 0), Expected(20, ph, 0), Expected(25, ph, 0) }, pressures);
            Assert.True(pressures[0] > pressures[1] && pressures[1] > pressures[2]);
            Directory.Delete(Path.GetDirectoryName(reports[0]), true);
        }

        [Fact]
        public void NormalBatchSweepsThePass1PermeateInTheProjectsFlowUnit()
        {
            ucProjectController app = Design();
            Assert.Equal(FlowType.m3PerHour, app._Project.nowUnit.Flow);
            string[] reports = Batch(app, window =>
            {
                object normal = ((NSViewController)App.Field(window, "_NormalCase")).View;
                App.Outlet<NSButton>(normal, "radio_flow").State = NSCellStateValue.On;
                App.Outlet<NSTextField>(normal, "txt_startFlow1st").DoubleValue = 40;
                App.Outlet<NSTextField>(normal, "txt_endFlow1st").DoubleValue = 50;
                App.Outlet<NSTextField>(normal, "txt_increFlow1st").DoubleValue = 5;
            });
            // 40, 45 and 50 m³/h share a name (the flow is not in it): the last report stays.
            using (var workbook = new XLWorkbook(Assert.Single(reports)))
                Assert.Equal(50, workbook.Worksheet(1).Column(1).CellsUsed().First(c => c.GetString().StartsWith("Permeate flow")).CellRight().GetDouble(), 1);
            Directory.Delete(Path.GetDirectoryName(reports[0]), true);
        }

        [Fact]
        public void SpecificBatchWritesOneReportPerRow()
        {
            ucProjectController app = Design();
            string[] reports = Batch(app, window =>
            {
                App.Send(window, "radio_specific_clicked:");
                object specific = ((NSViewController)App.Field(window, "_SpecificCase")).View;
                // Rows 1 and 2 as a user types them; rows 3 to 7 keep pH 0, which marks them unused.
                foreach (var (row, t, age) in new[] { (1, "12", "0"), (2, "30", "3") })
                {
                    App.Outlet<NSTextField>(specific, $"txt_{row}temperature").StringValue = t;
                    App.Outlet<NSTextField>(specific, $"txt_{row}pH").StringValue = "7.6";
                    App.Outlet<NSTextField>(specific, $"txt_{row}mem1st").StringValue = age;
                    NSComboBox water = App.Outlet<NSComboBox>(specific, $"cb_TDS{row}");
                    water.SelectItem(app._Project.editWaterTypeList.FindIndex(x => x.Name == "Brackish Well Water"));
                }
            });
            Assert.Equal(2, reports.Length);
            Assert.Equal(new[] { Expected(12, 7.6, 0), Expected(30, 7.6, 3) }, reports.Select(ReportFeedPressure));
            Directory.Delete(Path.GetDirectoryName(reports[0]), true);
        }

        [Fact]
        public void BatchWindowShowsTheStoredCasesAndOkKeepsThem()
        {
            ucProjectController app = Design();
            CBatchCalculation batch = app._Project.batchCalculation;
            batch.EndPoint.MembraneAge_2ndPass = 4;
            batch.Increment.MembraneAge_3rdPass = 1;
            batch.StartPoint.FlowParameter_2ndPass = 100000;
            batch.EndPoint.FlowParameter_3rdPass = 50000;
            app._Project.nowUnit.temperature = TempType.F;
            batch.SpecificCase[0].FeedTemperature = 25;
            string first = app._Project.editWaterTypeList[0].Name;
            batch.SpecificCase[0].FeedTDS = first;
            string saved = Path.Combine(Path.GetTempPath(), "batch-" + Guid.NewGuid() + ".qplus");
            NSSavePanel.QueuedAnswers.Enqueue(1);
            NSSavePanel.QueuedPaths.Enqueue(saved);
            App.Send(ButtonBox(app), "btnBatch_clicked:");
            File.Delete(saved);
            frmBatchCalculation window = ((frmBatchCalculationController)App.Field(app, "_windowBatchCalculation")).Window;
            object specific = ((NSViewController)App.Field(window, "_SpecificCase")).View;
            // 25 °C shown as 77 °F, and every water type listed with the stored one chosen.
            Assert.Equal(77, double.Parse(App.Outlet<NSTextField>(specific, "txt_1temperature").StringValue), 4);
            NSComboBox water = App.Outlet<NSComboBox>(specific, "cb_TDS1");
            Assert.Equal(app._Project.editWaterTypeList.Select(t => t.Name), ((System.Collections.Generic.List<Foundation.NSObject>)App.Field(water, "items")).Select(i => i.ToString()));
            Assert.Equal(first, water.StringValue);

            App.Send(window, "btnOK_Click:");                         // the normal case, as the radio starts
            Assert.Equal((4.0, 1.0), (batch.EndPoint.MembraneAge_2ndPass, batch.Increment.MembraneAge_3rdPass));
            Assert.Equal(100000, batch.StartPoint.FlowParameter_2ndPass, 0);
            Assert.Equal(50000, batch.EndPoint.FlowParameter_3rdPass, 0);
            App.Send(window, "radio_specific_clicked:");
            App.Send(window, "btnOK_Click:");
            Assert.Equal(25, batch.SpecificCase[0].FeedTemperature, 4);
            Assert.Equal(first, batch.SpecificCase[0].FeedTDS);
        }
    }
}
