/*
 * Lets the user edit the pressure loss between consecutive stages, seven values for each of three
 * passes, and choose how many passes are in use. AwakeFromNib wires the first field of each row,
 * disables the pass 2 and pass 3 rows and applies translated labels. setParent must be called
 * before saving: it stores the project controller, sizes the loss lists and fills all 21 fields in
 * the project's current pressure unit. Checkboxes, the "same for all" buttons and key handlers
 * copy a row's first value across that row. Save converts every field back, sets which passes are
 * used, flags the project as changed and closes the window, and closing stops the modal loop.
 */
using System.Xml;

using SoltaVo;
using AppKit;
using Foundation;
using System;
namespace QuasaNor
{
    public partial class frm_InterStagePressureLoss : NSWindow
    {
        /// <summary>
        /// Project controller supplied by setParent; every project read and write goes through its
        /// _Project, so it must be set before Save is clicked.
        /// </summary>
        ucProjectController _parent;
        /// <summary>
        /// Bound to WillClose in AwakeFromNib, so Save, Cancel and any other way of closing all
        /// stop the application's current modal loop.
        /// </summary>
        private void Handle_WillClose(object sender, EventArgs e)
        {
            NSApplication.SharedApplication.StopModal();
        }
        #region Language
        /// <summary>
        /// Holds the loaded language file; setLanguage reloads it on each call.
        /// </summary>
        XmlDocument _xdoc = new XmlDocument();
        /// <summary>
        /// Path of the translation file read by setLanguage; when no file exists there, the nib
        /// texts stay as they are.
        /// </summary>
        string _langFileName = Application.StartupPath + "lang/default/InterstageLoss.xml";
        #endregion
        public frm_InterStagePressureLoss (IntPtr handle) : base (handle)
		{
            
        }

