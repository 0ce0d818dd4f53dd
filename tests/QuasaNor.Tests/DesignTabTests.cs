/*
 * Drives the Design tab's windows, side panel and diagram through the reflection helpers in App.
 * Each test starts the app and designs pass 1 from the loaded lists. It then sends selectors to
 * controllers as clicks would, sets outlet fields and commits them, runs the calculation, and
 * checks the stored project and the pass export. A window opened by a send is read from
 * NSApplication.SharedApplication.ModalWindow right after that send, and WhileModal answers the
 * windows they open in turn. Tests that save water types write waterType.bin back in a finally
 * block, since the other tests read the same file.
 */
using System;
using System.IO;
using System.Linq;
using AppKit;
using Foundation;
using SoltaVo;
using Xunit;

namespace QuasaNor.Tests
{
    /// <summary>The Design tab's windows, the side panel and the diagram, driven as a user does.</summary>
    public class DesignTabTests
    {
        // The started app's project, designed from its own lists: brackish well water, pass 1 of
        // 6 + 3 vessels x 7 elements, 300 000 gpd (47.3 m3/h) permeate at 75 % recovery.
        static ucProjectController Design()
        {
            // App.Start runs Main and returns the main window's controller; Project reads that
            // controller's private _ucProjectController field.
            ucProjectController app = App.Start().Project();
            // Water type and source are found by exact name in the project's own lists (First
            // throws if a name is absent). Pass 1's stages are replaced by the 6 + 3 vessels of
            // App.Brackish.
            App.Design(app._Project, "Brackish Well Water", "Brackish Well Water (SDI<3)", 300000, 75, App.Brackish);
            return app;
        }

        // Clicks Run on the project view's button box; the run must finish without another message.
        static ProjectExportData Run(ucProjectController app)
        {
            // App.Run clears NSAlert.Shown before clicking, so the array holds only this run's
            // alerts; any warning or error adds an entry and fails the Equal. Index 0 of
            // passExportList is pass 1.
            Assert.Equal(new[] { "Calculation finished" }, App.Run(app));
            return app._Project.passExportList[0];
        }

        /// <summary>
        /// Reads a private controller field by name; the cast throws if the field holds something
        /// other than a view controller.
        /// </summary>
        static NSView View(object owner, string field) => ((NSViewController)App.Field(owner, field)).View;

        // Types text into a field and moves the pointer out of it.
        static void Type(object owner, string field, double value)
        {
            // Setting DoubleValue alone stores nothing; the later asserts on the project rely on
            // the MouseExited handler that follows to read the field and commit it.
            var box = App.Outlet<NSTextField>(owner, field);
            box.DoubleValue = value;
            box.MouseExited(new NSEvent());
        }

        /// <summary>
        /// The cast goes through object so any T compiles; a modal window of another type throws
        /// InvalidCastException at the line that expected it.
        /// </summary>
        static T Modal<T>() => (T)(object)NSApplication.SharedApplication.ModalWindow;

