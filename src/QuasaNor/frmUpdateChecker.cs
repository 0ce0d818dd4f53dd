/*
 * Decides at startup whether to launch the installed program or download a newer installer. It
 * reads the local version record and the server's version record and compares the two version
 * numbers. If the server is newer, or there is no local record, it asks the user, then downloads
 * the installer into a save folder while showing progress in two outlets. The two booleans pass
 * state between the download start and its completion event, and every path ends by starting a
 * program and closing the window.
 */
using System;
using System.Json;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Diagnostics;

using AppKit;
using Foundation;
using CoreAnimation;
using CoreGraphics;
using SoltaVo;

namespace QuasaNor
{
    /// <summary>
    /// Window that runs the whole update check as soon as it is constructed, through either
    /// constructor.
    /// </summary>
    [Register("frmUpdateChecker")]
    public class frmUpdateChecker : NSWindow
    {
        #region Variables
        /// <summary>
        /// Parsed from the server's JSON "version" field.
        /// </summary>
        private Version _serverVersion;
        private Version _clientVersion;

        /// <summary>
        /// Installer URL from the server JSON; used both to start the download and, on completion,
        /// to rebuild the same save path.
        /// </summary>
        private string _serverFilePath = string.Empty;
        private string _clientVersionsFilePath = string.Empty;
        private const string _SAVEFOLDER = "SaveFiles";

        /// <summary>
        /// Set while a download is in flight so that a second GetFile call is rejected; cleared on
        /// completion or on a start failure.
        /// </summary>
        private bool _isDownloading;
        /// <summary>
        /// False until the first progress event rescales the bar to the real byte total; reset on
        /// completion.
        /// </summary>
        private bool _isProgressInit;

        private WebClient _client;
        #endregion

        #region Constructors
        public frmUpdateChecker(IntPtr handle) : base(handle)
        {
            Initialize();
        }

        [Export("initWithCoder:")]
        public frmUpdateChecker(NSCoder coder) : base(coder)
        {
            Initialize();
        }

        private void Initialize()
        {
            try
            {
                // With no local version record the user is offered the download straight away.
                if (File.Exists(Application.StartupPath + "/_version"))
                {
                    JsonValue json = JsonValue.Parse(File.ReadAllText(Application.StartupPath + "/_version"));
                    _clientVersion = new Version(json["version"]);
                    _clientVersionsFilePath = json["filePath"];
                    WebClient web = new WebClient();
                    string jsonString = web.DownloadString(Application.UpdateServer + "version_for_mac.json");
                    JsonValue serverjson = JsonValue.Parse(jsonString);

                    _serverVersion = new Version(serverjson["version"]);
                    _serverFilePath = serverjson["filePath"];

                    // Version.CompareTo compares component by component, so 1.10.0 against 1.9.0
                    // gives a positive result and the installed program runs.
                    int value = _clientVersion.CompareTo(_serverVersion);
                    if (value > 0)
                    {
                        this.ExecuteNowVersionProgram();
                    }
                    else if (value < 0)
                    {
                        this.ConfirmAnddownloadNewVersion();
                    }
                    else
                    {
                        this.ExecuteNowVersionProgram();
                    }
                }
                else
                {
                    this.ConfirmAnddownloadNewVersion();
                }
            }
            catch
            {
                this.ExecuteNowVersionProgram();
            }
        }
        #endregion

        #region Custom Method
        private void ConfirmAnddownloadNewVersion()
        {
            // Declining still starts the current program, so the user is never left without one.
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
                // Rejects a new request while a download is running instead of starting a second
                // client.
                if (_isDownloading)
                {
                    MessageBox.Show("Downloading...");
                    return;
                }
                _isDownloading = true;
                _client = new WebClient();
                _client.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(_client_DownloadFileCompleted);
                _client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(_client_DownloadProgressChanged);

                // Provisional 0 to 100 range; the first progress event replaces the maximum with
                // the real byte count.
                initProgress(this.progressBar1, 100);
                setProgress(this.progressBar1, 0);
                setSendState("Receiving (0KB / 0KB)");

                // Installer lands in StartupPath/SaveFiles/ under the last URL segment, e.g.
                // .../setup.pkg becomes StartupPath/SaveFiles/setup.pkg.
                string targetPath = string.Format("{0}/{1}/", Application.StartupPath, _SAVEFOLDER);
                string fileName = Path.GetFileName(fileUrl);
                string savePath = targetPath + fileName;

                if (!Directory.Exists(targetPath))
                {
                    Directory.CreateDirectory(targetPath);
                }
                // Returns immediately; the result arrives through the completion event.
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
            // Sets the bar's maximum to the total size once, so the value can be raw bytes
            // received.
            if (!_isProgressInit)
            {
                initProgress(this.progressBar1, (int)e.TotalBytesToReceive);
                _isProgressInit = true;
            }
            setProgress(this.progressBar1, (int)e.BytesReceived);

            // Integer division into whole kilobytes: 1,536,000 bytes gives 1500, shown as "1,500"
            // by the "#,#" format.
            int recv = (int)e.BytesReceived / 1024;
            int total = (int)e.TotalBytesToReceive / 1024;
            string z = string.Format("Receiving ({0}KB / {1}KB)", recv.ToString("#,#"), total.ToString("#,#"));
            this.setSendState(z);
        }

        private void _client_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            try {
                // Flags are cleared first so a later download can start and rescale the progress
                // bar again.
                this._isDownloading = false;
                this._isProgressInit = false;

                string targetPath = string.Format("{0}/{1}/", Application.StartupPath, _SAVEFOLDER);
                // Same path GetFile built, because DownloadNewVersion passed _serverFilePath as
                // the URL.
                string fileName = Path.GetFileName(this._serverFilePath);
                string savePath = targetPath + fileName;

                if (e.Error != null || e.Cancelled)
                {
                    ExecuteNowVersionProgram();
                    return;
                }

                FileInfo fi = new FileInfo(savePath);
                // An empty file is treated as a missing installer on the server.
                if (fi.Length > 0)
                {
                    // Opens the downloaded installer, then closes the checker.
                    Process.Start(savePath);
                    this.Close();
                }
                else
                {
                    MessageBox.Show("File not exist on server.");
                    ExecuteNowVersionProgram();
                }
            } catch
            {
                ExecuteNowVersionProgram();
            }
        }

        private void DownloadNewVersion()
        {
            GetFile(_serverFilePath);
        }

        private void ExecuteNowVersionProgram()
        {
            try
            {
                // Starts QPlus.exe from the startup folder; the window closes whether or not the
                // start succeeds.
                Process.Start(Application.StartupPath + "/QPlus.exe");
                this.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                this.Close();
            }
        }
        #endregion

        #region Outlets
        [Outlet]
        NSTextField lblSendState { get; set; }

        [Outlet]
        NSProgressIndicator progressBar1 { get; set; }
        #endregion

        void ReleaseDesignerOutlets()
        {
            // Each outlet is disposed and set to null, so a repeated call skips it.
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
        }
    }
}
