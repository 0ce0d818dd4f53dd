/*
 * Runs the left-hand panel that shows and edits a project's design conditions: temperature, pH,
 * membrane age, and the feed, permeate, recovery and concentrate flows of up to three passes, plus
 * the feed water type. setParent must run first; it stores the shared project, fills every box
 * from it, works out how much permeate each pass splits off, and sets which boxes are enabled and
 * checked. After that, leaving a box, ticking a checkbox or saving calls updateProjectInfo, which
 * reads the boxes back into the same project object. Each pass's permeate, less its split, becomes
 * the next pass's feed. Average flux is computed on a JSON deep copy, and the parent controller is
 * notified at the end.
 */
using System;
using Foundation;
using AppKit;
using CoreGraphics;
using System.Linq;
using System.Xml;
namespace QuasaNor
{
	public partial class viewLEFT : NSView
	{
		/// <summary>
		/// True only while updateProjectInfo runs, so a water type selection change raised during
		/// an update does not start a second one.
		/// </summary>
		bool _isUpdatingNow = false;




		/// <summary>
		/// Owner set by setParent; it supplies the project, and its window methods and refresh call
		/// are used by the buttons and by updateProjectInfo. Every handler that reaches
		/// updateProjectInfo needs it set first.
		/// </summary>
		ucProjectController _parent = null;
		/// <summary>
		/// The same object as _parent._Project when setParent ran; updateProjectInfo writes
		/// straight into it, so edits are live with no separate save step.
		/// </summary>
		SoltaVo.Project _project = null;
		/// <summary>
		/// Permeate that pass 1 splits off instead of feeding pass 2, in save units. It is computed
		/// in setParent and then only read by updateProjectInfo, so it reflects the split settings
		/// as of the last setParent.
		/// </summary>
		double _split_gpd_pass1 = 0;
		/// <summary>
		/// Permeate split off by pass 2 before pass 3. setParent resets it to 0 before its pass 3
		/// block and recomputes it only when pass 3 is used, so it stays 0 while pass 3 is off.
		/// </summary>
		double _split_gpd_pass2 = 0;
		/// <summary>
		/// Native-handle constructor; both constructors go through Initialize so the background is
		/// set however the view is created.
		/// </summary>
		public viewLEFT(IntPtr handle) : base(handle)
		{
			this.Initialize();
		}

		/// <summary>
		/// Constructor used when the view is loaded from a nib or storyboard.
		/// </summary>
		[Export("initWithCoder:")]
		public viewLEFT(NSCoder coder) : base(coder)
		{
			this.Initialize();
		}

		/// <summary>
		/// Puts keyboard focus on the water type combo box.
		/// </summary>
		public void SetFocus()
		{
			cbWaterType.BecomeFirstResponder();
		}

		/// <summary>
		/// Picks the project's feed water type by the selected name and pushes the whole form into
		/// the project.
		/// </summary>
		void CbWaterType_SelectionChanged(object sender, EventArgs e)
		{
			if (_isUpdatingNow == true)
				return;
			cbWaterType.SelectItem(cbWaterType.SelectedIndex);
			String typename = cbWaterType.SelectedValue.ToString();
  			// Matches on Name against the editable type list; First throws
  			// InvalidOperationException if no entry has that name. Empty names never reach the
  			// combo box, because setParent skips them.
  			var f = _parent._Project.editWaterTypeList.Where(x => x.Name == typename).First();
            _parent._Project.FeedWaterSource.WaterType = f;
			updateProjectInfo();
		}
  
		void Feed_1_MouseLeave()
		{
			updateProjectInfo();
		}

		/// <summary>
		/// Sets every caption and button title from the language node by key. It then loads the
		/// combo box placeholder from a fixed file under the application's startup path.
		/// </summary>
		public void setLangNode(XmlNode node)
		{
			LanguageSupporter.changeText(this.lbl_designCondition, node, "Main_DesignCondition_Title");
			LanguageSupporter.changeText(this.lbl_feedWater, node, "Main_DesignCondition_FeedWaterInfo_Title");
			LanguageSupporter.changeText(this.lbl_temp, node, "Main_DesignCondition_FeedWaterInfo_Temperature");
			LanguageSupporter.changeText(this.lbl_ph, node, "Main_DesignCondition_FeedWaterInfo_pH");
			LanguageSupporter.changeText(this.lbl_hysteresis, node, "Main_DesignCondition_FeedWaterInfo_hysteresis");
			LanguageSupporter.changeText(this.lbl_memberaneAge, node, "Main_DesignCondition_MembraneAgeInfo_Title");
			LanguageSupporter.changeText(this.lbl_1stPass, node, "Main_DesignCondition_MembraneAgeInfo_1stPass");
			LanguageSupporter.changeText(this.lbl_2ndPass, node, "Main_DesignCondition_MembraneAgeInfo_2ndPass");
			LanguageSupporter.changeText(this.lbl_3rdPass, node, "Main_DesignCondition_MembraneAgeInfo_3rdPass");
			LanguageSupporter.changeText(this.lbl_flowRate, node, "Main_DesignCondition_FlowRateInfo_Title");
			LanguageSupporter.changeText(this.lbl_flow1stPass, node, "Main_DesignCondition_FlowRateInfo_1stPassInfo_Title");
			LanguageSupporter.changeText(this.lbl_flow1stFeed, node, "Main_DesignCondition_FlowRateInfo_1stPassInfo_FeedFlow");
			LanguageSupporter.changeText(this.lbl_flow1stPermeate, node, "Main_DesignCondition_FlowRateInfo_1stPassInfo_PermeateFlow");
			LanguageSupporter.changeText(this.lbl_flow1stConc, node, "Main_DesignCondition_FlowRateInfo_1stPassInfo_ConcentrateFlow");
			LanguageSupporter.changeText(this.lbl_flow1stRecovery, node, "Main_DesignCondition_FlowRateInfo_1stPassInfo_Recovery");
			LanguageSupporter.changeText(this.lbl_flow1stAvg, node, "Main_DesignCondition_FlowRateInfo_1stPassInfo_AvgFlux");
			LanguageSupporter.changeText(this.lbl_flow2ndPass, node, "Main_DesignCondition_FlowRateInfo_2ndPassInfo_Title");
			LanguageSupporter.changeText(this.lbl_flow2ndFeed, node, "Main_DesignCondition_FlowRateInfo_2ndPassInfo_FeedFlow");
			LanguageSupporter.changeText(this.lbl_flow2ndPermeate, node, "Main_DesignCondition_FlowRateInfo_2ndPassInfo_PermeateFlow");
			LanguageSupporter.changeText(this.lbl_flow2ndConc, node, "Main_DesignCondition_FlowRateInfo_2ndPassInfo_ConcentrateFlow");
			LanguageSupporter.changeText(this.lbl_flow2ndRecovery, node, "Main_DesignCondition_FlowRateInfo_2ndPassInfo_Recovery");
			LanguageSupporter.changeText(this.lbl_flow2ndAvg, node, "Main_DesignCondition_FlowRateInfo_2ndPassInfo_AvgFlux");
			LanguageSupporter.changeText(this.lbl_flow3rdPass, node, "Main_DesignCondition_FlowRateInfo_3rdPassInfo_Title");
			LanguageSupporter.changeText(this.lbl_flow3rdFeed, node, "Main_DesignCondition_FlowRateInfo_3rdPassInfo_FeedFlow");
			LanguageSupporter.changeText(this.lbl_flow3rdPermeate, node, "Main_DesignCondition_FlowRateInfo_3rdPassInfo_PermeateFlow");
			LanguageSupporter.changeText(this.lbl_flow3rdConc, node, "Main_DesignCondition_FlowRateInfo_3rdPassInfo_ConcentrateFlow");
			LanguageSupporter.changeText(this.lbl_flow3rdRecovery, node, "Main_DesignCondition_FlowRateInfo_3rdPassInfo_Recovery");
			LanguageSupporter.changeText(this.lbl_flow3rdAvg, node, "Main_DesignCondition_FlowRateInfo_3rdPassInfo_AvgFlux");


			LanguageSupporter.changeText(this.btnUnit, node, "Main_UnitConversion");
            LanguageSupporter.changeText(this.btn_language, node, "Main_Language");
			LanguageSupporter.changeText(this.btn_feedSource, node, "Main_DesignCondition_WaterSource");
            LanguageSupporter.changeText(this.btn_waterProfile, node, "Main_DesignCondition_WaterType");


			// When this file is missing, the combo box text and _selectWaterType keep their
			// previous values, which is an empty string for _selectWaterType at start.
			String tt = Application.StartupPath + "/lang/default/ComboboxTitles.xml";
			if (System.IO.File.Exists(tt))
			{
				XmlDocument doc = new XmlDocument();
				doc.Load(tt);
				var m_node = doc.SelectSingleNode("lanStrings/lang");

				// The same attribute is shown now and kept for setParent, which shows it again
				// whenever the current water type is not in the list.
				cbWaterType.StringValue = m_node.Attributes["SelectWaterType"].Value.ToString();
				_selectWaterType = m_node.Attributes["SelectWaterType"].Value.ToString();

			}
		}

