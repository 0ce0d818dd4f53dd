/*
 * Runs the update check and download in a window. CheckVersion reads the local version JSON and
 * the server's version JSON; when the server's version is higher, it asks the user and starts an
 * asynchronous download into the SaveFiles folder under the data path, showing progress in a bar
 * and a label. When the download ends with a non-empty file, that file is opened and the app
 * quits. A refusal, an up-to-date result or a failure closes the window instead, and the WillClose
 * handler ends the modal session the caller started.
 */
using System;
using System.Json;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Diagnostics;

using AppKit;
using Foundation;
using SoltaVo;

namespace QuasaNor
{
    [Register("frmUpdateChecker2")]
    public class frmUpdateChecker2 : NSWindow
    {
        #region Variables
        private Version _serverVersion;
        private Version _clientVersion;

        /// <summary>
        /// GetFile downloads from this URL, and the completion handler rebuilds the saved file's
        /// name from the same field, so the field must not change while a download runs.
        /// </summary>
        private string _serverFilePath = string.Empty;
        private string _clientVersionsFilePath = string.Empty;
        private const string _SAVEFOLDER = "SaveFiles";

        /// <summary>
        /// _isDownloading blocks a second GetFile while one download runs; _isProgressInit makes
        /// only the first progress report set the bar's maximum.
        /// </summary>
        private bool _isDownloading;
        private bool _isProgressInit;

        private WebClient _client;
        #endregion

        #region Constructors
        public frmUpdateChecker2(IntPtr handle) : base(handle)
        {
        }

        /// <summary>
        /// Setting the URL starts the download at once, with no version check or confirmation.
        /// </summary>
        public void SetFileUrl(string url)
        {
            this._serverFilePath = url;
            this.GetFile(this._serverFilePath);
        }
        [Export("initWithCoder:")]
        public frmUpdateChecker2(NSCoder coder) : base(coder)
        {
        }

        /// <summary>
        /// This constructor only stores the URL; nothing is fetched until GetFile runs.
        /// </summary>
        public frmUpdateChecker2(string url)
        {
            this._serverFilePath = url;
        }
        private void Handle_WillClose(object sender, EventArgs e)
        {
            NSApplication.SharedApplication.StopModal();
        }
        public override void AwakeFromNib()
        {
            base.AwakeFromNib();
            // Closing the window by any path stops the app's modal loop, so the RunModalForWindow
            // call that shows this window returns.
            this.WillClose += new EventHandler(Handle_WillClose);
        }
        #endregion

        #region Custom Method
        /// <summary>
        /// The check of the update button (About), as the start makes it: the local _version against
        /// the server's version file; a newer server version is offered, otherwise the window closes.
        /// </summary>
        public void CheckVersion()
        {
            try
            {
                // The local file must hold string fields 'version' and 'filePath'. A missing file,
                // bad JSON, a failed server request or a version string that Version cannot parse
                // all fall to the catch, which just closes the window.
                JsonValue json = JsonValue.Parse(File.ReadAllText(Application.StartupPath + "/_version"));
                _clientVersion = new Version((string)json["version"]);
                _clientVersionsFilePath = (string)json["filePath"];
                JsonValue serverjson = JsonValue.Parse(new WebClient().DownloadString(Application.UpdateServer + "version_for_mac.json"));
                _serverVersion = new Version((string)serverjson["version"]);
                _serverFilePath = (string)serverjson["filePath"];

                // Version compares component by component, so 1.2.10 counts as newer than 1.2.9;
                // an equal or older server version closes the window.
                if (_clientVersion.CompareTo(_serverVersion) < 0)
                    this.ConfirmAnddownloadNewVersion();
                else
                    this.ExecuteNowVersionProgram();
            }
            catch
            {
                this.ExecuteNowVersionProgram();
            }
        }

        private void ConfirmAnddownloadNewVersion()
        {
            if (MessageBox.confirm("Download confirm", "New version Q+ exists. Do you want download new version now?", "Yes", "No"))
            {
                DownloadNewVersion();
            }
            else
            {
                ExecuteNowVersionProgram();
            }
        }

