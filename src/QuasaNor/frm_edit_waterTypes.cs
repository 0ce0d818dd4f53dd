/*
 * Keeps a list of named water types, each holding a total dissolved solids (TDS) value and
 * eighteen ion concentrations in two units, ppm and ppm as CaCO3. The list is the project's own
 * list, handed in through setParent. Add, edit and delete change that list in place, ask the
 * parent controller to save it, rebuild the grid through Listing, and then reset the form. Picking
 * a grid row copies that record into the fields. The three type radio buttons, through changeType,
 * decide whether the ion fields are locked, and setIonPPMData uses the chosen type to spread a TDS
 * entry over the ions. For sixteen of the ions, leaving a field with the mouse converts its value
 * into the other unit using formula weights from Q_Functions.Molecular_weight, and key code 36
 * moves focus around a fixed ring of fields.
 */
using System;

using AppKit;
using System.Xml;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using SoltaVo;
using Foundation;


namespace QuasaNor
{
    [Register("frm_edit_waterTypes")]
    public partial class frm_edit_waterTypes : NSWindow
    {
        /// <summary>
        /// The lang element read from the language file in loadLanguageFile. It stays null when
        /// that file is absent.
        /// </summary>
        XmlNode _node;
        /// <summary>
        /// The controller that owns the project; setParent fills it. Every save goes through its
        /// saveWaterTypeDataToBinary, so add, edit and delete need setParent to have run first.
        /// </summary>
        ucProjectController _parent;
        /// <summary>
        /// Mirrors the selected type radio as "nacl", "tds" or "user". setIonPPMData branches on
        /// this string rather than on the buttons, so changeType and clearControl must keep it in
        /// step with the radio states.
        /// </summary>
        String radioValue = string.Empty;

        /// <summary>
        /// Starts empty and is replaced by the project's list in setParent. From then on both names
        /// refer to the same list object, so Add, Remove and in-place edits here change the
        /// project's data before any save runs.
        /// </summary>
        List<waterType> _waterTypeList = new List<waterType>();
        
        /// <summary>
        /// Formula-weight table read by every mouse-leave conversion. setIonPPMData fetches its own
        /// table into a local variable of the same name instead of using this field.
        /// </summary>
        _FW fw = Q_Functions.Molecular_weight(); // 분자량 초기화
        bool _isTDSboxFocused = false;

        /// <summary>
        /// Table delegate from the most recent Listing call. Each call replaces it with a new
        /// delegate bound to a new data source and subscribes _delegate_Click to that new delegate.
        /// </summary>
        WaterTypeTableDelegate _delegate;

        #region 언어팩 메세지

        String SetWaterIonCompositionInfo_msg_same = string.Empty;
        String SetWaterIonCompositionInfo_msg_save = string.Empty;
        String SetWaterIonCompositionInfo_msg_modify = string.Empty;
        String SetWaterIonCompositionInfo_msg_delete = string.Empty;
        String SetWaterIonCompositionInfo_msg_enterName = string.Empty;
        
        #endregion

        /// <summary>
        /// Message texts filled from attributes of the lang element in loadLanguageFile. They keep
        /// the empty string when the language file is missing.
        /// </summary>
        String msgSave = string.Empty;
        String msgModify = string.Empty;
        String msgDelete = string.Empty;
        String msgSameWarning = string.Empty;
        String msgEnterName = string.Empty;

		/// <summary>
		/// Resource folder for the data files, derived from the assembly base directory. For
		/// example, a base of ".../App.app/Contents/MonoBundle/" loses "MonoBundle/" to give
		/// ".../App.app/Contents/", and then "/Resources/data/" is appended. The field is static,
		/// so it is computed once, before the instance paths below that build on it.
		/// </summary>
		static string _appPath = System.AppDomain.CurrentDomain.BaseDirectory.Replace("MonoBundle/", "") + "/Resources/" + "data/";

        /// <summary>
        /// Shared XmlDocument that loadLanguageFile loads the window's language file into.
        /// </summary>
        XmlDocument _xdoc = new XmlDocument();

        /// <summary>
        /// Language strings for this window. Its lang element supplies the button, label, column
        /// and message texts.
        /// </summary>
        String _langFile = _appPath + "lang/default/WaterIonCompositionInfo.xml";

        /// <summary>
        /// Ion display names, loaded from _ionNameFile and looked up by formula text such as "Na".
        /// </summary>
        IonNames _ionNames = new IonNames();
        String _ionNameFile = _appPath + "lang/default/IonNames.xml";


        
        private void Txt_TotalDisolvedsolids_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {

        }

        void Txt_TotalDisolvedsolids_MouseLeave(BobsTextField textField)
        {
            _isTDSboxFocused = false;
        }

        /// <summary>
        /// Ends the application's current modal loop when the window closes, so that a caller
        /// running this window modally gets control back. Closing a window does not by itself end a
        /// modal session started with RunModalForWindow.
        /// </summary>
        void Handle_WillClose(object sender, EventArgs e)
        {
            NSApplication.SharedApplication.StopModal();
        }

        /// <summary>
        /// Recomputes every ion field from the TDS box on each key event in that box, whatever type
        /// is selected. See setIonPPMData for the formulas used by each type.
        /// </summary>
        void Txt_TotalDisolvedsolids_KeyDown(BobsTextField textField)
        {
            _isTDSboxFocused = true;

            // Any exception from the recalculation is swallowed. A failure part way through leaves
            // the fields already written with their new values and the rest with their old ones.
            try
            {
                setIonPPMData();
            }
            catch (Exception e)
            {
                ;
            }
        }



        void Txt_SiO2Caco3_KeyDown(BobsTextField textField)
        {
        }

        void Txt_HCO3Caco3_KeyDown(BobsTextField textField)
        {
        }

        void Txt_SO4Caco3_KeyDown(BobsTextField textField)
        {
        }

        void Txt_PO4Caco3_KeyDown(BobsTextField textField)
        {

        }

        void Txt_NO3Caco3_KeyDown(BobsTextField textField)
        {
        }

        void Txt_NH4caco3_KeyDown(BobsTextField textField)
        {
        }

        void Txt_SrCaco3_KeyDown(BobsTextField textField)
        {
        }

        void Txt_CO3Caco3_KeyDown(BobsTextField textField)
        {
        }

        void Txt_SiO2ppm_KeyDown(BobsTextField textField)
        {
        }

        void Txt_NaCaco3_KeyDown(BobsTextField textField)
        {
        }

        void Txt_HCO3ppm_KeyDown(BobsTextField textField)
        {
        }

        void Txt_MgCaco3_KeyDown(BobsTextField textField)
        {
        }

        void Txt_ClCaco3_KeyDown(BobsTextField textField)
        {
        }

        void Txt_CaCaco3_KeyDown(BobsTextField textField)
        {
        }

        void Txt_BrCaco3_KeyDown(BobsTextField textField)
        {
        }

        void Txt_BaCaco3_KeyDown(BobsTextField textField)
        {
        }

        void Txt_SO4ppm_KeyDown(BobsTextField textField)
        {
        }

        void Txt_PO4ppm_KeyDown(BobsTextField textField)
        {
        }

        void Txt_NO3ppm_KeyDown(BobsTextField textField)
        {
        }

        void Txt_NH4ppm_KeyDown(BobsTextField textField)
        {
        }

        void Txt_KCaco3_KeyDown(BobsTextField textField)
        {
        }

        void Txt_FCaco3_KeyDown(BobsTextField textField)
        {
        }

        void Txt_CO3ppm_KeyDown(BobsTextField textField)
        {
        }

        void Txt_BCaco3_KeyDown(BobsTextField textField)
        {
        }

        void Txt_Srppm_KeyDown(BobsTextField textField)
        {
        }

        void Txt_Nappm_KeyDown(BobsTextField textField)
        {
        }

        void Txt_Mgppm_KeyDown(BobsTextField textField)
        {
        }

        void Txt_Feppm_KeyDown(BobsTextField textField)
        {

        }

        void Txt_Clppm_KeyDown(BobsTextField textField)
        {
        }

        void Txt_Cappm_KeyDown(BobsTextField textField)
        {
        }

        void Txt_Brppm_KeyDown(BobsTextField textField)
        {
        }

        void Txt_Bappm_KeyDown(BobsTextField textField)
        {
        }

        void Txt_Kppm_KeyDown(BobsTextField textField)
        {
        }

        void Txt_Fppm_KeyDown(BobsTextField textField)
        {
        }

        void Txt_Bppm_KeyDown(BobsTextField textField)
        {
        }


        
        /// <summary>
        /// Wraps an existing native window from its handle. No set-up happens here; AwakeFromNib
        /// does it once the outlets exist.
        /// </summary>
        public frm_edit_waterTypes(IntPtr handle) : base(handle)
        {
        }
        
        /// <summary>
        /// Used when the window is decoded from the nib. Outlets are not usable yet, so all wiring
        /// waits for AwakeFromNib.
        /// </summary>
        [Export("initWithCoder:")]
        public frm_edit_waterTypes(NSCoder coder) : base(coder)
        {
        }

        public frm_edit_waterTypes()
        {
        }

        #region Window Functions