		/// <summary>
		/// Placeholder text for the combo box when no listed water type matches the project's,
		/// filled by setLangNode.
		/// </summary>
		string _selectWaterType = string.Empty;

		/// <summary>
		/// Gives the view a light grey layer background of 227/255, about 0.89, in each channel.
		/// </summary>
		void Initialize()
		{
			// Makes the view layer-backed, so Layer exists on the next line.
			this.WantsLayer = true;
			float r = 227f / 255f;
			float g = 227f / 255f;
			float b = 227f / 255f;
			try
			{
				// Any failure setting the colour is only written to the console, so construction
				// still finishes.
				this.Layer.BackgroundColor = NSColor.FromRgb(r, g, b).CGColor;
			}
			catch (Exception ex)
			{
				Console.WriteLine("color error:" + ex.Message);
			}
		}

		/// <summary>
		/// Runs once the outlets are connected. It limits the numeric boxes to numbers and wires
		/// the mouse-leave events that drive updateProjectInfo.
		/// </summary>
		public override void AwakeFromNib()
		{
			txt_Temp.Formatter = new NumberOnlyFormatter();
			txt_pH.Formatter = new NumberOnlyFormatter();
			membrane_1.Formatter = new NumberOnlyFormatter();
			membrane_2.Formatter = new NumberOnlyFormatter();
			membrane_3.Formatter = new NumberOnlyFormatter();
			feed_1.Formatter = new NumberOnlyFormatter();
			permeate_1.Formatter = new NumberOnlyFormatter();
			conc_1.Formatter = new NumberOnlyFormatter();
			rec_1.Formatter = new NumberOnlyFormatter();
			feed_2.Formatter = new NumberOnlyFormatter();
			permeate_2.Formatter = new NumberOnlyFormatter();
			conc_2.Formatter = new NumberOnlyFormatter();
			rec_2.Formatter = new NumberOnlyFormatter();
			feed_3.Formatter = new NumberOnlyFormatter();
			permeate_3.Formatter = new NumberOnlyFormatter();
			conc_3.Formatter = new NumberOnlyFormatter();
			rec_3.Formatter = new NumberOnlyFormatter();
			avgflux_1.Formatter = new NumberOnlyFormatter();
			avgflux_2.Formatter = new NumberOnlyFormatter();
			avgflux_3.Formatter = new NumberOnlyFormatter();

			// Temperature, pH and membrane age boxes only push the form. Each flow box handler
			// first ticks or clears its checkbox from the value.
			txt_Temp.mouseLeave += leave;
			txt_pH.mouseLeave += leave;
			membrane_1.mouseLeave += leave;
			membrane_2.mouseLeave += leave;
			membrane_3.mouseLeave += leave;
			feed_1.mouseLeave += leave_feed1;
			permeate_1.mouseLeave += Permeate_1_MouseLeave;
			permeate_2.mouseLeave += Permeate_2_MouseLeave;
			permeate_3.mouseLeave += Permeate_3_MouseLeave;
			rec_1.mouseLeave += Rec_1_MouseLeave;
			rec_2.mouseLeave += Rec_2_MouseLeave;
			rec_3.mouseLeave += Rec_3_MouseLeave;
			conc_1.mouseLeave += Conc_1_MouseLeave;
			conc_2.mouseLeave += Conc_2_MouseLeave;
			conc_3.mouseLeave += Conc_3_MouseLeave;
		}

		/// <summary>
		/// Keeps pass 1 at two chosen inputs. Once two or more of the four checkboxes are on, each
		/// unchecked one is disabled together with its box. Example: with feed and recovery on, cnt
		/// is 2, so permeate and concentrate lock.
		/// </summary>
		void checkboxAction()
		{
			int cnt = 0;

			if (chkfeed_1.State == NSCellStateValue.On) cnt++;
			if (chkpermeate_1.State == NSCellStateValue.On) cnt++;
			if (chkrec_1.State == NSCellStateValue.On) cnt++;
			if (chkconc_1.State == NSCellStateValue.On) cnt++;

			// Checked boxes are re-enabled here as well, because an earlier call may have disabled
			// them.
			if (cnt >= 2)
			{
				if (chkfeed_1.State == NSCellStateValue.On)
					feed_1.Enabled = true;
				else
				{
					chkfeed_1.Enabled = false;
					feed_1.Enabled = false;
				}

				if (chkpermeate_1.State == NSCellStateValue.On)
					permeate_1.Enabled = true;
				else
				{
					chkpermeate_1.Enabled = false;
					permeate_1.Enabled = false;
				}

				if (chkrec_1.State == NSCellStateValue.On)
					rec_1.Enabled = true;
				else
				{
					chkrec_1.Enabled = false;
					rec_1.Enabled = false;
				}

				if (chkconc_1.State == NSCellStateValue.On)
					conc_1.Enabled = true;
				else
				{
					chkconc_1.Enabled = false;
					conc_1.Enabled = false;
				}
			}

			else
			{
				// With fewer than two inputs chosen, every pass 1 checkbox and box opens again, so
				// another input can be picked.
				chkfeed_1.Enabled = true;
				chkpermeate_1.Enabled = true;
				chkrec_1.Enabled = true;
				chkconc_1.Enabled = true;

				feed_1.Enabled = true;
				permeate_1.Enabled = true;
				conc_1.Enabled = true;
				rec_1.Enabled = true;
			}

		}

		/// <summary>
		/// Same locking for pass 2, but one chosen input is enough. The pass 2 feed has no checkbox
		/// here and is always taken from pass 1, so feed plus one input makes two.
		/// </summary>
		void checkboxAction2()
		{
			int cnt = 0;

			if (chkpermeate_2.State == NSCellStateValue.On) cnt++;
			if (chkrec_2.State == NSCellStateValue.On) cnt++;
			if (chkconc_2.State == NSCellStateValue.On) cnt++;

			if (cnt >= 1)
			{
				if (chkpermeate_2.State == NSCellStateValue.On)
					permeate_2.Enabled = true;
				else
				{
					chkpermeate_2.Enabled = false;
					permeate_2.Enabled = false;
				}

				if (chkrec_2.State == NSCellStateValue.On)
					rec_2.Enabled = true;
				else
				{
					chkrec_2.Enabled = false;
					rec_2.Enabled = false;
				}

				if (chkconc_2.State == NSCellStateValue.On)
					conc_2.Enabled = true;
				else
				{
					chkconc_2.Enabled = false;
					conc_2.Enabled = false;
				}
			}

			else
			{
				chkpermeate_2.Enabled = true;
				chkrec_2.Enabled = true;
				chkconc_2.Enabled = true;

				permeate_2.Enabled = true;
				conc_2.Enabled = true;
				rec_2.Enabled = true;
			}

		}

