/*
 * Runs the main project screen of a macOS Cocoa app: a left panel, an info box, one of five menu
 * strips, a button box and a scrollable canvas, kept sized to the window. It owns the current
 * SoltaVo.Project and passes itself as parent to child views and to the modal editor windows it
 * builds, so they can reach the project through it. ViewDidLoad builds the views, then sets up the
 * default project, edit data, hidden editor windows, layout, child parents and language strings in
 * that order, and checks for updates last. File actions go through the main ViewController stored
 * by setParent, which must be set before CaseAs, openFile, saveFile or saveFileAs run.
 */
using System;
using System.IO;
using AppKit;
using CoreGraphics;
using Foundation;
using SoltaVo;
using System.Collections.Generic;
using Newtonsoft.Json;
using Microsoft.CSharp;
using System.Linq;
using System.Diagnostics;
using System.Xml;
using System.Json;
using System.Net;





namespace QuasaNor
{
	[Register ("ucProjectController")]
	public partial class ucProjectController : NSViewController
	{
		/// <summary>
		/// Language node stored by setLangNode after it is handed to every child view.
		/// </summary>
		private XmlNode _node;
		private NSScrollView _scrollview1;
		private NSScrollView _scrollViewLeft;
		/// <summary>
		/// When true, showWizardform gives the new wizard window _wizardProject, so it reopens on
		/// that project instead of starting blank.
		/// </summary>
		public bool _wizardFirstOpened = false;
		/// <summary>
		/// Filled by UpdateCheck: the client version comes from the local _version file and the
		/// server version from the update server's JSON; the two are compared there.
		/// </summary>
		private Version _serverVersion;
		private Version _clientVersion;
		/// <summary>
		/// Token returned by NSNotificationCenter for the window-resize observer added in
		/// ViewDidLoad.
		/// </summary>
		private NSObject NSWindowDidResizeNotificationObject;
		/// <summary>
		/// Default message texts; SetLanguage overwrites them from lang/default/Project.xml, and
		/// they keep these values when that file does not exist.
		/// </summary>
		private string _BatchCalculation = "_More information is needed to make the calculation - batch calculation";
		private string _BatchCalculationFinished = "_Batch Calculation Finished";
		private string _CalculationFinished = "_Calculation Finished";
		private string _NotFount = "_file not found";
		private string _IonCalculation = "_Invalid Ion Calculation result.";
		private string _IonCalculation2 = "_Invalid Ion Calculation result\n- Please Check the Ion Composition.";

		//File Path - waterSoucre
		private string _productListBin = _appPath + "product.bin";
		private string _windowWaterSourceListBin = _appPath + "waterSource.bin";
		private string _TestConditionListBin = _appPath + "TestCondition.bin";
		private string _waterTypeListBin = _appPath + "waterType.bin";
		/// <summary>
		/// Project being edited; child views and editor windows get this controller as parent,
		/// which gives them a path to it.
		/// </summary>
		public SoltaVo.Project _Project = new SoltaVo.Project();
		/// <summary>
		/// Separate project handed to the wizard window once _wizardFirstOpened is true.
		/// </summary>
		public SoltaVo.Project _wizardProject = new SoltaVo.Project();

		/// <summary>
		/// Editor windows; most show methods replace the field with a new controller before each
		/// display, so an instance only lives until the next show call.
		/// </summary>
		private frm_designConditionController _windowDesignCondition = new frm_designConditionController();
		private frm_feedWaterInformationController _windowFeedWaterInformation = new frm_feedWaterInformationController();
		private frm_systemConfigurationController _windowSystemConfiguration = new frm_systemConfigurationController();
		private frm_scalingControl _windowScalingControl = new frm_scalingControl();
		private frm_edit_waterSourceController _windowWaterSource = new frm_edit_waterSourceController();
		private frm_edit_waterTypesController _windowWaterTypes = new frm_edit_waterTypesController();
		private frm_edit_productsController _windowProducts = new frm_edit_productsController();
		private frm_edit_testConditionsController _windowTestConditions = new frm_edit_testConditionsController();
		private frmBatchCalculationController _windowBatchCalculation = new frmBatchCalculationController();
		private frm_unitsController _windowUnits = new frm_unitsController();
		private frm_IonSelectionController _windowIonSelection = new frm_IonSelectionController();
		private frm_wizardFormController _windowWizardForm = new frm_wizardFormController();
		private frm_ERDController _windowERD = new frm_ERDController();
		private frm_rawWaterBlendingController _windowRawWaterBlending = new frm_rawWaterBlendingController();
		private frm_elementInformationController _windowStageInfo = new frm_elementInformationController();
		private frm_InterStagePressureLossController _windowInterStageLoss = new frm_InterStagePressureLossController();