        [Fact]
        public void FeedSourceAndMembraneAgeSetTheFoulingFactorAndRaiseThePressure()
        {
            ucProjectController app = Design();
            // Baseline pressure, taken before the condition window changes the fouling.
            double fresh = Run(app).FeedPressure_psi;
            App.Send(View(app, "_ucMenuDesign"), "btnFeedWaterCondiitonClicked:");
            var window = Modal<frm_designCondition>();
            NSComboBox source = App.Outlet<NSComboBox>(window, "cb_feedWaterSource");
            double loss = App.Outlet<NSTextField>(window, "txt_1stFlowLoss").DoubleValue;
            // The flow loss read just before is compared afterwards, which shows an unknown source
            // name left the window unchanged.
            source.StringValue = "Lake";                                // a name not in the list changes nothing
            App.Send(window, "change_FeedWater:");
            Assert.Equal(loss, App.Outlet<NSTextField>(window, "txt_1stFlowLoss").DoubleValue);
            // The seawater open intake source brings its 7 %/year flow loss; 3 years of age.
            App.Pick(source, "Seawater-Open Intake (SDI<5)");
            App.Send(window, "change_FeedWater:");
            Type(window, "txt_1stMembraneAge", 3);
            // A 7 %/year flow loss over 3 years gives a fouling factor of (1 - 0.07)^3 = 0.93^3 ≈
            // 0.804357, compared to 6 decimals.
            Assert.Equal(Math.Pow(0.93, 3), App.Outlet<NSTextField>(window, "txt_1stFoulingFactor").DoubleValue, 6);
            App.Send(window, "btnSave_Clicked:");
            CPass pass = app._Project.passList[0];
            Assert.Equal("Seawater-Open Intake (SDI<5)", app._Project.FeedWaterSource.WaterSource.Name);
            // The 10 is the salt passage increase per year that the test expects the chosen source
            // to bring with its flow loss; 3 is the typed age.
            Assert.Equal(new double[] { 7, 10, 3 }, new[] { pass.FlowLossPerYear, pass.SaltPassageIncreasePerYear, pass.MembraneAge });
            Assert.Equal(Math.Pow(0.93, 3), pass.FoulingFactor, 6);
            // Older, fouled membranes need more pressure for the same permeate.
            Assert.True(Run(app).FeedPressure_psi > fresh * 1.05);

            // The AMLT button hands a copy of the workbook in /tmp to `open`.
            string log = Path.GetTempFileName();
            // The process launched by the button writes to the file named in OPEN_LOG.
            // GetTempFileName already created that file empty, so the loop polls for text rather
            // than for the file, up to 50 × 100 ms = 5 s.
            Environment.SetEnvironmentVariable("OPEN_LOG", log);
            // Deleting the copy first makes the size check below prove this click made it, not an
            // earlier test.
            File.Delete("/tmp/AMLT20180116.xlsx");
            App.Send(window, "btnAMLT_Clicked:");
            for (int i = 0; i < 50 && File.ReadAllText(log) == ""; i++)
                System.Threading.Thread.Sleep(100);
            Environment.SetEnvironmentVariable("OPEN_LOG", null);
            // The exact line the logger writes, newline included.
            Assert.Equal("open: /tmp/AMLT20180116.xlsx\n", File.ReadAllText(log));
            File.Delete(log);
            // The copy must have the same length as the workbook shipped beside the app.
            Assert.Equal(new FileInfo(Application.StartupPath + "AMLT20180116.xlsx").Length, new FileInfo("/tmp/AMLT20180116.xlsx").Length);
        }