		/// <summary>
		/// Same one-input locking for pass 3, whose feed comes from pass 2.
		/// </summary>
		void checkboxAction3()
		{
			int cnt = 0;

			if (chkpermeate_3.State == NSCellStateValue.On) cnt++;
			if (chkrec_3.State == NSCellStateValue.On) cnt++;
			if (chkconc_3.State == NSCellStateValue.On) cnt++;

			if (cnt >= 1)
			{
				if (chkpermeate_3.State == NSCellStateValue.On)
					permeate_3.Enabled = true;
				else
				{
					chkpermeate_3.Enabled = false;
					permeate_3.Enabled = false;
				}

				if (chkrec_3.State == NSCellStateValue.On)
					rec_3.Enabled = true;
				else
				{
					chkrec_3.Enabled = false;
					rec_3.Enabled = false;
				}

				if (chkconc_3.State == NSCellStateValue.On)
					conc_3.Enabled = true;
				else
				{
					chkconc_3.Enabled = false;
					conc_3.Enabled = false;
				}
			}

			else
			{
				chkpermeate_3.Enabled = true;
				chkrec_3.Enabled = true;
				chkconc_3.Enabled = true;

				permeate_3.Enabled = true;
				conc_3.Enabled = true;
				rec_3.Enabled = true;
			}

		}

		/// <summary>
		/// Re-enables every flow box and flow checkbox of the three passes without changing any
		/// checkbox state or value.
		/// </summary>
		public void AllEnableFlowrateBoxes()
		{
			feed_1.Enabled = true;
			permeate_1.Enabled = true;
			conc_1.Enabled = true;
			rec_1.Enabled = true;

			chkfeed_1.Enabled = true;
			chkrec_1.Enabled = true;
			chkpermeate_1.Enabled = true;
			chkconc_1.Enabled = true;

			chkrec_2.Enabled = true;
			chkpermeate_2.Enabled = true;
			chkconc_2.Enabled = true;

			chkrec_3.Enabled = true;
			chkpermeate_3.Enabled = true;
			chkconc_3.Enabled = true;

			permeate_2.Enabled = true;
			conc_2.Enabled = true;
			rec_2.Enabled = true;


			permeate_3.Enabled = true;
			conc_3.Enabled = true;
			rec_3.Enabled = true;
		}

		/// <summary>
		/// Shared mouse-leave handler for temperature, pH and membrane age; it just pushes the form
		/// into the project.
		/// </summary>
		public void leave(BobsTextField field)
		{
			this.updateProjectInfo();
		}

		/// <summary>
		/// A non-zero feed counts as chosen and ticks its checkbox; zero clears it.
		/// updateProjectInfo reads only checked boxes, so typing 0 drops the feed as an input.
		/// </summary>
		public void leave_feed1(BobsTextField field)
		{
			if (feed_1.DoubleValue != 0)
			{
				chkfeed_1.State = NSCellStateValue.On;
			}
			else chkfeed_1.State = NSCellStateValue.Off;

			this.updateProjectInfo();

		}

		/// <summary>
		/// Same pattern for each flow box below: a non-zero value ticks the paired checkbox and
		/// zero clears it, before the form is pushed. Example: entering 0 in conc_3 clears
		/// chkconc_3, so the pass 3 concentrate is no longer an input.
		/// </summary>
		void Conc_3_MouseLeave(BobsTextField textField)
		{
			if (conc_3.DoubleValue != 0)
			{
				chkconc_3.State = NSCellStateValue.On;
			}
			else chkconc_3.State = NSCellStateValue.Off;

			this.updateProjectInfo();

		}

		void Conc_2_MouseLeave(BobsTextField textField)
		{
			if (conc_2.DoubleValue != 0)
			{
				chkconc_2.State = NSCellStateValue.On;
			}
			else chkconc_2.State = NSCellStateValue.Off;
			this.updateProjectInfo();

		}

		void Conc_1_MouseLeave(BobsTextField textField)
		{
			if (conc_1.DoubleValue != 0)
			{
				chkconc_1.State = NSCellStateValue.On;
			}
			else chkconc_1.State = NSCellStateValue.Off;
			this.updateProjectInfo();

		}

		void Rec_3_MouseLeave(BobsTextField textField)
		{
			if (rec_3.DoubleValue != 0)
			{
				chkrec_3.State = NSCellStateValue.On;
			}
			else chkrec_3.State = NSCellStateValue.Off;
			this.updateProjectInfo();

		}

		void Rec_2_MouseLeave(BobsTextField textField)
		{
			if (rec_2.DoubleValue != 0)
			{
				chkrec_2.State = NSCellStateValue.On;
			}
			else chkrec_2.State = NSCellStateValue.Off;

			this.updateProjectInfo();

		}

		void Rec_1_MouseLeave(BobsTextField textField)
		{
			if (rec_1.DoubleValue != 0)
			{
				chkrec_1.State = NSCellStateValue.On;
			}
			else chkrec_1.State = NSCellStateValue.Off;
			this.updateProjectInfo();

		}

		void Permeate_3_MouseLeave(BobsTextField textField)
		{
			if (permeate_3.DoubleValue != 0)
			{
				chkpermeate_3.State = NSCellStateValue.On;
			}
			else
				chkpermeate_3.State = NSCellStateValue.Off;
			this.updateProjectInfo();
		}

		void Permeate_2_MouseLeave(BobsTextField textField)
		{
			if (permeate_2.DoubleValue != 0)
			{
				chkpermeate_2.State = NSCellStateValue.On;
			}
			else chkpermeate_2.State = NSCellStateValue.Off;
			this.updateProjectInfo();

		}

		void Permeate_1_MouseLeave(BobsTextField textField)
		{
			if (permeate_1.DoubleValue != 0)
			{
				chkpermeate_1.State = NSCellStateValue.On;
			}
			else chkpermeate_1.State = NSCellStateValue.Off;
			this.updateProjectInfo();

		}

