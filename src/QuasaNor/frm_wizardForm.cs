/*
 * Runs a seven-step project wizard in a window that hosts an NSTabView, with one step view per
 * tab. A single Project held in _newProject is handed to every step view. Moving between tabs
 * first has the outgoing view save() its fields into the project, then has the incoming view
 * reload from it through setProject. Steps are told apart by the Identifier string of each tab's
 * content view, and the Previous, Next and OK buttons are re-enabled or disabled after each move.
 * setParent must run before OK is pressed, because btnSave_Click hands the finished project to
 * that parent and then closes the window, which stops the modal loop.
 */
using System;
using System.Json;
using AppKit;
using Foundation;
using System.Xml;
using System.IO;
using SoltaVo;
using CoreGraphics;

namespace QuasaNor
{
    public partial class frm_wizardForm : NSWindow
    {
        #region "Members"
        /// <summary>
        /// Computed once per process from the app's base directory, with its "MonoBundle/" segment
        /// removed and the resources data folder appended; being static, it is ready before the
        /// _langFile instance initializer reads it.
        /// </summary>
        static private string _appPath = AppDomain.CurrentDomain.BaseDirectory.Replace("MonoBundle/","") + "/Resources/data/";
        /// <summary>
        /// Identifier of the tab shown before the latest selection change. TabView_DidSelect saves
        /// that view's fields, then overwrites this with the new tab's identifier. It starts at
        /// "_NS:14", the value every button-state check treats as the first step.
        /// </summary>
        private string _nowTabName = "_NS:14";
        
        /// <summary>
        /// The project being built; setProject replaces it outright, and defaultSetup resets it in
        /// AwakeFromNib, setParent and setDefault.
        /// </summary>
        private Project _newProject = new Project();
        /// <summary>
        /// The lang element read by loadLanguageFile; it stays null until a language file has been
        /// loaded.
        /// </summary>
        private XmlNode _node;
        private XmlDocument _xdoc = new XmlDocument();
        private string _langFile = _appPath + "lang/default/DesignWizard.xml";
        private ucProjectController _parent;
        /// <summary>
        /// One controller per step. There is no step 6 controller, so view7 sits in tab6 and view8
        /// in tab7, the sixth and seventh tabs.
        /// </summary>
        private ucWizardStep1Controller view1 = new ucWizardStep1Controller();
        private ucWizardStep2Controller view2 = new ucWizardStep2Controller();
        private ucWizardStep3Controller view3 = new ucWizardStep3Controller();
        private ucWizardStep4Controller view4 = new ucWizardStep4Controller();
        private ucWizardStep5Controller view5 = new ucWizardStep5Controller();
        private ucWizardStep7Controller view7 = new ucWizardStep7Controller();
        private ucWizardStep8Controller view8 = new ucWizardStep8Controller();
       #endregion 

        #region Constructors

        // Called when created from unmanaged code
        public frm_wizardForm (IntPtr handle) : base (handle)
		{
			
		}
		
		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public frm_wizardForm (NSCoder coder) : base (coder)
		{
			
		}

        public frm_wizardForm()
        {
        }
        #endregion
        #region "Events"
        /// <summary>
        /// Closing the window, whether from btnSave_Click or the title bar, stops the application's
        /// modal loop, so the form is expected to run modally.
        /// </summary>
        private void Handle_WillClose(object sender, EventArgs e)
        {
            AppKit.NSApplication.SharedApplication.StopModal();
        }

