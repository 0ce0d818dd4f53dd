using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Q_Plus_Projection_Software_v3._1;
using SoltaVo;
using Xunit;

namespace QuasaNor.Tests
{
    public class CalculationTests
    {
        // Builds a project the way the app does: the data lists read from Resources/data, the
        // defaults, a water type picked from the list, then the pass design (flows in gpd).
        internal static Project NewProject(string waterTypeName, double permeateGpd, double recovery, params (int vessels, string product)[] stages)
        {
            string data = Application.StartupPath;
            var project = new Project();
            project.editWaterTypeList = JsonConvert.DeserializeObject<List<waterType>>(File.ReadAllText(data + "waterType.bin"));
            project.editProductList = JsonConvert.DeserializeObject<List<products>>(File.ReadAllText(data + "product.bin"));
            project.editConditionList = JsonConvert.DeserializeObject<List<editCondition>>(File.ReadAllText(data + "TestCondition.bin"));
            project.editWaterSourceList = JsonConvert.DeserializeObject<List<waterSource>>(File.ReadAllText(data + "waterSource.bin"));
            project.defaultSetup();
            project.passList[0].InterStagePressureLossList.AddRange(new double[7]);
            App.Design(project, waterTypeName, null, permeateGpd, recovery, stages);
            return project;
        }

        static ProjectExportData Run(Project project)
        {
            AppKit.NSAlert.Shown.Clear();
            var calculation = new Q_Calculate(ref project, 0);
            Assert.False(calculation._IsCalculateError);
            Assert.Empty(AppKit.NSAlert.Shown);
            ProjectExportData result = project.passExportList[0];
            double feed = project.passList[0].FeedFlow;
            // Every stage's permeate plus the last stage's concentrate make up the pass feed.
            double permeate = result.QFlowDataList.Sum(s => s.Qp);
            Assert.InRange(permeate + result.QFlowDataList.Last().Qc, feed * 0.98, feed * 1.02);
            Assert.InRange(permeate, project.passList[0].PermeateFlow * 0.98, project.passList[0].PermeateFlow * 1.02);
            // Salt balance: what the feed brings in leaves in the permeates and the last concentrate.
            double salt = feed * result.Feedsalinity_ppm - result.QFlowDataList.Sum(s => s.Qp * s.Per.TDS);
            QFlowComposition last = result.QFlowDataList.Last();
            Assert.InRange(last.Qc * last.Conc.TDS, salt * 0.98, salt * 1.02);
            return result;
        }

        [Fact]
        public void SeawaterOneStagePassConverges()
        {
            // 10 vessels of 7 elements, standard seawater of about 35 000 mg/L at 25 °C, 40 % recovery.
            Project project = NewProject("Standard Seawater", 220000, 40, (10, "SELSALIO SW 400 SR"));
            ProjectExportData result = Run(project);
            Assert.InRange(result.Feedsalinity_ppm, 34000, 36000);
            Assert.InRange(result.FeedPressure_psi, 600, 1000);      // about 41 to 69 bar
            Assert.InRange(result.TPer.TDS, 50, 500);
        }

        [Fact]
        public void BrackishTwoStagePassConverges()
        {
            // 6 + 3 vessels of 7 elements, about 1 900 mg/L brackish well water at 25 °C, 75 % recovery.
            Project project = NewProject("Brackish Well Water", 300000, 75, App.Brackish);
            ProjectExportData result = Run(project);
            Assert.InRange(result.FeedPressure_psi, 100, 300);      // about 7 to 21 bar
            Assert.InRange(result.TPer.TDS, 5, 100);

            // An isobaric device mixes concentrate into the feed once: stage 2 takes stage 1's
            // concentrate as it leaves, and the salt still balances.
            project.ERD.type = ERDType.Isobaric;
            Run(project);
        }

        [Fact]
        public void FeedWithoutDivalentCationsOrSulfateConverges()
        {
            // Sodium, chloride and bicarbonate only: the divalent sulfates share no sulfate among no cations.
            Project project = NewProject("Brackish Well Water", 300000, 75, App.Brackish);
            waterType feed = project.FeedWaterSource.WaterType;
            feed.Mg.ppm = feed.Ca.ppm = feed.Sr.ppm = feed.Ba.ppm = feed.SO4.ppm = 0;
            ProjectExportData result = Run(project);
            Assert.InRange(result.TPer.TDS, 5, 100);
        }
    }
}