		/// <summary>
		/// Child views placed by resizeControls; the five menu views share one frame, and
		/// setMenuControl keeps only one of them attached.
		/// </summary>
		private viewLEFTController _viewLeft = new viewLEFTController();
		private ucProjectInfoBoxController _ucProjectInfoBox = new ucProjectInfoBoxController();
		private ucMenu_FileController _ucMenuFile = new ucMenu_FileController();
		private ucMenu_DesignController _ucMenuDesign = new ucMenu_DesignController();
		private ucMenu_DesignToolController _ucMenuDesignTool = new ucMenu_DesignToolController();
		private ucMenu_EditController _ucMenuEdit = new ucMenu_EditController();
		private ucMenu_PropertiesController _ucMenuProperties = new ucMenu_PropertiesController();
		private ucWPFCanvasController _ucCanvas = new ucWPFCanvasController();
		private ucOverWPFButtonBoxController _ucButtonBox = new ucOverWPFButtonBoxController();
		private string _serverFilePath = string.Empty;
		private string _clientVersionsFilePath = string.Empty;
		/// <summary>
		/// Height of the button box; resizeControls subtracts it, plus a 10 point gap, from the
		/// space left for the canvas scroll view.
		/// </summary>
		private nfloat _buttonBoxHeight = 30;

		private string warning_filter = string.Empty;
		private string warning_filter4 = string.Empty;
		private string _warning_fluxOver = string.Empty;
		private string _warning_FeedOver = string.Empty;
		private string _warning_recoveryOver = string.Empty;
		private string _warning_concOver = string.Empty;
		private string _warning_ElementDeltaP = string.Empty;
		private string _Warning_PressureDeltaP = string.Empty;
		private string _warning_concMin = string.Empty;
		 
		private string _warning_langFileName = string.Empty;
		private string _excelFileName = string.Empty;
		private XmlDocument _warXdoc = new XmlDocument();
		internal bool _showFinishedMessage = true;

		/// <summary>
		/// Cleared at the end of updateProjectBoxAllControls.
		/// </summary>
		private bool _updatingNow = false;
		private ViewController _mainParent;
		private double _Recir_Flow_Sum;
		private bool isAdminVersion = false;
		private bool _calculatingNow;

		[Export ("mouseDown:")]
		public virtual void MouseDown(NSEvent theEvent)
		{
			
		}

		public void SetFocus()
		{
			_viewLeft.View.SetFocus();
		}

