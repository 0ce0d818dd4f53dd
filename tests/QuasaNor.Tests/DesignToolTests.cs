/*
 * Drives the design tools through their UI handlers the way a user would. Each test builds the
 * same one-pass design and runs it for a baseline. It then opens a tool by sending its action
 * selector to a menu or canvas view, fills the tool window's outlets and saves. Finally it asserts
 * both the values stored on the Project and how a second run shifts the exported result. Values
 * typed in bar or m³/d are checked against the psi and gpd the project stores, using the two
 * conversion constants.
 */
using System;
using System.Linq;
using AppKit;
using SoltaVo;
using Xunit;

namespace QuasaNor.Tests
{
    /// <summary>The design tools, each opened from its menu label or diagram icon.</summary>
    public class DesignToolTests
    {
        /// <summary>
        /// Used only as expected values: 1 bar typed should be stored as about 14.5 psi, and 100
        /// m³/d as about 26 417 gpd. The asserts allow a 0.1 % or few-hundredths band around them.
        /// </summary>
        const double PsiPerBar = 14.5038, GpdPerM3d = 264.172;

        // The started app's project, designed from its own loaded lists: brackish well water, pass 1
        // of 6 + 3 vessels x 7 elements, 300 000 gpd permeate at 75 % recovery.
        static ucProjectController Design()
        {
            ucProjectController app = App.Start().Project();
            App.Design(app._Project, "Brackish Well Water", null, 300000, 75, App.Brackish);
            return app;
        }

        // Pass 2 of one stage of 3 vessels, fed by pass 1's permeate, at 80 % recovery.
        static void AddPass2(Project p)
        {
            // The pass flag, its 80 % recovery and the design condition's useRecovery2 flag are
            // set together before the single stage is added, so the pass is complete when a test
            // opens a tool or runs.
            p.passList[1].usePass = true;
            p.passList[1].Recovery = 80;
            p.DesignCondition.useRecovery2 = true;
            App.Stages(p, 1, (3, "SELSALIO BW 400 R"));
        }

        static ProjectExportData Run(ucProjectController app)
        {
            // Every message the run returns must be the finish message, so a run that reports any
            // warning or error fails here. Pass 1's export is returned because every assert reads
            // that pass.
            Assert.All(App.Run(app), a => Assert.Equal("Calculation finished", a));
            return app._Project.passExportList[0];
        }

        /// <summary>
        /// Looks up a private view-controller field of the project controller by name and returns
        /// its view, which is what the menu action selectors are sent to.
        /// </summary>
        static NSView Menu(ucProjectController app, string name) => ((NSViewController)App.Field(app, name)).View;

        /// <summary>
        /// Same lookup one level deeper: stage, split and recirculation icons belong to the canvas
        /// controller reached through _ucCanvas.
        /// </summary>
        static NSView Canvas(ucProjectController app, string name) => ((NSViewController)App.Field(App.Field(app, "_ucCanvas"), name)).View;

        /// <summary>
        /// Forms opened from canvas icons are found as the window currently run modally, so each
        /// must be opened before it is cast.
        /// </summary>
        static NSWindow Modal => NSApplication.SharedApplication.ModalWindow;

        [Fact]
        public void ErdAndPumpEfficiencyLowerTheSpecificEnergy()
        {
            ucProjectController app = Design();
            double before = Run(app).SpecificEnergy_kwh;

            // The ERD window is reached through the controller's field after the menu click, not
            // through Modal.
            App.Send(Menu(app, "_ucMenuDesign"), "erd_Clicked:");
            frm_ERD erd = ((frm_ERDController)App.Field(app, "_windowERD")).Window;
            App.Outlet<NSComboBox>(erd, "cbERD").SelectItem(1);                 // isobaric
            App.Outlet<NSTextField>(erd, "txt_pumpEfficiency").DoubleValue = 85;
            App.Send(erd, "btnSave_clicked:");

            Project p = app._Project;
            // Save writes the combo choice and the typed efficiency onto the shared Project at
            // once, before any run.
            Assert.Equal(ERDType.Isobaric, p.ERD.type);
            Assert.Equal(85, p.energyEfficiency.PumpEfficiency);
            Assert.InRange(p.ERD.isobaric_HPDifferential, 14.6, 14.8);   // 1 bar shown in bar and saved back in psi
            ProjectExportData after = Run(app);
            Assert.Equal(85, after.PumpEfficiency_percent);
            // The pump needs 80/85 of the energy and the device returns part of the concentrate's.
            Assert.True(after.SpecificEnergy_kwh < before * 80 / 85, $"{after.SpecificEnergy_kwh} vs {before}");
        }