        [Fact]
        public void IonCompositionBalancesTheWaterAndSavesItAsANamedType()
        {
            // kept holds the list file's text so the finally block can undo the save of "Brackish
            // + NaCl", which would otherwise show up in later tests.
            string list = Application.StartupPath + "waterType.bin", kept = File.ReadAllText(list);
            try
            {
                ucProjectController app = Design();
                ProjectExportData before = Run(app);
                App.Send(View(app, "_ucMenuDesign"), "btnIonCompositionClicked:");
                var window = Modal<frm_feedWaterInformation>();
                var name = App.Outlet<NSComboBox>(window, "cbFeedWaterType");
                Assert.Equal("Brackish Well Water", name.StringValue);
                // 1 000 mg/L of NaCl more: 393.4 Na and 606.6 Cl.
                double na = App.Outlet<NSTextField>(window, "txt_Nappm").DoubleValue + 393.4;
                Type(window, "txt_Nappm", na);
                Type(window, "txt_Clppm", App.Outlet<NSTextField>(window, "txt_Clppm").DoubleValue + 606.6);
                // A save without a name gets the window's own answer and changes nothing.
                name.StringValue = "";
                App.Send(window, "btnSave_Clicked:");
                // The window keeps its own message text in WaterTypeNameIsEmpty; Last is the alert
                // this save raised, and the unchanged file shows nothing was written.
                Assert.Equal((string)App.Field(window, "WaterTypeNameIsEmpty"), NSAlert.Shown.Last().MessageText);
                Assert.Equal(kept, File.ReadAllText(list));

                // Balance on all cations (chosen in the ion selection), which saves under the new name.
                name.StringValue = "Brackish + NaCl";
                // The handler gets the ion selection window that btnBalanceIon_Clicked: opens
                // modally. It switches the radios by State, then sends change_ChargeBalancing: so
                // the window reads them before saving.
                NSApplication.SharedApplication.WhileModal = selection =>
                {
                    App.Outlet<NSButton>(selection, "radio_allIons").State = NSCellStateValue.Off;
                    App.Outlet<NSButton>(selection, "radio_allCations").State = NSCellStateValue.On;
                    App.Send(selection, "change_ChargeBalancing:");
                    App.Send(selection, "btn_save_Click:");
                };
                App.Send(window, "btnBalanceIon_Clicked:");
                // msg_updated is the window's own text for a successful balance and save.
                Assert.Equal((string)App.Field(window, "msg_updated"), NSAlert.Shown.Last().MessageText);

                Project p = app._Project;
                Assert.Equal(ChargeBalanceType.AllCations, p.FeedWaterSource.ChargeBalance);
                Assert.Equal("Brackish + NaCl", p.FeedWaterSource.WaterType.Name);
                // The stored water type keeps the typed sodium; the balanced values live
                // separately in BalancedPPM.
                Assert.Equal(na, p.FeedWaterSource.WaterType.Na.ppm, 6);
                Assert.Contains("Brackish + NaCl", File.ReadAllText(list));
                // Balanced on the cations: their charge (meq/L) matches the anions'.
                _Ioncomposition b = p.BalancedPPM;
                // Charges are summed as meq/L, dividing each ion's mg/L by its equivalent weight
                // (molar mass over charge); for example Mg is 24.31 / 2 = 12.15 and SO4 is 96.06 /
                // 2 = 48.03.
                double cations = b.Na / 22.99 + b.K / 39.10 + b.Mg / 12.15 + b.Ca / 20.04 + b.Sr / 43.81 + b.Ba / 68.67 + b.NH4 / 18.04;
                double anions = b.Cl / 35.45 + b.SO4 / 48.03 + b.HCO3 / 61.02 + b.CO3 / 30.00 + b.NO3 / 62.00 + b.F / 19.00 + b.Br / 79.90 + b.PO4 / 31.66;
                Assert.InRange(cations / anions, 0.99, 1.01);
                // Balancing on the cations leaves the anions as entered, so the balanced chloride
                // equals the stored one.
                Assert.Equal(b.Cl, p.FeedWaterSource.WaterType.Cl.ppm, 3);
                // In a new start on a project balanced on the cations, the selection saved as it
                // opens keeps that balance.
                ucProjectController again = Design();
                // Design started the app again. The balance is set on the new project before its
                // ion window opens, so the selection window opens with it.
                again._Project.FeedWaterSource.ChargeBalance = ChargeBalanceType.AllCations;
                // WhileModal is cleared while the ion composition window itself opens, so the
                // handler does not run on that window.
                NSApplication.SharedApplication.WhileModal = null;
                App.Send(View(again, "_ucMenuDesign"), "btnIonCompositionClicked:");
                // This time the selection is saved without touching its radios; the assert shows
                // the balance it opened with survives the save.
                NSApplication.SharedApplication.WhileModal = selection => App.Send(selection, "btn_save_Click:");
                App.Send(Modal<frm_feedWaterInformation>(), "btnBalanceIon_Clicked:");
                Assert.Equal(ChargeBalanceType.AllCations, again._Project.FeedWaterSource.ChargeBalance);

                // The saltier feed needs more pressure.
                ProjectExportData after = Run(app);
                // The feed salinity rises by about the 1 000 mg/L added, within 900 to 1 200.
                Assert.InRange(after.Feedsalinity_ppm - before.Feedsalinity_ppm, 900, 1200);
                Assert.True(after.FeedPressure_psi > before.FeedPressure_psi);
            }
            finally
            {
                // The handler is cleared so modal windows in later tests do not run it.
                NSApplication.SharedApplication.WhileModal = null;
                File.WriteAllText(list, kept);
            }
        }

