/*
 * Edits the pass configuration of the project held by a ucProjectController: up to three passes,
 * each with feed, permeate and concentrate flow and recovery, plus recirculation, permeate split
 * and energy recovery device (ERD) settings. setParent is the single refresh path. It resets the
 * controls and disables every optional section, then fills pass 1, pass 2 and pass 3 from passList
 * and DesignCondition, and finally shows final product flow, overall recovery and the ERD values.
 * Each user edit, whether a field's mouse-leave, a checkbox or a radio action, writes into
 * _parent._Project, calls updateProjectBoxAllControls and then calls setParent again, so the
 * window is always redrawn from the model. Flows are stored in saved units and converted for
 * display with flowChangeForPrint and back with flowChangeForSave. Pass 2 feed is derived from
 * pass 1 permeate minus its split, and pass 3 feed from pass 2 in the same way, so setPass1,
 * setPass2 and setPass3 must run in that order.
 */
using Foundation;
using AppKit;
using System;
using CoreGraphics;

using System.Xml;
using SoltaVo;
using System.IO;
using ValueType = SoltaVo.ValueType;


namespace QuasaNor
{
	public partial class frm_systemConfiguration : NSWindow
	{
		#region  [ NSWindow Handles ]

		/// <summary>
		/// Used by the native runtime when it wraps an already existing native window object.
		/// </summary>
		public frm_systemConfiguration(IntPtr handle) : base(handle) { }
		public frm_systemConfiguration() { }
		/// <summary>
		/// Exported as initWithCoder: so the window can be unarchived from its nib together with
		/// the outlets declared in the designer part.
		/// </summary>
		[Export("initWithCoder:")]
		public frm_systemConfiguration(NSCoder coder) : base(coder) { }
		/// <summary>
		/// Runs once the nib outlets are connected, so every outlet used below is available here
		/// and not in the constructors. It attaches formatters, sets the initial ERD state, wires
		/// the mouse-leave commit handlers and finally loads the localized label text.
		/// </summary>
		public override void AwakeFromNib()
		{
			base.AwakeFromNib();

			// Every numeric field gets its own NumberOnlyFormatter instance; stage-count fields
			// are included even though they are only written from StageList.Count.
			txt_1stSimple.Formatter = new NumberOnlyFormatter();
			txt_1stPartial.Formatter = new NumberOnlyFormatter();
			txt_1stFeedFlow.Formatter = new NumberOnlyFormatter();
			txt_1stPermeate.Formatter = new NumberOnlyFormatter();
			txt_1stRecovery.Formatter = new NumberOnlyFormatter();
			txt_1stPassStage.Formatter = new NumberOnlyFormatter();
			txt_1stConcentrate.Formatter = new NumberOnlyFormatter();
			txt_1stPermeateFlow.Formatter = new NumberOnlyFormatter();
			txt_1stConcentrateFlow.Formatter = new NumberOnlyFormatter();


			txt_2ndSimple.Formatter = new NumberOnlyFormatter();
			txt_2ndPartial.Formatter = new NumberOnlyFormatter();
			txt_2ndFeedFlow.Formatter = new NumberOnlyFormatter();
			txt_2ndPermeate.Formatter = new NumberOnlyFormatter();
			txt_2ndRecovery.Formatter = new NumberOnlyFormatter();
			txt_2ndPassStage.Formatter = new NumberOnlyFormatter();
			txt_2ndConcentrate.Formatter = new NumberOnlyFormatter();
			txt_2ndPermeateFlow.Formatter = new NumberOnlyFormatter();

			txt_3rdFeedFlow.Formatter = new NumberOnlyFormatter();
			txt_3rdPermeate.Formatter = new NumberOnlyFormatter();
			txt_3rdRecovery.Formatter = new NumberOnlyFormatter();
			txt_3rdPassStage.Formatter = new NumberOnlyFormatter();
			txt_3rdConcentrate.Formatter = new NumberOnlyFormatter();
			txt_3rdPermeateFlow.Formatter = new NumberOnlyFormatter();

			txt_hp.Formatter = new NumberOnlyFormatter();
			txt_pump.Formatter = new NumberOnlyFormatter();
			txt_turbo.Formatter = new NumberOnlyFormatter();
			txt_exhaust.Formatter = new NumberOnlyFormatter();

			txt_leakage.Formatter = new NumberOnlyFormatter();
			txt_FinalFlowRate.Formatter = new NumberOnlyFormatter();




			txt_Overall.Formatter = new NumberOnlyFormatter();

			txt_volumetric.Formatter = new NumberOnlyFormatter();

			// The second-pass title label starts disabled.
			lbl_2ndPass.Enabled = false;

			// Shows "None" until setParent selects the combo item that matches the project's ERD
			// type.
			cbERDType.StringValue = "None";

			// Both ERD detail boxes start hidden; setParent un-hides only the one that matches
			// ERDType.Isobaric or ERDType.TurboCharger.
			box_isobaric.Hidden = true;
			box_turboCharger.Hidden = true;



			// Typed values reach the project only through these mouseLeave events; no other code
			// in this class reads these fields back into the model.
			this.txt_1stFeedFlow.mouseLeave += Txt_1StFeedFlow_MouseLeave;
			this.txt_1stPermeateFlow.mouseLeave += Txt_1StPermeateFlow_MouseLeave;
			this.txt_1stRecovery.mouseLeave += Txt_1StRecovery_MouseLeave;
			this.txt_1stConcentrateFlow.mouseLeave += Txt_1StConcentrateFlow_MouseLeave;
			// The pass 2 permeate flow field is wired to the handler named
			// Txt_2NdPermeate_MouseLeave, which stores passList[1].PermeateFlow.
			this.txt_2ndPermeateFlow.mouseLeave += Txt_2NdPermeate_MouseLeave;
			this.txt_2ndConcentrateFlow.mouseLeave += Txt_2NdConcentrateFlow_MouseLeave;
			this.txt_2ndRecovery.mouseLeave += Txt_2NdRecovery_MouseLeave;
			this.txt_3rdPermeateFlow.mouseLeave += Txt_3RdPermeateFlow_MouseLeave;
			this.txt_3rdConcentrateFlow.mouseLeave += Txt_3RdConcentrateFlow_MouseLeave;
			this.txt_3rdRecovery.mouseLeave += Txt_3RdRecovery_MouseLeave;
			this.txt_exhaust.mouseLeave += Txt_Exhaust_MouseLeave;
			this.txt_turbo.mouseLeave += Txt_Turbo_MouseLeave;
			this.txt_hp.mouseLeave += Txt_Hp_MouseLeave;
			this.txt_volumetric.mouseLeave += Txt_Volumetric_MouseLeave;
			this.txt_leakage.mouseLeave += Txt_Leakage_MouseLeave;

			// Closing the window must end the modal session it runs in, or the application would
			// stay in that modal loop after the window is gone.
			this.WillClose += Handle_WillClose;


			// Runs last, after formatters and handlers are set; it only replaces label and button
			// text.
			loadLanguageFile();
		}
		/// <summary>
		/// Calls StopModal on the shared application, which ends whichever modal session is current
		/// when this window closes.
		/// </summary>
		void Handle_WillClose(object sender, EventArgs e)
		{
			NSApplication.SharedApplication.StopModal();

		}
		#endregion  [ NSWindow Handles - End]

		#region <TextBox Events>
		/// <summary>
		/// The ERD handlers have no _updateBySystem check, and they store the field value exactly
		/// as shown, with no unit conversion.
		/// </summary>
		private void Txt_Leakage_MouseLeave(BobsTextField textField)
		{
			// Written straight into the shared ERD object of the parent's project.
			_parent._Project.ERD.isobaric_Leakage = txt_leakage.DoubleValue;

			// The parent refreshes its own controls first; setParent then redraws this window from
			// the same project, which also rewrites txt_leakage from the stored value.
			_parent.updateProjectBoxAllControls();

			this.setParent(_parent);
		}

		/// <summary>
		/// Same commit pattern as the leakage handler, for the isobaric volumetric mixing value.
		/// </summary>
		private void Txt_Volumetric_MouseLeave(BobsTextField textField)
		{
			_parent._Project.ERD.isobaric_VolumetricMixing = txt_volumetric.DoubleValue;

			_parent.updateProjectBoxAllControls();

			this.setParent(_parent);
		}

		/// <summary>
		/// Same commit pattern, for the isobaric HP differential value.
		/// </summary>
		private void Txt_Hp_MouseLeave(BobsTextField textField)
		{
			_parent._Project.ERD.isobaric_HPDifferential = txt_hp.DoubleValue;

			_parent.updateProjectBoxAllControls();

			this.setParent(_parent);
		}

		/// <summary>
		/// Same commit pattern, for turbocharger efficiency.
		/// </summary>
		private void Txt_Turbo_MouseLeave(BobsTextField textField)
		{
			_parent._Project.ERD.turboCharger_TurboEfficiency = txt_turbo.DoubleValue;

			_parent.updateProjectBoxAllControls();

			this.setParent(_parent);
		}

		/// <summary>
		/// Same commit pattern, for turbocharger exhaust pressure.
		/// </summary>
		private void Txt_Exhaust_MouseLeave(BobsTextField textField)
		{
			_parent._Project.ERD.turboCharger_ExhaustPressure = txt_exhaust.DoubleValue;

			_parent.updateProjectBoxAllControls();

			this.setParent(_parent);
		}

		/// <summary>
		/// Commits the pass 3 recovery field. Zero means "not given": the use flag is cleared and
		/// the stored value reset, so setPass3 leaves recovery at 0 for Flowrate. Any other value
		/// sets useRecovery3 and is stored as shown, with no unit conversion.
		/// </summary>
		private void Txt_3RdRecovery_MouseLeave(BobsTextField textField)
		{
			// setParent raises this flag while it writes fields, so mouse-leave events fired
			// during that redraw are ignored instead of being stored back.
			if (_updateBySystem) return;

			// The comparison is exact: a value that only rounds to zero on screen still counts as
			// given.
			if (txt_3rdRecovery.DoubleValue != 0)
			{
				_parent._Project.DesignCondition.useRecovery3 = true;
				_parent._Project.passList[2].Recovery = txt_3rdRecovery.DoubleValue;

			}
			else
			{
				_parent._Project.DesignCondition.useRecovery3 = false;
				_parent._Project.passList[2].Recovery = 0;

			}
			_parent.updateProjectBoxAllControls();

			this.setParent(_parent);
		}

		/// <summary>
		/// Commits pass 3 concentrate flow with the same zero-means-unset rule as recovery.
		/// </summary>
		private void Txt_3RdConcentrateFlow_MouseLeave(BobsTextField textField)
		{
			if (_updateBySystem) return;

			if (txt_3rdConcentrateFlow.DoubleValue != 0)
			{
				_parent._Project.DesignCondition.useConcentrate3 = true;
				// The displayed value is in the current flow unit; flowChangeForSave converts it
				// to saved units before it is stored.
				_parent._Project.passList[2].ConcentrateFlow = Q_Conversion.flowChangeForSave(txt_3rdConcentrateFlow.DoubleValue, _parent._Project.nowUnit.Flow);

			}
			else
			{
				_parent._Project.DesignCondition.useConcentrate3 = false;
				_parent._Project.passList[2].ConcentrateFlow = 0;

			}
			_parent.updateProjectBoxAllControls();

			this.setParent(_parent);
		}