        [Fact]
        public void SimpleSplitInCubicMetresPerDayTakesPermeateFromPass2Feed()
        {
            ucProjectController app = Design();
            Project p = app._Project;
            AddPass2(p);
            // The display unit is switched before the split window opens, so the typed 100 is read
            // as m³/d and stored converted to gpd.
            p.nowUnit.Flow = FlowType.m3PerDay;

            App.Send(Menu(app, "_ucMenuDesign"), "split_Clicked:");
            App.Send(Canvas(app, "_simpleSplit1"), "simpleClicked:");
            var split = (frm_simpleSplit)Modal;
            App.Outlet<BobsTextField>(split, "txt_simple").Text = "";           // saves nothing yet
            App.Send(split, "btnSave_Clicked:");
            // An empty entry leaves Simple at 0.
            Assert.Equal(0, p.passList[0].PermeateSplitInfo.Simple);
            App.Send(Canvas(app, "_partialSplit1"), "partial_Clicked:");          // the partial split's window alike
            var partial = (frm_partialSplit)Modal;
            App.Outlet<NSTextField>(partial, "txt_partial").StringValue = "";
            App.Send(partial, "btnSave_Clicked:");
            // Saving an empty partial split leaves its value at 0 and keeps pass 1 at two stages.
            Assert.Equal((0.0, 2), (p.passList[0].PermeateSplitInfo.Partial, p.passList[0].StageList.Count));
            App.Send(Canvas(app, "_simpleSplit1"), "simpleClicked:");
            split = (frm_simpleSplit)Modal;
            App.Outlet<BobsTextField>(split, "txt_simple").Text = "100";        // m³/d, item 0
            App.Send(split, "btnSave_Clicked:");

            CPermeateSplit info = p.passList[0].PermeateSplitInfo;
            // The value type records the unit the user chose, while Simple holds gpd: 100 ×
            // 264.172 ≈ 26 417.
            Assert.Equal(SoltaVo.ValueType.m3PerDay, info.SimpleValueType);
            Assert.InRange(info.Simple, 100 * GpdPerM3d * 0.999, 100 * GpdPerM3d * 1.001);
            Run(app);
            // Pass 2's feed is pass 1's permeate minus the stream split off, within 1 gpd either
            // side.
            Assert.InRange(p.passList[1].FeedFlow, p.passList[0].PermeateFlow - info.Simple - 1, p.passList[0].PermeateFlow - info.Simple + 1);
        }