        /// <summary>
        /// Constructor used when the window is created from an archived nib through initWithCoder.
        /// </summary>
        [Export("initWithCoder:")]
        public frm_InterStagePressureLoss(NSCoder coder) : base(coder)
        {

        }
        /// <summary>
        /// Resets the checkboxes, radios and buttons to a known state, then loads the project's
        /// values. It assumes passList holds at least three passes.
        /// </summary>
        public void setParent(ucProjectController p)
        {
            // Checkboxes start off, so typing in a row's first field does not spread its value
            // until the user ticks that row's box.
            chkPass1.State = NSCellStateValue.Off;
            chkPass2.State = NSCellStateValue.Off;
            chkPass3.State = NSCellStateValue.Off;
            radioPass1.State = NSCellStateValue.On;
            radioPass2.State = NSCellStateValue.Off;
            radioPass3.State = NSCellStateValue.Off;
            // The "same for all" buttons start hidden on every call, and nothing in this class
            // shows them again.
            btnSameAll1.Hidden = true;
            btnSameAll2.Hidden = true;
            btnSameAll3.Hidden = true;
            _parent = p;
            // Pass 3 is checked before pass 2, so a project using pass 3 enables both extra rows.
            // Otherwise only the radio states set above apply, and rows 2 and 3 stay disabled from
            // AwakeFromNib.
            if (_parent._Project.passList[2].usePass)
                radioPass3Clicked(null);
            else if(_parent._Project.passList[1].usePass)
                radioPass2Clicked(null);

            // An empty pass 0 list is treated as a new project. All three lists are cleared and
            // refilled with zeros; the loop runs 0 through 6 and adds seven entries each, one per
            // stage gap from 1-2 to 7-8. A non-empty pass 0 list leaves all three lists untouched,
            // and the reads below then need seven entries in every list.
            if (_parent._Project.passList[0].InterStagePressureLossList.Count <= 0)
            {
                _parent._Project.passList[0].InterStagePressureLossList.Clear();
                _parent._Project.passList[1].InterStagePressureLossList.Clear();
                _parent._Project.passList[2].InterStagePressureLossList.Clear();
                for (var loop = 0; loop <= 6; loop++)
                {
                    _parent._Project.passList[0].InterStagePressureLossList.Add(0);
                    _parent._Project.passList[1].InterStagePressureLossList.Add(0);
                    _parent._Project.passList[2].InterStagePressureLossList.Add(0);
                }
            }
            // Stored values are converted into the project's current pressure unit for display.
            // Field txt1k_(k+1) shows pass 0's entry at index k-1; for example, txt13_4 shows
            // index 2.
            txt11_2.DoubleValue = Q_Conversion.pressureChangeForPrint(_parent._Project.passList[0].InterStagePressureLossList[0], _parent._Project.nowUnit.Pressure, false);
            txt12_3.DoubleValue = Q_Conversion.pressureChangeForPrint(_parent._Project.passList[0].InterStagePressureLossList[1], _parent._Project.nowUnit.Pressure, false);
            txt13_4.DoubleValue = Q_Conversion.pressureChangeForPrint(_parent._Project.passList[0].InterStagePressureLossList[2], _parent._Project.nowUnit.Pressure, false);
            txt14_5.DoubleValue = Q_Conversion.pressureChangeForPrint(_parent._Project.passList[0].InterStagePressureLossList[3], _parent._Project.nowUnit.Pressure, false);
            txt15_6.DoubleValue = Q_Conversion.pressureChangeForPrint(_parent._Project.passList[0].InterStagePressureLossList[4], _parent._Project.nowUnit.Pressure, false);
            txt16_7.DoubleValue = Q_Conversion.pressureChangeForPrint(_parent._Project.passList[0].InterStagePressureLossList[5], _parent._Project.nowUnit.Pressure, false);
            txt17_8.DoubleValue = Q_Conversion.pressureChangeForPrint(_parent._Project.passList[0].InterStagePressureLossList[6], _parent._Project.nowUnit.Pressure, false);

            // Same mapping for passList[1], shown in the txt2 row.
            txt21_2.DoubleValue = Q_Conversion.pressureChangeForPrint(_parent._Project.passList[1].InterStagePressureLossList[0], _parent._Project.nowUnit.Pressure, false);
            txt22_3.DoubleValue = Q_Conversion.pressureChangeForPrint(_parent._Project.passList[1].InterStagePressureLossList[1], _parent._Project.nowUnit.Pressure, false);
            txt23_4.DoubleValue = Q_Conversion.pressureChangeForPrint(_parent._Project.passList[1].InterStagePressureLossList[2], _parent._Project.nowUnit.Pressure, false);
            txt24_5.DoubleValue = Q_Conversion.pressureChangeForPrint(_parent._Project.passList[1].InterStagePressureLossList[3], _parent._Project.nowUnit.Pressure, false);
            txt25_6.DoubleValue = Q_Conversion.pressureChangeForPrint(_parent._Project.passList[1].InterStagePressureLossList[4], _parent._Project.nowUnit.Pressure, false);
            txt26_7.DoubleValue = Q_Conversion.pressureChangeForPrint(_parent._Project.passList[1].InterStagePressureLossList[5], _parent._Project.nowUnit.Pressure, false);
            txt27_8.DoubleValue = Q_Conversion.pressureChangeForPrint(_parent._Project.passList[1].InterStagePressureLossList[6], _parent._Project.nowUnit.Pressure, false);

            // Same mapping for passList[2], shown in the txt3 row.
            txt31_2.DoubleValue = Q_Conversion.pressureChangeForPrint(_parent._Project.passList[2].InterStagePressureLossList[0], _parent._Project.nowUnit.Pressure, false);
            txt32_3.DoubleValue = Q_Conversion.pressureChangeForPrint(_parent._Project.passList[2].InterStagePressureLossList[1], _parent._Project.nowUnit.Pressure, false);
            txt33_4.DoubleValue = Q_Conversion.pressureChangeForPrint(_parent._Project.passList[2].InterStagePressureLossList[2], _parent._Project.nowUnit.Pressure, false);
            txt34_5.DoubleValue = Q_Conversion.pressureChangeForPrint(_parent._Project.passList[2].InterStagePressureLossList[3], _parent._Project.nowUnit.Pressure, false);
            txt35_6.DoubleValue = Q_Conversion.pressureChangeForPrint(_parent._Project.passList[2].InterStagePressureLossList[4], _parent._Project.nowUnit.Pressure, false);
            txt36_7.DoubleValue = Q_Conversion.pressureChangeForPrint(_parent._Project.passList[2].InterStagePressureLossList[5], _parent._Project.nowUnit.Pressure, false);
            txt37_8.DoubleValue = Q_Conversion.pressureChangeForPrint(_parent._Project.passList[2].InterStagePressureLossList[6], _parent._Project.nowUnit.Pressure, false);
        }

