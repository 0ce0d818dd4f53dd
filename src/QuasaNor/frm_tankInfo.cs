/*
 * Shows one pass's raw, adjusted-feed and permeate ion concentrations and CO2 values, and lets the
 * user pick up to three of TDS and sixteen ion codes, which are saved as that pass's
 * TankInfo.selectedIonTypes. After the nib loads, AwakeFromNib hooks window closing to end the
 * modal loop and applies language texts and number formatters. The caller then calls setPassIndex
 * and after that setParent, which fills the fields from the parent's project and ticks the saved
 * choices. The checkbox actions route through checkboxClicked, which turns a fourth choice back
 * off. Saving gathers the ticked codes, asks whether to apply them to passes 0 to 2 as well, marks
 * the project changed, refreshes the parent and closes.
 */
using System;
using System.Xml;

using Foundation;
using AppKit;
using SoltaVo;

namespace QuasaNor
{
    public partial class frm_tankInfo : NSWindow
    {
        #region Private Variables
        /// <summary>
        /// Index into the project's passList and passExportList for the pass shown. It stays -1
        /// until setPassIndex runs, so setParent must come after that call or its list lookups
        /// fail.
        /// </summary>
        int _passIndex = -1;
        /// <summary>
        /// Reused by setLanguage to load the TankInfo language file.
        /// </summary>
        XmlDocument _xdoc = new XmlDocument();
        /// <summary>
        /// Path of the language XML read by setLanguage, under the "default" language folder of the
        /// application's startup path. When the file is absent, the nib's own texts stay in place.
        /// </summary>
        string _langFileName = Application.StartupPath + "lang/" + "default" + "/TankInfo.xml";

        string msg_updated = string.Empty;
        /// <summary>
        /// confirmMsg, confirmTitle, errorMsg, btnApply and btnCancel start empty and are filled
        /// only when setLanguage finds the language file. They supply the save confirmation dialog
        /// and the popup for too many choices.
        /// </summary>
        string confirmMsg = string.Empty;
        string confirmTitle = string.Empty;
        string errorMsg = string.Empty;
        string saved = string.Empty;
        string btnApply = string.Empty;
        string btnCancel = string.Empty;

        /// <summary>
        /// Project controller passed to setParent. Its _Project supplies the pass data shown here
        /// and receives the saved selection.
        /// </summary>
        ucProjectController _parent;
        /// <summary>
        /// Maps ion codes to display names for the row labels once setLanguage loads IonNames.xml.
        /// </summary>
        SoltaVo.IonNames _ionNames = new SoltaVo.IonNames();
        #endregion
        #region Construct / Destruct
        public frm_tankInfo(IntPtr handle) : base(handle)
        {
        }

        [Export("initWithCoder:")]
        public frm_tankInfo(NSCoder coder) : base(coder)
        {
        }
        #endregion