		public void CaseAs()
		{
			// Progress marker appended to the error message, so a failure shows which save or open
			// step was reached.
			string step = "1";
			try{
				// Only an existing file gets a numbered copy; an unsaved project goes to the main
				// parent's save instead.
				if(File.Exists (this._Project.fileName)){
					string fileName = Path.GetFileNameWithoutExtension(this._Project.fileName);
					string folderPath = Path.GetDirectoryName(this._Project.fileName);
					string[] names = fileName.Split('_');
					// Example: "Plant_Case#2" splits into "Plant" and "Case#2"; the last part
					// holds "Case#", so the number is read from after the '#'.
					if(names[names.Length - 1].IndexOf("Case#") >= 0){
						step = "2";
						string[] no = names[names.Length - 1].Split('#');
						try{
							// "Case#2" gives num 2 and then 3; an empty or non-numeric part after
							// '#' throws here and lands in the catch, which starts again at
							// Case#1.
							int num = int.Parse(no[1]);
							num++;

							// Removing the last part from "Plant_Case#2" leaves "Plant_", so the
							// new name is "Plant_Case#3.qplus" in the same folder; the
							// post-increment happens after Format has read 3.
							string folder = fileName.Replace(names[names.Length - 1], "");
							string filePath = this._Project.fileName;
							string saveFileName= folderPath + "/" + folder + string.Format("Case#{0}.qplus", num++);
							step = "3";
							this._Project.SaveFile(saveFileName);
							step = "4";
							// The copy is saved first and then opened through the main parent, so
							// the open window now shows the new case file.
							this._mainParent.openFile(saveFileName);
						}catch{					
							step = "5";
							string filePath = this._Project.fileName;
							string saveFileName= folderPath + "/" + fileName + string.Format("_Case#1.qplus");
							step = "6";
							this._Project.SaveFile(saveFileName);
							step = "7";
							this._mainParent.openFile(saveFileName); 
							step = "8";
						}
					}else{
						// A name with no "Case#" part, e.g. "Plant", becomes "Plant_Case#1.qplus".
						step = "5";
						string filePath = this._Project.fileName;
						string saveFileName= folderPath + "/" + fileName + string.Format("_Case#1.qplus");
						step = "6";
						this._Project.SaveFile(saveFileName);
						step = "7";
						this._mainParent.openFile(saveFileName); 
						step = "8";
					}
				}else{
					this._mainParent.saveFile();
				}
			}catch(System.Exception ex){
				MessageBox.Show(ex.Message + step);
			}
		}


		public void showSpecSheet()
		{
		}



		private void SetLanguage()
		{
			try {
				var xd = new System.Xml.XmlDocument();
				// With no resolver, loading the XML fetches no external DTDs or entities.
				xd.XmlResolver = null;

				string projectControllerXmlFile = Application.StartupPath + "lang/default/Project.xml";
				if(File.Exists(projectControllerXmlFile)){
					xd.Load (projectControllerXmlFile);
					// All six texts are attributes of the one lanStrings/lang element; a missing
					// element or attribute throws here, and texts already assigned keep their new
					// values.
					var xnode =	xd.SelectSingleNode("lanStrings/lang");     
					_BatchCalculation = (xnode.Attributes["BatchCalculation"].Value).ToString();
					_BatchCalculationFinished= (xnode.Attributes["BatchCalculationFinished"].Value).ToString();
					_CalculationFinished= (xnode.Attributes["CalculationFinished"].Value).ToString();
					_NotFount= (xnode.Attributes["NotFount"].Value).ToString();
					_IonCalculation = (xnode.Attributes["IonCalculation"].Value).ToString();
					_IonCalculation2 = (xnode.Attributes["IonCalculation2"].Value).ToString() ;
				}
			} catch (Exception ex) {
				MessageBox.Show (ex.Message);
			}
		}

		public void setLangNode(XmlNode node)
		{
			this._node = node;
			this._ucProjectInfoBox.View.setLangNode(node);
			this._ucMenuFile.View.setLangNode(node);
			this._ucMenuDesign.View.setLangNode(node);
			this._ucMenuDesignTool.View.setLangNode(node);
			this._ucMenuEdit.View.setLangNode(node);
			this._ucMenuProperties.View.setLangNode(node);
			this._viewLeft.View.setLangNode(node);
			this._ucCanvas.setLangNode(node);
			this._ucButtonBox.View.setLangNode(node);
			// Runs only after every child has the node, so whatever NewProject triggers works with
			// the new language node.
			this.NewProject(true);
		}

		public void btnRunClicked()
		{
			// An empty string is passed as the calculation argument.
			this.START_CALCULATION(string.Empty);
		}

		public void btnSummaryClicked()
		{
			var summary = new frm_summary2Controller();
			summary.Window.SetParent(this);
			NSApplication.SharedApplication.RunModalForWindow(summary.Window);
		}