		/// <summary>
		/// Commits pass 3 permeate flow, converted to saved units; zero clears usePermeate3 and the
		/// stored value.
		/// </summary>
		private void Txt_3RdPermeateFlow_MouseLeave(BobsTextField textField)
		{
			if (_updateBySystem) return;

			if (txt_3rdPermeateFlow.DoubleValue != 0)
			{
				_parent._Project.DesignCondition.usePermeate3 = true;
				_parent._Project.passList[2].PermeateFlow = Q_Conversion.flowChangeForSave(txt_3rdPermeateFlow.DoubleValue, _parent._Project.nowUnit.Flow);

			}
			else
			{
				_parent._Project.DesignCondition.usePermeate3 = false;
				_parent._Project.passList[2].PermeateFlow = 0;

			}
			_parent.updateProjectBoxAllControls();

			this.setParent(_parent);
		}

		/// <summary>
		/// Commits pass 2 recovery; zero clears useRecovery2 and the stored value, and anything
		/// else is stored without conversion.
		/// </summary>
		private void Txt_2NdRecovery_MouseLeave(BobsTextField textField)
		{
			if (_updateBySystem) return;

			if (txt_2ndRecovery.DoubleValue != 0)
			{

				_parent._Project.DesignCondition.useRecovery2 = true;
				_parent._Project.passList[1].Recovery = txt_2ndRecovery.DoubleValue;

			}
			else
			{
				_parent._Project.DesignCondition.useRecovery2 = false;
				_parent._Project.passList[1].Recovery = 0;

			}
			_parent.updateProjectBoxAllControls();

			this.setParent(_parent);
		}

		/// <summary>
		/// Commits pass 2 concentrate flow in saved units; zero clears useConcentrate2.
		/// </summary>
		private void Txt_2NdConcentrateFlow_MouseLeave(BobsTextField textField)
		{
			if (_updateBySystem) return;

			if (txt_2ndConcentrateFlow.DoubleValue != 0)
			{
				_parent._Project.DesignCondition.useConcentrate2 = true;
				_parent._Project.passList[1].ConcentrateFlow = Q_Conversion.flowChangeForSave(txt_2ndConcentrateFlow.DoubleValue, _parent._Project.nowUnit.Flow);

			}
			else
			{
				_parent._Project.DesignCondition.useConcentrate2 = false;
				_parent._Project.passList[1].ConcentrateFlow = 0;

			}
			_parent.updateProjectBoxAllControls();

			this.setParent(_parent);


		}

		/// <summary>
		/// Commits pass 2 permeate flow in saved units; zero clears usePermeate2.
		/// </summary>
		private void Txt_2NdPermeate_MouseLeave(BobsTextField textField)
		{
			if (_updateBySystem) return;

			if (txt_2ndPermeateFlow.DoubleValue != 0)
			{
				_parent._Project.DesignCondition.usePermeate2 = true;
				_parent._Project.passList[1].PermeateFlow = Q_Conversion.flowChangeForSave(txt_2ndPermeateFlow.DoubleValue, _parent._Project.nowUnit.Flow);

			}
			else
			{
				_parent._Project.DesignCondition.usePermeate2 = false;
				_parent._Project.passList[1].PermeateFlow = 0;

			}
			_parent.updateProjectBoxAllControls();

			this.setParent(_parent);

		}

		/// <summary>
		/// Commits pass 1 concentrate flow in saved units; zero clears useConcentrate and the
		/// stored value.
		/// </summary>
		private void Txt_1StConcentrateFlow_MouseLeave(BobsTextField textField)
		{
			if (_updateBySystem) return;

			if (txt_1stConcentrateFlow.DoubleValue != 0)
			{
				_parent._Project.DesignCondition.useConcentrate = true;
				_parent._Project.passList[0].ConcentrateFlow = Q_Conversion.flowChangeForSave(txt_1stConcentrateFlow.DoubleValue, _parent._Project.nowUnit.Flow);

			}
			else
			{
				_parent._Project.DesignCondition.useConcentrate = false;
				_parent._Project.passList[0].ConcentrateFlow = 0;

			}
			_parent.updateProjectBoxAllControls();

			this.setParent(_parent);
		}

		/// <summary>
		/// Commits pass 1 recovery as shown; zero clears useRecovery and the stored value.
		/// </summary>
		private void Txt_1StRecovery_MouseLeave(BobsTextField textField)
		{
			if (_updateBySystem) return;

			if (txt_1stRecovery.DoubleValue != 0)
			{
				_parent._Project.DesignCondition.useRecovery = true;
				_parent._Project.passList[0].Recovery = txt_1stRecovery.DoubleValue;

			}
			else
			{
				_parent._Project.DesignCondition.useRecovery = false;
				_parent._Project.passList[0].Recovery = 0;

			}
			_parent.updateProjectBoxAllControls();

			this.setParent(_parent);



		}

		/// <summary>
		/// Commits pass 1 permeate flow in saved units; zero clears usePermeate. Because pass 2
		/// feed is derived from this value, the redraw that follows also changes pass 2 and pass 3.
		/// </summary>
		private void Txt_1StPermeateFlow_MouseLeave(BobsTextField textField)
		{
			if (_updateBySystem) return;

			if (txt_1stPermeateFlow.DoubleValue != 0)
			{
				_parent._Project.DesignCondition.usePermeate = true;
				_parent._Project.passList[0].PermeateFlow = Q_Conversion.flowChangeForSave(txt_1stPermeateFlow.DoubleValue, _parent._Project.nowUnit.Flow);

			}
			else
			{
				_parent._Project.DesignCondition.usePermeate = false;
				_parent._Project.passList[0].PermeateFlow = 0;

			}
			_parent.updateProjectBoxAllControls();

			this.setParent(_parent);

		}

		/// <summary>
		/// Commits pass 1 feed flow in saved units; zero clears useFeed and the stored FeedFlow,
		/// which also feeds the overall recovery figure shown by setParent.
		/// </summary>
		private void Txt_1StFeedFlow_MouseLeave(BobsTextField textField)
		{
			if (_updateBySystem) return;

			if (txt_1stFeedFlow.DoubleValue != 0)
			{
				_parent._Project.DesignCondition.useFeed = true;
				_parent._Project.passList[0].FeedFlow = Q_Conversion.flowChangeForSave(txt_1stFeedFlow.DoubleValue, _parent._Project.nowUnit.Flow);

			}
			else
			{
				_parent._Project.DesignCondition.useFeed = false;
				_parent._Project.passList[0].FeedFlow = 0;

			}
			_parent.updateProjectBoxAllControls();

			this.setParent(_parent);

		}

		#endregion


		/// <summary>
		/// Holds the parsed language file; _node points into it after loadLanguageFile.
		/// </summary>
		XmlDocument _xdoc = new XmlDocument();
		/// <summary>
		/// Removes "MonoBundle/" from the base directory and appends "/Resources/data/". For a base
		/// directory ending in Contents/MonoBundle/, this points into the bundle's Contents
		/// resources folder. It is static, so it is computed once for the type.
		/// </summary>
		private static string _appPath = AppDomain.CurrentDomain.BaseDirectory.Replace("MonoBundle/", "") + "/Resources/data/";
		/// <summary>
		/// Only the default language folder is read.
		/// </summary>
		string _langFile = _appPath + "lang/default/Configuration.xml";
		#region Language