        [Fact]
        public void ConcentrateRecirculationRaisesTheSaltOnTheMembranesAndIsRefusedWithAnErd()
        {
            ucProjectController app = Design();
            Project p = app._Project;
            double before = Run(app).TPer.TDS;

            App.Send(Menu(app, "_ucMenuDesign"), "recirculation_Clicked:");
            // The menu click shows the recirculation icons; the concentrate icon then opens its
            // form as the modal window.
            App.Send(Canvas(app, "_recirculation1"), "recirculation_Clicked:");
            var form = (frm_recirculationConcentrate)Modal;
            App.Outlet<NSComboBox>(form, "cbFlowTypes").SelectItem(1);           // %
            App.Outlet<BobsTextField>(form, "txtConc").StringValue = "10";
            // App.Pick selects the item by its text rather than by index.
            App.Pick(App.Outlet<NSComboBox>(form, "cbBeforeAfter"), "Before pump");
            App.Send(form, "btnSave_Clicked:");

            CRecirculation info = p.passList[0].RecirculationInfo;
            Assert.True(info.UseRecirculation);
            // Target pass 1 means the concentrate is returned into pass 1's own feed.
            Assert.Equal((10d, SoltaVo.ValueType.percent, 1, beforeAfterPump.before), (info.Concentrate, info.ConcentrateValueType, info.targetPassNumber, info.pumpBeforeAfter));
            // Concentrate mixed back into the feed raises the salt reaching the membranes, so
            // permeate TDS goes up.
            Assert.True(Run(app).TPer.TDS > before);
            // Opened again, it shows the side it was saved with.
            App.Send(Canvas(app, "_recirculation1"), "recirculation_Clicked:");
            form = (frm_recirculationConcentrate)Modal;
            // When the form opens again, the combo is set from the saved pumpBeforeAfter.
            Assert.Equal("Before pump", App.Outlet<NSComboBox>(form, "cbBeforeAfter").StringValue);

            // With an ERD on pass 1 the icon refuses and opens nothing (the run with recirculation
            // put a copy of the project in place).
            app._Project.ERD.type = ERDType.Isobaric;
            // Cleared so the single-alert check counts only the refusal that follows.
            NSAlert.Shown.Clear();
            App.Send(Canvas(app, "_recirculation1"), "recirculation_Clicked:");
            Assert.Equal("Recirculation cannot be applied with ERD.", NSAlert.Shown.Single().MessageText);
            // Modal is still the earlier form, showing the click opened no new window.
            Assert.Same(form, Modal);
        }

        [Fact]
        public void PermeateRecirculationReachesTheRunAndDeleteTurnsItOff()
        {
            ucProjectController app = Design();
            Project p = app._Project;
            double before = Run(app).TPer.TDS;

            App.Send(Menu(app, "_ucMenuDesign"), "recirculation_Clicked:");
            // _recirculation1_per is the permeate icon beside the concentrate one.
            App.Send(Canvas(app, "_recirculation1_per"), "recirculation_Clicked:");
            var form = (frm_recirculationPermeate)Modal;
            App.Outlet<NSComboBox>(form, "cbFlowTypes").SelectItem(1);           // %
            App.Outlet<BobsTextField>(form, "txtPermeate").StringValue = "20";
            App.Send(form, "btnSave_Clicked:");
            CRecirculation info = p.passList[0].RecirculationInfo;
            Assert.Equal((true, 1), (info.UseRecirculation, info.targetPassNumber));
            // Permeate back in the feed dilutes it.
            Assert.True(Run(app).TPer.TDS < before);

            App.Send(Canvas(app, "_recirculation1_per"), "recirculation_Clicked:");
            // Delete is sent to the modal window, which is the permeate form just opened.
            App.Send(Modal, "btnDelete_Clicked:");
            info = app._Project.passList[0].RecirculationInfo;
            // Delete clears both the flag and the permeate amount.
            Assert.Equal((false, 0d), (info.UseRecirculation, info.Permeate));
            // With recirculation removed, the result matches the baseline to two decimal places.
            Assert.Equal(before, Run(app).TPer.TDS, 2);
        }