        /// <summary>
        /// Runs once the outlets are connected. setParent writes to these outlets, so it can only
        /// work after this has run.
        /// </summary>
        public override void AwakeFromNib()
        {
            base.AwakeFromNib();
            // Only the first field of each row is a BobsTextField with a keyDown event. Its
            // handler spreads that field's value across the row when the row's checkbox is on.
            txt11_2.keyDown += Txt11_2_keyDown;
            txt21_2.keyDown += Txt21_2_keyDown;
            txt31_2.keyDown += Txt31_2_keyDown;
            WillClose += Handle_WillClose;
            // Starts with only the pass 1 row editable; setParent may then enable more rows from
            // the project's usePass flags.
            radioPass1Clicked(null);
            setLanguage();
        }

        /// <summary>
        /// With chkPass3 on, copies pass 3's 1-2 value to its six later gaps as a number. For
        /// example, 0.5 in txt31_2 puts 0.5 in txt32_3 through txt37_8. With the box off, the other
        /// fields keep their own values.
        /// </summary>
        private void Txt31_2_keyDown(BobsTextField textField)
        {
            if (chkPass3.State == NSCellStateValue.On)
            {
                txt32_3.DoubleValue = txt31_2.DoubleValue;
                txt33_4.DoubleValue = txt31_2.DoubleValue;
                txt34_5.DoubleValue = txt31_2.DoubleValue;
                txt35_6.DoubleValue = txt31_2.DoubleValue;
                txt36_7.DoubleValue = txt31_2.DoubleValue;
                txt37_8.DoubleValue = txt31_2.DoubleValue;
            }
        }

        /// <summary>
        /// Same rule for the pass 2 row, gated by chkPass2.
        /// </summary>
        private void Txt21_2_keyDown(BobsTextField textField)
        {
            if (chkPass2.State == NSCellStateValue.On)
            {
                txt22_3.DoubleValue = txt21_2.DoubleValue;
                txt23_4.DoubleValue = txt21_2.DoubleValue;
                txt24_5.DoubleValue = txt21_2.DoubleValue;
                txt25_6.DoubleValue = txt21_2.DoubleValue;
                txt26_7.DoubleValue = txt21_2.DoubleValue;
                txt27_8.DoubleValue = txt21_2.DoubleValue;
            }
        }

        /// <summary>
        /// Same rule for the pass 1 row, gated by chkPass1.
        /// </summary>
        private void Txt11_2_keyDown(BobsTextField textField)
        {
            if (chkPass1.State == NSCellStateValue.On)
            {
                txt12_3.DoubleValue = txt11_2.DoubleValue;
                txt13_4.DoubleValue = txt11_2.DoubleValue;
                txt14_5.DoubleValue = txt11_2.DoubleValue;
                txt15_6.DoubleValue = txt11_2.DoubleValue;
                txt16_7.DoubleValue = txt11_2.DoubleValue;
                txt17_8.DoubleValue = txt11_2.DoubleValue;
            }
        }