		public void btnBatchCalculationClicked()
		{
			// Batch calculation needs a saved file; if none exists the user is asked to save
			// first.
			if(!File.Exists(this._Project.fileName))
			{
				this._Project.fileName = this.saveFileAs();
				// Still no file, e.g. when the save dialog was cancelled: the batch window is not
				// shown.
				if(!File.Exists(this._Project.fileName))
				{
					return;
				}
			}
			this._windowBatchCalculation = new frmBatchCalculationController();
			this._windowBatchCalculation.Window.setParent(this);
			NSApplication.SharedApplication.RunModalForWindow(this._windowBatchCalculation.Window);
		}

		public void btnDesignExportClicked()
		{
			// Opens the export file with the macOS open command; null becomes an empty string, and
			// the name is wrapped in quotes with inner double quotes backslash-escaped.
			Process.Start("/usr/bin/open", "\"" + (this._excelFileName ?? string.Empty).Replace("\"", "\\\"") + "\"");
		}



		/// <summary>
		/// Builds five editor windows hidden, with this controller as parent, so AddTestCondition
		/// and getTestConditionNumber can use the test-condition window before the user ever opens
		/// it.
		/// </summary>
		private void SetParentToWindows()
		{
			_windowTestConditions = new frm_edit_testConditionsController();
			_windowTestConditions.Window.IsVisible = false;
			this._windowTestConditions.Window.setParent(this);

			_windowWaterSource = new frm_edit_waterSourceController();
			_windowWaterSource.Window.IsVisible = false;
			this._windowWaterSource.Window.setParent(this);

			_windowWaterTypes = new frm_edit_waterTypesController();
			_windowWaterTypes.Window.IsVisible = false;
			this._windowWaterTypes.Window.setParent(this);

			_windowProducts = new frm_edit_productsController();
			_windowProducts.Window.IsVisible = false;
			this._windowProducts.Window.setParent(this);

			_windowIonSelection = new frm_IonSelectionController();
			_windowIonSelection.Window.IsVisible = false;
			this._windowIonSelection.Window.setParent(this);

		}

		public void showDesignCondition()
		{
			// Each show method follows this pattern: new controller, this as parent, then
			// RunModalForWindow, which blocks until the modal session ends.
			this._windowDesignCondition = new frm_designConditionController();
			this._windowDesignCondition.Window.setParent(this);
			NSApplication.SharedApplication.RunModalForWindow(this._windowDesignCondition.Window);
		}

		public void showFeedWaterConditionWindow()
		{
			this._windowFeedWaterInformation = new frm_feedWaterInformationController();
			this._windowFeedWaterInformation.Window.setParent(this);
			NSApplication.SharedApplication.RunModalForWindow(this._windowFeedWaterInformation.Window);
		}

		public void showConfigurationWindow()
		{
			this._windowSystemConfiguration = new frm_systemConfigurationController();
			this._windowSystemConfiguration.Window.setParent(this);
			NSApplication.SharedApplication.RunModalForWindow(this._windowSystemConfiguration.Window);
		}



		public void showEditTestCondition()
		{
			// Replaces the hidden instance from SetParentToWindows, so later AddTestCondition
			// calls go to this new controller.
			this._windowTestConditions = new frm_edit_testConditionsController();
			this._windowTestConditions.Window.setParent(this);
			NSApplication.SharedApplication.RunModalForWindow(this._windowTestConditions.Window);
		}

		public void showEditWaterSource()
		{
			this._windowWaterSource = new frm_edit_waterSourceController();
			this._windowWaterSource.Window.setParent(this);
			NSApplication.SharedApplication.RunModalForWindow(this._windowWaterSource.Window);
		}

		public void showEditWaterType()
		{
			this._windowWaterTypes = new frm_edit_waterTypesController();
			this._windowWaterTypes.Window.setParent(this);
			NSApplication.SharedApplication.RunModalForWindow(this._windowWaterTypes.Window);
		}