        /// <summary>
        /// Wires every formatter and event handler once the nib's outlets are connected, then
        /// resets the form and applies the language files. The water-type list is still empty at
        /// this point; it only arrives later through setParent.
        /// </summary>
        public override void AwakeFromNib()
        {
            base.AwakeFromNib();

            // Hooks the close event so the modal loop ends with the window (see Handle_WillClose).
            this.WillClose += new EventHandler(this.Handle_WillClose);

            // The TDS box has its own three handlers. Key events drive setIonPPMData, and its
            // Return-style key-with-event handler is attached but does nothing.
            this.txt_totalDisolvedsolids.keyDownWithEvent += new BobsTextField.keyDownkeyDownWithEventHandler(this.Txt_TotalDisolvedsolids_KeyDownWithEvent);
            this.txt_totalDisolvedsolids.keyDown += new BobsTextField.keyDownHandler (this.Txt_TotalDisolvedsolids_KeyDown);
            this.txt_totalDisolvedsolids.mouseLeave += new BobsTextField.mouseLeaveHandler(this.Txt_TotalDisolvedsolids_MouseLeave);
            



            // Every ion field gets its own NumberOnlyFormatter instance, in both units and
            // including Fe and PO4, even though those two have no conversion handlers.
            this.txt_Bppm.Formatter = new NumberOnlyFormatter();
            this.txt_Fppm.Formatter = new NumberOnlyFormatter();
            this.txt_Kppm.Formatter = new NumberOnlyFormatter();
            this.txt_Bappm.Formatter = new NumberOnlyFormatter();
            this.txt_Brppm.Formatter = new NumberOnlyFormatter();
            this.txt_Cappm.Formatter = new NumberOnlyFormatter();
            this.txt_Clppm.Formatter = new NumberOnlyFormatter();
            this.txt_Mgppm.Formatter = new NumberOnlyFormatter();
            this.txt_Nappm.Formatter = new NumberOnlyFormatter();
            this.txt_Srppm.Formatter = new NumberOnlyFormatter();
            this.txt_BCaco3.Formatter = new NumberOnlyFormatter();
            this.txt_CO3ppm.Formatter = new NumberOnlyFormatter();
            this.txt_FCaco3.Formatter = new NumberOnlyFormatter();
            this.txt_KCaco3.Formatter = new NumberOnlyFormatter();
            this.txt_NH4ppm.Formatter = new NumberOnlyFormatter();
            this.txt_NO3ppm.Formatter = new NumberOnlyFormatter();
            this.txt_PO4ppm.Formatter = new NumberOnlyFormatter();
            this.txt_SO4ppm.Formatter = new NumberOnlyFormatter();
            this.txt_BaCaco3.Formatter = new NumberOnlyFormatter();
            this.txt_BrCaco3.Formatter = new NumberOnlyFormatter();
            this.txt_CaCaco3.Formatter = new NumberOnlyFormatter();
            this.txt_ClCaco3.Formatter = new NumberOnlyFormatter();
            this.txt_HCO3ppm.Formatter = new NumberOnlyFormatter();
            this.txt_MgCaco3.Formatter = new NumberOnlyFormatter();
            this.txt_NaCaco3.Formatter = new NumberOnlyFormatter();
            this.txt_SiO2ppm.Formatter = new NumberOnlyFormatter();
            this.txt_SrCaco3.Formatter = new NumberOnlyFormatter();
            this.txt_CO3Caco3.Formatter = new NumberOnlyFormatter();
            this.txt_NH4caco3.Formatter = new NumberOnlyFormatter();
            this.txt_NO3Caco3.Formatter = new NumberOnlyFormatter();
            this.txt_PO4Caco3.Formatter = new NumberOnlyFormatter();
            this.txt_SO4Caco3.Formatter = new NumberOnlyFormatter();
            this.txt_HCO3Caco3.Formatter = new NumberOnlyFormatter();
            this.txt_SiO2Caco3.Formatter = new NumberOnlyFormatter();
            this.txt_Feppm.Formatter = new NumberOnlyFormatter();
            this.txt_FeCaco3.Formatter = new NumberOnlyFormatter();


            this.txt_Bppm.keyDown += Txt_Bppm_KeyDown;
            this.txt_Fppm.keyDown += Txt_Fppm_KeyDown;
            this.txt_Kppm.keyDown += Txt_Kppm_KeyDown;
            this.txt_Bappm.keyDown += Txt_Bappm_KeyDown;
            this.txt_Brppm.keyDown += Txt_Brppm_KeyDown;
            this.txt_Cappm.keyDown += Txt_Cappm_KeyDown;
            this.txt_Clppm.keyDown += Txt_Clppm_KeyDown;
            this.txt_Feppm.keyDown += Txt_Feppm_KeyDown;
            this.txt_Mgppm.keyDown += Txt_Mgppm_KeyDown;
            this.txt_Nappm.keyDown += Txt_Nappm_KeyDown;
            this.txt_Srppm.keyDown += Txt_Srppm_KeyDown;
            this.txt_BCaco3.keyDown += Txt_BCaco3_KeyDown;
            this.txt_CO3ppm.keyDown += Txt_CO3ppm_KeyDown;
            this.txt_FCaco3.keyDown += Txt_FCaco3_KeyDown;
            this.txt_KCaco3.keyDown += Txt_KCaco3_KeyDown;
            this.txt_NH4ppm.keyDown += Txt_NH4ppm_KeyDown;
            this.txt_NO3ppm.keyDown += Txt_NO3ppm_KeyDown;
            this.txt_PO4ppm.keyDown += Txt_PO4ppm_KeyDown;
            this.txt_SO4ppm.keyDown += Txt_SO4ppm_KeyDown;
            this.txt_BaCaco3.keyDown += Txt_BaCaco3_KeyDown;
            this.txt_BrCaco3.keyDown += Txt_BrCaco3_KeyDown;
            this.txt_CaCaco3.keyDown += Txt_CaCaco3_KeyDown;
            this.txt_ClCaco3.keyDown += Txt_ClCaco3_KeyDown;
            this.txt_HCO3ppm.keyDown += Txt_HCO3ppm_KeyDown;
            this.txt_MgCaco3.keyDown += Txt_MgCaco3_KeyDown;
            this.txt_NaCaco3.keyDown += Txt_NaCaco3_KeyDown;
            this.txt_SiO2ppm.keyDown += Txt_SiO2ppm_KeyDown;
            this.txt_SrCaco3.keyDown += Txt_SrCaco3_KeyDown;
            this.txt_CO3Caco3.keyDown += Txt_CO3Caco3_KeyDown;
            this.txt_NH4caco3.keyDown += Txt_NH4caco3_KeyDown;
            this.txt_NO3Caco3.keyDown += Txt_NO3Caco3_KeyDown;
            this.txt_PO4Caco3.keyDown += Txt_PO4Caco3_KeyDown;
            this.txt_SO4Caco3.keyDown += Txt_SO4Caco3_KeyDown;
            this.txt_HCO3Caco3.keyDown += Txt_HCO3Caco3_KeyDown;
            this.txt_SiO2Caco3.keyDown += Txt_SiO2Caco3_KeyDown;

            // In any of these sixteen ppm fields, key code 36 moves focus to the next field in the
            // ring NH4, Na, K, Mg, Ca, Sr, Ba, F, Cl, SO4, NO3, CO3, HCO3, B, Br, SiO2 and back to
            // NH4. This is the same order as the labels set in loadLanguageFile. Fe and PO4 are
            // not in the ring.
            this.txt_NH4ppm.keyDownWithEvent += new BobsTextField.keyDownkeyDownWithEventHandler(this.Txt_NH4ppm_KeyDownWithEvent);
            this.txt_Nappm.keyDownWithEvent += new BobsTextField.keyDownkeyDownWithEventHandler(this.Txt_Nappm_KeyDownWithEvent);
            this.txt_Kppm.keyDownWithEvent += new BobsTextField.keyDownkeyDownWithEventHandler(this.Txt_Kppm_KeyDownWithEvent);
            this.txt_Mgppm.keyDownWithEvent += new BobsTextField.keyDownkeyDownWithEventHandler(this.Txt_Mgppm_KeyDownWithEvent);
            this.txt_Cappm.keyDownWithEvent += new BobsTextField.keyDownkeyDownWithEventHandler(this.Txt_Cappm_KeyDownWithEvent);
            this.txt_Srppm.keyDownWithEvent += new BobsTextField.keyDownkeyDownWithEventHandler(this.Txt_Srppm_KeyDownWithEvent);
            this.txt_Bappm.keyDownWithEvent += new BobsTextField.keyDownkeyDownWithEventHandler(this.Txt_Bappm_KeyDownWithEvent);
            this.txt_Fppm.keyDownWithEvent += new BobsTextField.keyDownkeyDownWithEventHandler(this.Txt_Fppm_KeyDownWithEvent);
            this.txt_Clppm.keyDownWithEvent += new BobsTextField.keyDownkeyDownWithEventHandler(this.Txt_Clppm_KeyDownWithEvent);
            this.txt_SO4ppm.keyDownWithEvent += new BobsTextField.keyDownkeyDownWithEventHandler(this.Txt_SO4ppm_KeyDownWithEvent);
            this.txt_NO3ppm.keyDownWithEvent += new BobsTextField.keyDownkeyDownWithEventHandler(this.Txt_NO3ppm_KeyDownWithEvent);
            this.txt_CO3ppm.keyDownWithEvent += new BobsTextField.keyDownkeyDownWithEventHandler(this.Txt_CO3ppm_KeyDownWithEvent);
            this.txt_HCO3ppm.keyDownWithEvent += new BobsTextField.keyDownkeyDownWithEventHandler(this.Txt_HCO3ppm_KeyDownWithEvent);
            this.txt_Bppm.keyDownWithEvent += new BobsTextField.keyDownkeyDownWithEventHandler(this.Txt_Bppm_KeyDownWithEvent);
            this.txt_Brppm.keyDownWithEvent += new BobsTextField.keyDownkeyDownWithEventHandler(this.Txt_Brppm_KeyDownWithEvent);
            this.txt_SiO2ppm.keyDownWithEvent += new BobsTextField.keyDownkeyDownWithEventHandler(this.Txt_SiO2ppm_KeyDownWithEvent);

            // Leaving a ppm field with the mouse rewrites its CaCO3 partner from it. Fe and PO4
            // get no such handler, so their two units are only ever entered independently.
            this.txt_NH4ppm.mouseLeave += new BobsTextField.mouseLeaveHandler(this.Txt_NH4ppm_MouseLeave);
            this.txt_Nappm.mouseLeave += new BobsTextField.mouseLeaveHandler(this.Txt_Nappm_MouseLeave);
            this.txt_Kppm.mouseLeave += new BobsTextField.mouseLeaveHandler(this.Txt_Kppm_MouseLeave);
            this.txt_Mgppm.mouseLeave += new BobsTextField.mouseLeaveHandler(this.Txt_Mgppm_MouseLeave);
            this.txt_Cappm.mouseLeave += new BobsTextField.mouseLeaveHandler(this.Txt_Cappm_MouseLeave);
            this.txt_Srppm.mouseLeave += new BobsTextField.mouseLeaveHandler(this.Txt_Srppm_MouseLeave);
            this.txt_Bappm.mouseLeave += new BobsTextField.mouseLeaveHandler(this.Txt_Bappm_MouseLeave);
            this.txt_Fppm.mouseLeave += new BobsTextField.mouseLeaveHandler(this.Txt_Fppm_MouseLeave);
            this.txt_Clppm.mouseLeave += new BobsTextField.mouseLeaveHandler(this.Txt_Clppm_MouseLeave);
            this.txt_SO4ppm.mouseLeave += new BobsTextField.mouseLeaveHandler(this.Txt_SO4ppm_MouseLeave);
            this.txt_NO3ppm.mouseLeave += new BobsTextField.mouseLeaveHandler(this.Txt_NO3ppm_MouseLeave);
            this.txt_CO3ppm.mouseLeave += new BobsTextField.mouseLeaveHandler(this.Txt_CO3ppm_MouseLeave);
            this.txt_HCO3ppm.mouseLeave += new BobsTextField.mouseLeaveHandler(this.Txt_HCO3ppm_MouseLeave);
            this.txt_Bppm.mouseLeave += new BobsTextField.mouseLeaveHandler(this.Txt_Bppm_MouseLeave);
            this.txt_Brppm.mouseLeave += new BobsTextField.mouseLeaveHandler(this.Txt_Brppm_MouseLeave);
            this.txt_SiO2ppm.mouseLeave += new BobsTextField.mouseLeaveHandler(this.Txt_SiO2ppm_MouseLeave);

            // The CaCO3 column has its own ring in the same ion order. It never jumps across to
            // the ppm column.
            this.txt_NH4caco3.keyDownWithEvent += new BobsTextField.keyDownkeyDownWithEventHandler(this.Txt_NH4caco3_KeyDownWithEvent);
            this.txt_NaCaco3.keyDownWithEvent += new BobsTextField.keyDownkeyDownWithEventHandler(this.Txt_NaCaco3_KeyDownWithEvent);
            this.txt_KCaco3.keyDownWithEvent += new BobsTextField.keyDownkeyDownWithEventHandler(this.Txt_KCaco3_KeyDownWithEvent);
            this.txt_MgCaco3.keyDownWithEvent += new BobsTextField.keyDownkeyDownWithEventHandler(this.Txt_MgCaco3_KeyDownWithEvent);
            this.txt_CaCaco3.keyDownWithEvent += new BobsTextField.keyDownkeyDownWithEventHandler(this.Txt_CaCaco3_KeyDownWithEvent);
            this.txt_SrCaco3.keyDownWithEvent += new BobsTextField.keyDownkeyDownWithEventHandler(this.Txt_SrCaco3_KeyDownWithEvent);
            this.txt_BaCaco3.keyDownWithEvent += new BobsTextField.keyDownkeyDownWithEventHandler(this.Txt_BaCaco3_KeyDownWithEvent);
            this.txt_FCaco3.keyDownWithEvent += new BobsTextField.keyDownkeyDownWithEventHandler(this.Txt_FCaco3_KeyDownWithEvent);
            this.txt_ClCaco3.keyDownWithEvent += new BobsTextField.keyDownkeyDownWithEventHandler(this.Txt_ClCaco3_KeyDownWithEvent);
            this.txt_SO4Caco3.keyDownWithEvent += new BobsTextField.keyDownkeyDownWithEventHandler(this.Txt_SO4Caco3_KeyDownWithEvent);
            this.txt_NO3Caco3.keyDownWithEvent += new BobsTextField.keyDownkeyDownWithEventHandler(this.Txt_NO3Caco3_KeyDownWithEvent);
            this.txt_CO3Caco3.keyDownWithEvent += new BobsTextField.keyDownkeyDownWithEventHandler(this.Txt_CO3Caco3_KeyDownWithEvent);
            this.txt_HCO3Caco3.keyDownWithEvent += new BobsTextField.keyDownkeyDownWithEventHandler(this.Txt_HCO3Caco3_KeyDownWithEvent);
            this.txt_BCaco3.keyDownWithEvent += new BobsTextField.keyDownkeyDownWithEventHandler(this.Txt_BCaco3_KeyDownWithEvent);
            this.txt_BrCaco3.keyDownWithEvent += new BobsTextField.keyDownkeyDownWithEventHandler(this.Txt_BrCaco3_KeyDownWithEvent);
            this.txt_SiO2Caco3.keyDownWithEvent += new BobsTextField.keyDownkeyDownWithEventHandler(this.Txt_SiO2Caco3_KeyDownWithEvent);

            // Leaving a CaCO3 field with the mouse rewrites its ppm partner. This is the inverse
            // of the ppm-side handler for the same ion, using the same factor.
            this.txt_NH4caco3.mouseLeave += new BobsTextField.mouseLeaveHandler(this.Txt_NH4caco3_MouseLeave);
            this.txt_NaCaco3.mouseLeave += new BobsTextField.mouseLeaveHandler(this.Txt_NaCaco3_MouseLeave);
            this.txt_KCaco3.mouseLeave += new BobsTextField.mouseLeaveHandler(this.Txt_KCaco3_MouseLeave);
            this.txt_MgCaco3.mouseLeave += new BobsTextField.mouseLeaveHandler(this.Txt_MgCaco3_MouseLeave);
            this.txt_CaCaco3.mouseLeave += new BobsTextField.mouseLeaveHandler(this.Txt_CaCaco3_MouseLeave);
            this.txt_SrCaco3.mouseLeave += new BobsTextField.mouseLeaveHandler(this.Txt_SrCaco3_MouseLeave);
            this.txt_BaCaco3.mouseLeave += new BobsTextField.mouseLeaveHandler(this.Txt_BaCaco3_MouseLeave);
            this.txt_FCaco3.mouseLeave += new BobsTextField.mouseLeaveHandler(this.Txt_FCaco3_MouseLeave);
            this.txt_ClCaco3.mouseLeave += new BobsTextField.mouseLeaveHandler(this.Txt_ClCaco3_MouseLeave);
            this.txt_SO4Caco3.mouseLeave += new BobsTextField.mouseLeaveHandler(this.Txt_SO4Caco3_MouseLeave);
            this.txt_NO3Caco3.mouseLeave += new BobsTextField.mouseLeaveHandler(this.Txt_NO3Caco3_MouseLeave);
            this.txt_CO3Caco3.mouseLeave += new BobsTextField.mouseLeaveHandler(this.Txt_CO3Caco3_MouseLeave);
            this.txt_HCO3Caco3.mouseLeave += new BobsTextField.mouseLeaveHandler(this.Txt_HCO3Caco3_MouseLeave);
            this.txt_BCaco3.mouseLeave += new BobsTextField.mouseLeaveHandler(this.Txt_BCaco3_MouseLeave);
            this.txt_BrCaco3.mouseLeave += new BobsTextField.mouseLeaveHandler(this.Txt_BrCaco3_MouseLeave);
            this.txt_SiO2Caco3.mouseLeave += new BobsTextField.mouseLeaveHandler(this.Txt_SiO2Caco3_MouseLeave);



            // Resets the form to an empty User-Define entry and then replaces label and button
            // texts. Both steps touch outlets, which is why they run here and not in a
            // constructor.
            clearControl();
            loadLanguageFile();
        }

