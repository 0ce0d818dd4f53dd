/*
 * Hosts the main window's content: it builds a top bar, a project editor and a bottom project
 * list, gives the first two a parent link and a language node from an XML file, and lays all three
 * out whenever a window resize notification arrives. Project files are JSON. Opening one swaps in
 * the editor's project, resets per-pass tank and export data and stage warnings, then puts the
 * file name in the window title. Saving writes the editor's project back to the remembered path,
 * or asks for a path when there is none; both routes record the path on the project.
 */
using System;
using System.IO;
using System.Linq;

using Newtonsoft.Json;
using Foundation;
using AppKit;

using System.Xml;
using SoltaVo;
using CoreGraphics;

namespace QuasaNor
{
    [Register("ViewController")]
    public class ViewController : NSViewController
    {
        #region initial
        /// <summary>
        /// The language node shared with the top bar and the project editor; it stays null when the
        /// language file is missing.
        /// </summary>
        private XmlNode _node;

        private viewTOPController _topController = new viewTOPController();
        private ucProjectController _ucProjectController = new ucProjectController();
        private ucBottomProjectListController _ucBottomProjectList = new ucBottomProjectListController();

		/// <summary>
		/// This uses the static _appPath, which is initialised before any instance field, so the
		/// path is already complete here.
		/// </summary>
		private string _langFile = _appPath + "lang/default/MainPage.xml";//設定語系

        #endregion initial

        /// <summary>
        /// Empty until a file is opened or saved; saveFile treats an empty or vanished path as a
        /// request for Save As.
        /// </summary>
        public string  _selectedFilePath = string.Empty;
        private string _nowFileName = string.Empty;
        private XmlDocument _xdoc = new XmlDocument();

        private NSObject NSWindowDidResizeNotificationObject;  // Resize event

        /// <summary>
        /// Removes the "MonoBundle/" segment from the base directory so that data files are looked
        /// up under Resources/data from the folder above it.
        /// </summary>
        private static string _appPath = AppDomain.CurrentDomain.BaseDirectory.Replace("MonoBundle/", "") + "/Resources/data/";
        public ViewController(IntPtr handle) : base(handle)
        {

        }

        public override void ViewDidLoad()
        {
            base.AwakeFromNib();
			this.Title = "Q+ Renovation v3.1";
            // The returned token is kept in a field; ResizeObserver then runs on each window
            // resize notification.
            NSWindowDidResizeNotificationObject = NSNotificationCenter.DefaultCenter.AddObserver(new NSString("NSWindowDidResizeNotification"), ResizeObserver);

            _topController.View.setParent(this);
            _ucProjectController.setParent(this);

            View.AddSubview(_topController.View);
            View.AddSubview(_ucProjectController.View);
            View.AddSubview(_ucBottomProjectList.View);

			this.Title = "Q+ Renovation v3.1.0";
			loadLanguageFile();
            View.Frame = new CGRect(0, 0, 1700, 900);
        }

        void loadLanguageFile()
        {
            // A missing language file is skipped without a message, and the child controllers get
            // no language node.
            if (File.Exists(_langFile))
            {
                _xdoc.Load(_langFile);
                _node = _xdoc.SelectSingleNode("lanStrings/lang");
                _topController.View.setLangNode(_node);
                _ucProjectController.setLangNode(_node);
            }
        }

        /// <summary>
        /// Returns the next free water-type number, one past the highest existing No: Nos 1, 2 and
        /// 5 give 6. An empty list makes Max throw, and any exception, including one from a null
        /// project or list, yields 1.
        /// </summary>
        public int getNewNo()
        {
            try
            {
                return _ucProjectController._Project.editWaterTypeList.Max(x => x.No) + 1;
            }
            catch
            {
                return 1;
            }
        }

        public bool openFile()
        {
            NSOpenPanel openPanel = NSOpenPanel.OpenPanel;
            openPanel.CanChooseFiles = true;
            openPanel.CanChooseDirectories = false;
            openPanel.AllowedFileTypes = new [] { "qplus" };
            // RunModal returns 1 when the user confirms; cancelling returns false and leaves the
            // current project alone.
            if (openPanel.RunModal() == 1)
            {
                var url = openPanel.Urls[0];
                if (url != null)
                {
                    var path = url.Path;
                    openFile(path);
                    return true;
                }
                else return false;
            }
            else return false;

        }