        /// <summary>
        /// Replaces the text of each label, radio, checkbox and button with the entry under a key
        /// in the lang node. When the file is missing it does nothing, and the nib texts remain.
        /// </summary>
        void setLanguage()
        {
            if (System.IO.File.Exists(_langFileName))
            {
                // An existing but malformed file makes Load throw an XmlException, which
                // propagates out of AwakeFromNib.
                _xdoc.Load(_langFileName);
                // All lookups share this one node. Key names such as "messge" must match the XML
                // exactly as written here.
                XmlNode xn = _xdoc.SelectSingleNode("lanStrings/lang");
                LanguageSupporter.changeText(this.lblInterstagePressureLoss, xn, "formTitle");
                LanguageSupporter.changeText(this.lblMsg, xn, "messge");
                LanguageSupporter.changeText(this.lblStage1_2, xn, "stage1_2");
                LanguageSupporter.changeText(this.lblStage2_3, xn, "stage2_3");
                LanguageSupporter.changeText(this.lblStage3_4, xn, "stage3_4");
                LanguageSupporter.changeText(this.lblStage4_5, xn, "stage4_5");
                LanguageSupporter.changeText(this.lblStage5_6, xn, "stage5_6");
                LanguageSupporter.changeText(this.lblStage6_7, xn, "stage6_7");
                LanguageSupporter.changeText(this.lblStage7_8, xn, "stage7_8");
                LanguageSupporter.changeText(this.radioPass1, xn, "pass1Name");
                LanguageSupporter.changeText(this.radioPass2, xn, "pass2Name");
                LanguageSupporter.changeText(this.radioPass3, xn, "pass3Name");
                LanguageSupporter.changeText(this.chkPass1, xn, "checkPass1");
                LanguageSupporter.changeText(this.chkPass2, xn, "checkPass2");
                LanguageSupporter.changeText(this.chkPass3, xn, "checkPass3");
                LanguageSupporter.changeText(this.btnSave, xn, "Save");
                LanguageSupporter.changeText(this.btnCancel, xn, "Cancel");
            }


        }
        #region "IBAction"
        /// <summary>
        /// Closes without writing anything back, so edits in the fields are dropped; the WillClose
        /// handler still stops the modal loop.
        /// </summary>
        partial void btnCancelClicked(Foundation.NSObject sender)
        {
            this.Close();
        }

        /// <summary>
        /// Delegates to the checkbox action, so it copies the row's first field text whatever the
        /// checkbox state is.
        /// </summary>
        partial void btnSameAll1Clicked(Foundation.NSObject sender)
        {
            chkPass1Clicked(null);
        }

        /// <summary>
        /// Same copy for the pass 2 row.
        /// </summary>
        partial void btnSameAll2Clicked(Foundation.NSObject sender)
        {
            chkPass2Clicked(null);
		}

		/// <summary>
		/// Same copy for the pass 3 row.
		/// </summary>
		partial void btnSameAll3Clicked(Foundation.NSObject sender)
		{
            chkPass3Clicked(null);
        }