		/// <summary>
		/// Loads the project into the form and must be called before any handler that calls
		/// updateProjectInfo. Pass 1 flows are balanced first; their permeate less the pass 1 split
		/// feeds pass 2, and pass 2 feeds pass 3 the same way. Enabled and checked states then
		/// follow the use flags, average flux is recomputed, and the water type list is rebuilt.
		/// </summary>
		public void setParent(ucProjectController p)
		{
			_parent = p;
			_project = _parent._Project;

			// Temperature is kept in Celsius; only the shown text and unit label switch to
			// Fahrenheit.
			if (_project.nowUnit.temperature == SoltaVo.TempType.C)
			{
				txt_Temp.StringValue = _project.DesignCondition.temperature.ToString();
				lblTemp.StringValue = "C";
			}
			else
			{
				txt_Temp.StringValue = SoltaVo.Q_Conversion.CtoF(_project.DesignCondition.temperature).ToString();
				lblTemp.StringValue = "F";
			}

			txt_pH.StringValue = _project.DesignCondition.ph.ToString();
			// Pass 1 membrane age is always filled; passes 2 and 3 fill theirs only when used.
			membrane_1.StringValue = _project.passList[0].MembraneAge.ToString();

			// Only flows whose use flag is set are passed on; the others start at 0 for Flowrate.
			double tmpfeed = 0, tmppermeate = 0, tmprec = 0, tmpconc = 0;

			if (_project.DesignCondition.useFeed)
			{
				tmpfeed = _project.passList[0].FeedFlow;
			}
			if (_project.DesignCondition.usePermeate)
			{
				tmppermeate = _project.passList[0].PermeateFlow;
			}
			if (_project.DesignCondition.useRecovery)
			{
				tmprec = _project.passList[0].Recovery;
			}
			if (_project.DesignCondition.useConcentrate)
			{
				tmpconc = _project.passList[0].ConcentrateFlow;
			}

			// Flowrate takes the four pass 1 values by reference, in the order permeate, recovery,
			// feed, concentrate. The values it leaves are what the boxes show.
			SoltaVo.Q_Functions.Flowrate(ref tmppermeate, ref tmprec, ref tmpfeed, ref tmpconc);

            _project.passList[1].FeedFlow = tmppermeate;

            // Values are stored in save units and converted for display with the project's current
            // flow unit.
            feed_1.DoubleValue = SoltaVo.Q_Conversion.flowChangeForPrint(tmpfeed, _project.nowUnit.Flow);
			permeate_1.DoubleValue = SoltaVo.Q_Conversion.flowChangeForPrint(tmppermeate, _project.nowUnit.Flow);
			conc_1.DoubleValue = SoltaVo.Q_Conversion.flowChangeForPrint(tmpconc, _project.nowUnit.Flow);
			// Recovery is shown as stored, with no unit conversion.
			rec_1.DoubleValue = tmprec;
			avgflux_1.DoubleValue = SoltaVo.Q_Conversion.fluxChangeForPrint(_project.passList[0].AverageFlux, _project.nowUnit.Flux);

			_split_gpd_pass1 = 0;
			// Split is a percent of stored pass 1 permeate or a direct amount. Partial is checked
			// after Simple, so a positive Partial wins. Example: permeate 100 with Simple 20
			// percent gives 20.
			if (_project.passList[0].PermeateSplitInfo.Simple > 0 && _project.passList[0].PermeateSplitInfo.SimpleValueType == SoltaVo.ValueType.percent)
			{
				_split_gpd_pass1 = _project.passList[0].PermeateFlow * _project.passList[0].PermeateSplitInfo.Simple / 100;
			}
			if (_project.passList[0].PermeateSplitInfo.Simple > 0 && _project.passList[0].PermeateSplitInfo.SimpleValueType != SoltaVo.ValueType.percent)
			{
				_split_gpd_pass1 = _project.passList[0].PermeateSplitInfo.Simple;
			}

			if (_project.passList[0].PermeateSplitInfo.Partial > 0 && _project.passList[0].PermeateSplitInfo.PartialValueType == SoltaVo.ValueType.percent)
			{
				_split_gpd_pass1 = _project.passList[0].PermeateFlow * _project.passList[0].PermeateSplitInfo.Partial / 100;
			}
			if (_project.passList[0].PermeateSplitInfo.Partial > 0 && _project.passList[0].PermeateSplitInfo.PartialValueType != SoltaVo.ValueType.percent)
			{
				_split_gpd_pass1 = _project.passList[0].PermeateSplitInfo.Partial;
			}

			// Pass 2 feed is pass 1 permeate less the split. Example: 100 minus 20 gives 80.
			_project.passList[1].FeedFlow = tmppermeate - _split_gpd_pass1;
			feed_2.DoubleValue = SoltaVo.Q_Conversion.flowChangeForPrint(_project.passList[1].FeedFlow, _project.nowUnit.Flow);

			// Unit captions follow the current flow and flux units.
			lblfeed1.StringValue = SoltaVo.Q_Conversion.flowConvert(_project.nowUnit.Flow);
			lblpermeate1.StringValue = SoltaVo.Q_Conversion.flowConvert(_project.nowUnit.Flow);
			lblconc1.StringValue = SoltaVo.Q_Conversion.flowConvert(_project.nowUnit.Flow);

			lblavgflux1.StringValue = _project.nowUnit.Flux.ToString();

			double tmpfeed2 = 0, tmppermeate2 = 0, tmprec2 = 0, tmpconc2 = 0;

			// A used pass 2 gets its boxes opened and filled. Its feed box stays disabled because
			// the value comes from pass 1.
			if (_project.passList[1].usePass == true)
			{
				membrane_2.Enabled = true;
				membrane_2.StringValue = _project.passList[1].MembraneAge.ToString();

				chkrec_2.Enabled = true;
				chkpermeate_2.Enabled = true;
				chkconc_2.Enabled = true;

				feed_2.Enabled = false;
				permeate_2.Enabled = true;
				conc_2.Enabled = true;
				rec_2.Enabled = true;
				avgflux_2.Enabled = true;
				// Pass 2 balancing always starts with this feed; only permeate, recovery and
				// concentrate depend on the use flags.
				tmpfeed2 = tmppermeate - _split_gpd_pass1 ;
				if (_project.DesignCondition.usePermeate2)
				{
					tmppermeate2 = _project.passList[1].PermeateFlow;
				}
				if (_project.DesignCondition.useRecovery2)
				{
					tmprec2 = _project.passList[1].Recovery;
				}
				if (_project.DesignCondition.useConcentrate2)
				{
					tmpconc2 = _project.passList[1].ConcentrateFlow;
				}

				// Balances pass 2 the same way as pass 1, with the chained feed.
				SoltaVo.Q_Functions.Flowrate(ref tmppermeate2, ref tmprec2, ref tmpfeed2, ref tmpconc2);

				feed_2.DoubleValue = SoltaVo.Q_Conversion.flowChangeForPrint(tmpfeed2, _project.nowUnit.Flow);
				permeate_2.DoubleValue = SoltaVo.Q_Conversion.flowChangeForPrint(tmppermeate2, _project.nowUnit.Flow);
				conc_2.DoubleValue = SoltaVo.Q_Conversion.flowChangeForPrint(tmpconc2, _project.nowUnit.Flow);
				rec_2.DoubleValue = tmprec2;
				avgflux_2.DoubleValue = SoltaVo.Q_Conversion.fluxChangeForPrint(_project.passList[1].AverageFlux, _project.nowUnit.Flux);
				feed_3.DoubleValue = tmppermeate2;

				// The percent split for pass 2 is based on the pass 2 permeate in saved units.
				if (_project.passList[1].PermeateSplitInfo.Simple > 0 && _project.passList[1].PermeateSplitInfo.SimpleValueType == SoltaVo.ValueType.percent)
				{
					_split_gpd_pass2 = tmppermeate2 * _project.passList[1].PermeateSplitInfo.Simple / 100;
				}
				if (_project.passList[1].PermeateSplitInfo.Simple > 0 && _project.passList[1].PermeateSplitInfo.SimpleValueType != SoltaVo.ValueType.percent)
				{
					_split_gpd_pass2 = _project.passList[1].PermeateSplitInfo.Simple;
				}

				if (_project.passList[1].PermeateSplitInfo.Partial > 0 && _project.passList[1].PermeateSplitInfo.PartialValueType == SoltaVo.ValueType.percent)
				{
					_split_gpd_pass2 = tmppermeate2 * _project.passList[1].PermeateSplitInfo.Partial / 100;
				}
				if (_project.passList[1].PermeateSplitInfo.Partial > 0 && _project.passList[1].PermeateSplitInfo.PartialValueType != SoltaVo.ValueType.percent)
				{
					_split_gpd_pass2 = _project.passList[1].PermeateSplitInfo.Partial;
				}

				// Pass 3 feed is pass 2 permeate less the pass 2 split, stored in the project and
				// shown in feed_3.
				_project.passList[2].FeedFlow = tmppermeate2 - _split_gpd_pass2;
				feed_3.DoubleValue = SoltaVo.Q_Conversion.flowChangeForPrint(_project.passList[2].FeedFlow, _project.nowUnit.Flow);
			}
			else
			{
				// An unused pass 2 is cleared and unchecked. updateProjectInfo reads only checked
				// boxes, so this pass then contributes no use flags.
				membrane_2.Enabled = false;
				membrane_2.StringValue = string.Empty;

				chkrec_2.Enabled = false;
				chkpermeate_2.Enabled = false;
				chkconc_2.Enabled = false;

				feed_2.Enabled = false;
				permeate_2.Enabled = false;
				conc_2.Enabled = false;
				rec_2.Enabled = false;
				avgflux_2.Enabled = false;

				feed_2.StringValue = string.Empty;
				permeate_2.StringValue = string.Empty;
				conc_2.StringValue = string.Empty;
				rec_2.StringValue = string.Empty;
				avgflux_2.StringValue = string.Empty;

				chkrec_2.State = NSCellStateValue.Off;
				chkpermeate_2.State = NSCellStateValue.Off;
				chkconc_2.State = NSCellStateValue.Off;
			}

			double tmpfeed3 = 0, tmppermeate3 = 0, tmprec3 = 0, tmpconc3 = 0;
			_split_gpd_pass2 = 0;
			if (_project.passList[2].usePass == true)
			{
				membrane_3.Enabled = true;
				membrane_3.StringValue = _project.passList[2].MembraneAge.ToString();

				chkrec_3.Enabled = true;
				chkpermeate_3.Enabled = true;
				chkconc_3.Enabled = true;

				feed_3.Enabled = true;
				permeate_3.Enabled = true;
				conc_3.Enabled = true;
				rec_3.Enabled = true;
				avgflux_3.Enabled = true;
				// Recomputes the pass 2 split with the same rules, because it was just reset to 0.
				if (_project.passList[1].PermeateSplitInfo.Simple > 0 && _project.passList[1].PermeateSplitInfo.SimpleValueType == SoltaVo.ValueType.percent)
				{
					_split_gpd_pass2 = tmppermeate2 * _project.passList[1].PermeateSplitInfo.Simple / 100;
				}
				if (_project.passList[1].PermeateSplitInfo.Simple > 0 && _project.passList[1].PermeateSplitInfo.SimpleValueType != SoltaVo.ValueType.percent)
				{
					_split_gpd_pass2 = _project.passList[1].PermeateSplitInfo.Simple;
				}

				if (_project.passList[1].PermeateSplitInfo.Partial > 0 && _project.passList[1].PermeateSplitInfo.PartialValueType == SoltaVo.ValueType.percent)
				{
					_split_gpd_pass2 = tmppermeate2 * _project.passList[1].PermeateSplitInfo.Partial / 100;
				}
				if (_project.passList[1].PermeateSplitInfo.Partial > 0 && _project.passList[1].PermeateSplitInfo.PartialValueType != SoltaVo.ValueType.percent)
				{
					_split_gpd_pass2 = _project.passList[1].PermeateSplitInfo.Partial;
				}

				// Pass 3 feed is chained from the pass 2 permeate less the split; tmppermeate2 is
				// still 0 if pass 2 is unused.
				tmpfeed3 =  tmppermeate2 - _split_gpd_pass2 ;
				if (_project.DesignCondition.usePermeate3)
				{
					tmppermeate3 = _project.passList[2].PermeateFlow;
				}
				if (_project.DesignCondition.useRecovery3)
				{
					tmprec3 = _project.passList[2].Recovery;
				}
				if (_project.DesignCondition.useConcentrate3)
				{
					tmpconc3 = _project.passList[2].ConcentrateFlow;
				}

				SoltaVo.Q_Functions.Flowrate(ref tmppermeate3, ref tmprec3, ref tmpfeed3, ref tmpconc3);

				feed_3.DoubleValue = SoltaVo.Q_Conversion.flowChangeForPrint(tmpfeed3, _project.nowUnit.Flow);
				permeate_3.DoubleValue = SoltaVo.Q_Conversion.flowChangeForPrint(tmppermeate3, _project.nowUnit.Flow);
				conc_3.DoubleValue = SoltaVo.Q_Conversion.flowChangeForPrint(tmpconc3, _project.nowUnit.Flow);
				rec_3.DoubleValue = tmprec3;
				avgflux_3.DoubleValue = SoltaVo.Q_Conversion.fluxChangeForPrint(_project.passList[2].AverageFlux, _project.nowUnit.Flux);
			}

			else
			{
				membrane_3.Enabled = false;
				membrane_3.StringValue = string.Empty;

				chkrec_3.Enabled = false;
				chkpermeate_3.Enabled = false;
				chkconc_3.Enabled = false;

				feed_3.Enabled = false;
				permeate_3.Enabled = false;
				conc_3.Enabled = false;
				rec_3.Enabled = false;
				avgflux_3.Enabled = false;

				feed_3.StringValue = string.Empty;
				permeate_3.StringValue = string.Empty;
				conc_3.StringValue = string.Empty;
				rec_3.StringValue = string.Empty;
				avgflux_3.StringValue = string.Empty;

				chkrec_3.State = NSCellStateValue.Off;
				chkpermeate_3.State = NSCellStateValue.Off;
				chkconc_3.State = NSCellStateValue.Off;
			}

			// Re-applies the checkboxAction rule from the saved flags. Used inputs are checked and
			// enabled; unused ones are disabled only once two are used.
			int cnt = 0;


			if (_project.DesignCondition.useFeed) cnt++;
			if (_project.DesignCondition.usePermeate) cnt++;
			if (_project.DesignCondition.useRecovery) cnt++;
			if (_project.DesignCondition.useConcentrate) cnt++;

			if (_project.DesignCondition.useFeed == true)
			{
				chkfeed_1.Enabled = true;
				chkfeed_1.State = NSCellStateValue.On;
				feed_1.Enabled = true;
			}

			else
			{
				// With fewer than two used inputs, unused checkboxes keep whatever enabled state
				// they had.
				if (cnt >= 2)
				{
					chkfeed_1.Enabled = false;
					feed_1.Enabled = false;
				}

				chkfeed_1.State = NSCellStateValue.Off;
			}

			if (_project.DesignCondition.usePermeate == true)
			{
				chkpermeate_1.Enabled = true;
				permeate_1.Enabled = true;
				chkpermeate_1.State = NSCellStateValue.On;
			}


			else
			{
				if (cnt >= 2)
				{
					chkpermeate_1.Enabled = false;
					permeate_1.Enabled = false;
				}
				chkpermeate_1.State = NSCellStateValue.Off;
			}


			if (_project.DesignCondition.useRecovery == true)
			{
				chkrec_1.Enabled = true;
				rec_1.Enabled = true;
				chkrec_1.State = NSCellStateValue.On;
			}
			else
			{
				if (cnt >= 2)
				{
					chkrec_1.Enabled = false;
					rec_1.Enabled = false;
				}
				chkrec_1.State = NSCellStateValue.Off;
			}

			if (_project.DesignCondition.useConcentrate == true)
			{
				chkconc_1.Enabled = true;
				conc_1.Enabled = true;
				chkconc_1.State = NSCellStateValue.On;
			}
			else
			{
				if (cnt >= 2)
				{
					chkconc_1.Enabled = false;
					conc_1.Enabled = false;
				}
				chkconc_1.State = NSCellStateValue.Off;
			}
			//표시

			if (_parent._Project.passList[1].usePass)
			{
				// The pass 2 rule locks the other inputs as soon as one is used, matching
				// checkboxAction2.
				int cnt2 = 0;
				if (_project.DesignCondition.usePermeate2)
					cnt2++;
				if (_project.DesignCondition.useRecovery2)
					cnt2++;
				if (_project.DesignCondition.useConcentrate2)
					cnt2++;

				// Each box is opened first, then closed again if it is unused and another input is
				// already chosen.
				permeate_2.Enabled = true;
				if (_project.DesignCondition.usePermeate2)
				{
					chkpermeate_2.Enabled = true;
					chkpermeate_2.State = NSCellStateValue.On;
					permeate_2.Enabled = true;
				}
				else
				{
					if (cnt2 >= 1)
					{
						chkpermeate_2.Enabled = false;
						permeate_2.Enabled = false;
					}
					chkpermeate_2.State = NSCellStateValue.Off;
				}

				rec_2.Enabled = true;
				if (_project.DesignCondition.useRecovery2)
				{
					chkrec_2.Enabled = true;
					chkrec_2.State = NSCellStateValue.On;
				}
				else
				{
					if (cnt2 >= 1)
					{
						chkrec_2.Enabled = false;
						rec_2.Enabled = false;
					}
					chkrec_2.State = NSCellStateValue.Off;
				}

				conc_2.Enabled = true;
				if (_project.DesignCondition.useConcentrate2)
				{
					chkconc_2.Enabled = true;
					chkconc_2.State = NSCellStateValue.On;
				}
				else
				{
					if (cnt2 >= 1)
					{
						chkconc_2.Enabled = false;
						conc_2.Enabled = false;
					}
					chkconc_2.State = NSCellStateValue.Off;
				}
			}

			if (_parent._Project.passList[2].usePass)
			{
				// The pass 3 rule matches checkboxAction3; here only the checkboxes are enabled,
				// and the boxes keep their state from the pass 3 block above.
				int cnt3 = 0;
				if (_project.DesignCondition.usePermeate3)
					cnt3++;
				if (_project.DesignCondition.useRecovery3)
					cnt3++;
				if (_project.DesignCondition.useConcentrate3)
					cnt3++;

				if (_project.DesignCondition.usePermeate3)
				{
					chkpermeate_3.Enabled = true;
					chkpermeate_3.State = NSCellStateValue.On;
				}
				else
				{
					if (cnt3 >= 1)
					{
						chkpermeate_3.Enabled = false;
						permeate_3.Enabled = false;
					}
					chkpermeate_3.State = NSCellStateValue.Off;
				}

				if (_project.DesignCondition.useRecovery3)
				{
					chkrec_3.Enabled = true;
					chkrec_3.State = NSCellStateValue.On;
				}
				else
				{
					if (cnt3 >= 1)
					{
						chkrec_3.Enabled = false;
						rec_3.Enabled = false;
					}
					chkrec_3.State = NSCellStateValue.Off;
				}

				if (_project.DesignCondition.useConcentrate3)
				{
					chkconc_3.Enabled = true;
					chkconc_3.State = NSCellStateValue.On;
				}
				else
				{
					if (cnt3 >= 1)
					{
						chkconc_3.Enabled = false;
						conc_3.Enabled = false;
					}
					chkconc_3.State = NSCellStateValue.Off;
				}
			}

			lblfeed2.StringValue = SoltaVo.Q_Conversion.flowConvert(_project.nowUnit.Flow);
			lblpermeate2.StringValue = SoltaVo.Q_Conversion.flowConvert(_project.nowUnit.Flow);
			lblconc2.StringValue = SoltaVo.Q_Conversion.flowConvert(_project.nowUnit.Flow);
			lblavgflux2.StringValue = _project.nowUnit.Flux.ToString();

			lblfeed3.StringValue = SoltaVo.Q_Conversion.flowConvert(_project.nowUnit.Flow);
			lblpermeate3.StringValue = SoltaVo.Q_Conversion.flowConvert(_project.nowUnit.Flow);
			lblconc3.StringValue = SoltaVo.Q_Conversion.flowConvert(_project.nowUnit.Flow);
			lblavgflux3.StringValue = _project.nowUnit.Flux.ToString();

			// Average flux is calculated on a copy, so the calculator's changes stay out of the
			// live project. Pass 1 is always calculated; passes 2 and 3 only when used, in order
			// on the same copy.
			var tempProject = DeepCopy<SoltaVo.Project>(_project);
			var _calculator = new SoltaVo.QCalculate();
			_calculator.startIonbanceCalculate(ref tempProject, 0);
			avgflux_1.DoubleValue = SoltaVo.Q_Conversion.fluxChangeForPrint(tempProject.passList[0].AverageFlux, tempProject.nowUnit.Flux);

			if (_project.passList[1].usePass == true)
			{
				_calculator.startIonbanceCalculate(ref tempProject, 1);
				avgflux_2.DoubleValue = SoltaVo.Q_Conversion.fluxChangeForPrint(tempProject.passList[1].AverageFlux, tempProject.nowUnit.Flux);
				System.Console.WriteLine("averageFlux 계산 pass2");
			}

			if (_project.passList[2].usePass == true)
			{
				_calculator.startIonbanceCalculate(ref tempProject, 2);
				avgflux_3.DoubleValue = SoltaVo.Q_Conversion.fluxChangeForPrint(tempProject.passList[2].AverageFlux, tempProject.nowUnit.Flux);
				System.Console.WriteLine("averageFlux 계산 pass3");
			}

			// The handler is detached while the list is rebuilt, so clearing and adding items does
			// not change the project's water type.
			cbWaterType.SelectionChanged -= CbWaterType_SelectionChanged;
			cbWaterType.RemoveAll();
			int itemIndex = -1;
			int selectIndex = -1;
			foreach (SoltaVo.waterType wType in _parent._Project.editWaterTypeList)
			{
				// Unnamed types are skipped and not counted, so itemIndex matches the combo box
				// position. Example: names "", A, B with B current gives selectIndex 1.
				if (wType.Name == "")
					continue;
				itemIndex++;
				cbWaterType.Add(new Foundation.NSString (wType.Name));

                if (wType.Name == _parent._Project.FeedWaterSource.WaterType.Name)
                {
                    selectIndex = itemIndex;
                }
			}
			cbWaterType.SelectionChanged += CbWaterType_SelectionChanged;

			// No match leaves the combo box showing the placeholder loaded by setLangNode.
			if (selectIndex >= 0) 
			{
				cbWaterType.SelectItem(selectIndex);
			}
			else
			{
				cbWaterType.StringValue = _selectWaterType;
			}
		}