        /// <summary>
        /// Counts the ticked boxes among the TDS box and the sixteen ion boxes. If the count is
        /// over three, it shows errorMsg and sets the box that raised the action back to Off. The
        /// clicked box is counted with its new state, so the count already includes the box just
        /// ticked.
        /// </summary>
        void checkboxClicked(NSObject sender)
        {
            int check = 0;

            if (chk_tds.State == NSCellStateValue.On)
                check++;
            if (chk_ammonium.State == NSCellStateValue.On)
                check++;
            if (chk_sodium.State == NSCellStateValue.On)
                check++;
            if (chk_potassium.State == NSCellStateValue.On)
                check++;
            if (chk_magnesium.State == NSCellStateValue.On)
                check++;
            if (chk_calcium.State == NSCellStateValue.On)
                check++;
            if (chk_strontium.State == NSCellStateValue.On) 
                check++;
            if (chk_barium.State == NSCellStateValue.On)
                check++;
            if (chk_fluoride.State == NSCellStateValue.On)
                check++;
            if (chk_chloride.State == NSCellStateValue.On)
                check++;
            if (chk_sulfate.State == NSCellStateValue.On) 
                check++;                                 
            if ( chk_nitrate.State == NSCellStateValue.On) 
                check++;
            if (chk_carbonate.State == NSCellStateValue.On)
                check++;
            if (chk_bicarbonate.State == NSCellStateValue.On)
                check++;
            if (chk_boron.State == NSCellStateValue.On) 
                check++;
            if (chk_bromide.State == NSCellStateValue.On) 
                check++;
            if (silica.State == NSCellStateValue.On) 
                check++;
            // Example: TDS, Na and Cl are on and the user ticks Mg, giving check = 4. The message
            // appears and Mg is turned off, which leaves three. Unticking a box lowers the count,
            // so it never triggers this branch.
            if(check > 3)
            {
                MessageBox.Show(errorMsg);
                ((NSButton)sender).State = NSCellStateValue.Off;
            }               
        }
        #region Override Methods
        /// <summary>
        /// Runs once the nib's outlets are connected. The order matters: the close handler is
        /// hooked first, then texts are applied, then the formatters are set. All of this happens
        /// before setParent writes values into the fields.
        /// </summary>
        public override void AwakeFromNib()
        {
            base.AwakeFromNib();

            // Attached here so that every Close call, from Save or Cancel, passes through
            // Handle_WillClose and ends the modal loop.
            this.WillClose += Handle_WillClose;

            // Writes label and button titles, so it needs the outlets that are available only from
            // this point on.
            setLanguage();

            // Gives each numeric field of the raw, adjusted-feed and permeate columns, and the
            // three CO2 fields, a NumberOnlyFormatter for its input.
            txt_rawB.Formatter = new NumberOnlyFormatter();
            txt_rawF.Formatter = new NumberOnlyFormatter();
            txt_rawK.Formatter = new NumberOnlyFormatter();
            txt_rawBa.Formatter = new NumberOnlyFormatter();
            txt_rawBr.Formatter = new NumberOnlyFormatter();
            txt_rawCa.Formatter = new NumberOnlyFormatter();
            txt_rawCl.Formatter = new NumberOnlyFormatter();
            txt_rawMg.Formatter = new NumberOnlyFormatter();
            txt_rawNa.Formatter = new NumberOnlyFormatter();
            txt_rawSr.Formatter = new NumberOnlyFormatter();
            txt_rawNH4.Formatter = new NumberOnlyFormatter();
            txt_rawNO3.Formatter = new NumberOnlyFormatter();
            txt_CO3.Formatter = new NumberOnlyFormatter();
            txt_HCO3.Formatter = new NumberOnlyFormatter();
            txt_rawSO4.Formatter = new NumberOnlyFormatter();
            txt_rawTDS.Formatter = new NumberOnlyFormatter();
            txt_rawSiO2.Formatter = new NumberOnlyFormatter();

            txt_feedB.Formatter = new NumberOnlyFormatter();
            txt_feedF.Formatter = new NumberOnlyFormatter();
            txt_feedK.Formatter = new NumberOnlyFormatter();
            txt_feedBa.Formatter = new NumberOnlyFormatter();
            txt_feedBr.Formatter = new NumberOnlyFormatter();
            txt_feedCa.Formatter = new NumberOnlyFormatter();
            txt_feedCl.Formatter = new NumberOnlyFormatter();
            txt_feedMg.Formatter = new NumberOnlyFormatter();
            txt_feedNa.Formatter = new NumberOnlyFormatter();
            txt_feedSr.Formatter = new NumberOnlyFormatter();
            txt_feedNH4.Formatter = new NumberOnlyFormatter();
            txt_feedNO3.Formatter = new NumberOnlyFormatter();
            txt_feedCO3.Formatter = new NumberOnlyFormatter();
            txt_feedHCO3.Formatter = new NumberOnlyFormatter();
            txt_feedSO4.Formatter = new NumberOnlyFormatter();
            txt_feedTDS.Formatter = new NumberOnlyFormatter();
            txt_feedSiO2.Formatter = new NumberOnlyFormatter();

            txt_permeateB.Formatter = new NumberOnlyFormatter();
            txt_permeateF.Formatter = new NumberOnlyFormatter();
            txt_permeateK.Formatter = new NumberOnlyFormatter();
            txt_permeateBa.Formatter = new NumberOnlyFormatter();
            txt_permeateBr.Formatter = new NumberOnlyFormatter();
            txt_permeateCa.Formatter = new NumberOnlyFormatter();
            txt_permeateCl.Formatter = new NumberOnlyFormatter();
            txt_permeateMg.Formatter = new NumberOnlyFormatter();
            txt_permeateNa.Formatter = new NumberOnlyFormatter();
            txt_permeateSr.Formatter = new NumberOnlyFormatter();
            txt_permeateNH4.Formatter = new NumberOnlyFormatter();
            txt_permeateNO3.Formatter = new NumberOnlyFormatter();
            txt_permeateCO3.Formatter = new NumberOnlyFormatter();
            txt_permeateHCO3.Formatter = new NumberOnlyFormatter();
            txt_permeateSO4.Formatter = new NumberOnlyFormatter();
            txt_permeateTDS.Formatter = new NumberOnlyFormatter();
            txt_permeateSiO2.Formatter = new NumberOnlyFormatter();

            txt_rawCO2.Formatter = new NumberOnlyFormatter();
            txt_adjstCO2.Formatter = new NumberOnlyFormatter();
            txt_perCO2.Formatter = new NumberOnlyFormatter();

        }