        private void GetFile(string fileUrl)
        {
            try
            {
                // A second request while one is running only shows a message. The flag is cleared
                // by the completion handler, or by the catch below if starting fails.
                if (_isDownloading)
                {
                    MessageBox.Show("Downloading...");
                    return;
                }
                _isDownloading = true;
                _client = new WebClient();
                _client.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(_client_DownloadFileCompleted);
                _client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(_client_DownloadProgressChanged);

                // The bar starts on a 0–100 scale until the first progress report resets its
                // maximum to the file size.
                this.initProgress(this.progressBar1, 100);
                this.setProgress(this.progressBar1, 0);
                this.setSendState("Receiving (0KB / 0KB)");

                // The file keeps the last segment of the URL as its name, so a URL ending in
                // a/b/setup.pkg is saved as SaveFiles/setup.pkg under the data path.
                string targetPath = string.Format("{0}/{1}/", Application.StartupPath, _SAVEFOLDER);
                string fileName = Path.GetFileName(fileUrl);
                string savePath = targetPath + fileName;

                if (!Directory.Exists(targetPath))
                {
                    Directory.CreateDirectory(targetPath);
                }
                // DownloadFileAsync returns at once, and the outcome arrives through the two
                // handlers attached above.
                _client.DownloadFileAsync(new Uri(fileUrl), savePath);
            }
            catch (Exception ex)
            {
                MessageBox.Show("[GetFile]" + ex.Message);
                _isDownloading = false;
            }
        }

        private void setSendState(string s)
        {
            this.lblSendState.StringValue = s;
        }

        private void setProgress(NSProgressIndicator prog, int value)
        {
            prog.DoubleValue = (double)value;
        }

        private void initProgress(NSProgressIndicator prog, int maxValue)
        {
            prog.MinValue = 0;
            prog.MaxValue = maxValue;
        }

        private void _client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            if (!_isProgressInit)
            {
                this.initProgress(this.progressBar1, (int)e.TotalBytesToReceive);
                _isProgressInit = true;
            }
            this.setProgress(this.progressBar1, (int)e.BytesReceived);

            // Sizes are shown in whole KB, so 1,536,000 bytes reads as 1,500KB. The '#,#' format
            // prints nothing for zero, so values under 1 KB leave the number blank.
            int recv = (int)e.BytesReceived / 1024;
            int total = (int)e.TotalBytesToReceive / 1024;
            string z = string.Format("Receiving ({0}KB / {1}KB)", recv.ToString("#,#"), total.ToString("#,#"));
            this.setSendState(z);
        }

        private void _client_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            try
            {
                // Both flags are reset first, so a new download can start even if the rest of this
                // handler throws.
                this._isDownloading = false;
                this._isProgressInit = false;

                string targetPath = string.Format("{0}/{1}/", Application.StartupPath, _SAVEFOLDER);
                string fileName = Path.GetFileName(this._serverFilePath);
                string savePath = targetPath + fileName;

                FileInfo fi = new FileInfo(savePath);
                // Success needs no error, no cancellation and a non-empty file; the file is then
                // opened with its default handler and the app terminates. If the file is missing,
                // reading Length throws and the catch closes the window.
                if (e.Error == null && !e.Cancelled && fi.Length > 0)
                {
                    Process.Start(savePath);
                    NSApplication.SharedApplication.Terminate(this);
                }
                else
                {
                    MessageBox.Show("File not exist on server.");
                    ExecuteNowVersionProgram();
                }
            }
            catch
            {
                ExecuteNowVersionProgram();
            }
        }

        private void DownloadNewVersion()
        {
            GetFile(_serverFilePath);
        }

        /// <summary>
        /// Carrying on with the current version only closes the window; WillClose then ends the
        /// modal session.
        /// </summary>
        private void ExecuteNowVersionProgram()
        {
            this.Close();
        }
        #endregion

        #region Outlets
        [Outlet]
        NSButton btnClose { get; set; }

        [Outlet]
        NSTextField lblSendState { get; set; }

        [Outlet]
        NSProgressIndicator progressBar1 { get; set; }
        #endregion

        [Action("btnClose_Clicked:")]
        void btnClose_Clicked(NSObject sender)
        {
            this.Close();
        }

        void ReleaseDesignerOutlets()
        {
            if (lblSendState != null)
            {
                lblSendState.Dispose();
                lblSendState = null;
            }

            if (progressBar1 != null)
            {
                progressBar1.Dispose();
                progressBar1 = null;
            }

            if (btnClose != null)
            {
                btnClose.Dispose();
                btnClose = null;
            }
        }
    }
}