		/// <summary>
		/// Reads the whole form back into the project. Use flags are rebuilt from the checkboxes,
		/// and each pass is balanced with Flowrate and shown again. Feeds are chained with the
		/// splits from setParent, every flow and recovery is stored from the boxes, average flux is
		/// recomputed on a copy, and the parent refreshes its controls.
		/// </summary>
		public void updateProjectInfo()
		{
			// Marks the update as running until the flag is cleared just before the method
			// returns.
			_isUpdatingNow = true;
			// Fahrenheit input is converted back with FtoC, so the project always holds Celsius.
			if (_project.nowUnit.temperature == SoltaVo.TempType.C)
			{
				// In Celsius the text goes through Q_Math.doubleParse, like the other boxes.
				_project.DesignCondition.temperature = Q_Math.doubleParse(txt_Temp.Text.ToString());
			}
			else
			{
				_project.DesignCondition.temperature = SoltaVo.Q_Conversion.FtoC(Q_Math.doubleParse(txt_Temp.Text.ToString()));
			}

			// pH and all three membrane ages are parsed from the boxes on every call, including
			// those of unused passes.
			_project.DesignCondition.ph = Q_Math.doubleParse(txt_pH.Text.ToString());
			_project.passList[0].MembraneAge = Q_Math.doubleParse(membrane_1.Text.ToString());
			_project.passList[1].MembraneAge = Q_Math.doubleParse(membrane_2.Text.ToString());
			_project.passList[2].MembraneAge = Q_Math.doubleParse(membrane_3.Text.ToString());

			_project.DesignCondition.useFeed = false;
			_project.DesignCondition.usePermeate = false;
			_project.DesignCondition.useRecovery = false;
			_project.DesignCondition.useConcentrate = false;

			_project.DesignCondition.usePermeate2 = false;
			_project.DesignCondition.useRecovery2 = false;
			_project.DesignCondition.useConcentrate2 = false;

			_project.DesignCondition.usePermeate3 = false;
			_project.DesignCondition.useRecovery3 = false;
			_project.DesignCondition.useConcentrate3 = false;




			// All use flags are cleared first, so only boxes checked now count as inputs.
			double tmpfeed = 0, tmppermeate = 0, tmprec = 0, tmpconc = 0;
			int cnt = 0;

			_project.DesignCondition.useFeed = false;
			_project.DesignCondition.usePermeate = false;
			_project.DesignCondition.useConcentrate = false;
			_project.DesignCondition.useRecovery = false;

			// A checked box supplies a value converted to save units and sets its use flag;
			// unchecked inputs enter Flowrate as 0.
			if (chkfeed_1.State == NSCellStateValue.On)
			{
				cnt++;
				tmpfeed = SoltaVo.Q_Conversion.flowChangeForSave(Q_Math.doubleParse(feed_1.Text.ToString()), _project.nowUnit.Flow);
				_project.DesignCondition.useFeed = true;
			}



			if (chkpermeate_1.State == NSCellStateValue.On)
			{
				cnt++;
				tmppermeate = SoltaVo.Q_Conversion.flowChangeForSave(Q_Math.doubleParse(permeate_1.Text.ToString()), _project.nowUnit.Flow);
				_project.DesignCondition.usePermeate = true;
			}

			if (chkrec_1.State == NSCellStateValue.On)
			{
				cnt++;
				tmprec = Q_Math.doubleParse(rec_1.Text.ToString());
				_project.DesignCondition.useRecovery = true;

			}

			if (chkconc_1.State == NSCellStateValue.On)
			{
				cnt++;
				tmpconc = SoltaVo.Q_Conversion.flowChangeForSave(Q_Math.doubleParse(conc_1.Text.ToString()), _project.nowUnit.Flow);
				_project.DesignCondition.useConcentrate = true;

			}


			// Pass 1 is balanced only when at least two inputs are chosen; otherwise the entered
			// values are shown back unchanged.
			if (cnt >= 2)
			{
				SoltaVo.Q_Functions.Flowrate(ref tmppermeate, ref tmprec, ref tmpfeed, ref tmpconc);
			}

			// Results are written back to the boxes in display units.
			feed_1.DoubleValue = SoltaVo.Q_Conversion.flowChangeForPrint(tmpfeed, _project.nowUnit.Flow);
			permeate_1.DoubleValue = SoltaVo.Q_Conversion.flowChangeForPrint(tmppermeate, _project.nowUnit.Flow);
			rec_1.DoubleValue = tmprec;
			conc_1.DoubleValue = SoltaVo.Q_Conversion.flowChangeForPrint(tmpconc, _project.nowUnit.Flow);

			// Pass 2 feed is pass 1 permeate minus the pass 1 split, as in setParent.
			feed_2.DoubleValue = SoltaVo.Q_Conversion.flowChangeForPrint(tmppermeate - _split_gpd_pass1, _project.nowUnit.Flow);

			double tmpfeed2 = 0, tmppermeate2 = 0, tmprec2 = 0, tmpconc2 = 0;
			cnt = 0;
			// Pass 2 starts from the feed just shown, read back from its text and converted to
			// save units.
			tmpfeed2 = SoltaVo.Q_Conversion.flowChangeForSave(Q_Math.doubleParse(feed_2.Text.ToString()), _project.nowUnit.Flow);

			if (chkpermeate_2.State == NSCellStateValue.On)
			{
				cnt++;
				tmppermeate2 = SoltaVo.Q_Conversion.flowChangeForSave(Q_Math.doubleParse(permeate_2.Text.ToString()), _project.nowUnit.Flow);
				_project.DesignCondition.usePermeate2 = true;
			}


			if (chkrec_2.State == NSCellStateValue.On)
			{
				cnt++;
				tmprec2 = Q_Math.doubleParse(rec_2.Text.ToString());
				_project.DesignCondition.useRecovery2 = true;

			}

			if (chkconc_2.State == NSCellStateValue.On)
			{
				cnt++;
				tmpconc2 = SoltaVo.Q_Conversion.flowChangeForSave(Q_Math.doubleParse(conc_2.Text.ToString()), _project.nowUnit.Flow);
				_project.DesignCondition.useConcentrate2 = true;

			}


			// One chosen input is enough for pass 2, because its feed is always supplied.
			if (cnt >= 1)
			{
				SoltaVo.Q_Functions.Flowrate(ref tmppermeate2, ref tmprec2, ref tmpfeed2, ref tmpconc2);
			}

			// These three are set through Text, which is read back a few lines below.
			permeate_2.Text = SoltaVo.Q_Conversion.flowChangeForPrint(tmppermeate2, _project.nowUnit.Flow).ToString();
			rec_2.Text = tmprec2.ToString();
			conc_2.Text = SoltaVo.Q_Conversion.flowChangeForPrint(tmpconc2, _project.nowUnit.Flow).ToString();

			// Pass 3 feed is pass 2 permeate minus the pass 2 split, as in setParent.
			feed_3.DoubleValue = SoltaVo.Q_Conversion.flowChangeForPrint(tmppermeate2 - _split_gpd_pass2, _project.nowUnit.Flow);
			double tmpfeed3 = 0, tmppermeate3 = 0, tmprec3 = 0, tmpconc3 = 0;
			cnt = 0;
			// Pass 3 likewise starts from the chained feed in feed_3.
			tmpfeed3 = SoltaVo.Q_Conversion.flowChangeForSave(Q_Math.doubleParse(feed_3.Text.ToString()), _project.nowUnit.Flow);

			if (chkpermeate_3.State == NSCellStateValue.On)
			{
				cnt++;
				tmppermeate3 = SoltaVo.Q_Conversion.flowChangeForSave(Q_Math.doubleParse(permeate_3.Text.ToString()), _project.nowUnit.Flow);
				_project.DesignCondition.usePermeate3 = true;
			}

			if (chkrec_3.State == NSCellStateValue.On)
			{
				cnt++;
				tmprec3 = Q_Math.doubleParse(rec_3.Text.ToString());
				_project.DesignCondition.useRecovery3 = true;

			}

			if (chkconc_3.State == NSCellStateValue.On)
			{
				cnt++;
				tmpconc3 = SoltaVo.Q_Conversion.flowChangeForSave(Q_Math.doubleParse(conc_3.Text.ToString()), _project.nowUnit.Flow);
				_project.DesignCondition.useConcentrate3 = true;

			}



			if (cnt >= 1)
			{
				SoltaVo.Q_Functions.Flowrate(ref tmppermeate3, ref tmprec3, ref tmpfeed3, ref tmpconc3);
			}

			permeate_3.Text = SoltaVo.Q_Conversion.flowChangeForPrint(tmppermeate3, _project.nowUnit.Flow).ToString();
			rec_3.Text = tmprec3.ToString();
			conc_3.Text = SoltaVo.Q_Conversion.flowChangeForPrint(tmpconc3, _project.nowUnit.Flow).ToString();

			// Stored flows are read from the boxes rather than the temporary values, so the
			// project holds what the form shows, converted back to save units.
			_project.passList[0].FeedFlow = SoltaVo.Q_Conversion.flowChangeForSave(Q_Math.doubleParse(feed_1.Text.ToString()), _project.nowUnit.Flow);
			_project.passList[1].FeedFlow = SoltaVo.Q_Conversion.flowChangeForSave(Q_Math.doubleParse(feed_2.Text.ToString()), _project.nowUnit.Flow);
			_project.passList[2].FeedFlow = SoltaVo.Q_Conversion.flowChangeForSave(Q_Math.doubleParse(feed_3.Text.ToString()), _project.nowUnit.Flow);

			_project.passList[0].PermeateFlow = SoltaVo.Q_Conversion.flowChangeForSave(Q_Math.doubleParse(permeate_1.Text.ToString()), _project.nowUnit.Flow);
			_project.passList[1].PermeateFlow = SoltaVo.Q_Conversion.flowChangeForSave(Q_Math.doubleParse(permeate_2.Text.ToString()), _project.nowUnit.Flow);
			_project.passList[2].PermeateFlow = SoltaVo.Q_Conversion.flowChangeForSave(Q_Math.doubleParse(permeate_3.Text.ToString()), _project.nowUnit.Flow);

			_project.passList[0].Recovery = Q_Math.doubleParse(rec_1.Text.ToString());
			_project.passList[1].Recovery = Q_Math.doubleParse(rec_2.Text.ToString());
			_project.passList[2].Recovery = Q_Math.doubleParse(rec_3.Text.ToString());

			_project.passList[0].ConcentrateFlow = SoltaVo.Q_Conversion.flowChangeForSave(Q_Math.doubleParse(conc_1.Text.ToString()), _project.nowUnit.Flow);
			_project.passList[1].ConcentrateFlow = SoltaVo.Q_Conversion.flowChangeForSave(Q_Math.doubleParse(conc_2.Text.ToString()), _project.nowUnit.Flow);
			_project.passList[2].ConcentrateFlow = SoltaVo.Q_Conversion.flowChangeForSave(Q_Math.doubleParse(conc_3.Text.ToString()), _project.nowUnit.Flow);

			// Average flux is worked out on a deep copy, as in setParent, so the calculation
			// leaves _project untouched. Only the shown flux values change.
			var tempProject = DeepCopy<SoltaVo.Project>(_project);
			var _calculator = new SoltaVo.QCalculate();
			_calculator.startIonbanceCalculate(ref tempProject, 0);

			avgflux_1.DoubleValue = SoltaVo.Q_Conversion.fluxChangeForPrint(tempProject.passList[0].AverageFlux, tempProject.nowUnit.Flux);

			if (_project.passList[1].usePass == true)
			{
				_calculator.startIonbanceCalculate(ref tempProject, 1);
				avgflux_2.DoubleValue = SoltaVo.Q_Conversion.fluxChangeForPrint(tempProject.passList[1].AverageFlux, tempProject.nowUnit.Flux);
				System.Console.WriteLine("averageFlux 계산 pass2");
			}

			if (_project.passList[2].usePass == true)
			{
				_calculator.startIonbanceCalculate(ref tempProject, 2);
				avgflux_3.DoubleValue = SoltaVo.Q_Conversion.fluxChangeForPrint(tempProject.passList[2].AverageFlux, tempProject.nowUnit.Flux);
				System.Console.WriteLine("averageFlux 계산 pass3");
			}

			// Lets the parent refresh its other controls from the updated project before the flag
			// is cleared.
			_parent.updateProjectBoxAllControls();
			_isUpdatingNow = false;
		}

