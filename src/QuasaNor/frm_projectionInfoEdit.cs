/*
 * Edits a project's case number, name, customer, designer and update date in a window loaded from
 * a XIB. AwakeFromNib hooks the close handler and relabels the controls from a language XML file.
 * setParent must then be called to copy the parent's _Project values into the fields. The save
 * action writes them back and closes the window, and every close ends the current modal session
 * through the WillClose handler.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using AppKit;
using Foundation;
using SoltaVo;

namespace QuasaNor
{
    [Register("frm_projectionInfoEdit")]
    public class frm_projectionInfoEdit : NSWindow
    {
        #region Private Variables

        /// <summary>
        /// Holds the lang element of the language file after loadLanguageFile runs, and stays null
        /// when the file is missing.
        /// </summary>
        private XmlNode _node;
        /// <summary>
        /// Set by setParent; btn_save_clicked reads _Project through it, so setParent has to run
        /// before the save button is used.
        /// </summary>
        private ucProjectController _parent;

        /// <summary>
        /// Runs on every close of this window, including the Close call in btn_save_clicked, so the
        /// running modal session ends with the window.
        /// </summary>
        void Handle_WillClose (object sender, EventArgs e)
        {
            NSApplication.SharedApplication.StopModal ();
        }


        private XmlDocument _xdoc = new XmlDocument ();
        /// <summary>
        /// Built from the static _appPath. Static initializers run before instance initializers, so
        /// _appPath is already set here even though it is declared at the end of the class.
        /// </summary>
        private string _langFile = _appPath + "lang/default/ProjectInfo.xml";

        #endregion


        #region Constructors

        // Called when created from unmanaged code
        public frm_projectionInfoEdit (IntPtr handle) : base(handle)
        {
        }
        
        // Called when created directly from a XIB file
        [Export("initWithCoder:")]
        public frm_projectionInfoEdit (NSCoder coder) : base(coder)
        {
        }

        public override void AwakeFromNib ()
        {
            base.AwakeFromNib ();
            // Subscribed once per XIB load, so each WillClose of this window reaches StopModal.
            this.WillClose += Handle_WillClose;

            loadLanguageFile ();
        }
        #endregion

        private void loadLanguageFile()
        {
            // When the file is missing, the XIB's own label texts stay and _node remains null.
            if (File.Exists(_langFile))
            {
                // Clearing the resolver keeps Load from fetching external DTDs or entities that
                // the file references.
                _xdoc.XmlResolver = null;
                _xdoc.Load(_langFile);

                // Texts come from the first lanStrings/lang element; each changeText call pairs a
                // control with the key of the text it should show.
                _node = _xdoc.SelectSingleNode("lanStrings/lang");

                LanguageSupporter.changeText(lbl_projectName, _node, "ProjectInfo_ProjectName");
                LanguageSupporter.changeText(lbl_case, _node, "ProjectInfo_CaseNumber");
                LanguageSupporter.changeText(lbl_customer, _node, "ProjectInfo_CustomerName");
                LanguageSupporter.changeText(lbl_designedBy, _node, "ProjectInfo_DesignedBy");
                LanguageSupporter.changeText(lbl_updateDate, _node, "ProjectInfo_UpdateDate");
                LanguageSupporter.changeText(btn_save, _node, "ProjectInfo_SaveButton");
            }
        }

        public void setParent(ucProjectController p)
        {
            _parent = p;

            // Each copy has its own try, so a failing read or assignment skips only its own
            // control and the other fields are still filled.
            try{this.txt_case.Text = _parent._Project.ProjectCase;}catch{}
            try { this.txt_projectName.Text = _parent._Project.ProjectName; } catch { }
            try { this.txt_customer.Text = _parent._Project.customerName; } catch { }
            try { this.txt_designedBy.Text = _parent._Project.designedBy; } catch { }
            // The project's DateTime is converted to an NSDate through DateExtensions for the date
            // picker.
            try { this.dt_datetime.DateValue = DateExtensions.ToNSDate(_parent._Project.updateDate); } catch { }
        }

        public void updateProjectInfo()
        {
          
        }

        [Outlet]
        private NSButton btn_save { get; set; }

        /// <summary>
        /// The update date travels through this picker in both setParent and btn_save_clicked.
        /// </summary>
        [Outlet]
        private NSDatePicker dt_datetime { get; set; }

        [Outlet]
        private NSTextField lbl_case { get; set; }

        [Outlet]
        private NSTextField lbl_customer { get; set; }

        [Outlet]
        private NSTextField lbl_designedBy { get; set; }

        [Outlet]
        private NSTextField lbl_projectName { get; set; }

        [Outlet]
        private NSTextField lbl_updateDate { get; set; }

        [Outlet]
        private BobsTextField txt_case { get; set; }

        [Outlet]
        private BobsTextField txt_customer { get; set; }

        [Outlet]
        private BobsTextField txt_designedBy { get; set; }

        [Outlet]
        private BobsTextField txt_projectName { get; set; }

        [Outlet]
        private BobsTextField txt_updateDate { get; set; }

        /// <summary>
        /// Writes the five values straight into the parent's project without validation. The
        /// picker's NSDate is converted back to DateTime, and Close then raises WillClose, which
        /// ends the modal session.
        /// </summary>
        [Action("btn_save_clicked:")]
        private void btn_save_clicked(NSObject sender)
        {
            _parent._Project.ProjectCase = txt_case.Text;
            _parent._Project.ProjectName = txt_projectName.Text;
            _parent._Project.customerName = txt_customer.Text;
            _parent._Project.designedBy = txt_designedBy.Text;
            _parent._Project.updateDate = dt_datetime.DateValue.ToDateTime();

            this.Close();
        }

        /// <summary>
        /// Disposes each outlet that is still set and nulls it, so a second call finds nothing left
        /// to release.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (btn_save != null)
            {
                btn_save.Dispose();
                btn_save = null;
            }

            if (lbl_case != null)
            {
                lbl_case.Dispose();
                lbl_case = null;
            }

            if (lbl_customer != null)
            {
                lbl_customer.Dispose();
                lbl_customer = null;
            }

            if (lbl_designedBy != null)
            {
                lbl_designedBy.Dispose();
                lbl_designedBy = null;
            }

            if (lbl_projectName != null)
            {
                lbl_projectName.Dispose();
                lbl_projectName = null;
            }

            if (lbl_updateDate != null)
            {
                lbl_updateDate.Dispose();
                lbl_updateDate = null;
            }

            if (txt_projectName != null)
            {
                txt_projectName.Dispose();
                txt_projectName = null;
            }

            if (txt_customer != null)
            {
                txt_customer.Dispose();
                txt_customer = null;
            }

            if (txt_designedBy != null)
            {
                txt_designedBy.Dispose();
                txt_designedBy = null;
            }

            if (txt_updateDate != null)
            {
                txt_updateDate.Dispose();
                txt_updateDate = null;
            }

            if (dt_datetime != null)
            {
                dt_datetime.Dispose();
                dt_datetime = null;
            }

            if (txt_case != null)
            {
                txt_case.Dispose();
                txt_case = null;
            }
        }

        /// <summary>
        /// Removes MonoBundle/ from the app base directory and appends /Resources/data/, so the
        /// language files are read from the bundle's resource data folder.
        /// </summary>
        private static string _appPath = AppDomain.CurrentDomain.BaseDirectory.Replace("MonoBundle/", "") + "/Resources/data/";
    }
}
