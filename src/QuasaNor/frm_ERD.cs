/*
 * Edits the energy recovery settings of the parent controller's project: the device type, the
 * isobaric and turbocharger values and the pump efficiency. AwakeFromNib wires the handlers, loads
 * label text and the three combo items from the language XML, and sets number formatters on the
 * inputs. setParent then copies the project values into the fields and shows only the panel for
 * the stored type. Save writes every field back and refreshes the parent. Both buttons close the
 * window, and closing ends the modal session.
 */
using System;
using System.IO;
using System.Xml;
using Foundation;
using AppKit;
using SoltaVo;

namespace QuasaNor
{
    public partial class frm_ERD : NSWindow
    {
        #region === [Local] 초기화 ===

        /// <summary>
        /// Set only by setParent; setParent and btnSave_clicked both dereference it, so setParent
        /// must run before Save is pressed.
        /// </summary>
        private ucProjectController _parent;

        /// <summary>
        /// Index 0 is none, 1 isobaric and 2 turbocharger, matching the order setLanguage adds the
        /// combo items; any other index, such as -1 with no selection, leaves visibility unchanged.
        /// </summary>
        private void CbERD_SelectionChanged(object sender, System.EventArgs e)
        {
            switch (cbERD.SelectedIndex)
            {
                case 0:
                    this.hideTurbo();
                    this.hideIsobaric();
                    break;
                case 1:
                    this.hideTurbo();
                    this.showIsobaric();
                    break;
                case 2:
                    this.hideIsobaric();
                    this.showTurbo();
                    break;
            }
        }

        /// <summary>
        /// Both buttons call Close, so this handler is the single place the modal loop is stopped,
        /// whichever way the window is dismissed.
        /// </summary>
        void Handle_WillClose(object sender, EventArgs e)
        {
            NSApplication.SharedApplication.StopModal();
        }
        #endregion
        

        #region === [Local] 언어 적용 메서드 ===

        private XmlDocument _xdoc = new XmlDocument();
        /// <summary>
        /// The parts are joined as plain strings, so the language folder is resolved directly after
        /// whatever Application.StartupPath returns.
        /// </summary>
        private string _langFileName = Application.StartupPath + "lang/" + "default/" + "ERD.xml";
        
        /// <summary>
        /// Combo item captions read in setLanguage; they stay empty when the language file does not
        /// exist.
        /// </summary>
        private string _isobaric = String.Empty;
        private string _turbo = String.Empty;
        private string _none = String.Empty;

        #endregion

        #region ================ [Public] 생성자 ================

        public frm_ERD(IntPtr handle) : base(handle)
        {
        }

        [Export("initWithCoder:")]
        public frm_ERD(NSCoder coder) : base(coder)
        {
        }

        public frm_ERD()
        {
        }

        #endregion

        #region ================ [Public] 초기화 ================

        public override void AwakeFromNib()
        {
            base.AwakeFromNib();
            this.WillClose += Handle_WillClose;
            // setLanguage must run before setParent, because setParent selects combo items by
            // index and setLanguage is what adds those items.
            this.setLanguage();

            this.cbERD.SelectionChanged += CbERD_SelectionChanged;
            txt_leakage.Formatter = new NumberOnlyFormatter();
            txt_hpDifferential.Formatter = new NumberOnlyFormatter();
            txt_pumpEfficiency.Formatter = new NumberOnlyFormatter();
            txt_exhaustPressure.Formatter = new NumberOnlyFormatter();
            txt_turboEfficiency.Formatter = new NumberOnlyFormatter();
            txt_volumeticMixing.Formatter = new NumberOnlyFormatter();
        }