		/// <summary>
		/// If the file is missing, the nib's own text stays. A file that exists but is not
		/// well-formed XML makes XmlDocument.Load throw, and nothing here catches it.
		/// </summary>
		private void loadLanguageFile()
		{
			//check language file
			//Load
			if (File.Exists(_langFile))
			{

				_xdoc.Load(_langFile);

				// Every changeText call below looks up its key beneath this first lanStrings/lang
				// element.
				_node = _xdoc.SelectSingleNode("lanStrings/lang");

				// Each call pairs one control with one key; adding a control means adding both the
				// outlet and a matching key in the XML.
				LanguageSupporter.changeText(lbl_systemConfiguration, _node, "SystemConfiguration_Title");

				LanguageSupporter.changeText(chk_singlePass, _node, "SystemConfiguration_Choose1stPass");
				LanguageSupporter.changeText(lbl_singlePassStage, _node, "SystemConfiguration_Choose1stPass_StageNumber");


				LanguageSupporter.changeText(chk_doublePass, _node, "SystemConfiguration_Choose2ndPass");
				LanguageSupporter.changeText(lbl_doublePassStage, _node, "SystemConfiguration_Choose2ndPass_StageNumber");

				LanguageSupporter.changeText(chk_triplePass, _node, "SystemConfiguration_Choose3rdPass");
				LanguageSupporter.changeText(lbl_triplePassStage, _node, "SystemConfiguration_Choose3rdPass_StageNumber");

				LanguageSupporter.changeText(lbl_flowRate, _node, "SystemConfiguration_FlowRateInfo");

				// Keys for the pass 1 flow, recirculation and permeate split controls.
				LanguageSupporter.changeText(lbl_1stPass, _node, "SystemConfiguration_FlowRateInfo_1stPass_Title");
				LanguageSupporter.changeText(lbl_1stfeedFlow, _node, "SystemConfiguration_FlowRateInfo_1stPass_FeedFlow");
				LanguageSupporter.changeText(lbl_1stpermeateFlow, _node, "SystemConfiguration_FlowRateInfo_1stPass_PermeateFlow");
				LanguageSupporter.changeText(lbl_1stconcentrateFlow, _node, "SystemConfiguration_FlowRateInfo_1stPass_ConcentrateFlow");
				LanguageSupporter.changeText(lbl_1strecovery, _node, "SystemConfiguration_FlowRateInfo_1stPass_Recovery");
				LanguageSupporter.changeText(lbl_1strecirculation, _node, "SystemConfiguration_FlowRateInfo_1stPass_Recirculation");
				LanguageSupporter.changeText(lbl_1stpermeate, _node, "SystemConfiguration_FlowRateInfo_1stPass_RecirculationPermeate");

				LanguageSupporter.changeText(lbl_concentrate, _node, "SystemConfiguration_FlowRateInfo_1stPass_RecirculationConcentrate");
				LanguageSupporter.changeText(lbl_1sttargetStage, _node, "SystemConfiguration_FlowRateInfo_1stPass_RecirculationTargetstate");
				LanguageSupporter.changeText(lbl_1stPermeateSplit, _node, "SystemConfiguration_FlowRateInfo_1stPass_PermeateSplit");
				LanguageSupporter.changeText(radio_1pass_simple, _node, "SystemConfiguration_FlowRateInfo_1stPass_PermeateSplitSimple");
				LanguageSupporter.changeText(radio_1pass_partial, _node, "SystemConfiguration_FlowRateInfo_1stPass_PermeateSplitPartial");
				LanguageSupporter.changeText(chk_1pass_bypass, _node, "SystemConfiguration_FlowRateInfo_1stPass_PermeateSplitUsebypass");


				// Keys for the pass 2 controls; some of these keys use the spelling 2stPass, and
				// the lookup needs the exact key text.
				LanguageSupporter.changeText(lbl_2ndPass, _node, "SystemConfiguration_FlowRateInfo_2ndPass_Title");
				LanguageSupporter.changeText(lbl_2ndfeedFlow, _node, "SystemConfiguration_FlowRateInfo_2ndPass_FeedFlow");
				LanguageSupporter.changeText(lbl_2ndpermeateFlow, _node, "SystemConfiguration_FlowRateInfo_2ndPass_FeedFlow");
				LanguageSupporter.changeText(lbl_2ndConcentrateFlow, _node, "SystemConfiguration_FlowRateInfo_2ndPass_ConcentrateFlow");
				LanguageSupporter.changeText(lbl_2ndrecovery, _node, "SystemConfiguration_FlowRateInfo_2ndPass_Recovery");


				LanguageSupporter.changeText(chk_direct, _node, "SystemConfiguration_FlowRateInfo_2ndPass_NoIntermediatePump");
				LanguageSupporter.changeText(lbl_2ndrecirculation, _node, "SystemConfiguration_FlowRateInfo_2ndPass_Recirculation");
				LanguageSupporter.changeText(lbl_2ndPermeate, _node, "SystemConfiguration_FlowRateInfo_2stPass_RecirculationPermeate");
				LanguageSupporter.changeText(lbl_2ndConcentrate, _node, "SystemConfiguration_FlowRateInfo_2stPass_RecirculationConcentrate");
				LanguageSupporter.changeText(lbl_2ndtargetStage, _node, "SystemConfiguration_FlowRateInfo_2stPass_RecirculationTargetstate");
				LanguageSupporter.changeText(lbl_2ndPermeateSplit, _node, "SystemConfiguration_FlowRateInfo_2ndPass_PermeateSplit");
				LanguageSupporter.changeText(chk_2pass_bypass, _node, "SystemConfiguration_FlowRateInfo_2stPass_PermeateSplitUsebypass");

				LanguageSupporter.changeText(radio_2pass_simple, _node, "SystemConfiguration_FlowRateInfo_2stPass_PermeateSplitSimple");
				LanguageSupporter.changeText(radio_2pass_partial, _node, "SystemConfiguration_FlowRateInfo_2stPass_PermeateSplitPartial");


				// Keys for the pass 3 controls, with the 3ndPass and 3stPass spellings as they
				// appear in the key strings.
				LanguageSupporter.changeText(lbl_3rdPass, _node, "SystemConfiguration_FlowRateInfo_3rdPass_Title");
				LanguageSupporter.changeText(lbl_3rdFeedFlow, _node, "SystemConfiguration_FlowRateInfo_3rdPass_FeedFlow");
				LanguageSupporter.changeText(lbl_3rdpermeateFlow, _node, "SystemConfiguration_FlowRateInfo_3rdPass_PermeateFlow");
				LanguageSupporter.changeText(lbl_3rdConcentrateFlow, _node, "SystemConfiguration_FlowRateInfo_3rdPass_ConcentrateFlow");

				LanguageSupporter.changeText(lbl_3rdrecovery, _node, "SystemConfiguration_FlowRateInfo_3rdPass_Recovery");
				LanguageSupporter.changeText(lbl_3rdRecirculation, _node, "SystemConfiguration_FlowRateInfo_3ndPass_Recirculation");
				LanguageSupporter.changeText(lbl_3rdPermeate, _node, "SystemConfiguration_FlowRateInfo_3stPass_RecirculationPermeate");
				LanguageSupporter.changeText(lbl_3rdConcentrate, _node, "SystemConfiguration_FlowRateInfo_3stPass_RecirculationConcentrate");
				LanguageSupporter.changeText(lbl_3rdtargetStage, _node, "SystemConfiguration_FlowRateInfo_3stPass_RecirculationTargetstate");

				// Plant capacity and energy efficiency labels; the ERD keys use the spelling
				// Eenrgy where they do.
				LanguageSupporter.changeText(lbl_plantCapacity, _node, "SystemConfiguration_PlantCapacity_Title");
				LanguageSupporter.changeText(lbl_finalProduct, _node, "SystemConfiguration_PlantCapacity_FinalPermeateFlowRate");
				LanguageSupporter.changeText(lbl_overall, _node, "SystemConfiguration_PlantCapacity_OverallSystemRecovery");

				LanguageSupporter.changeText(lbl_energyEfficiency, _node, "SystemConfiguration_EnergyEfficiency_Title");
				LanguageSupporter.changeText(lbl_pumpEfficiency, _node, "SystemConfiguration_EnergyEfficiency_PumpEfficiency");
				LanguageSupporter.changeText(lbl_erdType, _node, "SystemConfiguration_EnergyEfficiency_ERDType");
				LanguageSupporter.changeText(lbl_hpDifferential, _node, "SystemConfiguration_EenrgyRecoveryDevice_Isobaric_HPDifferential");
				LanguageSupporter.changeText(lbl_volumetricMixing, _node, "SystemConfiguration_EenrgyRecoveryDevice_Isobaric_VolumetricMixing");
				LanguageSupporter.changeText(lbl_leakage, _node, "SystemConfiguration_EenrgyRecoveryDevice_Isobaric_Leakage");
				LanguageSupporter.changeText(lbl_exhaustPressure, _node, "SystemConfiguration_EnergyRecoveryDevice_Turbo_ExhaustPressure");
				LanguageSupporter.changeText(lbl_turboEfficiency, _node, "SystemConfiguration_EnergyRecoveryDevice_Turbo_Efficiency");

			}



		}
		#endregion

		/// <summary>
		/// Set by setParent and read by every handler; a handler firing before setParent has been
		/// called would dereference null here.
		/// </summary>
		ucProjectController _parent;
		/// <summary>
		/// Refers to the same object as _parent._Project at the time of the last setParent call;
		/// the two are used interchangeably below.
		/// </summary>
		Project _project;

		XmlNode _node;

		/// <summary>
		/// Pass 1 permeate split in saved units. setPass1 computes it and setPass2 subtracts it to
		/// get pass 2 feed.
		/// </summary>
		double _split_gpd_pass1 = 0;
		/// <summary>
		/// Pass 2 permeate split in saved units. setPass2 computes it and setPass3 subtracts it to
		/// get pass 3 feed; it keeps its last value between redraws.
		/// </summary>
		double _split_gpd_pass2 = 0;


		/// <summary>
		/// True only while setParent is rewriting fields, so flow mouse-leave handlers skip storing
		/// values the window is writing itself.
		/// </summary>
		bool _updateBySystem = false;

		/// <summary>
		/// Full redraw from the model, called on first show and again at the end of every handler.
		/// The order matters: everything optional is disabled first, pass 1 is always filled, then
		/// passes 2 and 3 only when their usePass is set, and the summary and ERD values last.
		/// </summary>
		public void setParent(ucProjectController p)
		{
			_updateBySystem = true;

			_parent = p;
			_project = _parent._Project;

			// Resets the pass checkboxes to single pass and blanks the stage counts before the
			// real state is applied below.
			clearAll();

			// The direct-feed checkbox is hidden on every redraw.
			this.chk_direct.Hidden = true;

			// One unit label string is shared by all ten flow unit labels, so they follow
			// nowUnit.Flow together.
			var unitlable = Q_Conversion.flowConvert(_parent._Project.nowUnit.Flow);

			lbl_flow1.StringValue = unitlable;
			lbl_flow2.StringValue = unitlable;
			lbl_flow3.StringValue = unitlable;
			lbl_flow4.StringValue = unitlable;
			lbl_flow5.StringValue = unitlable;
			lbl_flow6.StringValue = unitlable;
			lbl_flow7.StringValue = unitlable;
			lbl_flow8.StringValue = unitlable;
			lbl_flow9.StringValue = unitlable;
			lbl_flow10.StringValue = unitlable;
			// The pressure unit labels show nowUnit.Pressure through its ToString.
			lbl_psi1.StringValue = _parent._Project.nowUnit.Pressure.ToString();
			lbl_psi2.StringValue = _parent._Project.nowUnit.Pressure.ToString();


			// Disabling every optional section first means only the sections that the model turns
			// on below end up enabled.
			disable_pass2();
			disable_pass3();
			disable_1passSplit();
			disable_1passRecirculation();
			disable_2passSplit();
			disable_2passRecirculation();
			disable_3passRecirculation();

			// Must run before setPass2, which reads txt_1stPermeateFlow and _split_gpd_pass1 as
			// set here.
			enable_pass1();
			setPass1();

			chk_singlePass.State = NSCellStateValue.On;
			chk_doublePass.State = NSCellStateValue.Off;
			chk_triplePass.State = NSCellStateValue.Off;


			// The pass checkboxes act as a single choice; each later block overwrites the states
			// the block before it set.
			if (_parent._Project.passList[1].usePass)
			{
				chk_singlePass.State = NSCellStateValue.Off;
				chk_doublePass.State = NSCellStateValue.On;
				chk_triplePass.State = NSCellStateValue.Off;

				enable_pass2();
				setPass2();


			}


			// This check does not look at pass 2. setPass3 reads txt_2ndPermeateFlow, which
			// setPass2 fills, and radio_pass3_clicked turns on both pass 2 and pass 3.
			if (_parent._Project.passList[2].usePass)
			{
				chk_singlePass.State = NSCellStateValue.Off;
				chk_doublePass.State = NSCellStateValue.Off;
				chk_triplePass.State = NSCellStateValue.On;

				enable_pass3();
				setPass3();

			}

			// The final product is the stored permeate of the last active pass. For example, with
			// passes 1 and 2 on and stored permeates of 80 and 60, the value is 60.
			double finalProductFlow = 0;

			if (!_parent._Project.passList[1].usePass)
			{
				finalProductFlow = _parent._Project.passList[0].PermeateFlow;



			}

			if (_parent._Project.passList[1].usePass)
			{
				finalProductFlow = _parent._Project.passList[1].PermeateFlow;
			}

			if (_parent._Project.passList[2].usePass)
			{
				finalProductFlow = _parent._Project.passList[2].PermeateFlow;
			}

			// Converted from saved units to the current flow unit for display only.
			txt_FinalFlowRate.DoubleValue = Q_Conversion.flowChangeForPrint(finalProductFlow, _parent._Project.nowUnit.Flow, false);
			// Both values are stored saved-unit flows, so the unit cancels. A final flow of 60
			// over a pass 1 FeedFlow of 100 shows 60. This uses the stored FeedFlow, not the feed
			// Flowrate solved in setPass1; a stored feed of 0 gives Infinity, or NaN when both are
			// 0.
			txt_Overall.DoubleValue = finalProductFlow / _parent._Project.passList[0].FeedFlow * 100;
			// Pump efficiency is shown as stored; no handler in this class writes it back.
			txt_pump.DoubleValue = _parent._Project.energyEfficiency.PumpEfficiency;

			// Item indexes 0, 1 and 2 must match the combo's order of None, Isobaric and Turbo
			// Charger, because ChangeERDType maps the selected text back to the enum.
			switch (_parent._Project.ERD.type)
			{
				case ERDType.None:
					this.cbERDType.SelectItem(0);
					break;
				case ERDType.Isobaric:

					this.cbERDType.SelectItem(1);

					this.box_isobaric.Hidden = false;
					txt_hp.DoubleValue = _parent._Project.ERD.isobaric_HPDifferential;
					txt_volumetric.DoubleValue = _parent._Project.ERD.isobaric_VolumetricMixing;
					txt_leakage.DoubleValue = _parent._Project.ERD.isobaric_Leakage;

					break;
				case ERDType.TurboCharger:
					this.cbERDType.SelectItem(2);
					this.box_turboCharger.Hidden = false;
					txt_exhaust.DoubleValue = _parent._Project.ERD.turboCharger_ExhaustPressure;
					txt_turbo.DoubleValue = _parent._Project.ERD.turboCharger_TurboEfficiency;

					break;
			}

			// Handlers may store field edits again from this point on.
			_updateBySystem = false;

		}


