using System;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using SoltaVo;
using Xunit;

namespace QuasaNor.Tests
{
    public class ReportTests
    {
        [Fact]
        public void ReportHoldsTheProjectionsFigures()
        {
            // The brackish two-stage design of the calculation tests: 6 + 3 vessels, 75 % recovery.
            Project project = CalculationTests.NewProject("Brackish Well Water", 300000, 75, (6, "SELSALIO BW 400 R"), (3, "SELSALIO BW 400 R"));
            new Q_Calculate(ref project, 0);
            string path = Path.Combine(Path.GetTempPath(), "report-" + Guid.NewGuid() + ".xlsx");
            new QPlus.ReportExcelSave().setProjectData(project, path);

            ProjectExportData result = project.passExportList[0];
            CUnit unit = project.nowUnit;
            using (var workbook = new XLWorkbook(path))
            {
                IXLWorksheet sheet = workbook.Worksheet(1);
                IXLCell Label(string text) => sheet.Column(1).CellsUsed().First(c => c.GetString().StartsWith(text));

                // Pass information, in the project's units; feed = permeate / recovery.
                double feedPressure = Label("Feed pressure").CellRight().GetDouble();
                Assert.Equal(Q_Conversion.pressureChangeForPrint(result.FeedPressure_psi, unit.Pressure, true), feedPressure);
                Assert.True(feedPressure > 0);
                double feed = Label("Feed flow").CellRight().GetDouble(), permeate = Label("Permeate flow").CellRight().GetDouble();
                Assert.InRange(permeate / feed, 0.73, 0.77);

                // One stage-table row per stage, under the header, with the designed vessels and a
                // feed pressure that falls from stage 1 to stage 2.
                IXLRow stage1 = Label("Stage").WorksheetRow().RowBelow(), stage2 = stage1.RowBelow();
                Assert.Equal(new double[] { 1, 6 }, new[] { stage1.Cell(1).GetDouble(), stage1.Cell(2).GetDouble() });
                Assert.Equal(new double[] { 2, 3 }, new[] { stage2.Cell(1).GetDouble(), stage2.Cell(2).GetDouble() });
                Assert.Equal(Q_Conversion.pressureChangeForPrint(result.stageTableList[1].ROFeedPressure_psi, unit.Pressure, true), stage2.Cell(7).GetDouble());
                Assert.True(stage2.Cell(7).GetDouble() < stage1.Cell(7).GetDouble());

                // Water analysis: feed (column C) and permeate (column F); the membrane rejects most salt.
                IXLRow sodium = Label("Na").WorksheetRow(), tds = Label("TDS").WorksheetRow();
                Assert.Equal(Math.Round(result.Feed.Na, 3), sodium.Cell(3).GetDouble());
                Assert.Equal(Math.Round(result.TPer.Na, 3), sodium.Cell(6).GetDouble());
                Assert.InRange(tds.Cell(6).GetDouble(), 0.001, tds.Cell(3).GetDouble() * 0.1);
            }
            File.Delete(path);
        }
    }
}