		/// <summary>
		/// Copies an object by writing it to JSON with Newtonsoft.Json and reading it back. Only
		/// members that the serializer writes and can set again reach the copy.
		/// </summary>
		public static T DeepCopy<T>(T other)
		{
			using (var ms = new System.IO.MemoryStream())
			{
				return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(Newtonsoft.Json.JsonConvert.SerializeObject(other));

			}
		}

		/// <summary>
		/// Opens the language window modally; this call returns only when that modal session ends.
		/// </summary>
		partial void btn_LanguageClicked(Foundation.NSObject sender)
		{
            frm_selectDefaultLanguageController frm = new frm_selectDefaultLanguageController();
            frm.Window._openFromMainFrm = true;
			NSApplication.SharedApplication.RunModalForWindow(frm.Window);
		}

		/// <summary>
		/// Opens the feed water source window owned by the parent controller.
		/// </summary>
		partial void btn_feedSource_Clicked(NSObject sender)
		{
			_parent.showDesignCondition();
		}

		/// <summary>
		/// Opens the parent's feed water condition window.
		/// </summary>
		partial void btn_waterProfile_Clicked(NSObject sender)
		{
			_parent.showFeedWaterConditionWindow();
		}

		/// <summary>
		/// Pushes the current form into the project; the project is already shared, so nothing else
		/// is written here.
		/// </summary>
		partial void btnSave_Clicked(NSObject sender)
		{
			this.updateProjectInfo();
		}