		#region <Pass UI Control>

		/// <summary>
		/// Turns pass 1 inputs on; setPass1 may then lock some of them again depending on how many
		/// values are given.
		/// </summary>
		void enable_pass1()
		{
			this.txt_1stFeedFlow.Enabled = true;
			this.txt_1stPermeateFlow.Enabled = true;
			this.txt_1stConcentrateFlow.Enabled = true;
			this.txt_1stRecovery.Enabled = true;

			this.chk_1passFeed.Enabled = true;
			this.chk_1passRec.Enabled = true;
			this.chk_1passConc.Enabled = true;
			this.chk_1passPermeate.Enabled = true;
		}


		/// <summary>
		/// The pass 2 feed field is left out because pass 2 feed is always derived; setPass2
		/// disables it explicitly.
		/// </summary>
		void enable_pass2()
		{

			this.txt_2ndPermeateFlow.Enabled = true;
			this.txt_2ndConcentrateFlow.Enabled = true;
			this.txt_2ndRecovery.Enabled = true;

			this.chk_2passRec.Enabled = true;
			this.chk_2passConc.Enabled = true;
			this.chk_2passPermeate.Enabled = true;
		}


		/// <summary>
		/// As in pass 2, the feed field is not enabled because pass 3 feed is derived.
		/// </summary>
		void enable_pass3()
		{
			this.txt_3rdPermeateFlow.Enabled = true;
			this.txt_3rdConcentrateFlow.Enabled = true;
			this.txt_3rdRecovery.Enabled = true;

			this.chk_3passRec.Enabled = true;
			this.chk_3passConc.Enabled = true;
			this.chk_3passPermeate.Enabled = true;
		}

		/// <summary>
		/// Only the enabled state changes; the field values from a previous redraw stay visible.
		/// </summary>
		void disable_pass2()
		{
			this.txt_2ndFeedFlow.Enabled = false;
			this.txt_2ndPermeateFlow.Enabled = false;
			this.txt_2ndConcentrateFlow.Enabled = false;
			this.txt_2ndRecovery.Enabled = false;

			this.chk_2passRec.Enabled = false;
			this.chk_2passConc.Enabled = false;
			this.chk_2passPermeate.Enabled = false;

		}

		void disable_pass3()
		{
			this.txt_3rdFeedFlow.Enabled = false;
			this.txt_3rdPermeateFlow.Enabled = false;
			this.txt_3rdConcentrateFlow.Enabled = false;
			this.txt_3rdRecovery.Enabled = false;

			this.chk_3passRec.Enabled = false;
			this.chk_3passConc.Enabled = false;
			this.chk_3passPermeate.Enabled = false;

		}

		#endregion

		#region [ Pass UI Control ]

		/// <summary>
		/// Fills pass 1. Values whose use flag is off start at 0, and Q_Functions.Flowrate receives
		/// all four by reference; whatever it leaves in them is shown. Next it computes the pass 1
		/// split and stores pass 2 feed in the model. Then it locks or unlocks the four inputs by
		/// how many are given, and finally rebuilds and fills the recirculation and split controls.
		/// </summary>
		void setPass1()
		{
			// Reset on each redraw, so a split that has since been removed does not keep reducing
			// pass 2 feed.
			_split_gpd_pass1 = 0;

			double feed = 0;
			double permeate = 0;
			double recovery = 0;
			double conc = 0;

			if (_project.DesignCondition.useFeed) feed = _project.passList[0].FeedFlow;
			if (_project.DesignCondition.usePermeate) permeate = _project.passList[0].PermeateFlow;
			if (_project.DesignCondition.useRecovery) recovery = _project.passList[0].Recovery;
			if (_project.DesignCondition.useConcentrate) conc = _project.passList[0].ConcentrateFlow;

			// Argument order is permeate, recovery, feed, concentrate, which differs from the
			// order of the lines above.
			Q_Functions.Flowrate(ref permeate, ref recovery, ref feed, ref conc);

			// The stage count comes from the number of stages in pass 1 and cannot be edited here.
			txt_1stPassStage.Text = _parent._Project.passList[0].StageList.Count.ToString();
			txt_1stFeedFlow.DoubleValue = Q_Conversion.flowChangeForPrint(feed, _parent._Project.nowUnit.Flow, false);
			txt_1stPermeateFlow.DoubleValue = Q_Conversion.flowChangeForPrint(permeate, _parent._Project.nowUnit.Flow, false);
			txt_1stConcentrateFlow.DoubleValue = Q_Conversion.flowChangeForPrint(conc, _parent._Project.nowUnit.Flow, false);
			txt_1stRecovery.DoubleValue = recovery;

			// Four checks in sequence, each later match overwriting the earlier one, so Partial
			// wins over Simple when both are above 0. A percent value is taken from the stored
			// PermeateFlow: PermeateFlow 100 and Simple 10 percent gives 10. Any other value type
			// is used directly as a saved-unit flow.
			if (_project.passList[0].PermeateSplitInfo.Simple > 0 && _project.passList[0].PermeateSplitInfo.SimpleValueType == ValueType.percent)
			{
				_split_gpd_pass1 = _project.passList[0].PermeateFlow * _project.passList[0].PermeateSplitInfo.Simple / 100;
			}

			if (_project.passList[0].PermeateSplitInfo.Simple > 0 && _project.passList[0].PermeateSplitInfo.SimpleValueType != ValueType.percent)
			{

				_split_gpd_pass1 = _project.passList[0].PermeateSplitInfo.Simple;
			}

			if (_project.passList[0].PermeateSplitInfo.Partial > 0 && _project.passList[0].PermeateSplitInfo.PartialValueType == ValueType.percent)
			{

				_split_gpd_pass1 = _project.passList[0].PermeateFlow * _project.passList[0].PermeateSplitInfo.Partial / 100;
			}

			if (_project.passList[0].PermeateSplitInfo.Partial > 0 && _project.passList[0].PermeateSplitInfo.PartialValueType != ValueType.percent)
			{
				_split_gpd_pass1 = _project.passList[0].PermeateSplitInfo.Partial;
			}


			// Pass 2 feed is written to the model during the redraw, even when pass 2 is off. A
			// solved permeate of 100 with a split of 10 stores 90.
			_project.passList[1].FeedFlow = permeate - _split_gpd_pass1;
			txt_2ndFeedFlow.DoubleValue = Q_Conversion.flowChangeForPrint(_project.passList[1].FeedFlow, _project.nowUnit.Flow, false);

			// Counts how many of the four pass 1 values the user has fixed.
			int checkScore = 0;

			if (_parent._Project.DesignCondition.useFeed)
				checkScore++;

			if (_parent._Project.DesignCondition.usePermeate)
				checkScore++;

			if (_parent._Project.DesignCondition.useRecovery)
				checkScore++;

			if (_parent._Project.DesignCondition.useConcentrate)
				checkScore++;


			// A given value keeps its checkbox and field active and checked.
			if (_parent._Project.DesignCondition.useFeed)
			{

				this.chk_1passFeed.Enabled = true;
				this.chk_1passFeed.State = NSCellStateValue.On;
				this.txt_1stFeedFlow.Editable = true;
				this.txt_1stFeedFlow.Enabled = true;
			}
			else
			{
				// Two given values determine the other two, so with a score of 2 or more every
				// unchecked input is locked. For example, with feed and recovery given, the
				// permeate and concentrate checkboxes and fields are disabled. With 0 or 1 given,
				// unchecked inputs stay editable.
				if (checkScore >= 2)
				{
					this.chk_1passFeed.Enabled = false;
					this.txt_1stFeedFlow.Editable = false;
					this.txt_1stFeedFlow.Enabled = false;

				}
				this.chk_1passFeed.State = NSCellStateValue.Off;

			}

			if (_parent._Project.DesignCondition.usePermeate)
			{
				this.chk_1passPermeate.Enabled = true;

				this.txt_1stPermeateFlow.Editable = true;
				this.txt_1stPermeateFlow.Enabled = true;
				chk_1passPermeate.State = NSCellStateValue.On;

			}
			else
			{
				if (checkScore >= 2)
				{
					this.chk_1passPermeate.Enabled = false;

					this.txt_1stPermeateFlow.Editable = false;
					this.txt_1stPermeateFlow.Enabled = false;

				}
				this.chk_1passPermeate.State = NSCellStateValue.Off;

			}

			if (_parent._Project.DesignCondition.useRecovery)
			{
				this.chk_1passRec.Enabled = true;

				this.txt_1stRecovery.Editable = true;
				this.txt_1stRecovery.Enabled = true;
				this.chk_1passRec.State = NSCellStateValue.On;
			}
			else
			{

				if (checkScore >= 2)
				{
					this.chk_1passRec.Enabled = false;

					this.txt_1stRecovery.Editable = false;
					this.txt_1stRecovery.Enabled = false;

				}
				this.chk_1passRec.State = NSCellStateValue.Off;

			}

			if (_parent._Project.DesignCondition.useConcentrate)
			{
				this.chk_1passConc.Enabled = true;
				this.txt_1stConcentrateFlow.Editable = true;
				this.txt_1stConcentrateFlow.Enabled = true;
				this.chk_1passConc.State = NSCellStateValue.On;
			}
			else
			{
				if (checkScore >= 2)
				{
					this.chk_1passConc.Enabled = false;
					this.txt_1stConcentrateFlow.Editable = false;
					this.txt_1stConcentrateFlow.Enabled = false;

				}
				this.chk_1passConc.State = NSCellStateValue.Off;

			}

			// The four unit combos are rebuilt on every redraw. Index 0 is the flow unit label and
			// index 1 is "%", and the SelectItem calls below depend on that order.
			cb_1pass_permeateFlow.RemoveAll();
			cb_1pass_recirculationFlow.RemoveAll();
			cb_1pass_permeateSplit_1.RemoveAll();
			cb_1pass_permeateSplit_2.RemoveAll();

			cb_1pass_permeateFlow.Add(new NSString(Q_Conversion.flowConvert(_parent._Project.nowUnit.Flow).ToString()));
			cb_1pass_permeateFlow.Add(new NSString("%"));

			cb_1pass_recirculationFlow.Add(new NSString(Q_Conversion.flowConvert(_parent._Project.nowUnit.Flow).ToString()));
			cb_1pass_recirculationFlow.Add(new NSString("%"));

			cb_1pass_permeateSplit_1.Add(new NSString(Q_Conversion.flowConvert(_parent._Project.nowUnit.Flow).ToString()));
			cb_1pass_permeateSplit_1.Add(new NSString("%"));

			cb_1pass_permeateSplit_2.Add(new NSString(Q_Conversion.flowConvert(_parent._Project.nowUnit.Flow).ToString()));
			cb_1pass_permeateSplit_2.Add(new NSString("%"));


			// Recirculation is turned on either by the flag or, below, by a stored amount greater
			// than 0.
			if (_parent._Project.passList[0].RecirculationInfo.UseRecirculation)
			{
				chk_1pass_recirculation.State = NSCellStateValue.On;
				this.enable_1passRecirculation();
			}

			// enable_1passRecirculation zeroes both amount fields, so it must run before the value
			// is written. This branch clears the concentrate field, and the next branch calls
			// enable again and clears the permeate field, so when both amounts are above 0 only
			// the concentrate amount is shown.
			if (_parent._Project.passList[0].RecirculationInfo.Permeate > 0)
			{
				this.enable_1passRecirculation();
				chk_1pass_recirculation.State = NSCellStateValue.On;
				// A percent value is shown as stored; a flow value is converted to the display
				// unit. The combo shows which one it is.
				if (_parent._Project.passList[0].RecirculationInfo.PermeateValueType == SoltaVo.ValueType.percent)
				{
					txt_1stPermeate.DoubleValue = _parent._Project.passList[0].RecirculationInfo.Permeate;
					cb_1pass_permeateFlow.SelectItem(1);
				}
				else
				{
					txt_1stPermeate.DoubleValue = Q_Conversion.flowChangeForPrint(_parent._Project.passList[0].RecirculationInfo.Permeate, _parent._Project.nowUnit.Flow, false);
					cb_1pass_permeateFlow.SelectItem(0);
				}
				txt_1stConcentrate.DoubleValue = 0;
			}

			if (_parent._Project.passList[0].RecirculationInfo.Concentrate > 0)
			{
				chk_1pass_recirculation.State = NSCellStateValue.On;
				this.enable_1passRecirculation();
				if (_parent._Project.passList[0].RecirculationInfo.ConcentrateValueType == SoltaVo.ValueType.percent)
				{
					txt_1stConcentrate.DoubleValue = _parent._Project.passList[0].RecirculationInfo.Concentrate;
					cb_1pass_recirculationFlow.SelectItem(1);
				}
				else
				{
					txt_1stConcentrate.DoubleValue = Q_Conversion.flowChangeForPrint(_parent._Project.passList[0].RecirculationInfo.Concentrate, _parent._Project.nowUnit.Flow, false);
					cb_1pass_recirculationFlow.SelectItem(0);

				}

				// The target pass combo is always set to its first item; the model's target is not
				// read here.
				cb_1passTargetPass.SelectItem(0); ;
				// beforeAfterPump.before maps to item 0 and every other value maps to item 1.
				if (_parent._Project.passList[0].RecirculationInfo.pumpBeforeAfter == SoltaVo.beforeAfterPump.before)
				{
					cb_1pass_beforeAfter.SelectItem(0);
				}
				else
				{
					cb_1pass_beforeAfter.SelectItem(1);
				}
				txt_1stPermeate.DoubleValue = 0;

			}

			// Splitting is turned on by the flag or by a stored Simple or Partial amount above 0.
			if (_parent._Project.passList[0].PermeateSplitInfo.UsePermeateSplit)
			{
				chk_1pass_permeateSplit.State = NSCellStateValue.On;
				this.enable_1passSplit();
			}

			// enable_1passSplit clears both radios and zeroes both amount fields, so it runs
			// before the Simple value is written; the Partial input is then disabled.
			if (_parent._Project.passList[0].PermeateSplitInfo.Simple > 0)
			{
				chk_1pass_permeateSplit.State = NSCellStateValue.On;
				this.enable_1passSplit();
				radio_1pass_simple.State = NSCellStateValue.On;

				if (_parent._Project.passList[0].PermeateSplitInfo.SimpleValueType == ValueType.percent)
				{
					txt_1stSimple.DoubleValue = _parent._Project.passList[0].PermeateSplitInfo.Simple;
					cb_1pass_permeateSplit_1.SelectItem(1);
				}
				else
				{
					txt_1stSimple.DoubleValue = Q_Conversion.flowChangeForPrint(_parent._Project.passList[0].PermeateSplitInfo.Simple, _parent._Project.nowUnit.Flow, false);
					cb_1pass_permeateSplit_1.SelectItem(0);
				}

				txt_1stPartial.Enabled = false;
				cb_1pass_permeateSplit_2.Enabled = false;

				this.radio_1pass_simple.State = NSCellStateValue.On;
				this.radio_1pass_partial.State = NSCellStateValue.Off;

			}

			// Calling enable_1passSplit again zeroes txt_1stSimple as well, so when both amounts
			// are above 0 only Partial is shown; the radio states at the end of this block leave
			// Partial on and Simple off.
			if (_parent._Project.passList[0].PermeateSplitInfo.Partial > 0)
			{
				chk_1pass_permeateSplit.State = NSCellStateValue.On;
				this.enable_1passSplit();
				this.radio_1pass_simple.State = NSCellStateValue.On;


				if (_parent._Project.passList[0].PermeateSplitInfo.PartialValueType == ValueType.percent)
				{
					txt_1stPartial.DoubleValue = _parent._Project.passList[0].PermeateSplitInfo.Partial;

					cb_1pass_permeateSplit_2.SelectItem(1);
				}
				else
				{
					txt_1stPartial.DoubleValue = Q_Conversion.flowChangeForPrint(_parent._Project.passList[0].PermeateSplitInfo.Partial, _parent._Project.nowUnit.Flow, false);

					cb_1pass_permeateSplit_2.SelectItem(0);
				}

				txt_1stSimple.Enabled = false;
				cb_1pass_permeateSplit_1.Enabled = false;

				this.radio_1pass_partial.State = NSCellStateValue.On;
				this.radio_1pass_simple.State = NSCellStateValue.Off;

			}
		}