        [Fact]
        public void SystemConfigurationCommitsFlowsPassesAndTheErd()
        {
            ucProjectController app = Design();
            App.Send(View(app, "_ucMenuDesign"), "btnConfigurationClicked:");
            var window = Modal<frm_systemConfiguration>();
            // 50 m3/h of permeate (the project's flow unit) at 70 % recovery.
            Type(window, "txt_1stPermeateFlow", 50);
            Type(window, "txt_1stRecovery", 70);
            Project p = app._Project;
            Assert.Equal(1, p.passList[0].PermeateFlow / (50 * 24 / 0.003785411784), 4);   // stored in gpd
            Assert.Equal(70, p.passList[0].Recovery);
            // With permeate and recovery fixed, the window shows the feed as 50 / 0.7 ≈ 71.4 m3/h.
            Assert.Equal(50 / 0.7, App.Outlet<NSTextField>(window, "txt_1stFeedFlow").DoubleValue, 1);
            Assert.Equal(70, App.Outlet<NSTextField>(window, "txt_Overall").DoubleValue, 6);
            // The pass 2 radio turns pass 2 on; the pass 1 radio at 589 turns it off again, so the
            // run uses pass 1 alone.
            App.Send(window, "radio_pass2_clicked:");
            Assert.True(p.passList[1].usePass);
            Type(window, "txt_2ndPermeateFlow", 30);
            Assert.Equal(1, p.passList[1].PermeateFlow / (30 * 24 / 0.003785411784), 4);
            App.Send(window, "radio_pass1_clicked:");
            Assert.False(p.passList[1].usePass);
            ProjectExportData plain = Run(app);
            // The run leaves the feed at permeate / recovery, both in gpd.
            Assert.Equal(p.passList[0].PermeateFlow / 0.7, p.passList[0].FeedFlow, 0);
            double energy = plain.SpecificEnergy_kwh;

            // An isobaric energy-recovery device lowers the energy per unit of permeate.
            App.Pick(App.Outlet<NSComboBox>(window, "cbERDType"), "Isobaric");
            App.Send(window, "ChangeERDType:");
            Assert.Equal(ERDType.Isobaric, p.ERD.type);
            // The device must cut the specific energy by at least 10 %.
            Assert.True(Run(app).SpecificEnergy_kwh < energy * 0.9);
        }

        [Fact]
        public void SidePanelSetsConditionsFlowsAndPreviewsTheFlux()
        {
            ucProjectController app = Design();
            ProjectExportData warm = Run(app);
            NSView panel = View(app, "_viewLeft");
            Project p = app._Project;
            // The panel shows the design: permeate and recovery fixed, so feed and concentrate are locked.
            Assert.Equal(1, Q_Conversion.flowChangeForSave(App.Outlet<NSTextField>(panel, "feed_1").DoubleValue, FlowType.m3PerHour) / (300000 / 0.75), 3);
            // With permeate and recovery both fixed, the feed and concentrate checkboxes stay
            // disabled.
            Assert.False(App.Outlet<NSButton>(panel, "chkfeed_1").Enabled || App.Outlet<NSButton>(panel, "chkconc_1").Enabled);

            // Picking a water type changes the project at once; brackish is picked back so the
            // pressure comparison below uses the same water.
            App.Pick(App.Outlet<NSComboBox>(panel, "cbWaterType"), "Standard Seawater");
            Assert.Equal("Standard Seawater", p.FeedWaterSource.WaterType.Name);
            App.Pick(App.Outlet<NSComboBox>(panel, "cbWaterType"), "Brackish Well Water");
            Type(panel, "rec_1", 70);
            Assert.Equal(70, p.passList[0].Recovery);
            Assert.Equal(1, p.passList[0].FeedFlow * 0.7 / p.passList[0].PermeateFlow, 3);
            // Average flux of 9 x 7 elements of 37.2 m2 each, in L/m2/h.
            double permeate = Q_Conversion.flowChangeForPrint(p.passList[0].PermeateFlow, FlowType.m3PerHour);
            // 9 vessels × 7 elements × 37.2 m2 = 2 343.6 m2. About 47.3 m3/h × 1 000 L / 2 343.6
            // m2 ≈ 20.2 L/m2/h.
            Assert.Equal(permeate * 1000 / (9 * 7 * 37.2), App.Outlet<NSTextField>(panel, "avgflux_1").DoubleValue, 1);

            // Colder feed water needs more pressure.
            Type(panel, "txt_Temp", 15);
            Assert.Equal(15, p.DesignCondition.temperature);
            // The colder feed must need at least 10 % more pressure than the first run at the
            // default temperature.
            Assert.True(Run(app).FeedPressure_psi > warm.FeedPressure_psi * 1.1);
        }

