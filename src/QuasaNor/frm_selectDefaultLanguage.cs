/*
 * Lets the user choose the application's language by copying one language folder's files over the
 * shared default folder. When the window loads from its nib, the combo box is filled with the
 * language folder names and the current choice is preselected. The window's own label and button
 * are then localized from the default Language.xml. Clicking the button performs the copy and
 * closes the window, and closing also ends the modal loop that shows it.
 */
using System;
using Foundation;
using AppKit;
using System.Xml;
using System.IO;
using SoltaVo;

namespace QuasaNor
{
	/// <summary>
	/// Frm select default language.
	/// </summary>
    [Register ("frm_selectDefaultLanguage")]
     public class frm_selectDefaultLanguage : NSWindow
    {
        /// <summary>
        /// Removing "MonoBundle/" from the base directory moves up from the bundle's MonoBundle
        /// folder so the Resources data folder inside the same bundle can be reached.
        /// </summary>
        private static string _appPath = AppDomain.CurrentDomain.BaseDirectory.Replace("MonoBundle/","") + "/Resources/data/";
        /// <summary>
        /// The _open from main frm.
        /// </summary>
        public bool _openFromMainFrm = false;

        private XmlNode _node;
        private void Handle_WillClose(object sender, EventArgs e)
        {
            // Ends the modal loop that runs this window, so the caller that opened it modally can
            // continue.
            NSApplication.SharedApplication.StopModal();
        }
        string Message = string.Empty;
        string DirectoryError = string.Empty;
        XmlDocument _xdoc = new XmlDocument();
        string _langFile = _appPath + "lang/default/Language.xml";

        [Outlet]
        AppKit.NSButton btn_selectLanguage { get; set; }

        [Outlet]
        AppKit.NSComboBox cbLang { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_language { get; set; }

        #region Constructors

        // Called when created from unmanaged code
        public frm_selectDefaultLanguage (IntPtr handle) : base (handle)
        {
        }
        
        // Called when created directly from a XIB file
        [Export ("initWithCoder:")]
        public frm_selectDefaultLanguage (NSCoder coder) : base (coder)
        {
        }
        #endregion

        private void LoadLanguageList() {
            var strDirs = Directory.GetDirectories(AppDomain.CurrentDomain.BaseDirectory.Replace("MonoBundle/", "") + "/Resources/data/" + "/lang");

            foreach(string strDir in strDirs) {
                var info = new DirectoryInfo(strDir);
                // The "default" folder is where the chosen language is copied to, so it is never
                // offered as a choice. "ch" is also left out.
                if (info.Name != "default" && info.Name != "ch") {
                    cbLang.Add(new NSString(info.Name));
                }
            }

            try {
                var list = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory.Replace("MonoBundle/", "") + "/Resources/data/" + "/lang/default/default.txt");
                // The first line of default.txt names the current language. A missing or empty
                // file throws, and the catch falls back to the first combo entry.
                cbLang.StringValue = list[0];
            } catch {
                cbLang.SelectItem(0);
            }
        }

        public override void AwakeFromNib ()
        {
            base.AwakeFromNib ();
            LoadLanguageList();
            // The close handler is added before the text is localized.
            base.WillClose += Handle_WillClose;
            setLanguage();
        }

        private void setLanguage() {

            // If Language.xml is missing, Message and DirectoryError stay empty and the label and
            // button keep their nib text.
            if (File.Exists(_langFile))
                {
                    _xdoc.Load(_langFile);
                    _node = _xdoc.SelectSingleNode("lanStrings/lang");
                    LanguageSupporter.changeText(lbl_language, _node, "Language");
                    LanguageSupporter.changeText(btn_selectLanguage, _node, "Button");

                    // Both attributes must exist on the lang node, or the lookup throws.
                    Message = _node.Attributes["Message"].Value.ToString();
                    DirectoryError = _node.Attributes["DirectoryError"].Value.ToString();
                }
        }

        [Action ("btnSetLanguageClicked:")]
        void btnSetLanguageClicked (Foundation.NSObject sender)
        {
            // The combo text is used as the folder name, so text typed in by hand that names no
            // folder is reported and nothing is copied.
            var langDir = AppDomain.CurrentDomain.BaseDirectory.Replace("MonoBundle/", "") + "/Resources/data/" + "/lang/" + cbLang.StringValue;
            if (!Directory.Exists(langDir))
            {
                MessageBox.Show(DirectoryError);
                return;
            }
            var info = Directory.GetFiles(langDir);

            foreach (string str in info)
            {
                FileInfo temp = new FileInfo(str);
                // Existing files are overwritten. Files in the default folder that the chosen
                // language lacks are left in place.
                File.Copy(str, AppDomain.CurrentDomain.BaseDirectory.Replace("MonoBundle/", "") + "/Resources/data/" + "/lang/default/" + temp.Name, true);
            }

            // Callers set this flag before showing the window, and the confirmation appears only
            // in that case.
            if (_openFromMainFrm)
            {
                MessageBox.Show(Message);
            }

            Close();
        }

        /// <summary>
        /// Disposes each outlet and sets it to null, so it is released only once.
        /// </summary>
        void ReleaseDesignerOutlets ()
        {
            if (cbLang != null) {
                cbLang.Dispose ();
                cbLang = null;
            }

            if (lbl_language != null) {
                lbl_language.Dispose ();
                lbl_language = null;
            }

            if (btn_selectLanguage != null) {
                btn_selectLanguage.Dispose ();
                btn_selectLanguage = null;
            }
        }
    }
}
