/*
 * Exercises the File tab's new, save, save-as, case-as, open and import handlers end to end. Each
 * instance snapshots every .bin data file in the app folder when built and writes them back in
 * Dispose. It also gives saved projects a fresh temp folder that Dispose deletes. File panels are
 * not shown: Choose queues an OK answer and a path for the next panel to consume. Dispose clears
 * both queues so unused entries do not reach the next test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AppKit;
using Newtonsoft.Json;
using Q_Plus_Projection_Software_v3._1;
using SoltaVo;
using Xunit;

namespace QuasaNor.Tests
{
    /// <summary>The File tab's jobs as a user runs them. Opening and importing write the app's data
    /// files (product.bin, TestCondition.bin, waterType.bin), so each test puts them back.</summary>
    public class FileTabTests : IDisposable
    {
        /// <summary>
        /// Captured at construction, before any handler runs, so Dispose restores the files'
        /// contents as they were when the test began.
        /// </summary>
        readonly Dictionary<string, byte[]> _data = Directory.GetFiles(Application.StartupPath, "*.bin").ToDictionary(f => f, File.ReadAllBytes);
        /// <summary>
        /// A unique folder per instance keeps tests from sharing saved projects.
        /// </summary>
        readonly string _folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "filetab-" + Guid.NewGuid())).FullName;

        public void Dispose()
        {
            foreach (var file in _data) File.WriteAllBytes(file.Key, file.Value);
            Directory.Delete(_folder, true);
            NSSavePanel.QueuedAnswers.Clear();
            NSSavePanel.QueuedPaths.Clear();
        }

        static ucMenu_File FileTab(ucProjectController project) => ((ucMenu_FileController)App.Field(project, "_ucMenuFile")).View;

        static void Choose(string path)
        {
            // 1 is the panel's OK answer; each call serves one panel, so a handler that shows two
            // panels needs two calls.
            NSSavePanel.QueuedAnswers.Enqueue(1);
            NSSavePanel.QueuedPaths.Enqueue(path);
        }

        // The brackish 6 + 3 vessel pass of the calculation tests, set on the app's project.
        static void Design(Project project)
        {
            project.ProjectName = "Well plant";
            App.Design(project, "Brackish Well Water", "Brackish Well Water (SDI<3)", 300000, 75, App.Brackish);
        }

        // Clicks Run on the button box (its report is removed) and reads pass 1's result.
        static ProjectExportData Run(ucProjectController project)
        {
            // Exactly one message, the finish message, must come back.
            Assert.Equal(new[] { "Calculation finished" }, App.Run(project));
            ProjectExportData result = project._Project.passExportList[0];
            Assert.InRange(result.FeedPressure_psi, 100, 300);      // about 7 to 21 bar for 1 900 mg/L at 75 %
            Assert.InRange(result.TPer.TDS, 5, 100);
            return result;
        }

        [Fact]
        public void NewProjectResetsTheDesign()
        {
            ucProjectController project = App.Start().Project();
            Design(project._Project);
            project._Project.passList[1].usePass = true;
            project._Project.passList[1].StageList.Add(new CStage());

            App.Send(FileTab(project), "btnNewProject_Clicked:");   // "No" to saving first

            Project p = project._Project;
            // The only alert is the warning-style save prompt.
            Assert.Equal(NSAlertStyle.Warning, Assert.Single(NSAlert.Shown).AlertStyle);   // the save prompt
            Assert.Equal("", p.ProjectName);
            Assert.Equal("", p.FeedWaterSource.WaterType.Name);
            Assert.False(p.DesignCondition.usePermeate || p.DesignCondition.useRecovery);
            // Every pass after the first is back to a single stage holding one element.
            Assert.All(p.passList.Skip(1), pass => Assert.Equal(new[] { 1 }, pass.StageList.Select(s => s.ElementList.Count)));
            Assert.False(p.passList[1].usePass);
            // The product list is reloaded rather than left empty.
            Assert.NotEmpty(p.editProductList);
        }

        [Fact]
        public void SavedProjectOpensInAFreshStartWithTheSameDesignAndResults()
        {
            ucProjectController project = App.Start().Project();
            Design(project._Project);
            ProjectExportData saved = Run(project);
            double pressure = saved.FeedPressure_psi, tds = saved.TPer.TDS;
            string path = Path.Combine(_folder, "plant.qplus");
            Choose(path);
            // Save As consumes the queued path; the following Save reuses the stored path, so
            // nothing more is queued.
            App.Send(FileTab(project), "btnSaveAs_Clicked:");
            project._Project.ProjectName = "Well plant B";
            App.Send(FileTab(project), "btnSave_Clicked:");   // the known path: no panel
            // The last two alerts are the two save confirmations.
            Assert.Equal(new[] { "Saved", "Saved" }, NSAlert.Shown.Skip(NSAlert.Shown.Count - 2).Select(a => a.MessageText));
            // The file is JSON that deserializes to a Project and holds the name set before the
            // second save.
            Assert.Equal("Well plant B", JsonConvert.DeserializeObject<Project>(File.ReadAllText(path)).ProjectName);

            // The project is opened in a newly started app, so the design read back comes from the
            // file.
            ViewController main = App.Start();
            project = main.Project();
            Choose(path);
            App.Send(FileTab(project), "btnOpen_Clicked:");
            Project p = project._Project;
            // The window title carries the opened file's name in brackets.
            Assert.Equal("Q+ Renovation[plant.qplus]", main.Title);
            Assert.Equal("Well plant B", p.ProjectName);
            Assert.Equal("Brackish Well Water", p.FeedWaterSource.WaterType.Name);
            Assert.Equal(new[] { 6, 3 }, p.passList[0].StageList.Select(s => s.NumberOfVessels));
            ProjectExportData reopened = Run(project);
            Assert.Equal(pressure, reopened.FeedPressure_psi, 3);      // the solver stops within its own tolerance
            Assert.Equal(tds, reopened.TPer.TDS, 3);                   // the products as product.bin ships them
        }

        [Fact]
        public void SaveWithNoPathAndACancelledPanelWritesNothing()
        {
            ViewController main = App.Start();
            App.Send(FileTab(main.Project()), "btnSave_Clicked:");   // the panel is cancelled
            // A cancelled save shows no alert and leaves both the main and project paths empty.
            Assert.Empty(NSAlert.Shown);
            Assert.Equal("", main._selectedFilePath);
            Assert.Equal("", main.Project()._Project.fileName);
        }

        [Fact]
        public void CaseAsSavesTheNextCaseNumberAndOpensIt()
        {
            ViewController main = App.Start();
            ucProjectController project = main.Project();
            Design(project._Project);
            Choose(Path.Combine(_folder, "plant.qplus"));
            App.Send(FileTab(project), "btnSaveAs_Clicked:");

            // Case As needs no panel: it names the next file by adding _Case#n to the current one,
            // saves it and opens it, as the title shows.
            App.Send(FileTab(project), "btnCaseAs_Clicked:");
            Assert.Equal("Q+ Renovation[plant_Case#1.qplus]", main.Title);
            App.Send(((ucMenu_DesignController)App.Field(project, "_ucMenuDesign")).View, "caseas_clicked:");
            Assert.Equal("Q+ Renovation[plant_Case#2.qplus]", main.Title);
            // All three entry points continue one numbering, so the third click gives #3.
            App.Send(((ucMenu_DesignToolController)App.Field(project, "_ucMenuDesignTool")).View, "btnCaseAsClicked:");
            Assert.Equal("Q+ Renovation[plant_Case#3.qplus]", main.Title);

            // The original plus three case files, sorted by name.
            Assert.Equal(new[] { "plant.qplus", "plant_Case#1.qplus", "plant_Case#2.qplus", "plant_Case#3.qplus" }, Directory.GetFiles(_folder).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Equal(Path.Combine(_folder, "plant_Case#3.qplus"), project._Project.fileName);
            Assert.Equal(new[] { 6, 3 }, project._Project.passList[0].StageList.Select(s => s.NumberOfVessels));
        }

        [Fact]
        public void ImportedOldProjectShowsItsDesignAndRunsOnItsProducts()
        {
            ucProjectController project = App.Start().Project();
            // The old-format sample file ships in the data folder beside the test binaries.
            Choose(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "brackish-two-stage.nhpx"));
            App.Send(FileTab(project), "loadOldFile_Clicked:");

            Project p = project._Project;
            Assert.Equal("Old Well Plant", p.ProjectName);
            Assert.Equal("Old Well Water", p.FeedWaterSource.WaterType.Name);
            Assert.Equal(new[] { true, false, false }, p.passList.Select(x => x.usePass));
            Assert.Equal(new[] { 6, 3 }, p.passList[0].StageList.Select(s => s.NumberOfVessels));
            Assert.All(p.passList[0].StageList, s => Assert.Equal("OLD BW 8040", Assert.Single(s.ElementList).ProductName));

            // The imported element is now in the product file, tied to its imported test condition.
            products imported = JsonConvert.DeserializeObject<List<products>>(File.ReadAllText(Application.StartupPath + "product.bin")).Single(x => x.productsName == "OLD BW 8040");
            // The product's testCondition holds the condition number as text, so No is compared
            // through ToString.
            editCondition condition = JsonConvert.DeserializeObject<List<editCondition>>(File.ReadAllText(Application.StartupPath + "TestCondition.bin")).Single(x => x.No.ToString() == imported.testCondition);
            Assert.Equal((2000, 225, 15), (condition.TDS, condition.FeedPressure, condition.Recovery));
            Assert.Equal(400, imported.ft2);

            Run(project);
            // After the run, each element refers to the imported product by its number.
            Assert.All(p.passList[0].StageList, s => Assert.Equal(imported.No, s.ElementList[0].ProductNumebr));
        }

        [Fact]
        public void AProjectWrittenByTheBinaryFormatterOpens()
        {
            ucProjectController project = App.Start().Project();
            Design(project._Project);
            string path = Path.Combine(_folder, "binary.qplus");
            // The project is written with BinaryFormatter, so Open must read that format as well
            // as the JSON saves.
            using (FileStream file = File.Create(path))
                new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(file, project._Project);
            project = App.Start().Project();
            Choose(path);
            App.Send(FileTab(project), "btnOpen_Clicked:");
            Assert.Equal("Well plant", project._Project.ProjectName);
            Assert.Equal(new[] { 6, 3 }, project._Project.passList[0].StageList.Select(s => s.NumberOfVessels));
        }

        [Fact]
        public void AFileThatIsNotAProjectIsRefused()
        {
            ViewController main = App.Start();
            ucProjectController project = main.Project();
            Design(project._Project);
            string path = Path.Combine(_folder, "notes.qplus");
            File.WriteAllText(path, "shopping list: salt, membranes");
            Choose(path);
            App.Send(FileTab(project), "btnOpen_Clicked:");

            // Opening fails with an alert naming loadFile2, and the project and title stay as they
            // were.
            Assert.StartsWith("loadFile2(", NSAlert.Shown.Last().MessageText);
            Assert.Equal("Well plant", project._Project.ProjectName);
            Assert.DoesNotContain("notes", main.Title);
            // The open label with its panel cancelled keeps the project too.
            App.Outlet<bobsLabel>(FileTab(project), "lblFile").MouseDown(null);
            // The designed project name is still in place.
            Assert.Equal("Well plant", project._Project.ProjectName);
        }
    }
}