        /// <summary>
        /// Runs on every tab change, including those made by SelectAt in the button handlers and in
        /// setDefault. It does not run for the first SelectAt(0) in AwakeFromNib, which happens
        /// before this handler is attached.
        /// </summary>
        private void TabView_DidSelect(object sender, NSTabViewItemEventArgs e)
        {
            // Saves the tab being left, found through _nowTabName, because by now the tab view
            // already reports the new selection.
            switch(_nowTabName)
            {
                case ("_NS:14"):
                    this.view1.View.save();
                    break;
                case ("_NS:32"):
                    this.view2.View.save();
                    break;
                case ("_NS:36"):
                    this.view3.View.save();
                    break;
                case ("_NS:40"):
                    this.view4.View.save();
                    break;
                case ("_NS:44"):
                    this.view5.View.save();
                    break;
                case ("_NS:48"):
                    this.view7.View.save();
                    break;
                case ("_NS:52"):
                    this.view8.View.save();
                    break;
            }

            // Refreshes the newly shown step from the project so it shows edits that other steps
            // have saved.
            switch (this.tabView.Selected.View.Identifier)
            {
                case ("_NS:14"):
                    this.view1.View.setProject(ref _newProject);
                    break;
                case ("_NS:32"):
                    this.view2.View.setProject(ref _newProject);
                    break;
                case ("_NS:36"):
                    this.view3.View.setProject(ref _newProject);
                    break;
                case ("_NS:40"):
                    this.view4.View.setProject(ref _newProject);
                    break;
                case ("_NS:44"):
                    this.view5.View.setProject(ref _newProject);
                    break;
                case ("_NS:48"):
                    this.view7.View.setProject(ref _newProject);
                    break;
                case ("_NS:52"):
                    this.view8.View.setProject(ref _newProject);
                    break;
            }
            // First step: no Previous and no OK. Last step ("_NS:52"): no Next, but OK. Any other
            // step: Previous and Next, but no OK. Both button handlers repeat the same rule.
            if (tabView.Selected.View.Identifier == "_NS:14")
            {
                this.btn_prev.Enabled = false;
                this.btn_next.Enabled = true;
                this.btn_ok.Enabled = false;
            }
            else if (tabView.Selected.View.Identifier == "_NS:52")
            {
                this.btn_prev.Enabled = true;
                this.btn_next.Enabled = false;
                this.btn_ok.Enabled = true;
            }
            else
            {
                this.btn_prev.Enabled = true;                
                this.btn_ok.Enabled = false;
                this.btn_next.Enabled = true;
            }
            // Recorded last, so the next selection change saves the view shown now.
            _nowTabName = this.tabView.Selected.View.Identifier;
        }
        #endregion

        #region "private function"
        /// <summary>
        /// Loads localized strings only when the language file exists; otherwise every label keeps
        /// its designer text.
        /// </summary>
        private void loadLanguageFile()
        {
            if (File.Exists(_langFile))
            {
                // Clearing the resolver stops Load from fetching external DTDs or entities that
                // the file refers to.
                _xdoc.XmlResolver = null;
                _xdoc.Load(_langFile);
                // Takes the first lang element under the lanStrings root; if none matches, _node
                // is null and the lines below throw.
                _node = _xdoc.SelectSingleNode("lanStrings/lang");

                LanguageSupporter.changeText(this.btn_ok, _node, "DesignWizard_7thTab_OKButton");
                LanguageSupporter.changeText(this.btn_next, _node, "DesignWizard_6thTab_NextButton");
                LanguageSupporter.changeText(this.btn_prev, _node, "DesignWizard_7thTab_PreviousButton");
                
                // Each title attribute must be present: a missing one makes the indexer return
                // null, and .Value then throws a NullReferenceException.
                this.tab_title1.Label = _node.Attributes["DesignWizard_1stTab_Title"].Value.ToString();
                this.tab_title2.Label = _node.Attributes["DesignWizard_2ndTab_Title"].Value.ToString();
                this.tab_title3.Label = _node.Attributes["DesignWizard_3rdTab_Title"].Value.ToString();
                this.tab_title4.Label = _node.Attributes["DesignWizard_4thTab_Title"].Value.ToString();
                this.tab_title5.Label = _node.Attributes["DesignWizard_5thTab_Title"].Value.ToString();
                this.tab_title6.Label = _node.Attributes["DesignWizard_6thTab_Title"].Value.ToString();
                this.tab_title7.Label = _node.Attributes["DesignWizard_7thTab_Title"].Value.ToString();

                // Every step view localizes its own controls from the same node.
                this.view1.View.setLanguageNode(_node);
                this.view2.View.setLanguageNode(_node);
                this.view3.View.setLanguageNode(_node);
                this.view4.View.setLanguageNode(_node);
                this.view5.View.setLanguageNode(_node);
                this.view7.View.setLanguageNode(_node);
                this.view8.View.setLanguageNode(_node);
            }
        }

        #endregion

