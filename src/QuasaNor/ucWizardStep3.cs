/*
 * Runs one step of a design wizard: it shows a project's design temperature, pH, feed-water source
 * and per-pass membrane aging inputs, and writes them back. setProject copies values from the
 * project into the fields and fills the source combo box; setParent and later edits all work on
 * that same _refProject. The field event handlers recompute each pass's fouling factor through
 * calculate or calculate2, while the temperature and pH handlers write straight into the project.
 * save then copies every field back, with the temperature kept in Celsius and converted for
 * display when the project's unit is not C. setProject must run before setParent, save or any
 * handler, since all of them use _refProject without a null check.
 */
using System;
using System.Linq;
using AppKit;
using Foundation;
using SoltaVo;

namespace QuasaNor
{
	/// <summary>
	/// Registers the class with the Objective-C runtime under this name, so a XIB can create the
	/// view by that name.
	/// </summary>
	[Register("ucWizardStep3")]
	public class ucWizardStep3 : NSView
	{
		#region Constructors

		// Called when created from unmanaged code
		public ucWizardStep3(IntPtr handle) : base(handle)
		{
			Initialize();
		}

		// Called when created directly from a XIB file
		[Export("initWithCoder:")]
		public ucWizardStep3(NSCoder coder) : base(coder)
		{
			Initialize();
		}

		// Shared initialization code
		void Initialize()
		{

		}

		#endregion

		/// <summary>
		/// Outlets are connected from the XIB by the time this runs, so it is the first place the
		/// text fields can be given handlers and formatters.
		/// </summary>
		public override void AwakeFromNib()
		{
			base.AwakeFromNib();

			//Txts
			txt_temp.mouseLeave += Txt_Temp_MouseLeave;
			txt_ph.mouseLeave += Txt_Ph_MouseLeave;
            // The two flow-loss fields also recompute on a key press, not only when the pointer
            // leaves them.
            txt_1stFlowLoss.keyDown += Txt_1StFlowLoss_KeyDown;
			txt_2ndFlowLoss.keyDown += Txt_2NdFlowLoss_KeyDown;

			txt_ph.Formatter = new NumberOnlyFormatter();
			txt_temp.Formatter = new NumberOnlyFormatter();
			txt_1stFlowLoss.Formatter = new NumberOnlyFormatter();
			txt_2ndFlowLoss.Formatter = new NumberOnlyFormatter();
			txt_1stmembraneAge.Formatter = new NumberOnlyFormatter();
			txt_1stSaltPassage.Formatter = new NumberOnlyFormatter();
			txt_2ndMembraneAge.Formatter = new NumberOnlyFormatter();
			txt_2ndSaltPassage.Formatter = new NumberOnlyFormatter();
			txt_1stSafetyFactor.Formatter = new NumberOnlyFormatter();
			txt_2ndSafetyFactor.Formatter = new NumberOnlyFormatter();
			// The fouling-factor fields get a formatter but no handler, because calculate and
			// calculate2 write their values.
			txt_1stFoulingFactor.Formatter = new NumberOnlyFormatter();
			txt_2ndFoulingFactor.Formatter = new NumberOnlyFormatter();
			// Each input field of a pass triggers only that pass's recalculation: first-pass
			// fields call calculate and second-pass fields call calculate2.
			txt_1stFlowLoss.mouseLeave += Txt_1StFlowLoss_MouseLeave;
			txt_1stmembraneAge.mouseLeave += Txt_1StmembraneAge_MouseLeave;
			txt_1stSaltPassage.mouseLeave += Txt_1StSaltPassage_MouseLeave;
			txt_1stSafetyFactor.mouseLeave += Txt_1StSafetyFactor_MouseLeave;
			txt_2ndFlowLoss.mouseLeave += Txt_2NdFlowLoss_MouseLeave;
			txt_2ndMembraneAge.mouseLeave += Txt_2NdMembraneAge_MouseLeave;
			txt_2ndSaltPassage.mouseLeave += Txt_2NdSaltPassage_MouseLeave;
			txt_2ndSafetyFactor.mouseLeave += Txt_2NdSafetyFactor_MouseLeave;
		}

