/*
 * Drives the Edit tab's product, test condition, water source and water type windows through
 * reflection, as a user would: it types into fields, clicks rows and sends button selectors. It
 * then checks both the table rows and the .bin JSON files those buttons write. Each test adds an
 * entry, clicks its row back into the fields, edits it and deletes it. Partway through, it
 * restarts the app with App.Start to check that the next run loads what was saved. Every instance
 * snapshots the .bin files when it is built and writes them back in Dispose, so the shipped data
 * is restored after each test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using AppKit;
using Newtonsoft.Json;
using Q_Plus_Projection_Software_v3._1;
using SoltaVo;
using Xunit;

namespace QuasaNor.Tests
{
    /// <summary>The Edit tab's four database windows; the shipped .bin files are put back after each test.</summary>
    public class EditTabTests : IDisposable
    {
        /// <summary>
        /// The folder the app reads its lists from; file names are appended by plain concatenation
        /// (Data + "product.bin"), so it must end in a path separator.
        /// </summary>
        static readonly string Data = Application.StartupPath;
        /// <summary>
        /// Filled when the instance is built, and xUnit builds one per test, so each test gets a
        /// fresh map of every .bin path to its text before it changes anything.
        /// </summary>
        readonly Dictionary<string, string> shipped = Directory.GetFiles(Data, "*.bin").ToDictionary(f => f, File.ReadAllText);

        /// <summary>
        /// xUnit calls this after each test, whether it passed or failed, writing each snapshotted
        /// file's text back over what the test saved.
        /// </summary>
        public void Dispose()
        {
            foreach (var f in shipped)
                File.WriteAllText(f.Key, f.Value);
        }

        /// <summary>
        /// Reads an outlet property by name, non-public ones included; a misspelled name makes
        /// GetProperty return null and the call throw, and a wrong T throws an
        /// InvalidCastException.
        /// </summary>
        static T Out<T>(object window, string outlet) =>
            (T)window.GetType().GetProperty(outlet, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(window);

        /// <summary>
        /// Only sets Text, in the order given; code that reacts to typing is not run by this, so
        /// the water type test raises KeyUp and MouseExited itself.
        /// </summary>
        static void Type(object window, params (string field, string text)[] fields)
        {
            foreach (var (field, text) in fields)
                Out<BobsTextField>(window, field).Text = text;
        }

        /// <summary>
        /// Selects a row as a click does, by calling the delegate's ShouldSelectRow with the index
        /// of the row whose cell in this column shows the name; a name not listed passes -1.
        /// </summary>
        static void Click(object window, string grid, string column, string name)
        {
            var table = Out<NSTableView>(window, grid);
            table.Delegate.ShouldSelectRow(table, App.Rows(window, grid, column).IndexOf(name));
        }

        /// <summary>
        /// Reads the list back from disk, so asserts see what a button wrote rather than what the
        /// window holds in memory.
        /// </summary>
        static List<T> Saved<T>(string bin) => JsonConvert.DeserializeObject<List<T>>(File.ReadAllText(Data + bin));

        /// <summary>
        /// Follows one product through two app starts; the refused Add comes first, so the row
        /// count taken before it shows that the refusal added nothing.
        /// </summary>
        [Fact]
        public void ProductsAreAddedClickedEditedAndDeletedAndTheNextRunReadsThem()
        {
            ucProjectController upc = App.Start().Project();
            upc.showEditProduct();
            var w = ((frm_edit_productsController)App.Field(upc, "_windowProducts")).Window;
            // Row count before any Add: the refused Add must leave it unchanged and the good one
            // must raise it by exactly one.
            int rows = App.Rows(w, "productsGrid", "name").Count;

            // A number left blank: float.Parse refuses the Add and nothing is listed or written.
            Type(w, ("txt_productName", "Test BW 400"));
            Assert.ThrowsAny<Exception>(() => App.Send(w, "btnAdd_Clicked:"));
            Assert.Equal(rows, App.Rows(w, "productsGrid", "name").Count);

            // The name stays from the refused attempt; now every numeric field is filled, so the
            // second Add can parse them all.
            Type(w, ("txt_elementSize", "8"), ("txt_rejection", "99.5"), ("txt_boronRejection", "80"), ("txt_permeateFlowGpd", "10000"),
                 ("txt_permeateFlowmhr", "1.58"), ("txt_activeAreaft", "400"), ("txt_activeAream", "37.2"), ("txt_feedSpacer", "28"));
            // The radio is set directly; the saved product's waterType is checked below to be
            // BrackishWater.
            Out<NSButton>(w, "radio_brackishWater").State = NSCellStateValue.On;
            var combo = Out<NSComboBox>(w, "cbTestConditions");
            // Selects by the condition's index in the project's list, which relies on the combo
            // listing the conditions in that order; the file then holds the condition's No as
            // text, not its name.
            combo.SelectItem(upc._Project.editConditionList.FindIndex(c => c.Name == "BW 2000"));
            App.Send(w, "btnAdd_Clicked:");
            Assert.Equal(rows + 1, App.Rows(w, "productsGrid", "name").Count);
            // Single also fails if the Add wrote the name twice.
            products added = Saved<products>("product.bin").Single(p => p.productsName == "Test BW 400");
            Assert.Equal(upc._Project.editConditionList.First(c => c.Name == "BW 2000").No.ToString(), added.testCondition);
            Assert.Equal(WaterType.BrackishWater, added.waterType);

            // The clicked row fills the fields.
            Click(w, "productsGrid", "name", "Test BW 400");
            // The number field shows the No read from the file, and the combo shows the
            // condition's name again, although the file stores only its No.
            Assert.Equal(added.No.ToString(), Out<BobsTextField>(w, "txt_num").Text);
            Assert.Equal("99.5", Out<BobsTextField>(w, "txt_rejection").Text);
            Assert.Equal("BW 2000", combo.StringValue);
            // Edit is on for the added product; the catalogue row clicked next turns it off, so
            // the button follows the clicked row.
            Assert.True(Out<NSButton>(w, "btn_edit").Enabled);
            // A catalogue product is read-only.
            Click(w, "productsGrid", "name", "SELSALIO SW 400 SR");
            Assert.False(Out<NSButton>(w, "btn_edit").Enabled);

            // The next run lists the product; there a clicked row is edited (same No) and then deleted.
            upc = App.Start().Project();
            // A fresh start reloads product.bin, so this shows the Add was written to disk and not
            // only kept in the old project's list.
            Assert.Equal(99.5f, upc._Project.editProductList.Single(p => p.productsName == "Test BW 400").rejection);
            upc.showEditProduct();
            // Looked up again because the new start built a new project view with its own windows.
            w = ((frm_edit_productsController)App.Field(upc, "_windowProducts")).Window;
            Click(w, "productsGrid", "name", "Test BW 400");
            Type(w, ("txt_rejection", "99.6"));
            App.Send(w, "btnEdit_Clicked:");
            // The saved entry with the same No carries the new rejection, so Edit replaced the
            // product rather than adding another.
            Assert.Equal(99.6f, Saved<products>("product.bin").Single(p => p.No == added.No).rejection);
            // The row is selected again before Delete, after which the product is gone from both
            // the table and product.bin.
            Click(w, "productsGrid", "name", "Test BW 400");
            App.Send(w, "btnDelete_Clicked:");
            Assert.DoesNotContain("Test BW 400", App.Rows(w, "productsGrid", "name"));
            Assert.DoesNotContain(Saved<products>("product.bin"), p => p.productsName == "Test BW 400");
        }
        [Fact]
        public void TestConditionsAreAddedClickedEditedAndDeletedAndTheNextRunReadsThem()
        {
            ucProjectController upc = App.Start().Project();
            upc.showEditTestCondition();
            var w = ((frm_edit_testConditionsController)App.Field(upc, "_windowTestConditions")).Window;
            // The No the Add is expected to give, one past the largest existing No; 3, 7 and 12
            // would give 13, checked against the saved entry below.
            int newNo = upc._Project.editConditionList.Max(c => c.No) + 1;
            // A shipped condition sets its type's radios.
            Click(w, "gridTable", "name", "BW 2000");
            // The state is read from the two radio cells: seawater off, brackish on for this
            // shipped brackish condition.
            Assert.Equal((NSCellStateValue.Off, NSCellStateValue.On), (Out<NSButtonCell>(w, "radio_typeSeawater").State, Out<NSButtonCell>(w, "radio_typeBrackish").State));

            // Boron left blank is read as 0.
            Type(w, ("txt_conditionName", "BW 5000 test"), ("txt_TDS", "5000"), ("txt_boron", ""), ("txt_feedPressure", "300"),
                 ("txt_recovery", "15"), ("txt_temperature", "25"), ("txt_ph", "8"));
            // Both radios are set because the saved type follows them; brackish is stored as the
            // text "Brackish RO Test Conditions".
            Out<NSButtonCell>(w, "radio_typeSeawater").State = NSCellStateValue.Off;
            Out<NSButtonCell>(w, "radio_typeBrackish").State = NSCellStateValue.On;
            App.Send(w, "btnAdd_Clicked:");
            // The new name is listed straight after Add, before any restart.
            Assert.Contains("BW 5000 test", App.Rows(w, "gridTable", "name"));
            editCondition added = Saved<editCondition>("TestCondition.bin").Single(c => c.Name == "BW 5000 test");
            Assert.Equal((newNo, 5000d, 0d, "Brackish RO Test Conditions"), (added.No, added.TDS, added.Boron, added.Type));

            Click(w, "gridTable", "name", "BW 5000 test");
            // Clicking the new row fills TDS and feed pressure as they were typed and turns the
            // brackish radio back on.
            Assert.Equal(("5000", "300", NSCellStateValue.On), (Out<BobsTextField>(w, "txt_TDS").Text, Out<BobsTextField>(w, "txt_feedPressure").Text, Out<NSButtonCell>(w, "radio_typeBrackish").State));
            Type(w, ("txt_TDS", "5500"));
            App.Send(w, "btnEdit_Clicked:");
            // Edit confirms with an alert whose message is "edited", the last one recorded.
            Assert.Equal("edited", NSAlert.Shown.Last().MessageText);
            // Single on the same No shows the edit replaced the entry, now with TDS 5500, rather
            // than adding a second one.
            Assert.Equal(5500, Saved<editCondition>("TestCondition.bin").Single(c => c.No == newNo).TDS);

            upc = App.Start().Project();
            // A restart reads the edited 5500 back from TestCondition.bin.
            Assert.Equal(5500, upc._Project.editConditionList.Single(c => c.Name == "BW 5000 test").TDS);
            upc.showEditTestCondition();
            w = ((frm_edit_testConditionsController)App.Field(upc, "_windowTestConditions")).Window;
            Click(w, "gridTable", "name", "BW 5000 test");
            App.Send(w, "btnDelete_Clicked:");
            Assert.DoesNotContain("BW 5000 test", App.Rows(w, "gridTable", "name"));
            Assert.DoesNotContain(Saved<editCondition>("TestCondition.bin"), c => c.Name == "BW 5000 test");
        }

        [Fact]
        public void WaterSourcesFromTheDesignConditionEditButtonAreAddedEditedDeletedAndChosenInTheNextRun()
        {
            ucProjectController upc = App.Start().Project();
            upc.showDesignCondition();
            // This window is reached through the design condition window's Edit button; after the
            // click, the project view holds it in _windowWaterSource.
            App.Send(((frm_designConditionController)App.Field(upc, "_windowDesignCondition")).Window, "btnEdit_Clicked:");
            var w = ((frm_edit_waterSourceController)App.Field(upc, "_windowWaterSource")).Window;

            // SDI left blank is read as 0.
            Type(w, ("txt_name", "Test well"), ("txt_flowLoss", "6"), ("txt_saltPassageIncrease", "8"), ("txt_sdi", ""));
            App.Send(w, "btnAdd_Clicked:");
            Assert.Contains("Test well", App.Rows(w, "WaterSourceTable", "WaterSourceColumn"));
            waterSource added = Saved<waterSource>("waterSource.bin").Single(s => s.Name == "Test well");
            // The typed flow loss and salt passage increase, and the blank SDI read as 0.
            Assert.Equal((6d, 8d, 0d), (added.FlowLoss, added.SaltPassageIncrease, added.SDI));

            Click(w, "WaterSourceTable", "WaterSourceColumn", "Test well");
            Assert.Equal((added.No.ToString(), "6"), (Out<BobsTextField>(w, "txt_num").Text, Out<BobsTextField>(w, "txt_flowLoss").Text));
            Type(w, ("txt_flowLoss", "6.5"));
            // This window's edit and delete selectors end in a lower-case "clicked", unlike the
            // other windows, and Send matches selectors by exact text.
            App.Send(w, "btnEdit_clicked:");
            Assert.Equal(6.5, Saved<waterSource>("waterSource.bin").Single(s => s.No == added.No).FlowLoss);

            // The next run offers it in the design condition window, which takes its flow loss.
            upc = App.Start().Project();
            upc.showDesignCondition();
            var dc = ((frm_designConditionController)App.Field(upc, "_windowDesignCondition")).Window;
            // Selecting the item is not enough on its own; change_FeedWater is then sent as the
            // combo's action would be, and it copies the source's edited flow loss, 6.5, into the
            // first flow loss field.
            Out<NSComboBox>(dc, "cb_feedWaterSource").SelectItem(upc._Project.editWaterSourceList.FindIndex(s => s.Name == "Test well"));
            App.Send(dc, "change_FeedWater:");
            Assert.Equal("6.5", Out<BobsTextField>(dc, "txt_1stFlowLoss").Text);

            // This time the same project view opens the water source window directly, without
            // going through the design condition window.
            upc.showEditWaterSource();
            w = ((frm_edit_waterSourceController)App.Field(upc, "_windowWaterSource")).Window;
            Click(w, "WaterSourceTable", "WaterSourceColumn", "Test well");
            App.Send(w, "btnDelete_clicked:");
            Assert.DoesNotContain("Test well", App.Rows(w, "WaterSourceTable", "WaterSourceColumn"));
            Assert.DoesNotContain(Saved<waterSource>("waterSource.bin"), s => s.Name == "Test well");
        }

        [Fact]
        public void WaterTypesFromTdsAsNaClAreAddedClickedEditedAndDeletedAndTheNextRunReadsThem()
        {
            ucProjectController upc = App.Start().Project();
            upc.showEditWaterType();
            var w = ((frm_edit_waterTypesController)App.Field(upc, "_windowWaterTypes")).Window;
            Assert.Equal("Sodium (Na)", Out<NSTextField>(w, "lbl_Na").StringValue);

            // NaCl: the typed TDS is split into Na and Cl by their molecular weights.
            Out<NSButton>(w, "radio_nacl").State = NSCellStateValue.On;
            // Sent after setting the radio, as a click on it would be, so the window is in NaCl
            // mode before the TDS is typed.
            App.Send(w, "changeType:");
            Type(w, ("txt_waterTypeName", "Test NaCl"), ("txt_totalDisolvedsolids", "1000"));
            // KeyUp on the TDS field is what splits it into Na and Cl; setting the text alone does
            // not.
            Out<BobsTextField>(w, "txt_totalDisolvedsolids").KeyUp(null);
            App.Send(w, "btnAdd_Clicked:");
            Assert.Contains("Test NaCl", App.Rows(w, "waterTypeGrid", "name"));
            waterType added = Saved<waterType>("waterType.bin").Single(t => t.Name == "Test NaCl");
            Assert.Equal(enumWaterType.NaCl, added.Type);
            // Na and Cl add back up to the 1000 typed, to one decimal place.
            Assert.Equal(1000, added.Na.ppm + added.Cl.ppm, 1);
            // Sodium is 22.99 of NaCl's 58.44, about 39.3 %, so Na lands between 390 and 400 mg/L.
            Assert.InRange(added.Na.ppm / 1000, 0.39, 0.40);
            // As CaCO3: 50 / equivalent weight, so Na and Cl give equal milliequivalents.
            Assert.Equal(added.Na.ppmAsCACo3, added.Cl.ppmAsCACo3, 0);

            // As CaCO3 back to ppm: 100 as CaCO3 is 1 mmol/L of calcium, 40.08 mg/L, and 2 mmol/L of sodium.
            Type(w, ("txt_CaCaco3", "100"), ("txt_NaCaco3", "100"));
            // MouseExited on each as-CaCO3 field converts it to ppm, as moving the mouse out of
            // the field would.
            Out<BobsTextField>(w, "txt_CaCaco3").MouseExited(null);
            Out<BobsTextField>(w, "txt_NaCaco3").MouseExited(null);
            // Compared exactly: calcium 1 × 40.08 = 40.08 and sodium 2 × 22.99 = 45.98.
            Assert.Equal((40.08, 45.98), (Out<BobsTextField>(w, "txt_Cappm").DoubleValue, Out<BobsTextField>(w, "txt_Nappm").DoubleValue));

            Click(w, "waterTypeGrid", "name", "Test NaCl");
            // The click fills Na in ppm exactly as the saved value formats with ToString, and
            // turns the NaCl radio back on.
            Assert.Equal((added.No.ToString(), added.Na.ppm.ToString(), NSCellStateValue.On),
                (Out<BobsTextField>(w, "txt_num").Text, Out<BobsTextField>(w, "txt_Nappm").Text, Out<NSButton>(w, "radio_nacl").State));
            Type(w, ("txt_totalDisolvedsolids", "2000"));
            // Doubling TDS to 2000 and raising KeyUp again doubles Na, because the split keeps the
            // NaCl proportion; the saved Na is checked below against 2 × its first value.
            Out<BobsTextField>(w, "txt_totalDisolvedsolids").KeyUp(null);
            App.Send(w, "btnEdit_Clicked:");
            Assert.Equal(2 * added.Na.ppm, Saved<waterType>("waterType.bin").Single(t => t.No == added.No).Na.ppm, 1);

            upc = App.Start().Project();
            // After a restart, the saved TDS is the 2000 typed in the edit.
            Assert.Equal(2000, upc._Project.editWaterTypeList.Single(t => t.Name == "Test NaCl").TDS.ppm);
            upc.showEditWaterType();
            w = ((frm_edit_waterTypesController)App.Field(upc, "_windowWaterTypes")).Window;
            Click(w, "waterTypeGrid", "name", "Test NaCl");
            // Delete removes the entry from both the table and waterType.bin.
            App.Send(w, "btnDelete_Clicked:");
            Assert.DoesNotContain("Test NaCl", App.Rows(w, "waterTypeGrid", "name"));
            Assert.DoesNotContain(Saved<waterType>("waterType.bin"), t => t.Name == "Test NaCl");
        }
    }
}