		/// <summary>
		/// Enables both recirculation amounts and their combos, and resets both amounts to 0.
		/// Unlike the pass 2 and pass 3 versions, it leaves the recirculation checkbox alone, so
		/// setPass1 sets that itself.
		/// </summary>
		void enable_1passRecirculation()
		{

			txt_1stPermeate.Enabled = true;
			cb_1pass_permeateFlow.Enabled = true;
			txt_1stConcentrate.Enabled = true;
			cb_1pass_recirculationFlow.Enabled = true;
			txt_1stPermeate.DoubleValue = 0;
			txt_1stConcentrate.DoubleValue = 0;

			this.cb_1passTargetPass.Enabled = true;
			this.cb_1pass_beforeAfter.Enabled = true;


		}

		/// <summary>
		/// Clears the amount fields to empty text rather than 0 and unchecks the section.
		/// </summary>
		void disable_1passRecirculation()
		{


			this.chk_1pass_recirculation.State = NSCellStateValue.Off;

			txt_1stPermeate.Enabled = false;
			cb_1pass_permeateFlow.Enabled = false;
			txt_1stConcentrate.Enabled = false;
			cb_1pass_recirculationFlow.Enabled = false;
			txt_1stPermeate.StringValue = string.Empty;
			txt_1stConcentrate.StringValue = string.Empty;

			this.cb_1passTargetPass.Enabled = false;
			this.cb_1pass_beforeAfter.Enabled = false;

		}

		/// <summary>
		/// Turns the split section on with neither radio selected, bypass unchecked and both
		/// amounts at 0; callers set the chosen mode afterwards.
		/// </summary>
		void enable_1passSplit()
		{

			this.chk_1pass_permeateSplit.State = NSCellStateValue.On;

			this.radio_1pass_simple.Enabled = true;
			this.radio_1pass_partial.Enabled = true;
			this.radio_1pass_simple.State = NSCellStateValue.Off;
			this.radio_1pass_partial.State = NSCellStateValue.Off;

			chk_1pass_bypass.Enabled = true;
			chk_1pass_bypass.State = NSCellStateValue.Off;

			txt_1stSimple.Enabled = true;
			txt_1stSimple.DoubleValue = 0;
			txt_1stPartial.Enabled = true;
			txt_1stPartial.DoubleValue = 0;

			cb_1pass_permeateSplit_1.Enabled = true;
			cb_1pass_permeateSplit_2.Enabled = true;

		}


		/// <summary>
		/// Turns the split section off and blanks both amounts; the stored split values in the
		/// model are not touched.
		/// </summary>
		void disable_1passSplit()
		{
			this.chk_1pass_permeateSplit.State = NSCellStateValue.Off;

			this.radio_1pass_simple.Enabled = false;
			this.radio_1pass_partial.Enabled = false;
			this.radio_1pass_simple.State = NSCellStateValue.Off;
			this.radio_1pass_partial.State = NSCellStateValue.Off;

			chk_1pass_bypass.Enabled = false;
			chk_1pass_bypass.State = NSCellStateValue.Off;

			txt_1stSimple.Enabled = false;
			txt_1stSimple.StringValue = string.Empty;
			txt_1stPartial.Enabled = false;
			txt_1stPartial.StringValue = string.Empty;

			cb_1pass_permeateSplit_1.Enabled = false;
			cb_1pass_permeateSplit_2.Enabled = false;
		}