        #region "public function"
        /// <summary>
        /// Builds the wizard when the window loads from its nib. The order of steps matters: the
        /// project is reset before the views read it, the views are sized after being added, and
        /// events are attached last.
        /// </summary>
        public override void AwakeFromNib()
        {            
            base.AwakeFromNib();

            _newProject.defaultSetup();
            
            //init view controller for each tabs
            this.view1.View.setProject(ref _newProject);
            this.view2.View.setProject(ref _newProject);
            this.view3.View.setProject(ref _newProject);
            this.view4.View.setProject(ref _newProject);
            this.view5.View.setProject(ref _newProject);
            this.view7.View.setProject(ref _newProject);
            this.view8.View.setProject(ref _newProject);

            //Add view controller to iteam for setting up the data to interface
            this.tab1.AddSubview(this.view1.View);
            this.tab2.AddSubview(this.view2.View);
            this.tab3.AddSubview(this.view3.View);
            this.tab4.AddSubview(this.view4.View);
            this.tab5.AddSubview(this.view5.View);
            this.tab6.AddSubview(this.view7.View);
            this.tab7.AddSubview(this.view8.View);

            //Set the init geometry value for the UI
            this.view1.View.Frame = new CGRect(0, 0, tab1.Frame.Width, tab1.Frame.Height);
            this.view2.View.Frame = new CGRect(0, 0, tab2.Frame.Width, tab2.Frame.Height);
            this.view3.View.Frame = new CGRect(0, 0, tab3.Frame.Width, tab3.Frame.Height);
            this.view4.View.Frame = new CGRect(0, 0, tab4.Frame.Width, tab4.Frame.Height);
            this.view5.View.Frame = new CGRect(0, 0, tab5.Frame.Width, tab5.Frame.Height);
            this.view7.View.Frame = new CGRect(0, 0, tab6.Frame.Width, tab6.Frame.Height);
            this.view8.View.Frame = new CGRect(0, 0, tab7.Frame.Width, tab7.Frame.Height);

            loadLanguageFile();
            
            // Selecting the first tab here does not raise TabView_DidSelect, because that handler
            // is attached only below, so the button states are set by hand.
            this.tabView.SelectAt(0);
            this.btn_prev.Enabled = false;
            this.btn_ok.Enabled = false;
            this.btn_next.Enabled = true;

            //Register events
            this.tabView.DidSelect += new EventHandler<NSTabViewItemEventArgs>(this.TabView_DidSelect);
            WillClose += new EventHandler(Handle_WillClose);
            
            
        }

        /// <summary>
        /// Links the wizard to the project controller. The water source and water type lists are
        /// fetched from the controller into the project, and each step view receives the
        /// controller. The project is then reset to defaults and pushed to every view again.
        /// </summary>
        public void setParent(ucProjectController p)
        {            
            _parent = p;
            _newProject.editWaterSourceList = _parent.loadWaterSourceList();
            _newProject.editWaterTypeList = _parent.loadWaterTypeList();


            //init view controller for each tabs
            this.view1.View.setParent(p); 
            this.view2.View.setParent(p);
            this.view3.View.setParent(p);
            this.view4.View.setParent(p);
            this.view5.View.setParent(p);
            this.view7.View.setParent(p);
            this.view8.View.setParent(p);


            _newProject.defaultSetup();

            //init view controller for each tabs
            this.view1.View.setProject(ref _newProject);
            this.view2.View.setProject(ref _newProject);
            this.view3.View.setProject(ref _newProject);
            this.view4.View.setProject(ref _newProject);
            this.view5.View.setProject(ref _newProject);
            this.view7.View.setProject(ref _newProject);
            this.view8.View.setProject(ref _newProject);

        }
        public void updateProjectInfo() 
        {
        }

        /// <summary>
        /// Resets the project to defaults, reloads every step from it and returns to the first tab.
        /// The SelectAt call raises TabView_DidSelect, which saves the previously shown step into
        /// the reset project and sets the button states.
        /// </summary>
        internal void setDefault()
        {
            _newProject.defaultSetup();

            //init view controller for each tabs
            this.view1.View.setProject(ref _newProject);
            this.view2.View.setProject(ref _newProject);
            this.view3.View.setProject(ref _newProject);
            this.view4.View.setProject(ref _newProject);
            this.view5.View.setProject(ref _newProject);
            this.view7.View.setProject(ref _newProject);
            this.view8.View.setProject(ref _newProject);

            tabView.SelectAt(0);
        }

        /// <summary>
        /// Replaces the wizard's project and reloads every step from it; the selected tab and the
        /// button states are left unchanged.
        /// </summary>
        public void setProject(Project savedProject)
        {
            this._newProject = savedProject;

            this.view1.View.setProject(ref _newProject);
            this.view2.View.setProject(ref _newProject);
            this.view3.View.setProject(ref _newProject);
            this.view4.View.setProject(ref _newProject);
            this.view5.View.setProject(ref _newProject);
            this.view7.View.setProject(ref _newProject);
            this.view8.View.setProject(ref _newProject);
        }
        #endregion
        #region "Actions"