		#region Var

		/// <summary>
		/// Set only by setProject; the handlers, loadWaterSourceListToCombobox and save all
		/// dereference it.
		/// </summary>
		Project _refProject;
		/// <summary>
		/// Stored by setParent.
		/// </summary>
		ucProjectController _parent;

		#endregion

		#region Outlets

		[Outlet]
		NSButton btn_edit { get; set; }

		[Outlet]
		NSComboBox cb_feedWaterSource { get; set; }

		[Outlet]
		NSTextField lbl_1stFaulingFactor { get; set; }

		[Outlet]
		NSTextField lbl_1stFlowLoss { get; set; }

		[Outlet]
		NSTextField lbl_1stMembraneAge { get; set; }

		[Outlet]
		NSTextField lbl_1stSafetyFactor { get; set; }

		[Outlet]
		NSTextField lbl_1stSaltPassage { get; set; }

		[Outlet]
		NSTextField lbl_2ndFlowLoss { get; set; }

		[Outlet]
		NSTextField lbl_2ndFoulingFactor { get; set; }

		[Outlet]
		NSTextField lbl_2ndMembraneAge { get; set; }

		[Outlet]
		NSTextField lbl_2ndSafetyFactor { get; set; }

		[Outlet]
		NSTextField lbl_2ndSaltPassage { get; set; }

		[Outlet]
		NSTextField lbl_designCondition { get; set; }

		[Outlet]
		NSTextField lbl_feedWaterSource { get; set; }

		[Outlet]
		NSTextField lbl_hysteresis { get; set; }

		[Outlet]
		NSTextField lbl_ph { get; set; }

		[Outlet]
		NSTextField lbl_temp { get; set; }

		[Outlet]
		NSTextField lbl_tempUnit { get; set; }

		[Outlet]
		NSTextField lbl_title { get; set; }

		[Outlet]
		NSButton radio_1stPass { get; set; }

		[Outlet]
		NSButton radio_2ndPass { get; set; }

		[Outlet]
		BobsTextField txt_1stFlowLoss { get; set; }

		[Outlet]
		BobsTextField txt_1stFoulingFactor { get; set; }

		[Outlet]
		BobsTextField txt_1stmembraneAge { get; set; }

		[Outlet]
		BobsTextField txt_1stSafetyFactor { get; set; }

		[Outlet]
		BobsTextField txt_1stSaltPassage { get; set; }

		[Outlet]
		BobsTextField txt_2ndFlowLoss { get; set; }

		[Outlet]
		BobsTextField txt_2ndFoulingFactor { get; set; }

		[Outlet]
		BobsTextField txt_2ndMembraneAge { get; set; }

		[Outlet]
		BobsTextField txt_2ndSafetyFactor { get; set; }

		[Outlet]
		BobsTextField txt_2ndSaltPassage { get; set; }

		[Outlet]
		BobsTextField txt_ph { get; set; }

		[Outlet]
		BobsTextField txt_temp { get; set; }

		#endregion

		#region Functions

		void calculate()
		{
			try
			{
				// Reads the first-pass membrane age, flow loss and salt passage increase as
				// numbers from the fields' current values.
				double year = txt_1stmembraneAge.DoubleValue;
				double loss = txt_1stFlowLoss.DoubleValue;
				double increase = txt_1stSaltPassage.DoubleValue;

				double increase2 = txt_1stSaltPassage.DoubleValue;

				// The loss is a percentage turned into a fraction: a loss of 5 and an age of 3
				// pass a base of 1 - 5/100 = 0.95 and an exponent of 3 to Q_Math.MathPow.
				double foulingfactor = Q_Math.MathPow(1 - (loss / 100), year);
				// Only the fouling field is written back. Any exception from the reads or the math
				// is swallowed by the catch, so the field then keeps its previous value.
				txt_1stFoulingFactor.DoubleValue = foulingfactor;

                double safetyfactor = Q_Math.MathPow(1 + (increase / 100), year);
			}
			catch (Exception e) { }
		}