		/// <summary>
		/// Fills pass 2. Its feed is always derived, and one of permeate, recovery or concentrate
		/// may be given. It also computes the pass 2 split and stores pass 3 feed, then sets the
		/// checkboxes and the recirculation and split controls as setPass1 does.
		/// </summary>
		void setPass2()
		{
			txt_2ndPassStage.Text = _parent._Project.passList[1].StageList.Count.ToString();

			double feed = 0;
			double permeate = 0;
			double recovery = 0;
			double conc = 0;

			// Pass 2 feed is never edited directly.
			this.txt_2ndFeedFlow.Enabled = false;

			// Reads the pass 1 permeate that setPass1 just displayed, converts it back to saved
			// units and subtracts the pass 1 split. A display value of 100 in saved units with a
			// split of 10 gives a feed of 90.
			feed = Q_Conversion.flowChangeForSave(txt_1stPermeateFlow.DoubleValue, _parent._Project.nowUnit.Flow) - _split_gpd_pass1;

			// There is no use flag for pass 2 feed; feed is always supplied to Flowrate.
			if (_project.DesignCondition.usePermeate2) permeate = _project.passList[1].PermeateFlow;
			if (_project.DesignCondition.useRecovery2) recovery = _project.passList[1].Recovery;
			if (_project.DesignCondition.useConcentrate2) conc = _project.passList[1].ConcentrateFlow;

			// Same solver as pass 1; the values it returns are the ones displayed below.
			Q_Functions.Flowrate(ref permeate, ref recovery, ref feed, ref conc);

			txt_2ndFeedFlow.DoubleValue = Q_Conversion.flowChangeForPrint(feed, _project.nowUnit.Flow, false);
			txt_2ndPermeateFlow.DoubleValue = Q_Conversion.flowChangeForPrint(permeate, _project.nowUnit.Flow, false);
			txt_2ndConcentrateFlow.DoubleValue = Q_Conversion.flowChangeForPrint(conc, _project.nowUnit.Flow, false);

			txt_2ndRecovery.DoubleValue = recovery;

			txt_3rdFeedFlow.DoubleValue = permeate;
			// The flag alone enables recirculation; the amounts are filled further down.
			if (_parent._Project.passList[1].RecirculationInfo.UseRecirculation)
			{
				enable_2passRecirculation();
			}
			if (_parent._Project.passList[1].PermeateSplitInfo.UsePermeateSplit)
			{
				enable_2passSplit();
			}


			// For percent values the split is taken from the pass 2 permeate in saved units.
			if (_project.passList[1].PermeateSplitInfo.Simple > 0 && _project.passList[1].PermeateSplitInfo.SimpleValueType == ValueType.percent)
			{

				// Percent is taken from the solved permeate, not the stored PermeateFlow: a
				// permeate of 50 with Simple 20 percent gives 10.
				_split_gpd_pass2 = permeate * _project.passList[1].PermeateSplitInfo.Simple / 100;
			}

			// As in pass 1, a non-percent value is a saved-unit flow, and the later Partial checks
			// overwrite Simple.
			if (_project.passList[1].PermeateSplitInfo.Simple > 0 && _project.passList[1].PermeateSplitInfo.SimpleValueType != ValueType.percent)
			{

				_split_gpd_pass2 = _project.passList[1].PermeateSplitInfo.Simple;
			}

			if (_project.passList[1].PermeateSplitInfo.Partial > 0 && _project.passList[1].PermeateSplitInfo.PartialValueType == ValueType.percent)
			{

				_split_gpd_pass2 = permeate * _project.passList[1].PermeateSplitInfo.Partial / 100;
			}

			if (_project.passList[1].PermeateSplitInfo.Partial > 0 && _project.passList[1].PermeateSplitInfo.PartialValueType != ValueType.percent)
			{

				_split_gpd_pass2 = _project.passList[1].PermeateSplitInfo.Partial;
			}

			// Pass 3 feed is stored in the model here, whether or not pass 3 is on.
			_project.passList[2].FeedFlow = permeate - _split_gpd_pass2;

			txt_3rdFeedFlow.DoubleValue = Q_Conversion.flowChangeForPrint(_project.passList[2].FeedFlow, _project.nowUnit.Flow, false);


			// Pass 2 allows one given value out of three.
			int checkScore = 0;

			if (_parent._Project.DesignCondition.usePermeate2)
				checkScore++;

			if (_parent._Project.DesignCondition.useRecovery2)
				checkScore++;

			if (_parent._Project.DesignCondition.useConcentrate2)
				checkScore++;


			// With any flag set, the matching checkbox and field stay enabled and the other two
			// are disabled. If several flags are set, the last block to run wins, in the order
			// permeate, concentrate, recovery. With none set, the states from enable_pass2 remain.
			if (checkScore > 0)
			{


				if (_parent._Project.DesignCondition.usePermeate2)
				{
					this.chk_2passPermeate.Enabled = true;
					this.chk_2passConc.Enabled = false;
					this.chk_2passRec.Enabled = false;

					chk_2passPermeate.State = NSCellStateValue.On;
					chk_2passConc.State = NSCellStateValue.Off;
					chk_2passRec.State = NSCellStateValue.Off;

					this.txt_2ndPermeateFlow.Enabled = true;
					txt_2ndConcentrateFlow.Enabled = false;
					txt_2ndRecovery.Enabled = false;
				}


				if (_parent._Project.DesignCondition.useConcentrate2)
				{

					this.chk_2passPermeate.Enabled = false;
					this.chk_2passConc.Enabled = true;
					this.chk_2passRec.Enabled = false;

					chk_2passPermeate.State = NSCellStateValue.Off;
					chk_2passConc.State = NSCellStateValue.On;
					chk_2passRec.State = NSCellStateValue.Off;


					this.txt_2ndPermeateFlow.Enabled = false;
					txt_2ndConcentrateFlow.Enabled = true;
					txt_2ndRecovery.Enabled = false;

				}



				if (_parent._Project.DesignCondition.useRecovery2)
				{

					this.chk_2passPermeate.Enabled = false;
					this.chk_2passConc.Enabled = false;
					this.chk_2passRec.Enabled = true;

					chk_2passPermeate.State = NSCellStateValue.Off;
					chk_2passConc.State = NSCellStateValue.Off;
					chk_2passRec.State = NSCellStateValue.On;

					this.txt_2ndPermeateFlow.Enabled = false;
					txt_2ndConcentrateFlow.Enabled = false;
					txt_2ndRecovery.Enabled = true;

				}
			}

			// Rebuilt on every redraw with the flow unit at index 0 and "%" at index 1.
			cb_2pass_permeateflow.RemoveAll();
			cb_2pass_recirculationFlow.RemoveAll();
			cb_2pass_permeateSplit_1.RemoveAll();
			cb_2pass_permeateSplit_2.RemoveAll();

			cb_2pass_permeateflow.Add(new NSString(Q_Conversion.flowConvert(_parent._Project.nowUnit.Flow).ToString()));
			cb_2pass_permeateflow.Add(new NSString("%"));

			cb_2pass_recirculationFlow.Add(new NSString(Q_Conversion.flowConvert(_parent._Project.nowUnit.Flow).ToString()));
			cb_2pass_recirculationFlow.Add(new NSString("%"));

			cb_2pass_permeateSplit_1.Add(new NSString(Q_Conversion.flowConvert(_parent._Project.nowUnit.Flow).ToString()));
			cb_2pass_permeateSplit_1.Add(new NSString("%"));

			cb_2pass_permeateSplit_2.Add(new NSString(Q_Conversion.flowConvert(_parent._Project.nowUnit.Flow).ToString()));
			cb_2pass_permeateSplit_2.Add(new NSString("%"));


			// enable_2passRecirculation ticks the checkbox and zeroes both amounts; as in pass 1,
			// a concentrate amount overrides a permeate amount on display.
			if (_parent._Project.passList[1].RecirculationInfo.Permeate > 0)
			{
				this.enable_2passRecirculation();
				if (_parent._Project.passList[1].RecirculationInfo.PermeateValueType == ValueType.percent)
				{
					txt_2ndPermeate.DoubleValue = _parent._Project.passList[1].RecirculationInfo.Permeate;
					cb_2pass_permeateflow.SelectItem(1);
				}
				else
				{
					txt_2ndPermeate.DoubleValue = Q_Conversion.flowChangeForPrint(_parent._Project.passList[1].RecirculationInfo.Permeate, _parent._Project.nowUnit.Flow, false);
					cb_2pass_permeateflow.SelectItem(0);
				}
				txt_2ndConcentrate.DoubleValue = 0;
			}

			if (_parent._Project.passList[1].RecirculationInfo.Concentrate > 0)
			{
				this.enable_2passRecirculation();
				if (_parent._Project.passList[1].RecirculationInfo.ConcentrateValueType == ValueType.percent)
				{
					txt_2ndConcentrate.DoubleValue = _parent._Project.passList[1].RecirculationInfo.Concentrate;
					cb_2pass_recirculationFlow.SelectItem(1);
				}
				else
				{
					txt_2ndConcentrate.DoubleValue = Q_Conversion.flowChangeForPrint(_parent._Project.passList[1].RecirculationInfo.Concentrate, _parent._Project.nowUnit.Flow, false);
					cb_2pass_recirculationFlow.SelectItem(0);

				}

				// First target item is always chosen; before maps to item 0, any other value to
				// item 1.
				cb_2passTargetPass.SelectItem(0);
				if (_parent._Project.passList[1].RecirculationInfo.pumpBeforeAfter == SoltaVo.beforeAfterPump.before)
				{

					cb_2pass_beforeAfter.SelectItem(0);
				}
				else
				{
					cb_2pass_beforeAfter.SelectItem(1);
				}
				txt_2ndPermeate.DoubleValue = 0;

			}
			// Same Simple and Partial display rules as pass 1, with Partial winning when both are
			// above 0.
			if (_parent._Project.passList[1].PermeateSplitInfo.Simple > 0)
			{
				chk_2passPermeateSplit.State = NSCellStateValue.On;
				this.enable_2passSplit();
				radio_2pass_simple.State = NSCellStateValue.On;

				if (_parent._Project.passList[1].PermeateSplitInfo.SimpleValueType == ValueType.percent)
				{
					txt_2ndSimple.DoubleValue = _parent._Project.passList[1].PermeateSplitInfo.Simple;
					cb_2pass_permeateSplit_1.SelectItem(1);
				}
				else
				{
					txt_2ndSimple.DoubleValue = Q_Conversion.flowChangeForPrint(_parent._Project.passList[1].PermeateSplitInfo.Simple, _parent._Project.nowUnit.Flow, false);
					cb_2pass_permeateSplit_1.SelectItem(0);
				}

				txt_2ndPartial.Enabled = false;
				cb_2pass_permeateSplit_2.Enabled = false;

				this.radio_2pass_simple.State = NSCellStateValue.On;
				this.radio_2pass_partial.State = NSCellStateValue.Off;

			}
			if (_parent._Project.passList[1].PermeateSplitInfo.Partial > 0)
			{
				chk_2passPermeateSplit.State = NSCellStateValue.On;
				this.enable_2passSplit();
				radio_2pass_simple.State = NSCellStateValue.On;


				if (_parent._Project.passList[1].PermeateSplitInfo.PartialValueType == ValueType.percent)
				{
					txt_2ndPartial.DoubleValue = _parent._Project.passList[1].PermeateSplitInfo.Partial;

					cb_2pass_permeateSplit_2.SelectItem(1);
				}
				else
				{
					txt_2ndPartial.DoubleValue = Q_Conversion.flowChangeForPrint(_parent._Project.passList[1].PermeateSplitInfo.Partial, _parent._Project.nowUnit.Flow, false);

					cb_2pass_permeateSplit_2.SelectItem(0);
				}

				txt_2ndSimple.Enabled = false;
				cb_2pass_permeateSplit_1.Enabled = false;

				this.radio_2pass_partial.State = NSCellStateValue.On;
				this.radio_2pass_simple.State = NSCellStateValue.Off;

			}

		}


		/// <summary>
		/// Also ticks the recirculation checkbox, so callers do not need to.
		/// </summary>
		void enable_2passRecirculation()
		{
			chk_2pass_recirculation.State = NSCellStateValue.On;

			txt_2ndPermeate.Enabled = true;
			cb_2pass_permeateflow.Enabled = true;
			txt_2ndConcentrate.Enabled = true;
			cb_2pass_recirculationFlow.Enabled = true;
			txt_2ndPermeate.DoubleValue = 0;
			txt_2ndConcentrate.DoubleValue = 0;

			this.cb_2passTargetPass.Enabled = true;
			this.cb_2pass_beforeAfter.Enabled = true;

		}

		/// <summary>
		/// Unchecks the section and blanks the amounts; the model's recirculation data is kept.
		/// </summary>
		void disable_2passRecirculation()
		{

			chk_2pass_recirculation.State = NSCellStateValue.Off;

			txt_2ndPermeate.Enabled = false;
			cb_2pass_permeateflow.Enabled = false;
			txt_2ndConcentrate.Enabled = false;
			cb_2pass_recirculationFlow.Enabled = false;
			txt_2ndPermeate.StringValue = string.Empty;
			txt_2ndConcentrate.StringValue = string.Empty;

			this.cb_2passTargetPass.Enabled = false;
			this.cb_2pass_beforeAfter.Enabled = false;

		}