        [Fact]
        public void UnitsChangeWhatIsShownButNotWhatIsStored()
        {
            ucProjectController app = Design();
            NSView panel = View(app, "_viewLeft");
            App.Send(panel, "btnUnit_Clicked:");
            var window = Modal<frm_units>();
            // Picking the four units in the combos changes nothing until btnSave_Clicked: is sent.
            App.Pick(App.Outlet<NSComboBox>(window, "cb_Temp"), "°F");
            App.Pick(App.Outlet<NSComboBox>(window, "cb_Flow"), "gpd");
            App.Pick(App.Outlet<NSComboBox>(window, "cb_Pressure"), "psi");
            App.Pick(App.Outlet<NSComboBox>(window, "cb_Flux"), "gfd");
            App.Send(window, "btnSave_Clicked:");
            Project p = app._Project;
            Assert.Equal((TempType.F, FlowType.gpd, PressureType.psi, FluxType.gfd), (p.nowUnit.temperature, p.nowUnit.Flow, p.nowUnit.Pressure, p.nowUnit.Flux));
            // The panel now shows the stored 25 °C as 25 × 9 / 5 + 32 = 77 °F, and the stored 400
            // 000 gpd feed unconverted.
            Assert.Equal(77, App.Outlet<NSTextField>(panel, "txt_Temp").DoubleValue, 4);
            Assert.Equal(400000, App.Outlet<NSTextField>(panel, "feed_1").DoubleValue, 0);
            // 59 F typed in the panel is stored as 15 C; flows stay in gpd.
            Type(panel, "txt_Temp", 59);
            // (59 - 32) × 5 / 9 = 15 °C is stored; the permeate stays at its stored 300 000 gpd.
            Assert.Equal(15, p.DesignCondition.temperature, 4);
            Assert.Equal(300000, p.passList[0].PermeateFlow, 0);
        }

        [Fact]
        public void DiagramEditsStagesElementsAndPasses()
        {
            ucProjectController app = Design();
            object canvas = App.Field(app, "_ucCanvas");
            // Stage views are private fields of the canvas named _ucStage<pass>_<stage>.
            NSView Stage(string name) => View(canvas, name);
            CPass pass = app._Project.passList[0];
            // Remove stage 2, then add it back from stage 1 and fill it in: 4 vessels of 7 BW 400 R.
            App.Send(Stage("_ucStage1_2"), "btn_removeStageClicked:");
            Assert.Single(pass.StageList);
            // The run after removing stage 2 exports a single stage table.
            Assert.Single(Run(app).stageTableList);
            App.Send(Stage("_ucStage1_1"), "btn_addStageClicked:");
            Assert.Equal(2, pass.StageList.Count);
            // A vessel count that is no number is ignored.
            App.Outlet<NSTextField>(Stage("_ucStage1_2"), "txt_NumberOfPV").StringValue = "four";
            App.Outlet<NSTextField>(Stage("_ucStage1_2"), "txt_NumberOfPV").MouseExited(new NSEvent());
            // The added stage starts with 0 vessels, and the text that is no number leaves it at
            // 0.
            Assert.Equal(0, pass.StageList[1].NumberOfVessels);
            Type(Stage("_ucStage1_2"), "txt_NumberOfPV", 4);
            App.Pick(App.Outlet<NSComboBox>(Stage("_ucStage1_2"), "cb_element1"), "SELSALIO BW 400 R");
            Type(Stage("_ucStage1_2"), "txt_length1", 7);
            CProduct element = pass.StageList[1].ElementList.Single();
            Assert.Equal((4, "SELSALIO BW 400 R", 7), (pass.StageList[1].NumberOfVessels, element.ProductName, element.Length));
            // The element takes its product number from the product list entry of the chosen name.
            Assert.Equal(app._Project.editProductList.First(x => x.productsName == "SELSALIO BW 400 R").No, element.ProductNumebr);
            ProjectExportData result = Run(app);
            Assert.Equal(2, result.stageTableList.Count);
            // Stage 2 is fed by stage 1's concentrate, so its feed pressure comes out below stage
            // 1's.
            Assert.True(result.stageTableList[1].ROFeedPressure_psi < result.stageTableList[0].ROFeedPressure_psi);

            // A second element type in stage 1, then removed again.
            App.Send(Stage("_ucStage1_1"), "btn_add1Clicked:");
            Assert.Equal(2, pass.StageList[0].ElementList.Count);
            App.Send(Stage("_ucStage1_1"), "btn_remove2Clicked:");
            Assert.Single(pass.StageList[0].ElementList);
            // "Add new" in a product list opens the product editor.
            App.Pick(App.Outlet<NSComboBox>(Stage("_ucStage1_1"), "cb_element1"), (string)App.Field(Stage("_ucStage1_1"), "_addNewtitle"));
            Assert.IsType<frm_edit_products>(NSApplication.SharedApplication.ModalWindow);
            Assert.Equal("SELSALIO BW 400 R", pass.StageList[0].ElementList[0].ProductName);

            // Pass 2 is added from the diagram and goes again with its only stage.
            App.Send(canvas, "btnAddPass2_clicked:");
            Assert.True(app._Project.passList[1].usePass);
            // Removing pass 2's only stage turns the pass off.
            App.Send(Stage("_ucStage2_1"), "btn_removeStageClicked:");
            Assert.False(app._Project.passList[1].usePass);
        }