        /// <summary>
        /// Writes all 21 fields back, including rows disabled for unused passes. Each value goes
        /// through pressureChangeForSave with the current pressure unit before it is stored at the
        /// same index that setParent read it from.
        /// </summary>
        partial void btnSaveClicked(Foundation.NSObject sender)
        {
            _parent._Project.passList[0].InterStagePressureLossList[0] = Q_Conversion.pressureChangeForSave
                (txt11_2.DoubleValue, _parent._Project.nowUnit.Pressure);
            _parent._Project.passList[0].InterStagePressureLossList[1] = Q_Conversion.pressureChangeForSave
                (txt12_3.DoubleValue, _parent._Project.nowUnit.Pressure);
            _parent._Project.passList[0].InterStagePressureLossList[2] = Q_Conversion.pressureChangeForSave
                (txt13_4.DoubleValue, _parent._Project.nowUnit.Pressure);
            _parent._Project.passList[0].InterStagePressureLossList[3] = Q_Conversion.pressureChangeForSave
                (txt14_5.DoubleValue, _parent._Project.nowUnit.Pressure);
            _parent._Project.passList[0].InterStagePressureLossList[4] = Q_Conversion.pressureChangeForSave
                (txt15_6.DoubleValue, _parent._Project.nowUnit.Pressure);
            _parent._Project.passList[0].InterStagePressureLossList[5] = Q_Conversion.pressureChangeForSave
                (txt16_7.DoubleValue, _parent._Project.nowUnit.Pressure);
            _parent._Project.passList[0].InterStagePressureLossList[6] = Q_Conversion.pressureChangeForSave
                (txt17_8.DoubleValue, _parent._Project.nowUnit.Pressure);

            _parent._Project.passList[1].InterStagePressureLossList[0] = Q_Conversion.pressureChangeForSave
                (txt21_2.DoubleValue, _parent._Project.nowUnit.Pressure);
            _parent._Project.passList[1].InterStagePressureLossList[1] = Q_Conversion.pressureChangeForSave
                (txt22_3.DoubleValue, _parent._Project.nowUnit.Pressure);
            _parent._Project.passList[1].InterStagePressureLossList[2] = Q_Conversion.pressureChangeForSave
                (txt23_4.DoubleValue, _parent._Project.nowUnit.Pressure);
            _parent._Project.passList[1].InterStagePressureLossList[3] = Q_Conversion.pressureChangeForSave
                (txt24_5.DoubleValue, _parent._Project.nowUnit.Pressure);
            _parent._Project.passList[1].InterStagePressureLossList[4] = Q_Conversion.pressureChangeForSave
                (txt25_6.DoubleValue, _parent._Project.nowUnit.Pressure);
            _parent._Project.passList[1].InterStagePressureLossList[5] = Q_Conversion.pressureChangeForSave
                (txt26_7.DoubleValue, _parent._Project.nowUnit.Pressure);
            _parent._Project.passList[1].InterStagePressureLossList[6] = Q_Conversion.pressureChangeForSave
                (txt27_8.DoubleValue, _parent._Project.nowUnit.Pressure);
            
            _parent._Project.passList[2].InterStagePressureLossList[0] = Q_Conversion.pressureChangeForSave
                (txt31_2.DoubleValue, _parent._Project.nowUnit.Pressure);
            _parent._Project.passList[2].InterStagePressureLossList[1] = Q_Conversion.pressureChangeForSave
                (txt32_3.DoubleValue, _parent._Project.nowUnit.Pressure);
            _parent._Project.passList[2].InterStagePressureLossList[2] = Q_Conversion.pressureChangeForSave
                (txt33_4.DoubleValue, _parent._Project.nowUnit.Pressure);
            _parent._Project.passList[2].InterStagePressureLossList[3] = Q_Conversion.pressureChangeForSave
                (txt34_5.DoubleValue, _parent._Project.nowUnit.Pressure);
            _parent._Project.passList[2].InterStagePressureLossList[4] = Q_Conversion.pressureChangeForSave
                (txt35_6.DoubleValue, _parent._Project.nowUnit.Pressure);
            _parent._Project.passList[2].InterStagePressureLossList[5] = Q_Conversion.pressureChangeForSave
                (txt36_7.DoubleValue, _parent._Project.nowUnit.Pressure);
            _parent._Project.passList[2].InterStagePressureLossList[6] = Q_Conversion.pressureChangeForSave
                (txt37_8.DoubleValue, _parent._Project.nowUnit.Pressure);
            
            // Only the flags of passes 2 and 3 are set here; pass 1's usePass is never changed.
            // The radio handlers keep the three radios exclusive.
            if (radioPass1.State == NSCellStateValue.On)
            {
                _parent._Project.passList[1].usePass = false;
                _parent._Project.passList[2].usePass = false;
            }
            if (radioPass2.State == NSCellStateValue.On)
            {
                _parent._Project.passList[1].usePass = true;
                _parent._Project.passList[2].usePass = false;

            }
            if (radioPass3.State == NSCellStateValue.On)
            {
                _parent._Project.passList[1].usePass = true;
                _parent._Project.passList[2].usePass = true;
            }
            // Marks the project as modified and refreshes the parent's controls before closing, so
            // the main view shows the new values.
            _parent._Project.dataChanged = true;
            _parent.updateProjectBoxAllControls();
            // Close raises WillClose, which stops the modal loop.
            Close();
        }

        /// <summary>
        /// Copies the text of txt11_2 into the six other pass 1 fields on every click, whether the
        /// box is being turned on or off. Unlike the keyDown handler, it copies the string as typed
        /// rather than the parsed number.
        /// </summary>
        partial void chkPass1Clicked(Foundation.NSObject sender)
        {
            txt12_3.StringValue = txt11_2.StringValue;
            txt13_4.StringValue = txt11_2.StringValue;
            txt14_5.StringValue = txt11_2.StringValue;
            txt15_6.StringValue = txt11_2.StringValue;
            txt16_7.StringValue = txt11_2.StringValue;
            txt17_8.StringValue = txt11_2.StringValue;
        }

