/*
 * Shows and edits the ion composition of a feed water on one wizard page. Each of eighteen ions
 * has a ppm field, a CaCO3 field and a Balanced field that the code alone writes. setParent clones
 * the parent's project and fills the water type combo. Choosing a type copies it into the clone,
 * fills the fields, runs QCalculate's ion balance on the clone and shows the balanced ppm, TDS,
 * osmotic pressure and charge balance. Leaving a ppm or CaCO3 field converts it into its partner
 * and recalculates, and Return moves focus down a column. save writes the ppm fields into the
 * referenced project and the parent's water type list.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

using AppKit;
using Foundation;
using SoltaVo;
using System.IO;
using Newtonsoft.Json;


namespace QuasaNor
{
    /// <summary>
    /// Registers the class with the Objective-C runtime under this name, which is how the nib
    /// instantiates the view and fills the [Outlet] properties below.
    /// </summary>
    [Register ("ucWizardStep4")]
    public class ucWizardStep4 : NSView
    {
        /// <summary>
        /// Holds the weights that every ppm and CaCO3 conversion multiplies or divides by. It is
        /// fetched once when the view is created, so all handlers use the same fW values for the
        /// life of the view.
        /// </summary>
        _FW fW = Q_Functions.Molecular_weight();
        /// <summary>
        /// Reused for two language files in setLanguage, first IonComposition.xml and then
        /// DesignWizardSub.xml. After setLanguage it therefore holds whichever of the two was
        /// loaded last.
        /// </summary>
        XmlDocument _xdoc = new XmlDocument();
        /// <summary>
        /// Read by setLanguage only when the file exists. Its lang element supplies the page
        /// titles, the column captions and msg_updated.
        /// </summary>
        string _langFileName = Application.StartupPath + "/lang/default/IonComposition.xml";
        /// <summary>
        /// Text of the first combo entry, which sits at index 0 ahead of every water type.
        /// setLanguage replaces it from ComboboxTitles.xml before loadWaterTypesToCombobox adds it.
        /// It keeps the NSString created here when that file is absent.
        /// </summary>
        NSString _selectProduct = new NSString();

        /// <summary>
        /// Filled from the IonComposition_msg_updated attribute in setLanguage.
        /// </summary>
        string msg_updated = string.Empty;

        /// <summary>
        /// Lookup for the localized ion names used in the row labels. It is loaded from
        /// _ionNameFile in setLanguage, and only when that file exists.
        /// </summary>
        IonNames _ionNames = new IonNames();
        string _ionNameFile = Application.StartupPath + "lang/default/IonNames.xml";

        /// <summary>
        /// These four strings are what txt_cb shows for the four ChargeBalanceType cases. They come
        /// from DesignWizardSub.xml in setLanguage and keep their initial value when that file is
        /// missing.
        /// </summary>
        string _allIons = string.Empty;
        string _allCations = string.Empty;
        string _anions = string.Empty;
        string _specifiedIons = string.Empty;
        string _selectWaterType = string.Empty;

        /// <summary>
        /// _refProject is the project that save writes into and whose pressure unit the selection
        /// handler uses, and setProject alone assigns it. _cloneProject is a JSON copy of the
        /// parent's project that the calculations and the ion selection window work on. Edits
        /// therefore stay off the real project until save copies chosen values across. Of the two
        /// declared here, only _cloneProject has an initializer.
        /// </summary>
        Project _refProject, _cloneProject = new Project();// 10/14/2019
        /// <summary>
        /// Owns editWaterTypeList and the method that stores it. setParent must run before the
        /// combo, the selection handler or save can be used, because each of them dereferences this
        /// field.
        /// </summary>
        ucProjectController _parent;

        /// <summary>
        /// Cocoa connects the outlets from the nib before AwakeFromNib runs. The lbl_ outlets are
        /// captions whose text setLanguage and setLanguageNode replace.
        /// </summary>
        [Outlet]
        AppKit.NSButton btn_balanceIonSelection { get; set; }

        [Outlet]
        AppKit.NSComboBox cbFeedWaterType { get; set; }

        [Outlet]
        AppKit.NSComboBoxCell comboCell { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_B { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_Ba { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_balancedppm { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_Br { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_Ca { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_chargeBalance { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_Cl { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_CO3 { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_F { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_feedWaterInformation { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_feedWaterIonicComposition { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_feedWaterType { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_HCO3 { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_K { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_Mg { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_Na { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_name { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_NH4 { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_NO3 { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_ppm { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_ppmascaco3 { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_SiO2 { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_SO4 { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_Sr { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_tds { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_title { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_topUnit { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_totalDissolvedSolid { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_totalOsmoticPressure { get; set; }

        /// <summary>
        /// Every ion has three fields named txt_&lt;ion&gt;ppm, txt_&lt;ion&gt;Caco3 and
        /// txt_&lt;ion&gt;Balanced. The first two are edited by the user and kept in step by the
        /// mouse-leave handlers. The Balanced one is only written from calculation results, and
        /// nothing here reads it back.
        /// </summary>
        [Outlet]
        BobsTextField txt_BaBalanced { get; set; }

        [Outlet]
        BobsTextField txt_BaCaco3 { get; set; }

        [Outlet]
        BobsTextField txt_Bappm { get; set; }

        [Outlet]
        BobsTextField txt_BBalanced { get; set; }

        [Outlet]
        BobsTextField txt_BCaco3 { get; set; }

        [Outlet]
        BobsTextField txt_Bppm { get; set; }

        [Outlet]
        BobsTextField txt_BrBalanced { get; set; }

        [Outlet]
        BobsTextField txt_BrCaco3 { get; set; }

        [Outlet]
        BobsTextField txt_Brppm { get; set; }

        [Outlet]
        BobsTextField txt_CaBalanced { get; set; }

        [Outlet]
        BobsTextField txt_CaCaco3 { get; set; }

        [Outlet]
        BobsTextField txt_Cappm { get; set; }

        /// <summary>
        /// Shows the clone's charge balance mode as one of the four localized strings, or as the
        /// enum name when none of the four switch cases matches.
        /// </summary>
        [Outlet]
        BobsTextField txt_cb { get; set; }

        [Outlet]
        BobsTextField txt_chargeBalance { get; set; }

        [Outlet]
        BobsTextField txt_ClBalanced { get; set; }

        [Outlet]
        BobsTextField txt_ClCaco3 { get; set; }

        [Outlet]
        BobsTextField txt_Clppm { get; set; }

        [Outlet]
        BobsTextField txt_CO3Balanced { get; set; }

        [Outlet]
        BobsTextField txt_CO3Caco3 { get; set; }

        [Outlet]
        BobsTextField txt_CO3ppm { get; set; }

        [Outlet]
        BobsTextField txt_FBalanced { get; set; }

        [Outlet]
        BobsTextField txt_FCaco3 { get; set; }

        [Outlet]
        BobsTextField txt_FeBalanced { get; set; }

        [Outlet]
        BobsTextField txt_FeCaco3 { get; set; }

        [Outlet]
        BobsTextField txt_Feppm { get; set; }

        [Outlet]
        BobsTextField txt_Fppm { get; set; }

        [Outlet]
        BobsTextField txt_HCO3Balanced { get; set; }

        [Outlet]
        BobsTextField txt_HCO3Caco3 { get; set; }

        [Outlet]
        BobsTextField txt_HCO3ppm { get; set; }

        [Outlet]
        BobsTextField txt_KBalanced { get; set; }

        [Outlet]
        BobsTextField txt_KCaco3 { get; set; }

        [Outlet]
        BobsTextField txt_Kppm { get; set; }

        [Outlet]
        BobsTextField txt_MgBalanced { get; set; }

        [Outlet]
        BobsTextField txt_MgCaco3 { get; set; }

        [Outlet]
        BobsTextField txt_Mgppm { get; set; }

        [Outlet]
        BobsTextField txt_NaBalanced { get; set; }

        [Outlet]
        BobsTextField txt_NaCaco3 { get; set; }

        [Outlet]
        BobsTextField txt_Nappm { get; set; }

        [Outlet]
        BobsTextField txt_NH4Balanced { get; set; }

        [Outlet]
        BobsTextField txt_NH4Caco3 { get; set; }

        [Outlet]
        BobsTextField txt_NH4ppm { get; set; }

        [Outlet]
        BobsTextField txt_NO3Balanced { get; set; }

        [Outlet]
        BobsTextField txt_NO3Caco3 { get; set; }

        [Outlet]
        BobsTextField txt_NO3ppm { get; set; }

        [Outlet]
        BobsTextField txt_PO4Balanced { get; set; }

        [Outlet]
        BobsTextField txt_PO4Caco3 { get; set; }

        [Outlet]
        BobsTextField txt_PO4ppm { get; set; }

        [Outlet]
        BobsTextField txt_SiO2Balanced { get; set; }

        [Outlet]
        BobsTextField txt_SiO2Caco3 { get; set; }

        [Outlet]
        BobsTextField txt_SiO2ppm { get; set; }

        [Outlet]
        BobsTextField txt_SO4Balanced { get; set; }

        [Outlet]
        BobsTextField txt_SO4Caco3 { get; set; }

        [Outlet]
        BobsTextField txt_SO4ppm { get; set; }

        [Outlet]
        BobsTextField txt_SrBalanced { get; set; }

        [Outlet]
        BobsTextField txt_SrCaco3 { get; set; }

        [Outlet]
        BobsTextField txt_Srppm { get; set; }

        /// <summary>
        /// Holds the sum of the eighteen ppm fields whenever SumTDS runs. updateProjectInfo briefly
        /// writes the project's TotalDissolvedSolid here before SumTDS replaces it.
        /// </summary>
        [Outlet]
        BobsTextField txt_tds { get; set; }

        /// <summary>
        /// Shows the clone's total osmotic pressure after each calculation, passed through
        /// Q_Conversion.pressureChangeForPrint. lbl_topUnit names the pressure unit next to it.
        /// </summary>
        [Outlet]
        BobsTextField txt_top { get; set; }

        [Outlet]
        BobsTextField txt_totalOsmoticPressure { get; set; }

        /// <summary>
        /// Used when the runtime wraps an already existing native view. Initialize does nothing, so
        /// all control setup happens in AwakeFromNib.
        /// </summary>
        public ucWizardStep4 (IntPtr handle) : base (handle)
        {
            Initialize();
        }

        /// <summary>
        /// Used when the view is decoded from the nib. Outlets are not yet connected while this
        /// runs, which is why field setup waits for AwakeFromNib.
        /// </summary>
        [Export ("initWithCoder:")]
        public ucWizardStep4 (NSCoder coder) : base (coder)
        {
            Initialize ();
        }

        void Initialize ()
        {
           
        }

        /// <summary>
        /// Stores the caller's project object as the target of save. The ref only lets the caller
        /// pass its variable; the field keeps the same object even if the caller later reassigns
        /// that variable. Call this before a water type is selected, because the selection handler
        /// reads _refProject's pressure unit.
        /// </summary>
        internal void setProject(ref Project newProject) 
        {
            this._refProject = newProject;
			// Shows the referenced project's current pressure unit next to the osmotic pressure
			// field.
			lbl_topUnit.StringValue = this._refProject.nowUnit.Pressure.ToString();
        }

        /// <summary>
        /// Gives the view its owner, makes a fresh working copy of the owner's project and fills
        /// the combo. Calling it again replaces the clone, so any unsaved edits held in the
        /// previous clone are dropped.
        /// </summary>
        internal void setParent(ucProjectController p)
        {
            this._parent = p;
            // DeepCopy goes through JSON, so the clone shares no objects with the parent's
            // project. Calculations and ion selection changes on it leave the parent's data
            // untouched.
            this._cloneProject = DeepCopy(this._parent._Project);//2019-10-14
			loadWaterTypesToCombobox();
        }

        /// <summary>
        /// Rebuilds the water type combo from the parent's editWaterTypeList. It preselects the
        /// name matching the parent project's feed water type, and otherwise selects the
        /// placeholder at index 0.
        /// </summary>
        private void loadWaterTypesToCombobox()
        {
			// Runs first so that _selectProduct already holds the localized placeholder when it is
			// added below.
			setLanguage();
            
			// Clearing first keeps repeated calls, such as updateProjectInfo with updateCombo
			// true, from appending a second copy of every name.
			cbFeedWaterType.RemoveAll();
			// j starts at -1 and counts list entries only. idx is set to j+1, the combo index,
			// because SelectItem below receives it as a combo index.
			int j = -1;
            int idx = -1;
                // The placeholder occupies index 0, which shifts every water type one position
                // down in the combo.
                cbFeedWaterType.Add(_selectProduct);
            foreach (waterType ws in this._parent._Project.editWaterTypeList)
            {
                
                j += 1;
                cbFeedWaterType.Add(new NSString(ws.Name));
                // Names are compared by exact string equality. If several entries share the feed
                // water's name, the last one seen sets idx.
                if (ws.Name == this._parent._Project.FeedWaterSource.WaterType.Name)
                {
                    idx = j + 1;

                }

            }

            cbFeedWaterType.SelectionChanged += CbFeedWaterType_SelectionChanged;

                // For example, with list entries A, B and C and feed water type B, j is 1 at B, so
                // idx becomes 2. Combo item 2 is B, because item 0 is the placeholder. With no
                // match idx stays -1 and the placeholder is selected.
                if (idx >= 0)
                {
                    cbFeedWaterType.SelectItem(idx);
                }
                else
                {
                    cbFeedWaterType.SelectItem(0);
                }

        }

        /// <summary>
        /// Opens the ion selection window modally on the clone project, then refreshes this page
        /// from the clone once that window closes.
        /// </summary>
        [Action ("btnBalanceIon_Clicked:")]
        void btnBalanceIon_Clicked(NSObject sender)
        {
            frm_IonSelectionController c = new frm_IonSelectionController();
            // The window gets the parent and the clone by ref. Whatever it changes on
            // _cloneProject is what the refresh below displays and what save later copies across.
            c.Window.setParent(this._parent);
            c.Window.setCloneProject(ref this._cloneProject);
            // RunModalForWindow does not return until the modal session ends, so the two refresh
            // calls run only after the user has closed the window.
            NSApplication.SharedApplication.RunModalForWindow(c.Window);
            // False skips rebuilding the combo, so the current selection and any name typed into
            // the combo stay in place.
            updateProjectInfo(false);
            // Writes the ppm fields back into the clone and recalculates, so the Balanced column
            // reflects the settings chosen in the window.
            setBalancedPPM();

        }


        /// <summary>
        /// Disposes each designer outlet and clears its property. The null checks make a second
        /// call do nothing.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (lbl_NH4 != null)
            {
                lbl_NH4.Dispose();
                lbl_NH4 = null;
            }

            if (lbl_Na != null)
            {
                lbl_Na.Dispose();
                lbl_Na = null;
            }

            if (lbl_K != null)
            {
                lbl_K.Dispose();
                lbl_K = null;
            }

            if (lbl_Mg != null)
            {
                lbl_Mg.Dispose();
                lbl_Mg = null;
            }

            if (lbl_Ca != null)
            {
                lbl_Ca.Dispose();
                lbl_Ca = null;
            }

            if (lbl_Sr != null)
            {
                lbl_Sr.Dispose();
                lbl_Sr = null;
            }

            if (lbl_Ba != null)
            {
                lbl_Ba.Dispose();
                lbl_Ba = null;
            }

            if (lbl_F != null)
            {
                lbl_F.Dispose();
                lbl_F = null;
            }

            if (lbl_Cl != null)
            {
                lbl_Cl.Dispose();
                lbl_Cl = null;
            }

            if (lbl_SO4 != null)
            {
                lbl_SO4.Dispose();
                lbl_SO4 = null;
            }

            if (lbl_NO3 != null)
            {
                lbl_NO3.Dispose();
                lbl_NO3 = null;
            }

            if (lbl_CO3 != null)
            {
                lbl_CO3.Dispose();
                lbl_CO3 = null;
            }

            if (lbl_HCO3 != null)
            {
                lbl_HCO3.Dispose();
                lbl_HCO3 = null;
            }

            if (lbl_B != null)
            {
                lbl_B.Dispose();
                lbl_B = null;
            }

            if (lbl_Br != null)
            {
                lbl_Br.Dispose();
                lbl_Br = null;
            }

            if (lbl_SiO2 != null)
            {
                lbl_SiO2.Dispose();
                lbl_SiO2 = null;
            }

            if (btn_balanceIonSelection != null)
            {
                btn_balanceIonSelection.Dispose();
                btn_balanceIonSelection = null;
            }

            if (cbFeedWaterType != null)
            {
                cbFeedWaterType.Dispose();
                cbFeedWaterType = null;
            }

            if (comboCell != null)
            {
                comboCell.Dispose();
                comboCell = null;
            }

            if (lbl_balancedppm != null)
            {
                lbl_balancedppm.Dispose();
                lbl_balancedppm = null;
            }

            if (lbl_chargeBalance != null)
            {
                lbl_chargeBalance.Dispose();
                lbl_chargeBalance = null;
            }

            if (lbl_feedWaterInformation != null)
            {
                lbl_feedWaterInformation.Dispose();
                lbl_feedWaterInformation = null;
            }

            if (lbl_feedWaterIonicComposition != null)
            {
                lbl_feedWaterIonicComposition.Dispose();
                lbl_feedWaterIonicComposition = null;
            }

            if (lbl_feedWaterType != null)
            {
                lbl_feedWaterType.Dispose();
                lbl_feedWaterType = null;
            }

            if (lbl_name != null)
            {
                lbl_name.Dispose();
                lbl_name = null;
            }

            if (lbl_ppm != null)
            {
                lbl_ppm.Dispose();
                lbl_ppm = null;
            }

            if (lbl_ppmascaco3 != null)
            {
                lbl_ppmascaco3.Dispose();
                lbl_ppmascaco3 = null;
            }

            if (lbl_tds != null)
            {
                lbl_tds.Dispose();
                lbl_tds = null;
            }

            if (lbl_title != null)
            {
                lbl_title.Dispose();
                lbl_title = null;
            }

            if (lbl_topUnit != null)
            {
                lbl_topUnit.Dispose();
                lbl_topUnit = null;
            }

            if (lbl_totalDissolvedSolid != null)
            {
                lbl_totalDissolvedSolid.Dispose();
                lbl_totalDissolvedSolid = null;
            }

            if (lbl_totalOsmoticPressure != null)
            {
                lbl_totalOsmoticPressure.Dispose();
                lbl_totalOsmoticPressure = null;
            }

            if (txt_BaBalanced != null)
            {
                txt_BaBalanced.Dispose();
                txt_BaBalanced = null;
            }

            if (txt_BaCaco3 != null)
            {
                txt_BaCaco3.Dispose();
                txt_BaCaco3 = null;
            }

            if (txt_Bappm != null)
            {
                txt_Bappm.Dispose();
                txt_Bappm = null;
            }

            if (txt_BBalanced != null)
            {
                txt_BBalanced.Dispose();
                txt_BBalanced = null;
            }

            if (txt_BCaco3 != null)
            {
                txt_BCaco3.Dispose();
                txt_BCaco3 = null;
            }

            if (txt_Bppm != null)
            {
                txt_Bppm.Dispose();
                txt_Bppm = null;
            }

            if (txt_BrBalanced != null)
            {
                txt_BrBalanced.Dispose();
                txt_BrBalanced = null;
            }

            if (txt_BrCaco3 != null)
            {
                txt_BrCaco3.Dispose();
                txt_BrCaco3 = null;
            }

            if (txt_Brppm != null)
            {
                txt_Brppm.Dispose();
                txt_Brppm = null;
            }

            if (txt_CaBalanced != null)
            {
                txt_CaBalanced.Dispose();
                txt_CaBalanced = null;
            }

            if (txt_CaCaco3 != null)
            {
                txt_CaCaco3.Dispose();
                txt_CaCaco3 = null;
            }

            if (txt_Cappm != null)
            {
                txt_Cappm.Dispose();
                txt_Cappm = null;
            }

            if (txt_cb != null)
            {
                txt_cb.Dispose();
                txt_cb = null;
            }

            if (txt_chargeBalance != null)
            {
                txt_chargeBalance.Dispose();
                txt_chargeBalance = null;
            }

            if (txt_ClBalanced != null)
            {
                txt_ClBalanced.Dispose();
                txt_ClBalanced = null;
            }

            if (txt_ClCaco3 != null)
            {
                txt_ClCaco3.Dispose();
                txt_ClCaco3 = null;
            }

            if (txt_Clppm != null)
            {
                txt_Clppm.Dispose();
                txt_Clppm = null;
            }

            if (txt_CO3Balanced != null)
            {
                txt_CO3Balanced.Dispose();
                txt_CO3Balanced = null;
            }

            if (txt_CO3Caco3 != null)
            {
                txt_CO3Caco3.Dispose();
                txt_CO3Caco3 = null;
            }

            if (txt_CO3ppm != null)
            {
                txt_CO3ppm.Dispose();
                txt_CO3ppm = null;
            }

            if (txt_FBalanced != null)
            {
                txt_FBalanced.Dispose();
                txt_FBalanced = null;
            }

            if (txt_FCaco3 != null)
            {
                txt_FCaco3.Dispose();
                txt_FCaco3 = null;
            }

            if (txt_FeBalanced != null)
            {
                txt_FeBalanced.Dispose();
                txt_FeBalanced = null;
            }

            if (txt_FeCaco3 != null)
            {
                txt_FeCaco3.Dispose();
                txt_FeCaco3 = null;
            }

            if (txt_Feppm != null)
            {
                txt_Feppm.Dispose();
                txt_Feppm = null;
            }

            if (txt_Fppm != null)
            {
                txt_Fppm.Dispose();
                txt_Fppm = null;
            }

            if (txt_HCO3Balanced != null)
            {
                txt_HCO3Balanced.Dispose();
                txt_HCO3Balanced = null;
            }

            if (txt_HCO3Caco3 != null)
            {
                txt_HCO3Caco3.Dispose();
                txt_HCO3Caco3 = null;
            }

            if (txt_HCO3ppm != null)
            {
                txt_HCO3ppm.Dispose();
                txt_HCO3ppm = null;
            }

            if (txt_KBalanced != null)
            {
                txt_KBalanced.Dispose();
                txt_KBalanced = null;
            }

            if (txt_KCaco3 != null)
            {
                txt_KCaco3.Dispose();
                txt_KCaco3 = null;
            }

            if (txt_Kppm != null)
            {
                txt_Kppm.Dispose();
                txt_Kppm = null;
            }

            if (txt_MgBalanced != null)
            {
                txt_MgBalanced.Dispose();
                txt_MgBalanced = null;
            }

            if (txt_MgCaco3 != null)
            {
                txt_MgCaco3.Dispose();
                txt_MgCaco3 = null;
            }

            if (txt_Mgppm != null)
            {
                txt_Mgppm.Dispose();
                txt_Mgppm = null;
            }

            if (txt_NaBalanced != null)
            {
                txt_NaBalanced.Dispose();
                txt_NaBalanced = null;
            }

            if (txt_NaCaco3 != null)
            {
                txt_NaCaco3.Dispose();
                txt_NaCaco3 = null;
            }

            if (txt_Nappm != null)
            {
                txt_Nappm.Dispose();
                txt_Nappm = null;
            }

            if (txt_NH4Balanced != null)
            {
                txt_NH4Balanced.Dispose();
                txt_NH4Balanced = null;
            }

            if (txt_NH4Caco3 != null)
            {
                txt_NH4Caco3.Dispose();
                txt_NH4Caco3 = null;
            }

            if (txt_NH4ppm != null)
            {
                txt_NH4ppm.Dispose();
                txt_NH4ppm = null;
            }

            if (txt_NO3Balanced != null)
            {
                txt_NO3Balanced.Dispose();
                txt_NO3Balanced = null;
            }

            if (txt_NO3Caco3 != null)
            {
                txt_NO3Caco3.Dispose();
                txt_NO3Caco3 = null;
            }

            if (txt_NO3ppm != null)
            {
                txt_NO3ppm.Dispose();
                txt_NO3ppm = null;
            }

            if (txt_PO4Balanced != null)
            {
                txt_PO4Balanced.Dispose();
                txt_PO4Balanced = null;
            }

            if (txt_PO4Caco3 != null)
            {
                txt_PO4Caco3.Dispose();
                txt_PO4Caco3 = null;
            }

            if (txt_PO4ppm != null)
            {
                txt_PO4ppm.Dispose();
                txt_PO4ppm = null;
            }

            if (txt_SiO2Balanced != null)
            {
                txt_SiO2Balanced.Dispose();
                txt_SiO2Balanced = null;
            }

            if (txt_SiO2Caco3 != null)
            {
                txt_SiO2Caco3.Dispose();
                txt_SiO2Caco3 = null;
            }

            if (txt_SiO2ppm != null)
            {
                txt_SiO2ppm.Dispose();
                txt_SiO2ppm = null;
            }

            if (txt_SO4Balanced != null)
            {
                txt_SO4Balanced.Dispose();
                txt_SO4Balanced = null;
            }

            if (txt_SO4Caco3 != null)
            {
                txt_SO4Caco3.Dispose();
                txt_SO4Caco3 = null;
            }

            if (txt_SO4ppm != null)
            {
                txt_SO4ppm.Dispose();
                txt_SO4ppm = null;
            }

            if (txt_SrBalanced != null)
            {
                txt_SrBalanced.Dispose();
                txt_SrBalanced = null;
            }

            if (txt_SrCaco3 != null)
            {
                txt_SrCaco3.Dispose();
                txt_SrCaco3 = null;
            }

            if (txt_Srppm != null)
            {
                txt_Srppm.Dispose();
                txt_Srppm = null;
            }

            if (txt_tds != null)
            {
                txt_tds.Dispose();
                txt_tds = null;
            }

            if (txt_top != null)
            {
                txt_top.Dispose();
                txt_top = null;
            }

            if (txt_totalOsmoticPressure != null)
            {
                txt_totalOsmoticPressure.Dispose();
                txt_totalOsmoticPressure = null;
            }


        }

        /// <summary>
        /// Each &lt;ion&gt;Caco3 handler converts with ppm = CaCO3 / 100 * weight * factor, writes
        /// the result to the ppm field and then recalculates. The matching &lt;ion&gt;ppm handler
        /// applies the inverse, CaCO3 = ppm * 100 / (weight * factor). If the text does not parse,
        /// the catch swallows the exception, and neither the partner field nor the balanced values
        /// change.
        /// </summary>
        private void Txt_FeCaco3_MouseLeave(BobsTextField textField)
        {
            try
            {
                // Iron uses a factor of 1. For example, 20 as CaCO3 becomes 20 / 100 * fW.Fe = 0.2
                // * fW.Fe ppm.
                txt_Feppm.DoubleValue = (double.Parse(txt_FeCaco3.Text) / 100) * (fW.Fe);
                setBalancedPPM();
            }
            catch
            {
               
            }
        }

        /// <summary>
        /// Inverse of the Fe CaCO3 handler. setBalancedPPM and save read only the ppm field, so the
        /// CaCO3 column serves as a derived view and an alternative way to enter values.
        /// </summary>
        private void Txt_Feppm_MouseLeave(BobsTextField textField)
        {
            try
            {
                // For example, 10 ppm gives 10 * 100 / fW.Fe = 1000 / fW.Fe as CaCO3. Feeding that
                // back through the CaCO3 handler returns 10 ppm.
                txt_FeCaco3.DoubleValue = double.Parse(txt_Feppm.Text) * 100 / (fW.Fe);
                setBalancedPPM();
            }
            catch
            {
               
            }
        }

        /// <summary>
        /// The CaCO3 handlers differ only in the factor applied to the weight. It is 2 for NH4, Na,
        /// K, F, Cl, NO3, HCO3, B, Br and SiO2; 1 for Ca, Mg, Sr, Ba, SO4, CO3 and Fe; and 2/3 for
        /// PO4.
        /// </summary>
        private void Txt_PO4Caco3_MouseLeave(BobsTextField textField)
        {
            try
            {
                // This factor is two thirds of the PO4 weight. The PO4 ppm handler uses the same
                // factor, so the two directions round-trip.
                txt_PO4ppm.DoubleValue = (double.Parse(txt_PO4Caco3.Text) / 100) * (fW.PO4 * 2 / 3);
                // Recalculation happens after the ppm field is updated, because setBalancedPPM
                // reads the ppm fields rather than the CaCO3 fields.
                setBalancedPPM();
            }
            catch
            {
               
            }
        }

        private void Txt_SiO2Caco3_MouseLeave(BobsTextField textField)
        {
            try
            {
                // SiO2 uses factor 2, so 100 as CaCO3 becomes 100 / 100 * fW.SiO2 * 2 = 2 *
                // fW.SiO2 ppm.
                txt_SiO2ppm.DoubleValue = (double.Parse(txt_SiO2Caco3.Text) / 100) * (fW.SiO2 * 2);
                setBalancedPPM();
            }
            catch
            {
               
            }
        }

        private void Txt_BrCaco3_MouseLeave(BobsTextField textField)
        {
            try
            {
                // With factor 2, 50 as CaCO3 maps to exactly fW.Br ppm, since 50 / 100 * 2 = 1
                // times the weight.
                txt_Brppm.DoubleValue = (double.Parse(txt_BrCaco3.Text) / 100) * (fW.Br * 2);
                setBalancedPPM();
            }
            catch
            {
                
            }
        }

        private void Txt_BCaco3_MouseLeave(BobsTextField textField)
        {
            try
            {
                // Boron also uses factor 2. If the CaCO3 text is empty or not numeric,
                // double.Parse throws, and the catch leaves txt_Bppm as it was.
                txt_Bppm.DoubleValue = (double.Parse(txt_BCaco3.Text) / 100) * (fW.B * 2);
                setBalancedPPM();
            }
            catch
            {
                
            }
        }

        private void Txt_HCO3Caco3_MouseLeave(BobsTextField textField)
        {
            try
            {
                // HCO3 uses factor 2 while CO3 uses factor 1. The same 100 as CaCO3 therefore
                // gives 2 * fW.HCO3 ppm here but only fW.CO3 ppm in the CO3 handler.
                txt_HCO3ppm.DoubleValue = (double.Parse(txt_HCO3Caco3.Text) / 100) * (fW.HCO3 * 2);
                setBalancedPPM();
            }
            catch
            {
                
            }
        }

        private void Txt_CO3Caco3_MouseLeave(BobsTextField textField)
        {
            try
            {
                // Factor 1: 100 as CaCO3 becomes exactly fW.CO3 ppm.
                txt_CO3ppm.DoubleValue = (double.Parse(txt_CO3Caco3.Text) / 100) * (fW.CO3);
                setBalancedPPM();
            }
            catch
            {
                
            }
        }

        private void Txt_NO3Caco3_MouseLeave(BobsTextField textField)
        {
            try
            {
                // NO3 uses factor 2, so 25 as CaCO3 gives 25 / 100 * 2 * fW.NO3 = 0.5 * fW.NO3
                // ppm.
                txt_NO3ppm.DoubleValue = (double.Parse(txt_NO3Caco3.Text) / 100) * (fW.NO3 * 2);
                setBalancedPPM();
            }
            catch
            {
                
            }
        }

        private void Txt_SO4Caco3_MouseLeave(BobsTextField textField)
        {
            try
            {
                // SO4 uses factor 1, so 100 as CaCO3 gives exactly fW.SO4 ppm.
                txt_SO4ppm.DoubleValue = (double.Parse(txt_SO4Caco3.Text) / 100) * (fW.SO4);
                setBalancedPPM();
            }
            catch
            {
               
            }
        }

        private void Txt_ClCaco3_MouseLeave(BobsTextField textField)
        {
            try
            {
                // Chloride uses factor 2: 50 as CaCO3 becomes 50 / 100 * fW.Cl * 2 = fW.Cl ppm.
                txt_Clppm.DoubleValue = (double.Parse(txt_ClCaco3.Text) / 100) * (fW.Cl * 2);
                setBalancedPPM();
            }
            catch
            {
                
            }
        }

        private void Txt_FCaco3_MouseLeave(BobsTextField textField)
        {
            try
            {
    
                // Fluoride follows the same factor-2 rule as chloride.
                txt_Fppm.DoubleValue = (double.Parse(txt_FCaco3.Text) / 100) * (fW.F * 2);
                setBalancedPPM();
            }
            catch
            {
               
            }
        }

        private void Txt_BaCaco3_MouseLeave(BobsTextField textField)
        {
            try
            {
                // Barium uses factor 1, like the other alkaline earth ions Ca, Mg and Sr.
                txt_Bappm.DoubleValue = (double.Parse(txt_BaCaco3.Text) / 100) * (fW.Ba);
                setBalancedPPM();
            }
            catch
            {
                
            }
        }

        private void Txt_SrCaco3_MouseLeave(BobsTextField textField)
        {
            try
            {
                // Factor 1: 200 as CaCO3 becomes 2 * fW.Sr ppm.
                txt_Srppm.DoubleValue = (double.Parse(txt_SrCaco3.Text) / 100) * (fW.Sr);
                setBalancedPPM();
            }
            catch
            {
              
            }
        }

        private void Txt_CaCaco3_MouseLeave(BobsTextField textField)
        {

            try
            {
                // With factor 1, 100 as CaCO3 becomes fW.Ca ppm. The reverse handler turns that
                // ppm back into 100.
                txt_Cappm.DoubleValue = (double.Parse(txt_CaCaco3.Text) / 100) * (fW.Ca);
                setBalancedPPM();
            }
            catch
            {
               
            }
        }

        private void Txt_MgCaco3_MouseLeave(BobsTextField textField)
        {
            try
            {
                // Magnesium uses factor 1, like calcium.
                txt_Mgppm.DoubleValue = (double.Parse(txt_MgCaco3.Text) / 100) * (fW.Mg);
                setBalancedPPM();
            }
            catch
            {
                
            }
        }

        private void Txt_KCaco3_MouseLeave(BobsTextField textField)
        {

            try
            {
                // Potassium uses factor 2, like sodium and NH4.
                txt_Kppm.DoubleValue = (double.Parse(txt_KCaco3.Text) / 100) * (fW.K * 2);
                setBalancedPPM();
            }
            catch
            {
                
            }
        }

        private void Txt_NaCaco3_MouseLeave(BobsTextField textField)
        {
            try
            {
                // Factor 2: 100 as CaCO3 becomes 2 * fW.Na ppm.
                txt_Nappm.DoubleValue = (double.Parse(txt_NaCaco3.Text) / 100) * (fW.Na * 2);
                setBalancedPPM();
            }
            catch
            {
                
            }
        }


        private void Txt_NH4Caco3_MouseLeave(BobsTextField textField)
        {
			try
			{
				// NH4 uses factor 2, so 50 as CaCO3 gives fW.NH4 ppm.
				txt_NH4ppm.DoubleValue = (double.Parse(txt_NH4Caco3.Text) / 100) * (fW.NH4 * 2);
                setBalancedPPM();
            }
			catch
			{
               
            }
        }


        /// <summary>
        /// This is the reverse of the PO4 CaCO3 handler and uses the same two-thirds PO4 factor.
        /// </summary>
        private void Txt_PO4ppm_MouseLeave(BobsTextField textField)
        {
			try
			{
				// For example, 10 ppm gives 10 * 100 / (fW.PO4 * 2 / 3) = 1500 / fW.PO4 as CaCO3.
				txt_PO4Caco3.DoubleValue = double.Parse(txt_PO4ppm.Text) * 100 / (fW.PO4 * 2 / 3);
                setBalancedPPM();
            }
			catch
			{
               
            }

        }

        private void Txt_Fppm_MouseLeave1(BobsTextField textField)
        {
			try
			{
				txt_FeCaco3.DoubleValue = double.Parse(txt_Feppm.Text) * 100 / (fW.Fe);
                setBalancedPPM();
            }
			catch
			{
               
            }
        }

        private void Txt_SiO2ppm_MouseLeave(BobsTextField textField)
        {
			try
			{
				// Inverse with factor 2: 2 * fW.SiO2 ppm becomes 100 as CaCO3.
				txt_SiO2Caco3.DoubleValue = double.Parse(txt_SiO2ppm.Text) * 100 / (fW.SiO2 * 2);
                setBalancedPPM();
            }
			catch
			{
                
            }

        }

        private void Txt_Brppm_MouseLeave(BobsTextField textField)
        {
			try
			{
				// Inverse with factor 2: fW.Br ppm becomes 50 as CaCO3.
				txt_BrCaco3.DoubleValue = double.Parse(txt_Brppm.Text) * 100 / (fW.Br * 2);
                setBalancedPPM();
            }
			catch
			{
               
            }
        }

        private void Txt_Bppm_MouseLeave(BobsTextField textField)
        {
			try
			{
				// Inverse with factor 2: fW.B ppm becomes 50 as CaCO3.
				txt_BCaco3.DoubleValue = double.Parse(txt_Bppm.Text) * 100 / (fW.B * 2);
                setBalancedPPM();
            }
			catch
			{
               
            }
        }

        private void Txt_HCO3ppm_MouseLeave(BobsTextField textField)
        {
			try
			{
				// Inverse with factor 2: fW.HCO3 ppm becomes 50 as CaCO3.
				txt_HCO3Caco3.DoubleValue = double.Parse(txt_HCO3ppm.Text) * 100 / (fW.HCO3 * 2);
                setBalancedPPM();
            }
			catch
			{
               
            }
        }

        private void Txt_CO3ppm_MouseLeave(BobsTextField textField)
        {
			try
			{
				// Inverse with factor 1: fW.CO3 ppm becomes 100 as CaCO3.
				txt_CO3Caco3.DoubleValue = double.Parse(txt_CO3ppm.Text) * 100 / (fW.CO3);
                setBalancedPPM();
            }
			catch
			{
               
            }
        }

        private void Txt_NO3ppm_MouseLeave(BobsTextField textField)
        {
			try
			{
				// Inverse with factor 2: fW.NO3 ppm becomes 50 as CaCO3.
				txt_NO3Caco3.DoubleValue = double.Parse(txt_NO3ppm.Text) * 100 / (fW.NO3 * 2);
                setBalancedPPM();
            }
			catch
			{
               
            }
        }

        private void Txt_SO4ppm_MouseLeave(BobsTextField textField)
        {
			try
			{
				// Inverse with factor 1: fW.SO4 ppm becomes 100 as CaCO3.
				txt_SO4Caco3.DoubleValue = double.Parse(txt_SO4ppm.Text) * 100 / (fW.SO4);
                setBalancedPPM();
            }
			catch
			{
               
            }
        }

        private void Txt_Clppm_MouseLeave(BobsTextField textField)
        {
			try
			{
				// Inverse with factor 2: fW.Cl ppm becomes 50 as CaCO3.
				txt_ClCaco3.DoubleValue = double.Parse(txt_Clppm.Text) * 100 / (fW.Cl * 2);
                setBalancedPPM();
            }
			catch
			{
               
            }
        }

        private void Txt_Fppm_MouseLeave(BobsTextField textField)
        {
			try
			{
				// Inverse with factor 2: fW.F ppm becomes 50 as CaCO3.
				txt_FCaco3.DoubleValue = double.Parse(txt_Fppm.Text) * 100 / (fW.F * 2);
                setBalancedPPM();
            }
			catch
			{
               
            }
        }

        private void Txt_Bappm_MouseLeave(BobsTextField textField)
        {
			try
			{
				// Inverse with factor 1: fW.Ba ppm becomes 100 as CaCO3.
				txt_BaCaco3.DoubleValue = double.Parse(txt_Bappm.Text) * 100 / (fW.Ba);
                setBalancedPPM();
            }
			catch
			{
               
            }
        }

        private void Txt_Srppm_MouseLeave(BobsTextField textField)
        {
			try
			{
				// Inverse with factor 1: fW.Sr ppm becomes 100 as CaCO3.
				txt_SrCaco3.DoubleValue = double.Parse(txt_Srppm.Text) * 100 / (fW.Sr);
                setBalancedPPM();
            }
			catch
			{
               
            }
        }

        private void Txt_Cappm_MouseLeave(BobsTextField textField)
        {
			try
			{
				// Inverse with factor 1: 40 ppm becomes 4000 / fW.Ca as CaCO3.
				txt_CaCaco3.DoubleValue = double.Parse(txt_Cappm.Text) * 100 / (fW.Ca);
                setBalancedPPM();
            }
			catch
			{
               
            }
        }

        private void Txt_Mgppm_MouseLeave(BobsTextField textField)
        {
			try
			{
				// Inverse with factor 1: fW.Mg ppm becomes 100 as CaCO3.
				txt_MgCaco3.DoubleValue = double.Parse(txt_Mgppm.Text) * 100 / (fW.Mg);
                setBalancedPPM();
            }
			catch
			{
               
            }

        }

        private void Txt_Kppm_MouseLeave(BobsTextField textField)
        {
			try
			{
				// Inverse with factor 2: fW.K ppm becomes 50 as CaCO3.
				txt_KCaco3.DoubleValue = double.Parse(txt_Kppm.Text) * 100 / (fW.K * 2);
                setBalancedPPM();
            }
			catch
			{
               
            }
        }

        private void Txt_Nappm_MouseLeave(BobsTextField textField)
        {
			try
			{
				// Inverse with factor 2: 46 ppm becomes 46 * 100 / (fW.Na * 2) = 2300 / fW.Na as
				// CaCO3.
				txt_NaCaco3.DoubleValue = double.Parse(txt_Nappm.Text) * 100 / (fW.Na * 2);
                setBalancedPPM();
            }
			catch
			{
               
            }
        }

        private void Txt_NH4ppm_MouseLeave(BobsTextField textField)
        {
			try
			{
				// Inverse with factor 2: fW.NH4 ppm becomes 50 as CaCO3. A parse failure leaves
				// txt_NH4Caco3 and the balanced values unchanged.
				txt_NH4Caco3.DoubleValue = double.Parse(txt_NH4ppm.Text) * 100 / (fW.NH4 * 2);
                setBalancedPPM();
            }
			catch
			{
                
            }

        }

        /// <summary>
        /// Configures the nib-loaded controls. It sets number formatters on every numeric field and
        /// mouse-leave handlers on the 18 ppm and 18 CaCO3 fields. It also sets Return-key handlers
        /// on all of those fields except the two PO4 fields.
        /// </summary>
        public override void AwakeFromNib()
        {

            // Initial combo text. setLanguage replaces it with the localized placeholder when
            // ComboboxTitles.xml exists.
            this.cbFeedWaterType.StringValue = "<Select Water Type>";

            // txt_cb gets no formatter because it shows the charge balance mode as text.
            this.txt_tds.Formatter = new NumberOnlyFormatter();
            this.txt_top.Formatter = new NumberOnlyFormatter();

            this.txt_Bppm.Formatter = new NumberOnlyFormatter();
            this.txt_Fppm.Formatter = new NumberOnlyFormatter();
            this.txt_Kppm.Formatter = new NumberOnlyFormatter();
            this.txt_Bappm.Formatter = new NumberOnlyFormatter();
            this.txt_Brppm.Formatter = new NumberOnlyFormatter();
            this.txt_Cappm.Formatter = new NumberOnlyFormatter();
            this.txt_Clppm.Formatter = new NumberOnlyFormatter();
            this.txt_Feppm.Formatter = new NumberOnlyFormatter();
            this.txt_Mgppm.Formatter = new NumberOnlyFormatter();
            this.txt_Nappm.Formatter = new NumberOnlyFormatter();

            this.txt_Srppm.Formatter = new NumberOnlyFormatter();
            this.txt_CO3ppm.Formatter = new NumberOnlyFormatter();
            this.txt_NH4ppm.Formatter = new NumberOnlyFormatter();
            this.txt_NO3ppm.Formatter = new NumberOnlyFormatter();
            this.txt_PO4ppm.Formatter = new NumberOnlyFormatter();
            this.txt_SO4ppm.Formatter = new NumberOnlyFormatter();
            this.txt_HCO3ppm.Formatter = new NumberOnlyFormatter();
            this.txt_SiO2ppm.Formatter = new NumberOnlyFormatter();


            this.txt_BCaco3.Formatter = new NumberOnlyFormatter();
            this.txt_FCaco3.Formatter = new NumberOnlyFormatter();
            this.txt_KCaco3.Formatter = new NumberOnlyFormatter();
            this.txt_BaCaco3.Formatter = new NumberOnlyFormatter();
            this.txt_BrCaco3.Formatter = new NumberOnlyFormatter();
            this.txt_CaCaco3.Formatter = new NumberOnlyFormatter();
            this.txt_ClCaco3.Formatter = new NumberOnlyFormatter();
            this.txt_FeCaco3.Formatter = new NumberOnlyFormatter();
            this.txt_MgCaco3.Formatter = new NumberOnlyFormatter();
            this.txt_NaCaco3.Formatter = new NumberOnlyFormatter();
            this.txt_SrCaco3.Formatter = new NumberOnlyFormatter();

            this.txt_CO3Caco3.Formatter = new NumberOnlyFormatter();
            this.txt_NH4Caco3.Formatter = new NumberOnlyFormatter();
            this.txt_NO3Caco3.Formatter = new NumberOnlyFormatter();
            this.txt_PO4Caco3.Formatter = new NumberOnlyFormatter();
            this.txt_SO4Caco3.Formatter = new NumberOnlyFormatter();
            this.txt_HCO3Caco3.Formatter = new NumberOnlyFormatter();
            this.txt_SiO2Caco3.Formatter = new NumberOnlyFormatter();

            // The Balanced fields get formatters too, although the code only ever writes them.
            this.txt_BBalanced.Formatter = new NumberOnlyFormatter();
            this.txt_FBalanced.Formatter = new NumberOnlyFormatter();
            this.txt_KBalanced.Formatter = new NumberOnlyFormatter();
            this.txt_BaBalanced.Formatter = new NumberOnlyFormatter();
            this.txt_BrBalanced.Formatter = new NumberOnlyFormatter();
            this.txt_CaBalanced.Formatter = new NumberOnlyFormatter();
            this.txt_ClBalanced.Formatter = new NumberOnlyFormatter();
            this.txt_FeBalanced.Formatter = new NumberOnlyFormatter();
            this.txt_MgBalanced.Formatter = new NumberOnlyFormatter();
            this.txt_NaBalanced.Formatter = new NumberOnlyFormatter();
            this.txt_SrBalanced.Formatter = new NumberOnlyFormatter();
            this.txt_CO3Balanced.Formatter = new NumberOnlyFormatter();
            this.txt_NH4Balanced.Formatter = new NumberOnlyFormatter();
            this.txt_NO3Balanced.Formatter = new NumberOnlyFormatter();
            this.txt_PO4Balanced.Formatter = new NumberOnlyFormatter();
            this.txt_SO4Balanced.Formatter = new NumberOnlyFormatter();
            this.txt_HCO3Balanced.Formatter = new NumberOnlyFormatter();
            this.txt_SiO2Balanced.Formatter = new NumberOnlyFormatter();



            //txt
            txt_NH4ppm.mouseLeave += Txt_NH4ppm_MouseLeave;
            // These handlers are attached to BobsTextField's mouseLeave event, not to the end of
            // editing. The conversion and recalculation run only when that event fires.
            txt_Nappm.mouseLeave += Txt_Nappm_MouseLeave;
            txt_Kppm.mouseLeave += Txt_Kppm_MouseLeave;
            txt_Mgppm.mouseLeave += Txt_Mgppm_MouseLeave;
            txt_Cappm.mouseLeave += Txt_Cappm_MouseLeave;
            txt_Srppm.mouseLeave += Txt_Srppm_MouseLeave;
            txt_Bappm.mouseLeave += Txt_Bappm_MouseLeave;
            txt_Fppm.mouseLeave += Txt_Fppm_MouseLeave;
            txt_Clppm.mouseLeave += Txt_Clppm_MouseLeave;
            txt_SO4ppm.mouseLeave += Txt_SO4ppm_MouseLeave;
            txt_NO3ppm.mouseLeave += Txt_NO3ppm_MouseLeave;
            txt_CO3ppm.mouseLeave += Txt_CO3ppm_MouseLeave;
            txt_HCO3ppm.mouseLeave += Txt_HCO3ppm_MouseLeave;
            txt_Bppm.mouseLeave += Txt_Bppm_MouseLeave;
            txt_Brppm.mouseLeave += Txt_Brppm_MouseLeave;
            txt_SiO2ppm.mouseLeave += Txt_SiO2ppm_MouseLeave;
            txt_Feppm.mouseLeave += Txt_Feppm_MouseLeave;
            txt_PO4ppm.mouseLeave += Txt_PO4ppm_MouseLeave;

            //caco3
            txt_NH4Caco3.mouseLeave += Txt_NH4Caco3_MouseLeave;
            // CaCO3 edits feed back into the ppm fields, which are the values that setBalancedPPM
            // and save read.
            txt_NaCaco3.mouseLeave += Txt_NaCaco3_MouseLeave;
            txt_KCaco3.mouseLeave += Txt_KCaco3_MouseLeave;
            txt_MgCaco3.mouseLeave += Txt_MgCaco3_MouseLeave;
            txt_CaCaco3.mouseLeave += Txt_CaCaco3_MouseLeave;
            txt_SrCaco3.mouseLeave += Txt_SrCaco3_MouseLeave;
            txt_BaCaco3.mouseLeave += Txt_BaCaco3_MouseLeave;
            txt_FCaco3.mouseLeave += Txt_FCaco3_MouseLeave;
            txt_ClCaco3.mouseLeave += Txt_ClCaco3_MouseLeave;
            txt_SO4Caco3.mouseLeave += Txt_SO4Caco3_MouseLeave;
            txt_NO3Caco3.mouseLeave += Txt_NO3Caco3_MouseLeave;
            txt_CO3Caco3.mouseLeave += Txt_CO3Caco3_MouseLeave;
            txt_HCO3Caco3.mouseLeave += Txt_HCO3Caco3_MouseLeave;
            txt_BCaco3.mouseLeave += Txt_BCaco3_MouseLeave;
            txt_BrCaco3.mouseLeave += Txt_BrCaco3_MouseLeave;
            txt_SiO2Caco3.mouseLeave += Txt_SiO2Caco3_MouseLeave;
            txt_FeCaco3.mouseLeave += Txt_FeCaco3_MouseLeave;
            txt_PO4Caco3.mouseLeave += Txt_PO4Caco3_MouseLeave;

            // Return moves focus to the next ion down the ppm column: NH4, Na, K, Mg, Ca, Sr, Ba,
            // F, Cl, SO4, NO3, CO3, HCO3, B, Br, SiO2, Fe, then PO4. PO4 gets no key handler, so
            // the chain ends there.
            txt_NH4ppm.keyDownWithEvent += Txt_NH4ppm_KeyDownWithEvent;
            txt_Nappm.keyDownWithEvent += Txt_Nappm_KeyDownWithEvent;
            txt_Kppm.keyDownWithEvent += Txt_Kppm_KeyDownWithEvent;
            txt_Mgppm.keyDownWithEvent += Txt_Mgppm_KeyDownWithEvent;
            txt_Cappm.keyDownWithEvent += Txt_Cappm_KeyDownWithEvent;
            txt_Srppm.keyDownWithEvent += Txt_Srppm_KeyDownWithEvent;
            txt_Bappm.keyDownWithEvent += Txt_Bappm_KeyDownWithEvent;
            txt_Fppm.keyDownWithEvent += Txt_Fppm_KeyDownWithEvent;
            txt_Clppm.keyDownWithEvent += Txt_Clppm_KeyDownWithEvent;
            txt_SO4ppm.keyDownWithEvent += Txt_SO4ppm_KeyDownWithEvent;
            txt_NO3ppm.keyDownWithEvent += Txt_NO3ppm_KeyDownWithEvent;
            txt_CO3ppm.keyDownWithEvent += Txt_CO3ppm_KeyDownWithEvent;
            txt_HCO3ppm.keyDownWithEvent += Txt_HCO3ppm_KeyDownWithEvent;
            txt_Bppm.keyDownWithEvent += Txt_Bppm_KeyDownWithEvent;
            txt_Brppm.keyDownWithEvent += Txt_Brppm_KeyDownWithEvent;
            txt_SiO2ppm.keyDownWithEvent += Txt_SiO2ppm_KeyDownWithEvent;
            txt_Feppm.keyDownWithEvent += Txt_Feppm_KeyDownWithEvent;

            //caco3
            txt_NH4Caco3.keyDownWithEvent += Txt_NH4Caco3_KeyDownWithEvent;
            // The CaCO3 column uses the same order and also ends at PO4.
            txt_NaCaco3.keyDownWithEvent += Txt_NaCaco3_KeyDownWithEvent;
            txt_KCaco3.keyDownWithEvent += Txt_KCaco3_KeyDownWithEvent;
            txt_MgCaco3.keyDownWithEvent += Txt_MgCaco3_KeyDownWithEvent;
            txt_CaCaco3.keyDownWithEvent += Txt_CaCaco3_KeyDownWithEvent;
            txt_SrCaco3.keyDownWithEvent += Txt_SrCaco3_KeyDownWithEvent;
            txt_BaCaco3.keyDownWithEvent += Txt_BaCaco3_KeyDownWithEvent;
            txt_FCaco3.keyDownWithEvent += Txt_FCaco3_KeyDownWithEvent;
            txt_ClCaco3.keyDownWithEvent += Txt_ClCaco3_KeyDownWithEvent;
            txt_SO4Caco3.keyDownWithEvent += Txt_SO4Caco3_KeyDownWithEvent;
            txt_NO3Caco3.keyDownWithEvent += Txt_NO3Caco3_KeyDownWithEvent;
            txt_CO3Caco3.keyDownWithEvent += Txt_CO3Caco3_KeyDownWithEvent;
            txt_HCO3Caco3.keyDownWithEvent += Txt_HCO3Caco3_KeyDownWithEvent;
            txt_BCaco3.keyDownWithEvent += Txt_BCaco3_KeyDownWithEvent;
            txt_BrCaco3.keyDownWithEvent += Txt_BrCaco3_KeyDownWithEvent;
            txt_SiO2Caco3.keyDownWithEvent += Txt_SiO2Caco3_KeyDownWithEvent;
            txt_FeCaco3.keyDownWithEvent += Txt_FeCaco3_KeyDownWithEvent;
        }

        /// <summary>
        /// Last link of the CaCO3 chain: Return here moves to txt_PO4Caco3, which has no key
        /// handler of its own. Key handlers only move focus and do no conversion.
        /// </summary>
        private void Txt_FeCaco3_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")// keycode : 36은 return 키입니다.
            {
                txt_PO4Caco3.BecomeFirstResponder();
            }
        }

        /// <summary>
        /// SiO2 hands on to Fe in the CaCO3 column, matching the ppm column's order.
        /// </summary>
        private void Txt_SiO2Caco3_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")// keycode : 36은 return 키입니다.
            {
                txt_FeCaco3.BecomeFirstResponder();
            }
        }

        private void Txt_BrCaco3_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")// keycode : 36은 return 키입니다.
            {
                txt_SiO2Caco3.BecomeFirstResponder();
            }

        }

        private void Txt_BCaco3_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")// keycode : 36은 return 키입니다.
            {
                txt_BrCaco3.BecomeFirstResponder();
            }

        }

        private void Txt_HCO3Caco3_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")// keycode : 36은 return 키입니다.
            {
                txt_BCaco3.BecomeFirstResponder();
            }
        }

        private void Txt_CO3Caco3_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")// keycode : 36은 return 키입니다.
            {
                txt_HCO3Caco3.BecomeFirstResponder();
            }
        }

        private void Txt_NO3Caco3_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")// keycode : 36은 return 키입니다.
            {
                txt_CO3Caco3.BecomeFirstResponder();
            }

        }

        private void Txt_SO4Caco3_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")// keycode : 36은 return 키입니다.
            {
                txt_NO3Caco3.BecomeFirstResponder();
            }
        }

        private void Txt_ClCaco3_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")// keycode : 36은 return 키입니다.
            {
                txt_SO4Caco3.BecomeFirstResponder();
            }
        }

        private void Txt_FCaco3_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")// keycode : 36은 return 키입니다.
            {
                txt_ClCaco3.BecomeFirstResponder();
            }
        }

        private void Txt_BaCaco3_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")// keycode : 36은 return 키입니다.
            {
                txt_FCaco3.BecomeFirstResponder();
            }
        }

        private void Txt_SrCaco3_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")// keycode : 36은 return 키입니다.
            {
                txt_BaCaco3.BecomeFirstResponder();
            }
        }

        private void Txt_CaCaco3_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")// keycode : 36은 return 키입니다.
            {
                txt_SrCaco3.BecomeFirstResponder();
            }
        }

        private void Txt_MgCaco3_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")// keycode : 36은 return 키입니다.
            {
                txt_CaCaco3.BecomeFirstResponder();
            }
        }

        private void Txt_KCaco3_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")// keycode : 36은 return 키입니다.
            {
                txt_MgCaco3.BecomeFirstResponder();
            }
        }

        private void Txt_NaCaco3_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")// keycode : 36은 return 키입니다.
            {
                txt_KCaco3.BecomeFirstResponder();
            }
        }

        private void Txt_NH4Caco3_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")// keycode : 36은 return 키입니다.
            {
                txt_NaCaco3.BecomeFirstResponder();
            }
        }

        /// <summary>
        /// Last link of the ppm chain: Return in txt_Feppm moves to txt_PO4ppm.
        /// </summary>
        private void Txt_Feppm_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")// keycode : 36은 return 키입니다.
            {
                txt_PO4ppm.BecomeFirstResponder();
            }
        }

        /// <summary>
        /// SiO2 hands on to Fe, the same step as in the CaCO3 column.
        /// </summary>
        private void Txt_SiO2ppm_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")// keycode : 36은 return 키입니다.
            {
                txt_Feppm.BecomeFirstResponder();
            }
        }

        private void Txt_Brppm_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")// keycode : 36은 return 키입니다.
            {
                txt_SiO2ppm.BecomeFirstResponder();
            }

        }

        private void Txt_Bppm_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")// keycode : 36은 return 키입니다.
            {
                txt_Brppm.BecomeFirstResponder();
            }

        }

        private void Txt_HCO3ppm_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")// keycode : 36은 return 키입니다.
            {
                txt_Bppm.BecomeFirstResponder();
            }
        }

        private void Txt_CO3ppm_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")// keycode : 36은 return 키입니다.
            {
                txt_HCO3ppm.BecomeFirstResponder();
            }
        }

        private void Txt_NO3ppm_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")// keycode : 36은 return 키입니다.
            {
                txt_CO3ppm.BecomeFirstResponder();
            }

        }

        private void Txt_SO4ppm_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")// keycode : 36은 return 키입니다.
            {
                txt_NO3ppm.BecomeFirstResponder();
            }
        }

        private void Txt_Clppm_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")// keycode : 36은 return 키입니다.
            {
                txt_SO4ppm.BecomeFirstResponder();
            }
        }

        private void Txt_Fppm_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")// keycode : 36은 return 키입니다.
            {
                txt_Clppm.BecomeFirstResponder();
            }
        }

        private void Txt_Bappm_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")// keycode : 36은 return 키입니다.
            {
                txt_Fppm.BecomeFirstResponder();
            }
        }

        private void Txt_Srppm_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")// keycode : 36은 return 키입니다.
            {
                txt_Bappm.BecomeFirstResponder();
            }

        }

        private void Txt_Cappm_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")// keycode : 36은 return 키입니다.
            {
                txt_Srppm.BecomeFirstResponder();
            }
        }

        private void Txt_Mgppm_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")// keycode : 36은 return 키입니다.
            {
                txt_Cappm.BecomeFirstResponder();
            }

        }

        private void Txt_Kppm_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")// keycode : 36은 return 키입니다.
            {
                txt_Mgppm.BecomeFirstResponder();
            }
        }

        private void Txt_Nappm_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")// keycode : 36은 return 키입니다.
            {
                txt_Kppm.BecomeFirstResponder();
            }
        }

        /// <summary>
        /// First link of the ppm chain, from NH4 to Na.
        /// </summary>
        private void Txt_NH4ppm_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")// keycode : 36은 return 키입니다.
            {
                txt_Nappm.BecomeFirstResponder();
            }
        }

        /// <summary>
        /// Loads the chosen water type into the clone and the fields, then recalculates everything
        /// shown. Choosing the placeholder, or any name not in editWaterTypeList, leaves the page
        /// unchanged.
        /// </summary>
        private void CbFeedWaterType_SelectionChanged(object sender, EventArgs e)
        {
            cbFeedWaterType.SelectItem(cbFeedWaterType.SelectedIndex);
            // The chosen entry's text is the lookup key, so two list entries with the same name
            // cannot be told apart.
            string typename = this.cbFeedWaterType.SelectedValue.ToString();

            // The Count() > 0 test guards First below, which would throw when nothing matches.
            if (this._parent._Project.editWaterTypeList.Where(x => x.Name == typename).Count() > 0)
            {

                // With duplicate names, First takes the earliest entry, while
                // loadWaterTypesToCombobox preselects by the last match.
                waterType ws = (from n in this._parent._Project.editWaterTypeList
                                where n.Name == typename
                                select n).First();

                // The clone holds a copy of the object that sits in the project's list, not a
                // reference. Later edits through setBalancedPPM therefore stay on the clone
                // until save.
                this._cloneProject.FeedWaterSource.WaterType = DeepCopy(ws);
                
                // The ppm fields are filled from the list entry itself. The clone holds a copy
                // with equal values, so either source gives the same text.
                txt_NH4ppm.Text = ws.NH4.ppm.ToString();
                txt_Nappm.Text = ws.Na.ppm.ToString();
                txt_Kppm.Text = ws.K.ppm.ToString();
                txt_Mgppm.Text = ws.Mg.ppm.ToString();
                txt_Cappm.Text = ws.Ca.ppm.ToString();
                txt_Srppm.Text = ws.Sr.ppm.ToString();
                txt_Bappm.Text = ws.Ba.ppm.ToString();
                txt_Fppm.Text = ws.F.ppm.ToString();
                txt_Clppm.Text = ws.Cl.ppm.ToString();
                txt_SO4ppm.Text = ws.SO4.ppm.ToString();
                txt_NO3ppm.Text = ws.NO3.ppm.ToString();
                txt_CO3ppm.Text = ws.CO3.ppm.ToString();
                txt_HCO3ppm.Text = ws.HCO3.ppm.ToString();
                txt_Bppm.Text = ws.B.ppm.ToString();
                txt_Brppm.Text = ws.Br.ppm.ToString();
                txt_SiO2ppm.Text = ws.SiO2.ppm.ToString();
                txt_Feppm.Text = ws.Fe.ppm.ToString();
                txt_PO4ppm.Text = ws.PO4.ppm.ToString();

                // CaCO3 values are derived from the text just written, using the same factors as
                // the mouse-leave handlers. These parses are not inside a try.
                txt_NH4Caco3.DoubleValue = double.Parse(txt_NH4ppm.Text) * 100 / (fW.NH4 * 2);
                txt_PO4Caco3.DoubleValue = double.Parse(txt_PO4ppm.Text) * 100 / (fW.PO4 * 2 / 3);
                txt_FeCaco3.DoubleValue = double.Parse(txt_Feppm.Text) * 100 / (fW.Fe);
                txt_SiO2Caco3.DoubleValue = double.Parse(txt_SiO2ppm.Text) * 100 / (fW.SiO2 * 2);
                txt_BrCaco3.DoubleValue = double.Parse(txt_Brppm.Text) * 100 / (fW.Br * 2);
                txt_BCaco3.DoubleValue = double.Parse(txt_Bppm.Text) * 100 / (fW.B * 2);
                txt_CO3Caco3.DoubleValue = double.Parse(txt_CO3ppm.Text) * 100 / (fW.CO3);
                txt_NO3Caco3.DoubleValue = double.Parse(txt_NO3ppm.Text) * 100 / (fW.NO3 * 2);
                txt_SO4Caco3.DoubleValue = double.Parse(txt_SO4ppm.Text) * 100 / (fW.SO4);
                txt_HCO3Caco3.DoubleValue = double.Parse(txt_HCO3ppm.Text) * 100 / (fW.HCO3 * 2);
                txt_ClCaco3.DoubleValue = double.Parse(txt_Clppm.Text) * 100 / (fW.Cl * 2);
                txt_FCaco3.DoubleValue = double.Parse(txt_Fppm.Text) * 100 / (fW.F * 2);
                txt_BaCaco3.DoubleValue = double.Parse(txt_Bappm.Text) * 100 / (fW.Ba);
                txt_SrCaco3.DoubleValue = double.Parse(txt_Srppm.Text) * 100 / (fW.Sr);
                txt_CaCaco3.DoubleValue = double.Parse(txt_Cappm.Text) * 100 / (fW.Ca);
                txt_MgCaco3.DoubleValue = double.Parse(txt_Mgppm.Text) * 100 / (fW.Mg);
                txt_KCaco3.DoubleValue = double.Parse(txt_Kppm.Text) * 100 / (fW.K * 2);
                txt_NaCaco3.DoubleValue = double.Parse(txt_Nappm.Text) * 100 / (fW.Na * 2);

                // The calculation runs on the clone with a second argument of 0, as in
                // setBalancedPPM. updateProjectInfo calls it with the clone alone.
                QCalculate f = new QCalculate();
                f.startIonbanceCalculate(ref this._cloneProject, 0);

                // The pressure unit here comes from _refProject, while updateProjectInfo uses the
                // clone's unit.
                txt_top.Text = (Q_Conversion.pressureChangeForPrint(this._cloneProject.FeedWaterSource.TotalOsmoticPressure, _refProject.nowUnit.Pressure, false)).ToString();

                // These values are read from the project-level BalancedPPM object. setBalancedPPM
                // instead reads each ion's BalancedPPM on the clone's water type.
                txt_NH4Balanced.DoubleValue = _cloneProject.BalancedPPM.NH4;
                txt_NaBalanced.DoubleValue = _cloneProject.BalancedPPM.Na;
                txt_KBalanced.DoubleValue = _cloneProject.BalancedPPM.K;
                txt_MgBalanced.DoubleValue = _cloneProject.BalancedPPM.Mg;
                txt_CaBalanced.DoubleValue = _cloneProject.BalancedPPM.Ca;
                txt_SrBalanced.DoubleValue = _cloneProject.BalancedPPM.Sr;
                txt_BaBalanced.DoubleValue = _cloneProject.BalancedPPM.Ba;
                txt_FBalanced.DoubleValue = _cloneProject.BalancedPPM.F;
                txt_ClBalanced.DoubleValue = _cloneProject.BalancedPPM.Cl;
                txt_SO4Balanced.DoubleValue = _cloneProject.BalancedPPM.SO4;
                txt_NO3Balanced.DoubleValue = _cloneProject.BalancedPPM.NO3;
                txt_CO3Balanced.DoubleValue = _cloneProject.BalancedPPM.CO3;
                txt_HCO3Balanced.DoubleValue = _cloneProject.BalancedPPM.HCO3;
                txt_BBalanced.DoubleValue = _cloneProject.BalancedPPM.B;
                txt_BrBalanced.DoubleValue = _cloneProject.BalancedPPM.Br;
                txt_SiO2Balanced.DoubleValue = _cloneProject.BalancedPPM.SiO2;
                txt_FeBalanced.DoubleValue = _cloneProject.BalancedPPM.Fe;
                txt_PO4Balanced.DoubleValue = _cloneProject.BalancedPPM.PO4;

                // Recomputes TDS from the ppm fields just filled.
                SumTDS();


                // The enum name is the fallback text. The switch replaces it with a localized
                // string for the four modes it handles.
                txt_cb.Text = (this._cloneProject.FeedWaterSource.ChargeBalance).ToString();

                switch (this._cloneProject.FeedWaterSource.ChargeBalance)
                {
                    case ChargeBalanceType.AllAnions:
                       
                        txt_cb.Text = _anions;
                        break;
                    case ChargeBalanceType.AllCations:
                       
                        txt_cb.Text = _allCations;
                        break;
                    case ChargeBalanceType.AllIons:
                      
                        txt_cb.Text = _allIons;
                        break;
                    case ChargeBalanceType.SpecifiedIons:
                        txt_cb.Text = _specifiedIons;
                        break;
                }

            }

        }

        /// <summary>
        /// Adds the DoubleValue of the eighteen ppm fields and shows the total in txt_tds. For
        /// example, 100 ppm Na, 150 ppm Cl and 50 ppm Ca, with every other field at 0, give 300.
        /// Neither the CaCO3 nor the Balanced fields take part in the sum.
        /// </summary>
        void SumTDS()
        {
            double tds = 0;

            tds += txt_NH4ppm.DoubleValue;
            tds += txt_Nappm.DoubleValue;
            tds += txt_Kppm.DoubleValue;
            tds += txt_Mgppm.DoubleValue;
            tds += txt_Cappm.DoubleValue;
            tds += txt_Srppm.DoubleValue;
            tds += txt_Bappm.DoubleValue;
            tds += txt_Fppm.DoubleValue;
            tds += txt_Clppm.DoubleValue;
            tds += txt_SO4ppm.DoubleValue;
            tds += txt_NO3ppm.DoubleValue;
            tds += txt_CO3ppm.DoubleValue;
            tds += txt_HCO3ppm.DoubleValue;
            tds += txt_Bppm.DoubleValue;
            tds += txt_Brppm.DoubleValue;
            tds += txt_SiO2ppm.DoubleValue;
            tds += txt_Feppm.DoubleValue;
            tds += txt_PO4ppm.DoubleValue;

            txt_tds.DoubleValue = tds;
        }

        /// <summary>
        /// Pushes the current ppm fields into the clone's water type, reruns the ion balance on the
        /// clone, and shows the per-ion balanced ppm and the new TDS. Every mouse-leave handler and
        /// the ion selection button call it, so the Balanced column follows the ppm column after
        /// each of those actions.
        /// </summary>
        void setBalancedPPM()
        {
            // Writes go to the clone's own copy of the water type, made by DeepCopy in setParent
            // or in the selection handler. The parent's list entry is untouched until save.
            _cloneProject.FeedWaterSource.WaterType.NH4.ppm = txt_NH4ppm.DoubleValue;
            _cloneProject.FeedWaterSource.WaterType.Na.ppm = txt_Nappm.DoubleValue;
            _cloneProject.FeedWaterSource.WaterType.K.ppm = txt_Kppm.DoubleValue;
            _cloneProject.FeedWaterSource.WaterType.Mg.ppm = txt_Mgppm.DoubleValue;
            _cloneProject.FeedWaterSource.WaterType.Ca.ppm = txt_Cappm.DoubleValue;
            _cloneProject.FeedWaterSource.WaterType.Sr.ppm = txt_Srppm.DoubleValue;
            _cloneProject.FeedWaterSource.WaterType.Ba.ppm = txt_Bappm.DoubleValue;
            _cloneProject.FeedWaterSource.WaterType.F.ppm = txt_Fppm.DoubleValue;
            _cloneProject.FeedWaterSource.WaterType.Cl.ppm = txt_Clppm.DoubleValue;
            _cloneProject.FeedWaterSource.WaterType.SO4.ppm = txt_SO4ppm.DoubleValue;
            _cloneProject.FeedWaterSource.WaterType.NO3.ppm = txt_NO3ppm.DoubleValue;
            _cloneProject.FeedWaterSource.WaterType.CO3.ppm = txt_CO3ppm.DoubleValue;
            _cloneProject.FeedWaterSource.WaterType.HCO3.ppm = txt_HCO3ppm.DoubleValue;
            _cloneProject.FeedWaterSource.WaterType.B.ppm = txt_Bppm.DoubleValue;
            _cloneProject.FeedWaterSource.WaterType.Br.ppm = txt_Brppm.DoubleValue;
            _cloneProject.FeedWaterSource.WaterType.SiO2.ppm = txt_SiO2ppm.DoubleValue;
            _cloneProject.FeedWaterSource.WaterType.Fe.ppm = txt_Feppm.DoubleValue;
            _cloneProject.FeedWaterSource.WaterType.PO4.ppm = txt_PO4ppm.DoubleValue;

            // The clone is passed by ref, so the calculation can also replace the object that
            // _cloneProject points to. The reads below therefore use the field after the call.
            QCalculate c = new QCalculate();
            c.startIonbanceCalculate(ref this._cloneProject, 0);
            // Each ion's BalancedPPM is read after the calculation has run, so the column reflects
            // the ppm values written above.
            txt_NH4Balanced.DoubleValue = _cloneProject.FeedWaterSource.WaterType.NH4.BalancedPPM;
            txt_NaBalanced.DoubleValue = _cloneProject.FeedWaterSource.WaterType.Na.BalancedPPM;
            txt_KBalanced.DoubleValue = _cloneProject.FeedWaterSource.WaterType.K.BalancedPPM;
            txt_MgBalanced.DoubleValue = _cloneProject.FeedWaterSource.WaterType.Mg.BalancedPPM;
            txt_CaBalanced.DoubleValue = _cloneProject.FeedWaterSource.WaterType.Ca.BalancedPPM;
            txt_SrBalanced.DoubleValue = _cloneProject.FeedWaterSource.WaterType.Sr.BalancedPPM;
            txt_BaBalanced.DoubleValue = _cloneProject.FeedWaterSource.WaterType.Ba.BalancedPPM;
            txt_FBalanced.DoubleValue = _cloneProject.FeedWaterSource.WaterType.F.BalancedPPM;
            txt_ClBalanced.DoubleValue = _cloneProject.FeedWaterSource.WaterType.Cl.BalancedPPM;
            txt_SO4Balanced.DoubleValue = _cloneProject.FeedWaterSource.WaterType.SO4.BalancedPPM;
            txt_NO3Balanced.DoubleValue = _cloneProject.FeedWaterSource.WaterType.NO3.BalancedPPM;
            txt_CO3Balanced.DoubleValue = _cloneProject.FeedWaterSource.WaterType.CO3.BalancedPPM;
            txt_HCO3Balanced.DoubleValue = _cloneProject.FeedWaterSource.WaterType.HCO3.BalancedPPM;
            txt_BBalanced.DoubleValue = _cloneProject.FeedWaterSource.WaterType.B.BalancedPPM;
            txt_BrBalanced.DoubleValue = _cloneProject.FeedWaterSource.WaterType.Br.BalancedPPM;
            txt_SiO2Balanced.DoubleValue = _cloneProject.FeedWaterSource.WaterType.SiO2.BalancedPPM;
            txt_FeBalanced.DoubleValue = _cloneProject.FeedWaterSource.WaterType.Fe.BalancedPPM;
            txt_PO4Balanced.DoubleValue = _cloneProject.FeedWaterSource.WaterType.PO4.BalancedPPM;
			// Called last so the TDS total matches the ppm values just stored.
			SumTDS();
        }

        /// <summary>
        /// Loads localized text from up to four XML files under Application.StartupPath. Each block
        /// runs only if its file exists, so a missing file leaves the designer text or the earlier
        /// value in place.
        /// </summary>
        void setLanguage()
        {
            // Ion names come first. Each row label becomes the localized name followed by the
            // symbol, so a name X returned for Na gives the label "X (Na)". There are no label
            // outlets for Fe and PO4, so those rows are not touched.
            if (File.Exists(_ionNameFile))
            {
                _ionNames.LoadFile(_ionNameFile);
                lbl_NH4.StringValue = string.Format("{0} (NH4)", _ionNames.GetIonName("NH4"));
                lbl_Na.StringValue = string.Format("{0} (Na)", _ionNames.GetIonName("Na"));
                lbl_K.StringValue = string.Format("{0} (K)", _ionNames.GetIonName("K"));
                lbl_Mg.StringValue = string.Format("{0} (Mg)", _ionNames.GetIonName("Mg"));
                lbl_Ca.StringValue = string.Format("{0} (Ca)", _ionNames.GetIonName("Ca"));
                lbl_Sr.StringValue = string.Format("{0} (Sr)", _ionNames.GetIonName("Sr"));
                lbl_Ba.StringValue = string.Format("{0} (Ba)", _ionNames.GetIonName("Ba"));
                lbl_F.StringValue = string.Format("{0} (F)", _ionNames.GetIonName("F"));
                lbl_Cl.StringValue = string.Format("{0} (Cl)", _ionNames.GetIonName("Cl"));
                lbl_SO4.StringValue = string.Format("{0} (SO4)", _ionNames.GetIonName("SO4"));
                lbl_NO3.StringValue = string.Format("{0} (NO3)", _ionNames.GetIonName("NO3"));
                lbl_CO3.StringValue = string.Format("{0} (CO3)", _ionNames.GetIonName("CO3"));
                lbl_HCO3.StringValue = string.Format("{0} (HCO3)", _ionNames.GetIonName("HCO3"));
                lbl_B.StringValue = string.Format("{0} (B)", _ionNames.GetIonName("B"));
                lbl_Br.StringValue = string.Format("{0} (Br)", _ionNames.GetIonName("Br"));
                lbl_SiO2.StringValue = string.Format("{0} (SiO2)", _ionNames.GetIonName("SiO2"));
            }

           
            // The titles, the column captions and msg_updated come from the lang element of
            // IonComposition.xml.
            if (File.Exists(_langFileName))
            {
                _xdoc.Load(_langFileName);

                // SelectSingleNode returns the first lang element under the lanStrings root. The
                // texts are attributes of that element.
                XmlNode node = _xdoc.SelectSingleNode("lanStrings/lang");
                LanguageSupporter.changeText(lbl_title, node , "IonComposition_Title");
                LanguageSupporter.changeText(lbl_feedWaterInformation, node, "IonComposition_Title");
                LanguageSupporter.changeText(lbl_feedWaterType, node, "IonComposition_WaterType");
                LanguageSupporter.changeText(lbl_totalDissolvedSolid, node, "IonComposition_WaterType_TDS");
                LanguageSupporter.changeText(lbl_totalOsmoticPressure, node, "IonComposition_WaterType_TotalOsmoticPressure");
                LanguageSupporter.changeText(lbl_chargeBalance, node, "IonComposition_WaterType_ChargeBalance");
                LanguageSupporter.changeText(btn_balanceIonSelection, node, "IonComposition_WaterType_ChargeBalance_IonSelection");
                LanguageSupporter.changeText(lbl_feedWaterIonicComposition, node, "IonComposition_WaterType_FeedIonDetail");

                // This attribute read is outside the try below. A missing
                // IonComposition_msg_updated attribute yields a null node from the indexer, and
                // the access then throws out of setLanguage.
                msg_updated = ((System.Xml.XmlNode)node.Attributes["IonComposition_msg_updated"]).Value.ToString();
            
            // A missing caption attribute makes the access throw. The catch reports it in a
            // message box, and the captions after the failing one stay unset.
            try
            {
                this.lbl_name.StringValue = ((System.Xml.XmlNode)node.Attributes["caption_name"]).Value.ToString();
                this.lbl_ppm.StringValue = ((System.Xml.XmlNode)node.Attributes["caption_ppm"]).Value.ToString();
                this.lbl_ppmascaco3.StringValue = ((System.Xml.XmlNode)node.Attributes["caption_CaCO3"]).Value.ToString();
                this.lbl_balancedppm.StringValue = ((System.Xml.XmlNode)node.Attributes["caption_balancedppm"]).Value.ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show("msg : " +  ex.ToString());
            }
        }

              // The combo placeholder is read from ComboboxTitles.xml into _selectProduct and also
              // shown as the combo's text.
              string langFileName2 = Application.StartupPath + "/lang/default/ComboboxTitles.xml";
            if (File.Exists(langFileName2))
            {
                // A separate document is used here, so _xdoc still holds IonComposition.xml until
                // DesignWizardSub.xml is loaded into it below.
                XmlDocument xdoc2 = new XmlDocument();
                xdoc2.Load(langFileName2);

                XmlNode node2 = xdoc2.SelectSingleNode("lanStrings/lang");

                _selectProduct = new NSString(((System.Xml.XmlNode)node2.Attributes["SelectWaterType"]).Value.ToString());
                // The combo shows this text until loadWaterTypesToCombobox adds its items and
                // selects one.
                this.cbFeedWaterType.StringValue = _selectProduct;
            }

            // The four charge balance strings come from DesignWizardSub.xml.
            string langFileName3 = Application.StartupPath + "lang/default/DesignWizardSub.xml";
            if (File.Exists(langFileName3))
            {
                // Loading into the shared _xdoc replaces the IonComposition.xml content read
                // earlier in this method.
                _xdoc.Load(langFileName3);

                XmlNode node = _xdoc.SelectSingleNode("lanStrings/lang");

                // Nothing catches a missing attribute here, so one absent key stops setLanguage
                // before the remaining strings are set.
                _allIons = ((System.Xml.XmlNode)node.Attributes["DesignWizard_4thTabWindow_Ions"]).Value.ToString();
                _allCations = ((System.Xml.XmlNode)node.Attributes["DesignWizard_4thTabWindow_Cations"]).Value.ToString();
                _anions = ((System.Xml.XmlNode)node.Attributes["DesignWizard_4thTabWindow_Anions"]).Value.ToString();
                _specifiedIons = ((System.Xml.XmlNode)node.Attributes["DesignWizard_4thTabWindow_Specified"]).Value.ToString();
            }
            
        }
        /// <summary>
        /// Alternative captioning from a node that the caller supplies, using the
        /// DesignWizard_4thTab keys. It covers the titles and the ion selection button, but not the
        /// ion row labels, the column captions or the charge balance strings.
        /// </summary>
        public void setLanguageNode(XmlNode node)
        {
            LanguageSupporter.changeText(lbl_title, node, "DesignWizard_4thTab_Title");
            LanguageSupporter.changeText(lbl_feedWaterInformation, node, "DesignWizard_4thTab_Subtitle1");
            LanguageSupporter.changeText(lbl_feedWaterType, node, "DesignWizard_4thTab_WaterType");
            LanguageSupporter.changeText(lbl_totalDissolvedSolid, node, "DesignWizard_4thTab_WaterType_TDS");
            LanguageSupporter.changeText(lbl_totalOsmoticPressure, node, "DesignWizard_4thTab_WaterType_TotalOsmoticPressure");
            LanguageSupporter.changeText(lbl_chargeBalance, node, "DesignWizard_4thTab_WaterType_ChargeBalance");
            LanguageSupporter.changeText(btn_balanceIonSelection, node, "DesignWizard_4thTab_WaterType_ChargeBalance_IonSelection");
            LanguageSupporter.changeText(lbl_feedWaterIonicComposition, node, "DesignWizard_4thTab_Subtitle2");
            
        }

        /// <summary>
        /// Copies an object by serializing it to JSON and deserializing a new instance of T. The
        /// result shares no objects with the input, and only the members Json.NET serializes
        /// survive the copy.
        /// </summary>
        public static T DeepCopy<T>(T other)
        {
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(other));
        }


        /// <summary>
        /// Refreshes the page from the clone. It reruns the ion balance, shows the osmotic
        /// pressure, unit, charge balance mode and ppm values, optionally rebuilds the combo, and
        /// recomputes TDS. The CaCO3 and Balanced fields are not updated here;
        /// btnBalanceIon_Clicked follows with setBalancedPPM for the Balanced column.
        /// </summary>
        public void updateProjectInfo( bool updateCombo = true)
        {
            QCalculate c = new QCalculate();
            // The clone is passed by ref here too, so later reads go through the field in case the
            // call replaced the object.
            c.startIonbanceCalculate(ref this._cloneProject);
           
            // The unit passed here is the clone's, whereas the selection handler passes
            // _refProject's unit.
            txt_top.DoubleValue = Q_Conversion.pressureChangeForPrint(this._cloneProject.FeedWaterSource.TotalOsmoticPressure, this._cloneProject.nowUnit.Pressure, false);
            // Sets the unit label from the clone's unit, where setProject set it from
            // _refProject's unit.
            lbl_topUnit.Cell.Title = _cloneProject.nowUnit.Pressure.ToString();
            // Overwritten by SumTDS at the end of this method.
            txt_tds.DoubleValue = this._cloneProject.FeedWaterSource.TotalDissolvedSolid;

            // Same fallback as in the selection handler: the enum name stays when no case matches.
            txt_cb.Text = (this._cloneProject.FeedWaterSource.ChargeBalance).ToString();
            switch (this._cloneProject.FeedWaterSource.ChargeBalance)
            {
                case ChargeBalanceType.AllAnions:
                    txt_cb.Text = _anions;
                    break;
                case ChargeBalanceType.AllCations:
                    txt_cb.Text = _allCations;
                    break;
                case ChargeBalanceType.AllIons:
                    txt_cb.Text = _allIons;
                    break;
                case ChargeBalanceType.SpecifiedIons:
                    txt_cb.Text = _specifiedIons;
                    break;

            }


            // The ppm fields take the clone's stored values and replace whatever was typed. The
            // CaCO3 fields keep their previous values.
            txt_NH4ppm.Text = this._cloneProject.FeedWaterSource.WaterType.NH4.ppm.ToString();

            txt_Nappm.Text = this._cloneProject.FeedWaterSource.WaterType.Na.ppm.ToString();

            txt_Kppm.Text = this._cloneProject.FeedWaterSource.WaterType.K.ppm.ToString();


            txt_Mgppm.Text =this._cloneProject.FeedWaterSource.WaterType.Mg.ppm.ToString();



            txt_Cappm.Text =this._cloneProject.FeedWaterSource.WaterType.Ca.ppm.ToString();


            txt_Srppm.Text =this._cloneProject.FeedWaterSource.WaterType.Sr.ppm.ToString();


            txt_Bappm.Text = this._cloneProject.FeedWaterSource.WaterType.Ba.ppm.ToString();


            txt_Fppm.Text = this._cloneProject.FeedWaterSource.WaterType.F.ppm.ToString();


            txt_Clppm.Text = this._cloneProject.FeedWaterSource.WaterType.Cl.ppm.ToString();


            txt_SO4ppm.Text =this._cloneProject.FeedWaterSource.WaterType.SO4.ppm.ToString();


            txt_NO3ppm.Text = this._cloneProject.FeedWaterSource.WaterType.NO3.ppm.ToString();


            txt_CO3ppm.Text = this._cloneProject.FeedWaterSource.WaterType.CO3.ppm.ToString();


            txt_HCO3ppm.Text =this._cloneProject.FeedWaterSource.WaterType.HCO3.ppm.ToString();


            txt_Bppm.Text =this._cloneProject.FeedWaterSource.WaterType.B.ppm.ToString();


            txt_Brppm.Text =this._cloneProject.FeedWaterSource.WaterType.Br.ppm.ToString();


            txt_SiO2ppm.Text = this._cloneProject.FeedWaterSource.WaterType.SiO2.ppm.ToString();


            txt_Feppm.Text = this._cloneProject.FeedWaterSource.WaterType.Fe.ppm.ToString();


            txt_PO4ppm.Text =this._cloneProject.FeedWaterSource.WaterType.PO4.ppm.ToString();

            // Rebuilding preselects the water type recorded on the parent's project, not the name
            // typed into the combo.
            if (updateCombo == true)
            {
                loadWaterTypesToCombobox();
            }

			// TDS is recomputed from the ppm fields just written.
			SumTDS();
		}


        /// <summary>
        /// Stores the page into the real project. It builds a new water type from the combo text
        /// and ppm fields, makes it _refProject's feed water, updates or adds the same-named entry
        /// in the parent's list and has the parent save that list. Finally it copies the charge
        /// balance settings from the clone.
        /// </summary>
        internal void save()
        {
            // Making the combo the first responder ends editing in whichever text field has focus,
            // so the typed value is committed before DoubleValue is read below.
            this.cbFeedWaterType.BecomeFirstResponder();
            // A fresh object is built from the fields, so nothing from the clone's water type
            // except what the fields show reaches the project.
            waterType ws = new waterType();

            // The name comes from the combo text, so a name typed there that matches no entry
            // creates a new list entry below.
            ws.Name =this.cbFeedWaterType.StringValue;
            ws.NH4.ppm = txt_NH4ppm.DoubleValue;
            ws.Na.ppm = txt_Nappm.DoubleValue;
            ws.K.ppm = txt_Kppm.DoubleValue;
            ws.Mg.ppm = txt_Mgppm.DoubleValue;
            ws.Ca.ppm = txt_Cappm.DoubleValue;
            ws.Sr.ppm = txt_Srppm.DoubleValue;
            ws.Ba.ppm = txt_Bappm.DoubleValue;
            ws.F.ppm = txt_Fppm.DoubleValue;
            ws.Cl.ppm = txt_Clppm.DoubleValue;
            ws.SO4.ppm = txt_SO4ppm.DoubleValue;
            ws.NO3.ppm = txt_NO3ppm.DoubleValue;
            ws.CO3.ppm = txt_CO3ppm.DoubleValue;
            ws.HCO3.ppm = txt_HCO3ppm.DoubleValue;
            ws.B.ppm = txt_Bppm.DoubleValue;
            ws.Br.ppm = txt_Brppm.DoubleValue;
            ws.SiO2.ppm = txt_SiO2ppm.DoubleValue;
            ws.Fe.ppm = txt_Feppm.DoubleValue;
            ws.PO4.ppm = txt_PO4ppm.DoubleValue;
			// TDS is stored as 0 here, and again on the list entry, rather than the sum shown in
			// txt_tds.
			ws.TDS.ppm = 0;

            this._refProject.FeedWaterSource.WaterType = ws;

            // An entry with the same name is updated in place; otherwise the new object is
            // appended. In both cases the whole list is then handed to the parent's
            // saveWaterTypeDataToBinary.
            if (this._parent._Project.editWaterTypeList.Where(x => x.Name == ws.Name).Count() > 0)
            {
                // The lookup repeats the name test with the combo's StringValue, which is the
                // string just stored in ws.Name.
                waterType wt = (from n in this._parent._Project.editWaterTypeList
                                where n.Name == this.cbFeedWaterType.StringValue
                                select n).First();

                // A matched entry of any Type is switched to enumWaterType.USerDefine.
                wt.Type = enumWaterType.USerDefine;
				wt.TDS.ppm = 0;
                // Only Type, TDS and IonList are replaced, so the entry keeps its other members,
                // such as No.
                wt.IonList = ws.IonList;
                _parent.saveWaterTypeDataToBinary(_parent._Project.editWaterTypeList);

            }
            else
            {

                // A new entry is marked user defined in the same way as an updated one.
                ws.Type = enumWaterType.USerDefine;

				ws.TDS.ppm = 0;

                // The list grows by one entry, and the parent stores the complete list right
                // after.
                this._parent._Project.editWaterTypeList.Add(ws);

                this._parent.saveWaterTypeDataToBinary(_parent._Project.editWaterTypeList);

            }

            // Of the clone's state, only the charge balance mode and the five specified-ion
            // settings are copied to _refProject here.
            this._refProject.FeedWaterSource.ChargeBalance = this._cloneProject.FeedWaterSource.ChargeBalance;
            this._refProject.FeedWaterSource.SpecifiedIons_Sodium = this._cloneProject.FeedWaterSource.SpecifiedIons_Sodium;
            this._refProject.FeedWaterSource.SpecifiedIons_Calcium = this._cloneProject.FeedWaterSource.SpecifiedIons_Calcium;
            this._refProject.FeedWaterSource.SpecifiedIons_Sulfate = this._cloneProject.FeedWaterSource.SpecifiedIons_Sulfate;
            this._refProject.FeedWaterSource.SpecifiedIons_Chloride = this._cloneProject.FeedWaterSource.SpecifiedIons_Chloride;
            this._refProject.FeedWaterSource.SpecifiedIons_Magnesium = this._cloneProject.FeedWaterSource.SpecifiedIons_Magnesium;


        }


        /// <summary>
        /// Returns the next free number: the highest No in the parent's list plus one, so 1, 2 and
        /// 5 give 6. Max throws on an empty list, and the catch then returns 1.
        /// </summary>
        private int getNewNo()
        {
            try
            {
                return  getWaterTypeList().Max(x => x.No) + 1;
            }
            catch
            {
                return 1;
            }
        }

        /// <summary>
        /// Returns the parent's list object itself, so changes through it affect editWaterTypeList
        /// directly.
        /// </summary>
        private List<waterType> getWaterTypeList()
        {
            return this._parent._Project.editWaterTypeList;
        }
    }
}