        [Fact]
        public void BoostAndBackPressureCommitOnLeave()
        {
            ucProjectController app = Design();
            Project p = app._Project;
            double before = Run(app).FeedPressure_psi;

            // Both menu items are clicked so the stage view shows its boost and back-pressure
            // fields.
            App.Send(Menu(app, "_ucMenuDesign"), "boostPressure_Clicked:");
            App.Send(Menu(app, "_ucMenuDesign"), "backPressure_Clicked:");
            NSView stage1 = Canvas(app, "_ucStage1_1");
            BobsTextField boost = App.Outlet<BobsTextField>(stage1, "txt_boostPressure"), back = App.Outlet<BobsTextField>(stage1, "txt_backPressure");
            Assert.False(boost.Hidden);
            boost.Text = "2";                                                  // bar
            // The field commits its value on MouseExited, so each edit is followed by it before
            // the project is read.
            boost.MouseExited(null);
            back.Text = "";                                                    // empty: stored as 0
            back.MouseExited(null);
            // 2 bar × 14.5038 ≈ 29.01 psi, stored on stage 1.
            Assert.InRange(p.passList[0].StageList[0].boostPressurePSI, 2 * PsiPerBar - 0.01, 2 * PsiPerBar + 0.01);
            Assert.Equal(0, p.passList[0].StageList[0].backPressurePSI);

            ProjectExportData result = Run(app);
            // Stage 2 starts at stage 1's concentrate pressure plus the boost; stage 1 needs less.
            Assert.InRange(result.stageTableList[1].ROFeedPressure_psi - result.stageTableList[0].ConcentratePressure_psi, 2 * PsiPerBar - 0.1, 2 * PsiPerBar + 0.1);
            // With the boost carrying stage 2, the pass's feed pressure drops below the baseline.
            Assert.True(result.FeedPressure_psi < before);

            back.Text = "1";
            back.MouseExited(null);
            // Adding 1 bar of back pressure raises the required feed pressure above the boosted
            // run.
            Assert.True(Run(app).FeedPressure_psi > result.FeedPressure_psi);
        }

        [Fact]
        public void RawWaterBlendingAddsFeedToThePermeateAndIsRefusedWithPass2()
        {
            ucProjectController app = Design();
            Project p = app._Project;
            double before = Run(app).TPer.TDS;

            // The unit is set before the window opens, so the 100 typed is read as m³/d.
            p.nowUnit.Flow = FlowType.m3PerDay;
            App.Send(Menu(app, "_ucMenuDesign"), "rawwater_clicked:");
            frm_rawWaterBlending form = ((frm_rawWaterBlendingController)App.Field(app, "_windowRawWaterBlending")).Window;
            App.Outlet<BobsTextField>(form, "txt_rawwater").DoubleValue = 100;   // m³/d, item 0
            App.Send(form, "btnSave_clicked:");
            // The stored type is gpd whatever unit was typed, and the value is converted: 100 m³/d
            // is about 26 417 gpd.
            Assert.Equal(SoltaVo.ValueType.gpd, p.RawWaterBlendingType);
            Assert.InRange(p.RawWaterBlending, 100 * GpdPerM3d * 0.999, 100 * GpdPerM3d * 1.001);

            ProjectExportData result = Run(app);
            // Blended flow equals permeate plus the raw water, to three decimals.
            Assert.Equal(p.passList[0].PermeateFlow + p.RawWaterBlending, p.passList[0].Total_blendedFlow, 3);
            // The product mixes 300 000 gpd of permeate with 26 417 gpd of about 1 900 mg/L feed.
            Assert.InRange(result.TPer.TDS, before + 100, before + 200);

            // With a second pass on, saving a new amount raises one alert and leaves the earlier
            // 26 417 gpd in place.
            AddPass2(p);
            NSAlert.Shown.Clear();
            App.Send(Menu(app, "_ucMenuDesign"), "rawwater_clicked:");
            form = ((frm_rawWaterBlendingController)App.Field(app, "_windowRawWaterBlending")).Window;
            App.Outlet<BobsTextField>(form, "txt_rawwater").DoubleValue = 200;
            App.Send(form, "btnSave_clicked:");
            Assert.Single(NSAlert.Shown);
            Assert.InRange(p.RawWaterBlending, 100 * GpdPerM3d * 0.999, 100 * GpdPerM3d * 1.001);
        }