        /// <summary>
        /// Same copy for the pass 2 row.
        /// </summary>
        partial void chkPass2Clicked(Foundation.NSObject sender)
        {
            txt22_3.StringValue = txt21_2.StringValue;
            txt23_4.StringValue = txt21_2.StringValue;
            txt24_5.StringValue = txt21_2.StringValue;
            txt25_6.StringValue = txt21_2.StringValue;
            txt26_7.StringValue = txt21_2.StringValue;
            txt27_8.StringValue = txt21_2.StringValue;
        }

        /// <summary>
        /// Same copy for the pass 3 row.
        /// </summary>
        partial void chkPass3Clicked(Foundation.NSObject sender)
        {
            txt32_3.StringValue = txt31_2.StringValue;
            txt33_4.StringValue = txt31_2.StringValue;
            txt34_5.StringValue = txt31_2.StringValue;
            txt35_6.StringValue = txt31_2.StringValue;
            txt36_7.StringValue = txt31_2.StringValue;
            txt37_8.StringValue = txt31_2.StringValue;
        }

        /// <summary>
        /// Sets the radio states by hand to keep the three mutually exclusive, then disables the
        /// pass 2 and pass 3 rows. No handler ever disables the pass 1 row. Disabled fields keep
        /// their values, and Save still writes them.
        /// </summary>
        partial void radioPass1Clicked(Foundation.NSObject sender)
        {
            radioPass1.State = NSCellStateValue.On;
            radioPass2.State = NSCellStateValue.Off;
            radioPass3.State = NSCellStateValue.Off;

            txt21_2.Enabled = false;
            txt22_3.Enabled = false;
            txt23_4.Enabled = false;
            txt24_5.Enabled = false;
            txt25_6.Enabled = false;
            txt26_7.Enabled = false;
            txt27_8.Enabled = false;

            txt31_2.Enabled = false;
            txt32_3.Enabled = false;
            txt33_4.Enabled = false;
            txt34_5.Enabled = false;
            txt35_6.Enabled = false;
            txt36_7.Enabled = false;
            txt37_8.Enabled = false;
        }

        /// <summary>
        /// Makes the pass 2 row editable and keeps the pass 3 row disabled.
        /// </summary>
        partial void radioPass2Clicked(Foundation.NSObject sender)
        {
            radioPass1.State = NSCellStateValue.Off;
            radioPass2.State = NSCellStateValue.On;
            radioPass3.State = NSCellStateValue.Off;

            txt21_2.Enabled = true;
            txt22_3.Enabled = true;
            txt23_4.Enabled = true;
            txt24_5.Enabled = true;
            txt25_6.Enabled = true;
            txt26_7.Enabled = true;
            txt27_8.Enabled = true;

            txt31_2.Enabled = false;
            txt32_3.Enabled = false;
            txt33_4.Enabled = false;
            txt34_5.Enabled = false;
            txt35_6.Enabled = false;
            txt36_7.Enabled = false;
            txt37_8.Enabled = false;
        }

        /// <summary>
        /// Enables both extra rows, so all 21 fields can be edited.
        /// </summary>
        partial void radioPass3Clicked(Foundation.NSObject sender)
        {
            radioPass1.State = NSCellStateValue.Off;
            radioPass2.State = NSCellStateValue.Off;
            radioPass3.State = NSCellStateValue.On;

            txt21_2.Enabled = true;
            txt22_3.Enabled = true;
            txt23_4.Enabled = true;
            txt24_5.Enabled = true;
            txt25_6.Enabled = true;
            txt26_7.Enabled = true;
            txt27_8.Enabled = true;

            txt31_2.Enabled = true;
            txt32_3.Enabled = true;
            txt33_4.Enabled = true;
            txt34_5.Enabled = true;
            txt35_6.Enabled = true;
            txt36_7.Enabled = true;
            txt37_8.Enabled = true;
        }
        #endregion
    }
}
