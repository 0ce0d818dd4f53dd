/*
 * Shows and edits a project's energy-recovery settings: pump efficiency, the device type, and the
 * parameters of the isobaric or turbocharger variant. setLanguageNode applies captions from the
 * given node. If ERD.xml exists, it then overrides most of them and fills the type combo box with
 * localized entries. setProject copies values from the shared Project into the fields, converting
 * pressures to the current unit; save writes them back, while changeERDType updates the type as
 * soon as the selection changes.
 */
using System;
using System.IO;
using System.Xml;
using Foundation;
using AppKit;
using SoltaVo;

namespace QuasaNor
{
	public partial class ucWizardStep7 : NSView
	{
        /// <summary>
        /// Holds the caller's Project. setProject must run before save or changeERDType, since both
        /// dereference it.
        /// </summary>
        Project _refProject;
        ucProjectController _parent;

        public void setLanguageNode(XmlNode node)
        {
            LanguageSupporter.changeText(lbl_title, node, "DesignWizard_6thTab_Title");
            LanguageSupporter.changeText(lbl_energyEfficiency, node, "DesignWizard_6thTab_Subtitle");
            LanguageSupporter.changeText(lbl_pumpEfficiency, node, "DesignWizard_6thTab_PumpEfficiency");
            LanguageSupporter.changeText(lbl_erdType, node, "DesignWizard_6thTab_ERDType");
            LanguageSupporter.changeText(lbl_Hp, node, "DesignWizard_6thTab_HPDifferential");
            LanguageSupporter.changeText(lbl_volumetric, node, "DesignWizard_6thTab_VolumetricMixing");
            LanguageSupporter.changeText(lbl_leakage, node, "DesignWizard_6thTab_Leakage");
            LanguageSupporter.changeText(lbl_exhaustPressure, node, "DesignWizard_6thTab_ExhaustPressure");
            LanguageSupporter.changeText(lbl_turboEfficiency, node, "DesignWizard_6thTab_TurboEfficiency");

            // Runs after the node captions, so texts found in ERD.xml replace the ones just set on
            // the same labels; lbl_title keeps its node text.
            setLanguage();
        }

        /// <summary>
        /// Reused on every setLanguage call; Load replaces any earlier content.
        /// </summary>
        XmlDocument _xdoc = new XmlDocument();

		String _langFileName = Application.StartupPath + "lang/default/ERD.xml";
		/// <summary>
		/// Localized combo entries, which stay empty until ERD.xml has been read.
		/// </summary>
		String _isobaric = string.Empty;
		String _turbo = string.Empty;
		String _none = string.Empty;
		
		private void setLanguage()
		{
			// Without the file, the labels keep their node captions and the combo box keeps
			// whatever items it already had.
			if (File.Exists(_langFileName))
			{
				_xdoc.Load(_langFileName);
				XmlNode node =_xdoc.SelectSingleNode("lanStrings/lang");
				LanguageSupporter.changeText(lbl_energyEfficiency, node, "EnergyRecoveryDevice_Title");
				LanguageSupporter.changeText(lbl_pumpEfficiency, node, "EnergyRecoveryDevice_PumpEfficiency");
				LanguageSupporter.changeText(lbl_erdType, node, "EnergyRecoveryDevice_Type");
				LanguageSupporter.changeText(lbl_Hp, node, "EenrgyRecoveryDevice_Isobaric_HPDifferential");
				LanguageSupporter.changeText(lbl_volumetric, node, "EenrgyRecoveryDevice_Isobaric_VolumetricMixing");
				LanguageSupporter.changeText(lbl_leakage, node, "EenrgyRecoveryDevice_Isobaric_Leakage");
				LanguageSupporter.changeText(lbl_exhaustPressure, node, "EnergyRecoveryDevice_Turbo_ExhaustPressure");
				LanguageSupporter.changeText(lbl_turboEfficiency, node, "EnergyRecoveryDevice_Turbo_Efficiency");

				// Read through the indexer, so all three attributes must be present on the lang
				// node.
				_isobaric=node.Attributes["EnergyRecoveryDevice_Isobaric"].Value;
				_turbo=node.Attributes["EnergyRecoveryDevice_Turbo"].Value;
				_none=node.Attributes["EnergyRecoveryDevice_None"].Value;

				// This item order sets the index mapping used by setProject and changeERDType: 0
				// is none, 1 is turbocharger, 2 is isobaric.
				cb_ERD.RemoveAll();
				cb_ERD.Add(new NSString(_none));
				cb_ERD.Add(new NSString(_turbo));
				cb_ERD.Add(new NSString(_isobaric));
			}
		}
		public ucWizardStep7 (IntPtr handle) : base (handle)
		{
			Initialize ();
		}
		
		[Export ("initWithCoder:")]
		public ucWizardStep7 (NSCoder coder) : base (coder)
		{
			Initialize ();
		}

		void Initialize ()
		{
		}