		/// <summary>
		/// Pass 2 split section on, neither mode selected and both amounts at 0 until setPass2
		/// fills them.
		/// </summary>
		void enable_2passSplit()
		{

			this.chk_2passPermeateSplit.State = NSCellStateValue.On;

			this.radio_2pass_simple.Enabled = true;
			this.radio_2pass_partial.Enabled = true;
			this.radio_2pass_simple.State = NSCellStateValue.Off;
			this.radio_2pass_partial.State = NSCellStateValue.Off;

			chk_2pass_bypass.Enabled = true;
			chk_2pass_bypass.State = NSCellStateValue.Off;

			txt_2ndSimple.Enabled = true;
			txt_2ndSimple.DoubleValue = 0;
			txt_2ndPartial.Enabled = true;
			txt_2ndPartial.DoubleValue = 0;

			cb_2pass_permeateSplit_1.Enabled = true;
			cb_2pass_permeateSplit_2.Enabled = true;

		}


		/// <summary>
		/// Pass 2 split off with the amounts blanked; model values are not touched.
		/// </summary>
		void disable_2passSplit()
		{
			this.chk_2passPermeateSplit.State = NSCellStateValue.Off;

			this.radio_2pass_simple.Enabled = false;
			this.radio_2pass_partial.Enabled = false;
			this.radio_2pass_simple.State = NSCellStateValue.Off;
			this.radio_2pass_partial.State = NSCellStateValue.Off;

			chk_2pass_bypass.Enabled = false;
			chk_2pass_bypass.State = NSCellStateValue.Off;

			txt_2ndSimple.Enabled = false;
			txt_2ndSimple.StringValue = string.Empty;
			txt_2ndPartial.Enabled = false;
			txt_2ndPartial.StringValue = string.Empty;

			cb_2pass_permeateSplit_1.Enabled = false;
			cb_2pass_permeateSplit_2.Enabled = false;
		}

		/// <summary>
		/// Also ticks the pass 3 recirculation checkbox and zeroes both amounts.
		/// </summary>
		void enable_3passRecirculation()
		{
			chk_3pass_recirculation.State = NSCellStateValue.On;

			txt_3rdPermeate.Enabled = true;
			cb_3pass_permeateflow.Enabled = true;
			txt_3rdConcentrate.Enabled = true;
			cb_3pass_recirculationFlow.Enabled = true;
			txt_3rdPermeate.DoubleValue = 0;
			txt_3rdConcentrate.DoubleValue = 0;

			this.cb_3passTargetPass.Enabled = true;
			this.cb_3pass_beforeAfter.Enabled = true;

		}

		/// <summary>
		/// Pass 3 recirculation off with the amounts blanked.
		/// </summary>
		void disable_3passRecirculation()
		{

			chk_3pass_recirculation.State = NSCellStateValue.Off;

			txt_3rdPermeate.Enabled = false;
			cb_3pass_permeateflow.Enabled = false;
			txt_3rdConcentrate.Enabled = false;
			cb_3pass_recirculationFlow.Enabled = false;
			txt_3rdPermeate.StringValue = string.Empty;
			txt_3rdConcentrate.StringValue = string.Empty;

			this.cb_3passTargetPass.Enabled = false;
			this.cb_3pass_beforeAfter.Enabled = false;

		}
		/// <summary>
		/// Feed comes from the second-pass permeate field, converted to saved units, less the
		/// second-pass split. It is then solved in the same way as pass 2.
		/// </summary>
		void setPass3()
		{
			double feed = 0;
			double permeate = 0;
			double recovery = 0;
			double conc = 0;

			// Depends on setPass2 having filled txt_2ndPermeateFlow and _split_gpd_pass2 during
			// this same redraw.
			feed = Q_Conversion.flowChangeForSave(txt_2ndPermeateFlow.DoubleValue, _parent._Project.nowUnit.Flow) - _split_gpd_pass2;

			if (_project.DesignCondition.usePermeate3) permeate = _project.passList[2].PermeateFlow;
			if (_project.DesignCondition.useRecovery3) recovery = _project.passList[2].Recovery;
			if (_project.DesignCondition.useConcentrate3) conc = _project.passList[2].ConcentrateFlow;


			// Only permeate, recovery and concentrate are shown afterwards; the pass 3 feed field
			// keeps the value setPass2 wrote.
			Q_Functions.Flowrate(ref permeate, ref recovery, ref feed, ref conc);

			this.txt_3rdFeedFlow.Enabled = false;

			txt_3rdPassStage.Text = _parent._Project.passList[2].StageList.Count.ToString();
			txt_3rdPermeateFlow.DoubleValue = Q_Conversion.flowChangeForPrint(permeate, _parent._Project.nowUnit.Flow, false);
			txt_3rdConcentrateFlow.DoubleValue = Q_Conversion.flowChangeForPrint(conc, _parent._Project.nowUnit.Flow, false);
			txt_3rdRecovery.DoubleValue = recovery;
			// Same one-of-three locking as pass 2, with recovery taking precedence when several
			// flags are set.
			int checkScore = 0;

			if (_parent._Project.DesignCondition.usePermeate3)
				checkScore++;

			if (_parent._Project.DesignCondition.useRecovery3)
				checkScore++;

			if (_parent._Project.DesignCondition.useConcentrate3)
				checkScore++;


			if (checkScore > 0)
			{

				if (_parent._Project.DesignCondition.usePermeate3)
				{
					this.chk_3passPermeate.Enabled = true;
					this.chk_3passConc.Enabled = false;
					this.chk_3passRec.Enabled = false;

					chk_3passPermeate.State = NSCellStateValue.On;
					chk_3passConc.State = NSCellStateValue.Off;
					chk_3passRec.State = NSCellStateValue.Off;

					this.txt_3rdPermeateFlow.Editable = true;
					this.txt_3rdPermeateFlow.Enabled = true;
					txt_3rdConcentrateFlow.Enabled = false;
					txt_3rdRecovery.Enabled = false;
				}


				if (_parent._Project.DesignCondition.useConcentrate3)
				{

					this.chk_3passPermeate.Enabled = false;
					this.chk_3passConc.Enabled = true;
					this.chk_3passRec.Enabled = false;

					chk_3passPermeate.State = NSCellStateValue.Off;
					chk_3passConc.State = NSCellStateValue.On;
					chk_3passRec.State = NSCellStateValue.Off;


					this.txt_3rdPermeateFlow.Enabled = false;
					txt_3rdConcentrateFlow.Enabled = true;
					txt_3rdRecovery.Enabled = false;

				}


				if (_parent._Project.DesignCondition.useRecovery3)
				{

					this.chk_3passPermeate.Enabled = false;
					this.chk_3passConc.Enabled = false;
					this.chk_3passRec.Enabled = true;

					chk_3passPermeate.State = NSCellStateValue.Off;
					chk_3passConc.State = NSCellStateValue.Off;
					chk_3passRec.State = NSCellStateValue.On;

					this.txt_3rdPermeateFlow.Enabled = false;
					txt_3rdConcentrateFlow.Enabled = false;
					txt_3rdRecovery.Enabled = true;

				}
			}
			// Only the concentrate-flow unit combo is rebuilt for pass 3; pass 3 has no permeate
			// split controls.
			cb_3pass_recirculationFlow.RemoveAll();
			cb_3pass_recirculationFlow.Add(new NSString(Q_Conversion.flowConvert(_parent._Project.nowUnit.Flow).ToString()));
			cb_3pass_recirculationFlow.Add(new NSString("%"));
			if (_parent._Project.passList[2].RecirculationInfo.UseRecirculation)
			{
				this.enable_3passRecirculation();

			}
			// Same order as the earlier passes: a concentrate amount overrides a permeate amount
			// on display.
			if (_parent._Project.passList[2].RecirculationInfo.Permeate > 0)
			{
				this.enable_3passRecirculation();
				chk_3pass_recirculation.State = NSCellStateValue.On;
				if (_parent._Project.passList[2].RecirculationInfo.PermeateValueType == ValueType.percent)
				{
					txt_3rdPermeate.DoubleValue = _parent._Project.passList[2].RecirculationInfo.Permeate;
					cb_3pass_permeateflow.SelectItem(1);
				}
				else
				{
					txt_3rdPermeate.DoubleValue = Q_Conversion.flowChangeForPrint(_parent._Project.passList[2].RecirculationInfo.Permeate, _parent._Project.nowUnit.Flow, false);
					cb_3pass_permeateflow.SelectItem(0);
				}
				txt_3rdConcentrate.DoubleValue = 0;
			}
			if (_parent._Project.passList[2].RecirculationInfo.Concentrate > 0)
			{
				chk_3pass_recirculation.State = NSCellStateValue.On;
				this.enable_3passRecirculation();
				if (_parent._Project.passList[2].RecirculationInfo.ConcentrateValueType == ValueType.percent)
				{
					txt_3rdConcentrate.DoubleValue = _parent._Project.passList[2].RecirculationInfo.Concentrate;
					cb_3pass_recirculationFlow.SelectItem(1);
				}
				else
				{
					txt_3rdConcentrate.DoubleValue = Q_Conversion.flowChangeForPrint(_parent._Project.passList[2].RecirculationInfo.Concentrate, _parent._Project.nowUnit.Flow, false);
					cb_3pass_recirculationFlow.SelectItem(0);
				}
				// Target and pump-side selection follow the same mapping as passes 1 and 2.
				cb_3passTargetPass.SelectItem(0);
				if (_parent._Project.passList[2].RecirculationInfo.pumpBeforeAfter == SoltaVo.beforeAfterPump.before)
				{
					cb_3pass_beforeAfter.SelectItem(0);
				}
				else
				{
					cb_3pass_beforeAfter.SelectItem(1);
				}
				txt_3rdPermeate.DoubleValue = 0;
			}


		}

		/// <summary>
		/// Resets only the pass choice and stage counts; setParent handles everything else.
		/// </summary>
		void clearAll()
		{
			this.chk_singlePass.State = NSCellStateValue.On;
			this.chk_doublePass.State = NSCellStateValue.Off;
			this.chk_triplePass.State = NSCellStateValue.Off;

			this.txt_1stPassStage.Text = string.Empty;
			this.txt_2ndPassStage.Text = string.Empty;
			this.txt_3rdPassStage.Text = string.Empty;

		}


		#endregion

		#region <Actions>

		/// <summary>
		/// Maps the combo's displayed text to the ERD type. Exactly "Isobaric" and "Turbo Charger"
		/// are recognised; any other text, including "None", sets ERDType.None. Each branch
		/// refreshes the parent and redraws so that the matching box appears.
		/// </summary>
		partial void ChangeERDType(NSObject sender)
		{
			if (cbERDType.StringValue == "Isobaric")
			{
				_parent._Project.ERD.type = ERDType.Isobaric;
				_parent.updateProjectBoxAllControls();
				this.setParent(_parent);
				return;
			}

			if (cbERDType.StringValue == "Turbo Charger")
			{
				_parent._Project.ERD.type = ERDType.TurboCharger;
				_parent.updateProjectBoxAllControls();
				this.setParent(_parent);
				return;
			}

			_parent._Project.ERD.type = ERDType.None;
			_parent.updateProjectBoxAllControls();
			this.setParent(_parent);
		}