		public void showEditProduct()
		{
			this._windowProducts = new frm_edit_productsController();
			this._windowProducts.Window.setParent(this);
			NSApplication.SharedApplication.RunModalForWindow(this._windowProducts.Window);
		}

		public void showBalancedIonSelection()
		{
			this._windowIonSelection = new frm_IonSelectionController();
			this._windowIonSelection.Window.setParent(this);
			NSApplication.SharedApplication.RunModalForWindow(this._windowIonSelection.Window);
		}

		public void showWizardform()
		{
			_windowWizardForm = new frm_wizardFormController();
			this._windowWizardForm.Window.setParent(this);
			// The first time, the wizard starts without a project; after that it receives the
			// stored wizard project.
			if(this._wizardFirstOpened)
			{
				this._windowWizardForm.Window.setProject(this._wizardProject);
			}
			NSApplication.SharedApplication.RunModalForWindow(this._windowWizardForm.Window);
		}


		public void InterStagePressureLossWindow()
		{
			this._windowInterStageLoss = new frm_InterStagePressureLossController();
			this._windowInterStageLoss.Window.setParent(this);
			NSApplication.SharedApplication.RunModalForWindow(this._windowInterStageLoss.Window);
		}

		public void setMenuControl(string menu)
		{
			// All five menu views are detached first, so at most one is attached afterwards; an
			// unknown key leaves none attached.
			this._ucMenuFile.View.RemoveFromSuperview();
			this._ucMenuDesign.View.RemoveFromSuperview();
			this._ucMenuDesignTool.View.RemoveFromSuperview();
			this._ucMenuEdit.View.RemoveFromSuperview();
			this._ucMenuProperties.View.RemoveFromSuperview();

			switch(menu)
			{
				case "file":
					this.View.AddSubview(this._ucMenuFile.View);
					break;
				case "design":
					this.View.AddSubview(this._ucMenuDesign.View);
					break;
				case "designtool":
					this.View.AddSubview(this._ucMenuDesignTool.View);
					break;
				case "edit":
					this.View.AddSubview(this._ucMenuEdit.View);
					break;
				case "properties":
				this.View.AddSubview(this._ucMenuProperties.View);
					break;
			}
			// Re-run layout so the newly attached menu gets its frame.
			this.resizeControls();
		}


		// Called when created from unmanaged code
		public ucProjectController (IntPtr handle) : base (handle)
		{
			// Every constructor path ends in Initialize, which does nothing, so setup happens in
			// ViewDidLoad.
			Initialize ();
		}
		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public ucProjectController (NSCoder coder) : base (coder)
		{
			Initialize ();
		}
		// Call to load from the XIB/NIB file
		public ucProjectController () : base ("ucProject", NSBundle.MainBundle)
		{
			Initialize ();
		}
		// Shared initialization code
		void Initialize ()
		{

		}

		public void setProjectView(ucProjectController p)
		{
			
		}

		public override void ViewDidLoad ()
		{
			// Observes the resize notification by name with no sender filter, so resizing any
			// window triggers ResizeObserver.
			this.NSWindowDidResizeNotificationObject = NSNotificationCenter.DefaultCenter.AddObserver (new NSString("NSWindowDidResizeNotification"), ResizeObserver);
			this._scrollViewLeft = new NSScrollView(this.View.Frame);
			this._scrollViewLeft.Frame = this._viewLeft.View.Frame;
			// The left panel keeps its own frame size and scrolls vertically inside this scroll
			// view.
			this._scrollViewLeft.DocumentView = this._viewLeft.View;
			this._scrollViewLeft.HasVerticalScroller = true;
			this.View.AddSubview (this._scrollViewLeft);

			this.View.AddSubview(this._ucMenuFile.View);
			this.View.AddSubview(this._ucProjectInfoBox.View);
			this._scrollview1 = new NSScrollView(this.View.Frame);

			
			base.AwakeFromNib ();

			// The canvas is given a 1920 by 1050 document size (1080 minus the 30 point button
			// box); the scroll view shows part of it, with scrollers and rulers on both axes.
			this._ucButtonBox.View.Frame = new CGRect(0, 1000, 1920, _buttonBoxHeight);
			this._ucCanvas.View.Frame = new CGRect(0, 0, 1920, 1080 - _buttonBoxHeight);
			this._scrollview1.Frame = this._ucCanvas.View.Frame;
			this._scrollview1.DocumentView = this._ucCanvas.View;
			this._scrollview1.HasVerticalScroller = true;
			this._scrollview1.HasHorizontalScroller = true;
			this._scrollview1.HasVerticalRuler = true;
			this._scrollview1.HasHorizontalRuler = true;

			this.View.AddSubview(this._ucButtonBox.View);
			this.View.AddSubview(this._scrollview1);

			// Order matters: the default project exists before edit data is loaded, the editor
			// windows exist before layout, and children get their parent only after layout.
			this._Project.defaultSetup();
			this.loadEditDatasFromFile();
			this.SetParentToWindows();
			this.resizeControls();
			this.updateProjectBoxAllControls();
			this.SetLanguage();
			// Runs last; DownloadString inside is synchronous, so view loading waits for the
			// server reply or its failure.
			UpdateCheck ();
		}

