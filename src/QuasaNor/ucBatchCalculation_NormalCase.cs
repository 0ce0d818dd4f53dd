/*
 * Lets the user edit the start point, end point and increment of a batch calculation, and pick
 * which of four quantities is varied: feed temperature, feed pH, membrane age or flow parameter.
 * Before anything else, setParent must be called. It stores the controller whose _Project holds
 * the values, fills every text field from that project, and sets the radio buttons and enabled
 * fields to match the saved case type. saveProject then writes the fields back into the same
 * project, converting temperature and flow from the display units. setLanguageNode only relabels
 * the static captions and can be called at any time.
 */
using System;
using System.Xml;
using AppKit;
using Foundation;
using SoltaVo;

namespace QuasaNor
{
	public partial class ucBatchCalculation_normalCase : NSView
	{
		#region Constructors

		// Called when created from unmanaged code
		public ucBatchCalculation_normalCase(IntPtr handle) : base(handle)
		{
			Initialize();
		}

		// Called when created directly from a XIB file
		[Export("initWithCoder:")]
		public ucBatchCalculation_normalCase(NSCoder coder) : base(coder)
		{
			Initialize();
		}

		// Shared initialization code
		void Initialize()
		{
		}

		#endregion

		/// <summary>
		/// Owner of the project being edited. It is null until setParent runs, so saveProject
		/// dereferences null if called first.
		/// </summary>
		ucProjectController _parent;
		#region public method
		/// <summary>
		/// Looks up one language key in node for each caption label and passes it to
		/// LanguageSupporter. Only labels change, so field values and the selected case are
		/// untouched.
		/// </summary>
		public void setLanguageNode(XmlNode node)
		{
			LanguageSupporter.changeText(lbl_startPoint, node, "BatchCalculation_Normal_StartPoint");
			LanguageSupporter.changeText(lbl_endPoint, node, "BatchCalculation_Normal_EndPoint");
			LanguageSupporter.changeText(lbl_increment, node, "BatchCalculation_Normal_Increment");
			LanguageSupporter.changeText(lbl_feedTemperature, node, "BatchCalculation_Normal_FeedTemperature");
			LanguageSupporter.changeText(lbl_feedPh, node, "BatchCalculation_Normal_FeedpH");
			LanguageSupporter.changeText(lbl_membraneAge, node, "BatchCalculation_Normal_MembraneAge");
			LanguageSupporter.changeText(lbl_membrane1st, node, "BatchCalculation_Normal_MembraneAge1st");
			LanguageSupporter.changeText(lbl_membrane2nd, node, "BatchCalculation_Normal_MembraneAge2nd");
			LanguageSupporter.changeText(lbl_membrane3rd, node, "BatchCalculation_Normal_MembraneAge3rd");
			LanguageSupporter.changeText(lbl_flowParameter, node, "BatchCalculation_Normal_Flowparameter");
			LanguageSupporter.changeText(lbl_flow1st, node, "BatchCalculation_Normal_Flowparameter1st");
			LanguageSupporter.changeText(lbl_flow2nd, node, "BatchCalculation_Normal_Flowparameter2nd");
			LanguageSupporter.changeText(lbl_flow3rd, node, "BatchCalculation_Normal_Flowparameter3rd");
		}
		/// <summary>
		/// Copies all field values into the shared batchCalculation object in place, overwriting
		/// start, end and increment for every quantity, not just the selected one. This holds even
		/// for fields that are currently disabled.
		/// </summary>
		public void saveProject()
		{
			// Temperature is stored in the C unit. When the project's display unit is not C, the
			// typed value goes through FtoC before it is stored; setParent reverses this with
			// CtoF.
			if (_parent._Project.nowUnit.temperature == TempType.C)
			{
				_parent._Project.batchCalculation.StartPoint.FeedTemperature = this.txt_startTemperature.DoubleValue;
			}
			else
			{
				_parent._Project.batchCalculation.StartPoint.FeedTemperature = Q_Conversion.FtoC(this.txt_startTemperature.DoubleValue);
			}

			// pH and membrane ages have no unit setting, so they are stored exactly as typed.
			_parent._Project.batchCalculation.StartPoint.FeedpH = this.txt_startPh.DoubleValue;
			_parent._Project.batchCalculation.StartPoint.MembraneAge_1stPass = this.txt_startMem1st.DoubleValue;
			_parent._Project.batchCalculation.StartPoint.MembraneAge_2ndPass = this.txt_startMem2nd.DoubleValue;
			_parent._Project.batchCalculation.StartPoint.MembraneAge_3rdPass = this.txt_startMem3rd.DoubleValue;
			// Each flow value is converted from the project's current flow unit with
			// flowChangeForSave. setParent reverses this with flowChangeForPrint, and both must
			// use the same nowUnit.Flow.
			_parent._Project.batchCalculation.StartPoint.FlowParameter_1stPass = Q_Conversion.flowChangeForSave(this.txt_startFlow1st.DoubleValue, _parent._Project.nowUnit.Flow);
			_parent._Project.batchCalculation.StartPoint.FlowParameter_2ndPass = Q_Conversion.flowChangeForSave(this.txt_startFlow2nd.DoubleValue, _parent._Project.nowUnit.Flow);
			_parent._Project.batchCalculation.StartPoint.FlowParameter_3rdPass = Q_Conversion.flowChangeForSave(this.txt_startFlow3rd.DoubleValue, _parent._Project.nowUnit.Flow);
			// The end point uses the same Celsius-storage rule as the start point above.
			if (_parent._Project.nowUnit.temperature == TempType.C)
			{
				_parent._Project.batchCalculation.EndPoint.FeedTemperature = this.txt_endTemperature.DoubleValue;
			}
			else
			{
				_parent._Project.batchCalculation.EndPoint.FeedTemperature =  Q_Conversion.FtoC(this.txt_endTemperature.DoubleValue);
			}
			_parent._Project.batchCalculation.EndPoint.FeedpH = this.txt_endPh.DoubleValue;
			_parent._Project.batchCalculation.EndPoint.MembraneAge_1stPass = this.txt_endMem1st.DoubleValue;
			_parent._Project.batchCalculation.EndPoint.MembraneAge_2ndPass = this.txt_endMem2nd.DoubleValue;
			_parent._Project.batchCalculation.EndPoint.MembraneAge_3rdPass = this.txt_endMem3rd.DoubleValue;
			_parent._Project.batchCalculation.EndPoint.FlowParameter_1stPass = Q_Conversion.flowChangeForSave(txt_endFlow1st.DoubleValue, _parent._Project.nowUnit.Flow);
			_parent._Project.batchCalculation.EndPoint.FlowParameter_2ndPass = Q_Conversion.flowChangeForSave(txt_endFlow2nd.DoubleValue, _parent._Project.nowUnit.Flow);
			_parent._Project.batchCalculation.EndPoint.FlowParameter_3rdPass = Q_Conversion.flowChangeForSave(txt_endFlow3rd.DoubleValue, _parent._Project.nowUnit.Flow);
			// Increments are copied as entered, except flow, which is stored in gpd like the start
			// and end points.
			_parent._Project.batchCalculation.Increment.FeedTemperature = this.txt_increTemperature.DoubleValue;
			_parent._Project.batchCalculation.Increment.FeedpH = this.txt_increPh.DoubleValue;
			_parent._Project.batchCalculation.Increment.MembraneAge_1stPass = this.txt_increMem1st.DoubleValue;
			_parent._Project.batchCalculation.Increment.MembraneAge_2ndPass = this.txt_increMem2nd.DoubleValue;
			_parent._Project.batchCalculation.Increment.MembraneAge_3rdPass = this.txt_increMem3rd.DoubleValue;
			_parent._Project.batchCalculation.Increment.FlowParameter_1stPass = Q_Conversion.flowChangeForSave(this.txt_increFlow1st.DoubleValue, _parent._Project.nowUnit.Flow);
			_parent._Project.batchCalculation.Increment.FlowParameter_2ndPass = Q_Conversion.flowChangeForSave(this.txt_increFlow2nd.DoubleValue, _parent._Project.nowUnit.Flow);
			_parent._Project.batchCalculation.Increment.FlowParameter_3rdPass = Q_Conversion.flowChangeForSave(this.txt_increFlow3rd.DoubleValue, _parent._Project.nowUnit.Flow);

			// The four checks run in order, so if more than one radio reads On, the last one wins.
			// If none is On, nomalCaseType keeps whatever value it had before. The enable methods
			// normally keep exactly one radio On.
			if (this.radio_temp.State == NSCellStateValue.On)
				_parent._Project.batchCalculation.nomalCaseType = NomalCaseType.Temp;
			if (this.radio_ph.State == NSCellStateValue.On)
				_parent._Project.batchCalculation.nomalCaseType = NomalCaseType.pH;
			if (this.radio_membranege.State == NSCellStateValue.On)
				_parent._Project.batchCalculation.nomalCaseType = NomalCaseType.MembrageAge;
			if (this.radio_flow.State == NSCellStateValue.On)
				_parent._Project.batchCalculation.nomalCaseType = NomalCaseType.FlowParameter;

			

		}
		/// <summary>
		/// Must be called before saveProject. It fills the view from the project and selects the
		/// saved case. Calling it again reloads every field and discards any unsaved edits.
		/// </summary>
		public void setParent(ucProjectController p)
		{
			_parent = p;
			// This chooses the radio and input fields for the saved case. For example, a stored
			// type of pH calls enablepH, which turns on only the pH radio and enables txt_startPh,
			// txt_endPh and txt_increPh. Any other enum value matches no case, so radios and
			// enabled states stay as they were.
			switch (_parent._Project.batchCalculation.nomalCaseType)
			{
				case NomalCaseType.Temp:
					enabletemp();
					break;
				case NomalCaseType.pH:
					enablepH();
					break;
				case NomalCaseType.MembrageAge:
					enableMa();
					break;
				case NomalCaseType.FlowParameter:
					enableFlow();
					break;
			}
			// Temperatures are stored in C, so the start and end fields show them converted to the
			// display unit with CtoF when that unit is not C.
			if (_parent._Project.nowUnit.temperature == TempType.C)
			{
				this.txt_startTemperature.DoubleValue = _parent._Project.batchCalculation.StartPoint.FeedTemperature;
				this.txt_endTemperature.DoubleValue = _parent._Project.batchCalculation.EndPoint.FeedTemperature;
			}
			else {
				this.txt_startTemperature.DoubleValue = Q_Conversion.CtoF(_parent._Project.batchCalculation.StartPoint.FeedTemperature);
				this.txt_endTemperature.DoubleValue = Q_Conversion.CtoF(_parent._Project.batchCalculation.EndPoint.FeedTemperature);
			}

			// The temperature increment is shown exactly as stored, with no unit conversion, which
			// matches how saveProject writes it.
			this.txt_increTemperature.DoubleValue = _parent._Project.batchCalculation.Increment.FeedTemperature;
			this.txt_startPh.DoubleValue = _parent._Project.batchCalculation.StartPoint.FeedpH;
			this.txt_endPh.DoubleValue = _parent._Project.batchCalculation.EndPoint.FeedpH;
			this.txt_increPh.DoubleValue = _parent._Project.batchCalculation.Increment.FeedpH;
			this.txt_startMem1st.DoubleValue = _parent._Project.batchCalculation.StartPoint.MembraneAge_1stPass;
			this.txt_endMem1st.DoubleValue = _parent._Project.batchCalculation.EndPoint.MembraneAge_1stPass;
			this.txt_increMem1st.DoubleValue = _parent._Project.batchCalculation.Increment.MembraneAge_1stPass;
			this.txt_startMem2nd.DoubleValue = _parent._Project.batchCalculation.StartPoint.MembraneAge_2ndPass;
			this.txt_startMem3rd.DoubleValue = _parent._Project.batchCalculation.StartPoint.MembraneAge_3rdPass;
			this.txt_endMem2nd.DoubleValue = _parent._Project.batchCalculation.EndPoint.MembraneAge_2ndPass;
			this.txt_endMem3rd.DoubleValue = _parent._Project.batchCalculation.EndPoint.MembraneAge_3rdPass;
			this.txt_increMem2nd.DoubleValue = _parent._Project.batchCalculation.Increment.MembraneAge_2ndPass;
			this.txt_increMem3rd.DoubleValue = _parent._Project.batchCalculation.Increment.MembraneAge_3rdPass;
			// Stored flow values are converted back to the display unit.
			this.txt_startFlow1st.DoubleValue = Q_Conversion.flowChangeForPrint(_parent._Project.batchCalculation.StartPoint.FlowParameter_1stPass, _parent._Project.nowUnit.Flow, false);
			this.txt_endFlow1st.DoubleValue = Q_Conversion.flowChangeForPrint(_parent._Project.batchCalculation.EndPoint.FlowParameter_1stPass, _parent._Project.nowUnit.Flow, false);
			this.txt_increFlow1st.DoubleValue = Q_Conversion.flowChangeForPrint(_parent._Project.batchCalculation.Increment.FlowParameter_1stPass, _parent._Project.nowUnit.Flow, false);
			this.txt_startFlow2nd.DoubleValue = Q_Conversion.flowChangeForPrint(_parent._Project.batchCalculation.StartPoint.FlowParameter_2ndPass, _parent._Project.nowUnit.Flow, false);
			this.txt_endFlow2nd.DoubleValue = Q_Conversion.flowChangeForPrint(_parent._Project.batchCalculation.EndPoint.FlowParameter_2ndPass, _parent._Project.nowUnit.Flow, false);
			this.txt_increFlow2nd.DoubleValue = Q_Conversion.flowChangeForPrint(_parent._Project.batchCalculation.Increment.FlowParameter_2ndPass, _parent._Project.nowUnit.Flow, false);
			this.txt_startFlow3rd.DoubleValue = Q_Conversion.flowChangeForPrint(_parent._Project.batchCalculation.StartPoint.FlowParameter_3rdPass, _parent._Project.nowUnit.Flow, false);
			this.txt_endFlow3rd.DoubleValue = Q_Conversion.flowChangeForPrint(_parent._Project.batchCalculation.EndPoint.FlowParameter_3rdPass, _parent._Project.nowUnit.Flow, false);
			this.txt_increFlow3rd.DoubleValue = Q_Conversion.flowChangeForPrint(_parent._Project.batchCalculation.Increment.FlowParameter_3rdPass, _parent._Project.nowUnit.Flow, false);

		}

