/*
 * Drives the Properties tab and the windows it leads to through the started app: the language
 * chooser, the About window, the update check against a local server and the design guideline
 * button. Each test calls App.Start and then reads outlets, shown alerts or files under the
 * startup folder. Tests that change shared state restore it in finally blocks. The default
 * language files are copied aside and put back. The update test resets the synchronization context
 * and the server variable, and deletes SaveFiles and its temporary site.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using AppKit;
using Xunit;

namespace QuasaNor.Tests
{
    public class PropertiesTests
    {
        /// <summary>
        /// Paths are built by plain concatenation, such as Data + "lang/default", so this folder
        /// must end with a separator for them to land inside it.
        /// </summary>
        static readonly string Data = Application.StartupPath;

        /// <summary>
        /// Reaches the tab through the project controller's private _ucMenuProperties field, read
        /// with App.Field.
        /// </summary>
        static ucMenu_Properties PropertiesTab(ViewController main) =>
            ((ucMenu_PropertiesController)App.Field(main.Project(), "_ucMenuProperties")).View;

        [Fact]
        public void ChosenLanguageIsCopiedOverDefaultAndShownAtTheNextStart()
        {
            // Choosing a language overwrites the files in lang/default, so they are first copied
            // to a unique temp folder and copied back at the end.
            string backup = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "lang-" + Guid.NewGuid())).FullName;
            foreach (string file in Directory.GetFiles(Data + "lang/default"))
                File.Copy(file, Path.Combine(backup, Path.GetFileName(file)));
            try
            {
                ViewController main = App.Start();
                Assert.Equal("Version", App.Outlet<NSTextField>(PropertiesTab(main), "lbl_version").StringValue);
                // What viewLEFT's language button opens: the folders but default, the current one chosen.
                frm_selectDefaultLanguage chooser = new frm_selectDefaultLanguageController().Window;
                chooser._openFromMainFrm = true;
                NSComboBox languages = App.Outlet<NSComboBox>(chooser, "cbLang");
                Assert.Equal("English", languages.StringValue);
                // Set only shows a restart notice. The translated label appears after the next
                // App.Start.
                languages.StringValue = "Español";
                App.Send(chooser, "btnSetLanguageClicked:");
                Assert.Equal("The language will change after the program restarts.", NSAlert.Shown.Single().MessageText);

                main = App.Start();
                // The second start reads the overwritten default files: the label is translated,
                // and the chooser now preselects Español.
                Assert.Equal("Versión", App.Outlet<NSTextField>(PropertiesTab(main), "lbl_version").StringValue);
                Assert.Equal("Español", App.Outlet<NSComboBox>(new frm_selectDefaultLanguageController().Window, "cbLang").StringValue);
            }
            finally
            {
                // Overwrite is on so the Spanish copies are replaced. Only files that existed in
                // the backup are restored.
                foreach (string file in Directory.GetFiles(backup))
                    File.Copy(file, Data + "lang/default/" + Path.GetFileName(file), true);
                Directory.Delete(backup, true);
            }
        }

        [Fact]
        public void AboutShowsItsTexts()
        {
            App.Start();
            // What the Properties tab's version label opens.
            frm_About about = new frm_AboutController().Window;
            var texts = new XmlDocument();
            texts.Load(Data + "lang/default/About.xml");
            XmlNode node = texts.SelectSingleNode("lanStrings/lang");
            Assert.Equal(node.Attributes["AboutTitle"].Value, App.Outlet<NSTextField>(about, "lbl_about").StringValue);
            Assert.Equal(node.Attributes["AboutCopyright"].Value, App.Outlet<NSTextField>(about, "lbl_copyright").StringValue);
            Assert.Equal("Ver 3.1.0.8", App.Outlet<NSTextField>(about, "lbl_version").StringValue);
        }

        /// <summary>The app's main loop: WebClient posts its work back to it, to be run in turn.</summary>
        class MainLoop : SynchronizationContext
        {
            /// <summary>
            /// Post only queues, so nothing posted runs until the test takes it with Next, in
            /// posting order.
            /// </summary>
            readonly BlockingCollection<(SendOrPostCallback, object)> Posted = new BlockingCollection<(SendOrPostCallback, object)>();
            public override void Post(SendOrPostCallback d, object state) => Posted.Add((d, state));
            public (SendOrPostCallback work, object state) Next()
            {
                // Waits up to 30 000 ms, so a silent stall fails the assertion instead of hanging
                // the test.
                Assert.True(Posted.TryTake(out var posted, 30000));
                return posted;
            }
        }

        [Fact]
        public void UpdateCheckOffersANewerServerVersionAndDownloadsIt()
        {
            string site = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "updates-" + Guid.NewGuid())).FullName;
            var server = new UpdateServer.Server(site);
            SynchronizationContext context = SynchronizationContext.Current;
            void Serve(string version) => File.WriteAllText(Path.Combine(site, "version_for_mac.json"),
                "{ \"version\": \"" + version + "\", \"filePath\": \"" + server.Prefix + "QPlus_" + version + ".pkg\" }");
            try
            {
                Environment.SetEnvironmentVariable("QUASANOR_UPDATE_SERVER", server.Prefix);
                Serve("3.1.0.8");
                App.Start();
                Assert.Empty(NSAlert.Shown);

                Serve("3.1.1.0");
                // 50 000 bytes cycling through 0 to 255, compared byte for byte after the
                // download.
                byte[] installer = Enumerable.Range(0, 50000).Select(i => (byte)i).ToArray();
                File.WriteAllBytes(Path.Combine(site, "QPlus_3.1.1.0.pkg"), installer);
                App.Start();
                Assert.Contains("(3.1.1.0)", NSAlert.Shown.Single().InformativeText);
                string saved = Data + "SaveFiles/QPlus_3.1.1.0.pkg";
                Assert.False(File.Exists(saved));

                // About's update button, answered yes: the file arrives in SaveFiles. The completion is
                // held back: handed on, it would start the installer and quit the app.
                var loop = new MainLoop();
                SynchronizationContext.SetSynchronizationContext(loop);
                // 1000 is the alert's first-button return, taken as yes.
                NSAlert.QueuedAnswers.Enqueue(1000);
                App.Send(new frm_AboutController().Window, "btnUpdate_clicked2:");
                var next = loop.Next();
                // Progress and other posts run in order. The completion is only inspected, never
                // run.
                for (; !(next.state is AsyncCompletedEventArgs); next = loop.Next())
                    next.work(next.state);
                Assert.Null(((AsyncCompletedEventArgs)next.state).Error);
                Assert.Equal(installer, File.ReadAllBytes(saved));

                server.Stop();
                // A server that does not answer: the check gives up silently and the app runs on.
                Assert.Equal(3, App.Start().Project()._Project.passList.Count);
                Assert.Empty(NSAlert.Shown);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(context);
                Environment.SetEnvironmentVariable("QUASANOR_UPDATE_SERVER", null);
                server.Stop();
                // The download creates SaveFiles; removing it keeps the earlier File.Exists check
                // true on later runs.
                if (Directory.Exists(Data + "SaveFiles"))
                    Directory.Delete(Data + "SaveFiles", true);
                Directory.Delete(site, true);
            }
        }

        [Fact]
        public void DesignGuidelineIsCopiedToTmpAndHandedToOpen()
        {
            ucMenu_Properties properties = PropertiesTab(App.Start());
            // App.Opened returns the captured "open: <path>" line; dropping the prefix leaves the
            // copied path.
            string copy = App.Opened(() => App.Send(properties, "designguide_clicked:")).Substring("open: ".Length);
            Assert.StartsWith(Path.GetTempPath(), copy);
            Assert.Equal("Design_Guideline_External.pdf", Path.GetFileName(copy));
            Assert.Equal(File.ReadAllBytes(Data + "Design_Guideline_External.pdf"), File.ReadAllBytes(copy));
        }
    }
}
