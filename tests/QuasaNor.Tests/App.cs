using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Reflection;
using AppKit;
using Foundation;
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
            typeof(ViewController).Assembly.GetType("QuasaNor.MainClass").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[0] });
            return (ViewController)NSApplication.SharedApplication.MainWindow.ContentViewController;
        }

        public static ucProjectController Project(this ViewController main) =>
            (ucProjectController)Field(main, "_ucProjectController");

        public static object Field(object owner, string name) =>
            owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);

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