		private void UpdateCheck(){
			// No _version file means no update check.
			if (File.Exists (Application.StartupPath + "/_version")) {
				try {
					JsonValue clientjson = JsonValue.Parse (System.IO.File.ReadAllText (Application.StartupPath + "/_version"));
					_clientVersion = new Version ((string)clientjson ["version"]);
					_clientVersionsFilePath = (string)clientjson ["filePath"];

					WebClient client = new WebClient ();
					// The server JSON must carry "version" and "filePath", like the local file;
					// any parse, network or version format error is swallowed by the empty catch.
					JsonValue json = JsonValue.Parse (client.DownloadString(Application.UpdateServer + "version_for_mac.json"));
					_serverVersion = new Version ((string)json ["version"]);
					_serverFilePath = (string)json ["filePath"];

					// Example: client 1.2.0 against server 1.3.0 gives a negative result and leads
					// to the download prompt; equal or newer clients get no prompt.
					var sc = _clientVersion.CompareTo (_serverVersion);

					if (sc < 0) {
						ConfirmAnddownloadNewVersion ();
					}

				} catch {
				}
			}
		}

		private void ConfirmAnddownloadNewVersion(){
			// Only a "Yes" opens the update window, which receives the server file path read in
			// UpdateCheck.
			if (MessageBox.confirm ("Download confirm", "New version Q+ (" + _serverVersion + ") exists. Do you want download new version now?", "Yes", "No")) {
				var updateChecker = new frmUpdateChecker2Controller();
				updateChecker.Window.SetFileUrl (_serverFilePath);
				NSApplication.SharedApplication.RunModalForWindow(updateChecker.Window);
			}
		}

		public void ResizeObserver(NSNotification notify)
		{
			// Own layout first, then the canvas resizes its own contents.
			this.resizeControls();
			this._ucCanvas.ReSizeControls();
		}

		public void resizeControls()
		{
			// Cocoa frames start at the bottom left, so the 84 point menu strip sits at f.Height -
			// 84.
			var f = View.Frame;
			// The info box takes the left 195 points of the top strip; the menu views start at x =
			// 195.
			this._ucProjectInfoBox.View.Frame = new CGRect(0, f.Height - 84, 195, 84);
			this._ucMenuFile.View.Frame = new CGRect(195, f.Height - 84, f.Width, 84);
			this._ucMenuDesign.View.Frame = new CGRect(195, f.Height - 84, f.Width, 84);
			this._ucMenuDesignTool.View.Frame = new CGRect(195, f.Height - 84, f.Width, 84);
			this._ucMenuEdit.View.Frame = new CGRect(195, f.Height - 84, f.Width, 84);
			this._ucMenuProperties.View.Frame = new CGRect(195, f.Height - 84, f.Width, 84);
			this._scrollViewLeft.Frame = new CGRect (0, 0, 195, f.Height - 84);
			// Example for an 1200 by 800 view: the button box sits at y = 800 - 84 - 10 - 30 =
			// 676, and the canvas scroll view below it is 995 wide and 676 high from the bottom.
			this._ucButtonBox.View.Frame = new CGRect (195 + 10, f.Height - 84 - 10 - _buttonBoxHeight, f.Width, _buttonBoxHeight );
			this._scrollview1.Frame = new CGRect(195 + 10, 0, f.Width - 195 - 10, f.Height - 84 - 10 - _buttonBoxHeight);
			// Keeps the left panel at its scroll view's origin without changing its size.
			this._viewLeft.View.Frame = new CGRect(0, 0, this._viewLeft.View.Frame.Width, this._viewLeft.View.Frame.Height);
			// Tells the canvas the visible size of its scroll view.
			this._ucCanvas.setScrollBoxWidth(this._scrollview1.Frame.Width, this._scrollview1.Frame.Height);
		}