        [Fact]
        public void ChemicalInjectionSetsThePassAcidAndTargetPh()
        {
            ucProjectController app = Design();
            ProjectExportData plain = Run(app);
            // CO2 and permeate pH without dosing, for comparison after the acid.
            double co2 = app._Project.passList[0].CO2, ph = plain.TPer.pH;
            // The menu starts the reagent icons blinking (the timer fires at once, then each half second).
            App.Send(View(app, "_ucMenuDesign"), "chemicalInjection_Clicked:");
            object canvas = App.Field(app, "_ucCanvas");
            NSView reagent = View(canvas, "_chemicalInjection1");
            NSButton icon = App.Outlet<NSButton>(reagent, "image1");
            Assert.False(reagent.Hidden);
            nfloat first = icon.AlphaValue;
            ((NSTimer)App.Field(canvas, "_timer_injection")).Fire();
            // The timer is fired once by hand: the icon starts at alpha 1 and drops to 0.5.
            Assert.Equal(new nfloat[] { 1, 0.5f }, new[] { first, icon.AlphaValue });

            // Clicking pass 1's reagent: sulfuric acid to pH 6.5.
            App.Send(reagent, "injection_Clicked:");
            var window = Modal<frm_drawPopupchemicalInjection>();
            // With the target pH blank, the save leaves useChemical false.
            App.Outlet<NSTextField>(window, "txt_targetPh").StringValue = "";   // saves nothing yet
            App.Send(window, "btnSave_Clicked:");
            Assert.False(app._Project.passList[0].Chemical.useChemical);
            App.Outlet<NSTextField>(window, "txt_targetPh").StringValue = "6.5";
            App.Pick(App.Outlet<NSComboBox>(window, "cb_ChemicalType"), "H₂SO₄");
            App.Send(window, "btnSave_Clicked:");
            CChemical chemical = app._Project.passList[0].Chemical;
            Assert.Equal((true, 6.5, ChemicalType.H2SO4), (chemical.useChemical, chemical.TargetpH, chemical.Chemical));
            ((NSResponder)canvas).MouseDown(new NSEvent());
            Assert.Null(App.Field(canvas, "_timer_injection"));
            reagent = View(canvas, "_chemicalInjection1");    // the diagram was drawn anew
            Assert.False(reagent.Hidden);
            Assert.Equal("pH 6.5 (H2SO4)", App.Outlet<NSTextField>(reagent, "lbl_injection").StringValue);
            // Pass 2 is off, so its reagent stays hidden.
            Assert.True(View(canvas, "_chemicalInjection2").Hidden);
            ProjectExportData dosed = Run(app);
            // The acid turns bicarbonate into CO2 (which the membrane passes), so the permeate turns acidic.
            CPass pass = app._Project.passList[0];
            Assert.True(pass.CO2 > co2 * 10);
            Assert.True(dosed.TPer.pH < ph - 1);
            // Stage 1's permeate carries the dosed feed's CO2 in every pressure round.
            QFlowComposition stage1 = dosed.QFlowDataList[0];
            // Permeate pH follows the carbonate equilibrium pH = -log10(k1 × CO2 / HCO3), with the
            // dosed feed's CO2 and stage 1's permeate bicarbonate, to 6 decimals.
            Assert.Equal(-Math.Log10(pass.k1 * pass.CO2_AdjFeed / stage1.Per.HCO3), stage1.Per.pH, 6);
            // The tank window shows the raw, dosed and permeate CO2.
            App.Send(View(canvas, "_ucTank1"), "tank_clicked:");
            var tank = Modal<frm_tankInfo>();
            // Both sides are rounded to 6 places, so only the shown digits must match.
            Assert.Equal(new[] { pass.CO2_RawWater, pass.CO2, pass.CO2_Permeate }.Select(v => Math.Round(v, 6)),
                         new[] { "txt_rawCO2", "txt_adjstCO2", "txt_perCO2" }.Select(f => Math.Round(App.Outlet<NSTextField>(tank, f).DoubleValue, 6)));
        }