        #region Mouse Leave 메서드들

        /// <summary>
        /// CaCO3 to ppm is value / 100 * factor. For example, a CaCO3 value of 50 with a factor of
        /// 120 gives 0.5 * 120 = 60 ppm, and Txt_SiO2ppm_MouseLeave turns 60 back into 60 * 100 /
        /// 120 = 50.
        /// </summary>
        void Txt_SiO2Caco3_MouseLeave(BobsTextField textField)
        {
            // The empty catch means a failed conversion leaves the ppm field as it was, with no
            // message to the user.
            try
            {
                // For some ions the factor doubles the formula weight and for others it uses it
                // once. Each handler in this block must keep the same factor as its mirror
                // handler in the ppm block, which divides by it.
                this.txt_SiO2ppm.DoubleValue = this.txt_SiO2Caco3.DoubleValue / 100 * (fw.SiO2 * 2);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Uses the doubled factor fw.Br * 2, the same factor Txt_Brppm_MouseLeave divides by. A
        /// CaCO3 value of 100 therefore becomes exactly 2 * fw.Br ppm.
        /// </summary>
        void Txt_BrCaco3_MouseLeave(BobsTextField textField)
        {
            try
            {
                // Division and multiplication of doubles do not throw, so this line fails only if
                // reading or writing a text field throws.
                this.txt_Brppm.DoubleValue = this.txt_BrCaco3.DoubleValue / 100 * (fw.Br * 2);
            }
            catch (Exception exc)
            {

            }
        }

        /// <summary>
        /// Uses the doubled factor fw.B * 2, the same factor as Txt_Bppm_MouseLeave and as the
        /// _b_caco3 figure in setIonPPMData.
        /// </summary>
        void Txt_BCaco3_MouseLeave(BobsTextField textField)
        {
            try
            {
                this.txt_Bppm.DoubleValue = this.txt_BCaco3.DoubleValue / 100 * (fw.B * 2);
            }
            catch (Exception exc)
            {

            }
        }

        /// <summary>
        /// Uses the doubled factor fw.HCO3 * 2, the same factor as Txt_HCO3ppm_MouseLeave and as
        /// _hco3_caco3 in setIonPPMData.
        /// </summary>
        void Txt_HCO3Caco3_MouseLeave(BobsTextField textField)
        {
            try
            {
                this.txt_HCO3ppm.DoubleValue = this.txt_HCO3Caco3.DoubleValue / 100 * (fw.HCO3 * 2);
            }
            catch (Exception exc)
            {

            }
        }

        /// <summary>
        /// CO3 is one of six ions (CO3, SO4, Ba, Sr, Ca, Mg) whose factor is the formula weight
        /// used once. The other ten conversions use twice the weight. A CaCO3 value of 100 here
        /// gives exactly fw.CO3 ppm.
        /// </summary>
        void Txt_CO3Caco3_MouseLeave(BobsTextField textField)
        {
            try
            {
                this.txt_CO3ppm.DoubleValue = this.txt_CO3Caco3.DoubleValue / 100 * (fw.CO3);
            }
            catch (Exception exc)
            {

            }
        }

        /// <summary>
        /// Uses the doubled factor fw.NO3 * 2, the same factor Txt_NO3ppm_MouseLeave divides by.
        /// </summary>
        void Txt_NO3Caco3_MouseLeave(BobsTextField textField)
        {
            try
            {
                this.txt_NO3ppm.DoubleValue = this.txt_NO3Caco3.DoubleValue / 100 * (fw.NO3 * 2);
            }
            catch (Exception exc)
            {

            }
        }

        /// <summary>
        /// Uses the single factor fw.SO4, the same factor as Txt_SO4ppm_MouseLeave and as
        /// _so4_caco3 in setIonPPMData.
        /// </summary>
        void Txt_SO4Caco3_MouseLeave(BobsTextField textField)
        {
            try
            {
                this.txt_SO4ppm.DoubleValue = this.txt_SO4Caco3.DoubleValue / 100 * (fw.SO4);
            }
            catch (Exception exc)
            {

            }
        }

        /// <summary>
        /// Uses the doubled factor fw.Cl * 2, the same factor as Txt_Clppm_MouseLeave and as the
        /// _Cl_caco3 figure in every branch of setIonPPMData.
        /// </summary>
        void Txt_ClCaco3_MouseLeave(BobsTextField textField)
        {
            try
            {
                this.txt_Clppm.DoubleValue = this.txt_ClCaco3.DoubleValue / 100 * (fw.Cl * 2);
            }
            catch (Exception exc)
            {

            }
        }

        /// <summary>
        /// Uses the doubled factor fw.F * 2, the same factor Txt_Fppm_MouseLeave divides by.
        /// </summary>
        void Txt_FCaco3_MouseLeave(BobsTextField textField)
        {
            try
            {
                this.txt_Fppm.DoubleValue = this.txt_FCaco3.DoubleValue / 100 * (fw.F * 2);
            }
            catch (Exception exc)
            {

            }
        }

        /// <summary>
        /// Uses the single factor fw.Ba, the same factor Txt_Bappm_MouseLeave divides by.
        /// </summary>
        void Txt_BaCaco3_MouseLeave(BobsTextField textField)
        {
            try
            {
                this.txt_Bappm.DoubleValue = this.txt_BaCaco3.DoubleValue / 100 * (fw.Ba);
            }
            catch (Exception exc)
            {

            }
        }

        /// <summary>
        /// Uses the single factor fw.Sr, the same factor Txt_Srppm_MouseLeave divides by.
        /// </summary>
        void Txt_SrCaco3_MouseLeave(BobsTextField textField)
        {
            try
            {
                this.txt_Srppm.DoubleValue = this.txt_SrCaco3.DoubleValue / 100 * (fw.Sr);
            }
            catch (Exception exc)
            {

            }
        }

        /// <summary>
        /// Uses the single factor fw.Ca, the same factor as Txt_Cappm_MouseLeave and as _ca_caco3
        /// in setIonPPMData.
        /// </summary>
        void Txt_CaCaco3_MouseLeave(BobsTextField textField)
        {
            try
            {
                this.txt_Cappm.DoubleValue = this.txt_CaCaco3.DoubleValue / 100 * (fw.Ca);
            }
            catch (Exception exc)
            {

            }
        }
        /// <summary>
        /// Uses the single factor fw.Mg, the same factor as Txt_Mgppm_MouseLeave and as _Mg_caco3
        /// in setIonPPMData.
        /// </summary>
        void Txt_MgCaco3_MouseLeave(BobsTextField textField)
        {
            try
            {
                this.txt_Mgppm.DoubleValue = this.txt_MgCaco3.DoubleValue / 100 * (fw.Mg);
            }
            catch (Exception exc)
            {

            }
        }

        /// <summary>
        /// Uses the doubled factor fw.K * 2, the same factor Txt_Kppm_MouseLeave divides by.
        /// </summary>
        void Txt_KCaco3_MouseLeave(BobsTextField textField)
        {
            try
            {
                this.txt_Kppm.DoubleValue = this.txt_KCaco3.DoubleValue / 100 * (fw.K * 2);
            }
            catch (Exception exc)
            {

            }
        }

        /// <summary>
        /// Uses the doubled factor fw.Na * 2, the same factor as Txt_Nappm_MouseLeave and as
        /// _Na_caco3 in setIonPPMData.
        /// </summary>
        void Txt_NaCaco3_MouseLeave(BobsTextField textField)
        {
            try
            {
                this.txt_Nappm.DoubleValue = this.txt_NaCaco3.DoubleValue / 100 * (fw.Na * 2);
            }
            catch (Exception exc)
            {

            }
        }

        /// <summary>
        /// Uses the doubled factor fw.NH4 * 2, the same factor Txt_NH4ppm_MouseLeave divides by.
        /// </summary>
        void Txt_NH4caco3_MouseLeave(BobsTextField textField)
        {
            try
            {
                this.txt_NH4ppm.DoubleValue = this.txt_NH4caco3.DoubleValue / 100 * (fw.NH4 * 2);
            }
            catch (Exception exc)
            {

            }
        }

        /// <summary>
        /// ppm to CaCO3 is value * 100 / factor. For example, 60 ppm with a factor of 120 gives 60
        /// * 100 / 120 = 50, and Txt_SiO2Caco3_MouseLeave turns 50 back into 60.
        /// </summary>
        void Txt_SiO2ppm_MouseLeave(BobsTextField textField)
        {
            try
            {
                // The ppm-to-CaCO3 handlers divide by the same factor that the reverse direction
                // multiplies by.
                this.txt_SiO2Caco3.DoubleValue = this.txt_SiO2ppm.DoubleValue * 100 / (fw.SiO2 * 2);
            }
            catch (Exception exc)
            {

            }
        }

        /// <summary>
        /// Divides by fw.Br * 2. Changing this factor without changing Txt_BrCaco3_MouseLeave would
        /// make a value drift each time the pointer leaves the two fields in turn.
        /// </summary>
        void Txt_Brppm_MouseLeave(BobsTextField textField)
        {
            try
            {
                this.txt_BrCaco3.DoubleValue = this.txt_Brppm.DoubleValue * 100 / (fw.Br * 2);
            }
            catch (Exception exc)
            {

            }
        }

        /// <summary>
        /// Divides by fw.B * 2, mirroring Txt_BCaco3_MouseLeave.
        /// </summary>
        void Txt_Bppm_MouseLeave(BobsTextField textField)
        {
            try
            {
                this.txt_BCaco3.DoubleValue = this.txt_Bppm.DoubleValue * 100 / (fw.B * 2);
            }
            catch (Exception exc)
            {

            }
        }

        /// <summary>
        /// Divides by fw.HCO3 * 2, mirroring Txt_HCO3Caco3_MouseLeave.
        /// </summary>
        void Txt_HCO3ppm_MouseLeave(BobsTextField textField)
        {
            try
            {
                this.txt_HCO3Caco3.DoubleValue = this.txt_HCO3ppm.DoubleValue * 100 / (fw.HCO3 * 2);
            }
            catch (Exception exc)
            {

            }
        }

        /// <summary>
        /// Divides by fw.CO3 once, mirroring Txt_CO3Caco3_MouseLeave. An input of fw.CO3 ppm gives
        /// exactly 100.
        /// </summary>
        void Txt_CO3ppm_MouseLeave(BobsTextField textField)
        {
            try
            {
                this.txt_CO3Caco3.DoubleValue = this.txt_CO3ppm.DoubleValue * 100 / (fw.CO3);
            }
            catch (Exception exc)
            {

            }
        }

        /// <summary>
        /// Divides by fw.NO3 * 2, mirroring Txt_NO3Caco3_MouseLeave.
        /// </summary>
        void Txt_NO3ppm_MouseLeave(BobsTextField textField)
        {
            try
            {
                this.txt_NO3Caco3.DoubleValue = this.txt_NO3ppm.DoubleValue * 100 / (fw.NO3 * 2);
            }
            catch (Exception exc)
            {

            }
        }

        /// <summary>
        /// Divides by fw.SO4 once, mirroring Txt_SO4Caco3_MouseLeave.
        /// </summary>
        void Txt_SO4ppm_MouseLeave(BobsTextField textField)
        {
            try
            {
                this.txt_SO4Caco3.DoubleValue = this.txt_SO4ppm.DoubleValue * 100 / (fw.SO4);
            }
            catch (Exception exc)
            {

            }
        }

        /// <summary>
        /// Divides by fw.Cl * 2, mirroring Txt_ClCaco3_MouseLeave.
        /// </summary>
        void Txt_Clppm_MouseLeave(BobsTextField textField)
        {
            try
            {
                this.txt_ClCaco3.DoubleValue = this.txt_Clppm.DoubleValue * 100 / (fw.Cl * 2);
            }
            catch (Exception exc)
            {

            }
        }

        /// <summary>
        /// Divides by fw.F * 2, mirroring Txt_FCaco3_MouseLeave.
        /// </summary>
        void Txt_Fppm_MouseLeave(BobsTextField textField)
        {
            try
            {
                this.txt_FCaco3.DoubleValue = this.txt_Fppm.DoubleValue * 100 / (fw.F * 2);
            }
            catch (Exception exc)
            {

            }
        }

        /// <summary>
        /// Divides by fw.Ba once, mirroring Txt_BaCaco3_MouseLeave.
        /// </summary>
        void Txt_Bappm_MouseLeave(BobsTextField textField)
        {
            try
            {
                this.txt_BaCaco3.DoubleValue = this.txt_Bappm.DoubleValue * 100 / (fw.Ba);
            }
            catch (Exception exc)
            {

            }
        }

        /// <summary>
        /// Divides by fw.Sr once, mirroring Txt_SrCaco3_MouseLeave.
        /// </summary>
        void Txt_Srppm_MouseLeave(BobsTextField textField)
        {
            try
            {
                this.txt_SrCaco3.DoubleValue = this.txt_Srppm.DoubleValue * 100 / (fw.Sr);
            }
            catch (Exception exc)
            {

            }
        }

        /// <summary>
        /// Divides by fw.Ca once, mirroring Txt_CaCaco3_MouseLeave.
        /// </summary>
        void Txt_Cappm_MouseLeave(BobsTextField textField)
        {
            try
            {
                this.txt_CaCaco3.DoubleValue = this.txt_Cappm.DoubleValue * 100 / (fw.Ca);
            }
            catch (Exception exc)
            {

            }
        }

        /// <summary>
        /// Divides by fw.Mg once, mirroring Txt_MgCaco3_MouseLeave.
        /// </summary>
        void Txt_Mgppm_MouseLeave(BobsTextField textField)
        {
            try
            {
                this.txt_MgCaco3.DoubleValue = this.txt_Mgppm.DoubleValue * 100 / (fw.Mg);
            }
            catch (Exception exc)
            {

            }
        }

        /// <summary>
        /// Divides by fw.K * 2, mirroring Txt_KCaco3_MouseLeave.
        /// </summary>
        void Txt_Kppm_MouseLeave(BobsTextField textField)
        {
            try
            {
                this.txt_KCaco3.DoubleValue = this.txt_Kppm.DoubleValue * 100 / (fw.K * 2);
            }
            catch (Exception exc)
            {

            }
        }

        /// <summary>
        /// Divides by fw.Na * 2, mirroring Txt_NaCaco3_MouseLeave.
        /// </summary>
        void Txt_Nappm_MouseLeave(BobsTextField textField)
        {
            try
            {
                this.txt_NaCaco3.DoubleValue = this.txt_Nappm.DoubleValue * 100 / (fw.Na * 2);
            }
            catch (Exception exc)
            {

            }
        }

        /// <summary>
        /// Divides by fw.NH4 * 2, mirroring Txt_NH4caco3_MouseLeave. A value of 0 ppm gives 0,
        /// since only the value, never the factor, can be zero from the form.
        /// </summary>
        void Txt_NH4ppm_MouseLeave(BobsTextField textField)
        {
            try
            {
                this.txt_NH4caco3.DoubleValue = this.txt_NH4ppm.DoubleValue * 100 / (fw.NH4 * 2);
            }
            catch (Exception exc)
            {

            }
        }

        #endregion

        /// <summary>
        /// Closes the CaCO3 ring: SiO2, the last field, hands focus back to NH4, the first.
        /// </summary>
        void Txt_SiO2Caco3_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            // Only key code 36 moves focus; this handler ignores every other key code.
            if (theEvent.KeyCode == 36)
            {
                this.txt_NH4caco3.BecomeFirstResponder();
            }
        }

        void Txt_BrCaco3_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode == 36)
            {
                this.txt_SiO2Caco3.BecomeFirstResponder();
            }
        }