        [Fact]
        public void InterStagePressureLossLowersTheSecondStageFeed()
        {
            ucProjectController app = Design();
            Project p = app._Project;
            double before = Run(app).FeedPressure_psi;

            // This tool sits on the design-tool menu rather than the design menu, and its window
            // is kept in _windowInterStageLoss.
            App.Send(Menu(app, "_ucMenuDesignTool"), "btnInterstagePressureLossClicked:");
            var form = ((frm_InterStagePressureLossController)App.Field(app, "_windowInterStageLoss")).Window;
            App.Outlet<NSTextField>(form, "txt11_2").DoubleValue = 1;              // bar, between stages 1 and 2
            App.Send(form, "btnSaveClicked:");
            // 1 bar is saved as about 14.5 psi in the first slot of pass 1's list.
            Assert.InRange(p.passList[0].InterStagePressureLossList[0], PsiPerBar - 0.01, PsiPerBar + 0.01);
            // Saving the loss must not switch pass 2 on.
            Assert.False(p.passList[1].usePass);

            ProjectExportData result = Run(app);
            // Stage 2's feed is stage 1's concentrate pressure less the 1 bar loss, within 0.1
            // psi. The first stage's feed pressure has to rise to make up for it.
            Assert.InRange(result.stageTableList[0].ConcentratePressure_psi - result.stageTableList[1].ROFeedPressure_psi, PsiPerBar - 0.1, PsiPerBar + 0.1);
            Assert.True(result.FeedPressure_psi > before);
        }

        [Fact]
        public void SpecSheetListsTheElementRows()
        {
            ucProjectController app = Design();
            App.Send(Menu(app, "_ucMenuDesign"), "spec_Clicked:");
            NSTableView grid = App.Outlet<NSTableView>((frm_specSheet)Modal, "reportGrid");
            // Reads a cell as the table shows it: the column is found by title, and the delegate
            // builds the text field for that row.
            string Cell(int row, string column) =>
                ((NSTextField)grid.Delegate.GetViewForItem(grid, grid.TableColumns().Single(c => c.Title == column), row)).StringValue;

            int rows = (int)grid.DataSource.GetRowCount(grid);
            // The spec sheet is expected to list 13 element rows from the started app's product
            // list.
            Assert.Equal(13, rows);
            // Rows are keyed by element name; ToDictionary throws on a repeated name, so duplicate
            // rows fail the test.
            var byName = Enumerable.Range(0, rows).ToDictionary(r => Cell(r, "Element"));
            // The elements this design uses are listed; the 440 ft² model gives 10 % more flow than the 400.
            Assert.Equal("225", Cell(byName["SELSALIO BW 400 R"], "Pressure (psi)"));
            // The flow ratio of the 440 to the 400 model is checked to three decimals.
            Assert.Equal(1.1, double.Parse(Cell(byName["SELSALIO SW 440 R"], "Flow (GPD)")) / double.Parse(Cell(byName["SELSALIO SW 400 R"], "Flow (GPD)")), 3);
        }

        [Fact]
        public void ProjectInformationIsWrittenFromTheInfoBox()
        {
            ucProjectController app = Design();
            NSView box = Menu(app, "_ucProjectInfoBox");
            // Clicking the box's text opens the edit form modally.
            App.Send(box, "allText_clicked:");
            var form = (frm_projectionInfoEdit)Modal;
            App.Outlet<BobsTextField>(form, "txt_projectName").Text = "Well field B";
            App.Outlet<BobsTextField>(form, "txt_customer").Text = "Water board";
            App.Outlet<NSDatePicker>(form, "dt_datetime").DateValue = new DateTime(2026, 3, 5, 12, 0, 0).ToNSDate();
            App.Send(form, "btn_save_clicked:");

            Project p = app._Project;
            Assert.Equal(("Well field B", "Water board"), (p.ProjectName, p.customerName));
            Assert.Equal(new DateTime(2026, 3, 5, 12, 0, 0), p.updateDate);
            // The box labels are refreshed only through this call, so it runs before the date
            // label is read. The label shows the date in year-month-day form.
            app.updateProjectBoxAllControls();
            Assert.Equal("2026-03-05", App.Outlet<NSTextField>(box, "txt_updateDate").StringValue);
        }
    }
}