		void calculate2()
		{
			try
			{
				// Same steps as calculate, but it reads the second-pass fields and writes
				// txt_2ndFoulingFactor.
				double year = txt_2ndMembraneAge.DoubleValue;
				double loss = txt_2ndFlowLoss.DoubleValue;
				double increase = txt_2ndSaltPassage.DoubleValue;

				double increase2 = txt_2ndSaltPassage.DoubleValue;

				double foulingfactor = Q_Math.MathPow(1 - (loss / 100), year);
				txt_2ndFoulingFactor.DoubleValue = foulingfactor;

				double safetyfactor = Q_Math.MathPow(1 + (increase / 100), year);
			}
			catch (Exception e) { }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Each call looks up a key in the given XML node through LanguageSupporter.changeText and
		/// applies it to a label or radio title. lbl_tempUnit is not set here; setProject fills it
		/// with the unit symbol.
		/// </summary>
		public void setLanguageNode(System.Xml.XmlNode node)
		{
			LanguageSupporter.changeText(lbl_title, node, "DesignWizard_3rdTab_Title");
			LanguageSupporter.changeText(lbl_designCondition, node, "DesignWizard_3rdTab_Subtitle");
			LanguageSupporter.changeText(lbl_feedWaterSource, node, "DesignWizard_3rdTab_WaterSource");
			LanguageSupporter.changeText(lbl_temp, node, "DesignWizard_3rdTab_Temperature");
			LanguageSupporter.changeText(lbl_ph, node, "DesignWizard_3rdTab_pH");
			LanguageSupporter.changeText(lbl_hysteresis, node, "DesignWizard_3rdTab_MembraneCompaction");

			LanguageSupporter.changeText(radio_1stPass, node, "DesignWizard_3rdTab_1stPassFlowInfo_Title");
			LanguageSupporter.changeText(lbl_1stFlowLoss, node, "DesignWizard_3rdTab_1stPassFlowInfo_FlowLoss");
			LanguageSupporter.changeText(lbl_1stSaltPassage, node, "DesignWizard_3rdTab_1stPassFlowInfo_SaltPassageIncrease");
			LanguageSupporter.changeText(lbl_1stMembraneAge, node, "DesignWizard_3rdTab_1stPassFlowInfo_MembraneAge");
			LanguageSupporter.changeText(lbl_1stFaulingFactor, node, "DesignWizard_3rdTab_1stPassFlowInfo_FoulingFactor");
			LanguageSupporter.changeText(lbl_1stSafetyFactor, node, "DesignWizard_3rdTab_1stPassFlowInfo_SafetyFactor");

			LanguageSupporter.changeText(radio_2ndPass, node, "DesignWizard_3rdTab_2ndPassFlowInfo_Title");
			LanguageSupporter.changeText(lbl_2ndFlowLoss, node, "DesignWizard_3rdTab_2ndPassFlowInfo_FlowLoss");
			LanguageSupporter.changeText(lbl_2ndSaltPassage, node, "DesignWizard_3rdTab_2ndPassFlowInfo_SaltPassageIncrease");
			LanguageSupporter.changeText(lbl_2ndMembraneAge, node, "DesignWizard_3rdTab_2ndPassFlowInfo_MembraneAge");
			LanguageSupporter.changeText(lbl_2ndFoulingFactor, node, "DesignWizard_3rdTab_2ndPassFlowInfo_FoulingFactor");
			LanguageSupporter.changeText(lbl_2ndSafetyFactor, node, "DesignWizard_3rdTab_2ndPassFlowInfo_SafetyFactor");
		}

		#endregion

		/// <summary>
		/// Disposes each outlet and sets it to null. The null checks make a second call skip the
		/// outlets already released.
		/// </summary>
		void ReleaseDesignerOutlets()
		{
			if (btn_edit != null)
			{
				btn_edit.Dispose();
				btn_edit = null;
			}

			if (cb_feedWaterSource != null)
			{
				cb_feedWaterSource.Dispose();
				cb_feedWaterSource = null;
			}

			if (lbl_1stFaulingFactor != null)
			{
				lbl_1stFaulingFactor.Dispose();
				lbl_1stFaulingFactor = null;
			}

			if (lbl_1stFlowLoss != null)
			{
				lbl_1stFlowLoss.Dispose();
				lbl_1stFlowLoss = null;
			}

			if (lbl_1stMembraneAge != null)
			{
				lbl_1stMembraneAge.Dispose();
				lbl_1stMembraneAge = null;
			}

			if (lbl_1stSafetyFactor != null)
			{
				lbl_1stSafetyFactor.Dispose();
				lbl_1stSafetyFactor = null;
			}

			if (lbl_1stSaltPassage != null)
			{
				lbl_1stSaltPassage.Dispose();
				lbl_1stSaltPassage = null;
			}

			if (lbl_2ndFlowLoss != null)
			{
				lbl_2ndFlowLoss.Dispose();
				lbl_2ndFlowLoss = null;
			}

			if (lbl_2ndFoulingFactor != null)
			{
				lbl_2ndFoulingFactor.Dispose();
				lbl_2ndFoulingFactor = null;
			}

			if (lbl_2ndMembraneAge != null)
			{
				lbl_2ndMembraneAge.Dispose();
				lbl_2ndMembraneAge = null;
			}

			if (lbl_2ndSafetyFactor != null)
			{
				lbl_2ndSafetyFactor.Dispose();
				lbl_2ndSafetyFactor = null;
			}

			if (lbl_2ndSaltPassage != null)
			{
				lbl_2ndSaltPassage.Dispose();
				lbl_2ndSaltPassage = null;
			}

			if (lbl_designCondition != null)
			{
				lbl_designCondition.Dispose();
				lbl_designCondition = null;
			}

			if (lbl_feedWaterSource != null)
			{
				lbl_feedWaterSource.Dispose();
				lbl_feedWaterSource = null;
			}

			if (lbl_hysteresis != null)
			{
				lbl_hysteresis.Dispose();
				lbl_hysteresis = null;
			}

			if (lbl_ph != null)
			{
				lbl_ph.Dispose();
				lbl_ph = null;
			}

			if (lbl_temp != null)
			{
				lbl_temp.Dispose();
				lbl_temp = null;
			}

			if (lbl_tempUnit != null)
			{
				lbl_tempUnit.Dispose();
				lbl_tempUnit = null;
			}

			if (lbl_title != null)
			{
				lbl_title.Dispose();
				lbl_title = null;
			}

			if (radio_1stPass != null)
			{
				radio_1stPass.Dispose();
				radio_1stPass = null;
			}

			if (radio_2ndPass != null)
			{
				radio_2ndPass.Dispose();
				radio_2ndPass = null;
			}

			if (txt_1stFlowLoss != null)
			{
				txt_1stFlowLoss.Dispose();
				txt_1stFlowLoss = null;
			}

			if (txt_1stFoulingFactor != null)
			{
				txt_1stFoulingFactor.Dispose();
				txt_1stFoulingFactor = null;
			}

			if (txt_1stmembraneAge != null)
			{
				txt_1stmembraneAge.Dispose();
				txt_1stmembraneAge = null;
			}

			if (txt_1stSafetyFactor != null)
			{
				txt_1stSafetyFactor.Dispose();
				txt_1stSafetyFactor = null;
			}

			if (txt_1stSaltPassage != null)
			{
				txt_1stSaltPassage.Dispose();
				txt_1stSaltPassage = null;
			}

			if (txt_2ndFlowLoss != null)
			{
				txt_2ndFlowLoss.Dispose();
				txt_2ndFlowLoss = null;
			}

			if (txt_2ndFoulingFactor != null)
			{
				txt_2ndFoulingFactor.Dispose();
				txt_2ndFoulingFactor = null;
			}

			if (txt_2ndMembraneAge != null)
			{
				txt_2ndMembraneAge.Dispose();
				txt_2ndMembraneAge = null;
			}

			if (txt_2ndSafetyFactor != null)
			{
				txt_2ndSafetyFactor.Dispose();
				txt_2ndSafetyFactor = null;
			}

			if (txt_2ndSaltPassage != null)
			{
				txt_2ndSaltPassage.Dispose();
				txt_2ndSaltPassage = null;
			}

			if (txt_ph != null)
			{
				txt_ph.Dispose();
				txt_ph = null;
			}

			if (txt_temp != null)
			{
				txt_temp.Dispose();
				txt_temp = null;
			}
		}

		#region Events
		/// <summary>
		/// These handlers ignore the field they receive and simply recompute the whole pass the
		/// field belongs to.
		/// </summary>
		void Txt_2NdSafetyFactor_MouseLeave(BobsTextField textField) { calculate2(); }
		void Txt_2NdSaltPassage_MouseLeave(BobsTextField textField) { calculate2(); }
		void Txt_2NdMembraneAge_MouseLeave(BobsTextField textField) { calculate2(); }
		void Txt_2NdFlowLoss_MouseLeave(BobsTextField textField) { calculate2(); }
		void Txt_1StSafetyFactor_MouseLeave(BobsTextField textField) { calculate(); }
		void Txt_1StSaltPassage_MouseLeave(BobsTextField textField) { calculate(); }
		void Txt_1StmembraneAge_MouseLeave(BobsTextField textField) { calculate(); }
		void Txt_1StFlowLoss_MouseLeave(BobsTextField textField) { calculate(); }

        void Txt_2NdFlowLoss_KeyDown(BobsTextField textField) { calculate2(); }

		void Txt_1StFlowLoss_KeyDown(BobsTextField textField) { calculate(); }

		/// <summary>
		/// The pH goes into the project as soon as the pointer leaves the field, so the design
		/// condition is current even before save runs.
		/// </summary>
		void Txt_Ph_MouseLeave(BobsTextField textField)
		{
			_refProject.DesignCondition.ph = txt_ph.DoubleValue;
		}

		void Txt_Temp_MouseLeave(BobsTextField textField)
		{
			// The field shows the project's current unit, but the design condition always holds
			// Celsius, so a Fahrenheit entry goes through Q_Conversion.FtoC first.
			if (_refProject.nowUnit.temperature == TempType.C)
			{
				_refProject.DesignCondition.temperature = txt_temp.DoubleValue;
			}
			else
			{
				_refProject.DesignCondition.temperature = Q_Conversion.FtoC(txt_temp.DoubleValue);
			}
		}

		#endregion

		#region Events

		/// <summary>
		/// Fills the first-pass loss and salt passage from the selected source, then recalculates.
		/// Nothing changes if no source in the list has the combo box text as its name, for example
		/// when the box still shows the placeholder.
		/// </summary>
		[Action("change_FeedWater:")]
		void change_FeedWater(NSObject sender)
		{
			String waterSource = cb_feedWaterSource.StringValue;
			// Takes the first source whose Name equals the combo box text exactly; == on strings
			// is case-sensitive.
			var wSource = _refProject.editWaterSourceList.Where(x => x.Name == waterSource).FirstOrDefault();
			if (wSource == null)
				return;

			// The source's values overwrite whatever the user typed for the first pass. The
			// calculate call that follows then recomputes the fouling factor from the new loss.
			txt_1stFlowLoss.Text = wSource.FlowLoss.ToString();
			txt_1stSaltPassage.Text = wSource.SaltPassageIncrease.ToString();

			calculate();
		}

		[Action("selectPassNum:")]
		void selectPassNum(NSObject sender)
		{
			// The first radio is tested first, so if both report On, the first pass wins and the
			// second radio is switched off. If neither is On, nothing changes. Choosing the second
			// pass leaves the first-pass fields enabled as well.
			if (radio_1stPass.State == NSCellStateValue.On)
			{
				txt_1stFlowLoss.Enabled = true;
				txt_1stmembraneAge.Enabled = true;
				txt_1stSaltPassage.Enabled = true;
				txt_1stSafetyFactor.Enabled = true;

				radio_2ndPass.State = NSCellStateValue.Off;
				txt_2ndFlowLoss.Enabled = false;
				txt_2ndMembraneAge.Enabled = false;
				txt_2ndSaltPassage.Enabled = false;
				txt_2ndSafetyFactor.Enabled = false;
			}
			else if (radio_2ndPass.State == NSCellStateValue.On)
			{
				txt_2ndFlowLoss.Enabled = true;
				txt_2ndMembraneAge.Enabled = true;
				txt_2ndSaltPassage.Enabled = true;
				txt_2ndSafetyFactor.Enabled = true;

				radio_1stPass.State = NSCellStateValue.Off;
				txt_1stFlowLoss.Enabled = true;
				txt_1stmembraneAge.Enabled = true;
				txt_1stSaltPassage.Enabled = true;
				txt_1stSafetyFactor.Enabled = true;
			}
		}

		#endregion

		#region Method

		/// <summary>
		/// Stores the project and fills every field from it. The temperature is converted to
		/// Fahrenheit for display when nowUnit is not C, and the unit label is set to match.
		/// </summary>
		internal void setProject(ref Project newProject)
		{
			try
			{
				this._refProject = newProject;

				if (_refProject.nowUnit.temperature == TempType.C)
				{
					txt_temp.DoubleValue = _refProject.DesignCondition.temperature;
					lbl_tempUnit.StringValue = "℃";
				}
				else
				{
					txt_temp.DoubleValue = Q_Conversion.CtoF(_refProject.DesignCondition.temperature);
					lbl_tempUnit.StringValue = "℉";
				}

				txt_ph.DoubleValue = _refProject.DesignCondition.ph;

				// Indexing passList[1] requires at least two passes. A failure anywhere in this
				// block is caught and shown in a message box, leaving the fields set up to that
				// point as they are.
				if (_refProject.passList[1].usePass)
				{
					radio_1stPass.State = NSCellStateValue.Off;
					radio_2ndPass.State = NSCellStateValue.On;

					txt_1stFlowLoss.Enabled = true;
					txt_1stmembraneAge.Enabled = true;
					txt_1stSaltPassage.Enabled = true;
					txt_1stSafetyFactor.Enabled = true;

					txt_2ndFlowLoss.Enabled = true;
					txt_2ndMembraneAge.Enabled = true;
					txt_2ndSaltPassage.Enabled = true;
					txt_2ndSafetyFactor.Enabled = true;
				}
				else
				{
					radio_1stPass.State = NSCellStateValue.On;
					radio_2ndPass.State = NSCellStateValue.Off;

					txt_1stFlowLoss.Enabled = true;
					txt_1stmembraneAge.Enabled = true;
					txt_1stSaltPassage.Enabled = true;
					txt_1stSafetyFactor.Enabled = true;

					txt_2ndFlowLoss.Enabled = false;
					txt_2ndMembraneAge.Enabled = false;
					txt_2ndSaltPassage.Enabled = false;
					txt_2ndSafetyFactor.Enabled = false;
				}

				// The stored values are loaded after the enabled states are set, so the disabled
				// second-pass fields still show the saved numbers.
				txt_1stFlowLoss.DoubleValue = _refProject.passList[0].FlowLossPerYear;
				txt_1stSaltPassage.DoubleValue = _refProject.passList[0].SaltPassageIncreasePerYear;
				txt_1stmembraneAge.DoubleValue = _refProject.passList[0].MembraneAge;
				txt_1stFoulingFactor.DoubleValue = _refProject.passList[0].FoulingFactor;
				txt_1stSafetyFactor.DoubleValue = _refProject.passList[0].SafetyFactor;

				txt_2ndFlowLoss.DoubleValue = _refProject.passList[1].FlowLossPerYear;
				txt_2ndSaltPassage.DoubleValue = _refProject.passList[1].SaltPassageIncreasePerYear;
				txt_2ndMembraneAge.DoubleValue = _refProject.passList[1].MembraneAge;
				txt_2ndFoulingFactor.DoubleValue = _refProject.passList[1].FoulingFactor;
				txt_2ndSafetyFactor.DoubleValue = _refProject.passList[1].SafetyFactor;

				// These recalculations overwrite the fouling factors just loaded with values
				// computed from the loaded loss and age, unless a calculation throws.
				calculate();
				calculate2();
				// The combo box is filled last, once _refProject is set, so the stored source name
				// can be matched and selected.
				loadWaterSourceListToCombobox();
			}
			catch (Exception e)
			{
				MessageBox.Show(e.ToString());
			}
		}

		/// <summary>
		/// Refills the combo box, which reads _refProject, so setProject must already have been
		/// called.
		/// </summary>
		internal void setParent(ucProjectController p)
		{
			_parent = p;

			loadWaterSourceListToCombobox();
		}

		public void loadWaterSourceListToCombobox()
		{
			// Clearing first lets repeated calls, from setProject and setParent, refill the box
			// without duplicate entries. The placeholder text stays shown unless a later match
			// selects an item.
			this.cb_feedWaterSource.RemoveAll();
			this.cb_feedWaterSource.StringValue = "<Feed Water Source>";

			// i starts at -1 and is incremented before each Add, so it equals the index of the
			// item just added. For example, the third source gets index 2. If several names match,
			// each is selected in turn and the last one stays selected.
			int i = -1;
			foreach (waterSource w in _refProject.editWaterSourceList)
			{
				i++;
				this.cb_feedWaterSource.Add(new NSString(w.Name));

				if (w.Name == _refProject.FeedWaterSource.WaterSource.Name)
				{
					this.cb_feedWaterSource.SelectItem(i);
				}
			}
		}

		/// <summary>
		/// Copies the step's fields back into _refProject; the temperature and pH are read from the
		/// fields' numeric values.
		/// </summary>
		internal void save ()
		{
            // The combo box text is written into the existing WaterSource object's Name rather
            // than picking an entry from editWaterSourceList.
            _refProject.FeedWaterSource.WaterSource.Name = cb_feedWaterSource.StringValue;

			if (_refProject.nowUnit.temperature == TempType.C)
			{
				_refProject.DesignCondition.temperature = txt_temp.DoubleValue;
			}
			else
			{
				// Fahrenheit input is converted so that DesignCondition.temperature always holds
				// Celsius, matching the CtoF conversion in setProject.
				_refProject.DesignCondition.temperature = Q_Conversion.FtoC(txt_temp.DoubleValue);
			}

			// pH is read from the field's numeric value, as the temperature is. The other
			// values go through Q_Math.doubleParse.
			_refProject.DesignCondition.ph = txt_ph.DoubleValue;

			// First-pass values are always saved. Each is parsed from the field's text through
			// Q_Math.doubleParse.
			_refProject.passList[0].FlowLossPerYear = Q_Math.doubleParse(txt_1stFlowLoss.Text);
			_refProject.passList[0].SaltPassageIncreasePerYear = Q_Math.doubleParse(txt_1stSaltPassage.Text);
			_refProject.passList[0].MembraneAge = Q_Math.doubleParse(txt_1stmembraneAge.Text);
            _refProject.passList[0].FoulingFactor = Q_Math.doubleParse(txt_1stFoulingFactor.Text);
			_refProject.passList[0].SafetyFactor = Q_Math.doubleParse(txt_1stSafetyFactor.Text);

			// State 0 is the Off state. When the second pass is off, only usePass is cleared and
			// passList[1] keeps its earlier numbers; otherwise all five second-pass values are
			// parsed and saved.
			if (radio_2ndPass.State == 0)
			{
				_refProject.passList[1].usePass = false;
			}
			else
			{
				_refProject.passList[1].usePass = true;
				_refProject.passList[1].FlowLossPerYear = Q_Math.doubleParse(txt_2ndFlowLoss.Text);
				_refProject.passList[1].SaltPassageIncreasePerYear = Q_Math.doubleParse(txt_2ndSaltPassage.Text);
				_refProject.passList[1].MembraneAge = Q_Math.doubleParse(txt_2ndMembraneAge.Text);
				_refProject.passList[1].FoulingFactor = Q_Math.doubleParse(txt_2ndFoulingFactor.Text);
				_refProject.passList[1].SafetyFactor = Q_Math.doubleParse(txt_2ndSafetyFactor.Text);
			}
		}

		#endregion

	}
}
