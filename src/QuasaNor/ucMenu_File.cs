/*
 * Shows the File menu panel: a light grey view whose labels and nib buttons pass open, save,
 * save-as, save-case-as, old-file load and new-project requests to the owning ucProjectController.
 * setParent must be called before the view takes any click, because every handler calls through
 * _parent with no null check. setLangNode must run first as well, since it supplies the label
 * texts and the save-prompt strings. Opening a file, loading an old-format file and starting a new
 * project first offer to save the current project. Save, save-as and case-as act at once.
 */
using System;
using Foundation;
using AppKit;
using System.Xml;
using SoltaVo;

namespace QuasaNor
{
    public partial class ucMenu_File : NSView
    {
        /// <summary>
        /// Texts for the save prompt shown before open, old-file load and new project. They stay
        /// empty until setLangNode reads them from the language node's attributes.
        /// </summary>
        private string confirm_save = string.Empty;
        private string confirm_confirm = string.Empty;
        private string confirm_no = string.Empty;
        private string confirm_yes = string.Empty;
        public ucMenu_File(IntPtr handle) : base (handle)
        {
            Initialize();
        }

        [Export ("initWithCoder:")]
        public ucMenu_File (NSCoder coder) : base (coder)
        {
            Initialize ();
        }
        /// <summary>
        /// Owning project controller, set by setParent. Handlers dereference it unchecked, so it
        /// must be assigned before any label or button is used.
        /// </summary>
        ucProjectController _parent;

        void Initialize()
        {
            // Sets a light grey background, 240 on each of the three channels.
            setBackgroupd(240, 240, 240);
        }
        void setBackgroupd (nfloat _r, nfloat _g, nfloat _b)
        {
            // Turns on the backing layer so that Layer exists before its colour is set.
            WantsLayer = true;
            // Channels arrive on a 0–255 scale and NSColor.FromRgb takes 0–1, so 240 becomes about
            // 0.941.
            nfloat r = _r / 255.0f;
            nfloat g = _g / 255.0f;
            nfloat b = _b / 255.0f;
            try
            {
                Layer.BackgroundColor = NSColor.FromRgb(r, g, b).CGColor;
            }
            catch (Exception ex)
            {
                // A failure only logs to the console, and the view keeps its default background.
                Console.WriteLine("color error:" + ex.Message);
            }
        }

        public void setLangNode(XmlNode node)
        {
            LanguageSupporter.changeText(lblFile, node, "Main_Tab_File_Open");
            LanguageSupporter.changeText(lblSave, node, "Main_Tab_File_Save");
            LanguageSupporter.changeText(lblSaveAs, node, "Main_Tab_File_Saveas");
            LanguageSupporter.changeText(lblLoadOldfile, node, "Main_Tab_File_LoadOldVersion");
            LanguageSupporter.changeText(lblNewProject, node, "Main_Tab_File_NewProject");
            LanguageSupporter.changeText(lblCaseAs, node, "Main_Tab_Design_SaveCaseAs");
            LanguageSupporter.changeText(lblReset, node, "Main_Tab_File_Reset");

            // The attribute indexer yields null for a missing name, so a missing attribute throws
            // on .Value and the prompt texts after it stay unset.
            confirm_save = node.Attributes["confirm_save"].Value.ToString();
            confirm_confirm = node.Attributes["confirm_confirm"].Value.ToString();
            confirm_yes = node.Attributes["confirm_yes"].Value.ToString();
            confirm_no = node.Attributes["confirm_no"].Value.ToString();
        }

        public override void AwakeFromNib()
        {
            base.AwakeFromNib();
            // Labels act as buttons through their mousedown events. The case-as label is bound
            // directly to the btnCaseAs_Clicked action method.
            lblFile.mousedown += LblFile_Mousedown;
            lblSave.mousedown += LblSave_Mousedown;
            lblSaveAs.mousedown += LblSaveAs_Mousedown;
            lblCaseAs.mousedown += btnCaseAs_Clicked;
            lblLoadOldfile.mousedown += LblLoadOldfile_Mousedown;
            lblNewProject.mousedown += LblNewProject_Mousedown;
        }

        private void LblNewProject_Mousedown(bobsLabel textField)
        {
            // A true result from the prompt saves the current project first. Either answer then
            // goes on to create a new project, so declining only skips the save.
            if (MessageBox.confirm(confirm_confirm, confirm_save, confirm_yes, confirm_no))
            {
                _parent.saveFile();
            }
            _parent.NewProject(true);
        }

        private void LblLoadOldfile_Mousedown(bobsLabel textField)
        {
            // Same optional save, then the old-format open runs whatever the answer.
            if (MessageBox.confirm(confirm_confirm, confirm_save, confirm_yes, confirm_no))
            {
                _parent.saveFile();
            }
            _parent.openOldTypeFile();
        }

        private void LblSaveAs_Mousedown(bobsLabel textField)
        {
            _parent.saveFileAs();
        }

        private void LblSave_Mousedown(bobsLabel textField)
        {
            _parent.saveFile();
        }

        /// <summary>
        /// As the open button: the opened file replaces the project, and a cancelled open keeps it.
        /// </summary>
        private void LblFile_Mousedown(bobsLabel textField)
        {
            if (MessageBox.confirm(confirm_confirm, confirm_save, confirm_yes, confirm_no))
            {
                _parent.saveFile();
            }
            if (_parent.openFile())
            {
                _parent.updateProjectBoxAllControls();
            }
        }

        public void setParent(ucProjectController p)
        {
            _parent = p;
        }

        #region action

        /// <summary>
        /// Nib-wired twin of LblFile_Mousedown; the two bodies do the same steps and must be
        /// changed together.
        /// </summary>
        [Action("btnOpen_Clicked:")]
        private void btnOpen_Clicked(NSObject sender)
        {
            if (MessageBox.confirm(confirm_confirm, confirm_save, confirm_yes, confirm_no))
            {
                _parent.saveFile();
            }
            if (_parent.openFile())
            {
                _parent.updateProjectBoxAllControls();
            }
        }

        [Action("loadOldFile_Clicked:")]
        private void loadOldFile_Clicked(NSObject sender)
        {
            // Nib-wired twin of LblLoadOldfile_Mousedown: optional save, then the old-format open.
            if (MessageBox.confirm(confirm_confirm, confirm_save, confirm_yes, confirm_no))
            {
                _parent.saveFile();
            }
            _parent.openOldTypeFile();
        }

        [Action("btnSave_Clicked:")]
        private void btnSave_Clicked(NSObject sender)
        {
            _parent.saveFile();
        }


        [Action("btnSaveAs_Clicked:")]
        private void btnSaveAs_Clicked(NSObject sender)
        {
            _parent.saveFileAs();
        }

        [Action("btnCaseAs_Clicked:")]
        private void btnCaseAs_Clicked(NSObject sender)
        {
            _parent.CaseAs();
        }



        [Action("btnNewProject_Clicked:")]
        private void btnNewProject_Clicked(NSObject sender)
        {
            // Nib-wired twin of LblNewProject_Mousedown: optional save, then a new project in
            // either case.
            if (MessageBox.confirm(confirm_confirm, confirm_save, confirm_yes, confirm_no))
            {
                _parent.saveFile();
            }
            _parent.NewProject(true);
        }
        #endregion

    }
}