		public override void AwakeFromNib ()
		{
            // Runs once the outlets are connected, and each numeric field gets its own formatter
            // instance.
            txt_HP.Formatter = new NumberOnlyFormatter();
            txt_turbo.Formatter = new NumberOnlyFormatter();
            txt_exhaust.Formatter = new NumberOnlyFormatter();
            txt_leakage.Formatter = new NumberOnlyFormatter();
            txt_volumetric.Formatter = new NumberOnlyFormatter();
            txt_pumpEfficiency.Formatter = new NumberOnlyFormatter();
		}


        internal void setProject(ref Project newProject)
        {
            _refProject = newProject;

			txt_pumpEfficiency.DoubleValue = _refProject.energyEfficiency.PumpEfficiency;

			// The enum name is set first; SelectItem below then picks the localized entry by
			// index.
			cb_ERD.StringValue = _refProject.ERD.type.ToString();

			// Only the box for the chosen type is shown, and any type other than these two hides
			// both boxes.
			if (_refProject.ERD.type == ERDType.Isobaric)
			{
				cb_ERD.SelectItem(2);
				box_isobaric.Hidden = false;
				box_turboCharger.Hidden = true;
			} 
			else if (_refProject.ERD.type == ERDType.TurboCharger)
			{
				cb_ERD.SelectItem(1);
				box_isobaric.Hidden = true;
				box_turboCharger.Hidden = false;
			}
			else 
			{
				cb_ERD.SelectItem(0);
				box_isobaric.Hidden = true;
				box_turboCharger.Hidden = true;
			}


			// Stored pressures are converted into the project's current pressure unit for display;
			// save converts them back from that same unit with pressureChangeForSave.
			txt_HP.DoubleValue = Q_Conversion.pressureChangeForPrint(_refProject.ERD.isobaric_HPDifferential,_refProject.nowUnit.Pressure,false);
			txt_volumetric.DoubleValue = _refProject.ERD.isobaric_VolumetricMixing;
			txt_leakage.DoubleValue = _refProject.ERD.isobaric_Leakage;
			txt_exhaust.DoubleValue = Q_Conversion.pressureChangeForPrint(_refProject.ERD.turboCharger_ExhaustPressure,_refProject.nowUnit.Pressure,false);
			txt_turbo.DoubleValue = _refProject.ERD.turboCharger_TurboEfficiency;


			
			// Both labels show the unit the two pressure fields were converted into.
			lbl_unitPressure1.StringValue = _refProject.nowUnit.Pressure.ToString();
			lbl_unitPressure2.StringValue = _refProject.nowUnit.Pressure.ToString();
        }

        private int _txt_HP_MouseLeave = 0;
        public int Txt_Hp_MouseLeave
        {
            get { return _txt_HP_MouseLeave; }
            private set { _txt_HP_MouseLeave = value; }
        }


        internal void setParent(ucProjectController p)
        {
            _parent = p;
        }

        internal void save()
        {
            // Parses the text rather than DoubleValue, so empty or unfinished text keeps the stored
            // efficiency instead of saving zero.
            double pumpEfficiency;
            if (double.TryParse(txt_pumpEfficiency.StringValue, out pumpEfficiency))
                _refProject.energyEfficiency.PumpEfficiency = pumpEfficiency;

            // Unlike pump efficiency, these fields are saved from DoubleValue as they stand, and
            // the pressures are converted from the displayed unit back to the stored one.
            _refProject.ERD.isobaric_HPDifferential = Q_Conversion.pressureChangeForSave(txt_HP.DoubleValue,_refProject.nowUnit.Pressure);
            _refProject.ERD.turboCharger_ExhaustPressure = Q_Conversion.pressureChangeForSave(txt_exhaust.DoubleValue,_refProject.nowUnit.Pressure);

            _refProject.ERD.isobaric_Leakage = txt_leakage.DoubleValue;
            _refProject.ERD.isobaric_VolumetricMixing = txt_volumetric.DoubleValue;
            _refProject.ERD.turboCharger_TurboEfficiency = txt_turbo.DoubleValue;

        }



		#region Events

		/// <summary>
		/// Writes the type into the project right away instead of waiting for save. Any index other
		/// than 1 or 2, including no selection, maps to None.
		/// </summary>
		partial void changeERDType(NSObject sender) 
		{
			if (cb_ERD.SelectedIndex == 2) 
			{
				this._refProject.ERD.type = ERDType.Isobaric;
				// Only the visible parameter box changes; edits in other fields are kept.
				box_isobaric.Hidden = false;
				box_turboCharger.Hidden = true;
			}
			else if (this.cb_ERD.SelectedIndex == 1)
			{
				this._refProject.ERD.type = ERDType.TurboCharger;
				box_isobaric.Hidden = true;
				box_turboCharger.Hidden = false;
			}
			else 
			{
				this._refProject.ERD.type = ERDType.None;
				box_isobaric.Hidden = true;
				box_turboCharger.Hidden = true;
			}
		}
		
		#endregion


	}
}