		/// <summary>
		/// Opens the parent's unit window.
		/// </summary>
		partial void btnUnit_Clicked(NSObject sender)
		{
			_parent.showUnitWindow();
		}

		/// <summary>
		/// Clears pass 1 permeate to 0, re-applies the pass 1 locking rule, then pushes the form.
		/// </summary>
		partial void permeate1_clicked(Foundation.NSObject sender)
		{
			permeate_1.DoubleValue = 0;
			checkboxAction();
			this.updateProjectInfo();
		}
		/// <summary>
		/// Clears pass 1 recovery to 0, re-applies the pass 1 locking rule, then pushes the form.
		/// </summary>
		partial void rec1_clicked(Foundation.NSObject sender)
		{
			rec_1.Text = "0";
			checkboxAction();
			this.updateProjectInfo();
		}
  
		/// <summary>
		/// Clears pass 2 recovery to 0 and re-applies the pass 2 rule before the update.
		/// </summary>
		partial void rec2_clicked(Foundation.NSObject sender)
		{
			rec_2.Text = "0";
			checkboxAction2();
			this.updateProjectInfo();
		}

		/// <summary>
		/// Clears pass 3 recovery to 0 and re-applies the pass 3 rule before the update.
		/// </summary>
		partial void rec3_clicked(Foundation.NSObject sender)
		{
			rec_3.Text = "0";
			checkboxAction3();
			this.updateProjectInfo();
		}