		/// <summary>
		/// Casts the base view to the ucProject type declared for this controller's view.
		/// </summary>
		new public ucProject View {
			get { return (ucProject)base.View; }
		}

		/// <summary>
		/// Total dissolved solids as the plain sum of seventeen ion concentrations in ppm, with no
		/// unit conversion or weighting.
		/// </summary>
		public double sumTDS(CFeedWaterSource ws)
		{
			double total = 0.0;
			total += ws.WaterType.Na.ppm;
			total += ws.WaterType.NH4.ppm;
			total += ws.WaterType.K.ppm;
			total += ws.WaterType.Mg.ppm;
			total += ws.WaterType.Ca.ppm;
			total += ws.WaterType.Sr.ppm;
			total += ws.WaterType.Ba.ppm;
			total += ws.WaterType.F.ppm;
			total += ws.WaterType.Cl.ppm;
			total += ws.WaterType.SO4.ppm;
			total += ws.WaterType.NO3.ppm;
			total += ws.WaterType.CO3.ppm;
			total += ws.WaterType.HCO3.ppm;
			total += ws.WaterType.B.ppm;
			total += ws.WaterType.Br.ppm;
			total += ws.WaterType.SiO2.ppm;
			total += ws.WaterType.Fe.ppm;
			return total;
		}


		public void updateProjectBoxAllControls()
		{
			// TDS is stored on the feed water source before the child views get this controller as
			// parent.
			double tds = sumTDS(this._Project.FeedWaterSource);
			this._Project.FeedWaterSource.TotalDissolvedSolid = tds;
			this._ucProjectInfoBox.View.setParent(this);
			this._ucMenuFile.View.setParent(this);
			this._ucMenuDesign.View.setParent(this);
			this._ucMenuDesignTool.View.setParent(this);
			this._ucMenuEdit.View.setParent(this);
			this._viewLeft.View.setParent(this);
			this._ucButtonBox.View.SetParent(this);
			this._ucCanvas.setParent(this);

			this._updatingNow = false;
		}

		public void setParent(ViewController p)
		{
			this._mainParent = p;
		}

		/// <summary>
		/// These three forward to the main ViewController; calling them before setParent throws a
		/// NullReferenceException.
		/// </summary>
		public bool openFile()
		{
			return this._mainParent.openFile();
		}

		public string saveFile()
		{
			return this._mainParent.saveFile();
		}

		public string saveFileAs()
		{
			return this._mainParent.saveFileAs();
		}


		/// <summary>
		/// Next free water type number: the highest No plus one, e.g. numbers 1, 4, 2 give 5.
		/// </summary>
		private int getNewNo()
		{
			try {
				return (from x in this.getWaterTypeList() select x.No).Max() + 1;
			} catch {
				// An empty list makes Max throw, which yields 1.
				return 1;
			}
		}

		private List<products> getProductList()
		{
			return this._Project.editProductList;
		}

		private List<waterType> getWaterTypeList()
		{
			return this._Project.editWaterTypeList;
		}