        public void setParent(ucProjectController p)
        {
            this._parent = p;

            #region 기본 입력값
            // Pump efficiency comes from the project's energyEfficiency, not from its ERD
            // settings, and btnSave_clicked writes it back to the same place.
            this.txt_pumpEfficiency.DoubleValue = this._parent._Project.energyEfficiency.PumpEfficiency;


            // An ERDType value not listed here leaves both the combo selection and panel
            // visibility as they were.
            switch(this._parent._Project.ERD.type)
            {
                case ERDType.None:
                    this.cbERD.SelectItem(0);

                    this.hideIsobaric();
                    this.hideTurbo();
                    break;

                case ERDType.Isobaric:
                    this.cbERD.SelectItem(1);

                    this.hideTurbo();
                    this.showIsobaric();
                    break;

                case ERDType.TurboCharger:
                    this.cbERD.SelectItem(2);

                    this.hideIsobaric();
                    this.showTurbo();
                    break;
            }


            // Pressures are converted into the project's current pressure unit for display;
            // btnSave_clicked converts them back with pressureChangeForSave, so the two calls must
            // stay paired.
            this.txt_hpDifferential.DoubleValue = Q_Conversion.pressureChangeForPrint(this._parent._Project.ERD.isobaric_HPDifferential, this._parent._Project.nowUnit.Pressure, false);
            this.txt_volumeticMixing.DoubleValue = this._parent._Project.ERD.isobaric_VolumetricMixing;
            this.txt_leakage.DoubleValue = this._parent._Project.ERD.isobaric_Leakage;

            this.txt_exhaustPressure.DoubleValue = Q_Conversion.pressureChangeForPrint(this._parent._Project.ERD.turboCharger_ExhaustPressure, this._parent._Project.nowUnit.Pressure, false);
            this.txt_turboEfficiency.DoubleValue = this._parent._Project.ERD.turboCharger_TurboEfficiency;

            // lbl_pressure1 belongs to the turbo group and lbl_pressure2 to the isobaric group, as
            // the hide and show methods show; both display the current unit's name.
            this.lbl_pressure1.StringValue = this._parent._Project.nowUnit.Pressure.ToString();
            this.lbl_pressure2.StringValue = this._parent._Project.nowUnit.Pressure.ToString();

            #endregion
        }

        /// <summary>
        /// Hides the isobaric labels, inputs, unit labels and their box. showIsobaric must list the
        /// same controls, or a control stays hidden after switching back.
        /// </summary>
        private void hideIsobaric()
        {
            this.lbl_hpDifferential.Hidden = true;
            this.lbl_volumetricMixing.Hidden = true;
            this.lbl_leakage.Hidden = true;
            this.txt_hpDifferential.Hidden = true;
            this.lbl_pressure2.Hidden = true;
            this.txt_volumeticMixing.Hidden = true;
            this.txt_leakage.Hidden = true;
            this.lbl_percent_leakage.Hidden = true;
            this.lbl_percent_volumetricMixing.Hidden = true;
            this.panel_isobaric.Hidden = true;
        }

        private void showIsobaric()
        {
            this.lbl_hpDifferential.Hidden = false;
            this.lbl_volumetricMixing.Hidden = false;
            this.lbl_leakage.Hidden = false;
            this.txt_hpDifferential.Hidden = false;
            this.lbl_pressure2.Hidden = false;
            this.txt_volumeticMixing.Hidden = false;
            this.txt_leakage.Hidden = false;
            this.lbl_percent_leakage.Hidden = false;
            this.lbl_percent_volumetricMixing.Hidden = false;
            this.panel_isobaric.Hidden = false;
        }

        /// <summary>
        /// Turbo counterpart of hideIsobaric; showTurbo must list the same seven controls.
        /// </summary>
        private void hideTurbo()
        {
            this.lbl_exhaustPressure.Hidden = true;
            this.txt_exhaustPressure.Hidden = true;
            this.lbl_pressure1.Hidden = true;
            this.lbl_turboEfficiency.Hidden = true;
            this.txt_turboEfficiency.Hidden = true;
            this.lbl_percentTurboEfficiency.Hidden = true;
            this.panel_turbo.Hidden = true;
        }

        private void showTurbo()
        {
            this.lbl_exhaustPressure.Hidden = false;
            this.txt_exhaustPressure.Hidden = false;
            this.lbl_pressure1.Hidden = false;
            this.lbl_turboEfficiency.Hidden = false;
            this.txt_turboEfficiency.Hidden = false;
            this.lbl_percentTurboEfficiency.Hidden = false;
            this.panel_turbo.Hidden = false;
        }

        public void updateProjectInfo()
        {
        }

        #endregion

        #region ================ [Local] 언어 적용 ================