        void Txt_BCaco3_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode == 36)
            {
                this.txt_BrCaco3.BecomeFirstResponder();
            }
        }

        void Txt_HCO3Caco3_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode == 36)
            {
                this.txt_BCaco3.BecomeFirstResponder();
            }
        }

        void Txt_CO3Caco3_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode == 36)
            {
                this.txt_HCO3Caco3.BecomeFirstResponder();
            }
        }

        void Txt_NO3Caco3_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode == 36)
            {
                this.txt_CO3Caco3.BecomeFirstResponder();
            }
        }

        void Txt_SO4Caco3_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode == 36)
            {
                this.txt_NO3Caco3.BecomeFirstResponder();
            }
        }

        void Txt_ClCaco3_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode == 36)
            {
                this.txt_SO4Caco3.BecomeFirstResponder();
            }
        }

        void Txt_FCaco3_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode == 36)
            {
                this.txt_ClCaco3.BecomeFirstResponder();
            }
        }

        void Txt_BaCaco3_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode == 36)
            {
                this.txt_FCaco3.BecomeFirstResponder();
            }
        }

        void Txt_SrCaco3_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode == 36)
            {
                this.txt_BaCaco3.BecomeFirstResponder();
            }
        }

        void Txt_CaCaco3_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode == 36)
            {
                this.txt_SrCaco3.BecomeFirstResponder();
            }
        }

        void Txt_MgCaco3_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode == 36)
            {
                this.txt_CaCaco3.BecomeFirstResponder();
            }
        }

        void Txt_KCaco3_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode == 36)
            {
                this.txt_MgCaco3.BecomeFirstResponder();
            }
        }

        void Txt_NaCaco3_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode == 36)
            {
                this.txt_KCaco3.BecomeFirstResponder();
            }
        }

        /// <summary>
        /// Starts the CaCO3 ring: NH4 hands focus to Na, and each following handler passes it one
        /// ion further down.
        /// </summary>
        void Txt_NH4caco3_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode == 36)
            {
                this.txt_NaCaco3.BecomeFirstResponder();
            }
        }



        /// <summary>
        /// Closes the ppm ring: SiO2 hands focus back to NH4.
        /// </summary>
        void Txt_SiO2ppm_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode == 36)
            {
                this.txt_NH4ppm.BecomeFirstResponder();
            }
        }

        void Txt_Brppm_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode == 36)
            {
                this.txt_SiO2ppm.BecomeFirstResponder();
            }
        }

        void Txt_Bppm_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode == 36)
            {
                this.txt_Brppm.BecomeFirstResponder();
            }
        }

        void Txt_HCO3ppm_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode == 36)
            {
                this.txt_Bppm.BecomeFirstResponder();
            }
        }

        void Txt_CO3ppm_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode == 36)
            {
                this.txt_HCO3ppm.BecomeFirstResponder();
            }
        }

        void Txt_NO3ppm_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode == 36)
            {
                this.txt_CO3ppm.BecomeFirstResponder();
            }
        }

        void Txt_SO4ppm_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode == 36)
            {
                this.txt_NO3ppm.BecomeFirstResponder();
            }
        }

        void Txt_Clppm_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode == 36)
            {
                this.txt_SO4ppm.BecomeFirstResponder();
            }
        }

        void Txt_Fppm_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode == 36)
            {
                this.txt_Clppm.BecomeFirstResponder();
            }
        }

        void Txt_Bappm_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode == 36)
            {
                this.txt_Fppm.BecomeFirstResponder();
            }
        }

        void Txt_Srppm_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode == 36)
            {
                this.txt_Bappm.BecomeFirstResponder();
            }
        }

        void Txt_Cappm_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode == 36)
            {
                this.txt_Srppm.BecomeFirstResponder();
            }
        }

        void Txt_Mgppm_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode == 36)
            {
                this.txt_Cappm.BecomeFirstResponder();
            }
        }

        void Txt_Kppm_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode == 36)
            {
                this.txt_Mgppm.BecomeFirstResponder();
            }
        }

        void Txt_Nappm_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode == 36)
            {
                this.txt_Kppm.BecomeFirstResponder();
            }
        }

        /// <summary>
        /// Starts the ppm ring: NH4 hands focus to Na.
        /// </summary>
        void Txt_NH4ppm_KeyDownWithEvent(BobsTextField textField, NSEvent theEvent)
        {
            if (theEvent.KeyCode == 36)
            {
                this.txt_Nappm.BecomeFirstResponder();
            }
        }

        #region 언어 파일

        /// <summary>
        /// 이온에 대한 명칭을 불러오고 View에 Set 하는 부분
        /// </summary>
        void loadLanguageFile()
        {
            // When the ion-name file is missing, this step is skipped without a message, and the
            // labels keep the text laid out in the nib.
            if (File.Exists(this._ionNameFile))
            {
                this._ionNames.LoadFile(this._ionNameFile);

                // Each label shows the localized name followed by the formula. For example, a name
                // "X" returned for "Na" gives "X (Na)".
                this.lbl_NH4.StringValue = string.Format("{0} (NH4)", this._ionNames.GetIonName("NH4"));
                this.lbl_Na.StringValue = string.Format("{0} (Na)", this._ionNames.GetIonName("Na"));
                this.lbl_K.StringValue = string.Format("{0} (K)", this._ionNames.GetIonName("K"));
                this.lbl_Mg.StringValue = string.Format("{0} (Mg)", this._ionNames.GetIonName("Mg"));
                this.lbl_Ca.StringValue = string.Format("{0} (Ca)", this._ionNames.GetIonName("Ca"));
                this.lbl_Sr.StringValue = string.Format("{0} (Sr)", this._ionNames.GetIonName("Sr"));
                this.lbl_Ba.StringValue = string.Format("{0} (Ba)", this._ionNames.GetIonName("Ba"));
                this.lbl_F.StringValue = string.Format("{0} (F)", this._ionNames.GetIonName("F"));
                this.lbl_Cl.StringValue = string.Format("{0} (Cl)", this._ionNames.GetIonName("Cl"));
                this.lbl_SO4.StringValue = string.Format("{0} (SO4)", this._ionNames.GetIonName("SO4"));
                this.lbl_NO3.StringValue = string.Format("{0} (NO3)", this._ionNames.GetIonName("NO3"));
                this.lbl_CO3.StringValue = string.Format("{0} (CO3)", this._ionNames.GetIonName("CO3"));
                this.lbl_HCO3.StringValue = string.Format("{0} (HCO3)", this._ionNames.GetIonName("HCO3"));
                this.lbl_B.StringValue = string.Format("{0} (B)", this._ionNames.GetIonName("B"));
                this.lbl_Br.StringValue = string.Format("{0} (Br)", this._ionNames.GetIonName("Br"));
                this.lbl_SiO2.StringValue = string.Format("{0} (SiO2)", this._ionNames.GetIonName("SiO2"));
            }

             // When the language file is missing, every text and message below keeps its nib or
             // empty-string value.
             if (File.Exists(this._langFile))
	        {
		        _xdoc.Load(this._langFile);
                // All texts below come from attributes of this single lanStrings/lang element. The
                // element and each attribute read with Attributes[...] must exist; a missing
                // attribute yields null, and the following .Value throws out of AwakeFromNib.
                this._node = this._xdoc.SelectSingleNode("lanStrings/lang");


                LanguageSupporter.changeText(this.lbl_waterTypes, this._node, "SetWaterIonCompositionInfo_Title");
                LanguageSupporter.changeText(this.btn_clear, this._node, "SetWaterIonCompositionInfo_ClearIonComposition");
                LanguageSupporter.changeText(this.btn_save, this._node, "SetWaterIonCompositionInfo_AddNewWaterType");
                LanguageSupporter.changeText(this.btn_edit, this._node, "SetWaterIonCompositionInfo_EditWaterTypeIonComposition");
                LanguageSupporter.changeText(this.btn_delete, this._node, "SetWaterIonCompositionInfo_DeleteWaterType");
                LanguageSupporter.changeText(this.lbl_types, this._node, "SetWaterIonCompositionInfo_WaterTypeName");
                LanguageSupporter.changeText(this.lbl_type, this._node, "SetWaterIonCompositionInfo_SetWaterType");
                LanguageSupporter.changeText(this.lbl_totalDissolvedSolids, this._node, "SetWaterIonCompositionInfo_WaterTypeTDS");

                // The add and delete labels use the shared keys AddComment and DeleteComment
                // rather than keys specific to this window.
                LanguageSupporter.changeText(lblAdd, this._node, "AddComment");
                LanguageSupporter.changeText(lblDelete, this._node, "DeleteComment");

        	    msgSameWarning = _node.Attributes["SetWaterIonCompositionInfo_msg_same"].Value.ToString();
                msgSave = _node.Attributes["SetWaterIonCompositionInfo_msg_save"].Value.ToString();
                msgModify = _node.Attributes["SetWaterIonCompositionInfo_msg_modify"].Value.ToString();
                msgDelete = _node.Attributes["SetWaterIonCompositionInfo_msg_delete"].Value.ToString();
                msgEnterName = _node.Attributes["SetWaterIonCompositionInfo_msg_enterName"].Value.ToString();
                // col_02 is the only grid column whose title is set here; col_01 keeps its nib
                // title.
                col_02.Title = _node.Attributes["caption_watertypes"].Value.ToString();
    
	        }
           
         }

        #endregion

        /// <summary>
        /// The next record number is one more than the largest No in the list, so new numbers never
        /// collide with existing ones even after deletions leave gaps. For example, Nos 1, 2 and 5
        /// give 6.
        /// </summary>
        int getNewNo()
        {
            try
            {
                return _waterTypeList.Max(x => x.No) + 1;

            }
            catch
            {
                // Max throws on an empty list, so the first record added gets No 1.
                return 1;
            }
        }
        #endregion





        #region Clear Control
        /// <summary>
        /// Returns the form to a new User-Define entry: no record number, blank name and TDS, and
        /// every ion field set to "0" and editable. It sets the radios and radioValue directly
        /// instead of calling changeType, so the visibility of the TDS box is left as it was.
        /// </summary>
        void clearControl()
        {
            txt_num.Text = "";
            txt_waterTypeName.Text = "";
            txt_totalDisolvedsolids.Text = "";

            // User-Define is the default type. radioValue is set with it so that setIonPPMData
            // sees the same choice as the buttons.
            radio_user.State = NSCellStateValue.On;        // User-Define
            radioValue = "user";
            
            radio_nacl.State = NSCellStateValue.Off;
            radio_tds.State = NSCellStateValue.Off;

            // Both units are zeroed for all eighteen ions, including Fe and PO4.
            txt_NH4ppm.Text = "0";
            txt_Nappm.Text = "0";
            txt_Kppm.Text = "0";
            txt_Mgppm.Text = "0";
            txt_Cappm.Text = "0";
            txt_Srppm.Text = "0";
            txt_Bappm.Text = "0";
            txt_Fppm.Text = "0";
            txt_Clppm.Text = "0";
            txt_SO4ppm.Text = "0";
            txt_NO3ppm.Text = "0";
            txt_CO3ppm.Text = "0";
            txt_HCO3ppm.Text = "0";
            txt_Bppm.Text = "0";
            txt_Brppm.Text = "0";
            txt_SiO2ppm.Text = "0";
            txt_Feppm.Text = "0";
            txt_PO4ppm.Text = "0";
            txt_NH4caco3.Text = "0";
            txt_NaCaco3.Text = "0";
            txt_KCaco3.Text = "0";
            txt_MgCaco3.Text = "0";
            txt_CaCaco3.Text = "0";
            txt_SrCaco3.Text = "0";
            txt_BaCaco3.Text = "0";
            txt_FCaco3.Text = "0";
            txt_ClCaco3.Text = "0";
            txt_SO4Caco3.Text = "0";
            txt_NO3Caco3.Text = "0";
            txt_CO3Caco3.Text = "0";
            txt_HCO3Caco3.Text = "0";
            txt_BCaco3.Text = "0";
            txt_BrCaco3.Text = "0";
            txt_SiO2Caco3.Text = "0";
            txt_FeCaco3.Text = "0";
            txt_PO4Caco3.Text = "0";

            // All fields become editable, matching what changeType does for User-Define.
            txt_NH4ppm.Editable = true;
            txt_Nappm.Editable = true;
            txt_Kppm.Editable = true;
            txt_Mgppm.Editable = true;
            txt_Cappm.Editable = true;
            txt_Srppm.Editable = true;
            txt_Bappm.Editable = true;
            txt_Fppm.Editable = true;
            txt_Clppm.Editable = true;
            txt_SO4ppm.Editable = true;
            txt_NO3ppm.Editable = true;
            txt_CO3ppm.Editable = true;
            txt_HCO3ppm.Editable = true;
            txt_Bppm.Editable = true;
            txt_Brppm.Editable = true;
            txt_SiO2ppm.Editable = true;
            txt_Feppm.Editable = true;
            txt_PO4ppm.Editable = true;
            txt_NH4caco3.Editable = true;
            txt_NaCaco3.Editable = true;
            txt_KCaco3.Editable = true;
            txt_MgCaco3.Editable = true;
            txt_CaCaco3.Editable = true;
            txt_SrCaco3.Editable = true;
            txt_BaCaco3.Editable = true;
            txt_FCaco3.Editable = true;
            txt_ClCaco3.Editable = true;
            txt_SO4Caco3.Editable = true;
            txt_NO3Caco3.Editable = true;
            txt_CO3Caco3.Editable = true;
            txt_HCO3Caco3.Editable = true;
            txt_BCaco3.Editable = true;
            txt_BrCaco3.Editable = true;
            txt_SiO2Caco3.Editable = true;
            txt_FeCaco3.Editable = true;
            txt_PO4Caco3.Editable = true;
        }

        
        #endregion

        /// <summary>
        /// Persists the whole list through the parent. A failure is shown in a message box, but the
        /// in-memory list keeps the change, because callers change the list before calling this.
        /// </summary>
        void saveData()
        {

            try
            {
                // The parent receives the shared list itself, so it saves exactly what the grid
                // shows.
                _parent.saveWaterTypeDataToBinary(_waterTypeList);
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
            }
        }


        #region Public Methods

        /// <summary>
        /// Connects the window to the project and must run before any add, edit or delete. It swaps
        /// in the project's list (see _waterTypeList) and fills the grid. Listing needs the grid
        /// outlet, so this belongs after the nib has loaded; otherwise Listing's catch hides the
        /// failure and the grid stays empty.
        /// </summary>
        public void setParent(ucProjectController p)
        {
            _parent = p;
            // This is not a copy, so every later change to _waterTypeList is a change to the
            // project's list.
            _waterTypeList = _parent._Project.editWaterTypeList;

            Listing();

        }

        public void updateProjectInfo()
        {

        }

        #endregion






        /// <summary>
        /// 선택된 수용액 유형에 맞춰 입력 칸을 초기화하는 코드
        /// </summary>
        /// <param name="sender"></param>
		partial void changeType(Foundation.NSObject sender)
		{
            // 우측상단 체크
            if (radio_nacl.State == NSCellStateValue.On)
            {
                // NaCl mode makes TDS the only input. setIonPPMData then splits it into Na and Cl,
                // so every ion field is zeroed here and locked below.
                radioValue = "nacl";

                // State 0 is Off. The other two radios are switched off by hand so that only one
                // type stays on. Because NaCl is checked first, then TDS, then User-Define, the
                // earliest of them wins when more than one is on.
                radio_tds.State = 0;
                radio_user.State = 0;

                // NaCl
                txt_totalDisolvedsolids.Text = "0";
                ((AppKit.NSView)txt_totalDisolvedsolids).Hidden = false;
                ((AppKit.NSView)lbl_totalDissolvedSolids).Hidden = false;
                ((AppKit.NSView)lbl_ppm).Hidden = false;
                // This zeroing also wipes any values loaded from a record, which is why
                // _delegate_Click fills the fields only after calling this method.
                txt_NH4ppm.Text = "0";
                txt_Nappm.Text = "0";
                txt_Kppm.Text = "0";
                txt_Mgppm.Text = "0";
                txt_Cappm.Text = "0";
                txt_Srppm.Text = "0";
                txt_Bappm.Text = "0";
                txt_Fppm.Text = "0";
                txt_Clppm.Text = "0";
                txt_SO4ppm.Text = "0";
                txt_NO3ppm.Text = "0";
                txt_CO3ppm.Text = "0";
                txt_HCO3ppm.Text = "0";
                txt_Bppm.Text = "0";
                txt_Brppm.Text = "0";
                txt_SiO2ppm.Text = "0";
                txt_Feppm.Text = "0";
                txt_PO4ppm.Text = "0";
                txt_NH4caco3.Text = "0";
                txt_NaCaco3.Text = "0";
                txt_KCaco3.Text = "0";
                txt_MgCaco3.Text = "0";
                txt_CaCaco3.Text = "0";
                txt_SrCaco3.Text = "0";
                txt_BaCaco3.Text = "0";
                txt_FCaco3.Text = "0";
                txt_ClCaco3.Text = "0";
                txt_SO4Caco3.Text = "0";
                txt_NO3Caco3.Text = "0";
                txt_CO3Caco3.Text = "0";
                txt_HCO3Caco3.Text = "0";
                txt_BCaco3.Text = "0";
                txt_BrCaco3.Text = "0";
                txt_SiO2Caco3.Text = "0";
                txt_FeCaco3.Text = "0";
                txt_PO4Caco3.Text = "0";


                // The ion fields are locked because, in this mode, only setIonPPMData writes them.
                txt_NH4ppm.Editable = false;
                txt_Nappm.Editable = false;
                txt_Kppm.Editable = false;
                txt_Mgppm.Editable = false;
                txt_Cappm.Editable = false;
                txt_Srppm.Editable = false;
                txt_Bappm.Editable = false;
                txt_Fppm.Editable = false;
                txt_Clppm.Editable = false;
                txt_SO4ppm.Editable = false;
                txt_NO3ppm.Editable = false;
                txt_CO3ppm.Editable = false;
                txt_HCO3ppm.Editable = false;
                txt_Bppm.Editable = false;
                txt_Brppm.Editable = false;
                txt_SiO2ppm.Editable = false;
                txt_Feppm.Editable = false;
                txt_PO4ppm.Editable = false;
                txt_NH4caco3.Editable = false;
                txt_NaCaco3.Editable = false;
                txt_KCaco3.Editable = false;
                txt_MgCaco3.Editable = false;
                txt_CaCaco3.Editable = false;
                txt_SrCaco3.Editable = false;
                txt_BaCaco3.Editable = false;
                txt_FCaco3.Editable = false;
                txt_ClCaco3.Editable = false;
                txt_SO4Caco3.Editable = false;
                txt_NO3Caco3.Editable = false;
                txt_CO3Caco3.Editable = false;
                txt_HCO3Caco3.Editable = false;
                txt_BCaco3.Editable = false;
                txt_BrCaco3.Editable = false;
                txt_SiO2Caco3.Editable = false;
                txt_FeCaco3.Editable = false;
                txt_PO4Caco3.Editable = false;
            }
            // type을 tds로 사용 했을 경우 값
            else if (radio_tds.State == NSCellStateValue.On)
            {
                // TDS mode resets and locks the fields exactly as NaCl mode does. Only the formula
                // that setIonPPMData applies afterwards differs.
                radioValue = "tds";

                // The other two radios are switched off here, for the same reason as in the NaCl
                // branch.
                radio_nacl.State = 0;
                radio_user.State = 0;

                // TotalDisolvedsolids
                txt_totalDisolvedsolids.Text = "0";
                ((AppKit.NSView)txt_totalDisolvedsolids).Hidden = false;
                ((AppKit.NSView)lbl_totalDissolvedSolids).Hidden = false;
                ((AppKit.NSView)lbl_ppm).Hidden = false;

                // All ion fields are zeroed again, so switching between NaCl and TDS never carries
                // over computed values.
                txt_NH4ppm.Text = "0";
                txt_Nappm.Text = "0";
                txt_Kppm.Text = "0";
                txt_Mgppm.Text = "0";
                txt_Cappm.Text = "0";
                txt_Srppm.Text = "0";
                txt_Bappm.Text = "0";
                txt_Fppm.Text = "0";
                txt_Clppm.Text = "0";
                txt_SO4ppm.Text = "0";
                txt_NO3ppm.Text = "0";
                txt_CO3ppm.Text = "0";
                txt_HCO3ppm.Text = "0";
                txt_Bppm.Text = "0";
                txt_Brppm.Text = "0";
                txt_SiO2ppm.Text = "0";
                txt_Feppm.Text = "0";
                txt_PO4ppm.Text = "0";
                txt_NH4caco3.Text = "0";
                txt_NaCaco3.Text = "0";
                txt_KCaco3.Text = "0";
                txt_MgCaco3.Text = "0";
                txt_CaCaco3.Text = "0";
                txt_SrCaco3.Text = "0";
                txt_BaCaco3.Text = "0";
                txt_FCaco3.Text = "0";
                txt_ClCaco3.Text = "0";
                txt_SO4Caco3.Text = "0";
                txt_NO3Caco3.Text = "0";
                txt_CO3Caco3.Text = "0";
                txt_HCO3Caco3.Text = "0";
                txt_BCaco3.Text = "0";
                txt_BrCaco3.Text = "0";
                txt_SiO2Caco3.Text = "0";
                txt_FeCaco3.Text = "0";
                txt_PO4Caco3.Text = "0";

                // The fields are locked; only setIonPPMData writes them in this mode.
                txt_NH4ppm.Editable = false;
                txt_Nappm.Editable = false;
                txt_Kppm.Editable = false;
                txt_Mgppm.Editable = false;
                txt_Cappm.Editable = false;
                txt_Srppm.Editable = false;
                txt_Bappm.Editable = false;
                txt_Fppm.Editable = false;
                txt_Clppm.Editable = false;
                txt_SO4ppm.Editable = false;
                txt_NO3ppm.Editable = false;
                txt_CO3ppm.Editable = false;
                txt_HCO3ppm.Editable = false;
                txt_Bppm.Editable = false;
                txt_Brppm.Editable = false;
                txt_SiO2ppm.Editable = false;
                txt_Feppm.Editable = false;
                txt_PO4ppm.Editable = false;
                txt_NH4caco3.Editable = false;
                txt_NaCaco3.Editable = false;
                txt_KCaco3.Editable = false;
                txt_MgCaco3.Editable = false;
                txt_CaCaco3.Editable = false;
                txt_SrCaco3.Editable = false;
                txt_BaCaco3.Editable = false;
                txt_FCaco3.Editable = false;
                txt_ClCaco3.Editable = false;
                txt_SO4Caco3.Editable = false;
                txt_NO3Caco3.Editable = false;
                txt_CO3Caco3.Editable = false;
                txt_HCO3Caco3.Editable = false;
                txt_BCaco3.Editable = false;
                txt_BrCaco3.Editable = false;
                txt_SiO2Caco3.Editable = false;
                txt_FeCaco3.Editable = false;
                txt_PO4Caco3.Editable = false;
            }

            // type을 user-difine으로 사용 했을 경우 값
            else if (radio_user.State == NSCellStateValue.On)
            {
                // In User-Define mode the ions are zeroed but stay editable. Unlike the other two
                // modes, the TDS text is kept, and a key in the TDS box still rewrites the ions
                // through setIonPPMData's user branch.
                radioValue = "user";

                // The other two radios are switched off by hand, as in the other branches.
                radio_nacl.State = 0;
                radio_tds.State = 0;

                // label & TDS-box
                ((AppKit.NSView)txt_totalDisolvedsolids).Hidden = false;
                ((AppKit.NSView)lbl_totalDissolvedSolids).Hidden = false;
                ((AppKit.NSView)lbl_ppm).Hidden = false;

                txt_NH4ppm.Text = "0";
                txt_Nappm.Text = "0";
                txt_Kppm.Text = "0";
                txt_Mgppm.Text = "0";
                txt_Cappm.Text = "0";
                txt_Srppm.Text = "0";
                txt_Bappm.Text = "0";
                txt_Fppm.Text = "0";
                txt_Clppm.Text = "0";
                txt_SO4ppm.Text = "0";
                txt_NO3ppm.Text = "0";
                txt_CO3ppm.Text = "0";
                txt_HCO3ppm.Text = "0";
                txt_Bppm.Text = "0";
                txt_Brppm.Text = "0";
                txt_SiO2ppm.Text = "0";
                txt_Feppm.Text = "0";
                txt_PO4ppm.Text = "0";
                txt_NH4caco3.Text = "0";
                txt_NaCaco3.Text = "0";
                txt_KCaco3.Text = "0";
                txt_MgCaco3.Text = "0";
                txt_CaCaco3.Text = "0";
                txt_SrCaco3.Text = "0";
                txt_BaCaco3.Text = "0";
                txt_FCaco3.Text = "0";
                txt_ClCaco3.Text = "0";
                txt_SO4Caco3.Text = "0";
                txt_NO3Caco3.Text = "0";
                txt_CO3Caco3.Text = "0";
                txt_HCO3Caco3.Text = "0";
                txt_BCaco3.Text = "0";
                txt_BrCaco3.Text = "0";
                txt_SiO2Caco3.Text = "0";
                txt_FeCaco3.Text = "0";
                txt_PO4Caco3.Text = "0";

                // Fields are unlocked so that values can be typed by hand and converted on mouse
                // leave.
                txt_NH4ppm.Editable = true;
                txt_Nappm.Editable = true;
                txt_Kppm.Editable = true;
                txt_Mgppm.Editable = true;
                txt_Cappm.Editable = true;
                txt_Srppm.Editable = true;
                txt_Bappm.Editable = true;
                txt_Fppm.Editable = true;
                txt_Clppm.Editable = true;
                txt_SO4ppm.Editable = true;
                txt_NO3ppm.Editable = true;
                txt_CO3ppm.Editable = true;
                txt_HCO3ppm.Editable = true;
                txt_Bppm.Editable = true;
                txt_Brppm.Editable = true;
                txt_SiO2ppm.Editable = true;
                txt_Feppm.Editable = true;
                txt_PO4ppm.Editable = true;
                txt_NH4caco3.Editable = true;
                txt_NaCaco3.Editable = true;
                txt_KCaco3.Editable = true;
                txt_MgCaco3.Editable = true;
                txt_CaCaco3.Editable = true;
                txt_SrCaco3.Editable = true;
                txt_BaCaco3.Editable = true;
                txt_FCaco3.Editable = true;
                txt_ClCaco3.Editable = true;
                txt_SO4Caco3.Editable = true;
                txt_NO3Caco3.Editable = true;
                txt_CO3Caco3.Editable = true;
                txt_HCO3Caco3.Editable = true;
                txt_BCaco3.Editable = true;
                txt_BrCaco3.Editable = true;
                txt_SiO2Caco3.Editable = true;
                txt_FeCaco3.Editable = true;
                txt_PO4Caco3.Editable = true;
            }
        }

        
		/// <summary>
		/// Builds a new record from the form, appends it, saves, refreshes the grid and clears the
		/// form. The name is taken exactly as typed, with no check here for an empty or repeated
		/// name.
		/// </summary>
		partial void btnAdd_Clicked(Foundation.NSObject sender)
		{
			waterType wt = new waterType();

			// The number is assigned before anything is added, so the new record never counts in
			// its own Max.
			wt.No = getNewNo();
			wt.Name = this.txt_waterTypeName.Text;

            // changetype에서 변경됨에 맞춰서 type 지정
            if (radio_nacl.State == NSCellStateValue.On)
            {
                // When no radio is on, none of these branches runs and Type keeps whatever a new
                // waterType starts with.
                wt.Type = enumWaterType.NaCl;
            }
            else if (radio_tds.State == NSCellStateValue.On)
            {
                wt.Type = enumWaterType.TDS;
            }
            else if (radio_user.State == NSCellStateValue.On)
            {
                wt.Type = enumWaterType.USerDefine;
            }

            // Each ion gets a fresh CFeedWaterIon with its type tag and both units parsed from the
            // text. The two units are stored as shown and are not recomputed from each other, so a
            // field never converted on mouse leave, such as Fe or PO4, is saved as typed.
            CFeedWaterIon ion1 = new CFeedWaterIon();

            ion1.ionType = IonType.NH4;
			ion1.ppm = Q_Math.doubleParse(this.txt_NH4ppm.Text);
			ion1.ppmAsCACo3 = Q_Math.doubleParse(this.txt_NH4caco3.Text);
			wt.NH4 = ion1;


			CFeedWaterIon ion2 = new CFeedWaterIon();

			ion2.ionType = IonType.Na;
			ion2.ppm = Q_Math.doubleParse(this.txt_Nappm.Text);
			ion2.ppmAsCACo3 = Q_Math.doubleParse(this.txt_NaCaco3.Text);
			wt.Na = ion2;


			CFeedWaterIon ion3 = new CFeedWaterIon();

			ion3.ionType = IonType.K;
			ion3.ppm = Q_Math.doubleParse(this.txt_Kppm.Text);
			ion3.ppmAsCACo3 = Q_Math.doubleParse(this.txt_KCaco3.Text);
			wt.K = ion3;

			CFeedWaterIon ion4 = new CFeedWaterIon();

			ion4.ionType = IonType.Mg;
			ion4.ppm = Q_Math.doubleParse(this.txt_Mgppm.Text);
			ion4.ppmAsCACo3 = Q_Math.doubleParse(this.txt_MgCaco3.Text);
			wt.Mg = ion4;

			CFeedWaterIon ion5 = new CFeedWaterIon();

			ion5.ionType = IonType.Ca;
			ion5.ppm = Q_Math.doubleParse(this.txt_Cappm.Text);
			ion5.ppmAsCACo3 = Q_Math.doubleParse(this.txt_CaCaco3.Text);
			wt.Ca = ion5;

			CFeedWaterIon ion6 = new CFeedWaterIon();

			ion6.ionType = IonType.Sr;
			ion6.ppm = Q_Math.doubleParse(this.txt_Srppm.Text);
			ion6.ppmAsCACo3 = Q_Math.doubleParse(this.txt_SrCaco3.Text);
			wt.Sr = ion6;

			CFeedWaterIon ion7 = new CFeedWaterIon();

			ion7.ionType = IonType.Ba;
			ion7.ppm = Q_Math.doubleParse(this.txt_Bappm.Text);
			ion7.ppmAsCACo3 = Q_Math.doubleParse(this.txt_BaCaco3.Text);
			wt.Ba = ion7;

			CFeedWaterIon ion8 = new CFeedWaterIon();

			ion8.ionType = IonType.F;
			ion8.ppm = Q_Math.doubleParse(this.txt_Fppm.Text);
			ion8.ppmAsCACo3 = Q_Math.doubleParse(this.txt_FCaco3.Text);
			wt.F = ion8;

			CFeedWaterIon ion9 = new CFeedWaterIon();

			ion9.ionType = IonType.Cl;
			ion9.ppm = Q_Math.doubleParse(this.txt_Clppm.Text);
			ion9.ppmAsCACo3 = Q_Math.doubleParse(this.txt_ClCaco3.Text);
			wt.Cl = ion9;

			CFeedWaterIon ion10 = new CFeedWaterIon();

			ion10.ionType = IonType.SO4;
			ion10.ppm = Q_Math.doubleParse(this.txt_SO4ppm.Text);
			ion10.ppmAsCACo3 = Q_Math.doubleParse(this.txt_SO4Caco3.Text);
			wt.SO4 = ion10;

			CFeedWaterIon ion11 = new CFeedWaterIon();

			ion11.ionType = IonType.NO3;
			ion11.ppm = Q_Math.doubleParse(this.txt_NO3ppm.Text);
			ion11.ppmAsCACo3 = Q_Math.doubleParse(this.txt_NO3Caco3.Text);
			wt.NO3 = ion11;

			CFeedWaterIon ion12 = new CFeedWaterIon();

			ion12.ionType = IonType.CO3;
			ion12.ppm = Q_Math.doubleParse(this.txt_CO3ppm.Text);
			ion12.ppmAsCACo3 = Q_Math.doubleParse(this.txt_CO3Caco3.Text);
			wt.CO3 = ion12;

			CFeedWaterIon ion13 = new CFeedWaterIon();

			ion13.ionType = IonType.HCO3;
			ion13.ppm = Q_Math.doubleParse(this.txt_HCO3ppm.Text);
			ion13.ppmAsCACo3 = Q_Math.doubleParse(this.txt_HCO3Caco3.Text);
			wt.HCO3 = ion13;

			CFeedWaterIon ion14 = new CFeedWaterIon();

			ion14.ionType = IonType.B;
			ion14.ppm = Q_Math.doubleParse(this.txt_Bppm.Text);
			ion14.ppmAsCACo3 = Q_Math.doubleParse(this.txt_BCaco3.Text);
			wt.B = ion14;

			CFeedWaterIon ion15 = new CFeedWaterIon();

			ion15.ionType = IonType.Br;
			ion15.ppm = Q_Math.doubleParse(this.txt_Brppm.Text);
			ion15.ppmAsCACo3 = Q_Math.doubleParse(this.txt_BrCaco3.Text);
			wt.Br = ion15;

			CFeedWaterIon ion16 = new CFeedWaterIon();

			ion16.ionType = IonType.SiO2;
			ion16.ppm = Q_Math.doubleParse(this.txt_SiO2ppm.Text);
			ion16.ppmAsCACo3 = Q_Math.doubleParse(this.txt_SiO2Caco3.Text);
			wt.SiO2 = ion16;

			CFeedWaterIon ion17 = new CFeedWaterIon();

			ion17.ionType = IonType.Fe;
			ion17.ppm = Q_Math.doubleParse(this.txt_Feppm.Text);
			ion17.ppmAsCACo3 = Q_Math.doubleParse(this.txt_FeCaco3.Text);
			wt.Fe = ion17;

			CFeedWaterIon ion18 = new CFeedWaterIon();

			ion18.ionType = IonType.PO4;
			ion18.ppm = Q_Math.doubleParse(this.txt_PO4ppm.Text);
			ion18.ppmAsCACo3 = Q_Math.doubleParse(this.txt_PO4Caco3.Text);
			wt.PO4 = ion18;

            // TDS is written into the TDS member the new waterType already holds, rather than into
            // a new object.
            wt.TDS.ppm = Q_Math.doubleParse(this.txt_totalDisolvedsolids.Text);

			// The record goes into the shared project list before saving, so it stays there even
			// if saveData reports an error.
			_waterTypeList.Add(wt);
            saveData();

            Listing();

			// Clearing afterwards re-enables Add and disables Edit and Delete until another row is
			// picked.
			btnClear_Clicked(null);
        }

        #region Save Clear Edit Cancel

		partial void btnEdit_Clicked(Foundation.NSObject sender)
		{
			// Finds the picked record by the No in txt_num, which only _delegate_Click fills; Edit
			// is enabled only after such a pick. First takes the first match, and records added
			// here get distinct numbers from getNewNo.
			waterType wt = _waterTypeList.Where(x => x.No == int.Parse(this.txt_num.Text)).First();

			// The record is changed in place inside the shared list, so it is not added again. Its
			// ion objects are replaced wholesale rather than updated field by field.
			wt.Name = this.txt_waterTypeName.Text;

            // changetype에서 변경됨에 맞춰서 type 지정
            if (radio_nacl.State == NSCellStateValue.On)
            {
                wt.Type = enumWaterType.NaCl;
            }
            else if (radio_tds.State == NSCellStateValue.On)
            {
                wt.Type = enumWaterType.TDS;
            }
            else if (radio_user.State == NSCellStateValue.On)
            {
                wt.Type = enumWaterType.USerDefine;
            }

            CFeedWaterIon ion1 = new CFeedWaterIon();

            ion1.ionType = IonType.NH4;
			ion1.ppm = Q_Math.doubleParse(this.txt_NH4ppm.Text);
			ion1.ppmAsCACo3 = Q_Math.doubleParse(this.txt_NH4caco3.Text);
			wt.NH4 = ion1;


			CFeedWaterIon ion2 = new CFeedWaterIon();

			ion2.ionType = IonType.Na;
			ion2.ppm = Q_Math.doubleParse(this.txt_Nappm.Text);
			ion2.ppmAsCACo3 = Q_Math.doubleParse(this.txt_NaCaco3.Text);
			wt.Na = ion2;


			CFeedWaterIon ion3 = new CFeedWaterIon();

			ion3.ionType = IonType.K;
			ion3.ppm = Q_Math.doubleParse(this.txt_Kppm.Text);
			ion3.ppmAsCACo3 = Q_Math.doubleParse(this.txt_KCaco3.Text);
			wt.K = ion3;

			CFeedWaterIon ion4 = new CFeedWaterIon();

			ion4.ionType = IonType.Mg;
			ion4.ppm = Q_Math.doubleParse(this.txt_Mgppm.Text);
			ion4.ppmAsCACo3 = Q_Math.doubleParse(this.txt_MgCaco3.Text);
			wt.Mg = ion4;

			CFeedWaterIon ion5 = new CFeedWaterIon();

			ion5.ionType = IonType.Ca;
			ion5.ppm = Q_Math.doubleParse(this.txt_Cappm.Text);
			ion5.ppmAsCACo3 = Q_Math.doubleParse(this.txt_CaCaco3.Text);
			wt.Ca = ion5;

			CFeedWaterIon ion6 = new CFeedWaterIon();

			ion6.ionType = IonType.Sr;
			ion6.ppm = Q_Math.doubleParse(this.txt_Srppm.Text);
			ion6.ppmAsCACo3 = Q_Math.doubleParse(this.txt_SrCaco3.Text);
			wt.Sr = ion6;

			CFeedWaterIon ion7 = new CFeedWaterIon();

			ion7.ionType = IonType.Ba;
			ion7.ppm = Q_Math.doubleParse(this.txt_Bappm.Text);
			ion7.ppmAsCACo3 = Q_Math.doubleParse(this.txt_BaCaco3.Text);
			wt.Ba = ion7;

			CFeedWaterIon ion8 = new CFeedWaterIon();

			ion8.ionType = IonType.F;
			ion8.ppm = Q_Math.doubleParse(this.txt_Fppm.Text);
			ion8.ppmAsCACo3 = Q_Math.doubleParse(this.txt_FCaco3.Text);
			wt.F = ion8;

			CFeedWaterIon ion9 = new CFeedWaterIon();

			ion9.ionType = IonType.Cl;
			ion9.ppm = Q_Math.doubleParse(this.txt_Clppm.Text);
			ion9.ppmAsCACo3 = Q_Math.doubleParse(this.txt_ClCaco3.Text);
			wt.Cl = ion9;

			CFeedWaterIon ion10 = new CFeedWaterIon();

			ion10.ionType = IonType.SO4;
			ion10.ppm = Q_Math.doubleParse(this.txt_SO4ppm.Text);
			ion10.ppmAsCACo3 = Q_Math.doubleParse(this.txt_SO4Caco3.Text);
			wt.SO4 = ion10;

			CFeedWaterIon ion11 = new CFeedWaterIon();

			ion11.ionType = IonType.NO3;
			ion11.ppm = Q_Math.doubleParse(this.txt_NO3ppm.Text);
			ion11.ppmAsCACo3 = Q_Math.doubleParse(this.txt_NO3Caco3.Text);
			wt.NO3 = ion11;

			CFeedWaterIon ion12 = new CFeedWaterIon();

			ion12.ionType = IonType.CO3;
			ion12.ppm = Q_Math.doubleParse(this.txt_CO3ppm.Text);
			ion12.ppmAsCACo3 = Q_Math.doubleParse(this.txt_CO3Caco3.Text);
			wt.CO3 = ion12;

			CFeedWaterIon ion13 = new CFeedWaterIon();

			ion13.ionType = IonType.HCO3;
			ion13.ppm = Q_Math.doubleParse(this.txt_HCO3ppm.Text);
			ion13.ppmAsCACo3 = Q_Math.doubleParse(this.txt_HCO3Caco3.Text);
			wt.HCO3 = ion13;

			CFeedWaterIon ion14 = new CFeedWaterIon();

			ion14.ionType = IonType.B;
			ion14.ppm = Q_Math.doubleParse(this.txt_Bppm.Text);
			ion14.ppmAsCACo3 = Q_Math.doubleParse(this.txt_BCaco3.Text);
			wt.B = ion14;

			CFeedWaterIon ion15 = new CFeedWaterIon();

			ion15.ionType = IonType.Br;
			ion15.ppm = Q_Math.doubleParse(this.txt_Brppm.Text);
			ion15.ppmAsCACo3 = Q_Math.doubleParse(this.txt_BrCaco3.Text);
			wt.Br = ion15;

			CFeedWaterIon ion16 = new CFeedWaterIon();

			ion16.ionType = IonType.SiO2;
			ion16.ppm = Q_Math.doubleParse(this.txt_SiO2ppm.Text);
			ion16.ppmAsCACo3 = Q_Math.doubleParse(this.txt_SiO2Caco3.Text);
			wt.SiO2 = ion16;

			CFeedWaterIon ion17 = new CFeedWaterIon();

			ion17.ionType = IonType.Fe;
			ion17.ppm = Q_Math.doubleParse(this.txt_Feppm.Text);
			ion17.ppmAsCACo3 = Q_Math.doubleParse(this.txt_FeCaco3.Text);
			wt.Fe = ion17;

			CFeedWaterIon ion18 = new CFeedWaterIon();

			ion18.ionType = IonType.PO4;
			ion18.ppm = Q_Math.doubleParse(this.txt_PO4ppm.Text);
			ion18.ppmAsCACo3 = Q_Math.doubleParse(this.txt_PO4Caco3.Text);
			wt.PO4 = ion18;

            // TDS is written into the record's existing TDS member, as in btnAdd_Clicked.
            wt.TDS.ppm = Q_Math.doubleParse(this.txt_totalDisolvedsolids.Text);

            // Saves through the parent directly instead of through saveData, so nothing in this
            // method catches an error from the save.
            _parent.saveWaterTypeDataToBinary(_waterTypeList);

            Listing();

			// Returns the buttons to add mode and blanks the form, including txt_num, so a second
			// Edit needs a new pick.
			btnClear_Clicked(null);

        }

		partial void btnDelete_Clicked(Foundation.NSObject sender)
		{
			// The lookup, removal, save and refresh share one try. Any failure, such as an empty
			// or non-numeric txt_num or no matching No, ends the method with no message. If the
			// save is what fails, the record is already gone from the list.
			try
			{
			    waterType wt = _waterTypeList.Where(x => x.No == int.Parse(this.txt_num.Text)).First();
			    // Removes the instance found above; other records keep their numbers, so later
			    // adds leave a gap (see getNewNo).
			    _waterTypeList.Remove(wt);
                _parent.saveWaterTypeDataToBinary(_waterTypeList);

			    Listing();

			    btnClear_Clicked(null);	
			}
			catch (Exception exc)
			{

			}
		}

		/// <summary>
		/// Puts the form into add mode: Add on, Edit and Delete off, then clearControl blanks every
		/// field.
		/// </summary>
		partial void btnClear_Clicked(Foundation.NSObject sender)
		{
			this.btn_save.Enabled = true;
			this.btn_edit.Enabled = false;
			this.btn_delete.Enabled = false;

			clearControl();
        }

        #endregion

        #region Datagrid functions

        /// <summary>
        /// Rebinds the grid to the current list through a new data source and a new delegate on
        /// every call. Add, edit and delete each call it after changing the list so that the grid
        /// shows the change.
        /// </summary>
        void Listing()
        {
            WaterTypeTableDataSource ds = new WaterTypeTableDataSource();
            try
            {
                // The data source is given the shared list itself, not a copy.
                ds.waterTypes = this._waterTypeList;
                waterTypeGrid.DataSource = ds;
                // The delegate is built around the same data source the grid uses, so the row it
                // reports through Click comes from the current list.
                _delegate = new WaterTypeTableDelegate(ds);

                
                waterTypeGrid.Delegate = _delegate;

                // The handler is attached only to the new delegate, so the active delegate carries
                // exactly one subscription.
                _delegate.Click += _delegate_Click;

            }
            catch (Exception exc)
            {

            }
        }

        /// <summary>
        /// Loads a picked record into the form and switches to edit mode: Add off, Edit and Delete
        /// on.
        /// </summary>
        void _delegate_Click(SoltaVo.waterType wt)
        {
            btn_save.Enabled = false;
            btn_edit.Enabled = true;
            btn_delete.Enabled = true;

            // txt_num holds the record number that btnEdit_Clicked and btnDelete_Clicked later use
            // to find this record again.
            this.txt_num.Text = wt.No.ToString();
            this.txt_waterTypeName.Text = wt.Name;

            // Twelve seawater names, six with a comma in the number and six without, have Delete
            // disabled while Edit stays enabled. The match is exact and case-sensitive, so a
            // record under any other spelling can still be deleted.
            if (this.txt_waterTypeName.Text == "Seawater, 32,000 ppm" ||
                this.txt_waterTypeName.Text == "Seawater, 34,000 ppm" ||
                this.txt_waterTypeName.Text == "Seawater, 36,000 ppm" ||
                this.txt_waterTypeName.Text == "Seawater, 38,000 ppm" ||
                this.txt_waterTypeName.Text == "Seawater, 40,000 ppm" ||
                this.txt_waterTypeName.Text == "Seawater, 42,000 ppm" ||
                this.txt_waterTypeName.Text == "Seawater, 32000 ppm" ||
                this.txt_waterTypeName.Text == "Seawater, 34000 ppm" ||
                this.txt_waterTypeName.Text == "Seawater, 36000 ppm" ||
                this.txt_waterTypeName.Text == "Seawater, 38000 ppm" ||
                this.txt_waterTypeName.Text == "Seawater, 40000 ppm" ||
                this.txt_waterTypeName.Text == "Seawater, 42000 ppm")
            {
                this.btn_delete.Enabled = false;
            }


            /// changetype에서 변경됨에 맞춰서 값 Set

            if (wt.Type == enumWaterType.NaCl)
            {
                // The radios are set from the record's Type so that changeType, called below,
                // applies that mode's locks. If Type matches none of the three, the radios keep
                // their current states.
                radio_nacl.State = NSCellStateValue.On;
                radio_tds.State = NSCellStateValue.Off;
                radio_user.State = NSCellStateValue.Off;
            }
            else if (wt.Type == enumWaterType.TDS)
            {
                radio_nacl.State = NSCellStateValue.Off;
                radio_tds.State = NSCellStateValue.On;
                radio_user.State = NSCellStateValue.Off;
            }
            else if (wt.Type == enumWaterType.USerDefine)
            {
                radio_nacl.State = NSCellStateValue.Off;
                radio_tds.State = NSCellStateValue.Off;
                radio_user.State = NSCellStateValue.On;
            }

            // This must run before the values below are written, because changeType zeroes every
            // ion field and, in NaCl and TDS modes, the TDS box as well.
            changeType(null);
            // TDS is restored after changeType, so it survives even in the modes that zero it.
            txt_totalDisolvedsolids.Text = wt.TDS.ppm.ToString();


            #region 이온 값 표시

			// Values are shown with plain ToString formatting, not rounded to two decimals the way
			// setIonPPMData's output is.
			txt_NH4ppm.Text = wt.NH4.ppm.ToString();
			txt_Nappm.Text = wt.Na.ppm.ToString();
			txt_Kppm.Text = wt.K.ppm.ToString();
			txt_Mgppm.Text = wt.Mg.ppm.ToString();
			txt_Cappm.Text = wt.Ca.ppm.ToString();
			txt_Srppm.Text = wt.Sr.ppm.ToString();
			txt_Bappm.Text = wt.Ba.ppm.ToString();
			txt_Fppm.Text = wt.F.ppm.ToString();
			txt_Clppm.Text = wt.Cl.ppm.ToString();
			txt_SO4ppm.Text = wt.SO4.ppm.ToString();
			txt_NO3ppm.Text = wt.NO3.ppm.ToString();
			txt_CO3ppm.Text = wt.CO3.ppm.ToString();
			txt_HCO3ppm.Text = wt.HCO3.ppm.ToString();
			txt_Bppm.Text = wt.B.ppm.ToString();
			txt_Brppm.Text = wt.Br.ppm.ToString();
			txt_SiO2ppm.Text = wt.SiO2.ppm.ToString();
			txt_Feppm.Text = wt.Fe.ppm.ToString();
			txt_PO4ppm.Text = wt.PO4.ppm.ToString();
			txt_NH4caco3.Text = wt.NH4.ppmAsCACo3.ToString();
			txt_NaCaco3.Text = wt.Na.ppmAsCACo3.ToString();
			txt_KCaco3.Text = wt.K.ppmAsCACo3.ToString();
			txt_MgCaco3.Text = wt.Mg.ppmAsCACo3.ToString();
			txt_CaCaco3.Text = wt.Ca.ppmAsCACo3.ToString();
			txt_SrCaco3.Text = wt.Sr.ppmAsCACo3.ToString();
			txt_BaCaco3.Text = wt.Ba.ppmAsCACo3.ToString();
			txt_FCaco3.Text = wt.F.ppmAsCACo3.ToString();
			txt_ClCaco3.Text = wt.Cl.ppmAsCACo3.ToString();
			txt_SO4Caco3.Text = wt.SO4.ppmAsCACo3.ToString();
			txt_NO3Caco3.Text = wt.NO3.ppmAsCACo3.ToString();
			txt_CO3Caco3.Text = wt.CO3.ppmAsCACo3.ToString();
			txt_HCO3Caco3.Text = wt.HCO3.ppmAsCACo3.ToString();
			txt_BCaco3.Text = wt.B.ppmAsCACo3.ToString();
			txt_BrCaco3.Text = wt.Br.ppmAsCACo3.ToString();
			txt_SiO2Caco3.Text = wt.SiO2.ppmAsCACo3.ToString();
			txt_FeCaco3.Text = wt.Fe.ppmAsCACo3.ToString();
            txt_PO4Caco3.Text = wt.PO4.ppmAsCACo3.ToString();

            #endregion
        }

        #endregion

        

        #region set Ion PPM Data

        /// <summary>
        /// Fills every ion field from the TDS box according to radioValue. Computed values are
        /// rounded to two decimals, and every other field, in both units, is set to "0",
        /// overwriting anything typed by hand.
        /// </summary>
        void setIonPPMData()
        {
            // A fresh formula-weight table, used in place of the field of the same name for the
            // rest of this method.
            _FW fw = Q_Functions.Molecular_weight();

            // An empty or non-numeric TDS box gives 0 here, and the formulas below run with that
            // 0.
            Double totalDisolvedsolids_ppm = this.txt_totalDisolvedsolids.DoubleValue;
            
            #region NaCl 가 선택된 경우 - NA && CL

            // In NaCl mode the TDS is split in proportion to the two formula weights. Before
            // rounding, Na + Cl = TDS * (fw.Na + fw.Cl) / (fw.Na + fw.Cl), which is exactly TDS.
            if (radioValue == "nacl")
            {
                //Sodium Chloride =NaCl
                double _Na = totalDisolvedsolids_ppm * fw.Na / (fw.Na + fw.Cl);
                // Cl takes the remaining share, fw.Cl / (fw.Na + fw.Cl), of the same TDS.
                double _Cl = totalDisolvedsolids_ppm * fw.Cl / (fw.Na + fw.Cl);

                // These use the same doubled factors as Txt_Nappm_MouseLeave and
                // Txt_Clppm_MouseLeave, so leaving either field reproduces these values up to the
                // two-decimal rounding.
                double _Na_caco3 = _Na * 100 / (fw.Na * 2);
                double _Cl_caco3 = _Cl * 100 / (fw.Cl * 2);

                // Every ion other than Na and Cl is set to zero in both units, including Fe and
                // PO4.
                txt_NH4ppm.Text = "0";
                txt_Nappm.Text = Math.Round(_Na, 2).ToString();
                txt_Kppm.Text = "0";
                txt_Mgppm.Text = "0";
                txt_Cappm.Text = "0";
                txt_Srppm.Text = "0";
                txt_Bappm.Text = "0";
                txt_Fppm.Text = "0";
                txt_Clppm.Text = Math.Round(_Cl, 2).ToString();
                txt_SO4ppm.Text = "0";
                txt_NO3ppm.Text = "0";
                txt_CO3ppm.Text = "0";
                txt_HCO3ppm.Text = "0";
                txt_Bppm.Text = "0";
                txt_Brppm.Text = "0";
                txt_SiO2ppm.Text = "0";
                txt_Feppm.Text = "0";
                txt_PO4ppm.Text = "0";
                txt_NH4caco3.Text = "0";
                txt_NaCaco3.Text = Math.Round(_Na_caco3, 2).ToString();
                txt_KCaco3.Text = "0";
                txt_MgCaco3.Text = "0";
                txt_CaCaco3.Text = "0";
                txt_SrCaco3.Text = "0";
                txt_BaCaco3.Text = "0";
                txt_FCaco3.Text = "0";
                txt_ClCaco3.Text = Math.Round(_Cl_caco3, 2).ToString();
                txt_SO4Caco3.Text = "0";
                txt_NO3Caco3.Text = "0";
                txt_CO3Caco3.Text = "0";
                txt_HCO3Caco3.Text = "0";
                txt_BCaco3.Text = "0";
                txt_BrCaco3.Text = "0";
                txt_SiO2Caco3.Text = "0";
                txt_FeCaco3.Text = "0";
                txt_PO4Caco3.Text = "0";



            }
            #endregion
            #region TDS가 선택된 경우

            // In TDS mode, Na, Cl and Mg follow linear formulas in TDS; Ca, SO4, CO3, HCO3 and B
            // are fixed numbers independent of TDS; and all other ions are zero. For example, TDS
            // 35000 gives Na = 35000 * 0.3212 - 617.92 = 10624.08, Cl = 35000 * 0.6186 - 2655.7 =
            // 18995.3 and Mg = 35000 * 0.0357 + 57.582 = 1307.08 after rounding.
            if (radioValue == "tds")
            {
                //Na+, Cl-, Calcium Ca2+, Magnesium Mg2+, sulfate SO42- + potassium K, Strontium Sr, Boron B, Bromide Br
                //Source: http:/ethesis.nitrkl.ac.in/735/1/109CH0026.pdf (Impact of Reverse Osmosis System)
                double _Na = totalDisolvedsolids_ppm * 0.3212 - 617.92;
                // Nothing clamps these results. At TDS 0, Na is -617.92 and Cl is -2655.7, and Cl
                // stays negative for any TDS below about 4293.1, which is 2655.7 / 0.6186.
                double _Cl = totalDisolvedsolids_ppm * 0.6186 - 2655.7;
                double _Mg = totalDisolvedsolids_ppm * 0.0357 + 57.582;

                double _Na_caco3 = _Na * 100 / (fw.Na * 2);
                double _Cl_caco3 = _Cl * 100 / (fw.Cl * 2);
                double _Mg_caco3 = _Mg * 100 / (fw.Mg);
                // Ca, SO4, CO3, HCO3 and B are written with the same values whatever the TDS, so
                // the ion total does not track the TDS entered.
                double _Ca = 431.51;
                double _ca_caco3 = _Ca * 100 / fw.Ca;
                double _So4 = 3054.07;
                double _so4_caco3 = _So4 * 100 / (fw.SO4);
                double _co3 = 3.46;
                double _co3_caco3 = _co3 * 100 / (fw.CO3);
                double _hco3 = 157.52;
                // HCO3 and B use doubled factors, while Ca, SO4, CO3 and Mg use single ones,
                // matching the mouse-leave handlers for those ions.
                double _hco3_caco3 = _hco3 * 100 / (fw.HCO3 * 2);
                double _b = 4.78;
                double _b_caco3 = _b * 100 / (fw.B * 2);

                // The zero fields match the NaCl branch, except for the seven ions computed above.
                txt_NH4ppm.Text = "0";
                txt_Nappm.Text = Math.Round(_Na, 2).ToString();
                txt_Kppm.Text = "0";
                txt_Mgppm.Text = Math.Round(_Mg, 2).ToString();
                txt_Cappm.Text = Math.Round(_Ca, 2).ToString();
                txt_Srppm.Text = "0";
                txt_Bappm.Text = "0";
                txt_Fppm.Text = "0";
                txt_Clppm.Text = Math.Round(_Cl, 2).ToString();
                txt_SO4ppm.Text = Math.Round(_So4, 2).ToString();
                txt_NO3ppm.Text = "0";
                txt_CO3ppm.Text = Math.Round(_co3, 2).ToString();
                txt_HCO3ppm.Text = Math.Round(_hco3, 2).ToString();
                txt_Bppm.Text = Math.Round(_b, 2).ToString();
                txt_Brppm.Text = "0";
                txt_SiO2ppm.Text = "0";
                txt_Feppm.Text = "0";
                txt_PO4ppm.Text = "0";
                txt_NH4caco3.Text = "0";
                txt_NaCaco3.Text = Math.Round(_Na_caco3, 2).ToString();
                txt_KCaco3.Text = "0";
                txt_MgCaco3.Text = Math.Round(_Mg_caco3, 2).ToString();
                txt_CaCaco3.Text = Math.Round(_ca_caco3, 2).ToString();
                txt_SrCaco3.Text = "0";
                txt_BaCaco3.Text = "0";
                txt_FCaco3.Text = "0";
                txt_ClCaco3.Text = Math.Round(_Cl_caco3, 2).ToString();
                txt_SO4Caco3.Text = Math.Round(_so4_caco3, 2).ToString();
                txt_NO3Caco3.Text = "0";
                txt_CO3Caco3.Text = Math.Round(_co3_caco3, 2).ToString();
                txt_HCO3Caco3.Text = Math.Round(_hco3_caco3, 2).ToString();
                txt_BCaco3.Text = Math.Round(_b_caco3, 2).ToString();
                txt_BrCaco3.Text = "0";
                txt_SiO2Caco3.Text = "0";
                txt_FeCaco3.Text = "0";
                txt_PO4Caco3.Text = "0";
            }
            #endregion

            #region user-define가 선택된 경우

            // The User-Define branch runs the same formulas and constants as the TDS branch, line
            // for line. The only difference between the two modes is in changeType, which leaves
            // these fields editable in User-Define.
            if (radioValue == "user")
            {
                //Na+, Cl-, Calcium Ca2+, Magnesium Mg2+, sulfate SO42- + potassium K, Strontium Sr, Boron B, Bromide Br
                //Source: http:/ethesis.nitrkl.ac.in/735/1/109CH0026.pdf (Impact of Reverse Osmosis System)
                double _Na = totalDisolvedsolids_ppm * 0.3212 - 617.92;
                // As in the TDS branch, this goes negative for small TDS values.
                double _Cl = totalDisolvedsolids_ppm * 0.6186 - 2655.7;
                double _Mg = totalDisolvedsolids_ppm * 0.0357 + 57.582;

                double _Na_caco3 = _Na * 100 / (fw.Na * 2);
                double _Cl_caco3 = _Cl * 100 / (fw.Cl * 2);
                double _Mg_caco3 = _Mg * 100 / (fw.Mg);
                double _Ca = 431.51;
                double _ca_caco3 = _Ca * 100 / fw.Ca;
                double _So4 = 3054.07;
                double _so4_caco3 = _So4 * 100 / (fw.SO4);
                double _co3 = 3.46;
                double _co3_caco3 = _co3 * 100 / (fw.CO3);
                double _hco3 = 157.52;
                double _hco3_caco3 = _hco3 * 100 / (fw.HCO3 * 2);
                double _b = 4.78;
                double _b_caco3 = _b * 100 / (fw.B * 2);


                // These writes replace any values typed in User-Define mode each time a key is
                // pressed in the TDS box.
                txt_NH4ppm.Text = "0";
                txt_Nappm.Text = Math.Round(_Na, 2).ToString();
                txt_Kppm.Text = "0";
                txt_Mgppm.Text = Math.Round(_Mg, 2).ToString();
                txt_Cappm.Text = Math.Round(_Ca, 2).ToString();
                txt_Srppm.Text = "0";
                txt_Bappm.Text = "0";
                txt_Fppm.Text = "0";
                txt_Clppm.Text = Math.Round(_Cl, 2).ToString();
                txt_SO4ppm.Text = Math.Round(_So4, 2).ToString();
                txt_NO3ppm.Text = "0";
                txt_CO3ppm.Text = Math.Round(_co3, 2).ToString();
                txt_HCO3ppm.Text = Math.Round(_hco3, 2).ToString();
                txt_Bppm.Text = Math.Round(_b, 2).ToString();
                txt_Brppm.Text = "0";
                txt_SiO2ppm.Text = "0";
                txt_Feppm.Text = "0";
                txt_PO4ppm.Text = "0";
                txt_NH4caco3.Text = "0";
                txt_NaCaco3.Text = Math.Round(_Na_caco3, 2).ToString();
                txt_KCaco3.Text = "0";
                txt_MgCaco3.Text = Math.Round(_Mg_caco3, 2).ToString();
                txt_CaCaco3.Text = Math.Round(_ca_caco3, 2).ToString();
                txt_SrCaco3.Text = "0";
                txt_BaCaco3.Text = "0";
                txt_FCaco3.Text = "0";
                txt_ClCaco3.Text = Math.Round(_Cl_caco3, 2).ToString();
                txt_SO4Caco3.Text = Math.Round(_so4_caco3, 2).ToString();
                txt_NO3Caco3.Text = "0";
                txt_CO3Caco3.Text = Math.Round(_co3_caco3, 2).ToString();
                txt_HCO3Caco3.Text = Math.Round(_hco3_caco3, 2).ToString();
                txt_BCaco3.Text = Math.Round(_b_caco3, 2).ToString();
                txt_BrCaco3.Text = "0";
                txt_SiO2Caco3.Text = "0";
                txt_FeCaco3.Text = "0";
                txt_PO4Caco3.Text = "0";

            }

            #endregion
        }

        #endregion
    }
}