		/// <summary>
		/// Clears the feed and updates the pass 1 locking only. The project picks the change up on
		/// the next updateProjectInfo call.
		/// </summary>
		partial void feed1_clicked(Foundation.NSObject sender)
		{
			feed_1.DoubleValue = 0;
			checkboxAction();
		}
		/// <summary>
		/// Clears pass 1 concentrate to 0, re-applies the pass 1 rule, then pushes the form.
		/// </summary>
		partial void conc1_clicked(Foundation.NSObject sender)
		{
			conc_1.Text = "0";
			checkboxAction();
			this.updateProjectInfo();
		}

		/// <summary>
		/// Clears pass 2 concentrate to 0 and re-applies the pass 2 rule before the update.
		/// </summary>
		partial void conc2_clicked(Foundation.NSObject sender)
		{
			conc_2.Text = "0";
			checkboxAction2();
			this.updateProjectInfo();
		}
		/// <summary>
		/// Clears pass 3 concentrate to 0 and re-applies the pass 3 rule before the update.
		/// </summary>
		partial void conc3_clicked(Foundation.NSObject sender)
		{
			conc_3.Text = "0";
			checkboxAction3();
			this.updateProjectInfo();
		}

		/// <summary>
		/// Clears pass 2 permeate to 0 and re-applies the pass 2 rule before the update.
		/// </summary>
		partial void permeate2_clicked(Foundation.NSObject sender)
		{
			permeate_2.Text = "0";
			checkboxAction2();
			this.updateProjectInfo();

		}
		/// <summary>
		/// Clears pass 3 permeate to 0 and re-applies the pass 3 rule before the update.
		/// </summary>
		partial void permeate3_clicked(Foundation.NSObject sender)
		{
			permeate_3.Text = "0";
			checkboxAction3();
			this.updateProjectInfo();

		}

	}
}