        public void openFile(string path)
        {
			// The loaded project replaces the current one before the edit data is refreshed from
			// it. A file that fails to load (loadFile has said why and returns null) leaves the
			// current project open.
			Project loadedProject = _ucProjectController._Project.loadFile(path);
			if (loadedProject == null) return;
			_ucProjectController._Project = loadedProject;

            _ucProjectController.loadEditDatasFromFile();

            // Each pass and export slot is reset in its own try, so a project with fewer than
            // three passes, where indexing throws, still has its earlier slots reset.
            try
            {
                _ucProjectController._Project.passList[0].TankInfo = new CTankInfo();
            }
            catch { }

            try
            {
                _ucProjectController._Project.passList[1].TankInfo = new CTankInfo();
            }
            catch { }

            try
            {
                _ucProjectController._Project.passList[2].TankInfo = new CTankInfo();
            }
            catch { }

            try
            {
                _ucProjectController._Project.passExportList[0] = new ProjectExportData();
            }
            catch { }
            try
            {
                _ucProjectController._Project.passExportList[1] = new ProjectExportData();
            }
            catch { }
            try
            {
                _ucProjectController._Project.passExportList[2] = new ProjectExportData();
            }
            catch { }

            // Up to three passes are cleared; passes that do not exist are skipped.
            for (int jj = 0; jj < 3 && jj < _ucProjectController._Project.passList.Count(); jj++)
            {
                for (int io = 0; io < _ucProjectController._Project.passList[jj].StageList.Count; io++)
                {
                    _ucProjectController._Project.passList[jj].StageList[io].isWarning = false;
                    _ucProjectController._Project.passList[jj].StageList[io].warningMsgs = new System.Collections.Generic.List<string>();
                }
            }


            _ucProjectController.addWaterTypeIfNotExist();

            // Only the file name goes into the title; the full path is kept for saveFile.
            FileInfo info = new FileInfo(path);
            _selectedFilePath = path;
            this._nowFileName = info.Name;
            this.Title = "Q+ Renovation[" + _nowFileName + "]";
        }

        public string saveFile()
        {
            // The file's existence is checked again on each save, so a file that was moved or
            // deleted since opening sends the user to the save panel.
            if (File.Exists(_selectedFilePath) && _selectedFilePath != string.Empty)
            {
                string jsonString = Newtonsoft.Json.JsonConvert.SerializeObject(_ucProjectController._Project);
                File.WriteAllText(_selectedFilePath, jsonString);

                _ucProjectController.View._Project.fileName = _selectedFilePath;
                _ucProjectController._Project.fileName = _selectedFilePath;

                MessageBox.Show("Saved");
            }
            else
            {
                return saveFileAs();
            }
            return _selectedFilePath;
        }

        public string saveFileAs()
        {
            NSSavePanel savePanel = new NSSavePanel();
            savePanel.Title = "Save qplus Project";
            savePanel.AllowedFileTypes = new [] { "qplus" };

            // A result of 0 means the panel was cancelled; the empty string tells callers that
            // nothing was written.
            if (savePanel.RunModal() == 0) return string.Empty;
            _selectedFilePath = savePanel.Filename;
            string jsonString = Newtonsoft.Json.JsonConvert.SerializeObject(_ucProjectController._Project);
            System.IO.File.WriteAllText(_selectedFilePath, jsonString);
            _ucProjectController._Project.fileName = _selectedFilePath;
            _ucProjectController.View._Project.fileName = _selectedFilePath;

            MessageBox.Show("Saved");
            return savePanel.Filename;
        }

        public void openOldTypeFile()
        {
        }
        public void NewProject()
        {
        }
        public void setMenuControl(string menu)
        {
            _ucProjectController.setMenuControl(menu);
        }
        public void ResizeObserver(NSNotification notify)
        {
            // AppKit's origin is at the bottom left. For a 1700 by 900 frame, the top bar sits at
            // y 838 with height 62, the bottom list at y 0 with height 32, and the editor fills
            // the space between at y 32 with height 806.
            CGRect rect = View.Frame;
            _topController.View.Frame = new CGRect(0, rect.Height - 62, rect.Width, 62);
            _ucProjectController.View.Frame = new CGRect(0, 32, rect.Width, rect.Height - 62 - 32);
            _ucBottomProjectList.View.Frame = new CGRect(0, 0, rect.Width, 32);
        }
        public override NSObject RepresentedObject
        {
            get
            {
                return base.RepresentedObject;
            }
            set
            {
                // Update the view, if already loaded.
                base.RepresentedObject = value;
            }
        }

        void ReleaseDesignerOutlets()
        {
        }
    }
}