        #endregion

        /// <summary>
        /// Makes an independent copy by serializing the object to JSON with Json.NET and reading it
        /// back. Only members that Json.NET serializes carry over, and T must be something it can
        /// rebuild.
        /// </summary>
        public static T DeepCopy<T>(T other)
        {
            using (var ms = new System.IO.MemoryStream()) {
                var serializedObject = Newtonsoft.Json.JsonConvert.SerializeObject(other);
                return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(serializedObject);
            }
        }

        #region Public Methods
        /// <summary>
        /// Fills the form from the parent's project for the pass at _passIndex. It needs
        /// setPassIndex to have run and the nib to be loaded, because it indexes two lists and
        /// writes to the outlets. It keeps the controller so that btnSave_clicked can later write
        /// into the same project.
        /// </summary>
        public void setParent(ref ucProjectController p)
        {
            _parent = p;

            SoltaVo.CTankInfo _passTank = _parent._Project.passList[_passIndex].TankInfo;

            // Export data for this pass. Its Feed, AdjFeed and TPer ion sets fill the raw,
            // adjusted-feed and permeate columns.
            SoltaVo.ProjectExportData _obj = _parent._Project.passExportList[_passIndex];

            // For the first pass with raw water blending above zero, the raw column shows a
            // balanced result instead of the stored feed. For example, with _passIndex = 0 and
            // RawWaterBlending = 0.2, the calculation runs; at 0 or on any later pass it is
            // skipped.
            if( (_passIndex == 0 && _parent._Project.RawWaterBlending > 0))
            {
                // The ion balance calculation runs on a JSON copy, so it works on p2 rather than
                // on the parent's _Project object.
                SoltaVo.Project p2 = DeepCopy(_parent._Project);
                SoltaVo.QCalculate _calc = new SoltaVo.QCalculate();

                // Runs on the copy passed by ref for pass 0. Its BalancedPPM then becomes the
                // source for the raw column.
                _calc.startIonbanceCalculate(ref p2, 0);

                _obj.Feed = p2.BalancedPPM;
               
            }

            // When part of this pass's permeate is split off, the permeate column uses the pass's
            // Per_TotalPPM3 instead of the export's TPer.
            if( _parent._Project.passList[_passIndex].PermeateSplitInfo.Partial > 0)
            {               
                _obj.TPer = _parent._Project.passList[_passIndex].Per_TotalPPM3;

            }


            // The raw column takes each ion straight from Feed, after any replacement made above.
            txt_rawNH4.DoubleValue = _obj.Feed.NH4;
            txt_rawNa.DoubleValue = _obj.Feed.Na;
            txt_rawK.DoubleValue = _obj.Feed.K;
            txt_rawMg.DoubleValue = _obj.Feed.Mg;
            txt_rawCa.DoubleValue = _obj.Feed.Ca;
            txt_rawSr.DoubleValue = _obj.Feed.Sr;
            txt_rawBa.DoubleValue = _obj.Feed.Ba;
            txt_rawF.DoubleValue = _obj.Feed.F;
            txt_rawCl.DoubleValue = _obj.Feed.Cl;
            txt_rawSO4.DoubleValue = _obj.Feed.SO4;
            txt_rawNO3.DoubleValue = _obj.Feed.NO3;
            txt_CO3.DoubleValue = _obj.Feed.CO3;
            txt_HCO3.DoubleValue = _obj.Feed.HCO3;
            txt_rawB.DoubleValue = _obj.Feed.B;
            txt_rawBr.DoubleValue = _obj.Feed.Br;
            txt_rawSiO2.DoubleValue = _obj.Feed.SiO2;


            // Adds the sixteen feed ion values. For example, Na 100, Cl 150 and all others 0 give
            // 250.
            double sum = 0;

            sum += _obj.Feed.NH4;
            sum += _obj.Feed.Na;
            sum += _obj.Feed.K;
            sum += _obj.Feed.Mg;
            sum += _obj.Feed.Ca;
            sum += _obj.Feed.Sr;
            sum += _obj.Feed.Ba;
            sum += _obj.Feed.F;
            sum += _obj.Feed.Cl;
            sum += _obj.Feed.SO4;
            sum += _obj.Feed.NO3;
            sum += _obj.Feed.CO3;
            sum += _obj.Feed.HCO3;
            sum += _obj.Feed.B;
            sum += _obj.Feed.Br;
            sum += _obj.Feed.SiO2;

            txt_rawTDS.DoubleValue = sum;

            // The raw TDS field ends up holding the value from Q_Functions.GetTDS for the feed,
            // because this line is the last write to that field.
            txt_rawTDS.DoubleValue = SoltaVo.Q_Functions.GetTDS(_obj.Feed);
            // The adjusted-feed column, TDS included, comes from AdjFeed as stored. No total is
            // computed here.
            txt_feedTDS.DoubleValue = _obj.AdjFeed.TDS;
            txt_feedNH4.DoubleValue = _obj.AdjFeed.NH4;
            txt_feedNa.DoubleValue = _obj.AdjFeed.Na;
            txt_feedK.DoubleValue = _obj.AdjFeed.K;
            txt_feedMg.DoubleValue = _obj.AdjFeed.Mg;
            txt_feedCa.DoubleValue = _obj.AdjFeed.Ca;
            txt_feedSr.DoubleValue = _obj.AdjFeed.Sr;
            txt_feedBa.DoubleValue = _obj.AdjFeed.Ba;
            txt_feedF.DoubleValue = _obj.AdjFeed.F;
            txt_feedCl.DoubleValue = _obj.AdjFeed.Cl;
            txt_feedSO4.DoubleValue = _obj.AdjFeed.SO4;
            txt_feedNO3.DoubleValue = _obj.AdjFeed.NO3;
            txt_feedCO3.DoubleValue = _obj.AdjFeed.CO3;
            txt_feedHCO3.DoubleValue = _obj.AdjFeed.HCO3;
            txt_feedB.DoubleValue = _obj.AdjFeed.B;
            txt_feedBr.DoubleValue = _obj.AdjFeed.Br;
            txt_feedSiO2.DoubleValue = _obj.AdjFeed.SiO2;

            // The permeate column comes from TPer, which may have been replaced by the
            // split-permeate values above.
            txt_permeateTDS.DoubleValue = _obj.TPer.TDS;
            txt_permeateNH4.DoubleValue = _obj.TPer.NH4;
            txt_permeateNa.DoubleValue = _obj.TPer.Na;
            txt_permeateNa.DoubleValue = _obj.TPer.Na;
            txt_permeateK.DoubleValue = _obj.TPer.K;
            txt_permeateMg.DoubleValue = _obj.TPer.Mg;
            txt_permeateCa.DoubleValue = _obj.TPer.Ca;
            txt_permeateSr.DoubleValue = _obj.TPer.Sr;
            txt_permeateBa.DoubleValue = _obj.TPer.Ba;
            txt_permeateF.DoubleValue = _obj.TPer.F;
            txt_permeateCl.DoubleValue = _obj.TPer.Cl;
            txt_permeateSO4.DoubleValue = _obj.TPer.SO4;
            txt_permeateNO3.DoubleValue = _obj.TPer.NO3;
            txt_permeateCO3.DoubleValue = _obj.TPer.CO3;
            txt_permeateHCO3.DoubleValue = _obj.TPer.HCO3;
            txt_permeateB.DoubleValue = _obj.TPer.B;
            txt_permeateBr.DoubleValue = _obj.TPer.Br;
            txt_permeateSiO2.DoubleValue = _obj.TPer.SiO2;

            // The three CO2 fields are read directly from the pass object, not from the export
            // data.
            txt_rawCO2.DoubleValue = _parent._Project.passList[_passIndex].CO2_RawWater;
            txt_adjstCO2.DoubleValue = _parent._Project.passList[_passIndex].CO2;
            txt_perCO2.DoubleValue = _parent._Project.passList[_passIndex].CO2_Permeate;


            // Restores the saved choices by ticking each box whose code appears in
            // selectedIonTypes. Boxes are only ever set On here, never Off. For example,
            // {"TDS","Na",null} ticks the TDS and sodium boxes.
            if (isCheck("TDS", _parent._Project.passList[_passIndex].TankInfo.selectedIonTypes)) chk_tds.State = NSCellStateValue.On;
            if (isCheck("NH4", _parent._Project.passList[_passIndex].TankInfo.selectedIonTypes)) chk_ammonium.State = NSCellStateValue.On;
            if (isCheck("Na", _parent._Project.passList[_passIndex].TankInfo.selectedIonTypes)) chk_sodium.State = NSCellStateValue.On;
            if (isCheck("K", _parent._Project.passList[_passIndex].TankInfo.selectedIonTypes)) chk_potassium.State = NSCellStateValue.On;
            if (isCheck("Mg", _parent._Project.passList[_passIndex].TankInfo.selectedIonTypes)) chk_magnesium.State = NSCellStateValue.On;
            if (isCheck("Ca", _parent._Project.passList[_passIndex].TankInfo.selectedIonTypes)) chk_calcium.State = NSCellStateValue.On;
            if (isCheck("Sr", _parent._Project.passList[_passIndex].TankInfo.selectedIonTypes)) chk_strontium.State = NSCellStateValue.On;
            if (isCheck("Ba", _parent._Project.passList[_passIndex].TankInfo.selectedIonTypes)) chk_barium.State = NSCellStateValue.On;
            if (isCheck("F", _parent._Project.passList[_passIndex].TankInfo.selectedIonTypes)) chk_fluoride.State = NSCellStateValue.On;
            if (isCheck("Cl", _parent._Project.passList[_passIndex].TankInfo.selectedIonTypes)) chk_chloride.State = NSCellStateValue.On;
            if (isCheck("SO4", _parent._Project.passList[_passIndex].TankInfo.selectedIonTypes)) chk_sulfate.State = NSCellStateValue.On;
            if (isCheck("NO3", _parent._Project.passList[_passIndex].TankInfo.selectedIonTypes)) chk_nitrate.State = NSCellStateValue.On;
            if (isCheck("CO3", _parent._Project.passList[_passIndex].TankInfo.selectedIonTypes)) chk_carbonate.State = NSCellStateValue.On;
            if (isCheck("HCO3", _parent._Project.passList[_passIndex].TankInfo.selectedIonTypes)) chk_bicarbonate.State = NSCellStateValue.On;
            if (isCheck("B", _parent._Project.passList[_passIndex].TankInfo.selectedIonTypes)) chk_boron.State = NSCellStateValue.On;
            if (isCheck("Br", _parent._Project.passList[_passIndex].TankInfo.selectedIonTypes)) chk_bromide.State = NSCellStateValue.On;
            if (isCheck("SiO2", _parent._Project.passList[_passIndex].TankInfo.selectedIonTypes)) silica.State = NSCellStateValue.On;
        }
        /// <summary>
        /// Linear search with exact, case-sensitive string equality. Null entries never match, so
        /// unused slots in a saved array are harmless here.
        /// </summary>
        bool isCheck(string code, string[] selectedIonTypes)
        {
            for (int i = 0; i < selectedIonTypes.Length; i++)
            {
                if (selectedIonTypes[i] == code)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Must be called before setParent, which uses this index for every list lookup.
        /// </summary>
        public void setPassIndex(int pasSIndex)
        {
            _passIndex = pasSIndex;
        }
        public void updateProjectInfo()
        {

        }

        #endregion

        #region Set Language
        /// <summary>
        /// Applies localized texts when the two XML files exist. Each file is handled on its own,
        /// so a missing TankInfo.xml still allows ion names to load, and the reverse.
        /// </summary>
        void setLanguage()
        {
            #region FormLoad Language
            if (System.IO.File.Exists(_langFileName)) {
                _xdoc.Load(_langFileName);
                // All form strings are attributes on the single lanStrings/lang element.
                XmlNode node = _xdoc.SelectSingleNode("lanStrings/lang");
                LanguageSupporter.changeText(this.lbl_passNumber, node, "Ion");
                LanguageSupporter.changeText(this.lbl_rawWater2, node, "RawWater");
                LanguageSupporter.changeText(this.lbl_adjfeedWater, node, "AdjFeedWater");
                LanguageSupporter.changeText(this.lbl_permeateWater, node, "PermeateWater");
                LanguageSupporter.changeText(this.lbl_text, node, "Only3Msg");

                // These attributes are read directly, so the lang element must carry each of them
                // for this block to complete.
                confirmMsg = node.Attributes["ApplyConfirmMsg"].Value.ToString();
                confirmTitle = node.Attributes["ConfirmWindowTitle"].Value.ToString();
                errorMsg = node.Attributes["Only3MsgPopup"].Value.ToString();
                // The apply and cancel titles go both onto the buttons and into fields, because
                // the confirm dialog in btnSave_clicked uses the same words.
                btn_apply.Title = node.Attributes["btnApply"].Value.ToString();
                btn_cancel.Title = node.Attributes["btnCancel"].Value.ToString();

                btnApply = node.Attributes["btnApply"].Value.ToString();
                btnCancel = node.Attributes["btnCancel"].Value.ToString();
            }
            //IonNames
            string ionNameFile = Application.StartupPath + "lang/default/IonNames.xml";
            if( System.IO.File.Exists(ionNameFile))
            {
                _ionNames.LoadFile(ionNameFile);
                // Each label reads as the localized name followed by the code. For example, if
                // GetIonName("Na") returns "Sodium", the title is "Sodium (Na)".
                lbl_NH4.Title = string.Format("{0} (NH4)", _ionNames.GetIonName( "NH4"));
                lbl_Na.Title = string.Format("{0} (Na)", _ionNames.GetIonName("Na"));
                lbl_K.Title = string.Format("{0} (K)", _ionNames.GetIonName("K"));
                lbl_Mg.Title = string.Format("{0} (Mg)", _ionNames.GetIonName("Mg"));
                lbl_Ca.Title = string.Format("{0} (Ca)", _ionNames.GetIonName("Ca"));
                lbl_Sr.Title = string.Format("{0} (Sr)", _ionNames.GetIonName("Sr"));
                lbl_Ba.Title = string.Format("{0} (Ba)", _ionNames.GetIonName("Ba"));
                lbl_F.Title = string.Format("{0} (F)", _ionNames.GetIonName("F"));
                lbl_Cl.Title = string.Format("{0} (Cl)", _ionNames.GetIonName("Cl"));
                lbl_SO4.Title = string.Format("{0} (SO4)", _ionNames.GetIonName("SO4"));
                lbl_NO3.Title = string.Format("{0} (NO3)", _ionNames.GetIonName("NO3"));
                lbl_CO3.Title = string.Format("{0} (CO3)", _ionNames.GetIonName("CO3"));
                lbl_HCO3.Title = string.Format("{0} (HCO3)", _ionNames.GetIonName("HCO3"));
                lbl_B.Title = string.Format("{0} (B)", _ionNames.GetIonName("B"));
                lbl_Br.Title = string.Format("{0} (Br)", _ionNames.GetIonName("Br"));
                lbl_SiO2.Title = string.Format("{0} (SiO2)", _ionNames.GetIonName("SiO2"));
                lbl_CO2.StringValue = string.Format("{0} (CO3)", _ionNames.GetIonName("CO3"));
            }
            #endregion
            #region Event Language
            #endregion

            #region Run Time Language
            #endregion
        }

        #endregion
       
        #region EventHandlers
        #region CheckedEvent
        #endregion

        #region Click Event
        #region Button
        #endregion
        #region Radio Button
        #endregion
        #region CheckBox Button
        #endregion
        #endregion

        #region Text Changed
        #endregion

        #region Index Changed
        #endregion

        #region Value Changed
        #endregion

        #region Selection Changed
        #endregion

        #region Date Value Changed
        #endregion

        #region Window Close
        /// <summary>
        /// Ends the application's current modal loop as the window closes, so a caller blocked on
        /// the modal run resumes.
        /// </summary>
        void Handle_WillClose(object sender, EventArgs e)
        {
            NSApplication.SharedApplication.StopModal();
        }
        #endregion
        #endregion

        /// <summary>
        /// Closes without touching selectedIonTypes or dataChanged, so the project keeps its
        /// previous selection.
        /// </summary>
        partial void btnCancel_clicked(NSObject sender)
        {
            this.Close();
        }
        /// <summary>
        /// Saves the ticked codes into the project, optionally for the first three passes as well,
        /// then marks the project changed, refreshes the parent and closes.
        /// </summary>
        partial void btnSave_clicked (NSObject sender){
            
            
            // Three slots match the limit checkboxClicked keeps. With fewer boxes ticked, the
            // trailing slots stay null.
            string[] types = new string[3];
            int cnt = 0;
            
            // Codes are placed in this fixed test order, not in click order. For example, ticking
            // Cl, then Na, then TDS gives {"TDS","Na","Cl"}.
            if( chk_tds.State == NSCellStateValue.On)
            {
                types[cnt] = "TDS";
                cnt++;
            }
            if (chk_ammonium.State == NSCellStateValue.On)
            {
                types[cnt] = "NH4";
                cnt++;
            }
            if (chk_sodium.State == NSCellStateValue.On)
            {
                types[cnt] = "Na";
                cnt++;
            }
            if (chk_potassium.State == NSCellStateValue.On)
            {
                types[cnt] = "K";
                cnt++;
            }
            if (chk_magnesium.State == NSCellStateValue.On)
            {
                types[cnt] = "Mg";
                cnt++;
            }
            if (chk_calcium.State == NSCellStateValue.On)
            {
                types[cnt] = "Ca";
                cnt++;
            }
            if (chk_strontium.State == NSCellStateValue.On) {
                types[cnt] = "Sr";
                cnt++;
            }
             if (chk_barium.State == NSCellStateValue.On)
            {
                types[cnt] = "Ba";
                cnt++;
            }
            if (chk_fluoride.State == NSCellStateValue.On)
            {
                types[cnt] = "F";
                cnt++;
            }
            if (chk_chloride.State == NSCellStateValue.On) {
                types[cnt] = "Cl";
                cnt++;
            }
            if (chk_sulfate.State == NSCellStateValue.On) {
                types[cnt] = "SO4";
                cnt++;
            }
            if ( chk_nitrate.State == NSCellStateValue.On) {
                types[cnt] = "NO3";
                cnt++;
            }
            if (chk_carbonate.State == NSCellStateValue.On)
            {
                types[cnt] = "CO3";
                cnt++;
            }
            if (chk_bicarbonate.State == NSCellStateValue.On)
            {
                types[cnt] = "HCO3";
                cnt++;
            }
            if (chk_boron.State == NSCellStateValue.On) {
                types[cnt] = "B";
                cnt++;
            }
            if (chk_bromide.State == NSCellStateValue.On) {
                types[cnt] = "Br";
                cnt++;
            }
            if (silica.State == NSCellStateValue.On) {
                types[cnt] = "SiO2";
                cnt++;
            }

            // The dialog asks whether to apply the choice to all passes. Its answer controls only
            // the block below.
            bool result = MessageBox.confirm(confirmMsg, confirmTitle, btnApply, btnCancel);
            // The current pass gets the new selection whatever the answer is.
            _parent._Project.passList[_passIndex].TankInfo.selectedIonTypes = types;

            if(result) {
                // All three passes then refer to the same array instance, since arrays are
                // reference types. Indexes 0 to 2 are written directly, so passList must hold at
                // least three passes here.
                _parent._Project.passList[0].TankInfo.selectedIonTypes = types;
                _parent._Project.passList[1].TankInfo.selectedIonTypes = types;
                _parent._Project.passList[2].TankInfo.selectedIonTypes = types;
            }

            
            // Flags the project as modified before the parent refreshes its controls from it.
            _parent._Project.dataChanged = true;
            _parent.updateProjectBoxAllControls();
            // Close raises WillClose, which ends the modal loop through Handle_WillClose.
            this.Close();
        }

        /// <summary>
        /// Each of these actions passes its sender to checkboxClicked, so the three-choice limit is
        /// checked on every click of these boxes.
        /// </summary>
        partial void tds_clicked(NSObject sender)
        {
            this.checkboxClicked(sender);           
        }

        partial void na_clicked(NSObject sender)
        {
            this.checkboxClicked(sender);          
        }

        partial void nh4_clicked(NSObject sender) {
            this.checkboxClicked(sender);
        }
       
        partial void k_clicked(NSObject sender) {
            this.checkboxClicked(sender);
        }

        partial void mg_clicked(NSObject sender) {
            this.checkboxClicked(sender);
        }

        partial void ca_clicked(NSObject sender) {
            this.checkboxClicked(sender);
        }

        partial void ba_clicked(NSObject sender)
        {
            this.checkboxClicked(sender);
        }

        

        //Anion

        partial void f_clicked(NSObject sender)
        {
            this.checkboxClicked(sender);
        }

        partial void cl_clicked(NSObject sender)
        {
            this.checkboxClicked(sender);
        }

        partial void so4_clicked(NSObject sender)
        {
            this.checkboxClicked(sender);
        }

        partial void no3_clicked(NSObject sender)
        {
            this.checkboxClicked(sender);
        }

        partial void co3_clicked(NSObject sender)
        {
            this.checkboxClicked(sender);
        }
        partial void hco3_clicked(NSObject sender)
        {
            this.checkboxClicked(sender);
        }
        partial void b_clicked(NSObject sender)
        {
            this.checkboxClicked(sender);
        }
        partial void br_clicked(NSObject sender)
        {
            this.checkboxClicked(sender);
        }
        partial void sio2_clicked(NSObject sender)
        {
            this.checkboxClicked(sender);
        }


    }
}