		/// <summary>
		/// Case-sensitive map from ion symbol to IonType; unknown strings give IonType.None.
		/// </summary>
		private IonType getIonType(string str)
		{
			IonType result = IonType.None;
			switch (str) {
			case "NH4":
				result = IonType.NH4;
				break;
			case "Na":
				result = IonType.Na;
				break;
			case "K":
				result = IonType.K;
				break;
			case "Mg":
				result = IonType.Mg;
				break;
			case "Ca":
				result = IonType.Ca;
				break;
			case "Sr":
				result = IonType.Sr;
				break;
			case "Ba":
				result = IonType.Ba;
				break;
			case "F":
				result = IonType.F;
				break;
			case "Fe":
				result = IonType.Fe;
				break;
			case "Cl":
				result = IonType.Cl;
				break;
			case "SO4":
				result = IonType.SO4;
				break;
			case "NO3":
				result = IonType.NO3;
				break;
			case "CO3":
				result = IonType.CO3;
				break;
			case "HCO3":
				result = IonType.HCO3;
				break;
			case "B":
				result = IonType.B;
				break;
			case "Br":
				result = IonType.Br;
				break;
			case "SiO2":
				result = IonType.SiO2;
				break;
			case "TDS":
				result = IonType.TDS;
				break;
			case "PO4":
				result = IonType.PO4;
				break;
			case "None":
				result = IonType.None;
				break;
			}
			return result;
		}


		/// <summary>
		/// Display name for an ion symbol; unknown symbols give an empty string.
		/// </summary>
		private string getIonFullName(string ionName)
		{
			string resultName = string.Empty;
			switch(ionName)
			{
				case "NH4":
					resultName = "Ammonium(NH4)";
					break;
				case "Na":
					resultName = "Sodium(Na)";
					break;
				case "K":
					resultName = "Potassium(K)";
					break;
				case "Mg":
					resultName = "Magnesium(Mg)";
					break;
				case "Ca":
					resultName = "Calcium(Ca)";
					break;
				case "Sr":
					resultName = "Strontium(Sr)";
					break;
				case "Ba":
					resultName = "Barium(Ba)";
					break;
				case "F":
					resultName = "Fluoride(F)";
					break;
				case "Cl":
					resultName = "Chloride(Cl)";
					break;
				case "SO4":
					resultName = "Sulfate(SO4)";
					break;
				case "NO3":
					resultName = "Nitrate(NO3)";
					break;
				case "CO3":
					resultName = "Carbonate(CO3)";
					break;
				case "HCO3":
					resultName = "Bicarbonate(HCO3)";
					break;
				case "B":
					resultName = "Boron(B)";
					break;
				case "Br":
					resultName = "Bromide(Br)";
					break;
				case "SiO2":
					resultName = "Silica(SiO2)";
					break;
				case "Fe":
					resultName = "Ferrous(Fe)";
					break;
				case "PO4":
					resultName = "Phosphate(PO4)";
					break;
				case "TDS":
					resultName = "TDS(TDS)";
					break;
			}
			return resultName;
		}

		/// <summary>
		/// Reuses the No of the first water type with this name; e.g. with "Sea" at No 3 it returns
		/// 3, while a new name gets the highest No plus one.
		/// </summary>
		private int getNewNo(string name)
		{
			try {
				if ((from x in this.getWaterTypeList() where x.Name == name select x).Count() <= 0) {
					return (from x in this.getWaterTypeList() select x.No).Max() + 1;
				} else {
					return (from x in this.getWaterTypeList() where x.Name == name select x).First().No;
				}
			} catch {
				// An empty list makes Max throw, so a new name then gets 1.
				return 1;
			}
		}

		internal void AddTestCondition(editCondition testCondition)
		{
			// Goes to whichever test-condition window the field holds, the hidden one from
			// SetParentToWindows or the last one shown.
			this._windowTestConditions.Window.AddIfNotExist(testCondition);
		}

		internal string getTestConditionNumber(editCondition testCondition)
		{
			return this._windowTestConditions.Window.getNo(testCondition);
		}
	}
}
