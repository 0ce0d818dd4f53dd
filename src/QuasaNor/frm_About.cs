/*
 * About window. When loaded from its nib, it fills its labels from lang/default/About.xml under
 * the data path, and closing it ends the modal session it was shown in. Its update action builds a
 * fresh update-checker window and runs CheckVersion on it, including any confirmation prompt,
 * before showing that window modally.
 */
using System;
using System.Linq;
using System.IO;
using System.Xml;
using System.Json;

using AppKit;
using Foundation;

namespace QuasaNor
{
	[Register ("frm_About")]
	public class frm_About : NSWindow
	{
		#region Privates

		private XmlDocument _xdoc = new XmlDocument();
		/// <summary>
		/// StartupPath already ends in '/', so the relative path is appended directly. If the file
		/// is missing, setLanguage leaves every label with its nib text.
		/// </summary>
		private string _langFileName = Application.StartupPath + "lang/default/About.xml";
        #endregion

        #region Constructors
        // Called when created from unmanaged code
        public frm_About (IntPtr handle) :  base (handle)
		{
		}

        private void Handle_WillClose(object sender, EventArgs e)
        {
            NSApplication.SharedApplication.StopModal();
        }
		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public frm_About (NSCoder coder) : base (coder)
		{
		}
		
		// Shared initialization code
		public override void AwakeFromNib()
		{
            base.AwakeFromNib();

            // Outlets are connected by the time AwakeFromNib runs, so the labels can be filled
            // here, before the close handler is attached.
            setLanguage();
            this.WillClose += new EventHandler(Handle_WillClose);
        }
		void setLanguage()
        {
			if (File.Exists(_langFileName))
			{
				_xdoc.Load(_langFileName);
				// Every key is looked up under the single lanStrings/lang node; if that node is
				// absent, the null result is passed to changeText as is.
				var node = _xdoc.SelectSingleNode("lanStrings/lang");

				LanguageSupporter.changeText(this.lbl_about, node, "AboutTitle");
				LanguageSupporter.changeText(this.lbl_version, node, "AboutVersion");
                // The version label's translated text is overwritten right after it is set, so
                // whenever the language file exists this label shows the fixed string.
                this.lbl_version.StringValue = "Ver 3.1.0.8";
				LanguageSupporter.changeText(this.lbl_aboutExplain, node, "AboutExplanatoryText");
				LanguageSupporter.changeText(this.lbl_informationTitle, node, "AboutInfoBoxTitle");
				LanguageSupporter.changeText(this.lbl_information1, node, "AboutInfoBoxExplanatoryText");
				LanguageSupporter.changeText(this.lbl_information2, node, "AboutInfoDeveloper");
				LanguageSupporter.changeText(this.lbl_copyright, node, "AboutCopyright");
			}
        }
        #endregion

        #region Outlets
        [Outlet]
        NSButton btnUpdate { get; set; }

        [Outlet]
        NSTextField lbl_about { get; set; }

        [Outlet]
        NSTextField lbl_aboutExplain { get; set; }

        [Outlet]
        NSTextField lbl_copyright { get; set; }

        [Outlet]
        NSTextField lbl_information1 { get; set; }

        [Outlet]
        NSTextField lbl_information2 { get; set; }

        [Outlet]
        NSTextField lbl_informationTitle { get; set; }

        [Outlet]
        NSTextField lbl_version { get; set; }
        #endregion

        [Action ("btnUpdate_clicked:")]
        void btnUpdate_clicked(NSObject sender)
        {
        }

        [Action ("btnUpdate_clicked2:")]
        void btnUpdate_clicked2(NSObject sender)
        {
            // Each click builds a new controller, which loads a fresh update window.
            frmUpdateChecker2Controller fc = new frmUpdateChecker2Controller();
            fc.Window.CheckVersion();
            // RunModalForWindow blocks until StopModal is called, which the update window's
            // WillClose handler does.
            NSApplication.SharedApplication.RunModalForWindow(fc.Window);
        }

        void ReleaseDesignerOutlets()
        {
            if (lbl_about != null)
            {
                lbl_about.Dispose();
                lbl_about = null;
            }

            if (lbl_version != null)
            {
                lbl_version.Dispose();
                lbl_version = null;
            }

            if (lbl_aboutExplain != null)
            {
                lbl_aboutExplain.Dispose();
                lbl_aboutExplain = null;
            }

            if (lbl_informationTitle != null)
            {
                lbl_informationTitle.Dispose();
                lbl_informationTitle = null;
            }

            if (lbl_information1 != null)
            {
                lbl_information1.Dispose();
                lbl_information1 = null;
            }

            if (lbl_information2 != null)
            {
                lbl_information2.Dispose();
                lbl_information2 = null;
            }

            if (lbl_copyright != null)
            {
                lbl_copyright.Dispose();
                lbl_copyright = null;
            }

            if (btnUpdate != null)
            {
                btnUpdate.Dispose();
                btnUpdate = null;
            }
        }
    }
}