        /// <summary>
        /// Saves the current step, loads the next one and selects it by index; on the last step it
        /// only saves. Example: on "_NS:40", the fourth tab, view4 saves, view5 loads and index 4,
        /// the fifth tab, is selected. SelectAt also raises TabView_DidSelect, which repeats the
        /// save and load for that same pair.
        /// </summary>
        partial void btnNext_Click(Foundation.NSObject sender)
        {
            switch (this.tabView.Selected.View.Identifier)
            {
                case ("_NS:14"):
                    this.view1.View.save();
                    this.view2.View.setProject(ref _newProject);
                    this.tabView.SelectAt(1);
                    break;
                case ("_NS:32"):
                    this.view2.View.save();
                    this.view3.View.setProject(ref _newProject);
                    this.tabView.SelectAt(2);
                    break;
                case ("_NS:36"):
                    this.view3.View.save();
                    this.view4.View.setProject(ref _newProject);
                    this.tabView.SelectAt(3);
                    break;
                case ("_NS:40"):
                    this.view4.View.save();
                    this.view5.View.setProject(ref _newProject);
                    this.tabView.SelectAt(4);
                    break;
                case ("_NS:44"):
                    this.view5.View.save();
                    this.view7.View.setProject(ref _newProject);
                    this.tabView.SelectAt(5);
                    break;
                case ("_NS:48"):
                    this.view7.View.save();
                    this.view8.View.setProject(ref _newProject);
                    this.tabView.SelectAt(6);
                    break;
                case ("_NS:52"):
                    this.view8.View.save();
                    break;
            }
            
            // Recomputed after the move; on the last step no tab was selected, so the last-step
            // state stays.
            if (tabView.Selected.View.Identifier == "_NS:14")
            {
                this.btn_prev.Enabled = false;
                this.btn_next.Enabled = true;
                this.btn_ok.Enabled = false;
            }
            else if (tabView.Selected.View.Identifier == "_NS:52")
            {
                this.btn_prev.Enabled = true;
                this.btn_next.Enabled = false;
                this.btn_ok.Enabled = true;
            }
            else
            {
                this.btn_prev.Enabled = true;
                this.btn_ok.Enabled = false;
                this.btn_next.Enabled = true;
            }

           
        }

        /// <summary>
        /// Mirror of btnNext_Click, going back one tab. On the first tab no case matches, so
        /// nothing is saved and the selection stays.
        /// </summary>
        partial void btnPreview_Click(Foundation.NSObject sender)
        {
            switch (this.tabView.Selected.View.Identifier)
            {
                case ("_NS:32"):
                    this.view2.View.save();
                    this.view1.View.setProject(ref _newProject);
                    this.tabView.SelectAt(0);
                    break;
                case ("_NS:36"):
                    this.view3.View.save();
                    this.view2.View.setProject(ref _newProject);
                    this.tabView.SelectAt(1);
                    break;
                case ("_NS:40"):
                    this.view4.View.save();
                    this.view3.View.setProject(ref _newProject);
                    this.tabView.SelectAt(2);
                    break;
                case ("_NS:44"):
                    this.view5.View.save();
                    this.view4.View.setProject(ref _newProject);
                    this.tabView.SelectAt(3);
                    break;
                case ("_NS:48"):
                    this.view7.View.save();
                    this.view5.View.setProject(ref _newProject);
                    this.tabView.SelectAt(4);
                    break;
                case ("_NS:52"):
                    this.view8.View.save();
                    this.view7.View.setProject(ref _newProject);
                    this.tabView.SelectAt(5);
                    break;             

            }

            
            // Same enablement rule as in TabView_DidSelect, applied to the tab just reached.
            if (tabView.Selected.View.Identifier == "_NS:14")
            {
                this.btn_prev.Enabled = false;
                this.btn_next.Enabled = true;
                this.btn_ok.Enabled = false;
            }
            else if (tabView.Selected.View.Identifier == "_NS:52")
            {
                this.btn_prev.Enabled = true;
                this.btn_next.Enabled = false;
                this.btn_ok.Enabled = true;
            }
            else
            {
                this.btn_prev.Enabled = true;
                this.btn_ok.Enabled = false;
                this.btn_next.Enabled = true;
            }


        }

        /// <summary>
        /// Finishes the wizard. Only the last two steps save here: OK is enabled only on the last
        /// step, and moving there already saved the earlier ones. The parent then gets the project
        /// as both its current and its wizard project, reloads, and refreshes its controls. Closing
        /// the window stops the modal loop. setParent must have run first, or _parent is null.
        /// </summary>
        partial void btnSave_Click(Foundation.NSObject sender)
        {
            this.view7.View.save();
            this.view8.View.save();
            _parent._Project = this._newProject;            
            _parent._wizardProject = this._newProject;
            _parent._wizardFirstOpened = true;
            _parent.loadEditDatasFromFile();
            _parent.updateProjectBoxAllControls();
            this.Close();


            
        }

        #endregion
    }
}