		#endregion
		#region initialize method
		/// <summary>
		/// Resets the fields this method lists to disabled, so the enable method that calls it can
		/// then turn on only its own three fields.
		/// </summary>
		void disableAlltextBox()
		{
			this.txt_startTemperature.Enabled = false;
			this.txt_endTemperature.Enabled = false;
			this.txt_increTemperature.Enabled = false;
			this.txt_startPh.Enabled = false;
			this.txt_endPh.Enabled = false;
			this.txt_increPh.Enabled = false;
			this.txt_startMem1st.Enabled = false;
			this.txt_startMem2nd.Enabled = false;
			this.txt_startMem3rd.Enabled = false;
			this.txt_endMem1st.Enabled=false;
			this.txt_increMem1st.Enabled=false;
			this.txt_startFlow1st.Enabled=false;
			this.txt_startFlow2nd.Enabled=false;
			this.txt_startFlow3rd.Enabled=false;
			this.txt_endFlow1st.Enabled=false;
			this.txt_increFlow1st.Enabled=false;
		}
		#endregion
		#region radio button click action
		/// <summary>
		/// The four radio handlers delegate to the same enable methods that setParent uses, so a
		/// click and a project load leave the view in the same state. The model is not updated
		/// until saveProject reads the radio states.
		/// </summary>
		partial void radio_temp_clicked(NSObject sender)
		{
			enabletemp();
		}
		partial void radio_ph_clicked(NSObject sender)
		{
			enablepH();
		}
		partial void radio_membraneAge_clicked(NSObject sender)
		{
			enableMa();
		}
		partial void radio_flow_clicked(NSObject sender)
		{
			enableFlow();
		}
		/// <summary>
		/// Every enable method follows the same pattern: mark its own radio On and the other three
		/// Off, then disable the fields, then enable its start, end and increment fields. The
		/// enabling has to come after disableAlltextBox, or that call would switch off the fields
		/// it just enabled.
		/// </summary>
		void enabletemp()
		{
			this.radio_temp.State = NSCellStateValue.On;
			this.radio_ph.State = NSCellStateValue.Off;
			this.radio_membranege.State = NSCellStateValue.Off;
			this.radio_flow.State = NSCellStateValue.Off;
			disableAlltextBox();
			this.txt_startTemperature.Enabled = true;
			this.txt_endTemperature.Enabled = true;
			this.txt_increTemperature.Enabled = true;
		
		}
		/// <summary>
		/// Selects the pH case: the pH radio is On, and the start, end and increment pH fields are
		/// the editable ones after the reset.
		/// </summary>
		void enablepH()
		{
			this.radio_temp.State = NSCellStateValue.Off;
			this.radio_ph.State = NSCellStateValue.On;
			this.radio_membranege.State = NSCellStateValue.Off;
			this.radio_flow.State = NSCellStateValue.Off;
			disableAlltextBox();
			this.txt_startPh.Enabled = true;
			this.txt_endPh.Enabled = true;
			this.txt_increPh.Enabled = true;
		}
		/// <summary>
		/// Selects the membrane-age case. Only the first-pass membrane age fields are explicitly
		/// enabled here.
		/// </summary>
		void enableMa()
		{
			this.radio_temp.State = NSCellStateValue.Off;
			this.radio_ph.State = NSCellStateValue.Off;
			this.radio_membranege.State = NSCellStateValue.On;
			this.radio_flow.State = NSCellStateValue.Off;
			disableAlltextBox();
			this.txt_startMem1st.Enabled = true;
			this.txt_endMem1st.Enabled = true;
			this.txt_increMem1st.Enabled = true;
		}
		/// <summary>
		/// Selects the flow-parameter case. Only the first-pass flow fields are explicitly enabled
		/// here.
		/// </summary>
		void enableFlow()
		{
			this.radio_temp.State = NSCellStateValue.Off;
			this.radio_ph.State = NSCellStateValue.Off;
			this.radio_membranege.State = NSCellStateValue.Off;
			this.radio_flow.State = NSCellStateValue.On;
			disableAlltextBox();
			this.txt_startFlow1st.Enabled = true;
			this.txt_endFlow1st.Enabled = true;
			this.txt_increFlow1st.Enabled = true;
		}
		#endregion

		public void updateProjectInfo()
		{

		}
	}
}