        /// <summary>
        /// Nothing changes when the file is missing, so the designer's default texts and combo
        /// items remain. Each label key is looked up on the first lanStrings/lang node.
        /// </summary>
        private void setLanguage()
        {
            if (File.Exists(this._langFileName))
            {
                this._xdoc.Load(this._langFileName);
                XmlNode node = this._xdoc.SelectSingleNode("lanStrings/lang");

                LanguageSupporter.changeText(this.lbl_energyEfficiency, node, "EnergyRecoveryDevice_Title");

                LanguageSupporter.changeText(this.lbl_pumpEfficiency, node, "EnergyRecoveryDevice_PumpEfficiency");
                LanguageSupporter.changeText(this.lbl_erdType, node, "EnergyRecoveryDevice_Type");

                #region isobaric
                LanguageSupporter.changeText(this.lbl_hpDifferential, node, "EenrgyRecoveryDevice_Isobaric_HPDifferential");
                LanguageSupporter.changeText(this.lbl_volumetricMixing, node, "EenrgyRecoveryDevice_Isobaric_VolumetricMixing");
                LanguageSupporter.changeText(this.lbl_leakage, node, "EenrgyRecoveryDevice_Isobaric_Leakage");
                #endregion

                #region Command button
                LanguageSupporter.changeText(this.btn_save, node, "EnergyRecoveryDevice_SaveButton");
                LanguageSupporter.changeText(this.btn_cancel, node, "EnergyRecoveryDevice_CancelButton");
                #endregion

                #region Turbo charger
                LanguageSupporter.changeText(this.lbl_exhaustPressure, node, "EnergyRecoveryDevice_Turbo_ExhaustPressure");
                LanguageSupporter.changeText(this.lbl_turboEfficiency, node, "EnergyRecoveryDevice_Turbo_Efficiency");
                #endregion

                #region 'ERD' Type
                // These three attributes must exist on the node; if one is missing, the indexer
                // returns null and reading Value throws.
                _isobaric = node.Attributes["EnergyRecoveryDevice_Isobaric"].Value;
                _turbo = node.Attributes["EnergyRecoveryDevice_Turbo"].Value;
                _none = node.Attributes["EnergyRecoveryDevice_None"].Value;

                // Clearing first means the combo holds exactly three items. Their order (none,
                // isobaric, turbo) defines the index mapping in the selection handler, setParent
                // and btnSave_clicked.
                cbERD.RemoveAll();
                cbERD.Add(new NSString(_none));
                cbERD.Add(new NSString(_isobaric));
                cbERD.Add(new NSString(_turbo));
                #endregion
            }
        }

        #endregion

        #region ================ [Local] 버튼 ================

        /// <summary>
        /// Writes nothing to the project; closing raises WillClose, which stops the modal session.
        /// </summary>
        partial void btnCancel_clicked(NSObject sender)
        {
            this.Close();
        }

        partial void btnSave_clicked(NSObject sender)
        {
            // An index outside 0 to 2, such as -1, leaves the stored type unchanged, although the
            // field values below are still saved.
            switch (this.cbERD.SelectedIndex)
            {
                case 0:
                    this._parent._Project.ERD.type = ERDType.None;
                    break;
                case 1:
                    this._parent._Project.ERD.type = ERDType.Isobaric;
                    break;
                case 2:
                    this._parent._Project.ERD.type = ERDType.TurboCharger;
                    break;
            }
            // Every field is saved whatever the type. For example, with None selected, the hidden
            // isobaric and turbo values are still written back, so they reappear if that type is
            // chosen later.
            this._parent._Project.ERD.isobaric_HPDifferential = Q_Conversion.pressureChangeForSave(this.txt_hpDifferential.DoubleValue, this._parent._Project.nowUnit.Pressure);
            this._parent._Project.ERD.isobaric_VolumetricMixing = this.txt_volumeticMixing.DoubleValue;
            this._parent._Project.ERD.isobaric_Leakage = this.txt_leakage.DoubleValue;

            this._parent._Project.ERD.turboCharger_ExhaustPressure = Q_Conversion.pressureChangeForSave(this.txt_exhaustPressure.DoubleValue, this._parent._Project.nowUnit.Pressure);
            this._parent._Project.ERD.turboCharger_TurboEfficiency = this.txt_turboEfficiency.DoubleValue;
            this._parent._Project.energyEfficiency.PumpEfficiency = this.txt_pumpEfficiency.DoubleValue;

            // The parent is refreshed only after all project values are written, and before the
            // window closes.
            this._parent.updateProjectBoxAllControls();

            this.Close();
        }

        #endregion
    }
}