		/// <summary>
		/// Changes only the controls, not the model; the next setParent redraw rebuilds the split
		/// mode from the stored Simple and Partial values.
		/// </summary>
		partial void chk_1passPartial_clicked(NSObject sender)
		{
			this.radio_1pass_simple.State = NSCellStateValue.Off;

			txt_1stPartial.Enabled = true;
			cb_1pass_permeateSplit_2.Enabled = true;
			txt_1stSimple.Enabled = false;
			cb_1pass_permeateSplit_1.Enabled = false;
		}

		/// <summary>
		/// Stores the recirculation flag for pass 1 and redraws. Turning it off leaves the stored
		/// amounts, so a stored amount above 0 turns the section back on in setPass1.
		/// </summary>
		partial void chk_1passRecirculation_Clicked(NSObject sender)
		{
			if (chk_1pass_recirculation.State == NSCellStateValue.On)
			{
				_parent._Project.passList[0].RecirculationInfo.UseRecirculation = true;
				_parent.updateProjectBoxAllControls();
			}
			else
			{
				_parent._Project.passList[0].RecirculationInfo.UseRecirculation = false;
				_parent.updateProjectBoxAllControls();
			}

			this.setParent(_parent);
		}

		/// <summary>
		/// UI-only counterpart of chk_1passPartial_clicked: selects Simple and disables the Partial
		/// input without touching the model.
		/// </summary>
		partial void chk_1passSimple_clicked(NSObject sender)
		{
			this.radio_1pass_partial.State = NSCellStateValue.Off;

			txt_1stSimple.Enabled = true;
			cb_1pass_permeateSplit_1.Enabled = true;
			txt_1stPartial.Enabled = false;
			cb_1pass_permeateSplit_2.Enabled = false;
		}

		/// <summary>
		/// Stores the pass 1 split flag; as with recirculation, stored amounts above 0 keep the
		/// section on after the redraw.
		/// </summary>
		partial void chk_1passSplitUse(NSObject sender)
		{
			if (chk_1pass_permeateSplit.State == NSCellStateValue.On)
			{
				_parent._Project.passList[0].PermeateSplitInfo.UsePermeateSplit = true;
			}
			else
			{
				_parent._Project.passList[0].PermeateSplitInfo.UsePermeateSplit = false;
			}
			_parent.updateProjectBoxAllControls();

			this.setParent(_parent);
		}

		/// <summary>
		/// Pass 2 split flag, stored and redrawn in the same way.
		/// </summary>
		partial void chk_2passPermeateSplit_clicked(NSObject sender)
		{
			if (chk_2passPermeateSplit.State == NSCellStateValue.On)
			{
				_parent._Project.passList[1].PermeateSplitInfo.UsePermeateSplit = true;
			}
			else
			{
				_parent._Project.passList[1].PermeateSplitInfo.UsePermeateSplit = false;
			}
			_parent.updateProjectBoxAllControls();

			this.setParent(_parent);
		}

		/// <summary>
		/// Pass 2 recirculation flag, stored and redrawn.
		/// </summary>
		partial void chk_2passRecirculation_clicked(NSObject sender)
		{
			if (chk_2pass_recirculation.State == NSCellStateValue.On)
			{
				_parent._Project.passList[1].RecirculationInfo.UseRecirculation = true;
			}
			else
			{
				_parent._Project.passList[1].RecirculationInfo.UseRecirculation = false;
			}
			_parent.updateProjectBoxAllControls();

			this.setParent(_parent);
		}

		/// <summary>
		/// Pass 3 recirculation flag, stored and redrawn.
		/// </summary>
		partial void chk_3pass_recirculation_clicked(NSObject sender)
		{
			if (chk_3pass_recirculation.State == NSCellStateValue.On)
			{
				_parent._Project.passList[2].RecirculationInfo.UseRecirculation = true;
			}
			else
			{
				_parent._Project.passList[2].RecirculationInfo.UseRecirculation = false;
			}
			_parent.updateProjectBoxAllControls();

			this.setParent(_parent);
		}

		/// <summary>
		/// Checking keeps whatever concentrate flow is stored and hands it to Flowrate as given.
		/// Unchecking also zeroes the stored flow, so Flowrate receives 0 and the shown value comes
		/// from the other inputs.
		/// </summary>
		partial void conc1_clicked(NSObject sender)
		{
			if (chk_1passConc.State == NSCellStateValue.On)
			{
				_parent._Project.DesignCondition.useConcentrate = true;
			}
			else
			{
				_parent._Project.DesignCondition.useConcentrate = false;
				_parent._Project.passList[0].ConcentrateFlow = 0;
			}
			_parent.updateProjectBoxAllControls();

			this.setParent(_parent);
		}

		/// <summary>
		/// Same rule for pass 2 concentrate: unchecking clears both the flag and the stored flow.
		/// </summary>
		partial void conc2_clicked(NSObject sender)
		{
			if (chk_2passConc.State == NSCellStateValue.On)
			{
				_parent._Project.DesignCondition.useConcentrate2 = true;
			}
			else
			{
				_parent._Project.DesignCondition.useConcentrate2 = false;
				_parent._Project.passList[1].ConcentrateFlow = 0;
			}
			_parent.updateProjectBoxAllControls();

			this.setParent(_parent);
		}

		/// <summary>
		/// Same rule for pass 3 concentrate.
		/// </summary>
		partial void conc3_clicked(NSObject sender)
		{
			if (chk_3passConc.State == NSCellStateValue.On)
			{
				_parent._Project.DesignCondition.useConcentrate3 = true;
			}
			else
			{
				_parent._Project.DesignCondition.useConcentrate3 = false;
				_parent._Project.passList[2].ConcentrateFlow = 0;
			}
			_parent.updateProjectBoxAllControls();

			this.setParent(_parent);
		}

		/// <summary>
		/// Unchecking zeroes the stored pass 1 FeedFlow, which is also the divisor of the overall
		/// recovery shown by setParent.
		/// </summary>
		partial void feed1_clicked(NSObject sender)
		{
			if (chk_1passFeed.State == NSCellStateValue.On)
			{
				_parent._Project.DesignCondition.useFeed = true;
			}
			else
			{
				_parent._Project.DesignCondition.useFeed = false;
				_parent._Project.passList[0].FeedFlow = 0;
			}
			_parent.updateProjectBoxAllControls();

			this.setParent(_parent);
		}

		/// <summary>
		/// Unchecking zeroes the stored pass 1 permeate; through the split and pass 2 feed, this
		/// changes the later passes on redraw.
		/// </summary>
		partial void permeate1_clicked(NSObject sender)
		{
			if (chk_1passPermeate.State == NSCellStateValue.On)
			{
				_parent._Project.DesignCondition.usePermeate = true;
			}
			else
			{
				_parent._Project.DesignCondition.usePermeate = false;
				_parent._Project.passList[0].PermeateFlow = 0;
			}
			_parent.updateProjectBoxAllControls();

			this.setParent(_parent);
		}

		/// <summary>
		/// Same rule for pass 2 permeate.
		/// </summary>
		partial void permeate2_clicked(NSObject sender)
		{
			if (chk_2passPermeate.State == NSCellStateValue.On)
			{
				_parent._Project.DesignCondition.usePermeate2 = true;
			}
			else
			{
				_parent._Project.DesignCondition.usePermeate2 = false;
				_parent._Project.passList[1].PermeateFlow = 0;
			}
			_parent.updateProjectBoxAllControls();

			this.setParent(_parent);
		}

		/// <summary>
		/// Same rule for pass 3 permeate.
		/// </summary>
		partial void permeate3_clicked(NSObject sender)
		{
			if (chk_3passPermeate.State == NSCellStateValue.On)
			{
				_parent._Project.DesignCondition.usePermeate3 = true;
			}
			else
			{
				_parent._Project.DesignCondition.usePermeate3 = false;
				_parent._Project.passList[2].PermeateFlow = 0;
			}
			_parent.updateProjectBoxAllControls();

			this.setParent(_parent);
		}

		/// <summary>
		/// Switches to a single pass and zeroes the pass 1 split amounts, so the next setPass1
		/// computes a split of 0 and pass 2 feed equals pass 1 permeate.
		/// </summary>
		partial void radio_pass1_clicked(NSObject sender)
		{
			_parent._Project.passList[1].usePass = false;
			_parent._Project.passList[2].usePass = false;

			_parent._Project.passList[0].PermeateSplitInfo.Partial = 0;
			_parent._Project.passList[0].PermeateSplitInfo.Simple = 0;

			_parent.updateProjectBoxAllControls();

			this.setParent(_parent);
		}

		/// <summary>
		/// Turns pass 2 on and pass 3 off, and zeroes the pass 2 split so pass 3 feed equals pass 2
		/// permeate. The checkbox states set here are set again by setParent from usePass.
		/// </summary>
		partial void radio_pass2_clicked(NSObject sender)
		{
			chk_singlePass.State = NSCellStateValue.Off;
			chk_doublePass.State = NSCellStateValue.On;
			chk_triplePass.State = NSCellStateValue.Off;

			_parent._Project.passList[1].usePass = true;
			_parent._Project.passList[2].usePass = false;

			_parent._Project.passList[1].PermeateSplitInfo.Partial = 0;
			_parent._Project.passList[1].PermeateSplitInfo.Simple = 0;

			_parent.updateProjectBoxAllControls();

			this.setParent(_parent);
		}

		/// <summary>
		/// Turns on both pass 2 and pass 3, because setPass3 relies on the pass 2 fields; no split
		/// amounts are cleared.
		/// </summary>
		partial void radio_pass3_clicked(NSObject sender)
		{
			chk_singlePass.State = NSCellStateValue.Off;
			chk_doublePass.State = NSCellStateValue.Off;
			chk_triplePass.State = NSCellStateValue.On;

			_parent._Project.passList[1].usePass = true;
			_parent._Project.passList[2].usePass = true;

			_parent.updateProjectBoxAllControls();

			this.setParent(_parent);
		}

		/// <summary>
		/// Unchecking zeroes the stored pass 1 recovery along with its flag.
		/// </summary>
		partial void rec1_clicked(NSObject sender)
		{
			if (chk_1passRec.State == NSCellStateValue.On)
			{
				_parent._Project.DesignCondition.useRecovery = true;
			}
			else
			{
				_parent._Project.DesignCondition.useRecovery = false;
				_parent._Project.passList[0].Recovery = 0;
			}
			_parent.updateProjectBoxAllControls();

			this.setParent(_parent);
		}

		/// <summary>
		/// Same rule for pass 2 recovery.
		/// </summary>
		partial void rec2_clicked(NSObject sender)
		{
			if (chk_2passRec.State == NSCellStateValue.On)
			{
				_parent._Project.DesignCondition.useRecovery2 = true;
			}
			else
			{
				_parent._Project.DesignCondition.useRecovery2 = false;
				_parent._Project.passList[1].Recovery = 0;
			}
			_parent.updateProjectBoxAllControls();

			this.setParent(_parent);
		}

		/// <summary>
		/// Same rule for pass 3 recovery.
		/// </summary>
		partial void rec3_clicked(NSObject sender)
		{
			if (chk_3passRec.State == NSCellStateValue.On)
			{
				_parent._Project.DesignCondition.useRecovery3 = true;
			}
			else
			{
				_parent._Project.DesignCondition.useRecovery3 = false;
				_parent._Project.passList[2].Recovery = 0;
			}
			_parent.updateProjectBoxAllControls();

			this.setParent(_parent);
		}

		#endregion



	}
}