        [Fact]
        public void WizardStepsBecomeTheProject()
        {
            // The wizard may save to the water type list, so the file is restored as above.
            string list = Application.StartupPath + "waterType.bin", kept = File.ReadAllText(list);
            try
            {
                // The wizard starts from the freshly started project, without the Design helper.
                ucProjectController app = App.Start().Project();
                App.Send(View(app, "_ucMenuDesign"), "wizard_Clicked:");
                var wizard = Modal<frm_wizardForm>();
                NSView Step(int n) => View(wizard, "view" + n);
                void Next() => App.Send(wizard, "btnNext_Click:");

                App.Outlet<NSTextField>(Step(1), "txt_projectName").StringValue = "Well plant";
                Next();
                // Preview goes back to step 1, where the previous button is disabled; the Next
                // after it returns to step 2.
                App.Send(wizard, "btnPreview_Click:");
                Assert.False(App.Outlet<NSButton>(wizard, "btn_prev").Enabled);
                Next();
                // Choosing gpd in step 2 means step 5's 300 000 is taken in gpd.
                App.Pick(App.Outlet<NSComboBox>(Step(2), "cb_Flow"), "gpd");
                Next();
                App.Pick(App.Outlet<NSComboBox>(Step(3), "cb_feedWaterSource"), "Brackish Well Water (SDI<3)");
                App.Send(Step(3), "change_FeedWater:");
                Type(Step(3), "txt_temp", 20);
                // Two years at the source's 5 %/year flow loss give the fouling factor 0.95² =
                // 0.9025 checked below.
                Type(Step(3), "txt_1stmembraneAge", 2);
                Next();
                App.Pick(App.Outlet<NSComboBox>(Step(4), "cbFeedWaterType"), "Brackish Well Water");
                Next();
                Type(Step(5), "txt_1stPermeateFlow", 300000);
                Type(Step(5), "txt_1stRecovery", 75);
                Next();
                // A blank efficiency keeps the stored 80 %, as the assert on PumpEfficiency shows.
                App.Outlet<NSTextField>(Step(7), "txt_pumpEfficiency").StringValue = "";     // keeps the stored 80 %
                Next();                                                                       // no ERD
                Assert.True(App.Outlet<NSButton>(wizard, "btn_ok").Enabled);
                foreach (var (stage, vessels) in new[] { ("1st", 6), ("2nd", 3) })
                {
                    // The names join pass and stage: for stage "1st" this is txt_1st1stpv,
                    // cb_1st1st1 and txt_1st1stLength1.
                    Type(Step(8), "txt_1st" + stage + "pv", vessels);
                    App.Pick(App.Outlet<NSComboBox>(Step(8), "cb_1st" + stage + "1"), "SELSALIO BW 400 R");
                    Type(Step(8), "txt_1st" + stage + "Length1", 7);
                }
                // Only this save copies the wizard's entries into the project checked below.
                App.Send(wizard, "btnSave_Click:");

                Project p = app._Project;
                Assert.Equal(("Well plant", FlowType.gpd, 20.0), (p.ProjectName, p.nowUnit.Flow, p.DesignCondition.temperature));
                Assert.Equal(("Brackish Well Water (SDI<3)", "Brackish Well Water"), (p.FeedWaterSource.WaterSource.Name, p.FeedWaterSource.WaterType.Name));
                Assert.Equal(0.95 * 0.95, p.passList[0].FoulingFactor, 6);
                Assert.Equal((300000.0, 75.0), (p.passList[0].PermeateFlow, p.passList[0].Recovery));
                Assert.Equal(80, p.energyEfficiency.PumpEfficiency);
                ProjectExportData result = Run(app);
                Assert.Equal(new[] { 6, 3 }, p.passList[0].StageList.Select(s => s.NumberOfVessels));
                Assert.Equal(2, result.stageTableList.Count);
                // The run sets the feed to 300 000 / 0.75 = 400 000 gpd.
                Assert.Equal(400000, p.passList[0].FeedFlow, 0);
                Assert.InRange(result.Feedsalinity_ppm, 1000, 3000);
            }
            finally
            {
                File.WriteAllText(list, kept);
            }
        }
    }
}
