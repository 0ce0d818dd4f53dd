/*
 * Runs an AppKit window that shows, edits and saves the ion makeup of a feed-water type. Each ion
 * has three columns: ppm, a value scaled by fW, and a balanced ppm computed by QCalculate.
 * setParent must run first: it keeps the owning ucProjectController, deep-copies its project into
 * _cloneProject and fills the type combobox. When the mouse leaves a ppm or scaled field, the
 * other column is converted and setBalancedPPM recalculates the clone. SumTDS then totals the
 * balanced column and recomputes osmotic pressure. Saving copies the clone into the parent project
 * and updates or appends the named entry of editWaterTypeList, which the parent then persists.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Text.RegularExpressions;
using AppKit;
using Foundation;
using SoltaVo;

namespace QuasaNor
{
    [Register("frm_feedWaterInformation")]
    public partial class frm_feedWaterInformation: NSWindow
    {
        /// <summary>
        /// Table of per-ion weights returned by Q_Functions.Molecular_weight(). Every conversion
        /// between a ppm field and its Caco3 field divides or multiplies by one of its members, so
        /// both directions depend on this single instance.
        /// </summary>
        _FW fW = Q_Functions.Molecular_weight();

        /// <summary>
        /// One XmlDocument is reused for several language files in turn, so after loadLanguageFile
        /// it holds whichever file was loaded last.
        /// </summary>
        private XmlDocument _xdoc = new XmlDocument();
        /// <summary>
        /// This instance initializer can read _appPath, declared near the end of the class, because
        /// static field initializers run before any instance is constructed.
        /// </summary>
        private string _langFile = _appPath + "lang/default/IonComposition.xml";

        /// <summary>
        /// Supplies the localized ion names that loadLanguageFile puts in front of each ion label.
        /// </summary>
        private IonNames _ionNames = new IonNames();
        private string _ionNameFile = _appPath + "lang/default/IonNames.xml";

        /// <summary>
        /// These four texts are shown in txt_cb for the four ChargeBalanceType cases. They stay
        /// empty unless DesignWizardSub.xml exists, in which case txt_cb shows an empty string.
        /// </summary>
        private string _allIons = string.Empty;
        private string _allCations = string.Empty;
        private string _anions = string.Empty;
        private string _specifiedIons = string.Empty;

        /// <summary>
        /// Holds the lang node of the most recently loaded language file; loadLanguageFile
        /// reassigns it when it moves to the combobox titles file.
        /// </summary>
        private XmlNode _node;

        private string IonComposition_msg_updated = string.Empty;
        /// <summary>
        /// Shown after a successful save; read from the IonComposition_msg_updated attribute.
        /// </summary>
        private string msg_updated = string.Empty;
        /// <summary>
        /// Warning shown when saving with no usable water-type name.
        /// </summary>
        private string WaterTypeNameIsEmpty = string.Empty;
        /// <summary>
        /// Placeholder text for the combobox. btnSave_Clicked compares the combobox text against
        /// it, so an unchanged placeholder is refused as a name.
        /// </summary>
        private string _selectWaterType = string.Empty;

        /// <summary>
        /// Set only by setParent. The selection handler, GetTOP, getNewNo, the save and balance
        /// buttons and updateProjectInfo all dereference it, so setParent must be called before the
        /// window is used.
        /// </summary>
        private ucProjectController _parent;
        /// <summary>
        /// Working copy of the parent project. setParent, GetTOP, btnBalanceIon_Clicked and the
        /// selection handler replace it with a fresh deep copy, so changes held only here are lost
        /// at those points.
        /// </summary>
        private Project _cloneProject = new Project();
        private bool _isNewMode;
        /// <summary>
        /// The ion-selection window is created together with this form and reused on every press of
        /// the balance button.
        /// </summary>
        private frm_IonSelectionController _IonSelection = new frm_IonSelectionController();

        /// <summary>
        /// Constructor used when the runtime wraps an existing native window object.
        /// </summary>
        public frm_feedWaterInformation(IntPtr handle) : base(handle)
        {
        }

        /// <summary>
        /// Constructor used when the window is loaded from a nib or storyboard archive.
        /// </summary>
        [Export("initWithCoder:")]
        public frm_feedWaterInformation(NSCoder coder) : base(coder)
        {
        }

        public frm_feedWaterInformation() : base()
        {
        }

        /// <summary>
        /// Runs after the outlets have been connected, which is why the text fields can get
        /// formatters and handlers here rather than in a constructor.
        /// </summary>
        public override void AwakeFromNib()
        {
            base.AwakeFromNib();

            // Closing the window, whether through Close() or the title bar, goes through
            // Handle_WillClose and ends the modal session.
            this.WillClose += Handle_WillClose;

            //modify textbox format.
            txt_tds.Formatter = new NumberOnlyFormatter();
            // txt_tds and txt_top only display results, so they get a formatter but no edit
            // handlers.
            txt_top.Formatter = new NumberOnlyFormatter();

            // In each ppm field, leaving it with the mouse recalculates its Caco3 twin and the
            // balance. A key-down handler moves focus to the next ion in the fixed order NH4, Na,
            // K, Mg, Ca, Sr, Ba, F, Cl, SO4, NO3, CO3, HCO3, B, Br, SiO2, Fe, PO4.
            txt_NH4ppm.Formatter = new NumberOnlyFormatter();
            txt_NH4ppm.mouseLeave += Txt_NH4ppm_MouseLeave;
            txt_NH4ppm.keyDownWithEvent += Txt_NH4ppm_KeyDownWithEvent;
            txt_Nappm.Formatter = new NumberOnlyFormatter();
            txt_Nappm.mouseLeave += Txt_Nappm_MouseLeave;
            txt_Nappm.keyDownWithEvent += Txt_Nappm_KeyDownWithEvent;
            txt_Kppm.Formatter = new NumberOnlyFormatter();
            txt_Kppm.mouseLeave += Txt_Kppm_MouseLeave;
            txt_Kppm.keyDownWithEvent += Txt_Kppm_KeyDownWithEvent;
            txt_Mgppm.Formatter = new NumberOnlyFormatter();
            txt_Mgppm.mouseLeave += Txt_Mgppm_MouseLeave;
            txt_Mgppm.keyDownWithEvent += Txt_Mgppm_KeyDownWithEvent;
            txt_Cappm.Formatter = new NumberOnlyFormatter();
            txt_Cappm.mouseLeave += Txt_Cappm_MouseLeave;
            txt_Cappm.keyDownWithEvent += Txt_Cappm_KeyDownWithEvent;
            txt_Srppm.Formatter = new NumberOnlyFormatter();
            txt_Srppm.mouseLeave += Txt_Srppm_MouseLeave;
            txt_Srppm.keyDownWithEvent += Txt_Srppm_KeyDownWithEvent;
            txt_Bappm.Formatter = new NumberOnlyFormatter();
            txt_Bappm.mouseLeave += Txt_Bappm_MouseLeave;
            txt_Bappm.keyDownWithEvent += Txt_Bappm_KeyDownWithEvent;
            txt_Fppm.Formatter = new NumberOnlyFormatter();
            txt_Fppm.mouseLeave += Txt_Fppm_MouseLeave;
            txt_Fppm.keyDownWithEvent += Txt_Fppm_KeyDownWithEvent;
            txt_Clppm.Formatter = new NumberOnlyFormatter();
            txt_Clppm.mouseLeave += Txt_Clppm_MouseLeave;
            txt_Clppm.keyDownWithEvent += Txt_Clppm_KeyDownWithEvent;
            txt_SO4ppm.Formatter = new NumberOnlyFormatter();
            txt_SO4ppm.mouseLeave += Txt_SO4ppm_MouseLeave;
            txt_SO4ppm.keyDownWithEvent += Txt_SO4ppm_KeyDownWithEvent;
            txt_NO3ppm.Formatter = new NumberOnlyFormatter();
            txt_NO3ppm.mouseLeave += Txt_NO3ppm_MouseLeave;
            txt_NO3ppm.keyDownWithEvent += Txt_NO3ppm_KeyDownWithEvent;
            txt_CO3ppm.Formatter = new NumberOnlyFormatter();
            txt_CO3ppm.mouseLeave += Txt_CO3ppm_MouseLeave;
            txt_CO3ppm.keyDownWithEvent += Txt_CO3ppm_KeyDownWithEvent;
            txt_HCO3ppm.Formatter = new NumberOnlyFormatter();
            txt_HCO3ppm.mouseLeave += Txt_HCO3ppm_MouseLeave;
            txt_HCO3ppm.keyDownWithEvent += Txt_HCO3ppm_KeyDownWithEvent;
            txt_Bppm.Formatter = new NumberOnlyFormatter();
            txt_Bppm.mouseLeave += Txt_Bppm_MouseLeave;
            txt_Bppm.keyDownWithEvent += Txt_Bppm_KeyDownWithEvent;
            txt_Brppm.Formatter = new NumberOnlyFormatter();
            txt_Brppm.mouseLeave += Txt_Brppm_MouseLeave;
            txt_Brppm.keyDownWithEvent += Txt_Brppm_KeyDownWithEvent;
            txt_SiO2ppm.Formatter = new NumberOnlyFormatter();
            txt_SiO2ppm.mouseLeave += Txt_SiO2ppm_MouseLeave;
            txt_SiO2ppm.keyDownWithEvent += Txt_SiO2ppm_KeyDownWithEvent;
            txt_Feppm.Formatter = new NumberOnlyFormatter();
            txt_Feppm.mouseLeave += Txt_Feppm_MouseLeave;
            txt_Feppm.keyDownWithEvent += Txt_Feppm_KeyDownWithEvent;
            txt_PO4ppm.Formatter = new NumberOnlyFormatter();
            // PO4 is the last field in that order, so it has a mouse-leave handler but no key
            // handler.
            txt_PO4ppm.mouseLeave += Txt_PO4ppm_MouseLeave;

            // The Caco3 column mirrors the ppm column: mouse-leave converts back to ppm and
            // rebalances, and the key handlers follow the same ion order.
            txt_NH4Caco3.Formatter = new NumberOnlyFormatter();
            txt_NH4Caco3.mouseLeave += Txt_NH4Caco3_MouseLeave;
            txt_NH4Caco3.keyDownWithEvent += Txt_NH4Caco3_KeyDownWithEvent;
            txt_NaCaco3.Formatter = new NumberOnlyFormatter();
            txt_NaCaco3.mouseLeave += Txt_NaCaco3_MouseLeave;
            txt_NaCaco3.keyDownWithEvent += Txt_NaCaco3_KeyDownWithEvent;
            txt_KCaco3.Formatter = new NumberOnlyFormatter();
            txt_KCaco3.mouseLeave += Txt_KCaco3_MouseLeave;
            txt_KCaco3.keyDownWithEvent += Txt_KCaco3_KeyDownWithEvent;
            txt_MgCaco3.Formatter = new NumberOnlyFormatter();
            txt_MgCaco3.mouseLeave += Txt_MgCaco3_MouseLeave;
            txt_MgCaco3.keyDownWithEvent += Txt_MgCaco3_KeyDownWithEvent;
            txt_CaCaco3.Formatter = new NumberOnlyFormatter();
            txt_CaCaco3.mouseLeave += Txt_CaCaco3_MouseLeave;
            txt_CaCaco3.keyDownWithEvent += Txt_CaCaco3_KeyDownWithEvent;
            txt_SrCaco3.Formatter = new NumberOnlyFormatter();
            txt_SrCaco3.mouseLeave += Txt_SrCaco3_MouseLeave;
            txt_SrCaco3.keyDownWithEvent += Txt_SrCaco3_KeyDownWithEvent;
            txt_BaCaco3.Formatter = new NumberOnlyFormatter();
            txt_BaCaco3.mouseLeave += Txt_BaCaco3_MouseLeave;
            txt_BaCaco3.keyDownWithEvent += Txt_BaCaco3_KeyDownWithEvent;
            txt_FCaco3.Formatter = new NumberOnlyFormatter();
            txt_FCaco3.mouseLeave += Txt_FCaco3_MouseLeave;
            txt_FCaco3.keyDownWithEvent += Txt_FCaco3_KeyDownWithEvent;
            txt_ClCaco3.Formatter = new NumberOnlyFormatter();
            txt_ClCaco3.mouseLeave += Txt_ClCaco3_MouseLeave;
            txt_ClCaco3.keyDownWithEvent += Txt_ClCaco3_KeyDownWithEvent;
            txt_SO4Caco3.Formatter = new NumberOnlyFormatter();
            txt_SO4Caco3.mouseLeave += Txt_SO4Caco3_MouseLeave;
            txt_SO4Caco3.keyDownWithEvent += Txt_SO4Caco3_KeyDownWithEvent;
            txt_NO3Caco3.Formatter = new NumberOnlyFormatter();
            txt_NO3Caco3.mouseLeave += Txt_NO3Caco3_MouseLeave;
            txt_NO3Caco3.keyDownWithEvent += Txt_NO3Caco3_KeyDownWithEvent;
            txt_CO3Caco3.Formatter = new NumberOnlyFormatter();
            txt_CO3Caco3.mouseLeave += Txt_CO3Caco3_MouseLeave;
            txt_CO3Caco3.keyDownWithEvent += Txt_CO3Caco3_KeyDownWithEvent;
            txt_HCO3Caco3.Formatter = new NumberOnlyFormatter();
            txt_HCO3Caco3.mouseLeave += Txt_HCO3Caco3_MouseLeave;
            txt_HCO3Caco3.keyDownWithEvent += Txt_HCO3Caco3_KeyDownWithEvent;
            txt_BCaco3.Formatter = new NumberOnlyFormatter();
            txt_BCaco3.mouseLeave += Txt_BCaco3_MouseLeave;
            txt_BCaco3.keyDownWithEvent += Txt_BCaco3_KeyDownWithEvent;
            txt_BrCaco3.Formatter = new NumberOnlyFormatter();
            txt_BrCaco3.mouseLeave += Txt_BrCaco3_MouseLeave;
            txt_BrCaco3.keyDownWithEvent += Txt_BrCaco3_KeyDownWithEvent;
            txt_SiO2Caco3.Formatter = new NumberOnlyFormatter();
            txt_SiO2Caco3.mouseLeave += Txt_SiO2Caco3_MouseLeave;
            txt_SiO2Caco3.keyDownWithEvent += Txt_SiO2Caco3_KeyDownWithEvent;
            txt_FeCaco3.Formatter = new NumberOnlyFormatter();
            txt_FeCaco3.mouseLeave += Txt_FeCaco3_MouseLeave;
            txt_FeCaco3.keyDownWithEvent += Txt_FeCaco3_KeyDownWithEvent;
            txt_PO4Caco3.Formatter = new NumberOnlyFormatter();
            // As in the ppm column, PO4 ends the key chain and only has a mouse-leave handler.
            txt_PO4Caco3.mouseLeave += Txt_PO4Caco3_MouseLeave;

            //amount of balanced ions
            txt_NH4Balanced.Formatter = new NumberOnlyFormatter();
            // The balanced fields only receive values from setBalancedPPM and the selection
            // handler, so they get formatters but no handlers.
            txt_NaBalanced.Formatter = new NumberOnlyFormatter();
            txt_KBalanced.Formatter = new NumberOnlyFormatter();
            txt_MgBalanced.Formatter = new NumberOnlyFormatter();
            txt_CaBalanced.Formatter = new NumberOnlyFormatter();
            txt_SrBalanced.Formatter = new NumberOnlyFormatter();
            txt_BaBalanced.Formatter = new NumberOnlyFormatter();
            txt_FBalanced.Formatter = new NumberOnlyFormatter();
            txt_ClBalanced.Formatter = new NumberOnlyFormatter();
            txt_SO4Balanced.Formatter = new NumberOnlyFormatter();
            txt_NO3Balanced.Formatter = new NumberOnlyFormatter();
            txt_CO3Balanced.Formatter = new NumberOnlyFormatter();
            txt_HCO3Balanced.Formatter = new NumberOnlyFormatter();
            txt_BBalanced.Formatter = new NumberOnlyFormatter();
            txt_BrBalanced.Formatter = new NumberOnlyFormatter();
            txt_SiO2Balanced.Formatter = new NumberOnlyFormatter();
            txt_FeBalanced.Formatter = new NumberOnlyFormatter();
            txt_PO4Balanced.Formatter = new NumberOnlyFormatter();

            //load language file.
            loadLanguageFile();
        }

        /// <summary>
        /// Fills labels and message strings from XML files under _appPath. Each file is optional
        /// and is skipped if absent. Inside a file that exists, a missing attribute makes
        /// Attributes[...] return null and the .Value access throws, which aborts the rest of the
        /// method.
        /// </summary>
        private void loadLanguageFile()
        {
            // Each label ends up as the localized name followed by the ion symbol, for example
            // "<name> (Na)". If the names file is absent, the labels keep their nib text.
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

            if (File.Exists(_langFile))
            {
                // A null XmlResolver stops XmlDocument from fetching external resources such as
                // DTDs or entities referenced by the file.
                _xdoc.XmlResolver = null;
                _xdoc.Load(_langFile);
                // All localized strings are read as attributes of the single lanStrings/lang
                // element.
                _node = _xdoc.SelectSingleNode("lanStrings/lang");
                LanguageSupporter.changeText(lbl_feedWaterInformation, _node, "IonComposition_Title");
                LanguageSupporter.changeText(lbl_feedWaterType, _node, "IonComposition_WaterType");
                LanguageSupporter.changeText(lbl_totalDissolvedSolid, _node, "IonComposition_WaterType_TDS");
                LanguageSupporter.changeText(lbl_TotalOsmaticPressure, _node, "IonComposition_WaterType_TotalOsmoticPressure");
                LanguageSupporter.changeText(lbl_chargeBalance, _node, "IonComposition_WaterType_ChargeBalance");
                LanguageSupporter.changeText(lbl_feedWaterIonicComposition, _node, "IonComposition_WaterType_FeedIonDetail");
                LanguageSupporter.changeText(btn_save, _node, "IonComposition_SaveButton");
                LanguageSupporter.changeText(btn_cancel, _node, "IonComposition_CancelButton");
                LanguageSupporter.changeText(btn_edit, _node, "IonComposition_WaterType_EditType");
                LanguageSupporter.changeText(btn_balanceIonSelection, _node, "IonComposition_WaterType_ChargeBalance_IonSelection");
                LanguageSupporter.changeText(lbl_feedWaterIonicComposition, _node, "IonComposition_WaterType_FeedIonDetail");
                // The save button title is rebuilt from the raw attribute: CR, CRLF and LF line
                // breaks are removed and "&&" becomes "&". For example "Save&&\r\nClose" becomes
                // "Save&Close".
                btn_save.Title = Regex.Replace(_node.Attributes["IonComposition_SaveButton"].Value, "\\r\\n?|\\n", string.Empty).Replace("&&", "&");
                LanguageSupporter.changeText(btn_cancel, _node, "IonComposition_CancelButton");
                LanguageSupporter.changeText(btn_edit, _node, "IonComposition_Manage");
                LanguageSupporter.changeText(btnAddNew, _node, "IonComposition_WaterType_EditType");
                // The loaded messages are stored for later dialogs in btnSave_Clicked rather than
                // applied to controls now.
                msg_updated = _node.Attributes["IonComposition_msg_updated"].Value.ToString();
                WaterTypeNameIsEmpty = _node.Attributes["WaterTypeNameIsEmpty"].Value;

                // The combobox titles file is only read when the ion composition file exists,
                // because this check sits inside that branch.
                string comboboxTitlesFile = _appPath + "lang/default/ComboboxTitles.xml";
                if (File.Exists(comboboxTitlesFile))
                {
                    _xdoc.Load(comboboxTitlesFile);
                    _node = _xdoc.SelectSingleNode("lanStrings/lang");
                    // The same text is kept in _selectWaterType for the save-time placeholder
                    // check and shown in the combobox as its initial prompt.
                    _selectWaterType = _node.Attributes["SelectWaterType"].Value;
                    cbFeedWaterType.StringValue = _node.Attributes["SelectWaterType"].Value;
                }

                // This is also nested in the ion composition branch, so without that file the four
                // charge-balance texts stay empty.
                string designWizardFile = _appPath + "lang/default/DesignWizardSub.xml";
                if (File.Exists(designWizardFile))
                {
                    _xdoc.Load(designWizardFile);
                    // A local node is used here, so _node keeps pointing at the combobox titles
                    // element.
                    XmlNode wizardNode = _xdoc.SelectSingleNode("lanStrings/lang");
                    _allIons = wizardNode.Attributes["DesignWizard_4thTabWindow_Ions"].Value.ToString();
                    _allCations = wizardNode.Attributes["DesignWizard_4thTabWindow_Cations"].Value.ToString();
                    _anions = wizardNode.Attributes["DesignWizard_4thTabWindow_Anions"].Value.ToString();
                    _specifiedIons = wizardNode.Attributes["DesignWizard_4thTabWindow_Specified"].Value.ToString();
                }
            }
        }

        /// <summary>
        /// Every key handler below moves focus only when the event's key code is 36 and ignores all
        /// other keys. The code is compared as text, so KeyCode.ToString() must produce exactly
        /// "36". Here Fe moves to PO4, the end of the Caco3 chain.
        /// </summary>
        private void Txt_FeCaco3_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if(theEvent.KeyCode.ToString() == "36")
            {
                txt_PO4Caco3.BecomeFirstResponder();
            }
        }

        private void Txt_SiO2Caco3_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")
            {
                txt_FeCaco3.BecomeFirstResponder();
            }
        }

        private void Txt_BrCaco3_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")
            {
                txt_SiO2Caco3.BecomeFirstResponder();
            }
        }

        private void Txt_BCaco3_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")
            {
                txt_BrCaco3.BecomeFirstResponder();
            }
        }

        private void Txt_HCO3Caco3_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")
            {
                txt_BCaco3.BecomeFirstResponder();
            }
        }

        private void Txt_CO3Caco3_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")
            {
                txt_HCO3Caco3.BecomeFirstResponder();
            }
        }

        private void Txt_NO3Caco3_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")
            {
                txt_CO3Caco3.BecomeFirstResponder();
            }
        }

        private void Txt_SO4Caco3_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")
            {
                txt_NO3Caco3.BecomeFirstResponder();
            }
        }

        private void Txt_ClCaco3_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")
            {
                txt_SO4Caco3.BecomeFirstResponder();
            }
        }

        private void Txt_FCaco3_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")
            {
                txt_ClCaco3.BecomeFirstResponder();
            }
        }

        private void Txt_BaCaco3_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")
            {
                txt_FCaco3.BecomeFirstResponder();
            }
        }

        private void Txt_SrCaco3_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")
            {
                txt_BaCaco3.BecomeFirstResponder();
            }
        }

        private void Txt_CaCaco3_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")
            {
                txt_SrCaco3.BecomeFirstResponder();
            }
        }

        private void Txt_MgCaco3_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")
            {
                txt_CaCaco3.BecomeFirstResponder();
            }
        }

        private void Txt_KCaco3_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")
            {
                txt_MgCaco3.BecomeFirstResponder();
            }
        }

        private void Txt_NaCaco3_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")
            {
                txt_KCaco3.BecomeFirstResponder();
            }
        }

        /// <summary>
        /// NH4 is the first Caco3 field; from here the chain continues through Na, K, Mg and on to
        /// PO4.
        /// </summary>
        private void Txt_NH4Caco3_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")
            {
                txt_NaCaco3.BecomeFirstResponder();
            }
        }

        /// <summary>
        /// Fe moves to PO4, the end of the ppm chain; PO4 itself has no key handler.
        /// </summary>
        private void Txt_Feppm_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")
            {
                txt_PO4ppm.BecomeFirstResponder();
            }
        }

        private void Txt_SiO2ppm_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")
            {
                txt_Feppm.BecomeFirstResponder();
            }
        }

        private void Txt_Brppm_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")
            {
                txt_SiO2ppm.BecomeFirstResponder();
            }
        }

        private void Txt_Bppm_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")
            {
                txt_Brppm.BecomeFirstResponder();
            }
        }

        private void Txt_HCO3ppm_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")
            {
                txt_Bppm.BecomeFirstResponder();
            }
        }

        private void Txt_CO3ppm_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")
            {
                txt_HCO3ppm.BecomeFirstResponder();
            }
        }

        private void Txt_NO3ppm_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")
            {
                txt_CO3ppm.BecomeFirstResponder();
            }
        }

        private void Txt_SO4ppm_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")
            {
                txt_NO3ppm.BecomeFirstResponder();
            }
        }

        private void Txt_Clppm_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")
            {
                txt_SO4ppm.BecomeFirstResponder();
            }
        }

        private void Txt_Fppm_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")
            {
                txt_Clppm.BecomeFirstResponder();
            }
        }

        private void Txt_Bappm_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")
            {
                txt_Fppm.BecomeFirstResponder();
            }
        }

        private void Txt_Srppm_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")
            {
                txt_Bappm.BecomeFirstResponder();
            }
        }

        private void Txt_Cappm_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")
            {
                txt_Srppm.BecomeFirstResponder();
            }
        }

        private void Txt_Mgppm_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")
            {
                txt_Cappm.BecomeFirstResponder();
            }
        }

        private void Txt_Kppm_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")
            {
                txt_Mgppm.BecomeFirstResponder();
            }
        }

        private void Txt_Nappm_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")
            {
                txt_Kppm.BecomeFirstResponder();
            }
        }

        /// <summary>
        /// NH4 is the first ppm field; each handler above advances one ion further in the same
        /// fixed order.
        /// </summary>
        private void Txt_NH4ppm_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode.ToString() == "36")
            {
                txt_Nappm.BecomeFirstResponder();
            }
        }

        /// <summary>
        /// Ends the application's current modal session when the window closes, so a
        /// RunModalForWindow call that opened this window returns.
        /// </summary>
        private void Handle_WillClose(object sender, EventArgs e)
        {
            NSApplication.SharedApplication.StopModal();
        }

        /// <summary>
        /// Loads the chosen stored water type into every field. This handler changes the real
        /// parent project, not only the clone: it sets its feed water type and reruns its
        /// ion-balance calculation.
        /// </summary>
        private void CbFeedWaterType_SelectionChanged(object sender, EventArgs e)
        {
            cbFeedWaterType.SelectItem(cbFeedWaterType.SelectedIndex);

            // The combobox item text is the only key used to find the type, so water types are
            // matched by exact, case-sensitive name.
            string typename = cbFeedWaterType.SelectedValue.ToString();
            // First() throws InvalidOperationException if no entry has this name. With duplicate
            // names, the first entry in list order wins.
            waterType selWaterType = _parent._Project.editWaterTypeList.Where(x => x.Name == typename).First();
            // This assignment and the calculation that follows act on _parent._Project itself,
            // which is why the osmotic pressure below can be read straight from the parent.
            _parent._Project.FeedWaterSource.WaterType = selWaterType;
            QCalculate qCalculate = new QCalculate();
            qCalculate.startIonbanceCalculate(
                ref _parent._Project);

            // The pressure is converted with pressureChangeForPrint into the project's current
            // pressure unit, and lbl_topUnit shows that unit's name.
            txt_top.Text = Q_Conversion.pressureChangeForPrint(
                _parent._Project.FeedWaterSource.TotalOsmoticPressure,
                _parent._Project.nowUnit.Pressure).ToString();
            lbl_topUnit.StringValue = _parent._Project.nowUnit.Pressure.ToString();

            // The ppm fields must be filled before the Caco3 block, because those lines parse the
            // ppm fields' Text rather than the waterType values.
            txt_NH4ppm.DoubleValue = selWaterType.NH4.ppm;
            txt_Nappm.DoubleValue = selWaterType.Na.ppm;
            txt_Kppm.DoubleValue = selWaterType.K.ppm;
            txt_Mgppm.DoubleValue = selWaterType.Mg.ppm;
            txt_Cappm.DoubleValue = selWaterType.Ca.ppm;
            txt_Srppm.DoubleValue = selWaterType.Sr.ppm;
            txt_Bappm.DoubleValue = selWaterType.Ba.ppm;
            txt_Fppm.DoubleValue = selWaterType.F.ppm;
            txt_Clppm.DoubleValue = selWaterType.Cl.ppm;
            txt_SO4ppm.DoubleValue = selWaterType.SO4.ppm;
            txt_NO3ppm.DoubleValue = selWaterType.NO3.ppm;
            txt_CO3ppm.DoubleValue = selWaterType.CO3.ppm;
            txt_HCO3ppm.DoubleValue = selWaterType.HCO3.ppm;
            txt_Bppm.DoubleValue = selWaterType.B.ppm;
            txt_Brppm.DoubleValue = selWaterType.Br.ppm;
            txt_SiO2ppm.DoubleValue = selWaterType.SiO2.ppm;
            txt_Feppm.DoubleValue = selWaterType.Fe.ppm;
            txt_PO4ppm.DoubleValue = selWaterType.PO4.ppm;

            //Caco3
            txt_NH4Caco3.DoubleValue = double.Parse(txt_NH4ppm.Text) * 100 / (fW.NH4 * 2);
            // Each Caco3 value is ppm * 100 divided by fW times a per-ion factor: 2 for NH4, Na,
            // K, F, Cl, NO3, HCO3, B, Br and SiO2; 1 for Mg, Ca, Sr, Ba, Fe, SO4 and CO3; 2/3 for
            // PO4. With a hypothetical fW.Ca of 40, 120 ppm gives 300. With a hypothetical fW.Na
            // of 23, 46 ppm gives 46 * 100 / 46 = 100. double.Parse throws here if a ppm field's
            // text is not a number in the current culture.
            txt_PO4Caco3.DoubleValue = double.Parse(txt_PO4ppm.Text) * 100 / (fW.PO4 * 2 / 3);
            txt_FeCaco3.DoubleValue = double.Parse(txt_Feppm.Text) * 100 / fW.Fe;
            txt_SiO2Caco3.DoubleValue = double.Parse(txt_SiO2ppm.Text) * 100 / (fW.SiO2 * 2);
            txt_BrCaco3.DoubleValue = double.Parse(txt_Brppm.Text) * 100 / (fW.Br * 2);
            txt_BCaco3.DoubleValue = double.Parse(txt_Bppm.Text) * 100 / (fW.B * 2);
            txt_CO3Caco3.DoubleValue = double.Parse(txt_CO3ppm.Text) * 100 / fW.CO3;
            txt_NO3Caco3.DoubleValue = double.Parse(txt_NO3ppm.Text) * 100 / (fW.NO3 * 2);
            txt_SO4Caco3.DoubleValue = double.Parse(txt_SO4ppm.Text) * 100 / fW.SO4;
            txt_HCO3Caco3.DoubleValue = double.Parse(txt_HCO3ppm.Text) * 100 / (fW.HCO3 * 2);
            txt_ClCaco3.DoubleValue = double.Parse(txt_Clppm.Text) * 100 / (fW.Cl * 2);
            txt_FCaco3.DoubleValue = double.Parse(txt_Fppm.Text) * 100 / (fW.F * 2);
            txt_BaCaco3.DoubleValue = double.Parse(txt_Bappm.Text) * 100 / fW.Ba;
            txt_SrCaco3.DoubleValue = double.Parse(txt_Srppm.Text) * 100 / fW.Sr;
            txt_CaCaco3.DoubleValue = double.Parse(txt_Cappm.Text) * 100 / fW.Ca;
            txt_MgCaco3.DoubleValue = double.Parse(txt_Mgppm.Text) * 100 / fW.Mg;
            txt_KCaco3.DoubleValue = double.Parse(txt_Kppm.Text) * 100 / (fW.K * 2);
            txt_NaCaco3.DoubleValue = double.Parse(txt_Nappm.Text) * 100 / (fW.Na * 2);

            
            // The clone is rebuilt from the parent project after the calculation above, so it
            // starts out holding the freshly balanced state.
            _cloneProject = DeepCopy(_parent._Project);

            _cloneProject.FeedWaterSource.WaterType = selWaterType;
            _cloneProject.FeedWaterSource.WaterType.Name = typename;
            QCalculate qClone = new QCalculate();
            // The balanced column is then filled from the clone's project-level BalancedPPM.
            // setBalancedPPM instead reads the per-ion BalancedPPM of the water type.
            qClone.startIonbanceCalculate(
            ref _cloneProject);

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

            // Only the four listed ChargeBalanceType values change txt_cb; any other value leaves
            // the previous text in place.
            switch (_parent._Project.FeedWaterSource.ChargeBalance)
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


            //sumTDS
            SumTDS();
            
        }

        /// <summary>
        /// Returns the osmotic pressure for what the ppm fields show now, without saving anything.
        /// It builds an unsaved waterType from the fields, puts it into a fresh deep copy of the
        /// parent project, runs the ion-balance calculation and converts the result to the
        /// project's pressure unit.
        /// </summary>
        private double GetTOP()
        {
            waterType selWaterType = new waterType();
            // getNewNo reads the parent's list, so the number given to this temporary type is one
            // above the highest stored number, or 1 for an empty list.
            selWaterType.No = getNewNo();
            selWaterType.Name = cbFeedWaterType.StringValue;
            selWaterType.NH4.ppm = txt_NH4ppm.DoubleValue;
            selWaterType.Na.ppm = txt_Nappm.DoubleValue;
            selWaterType.K.ppm = txt_Kppm.DoubleValue;
            selWaterType.Mg.ppm = txt_Mgppm.DoubleValue;
            selWaterType.Ca.ppm = txt_Cappm.DoubleValue;
            selWaterType.Sr.ppm = txt_Srppm.DoubleValue;
            selWaterType.Ba.ppm = txt_Bappm.DoubleValue;
            selWaterType.F.ppm = txt_Fppm.DoubleValue;
            selWaterType.Cl.ppm = txt_Clppm.DoubleValue;
            selWaterType.SO4.ppm = txt_SO4ppm.DoubleValue;
            selWaterType.NO3.ppm = txt_NO3ppm.DoubleValue;
            selWaterType.CO3.ppm = txt_CO3ppm.DoubleValue;
            selWaterType.HCO3.ppm = txt_HCO3ppm.DoubleValue;
            selWaterType.B.ppm = txt_Bppm.DoubleValue;
            selWaterType.Br.ppm = txt_Brppm.DoubleValue;
            selWaterType.SiO2.ppm = txt_SiO2ppm.DoubleValue;
            selWaterType.Fe.ppm = txt_Feppm.DoubleValue;
            selWaterType.PO4.ppm = txt_PO4ppm.DoubleValue;
            selWaterType.TDS.ppm = 0;

            // Replacing the clone here discards anything held only in _cloneProject. Because
            // SumTDS calls this method, every recalculation path ends with the clone reset to a
            // copy of the parent plus the current field values.
            _cloneProject = DeepCopy(_parent._Project);

            _cloneProject.FeedWaterSource.WaterType = selWaterType;
            _cloneProject.FeedWaterSource.WaterType.Name = cbFeedWaterType.StringValue;
            QCalculate qCalculate = new QCalculate();
            qCalculate.startIonbanceCalculate(
                ref _cloneProject);

            // The value is expressed in the project's current pressure unit, the same unit that
            // updateProjectInfo shows in lbl_topUnit.
            return Q_Conversion.pressureChangeForPrint(_cloneProject.FeedWaterSource.TotalOsmoticPressure,
                            _cloneProject.nowUnit.Pressure);
        }

        /// <summary>
        /// TDS here is the plain sum of the eighteen balanced fields as they are shown, not of the
        /// raw ppm inputs. For example, balanced Na 10 and Cl 15 with all others 0 gives 25. The
        /// osmotic pressure is then recomputed through GetTOP, which also resets _cloneProject.
        /// </summary>
        private void SumTDS()
        {
            double sumTDS = 0;

            sumTDS += txt_NH4Balanced.DoubleValue;
            sumTDS += txt_NaBalanced.DoubleValue;
            sumTDS += txt_KBalanced.DoubleValue;
            sumTDS += txt_MgBalanced.DoubleValue;
            sumTDS += txt_CaBalanced.DoubleValue;
            sumTDS += txt_SrBalanced.DoubleValue;
            sumTDS += txt_BaBalanced.DoubleValue;
            sumTDS += txt_FBalanced.DoubleValue;
            sumTDS += txt_ClBalanced.DoubleValue;
            sumTDS += txt_SO4Balanced.DoubleValue;
            sumTDS += txt_NO3Balanced.DoubleValue;
            sumTDS += txt_CO3Balanced.DoubleValue;
            sumTDS += txt_HCO3Balanced.DoubleValue;
            sumTDS += txt_BBalanced.DoubleValue;
            sumTDS += txt_BrBalanced.DoubleValue;
            sumTDS += txt_SiO2Balanced.DoubleValue;
            sumTDS += txt_FeBalanced.DoubleValue;
            sumTDS += txt_PO4Balanced.DoubleValue;

            txt_tds.DoubleValue = sumTDS;
            txt_top.DoubleValue = GetTOP();
        }

        /// <summary>
        /// Copies every ppm field into the clone's water type, reruns the ion-balance calculation
        /// on the clone and shows the per-ion balanced results. It finishes with SumTDS, which
        /// replaces the clone, so the balanced fields must be read before that call, as they are.
        /// </summary>
        private void setBalancedPPM()
        {
            // Only the ppm values are written, so the clone's other settings, such as the
            // charge-balance choice, come from its last deep copy.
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

            QCalculate qCalculate = new QCalculate();
            qCalculate.startIonbanceCalculate(
                ref _cloneProject);

            // zeroChange turns a negative zero into plain 0 so the field does not show a minus
            // sign for zero.
            txt_NH4Balanced.DoubleValue = zeroChange(_cloneProject.FeedWaterSource.WaterType.NH4.BalancedPPM);
            txt_NaBalanced.DoubleValue = zeroChange(_cloneProject.FeedWaterSource.WaterType.Na.BalancedPPM);
            txt_KBalanced.DoubleValue = zeroChange(_cloneProject.FeedWaterSource.WaterType.K.BalancedPPM);
            txt_MgBalanced.DoubleValue = zeroChange(_cloneProject.FeedWaterSource.WaterType.Mg.BalancedPPM);
            txt_CaBalanced.DoubleValue = zeroChange(_cloneProject.FeedWaterSource.WaterType.Ca.BalancedPPM);
            txt_SrBalanced.DoubleValue = zeroChange(_cloneProject.FeedWaterSource.WaterType.Sr.BalancedPPM);
            txt_BaBalanced.DoubleValue = zeroChange(_cloneProject.FeedWaterSource.WaterType.Ba.BalancedPPM);
            txt_FBalanced.DoubleValue = zeroChange(_cloneProject.FeedWaterSource.WaterType.F.BalancedPPM);
            txt_ClBalanced.DoubleValue = zeroChange(_cloneProject.FeedWaterSource.WaterType.Cl.BalancedPPM);
            txt_SO4Balanced.DoubleValue = zeroChange(_cloneProject.FeedWaterSource.WaterType.SO4.BalancedPPM);
            txt_NO3Balanced.DoubleValue = zeroChange(_cloneProject.FeedWaterSource.WaterType.NO3.BalancedPPM);
            txt_CO3Balanced.DoubleValue = zeroChange(_cloneProject.FeedWaterSource.WaterType.CO3.BalancedPPM);
            txt_HCO3Balanced.DoubleValue = zeroChange(_cloneProject.FeedWaterSource.WaterType.HCO3.BalancedPPM);
            txt_BBalanced.DoubleValue = zeroChange(_cloneProject.FeedWaterSource.WaterType.B.BalancedPPM);
            txt_BrBalanced.DoubleValue = zeroChange(_cloneProject.FeedWaterSource.WaterType.Br.BalancedPPM);
            txt_SiO2Balanced.DoubleValue = zeroChange(_cloneProject.FeedWaterSource.WaterType.SiO2.BalancedPPM);
            txt_FeBalanced.DoubleValue = zeroChange(_cloneProject.FeedWaterSource.WaterType.Fe.BalancedPPM);
            txt_PO4Balanced.DoubleValue = zeroChange(_cloneProject.FeedWaterSource.WaterType.PO4.BalancedPPM);

            // A small negative PO4 result is not exactly zero, so zeroChange keeps it. If the
            // field then formats it as "-0.00", for example -0.001, the text is forced to "0" so
            // neither the display nor SumTDS gets a negative value.
            if (txt_PO4Balanced.Text == "-0.00")
            {
                txt_PO4Balanced.Text = "0";
            }

            // SumTDS reads the balanced fields just written, so it must come after them.
            SumTDS();
        }

        /// <summary>
        /// Returns 0.0 whenever value equals zero. Since -0.0 == 0 is true for doubles, this drops
        /// the sign of a negative zero. Every other value, including tiny negatives such as -0.001,
        /// passes through unchanged.
        /// </summary>
        private double zeroChange(double value)
        {
            double v = 0.0;
            if (value == 0)
            {
                return v;
            }
            return value;
        }

        /// <summary>
        /// Each Caco3 mouse-leave handler reverses the selection handler's formula: ppm = Caco3 /
        /// 100 * (fW times the same per-ion factor), then rebalances. Text that is empty or not a
        /// number makes double.Parse throw, and the empty catch then skips both the conversion and
        /// the rebalance.
        /// </summary>
        private void Txt_NH4Caco3_MouseLeave(BobsTextField textField)
        {
            try
            {
                // With a hypothetical fW.NH4 of 18, a Caco3 value of 50 gives 50 / 100 * 36 = 18
                // ppm.
                txt_NH4ppm.DoubleValue = double.Parse(txt_NH4Caco3.Text) / 100 * (fW.NH4 * 2);
                setBalancedPPM();
            }
            catch
            {;
            }
        }

        private void Txt_PO4Caco3_MouseLeave(BobsTextField textField)
        {
            try
            {
                // PO4 uses two thirds of its weight. With a hypothetical fW.PO4 of 90, a Caco3
                // value of 100 gives 100 / 100 * 60 = 60 ppm.
                txt_PO4ppm.DoubleValue = double.Parse(txt_PO4Caco3.Text) / 100 * (fW.PO4 * 2 / 3);
                setBalancedPPM();
            }
            catch
            {;
            }
        }

        private void Txt_FeCaco3_MouseLeave(BobsTextField textField)
        {
            try
            {

                // Fe is converted with factor 1, like the alkaline-earth ions, not 2.
                txt_Feppm.DoubleValue = double.Parse(txt_FeCaco3.Text) / 100 * fW.Fe;
                setBalancedPPM();
            }
            catch
            {;
            }
        }

        private void Txt_SiO2Caco3_MouseLeave(BobsTextField textField)
        {
            try
            {

                // SiO2 uses factor 2, the same as the single-factor anions.
                txt_SiO2ppm.DoubleValue = double.Parse(txt_SiO2Caco3.Text) / 100 * (fW.SiO2 * 2);
                setBalancedPPM();
            }
            catch
            {;
            }
        }

        private void Txt_BrCaco3_MouseLeave(BobsTextField textField)
        {
            try
            {

                txt_Brppm.DoubleValue = double.Parse(txt_BrCaco3.Text) / 100 * (fW.Br * 2);
                setBalancedPPM();
            }
            catch
            {;
            }
        }

        private void Txt_BCaco3_MouseLeave(BobsTextField textField)
        {
            try
            {

                txt_Bppm.DoubleValue = double.Parse(txt_BCaco3.Text) / 100 * (fW.B * 2);
                setBalancedPPM();
            }
            catch
            {;
            }
        }

        private void Txt_HCO3Caco3_MouseLeave(BobsTextField textField)
        {
            try
            {

                txt_HCO3ppm.DoubleValue = double.Parse(txt_HCO3Caco3.Text) / 100 * (fW.HCO3 * 2);
                setBalancedPPM();
            }
            catch
            {;
            }
        }

        private void Txt_CO3Caco3_MouseLeave(BobsTextField textField)
        {
            try
            {

                // CO3 and SO4 use factor 1, while HCO3 and NO3 above and below use 2.
                txt_CO3ppm.DoubleValue = double.Parse(txt_CO3Caco3.Text) / 100 * fW.CO3;
                setBalancedPPM();
            }
            catch
            {;
            }
        }

        private void Txt_NO3Caco3_MouseLeave(BobsTextField textField)
        {
            try
            {

                txt_NO3ppm.DoubleValue = double.Parse(txt_NO3Caco3.Text) / 100 * (fW.NO3 * 2);
                setBalancedPPM();
            }
            catch
            {;
            }
        }

        private void Txt_SO4Caco3_MouseLeave(BobsTextField textField)
        {
            try
            {

                txt_SO4ppm.DoubleValue = double.Parse(txt_SO4Caco3.Text) / 100 * fW.SO4;
                setBalancedPPM();
            }
            catch
            {;
            }
        }

        private void Txt_ClCaco3_MouseLeave(BobsTextField textField)
        {
            try
            {

                txt_Clppm.DoubleValue = double.Parse(txt_ClCaco3.Text) / 100 * (fW.Cl * 2);
                setBalancedPPM();
            }
            catch
            {;
            }
        }

        private void Txt_FCaco3_MouseLeave(BobsTextField textField)
        {
            try
            {

                txt_Fppm.DoubleValue = double.Parse(txt_FCaco3.Text) / 100 * (fW.F * 2);
                setBalancedPPM();
            }
            catch
            {;
            }
        }

        private void Txt_BaCaco3_MouseLeave(BobsTextField textField)
        {
            try
            {

                // Ba, Sr, Ca and Mg all convert with the plain weight (factor 1).
                txt_Bappm.DoubleValue = double.Parse(txt_BaCaco3.Text) / 100 * (fW.Ba);
                setBalancedPPM();
            }
            catch
            {;
            }
        }

        private void Txt_SrCaco3_MouseLeave(BobsTextField textField)
        {
            try
            {

                txt_Srppm.DoubleValue = double.Parse(txt_SrCaco3.Text) / 100 * (fW.Sr);
                setBalancedPPM();
            }
            catch
            {;
            }
        }

        private void Txt_CaCaco3_MouseLeave(BobsTextField textField)
        {
            try
            {

                txt_Cappm.DoubleValue = double.Parse(txt_CaCaco3.Text) / 100 * fW.Ca;
                setBalancedPPM();
            }
            catch
            {;
            }
        }

        private void Txt_MgCaco3_MouseLeave(BobsTextField textField)
        {
            try
            {

                txt_Mgppm.DoubleValue = double.Parse(txt_MgCaco3.Text) / 100 * fW.Mg;
                setBalancedPPM();
            }
            catch
            {;
            }
        }

        private void Txt_KCaco3_MouseLeave(BobsTextField textField)
        {
            try
            {

                txt_Kppm.DoubleValue = double.Parse(txt_KCaco3.Text) / 100 * (fW.K * 2);
                setBalancedPPM();
            }
            catch
            {;
            }
        }

        private void Txt_NaCaco3_MouseLeave(BobsTextField textField)
        {
            try
            {

                txt_Nappm.DoubleValue = double.Parse(txt_NaCaco3.Text) / 100 * (fW.Na * 2);
                setBalancedPPM();
            }
            catch
            {;
            }
        }

        /// <summary>
        /// Each ppm mouse-leave handler recomputes its Caco3 twin with the same formula as the
        /// selection handler, then rebalances. Division by a zero weight would give infinity or NaN
        /// rather than throw, so only unparsable text reaches the empty catch.
        /// </summary>
        private void Txt_NH4ppm_MouseLeave(BobsTextField textField)
        {
            try
            {
                // With a hypothetical fW.NH4 of 18, 36 ppm gives 36 * 100 / 36 = 100.
                txt_NH4Caco3.DoubleValue = double.Parse(txt_NH4ppm.Text) * 100 / (fW.NH4 * 2);
                setBalancedPPM();
            }
            catch
            {;
            }
        }

        private void Txt_PO4ppm_MouseLeave(BobsTextField textField)
        {
            try
            {
                // With a hypothetical fW.PO4 of 90, 60 ppm gives 60 * 100 / 60 = 100, the inverse
                // of the Caco3 example above.
                txt_PO4Caco3.DoubleValue = double.Parse(txt_PO4ppm.Text) * 100 / (fW.PO4 * 2 / 3);
                setBalancedPPM();
            }
            catch
            {;
            }
        }

        private void Txt_Feppm_MouseLeave(BobsTextField textField)
        {
            try
            {

                txt_FeCaco3.DoubleValue = double.Parse(txt_Feppm.Text) * 100 / fW.Fe;
                setBalancedPPM();
            }
            catch
            {;
            }
        }

        private void Txt_SiO2ppm_MouseLeave(BobsTextField textField)
        {
            try
            {

                txt_SiO2Caco3.DoubleValue = double.Parse(txt_SiO2ppm.Text) * 100 / (fW.SiO2 * 2);
                setBalancedPPM();
            }
            catch
            {;
            }
        }

        private void Txt_Brppm_MouseLeave(BobsTextField textField)
        {
            try
            {

                txt_BrCaco3.DoubleValue = double.Parse(txt_Brppm.Text) * 100 / (fW.Br * 2);
                setBalancedPPM();
            }
            catch
            {;
            }
        }

        private void Txt_Bppm_MouseLeave(BobsTextField textField)
        {
            try
            {
                txt_BCaco3.DoubleValue = double.Parse(txt_Bppm.Text) * 100 / (fW.B * 2);
                setBalancedPPM();
            }
            catch
            {;
            }
        }

        private void Txt_CO3ppm_MouseLeave(BobsTextField textField)
        {
            try
            {

                txt_CO3Caco3.DoubleValue = double.Parse(txt_CO3ppm.Text) * 100 / fW.CO3;
                setBalancedPPM();
            }
            catch
            {;
            }
        }

        private void Txt_NO3ppm_MouseLeave(BobsTextField textField)
        {
            try
            {

                txt_NO3Caco3.DoubleValue = double.Parse(txt_NO3ppm.Text) * 100 / (fW.NO3 * 2);
                setBalancedPPM();
            }
            catch
            {;
            }
        }

        private void Txt_SO4ppm_MouseLeave(BobsTextField textField)
        {
            try
            {

                txt_SO4Caco3.DoubleValue = double.Parse(txt_SO4ppm.Text) * 100 / fW.SO4;
                setBalancedPPM();
            }
            catch
            {;
            }
        }

        private void Txt_HCO3ppm_MouseLeave(BobsTextField textField)
        {
            try
            {

                txt_HCO3Caco3.DoubleValue = double.Parse(txt_HCO3ppm.Text) * 100 / (fW.HCO3 * 2);
                setBalancedPPM();
            }
            catch
            {;
            }
        }

        private void Txt_Clppm_MouseLeave(BobsTextField textField)
        {
            try
            {

                txt_ClCaco3.DoubleValue = double.Parse(txt_Clppm.Text) * 100 / (fW.Cl * 2);
                setBalancedPPM();
            }
            catch
            {;
            }
        }

        private void Txt_Fppm_MouseLeave(BobsTextField textField)
        {
            try
            {

                txt_FCaco3.DoubleValue = double.Parse(txt_Fppm.Text) * 100 / (fW.F * 2);
                setBalancedPPM();
            }
            catch
            {;
            }
        }

        private void Txt_Bappm_MouseLeave(BobsTextField textField)
        {
            try
            {

                // Ba divides by its plain weight; the parentheses do not change the result.
                txt_BaCaco3.DoubleValue = double.Parse(txt_Bappm.Text) * 100 / (fW.Ba);
                setBalancedPPM();
            }
            catch
            {;
            }
        }

        private void Txt_Srppm_MouseLeave(BobsTextField textField)
        {
            try
            {
                txt_SrCaco3.DoubleValue = double.Parse(txt_Srppm.Text) * 100 / (fW.Sr);
                setBalancedPPM();
            }
            catch
            {;
            }
        }

        private void Txt_Cappm_MouseLeave(BobsTextField textField)
        {
            try
            {
                txt_CaCaco3.DoubleValue = double.Parse(txt_Cappm.Text) * 100 / fW.Ca;
                setBalancedPPM();
            }
            catch
            {;
            }
        }

        private void Txt_Mgppm_MouseLeave(BobsTextField textField)
        {
            try
            {
                txt_MgCaco3.DoubleValue = double.Parse(txt_Mgppm.Text) * 100 / fW.Mg;
                setBalancedPPM();
            }
            catch
            {;
            }
        }

        private void Txt_Kppm_MouseLeave(BobsTextField textField)
        {
            try
            {
                txt_KCaco3.DoubleValue = double.Parse(txt_Kppm.Text) * 100 / (fW.K * 2);
                setBalancedPPM();
            }
            catch
            {;
            }
        }

        private void Txt_Nappm_MouseLeave(BobsTextField textField)
        {
            try
            {
                txt_NaCaco3.DoubleValue = double.Parse(txt_Nappm.Text) * 100 / (fW.Na * 2);
                setBalancedPPM();
            }
            catch
            {;
            }
        }

        /// <summary>
        /// Binds the window to its owning controller and rebuilds the combobox; it must run before
        /// any other method that touches _parent. It selects the entry whose name matches the
        /// project's current feed water type, or shows the placeholder text if there is no match.
        /// </summary>
        public void setParent(ucProjectController p)
        {
            // The handler is detached while the list is cleared and refilled, so that rebuilding
            // does not reload a water type into the fields.
            cbFeedWaterType.SelectionChanged -= CbFeedWaterType_SelectionChanged;
            _parent = p;
            // The clone starts out as a deep copy, so edits in this window leave the parent
            // project unchanged until btnSave_Clicked copies the clone back.
            _cloneProject = DeepCopy(_parent._Project);
            cbFeedWaterType.RemoveAll();
            // i only counts entries that were actually added, so it stays equal to the combobox
            // position. For example, with names "A", "", "B" and current type "B", "B" gets index
            // 1, not 2.
            int i = -1;
            int feedWaterTypeItemIndex = -1;
            foreach (var waterType in _parent._Project.editWaterTypeList)
            {
                // Entries with an empty name never appear in the combobox.
                if (waterType.Name == "")
                    continue;

                i++;
                cbFeedWaterType.Add(new NSString(waterType.Name));
                if (waterType.Name == _parent._Project.FeedWaterSource.WaterType.Name)
                {
                    feedWaterTypeItemIndex = i;
                }
            }
            // The handler is re-attached before the initial selection, so later selections made by
            // the user reload the fields.
            cbFeedWaterType.SelectionChanged += CbFeedWaterType_SelectionChanged;
            if (feedWaterTypeItemIndex >= 0)
            {
                cbFeedWaterType.SelectItem(feedWaterTypeItemIndex);
            }
            else
            {
                // With no matching entry, the combobox shows the prompt text; saving refuses that
                // text as a name.
                cbFeedWaterType.StringValue = _selectWaterType;
            }
        }

        /// <summary>
        /// Reruns the ion-balance calculation on the clone and refreshes the osmotic pressure, its
        /// unit label, the charge-balance text and the ppm fields from the clone. SumTDS then
        /// recomputes TDS and pressure. updateCombo is false when the caller wants to leave the
        /// combobox list as it is.
        /// </summary>
        public void updateProjectInfo(bool updateCombo = true)
        {
            QCalculate qCalculate = new QCalculate();
            qCalculate.startIonbanceCalculate(
                ref _cloneProject);

            // The clone's pressure is converted using the parent project's unit, which matches the
            // clone's unit as long as the clone was copied from the parent.
            txt_top.DoubleValue = Q_Conversion.pressureChangeForPrint(
                _cloneProject.FeedWaterSource.TotalOsmoticPressure,
                _parent._Project.nowUnit.Pressure);
            lbl_topUnit.Cell.Title = _parent._Project.nowUnit.Pressure.ToString();

            // Same mapping as in the selection handler: the charge-balance choice is read from the
            // parent project, not the clone.
            switch (_parent._Project.FeedWaterSource.ChargeBalance)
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

            // The ppm fields are written as ToString() text in the current culture. The Caco3
            // fields are not recalculated here, so they keep their previous values.
            txt_NH4ppm.Text = _cloneProject.FeedWaterSource.WaterType.NH4.ppm.ToString();
            txt_Nappm.Text = _cloneProject.FeedWaterSource.WaterType.Na.ppm.ToString();
            txt_Kppm.Text = _cloneProject.FeedWaterSource.WaterType.K.ppm.ToString();
            txt_Mgppm.Text = _cloneProject.FeedWaterSource.WaterType.Mg.ppm.ToString();
            txt_Cappm.Text = _cloneProject.FeedWaterSource.WaterType.Ca.ppm.ToString();
            txt_Srppm.Text = _cloneProject.FeedWaterSource.WaterType.Sr.ppm.ToString();
            txt_Bappm.Text = _cloneProject.FeedWaterSource.WaterType.Ba.ppm.ToString();
            txt_Fppm.Text = _cloneProject.FeedWaterSource.WaterType.F.ppm.ToString();
            txt_Clppm.Text = _cloneProject.FeedWaterSource.WaterType.Cl.ppm.ToString();
            txt_SO4ppm.Text = _cloneProject.FeedWaterSource.WaterType.SO4.ppm.ToString();
            txt_NO3ppm.Text = _cloneProject.FeedWaterSource.WaterType.NO3.ppm.ToString();
            txt_CO3ppm.Text = _cloneProject.FeedWaterSource.WaterType.CO3.ppm.ToString();
            txt_HCO3ppm.Text = _cloneProject.FeedWaterSource.WaterType.HCO3.ppm.ToString();
            txt_Bppm.Text = _cloneProject.FeedWaterSource.WaterType.B.ppm.ToString();
            txt_Brppm.Text = _cloneProject.FeedWaterSource.WaterType.Br.ppm.ToString();
            txt_SiO2ppm.Text = _cloneProject.FeedWaterSource.WaterType.SiO2.ppm.ToString();
            txt_Feppm.Text = _cloneProject.FeedWaterSource.WaterType.Fe.ppm.ToString();
            txt_PO4ppm.Text = _cloneProject.FeedWaterSource.WaterType.PO4.ppm.ToString();

            if (updateCombo == true)
            {
                loadWaterTypesToCombobox();
            }

            //sumTDS
            SumTDS();
        }

        private void loadWaterTypesToCombobox()
        {
        }

        private void addWaterTypeIfNotExist()
        {
        }

        /// <summary>
        /// Resolved once per process. For example, a base directory of
        /// ".../X.app/Contents/MonoBundle/" becomes ".../X.app/Contents//Resources/data/", and the
        /// language files are looked up under that folder.
        /// </summary>
        private static string _appPath = AppDomain.CurrentDomain.BaseDirectory.Replace("MonoBundle/", "") + "/Resources/data/";

        /// <summary>
        /// Deep-copies one object to another, if possible
        /// </summary>
        public static T DeepCopy<T>(T other)
        {
            // The copy is made by a JSON round trip with Newtonsoft.Json, so only members that
            // Json.NET serializes by default survive. Objects referenced twice in the source
            // become separate objects in the copy. A null argument comes back as null.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(
                Newtonsoft.Json.JsonConvert.SerializeObject(other));
        }

        /// <summary>
        /// Returns the parent's list itself, not a copy.
        /// </summary>
        private List<waterType> getWaterTypeList()
        {
            return _parent._Project.editWaterTypeList;
        }

        /// <summary>
        /// Returns one more than the highest No in the parent's water-type list. For example,
        /// numbers 1, 2 and 5 give 6. Max throws on an empty list and a null list or parent throws
        /// as well; every such exception is caught and gives 1.
        /// </summary>
        private int getNewNo()
        {
            int newNumber = 1;
            try
            {
                var w = getWaterTypeList();
                newNumber = w.Max(x => x.No) + 1;
            }
            catch
            {
                newNumber = 1;
                return newNumber;
            }
            return newNumber;
        }

        #region button events

        /// <summary>
        /// Clears the name and all three columns so a new water type can be typed in. Nothing is
        /// stored until btnSave_Clicked, which adds a new entry if the typed name is not already in
        /// editWaterTypeList.
        /// </summary>
        partial void btnAddNew_Clicked(NSObject sender)
        {
            //Set empty editbox text
            _isNewMode = true;
            // An empty combobox text is refused by btnSave_Clicked, so a name must be typed before
            // saving.
            cbFeedWaterType.StringValue = string.Empty;
            txt_NH4ppm.DoubleValue = 0;
            txt_NH4Caco3.DoubleValue = 0;
            txt_NH4Balanced.DoubleValue = 0;
            txt_Nappm.DoubleValue = 0;
            txt_NaCaco3.DoubleValue = 0;
            txt_NaBalanced.DoubleValue = 0;
            txt_Kppm.DoubleValue = 0;
            txt_KCaco3.DoubleValue = 0;
            txt_KBalanced.DoubleValue = 0;
            txt_Mgppm.DoubleValue = 0;
            txt_MgCaco3.DoubleValue = 0;
            txt_MgBalanced.DoubleValue = 0;
            txt_Cappm.DoubleValue = 0;
            txt_CaCaco3.DoubleValue = 0;
            txt_CaBalanced.DoubleValue = 0;
            txt_Srppm.DoubleValue = 0;
            txt_SrCaco3.DoubleValue = 0;
            txt_SrBalanced.DoubleValue = 0;
            txt_Bappm.DoubleValue = 0;
            txt_BaCaco3.DoubleValue = 0;
            txt_BaBalanced.DoubleValue = 0;
            txt_Fppm.DoubleValue = 0;
            txt_FCaco3.DoubleValue = 0;
            txt_FBalanced.DoubleValue = 0;
            txt_Clppm.DoubleValue = 0;
            txt_ClCaco3.DoubleValue = 0;
            txt_ClBalanced.DoubleValue = 0;
            txt_SO4ppm.DoubleValue = 0;
            txt_SO4Caco3.DoubleValue = 0;
            txt_SO4Balanced.DoubleValue = 0;
            txt_NO3ppm.DoubleValue = 0;
            txt_NO3Caco3.DoubleValue = 0;
            txt_NO3Balanced.DoubleValue = 0;
            txt_CO3ppm.DoubleValue = 0;
            txt_CO3Caco3.DoubleValue = 0;
            txt_CO3Balanced.DoubleValue = 0;
            txt_HCO3ppm.DoubleValue = 0;
            txt_HCO3Caco3.DoubleValue = 0;
            txt_HCO3Balanced.DoubleValue = 0;
            txt_Bppm.DoubleValue = 0;
            txt_BCaco3.DoubleValue = 0;
            txt_BBalanced.DoubleValue = 0;
            txt_Brppm.DoubleValue = 0;
            txt_BrCaco3.DoubleValue = 0;
            txt_BrBalanced.DoubleValue = 0;
            txt_SiO2ppm.DoubleValue = 0;
            txt_SiO2Caco3.DoubleValue = 0;
            txt_SiO2Balanced.DoubleValue = 0;
            txt_Feppm.DoubleValue = 0;
            txt_FeCaco3.DoubleValue = 0;
            txt_FeBalanced.DoubleValue = 0;
            txt_PO4ppm.DoubleValue = 0;
            txt_PO4Caco3.DoubleValue = 0;
            txt_PO4Balanced.DoubleValue = 0;
            // Any exception from setting the pressure field is shown in a message box instead of
            // stopping the reset.
            try
            {
                txt_top.DoubleValue = 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            //sumTDS
            SumTDS();
        }

        /// <summary>
        /// Opens the ion-selection window modally so the charge-balance method can be chosen.
        /// Afterwards it refreshes the label, rebuilds the clone from the parent, rebalances with
        /// the current ppm fields and saves at once.
        /// </summary>
        [Action("btnBalanceIon_Clicked:")]
        private void btnBalanceIon_Clicked(NSObject sender)
        {
            //載入IonSelection

            _IonSelection.Window.setParent(_parent);
            // The clone is passed by reference, so the selection window works on this form's
            // variable rather than on a copy.
            _IonSelection.Window.setCloneProject(ref _cloneProject);
            // Blocks until the selection window ends its modal session; the lines below run only
            // after that.
            NSApplication.SharedApplication.RunModalForWindow(_IonSelection.Window);

            // The chosen method is read back from the parent project.
            switch (_parent._Project.FeedWaterSource.ChargeBalance)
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

            // The clone is replaced with the parent project before rebalancing, so the calculation
            // uses the project as it is after the selection window closed.
            _cloneProject = DeepCopy(_parent._Project);

            // setBalancedPPM writes the field values into the fresh clone;
            // updateProjectInfo(false) then refreshes the display without touching the combobox.
            setBalancedPPM();
            updateProjectInfo(false);
            // Saving follows automatically. If the name is missing or still the prompt,
            // btnSave_Clicked shows the warning and returns without saving.
            btnSave_Clicked(null);
        }

        /// <summary>
        /// Close() raises WillClose, so Handle_WillClose ends the modal session and whatever opened
        /// this window continues.
        /// </summary>
        partial void btnCancel_Clicked(NSObject sender)
        {
            Close();
        }

        partial void btnEdit_Clicked(NSObject sender)
        {
        }

        /// <summary>
        /// Saves the fields as a user-defined water type. It checks the name, builds a waterType
        /// from the ppm fields, makes the clone's deep copy the parent's project, and then updates
        /// the matching named list entry or appends a new one. Any exception in that block is shown
        /// and stops the save before the project is marked as changed.
        /// </summary>
        partial void btnSave_Clicked(NSObject sender)
        {
            _isNewMode = false;
            // The untouched placeholder prompt and an empty text both count as no name; in either
            // case focus returns to the combobox.
            if (cbFeedWaterType.StringValue == _selectWaterType)
            {
                MessageBox.Show(WaterTypeNameIsEmpty);
                cbFeedWaterType.BecomeFirstResponder();
                return;
            }

            if (cbFeedWaterType.StringValue == "")
            {
                MessageBox.Show(WaterTypeNameIsEmpty);
                cbFeedWaterType.BecomeFirstResponder();
                return;
            }

            // Making txt_tds the first responder ends any edit in progress in another field, so
            // its typed text is committed before the DoubleValue reads below.
            txt_tds.BecomeFirstResponder();
            try
            {
                waterType selWaterType = new waterType();
                // The number is computed before the list changes, so a new entry gets one above
                // the current highest number. An existing entry keeps its own No, because the
                // update branch does not copy No.
                selWaterType.No = getNewNo();
                selWaterType.Name = cbFeedWaterType.StringValue;
                selWaterType.NH4.ppm = txt_NH4ppm.DoubleValue;
                selWaterType.Na.ppm = txt_Nappm.DoubleValue;
                selWaterType.K.ppm = txt_Kppm.DoubleValue;
                selWaterType.Mg.ppm = txt_Mgppm.DoubleValue;
                selWaterType.Ca.ppm = txt_Cappm.DoubleValue;
                selWaterType.Sr.ppm = txt_Srppm.DoubleValue;
                selWaterType.Ba.ppm = txt_Bappm.DoubleValue;
                selWaterType.F.ppm = txt_Fppm.DoubleValue;
                selWaterType.Cl.ppm = txt_Clppm.DoubleValue;
                selWaterType.SO4.ppm = txt_SO4ppm.DoubleValue;
                selWaterType.NO3.ppm = txt_NO3ppm.DoubleValue;
                selWaterType.CO3.ppm = txt_CO3ppm.DoubleValue;
                selWaterType.HCO3.ppm = txt_HCO3ppm.DoubleValue;
                selWaterType.B.ppm = txt_Bppm.DoubleValue;
                selWaterType.Br.ppm = txt_Brppm.DoubleValue;
                selWaterType.SiO2.ppm = txt_SiO2ppm.DoubleValue;
                selWaterType.Fe.ppm = txt_Feppm.DoubleValue;
                selWaterType.PO4.ppm = txt_PO4ppm.DoubleValue;
                // TDS.ppm is stored as 0 rather than the sum shown in txt_tds.
                selWaterType.TDS.ppm = 0;



                // The clone's feed water now holds exactly the values typed in, named after the
                // combobox text.
                _cloneProject.FeedWaterSource.WaterType = selWaterType;
                _cloneProject.FeedWaterSource.WaterType.Name = cbFeedWaterType.StringValue;



                // The parent gets a deep copy, so later changes to _cloneProject do not reach the
                // saved project.
                _parent._Project = DeepCopy(_cloneProject);



                // The match is an exact, case-sensitive comparison with the combobox text. With
                // duplicate names, only the first entry is updated.
                if (_parent._Project.editWaterTypeList.Where(x => x.Name == cbFeedWaterType.StringValue).Count() > 0)
                {
                    //update
                    waterType filteredWT1 = _parent._Project.editWaterTypeList.Where(x => x.Name == cbFeedWaterType.StringValue).First();
                    // An updated entry is always marked USerDefine, even if it had a different
                    // type before.
                    filteredWT1.Type = enumWaterType.USerDefine;
                    filteredWT1.TDS.ppm = 0;

                    // The ion objects are assigned rather than copied, so the list entry and
                    // selWaterType now refer to the same ion instances.
                    filteredWT1.IonList = selWaterType.IonList;
                    filteredWT1.NH4 = selWaterType.NH4;
                    filteredWT1.Na = selWaterType.Na;
                    filteredWT1.K = selWaterType.K;
                    filteredWT1.Mg = selWaterType.Mg;
                    filteredWT1.Ca = selWaterType.Ca;
                    filteredWT1.Sr = selWaterType.Sr;
                    filteredWT1.Ba = selWaterType.Ba;
                    filteredWT1.Fe = selWaterType.Fe;
                    filteredWT1.F = selWaterType.F;
                    filteredWT1.Cl = selWaterType.Cl;
                    filteredWT1.SO4 = selWaterType.SO4;
                    filteredWT1.NO3 = selWaterType.NO3;
                    filteredWT1.CO3 = selWaterType.CO3;
                    filteredWT1.HCO3 = selWaterType.HCO3;
                    filteredWT1.B = selWaterType.B;
                    filteredWT1.Br = selWaterType.Br;
                    filteredWT1.SiO2 = selWaterType.SiO2;
                    filteredWT1.PO4 = selWaterType.PO4;

                    // The whole list is handed to the parent to write out after each update; the
                    // new-entry branch does the same.
                    _parent.saveWaterTypeDataToBinary(_parent._Project.editWaterTypeList);
                }
                else
                {
                    //new
                    selWaterType.Type = enumWaterType.USerDefine;
                    // A new entry gets the number computed at the top of the try block and is
                    // appended at the end of the list.
                    selWaterType.TDS.ppm = 0;

                    _parent._Project.editWaterTypeList.Add(selWaterType);
                    _parent.saveWaterTypeDataToBinary(_parent._Project.editWaterTypeList);
                }
            }
            catch (Exception ex)
            {
                // On failure the message is shown and the method returns, so dataChanged stays
                // unchanged and no success message appears.
                MessageBox.Show(ex.Message);
                return;
            }

            // Flags the project as modified and asks the parent to refresh its controls from the
            // project just replaced.
            _parent._Project.dataChanged = true;
            _parent.updateProjectBoxAllControls();
            // SumTDS recalculates TDS and pressure and, through GetTOP, rebuilds the clone from
            // the newly saved parent project.
            SumTDS();

            // The success message from the language file; it stays empty if that file was absent.
            MessageBox.Show(msg_updated);
        }

        [Action("changeType:")]
        private void changeType(NSObject sender)
        {
        }
        #endregion
    }
}
