using System.Linq;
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
    }
}
