using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Reflection;
using AppKit;
using Foundation;
using Q_Plus_Projection_Software_v3._1;
using SoltaVo;
using Xunit;

// The host stand-in keeps static state (the launched window, the alert queue): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuasaNor.Tests
{
    /// <summary>Starts the app the way the host does and reaches into it as a user would.</summary>
    static class App
    {
        /// <summary>Runs QuasaNor's Main path (NSApplication.Main) and returns the main window's controller.</summary>
        public static ViewController Start()
        {
            NSAlert.Shown.Clear();
            NSAlert.QueuedAnswers.Clear();
            // The shipped _version makes every start check for updates: a closed port on this machine unless a test serves one.
            if (Environment.GetEnvironmentVariable("QUASANOR_UPDATE_SERVER") == null)
                Environment.SetEnvironmentVariable("QUASANOR_UPDATE_SERVER", "http://127.0.0.1:9/");
            typeof(ViewController).Assembly.GetType("QuasaNor.MainClass").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[0] });
            return (ViewController)NSApplication.SharedApplication.MainWindow.ContentViewController;
        }

        public static ucProjectController Project(this ViewController main) =>
            (ucProjectController)Field(main, "_ucProjectController");

        public static object Field(object owner, string name) =>
            owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);

        public static T Outlet<T>(object owner, string name) =>
            (T)owner.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);

        /// <summary>The rows as the table shows them: the data source's count and the delegate's cell in the column of this outlet.</summary>
        public static System.Collections.Generic.List<string> Rows(object window, string grid, string column)
        {
            var table = Outlet<NSTableView>(window, grid);
            var col = Outlet<NSTableColumn>(window, column);
            return Enumerable.Range(0, (int)table.DataSource.GetRowCount(table))
                .Select(r => ((NSTextField)table.Delegate.GetViewForItem(table, col, r)).StringValue).ToList();
        }

        // Sets pass 1 of the project from its loaded lists: the water type and source (where given),
        // the permeate (gpd) at the recovery (%), and its stages.
        public static void Design(Project p, string waterType, string source, double permeateGpd, double recovery, params (int vessels, string product)[] stages)
        {
            if (waterType != null)
                p.FeedWaterSource.WaterType = p.editWaterTypeList.First(x => x.Name == waterType);
            if (source != null)
                p.FeedWaterSource.WaterSource = p.editWaterSourceList.First(x => x.Name == source);
            p.DesignCondition.usePermeate = p.DesignCondition.useRecovery = true;
            p.passList[0].PermeateFlow = permeateGpd;
            p.passList[0].Recovery = recovery;
            Stages(p, 0, stages);
        }

        // Replaces the pass's stages by these, each of vessels of 7 elements of the product.
        public static void Stages(Project p, int pass, params (int vessels, string product)[] stages)
        {
            p.passList[pass].StageList.Clear();
            foreach (var (vessels, name) in stages)
            {
                products product = p.editProductList.First(x => x.productsName == name);
                var stage = new CStage { NumberOfVessels = vessels };
                stage.ElementList.Add(new CProduct { ProductNumebr = product.No, ProductName = name, Length = 7, ElementSize = product.elementSize });
                p.passList[pass].StageList.Add(stage);
            }
        }

        // The brackish pass: 6 + 3 vessels of SELSALIO BW 400 R.
        public static readonly (int, string)[] Brackish = { (6, "SELSALIO BW 400 R"), (3, "SELSALIO BW 400 R") };

        // Clicks Run on the project view's button box, deletes the <ticks>.xlsx report it wrote and returns the run's alerts.
        public static string[] Run(ucProjectController app)
        {
            NSAlert.Shown.Clear();
            Send(((NSViewController)Field(app, "_ucButtonBox")).View, "btnRun_clicked:");
            string report = (string)Field(app, "_excelFileName");
            if (File.Exists(report))
                File.Delete(report);
            return NSAlert.Shown.Select(a => a.MessageText).ToArray();
        }

        /// <summary>Chooses the combo's item with this text (from the nib or the code), as a click on it does.</summary>
        public static void Pick(NSComboBox combo, string text)
        {
            int index = ((System.Collections.Generic.List<NSObject>)Field(combo, "items")).FindIndex(i => i.ToString() == text);
            Assert.True(index >= 0, text);
            combo.SelectItem(index);
        }

        /// <summary>Sends the [Action]/[Export] selector to its method, as a click on the control does.</summary>
        public static void Send(object target, string selector, NSObject sender = null)
        {
            MethodInfo method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .First(m => m.GetCustomAttributes<ActionAttribute>().Any(a => a.Selector == selector)
                         || m.GetCustomAttributes<ExportAttribute>().Any(a => a.Selector == selector));
            method.Invoke(target, new object[] { sender ?? new NSObject() });
        }

        // What the stand-in `open` is asked to open by click, as it logs to $OPEN_LOG (it runs apart: wait for it).
        public static string Opened(Action click)
        {
            string log = Path.Combine(Path.GetTempPath(), "open-" + Guid.NewGuid() + ".log");
            Environment.SetEnvironmentVariable("OPEN_LOG", log);
            try
            {
                click();
                for (int i = 0; i < 100 && !File.Exists(log); i++)
                    Thread.Sleep(50);
                Thread.Sleep(100);
                return File.ReadAllText(log).Trim();
            }
            finally
            {
                Environment.SetEnvironmentVariable("OPEN_LOG", null);
                File.Delete(log);
            }
        }
    }
}
