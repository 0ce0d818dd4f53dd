/*
 * Runs the flow-rate step of the design wizard for one or two passes, keeping a Project's first-
 * and second-pass flows, recoveries and their use flags in step with the controls. setProject must
 * be called first: it stores the project in _refProject and rebuilds every control's state and
 * value from it. Each checkbox action, radio action and field mouse-leave handler changes
 * _refProject and then calls setProject again, so all recomputing and redrawing happens in that
 * one method. Flows are stored after flowChangeForSave and shown after flowChangeForPrint for the
 * project's current flow unit. Recoveries pass through unconverted.
 */
using System;
using Foundation;
using AppKit;
using SoltaVo;
using CoreGraphics;
using System.Xml;
using Newtonsoft.Json;
using System.Json;

namespace QuasaNor
{
	public partial class ucWizardStep5 : NSView
	{
		double _split_gpd_pass1;

		Project _refProject;
		ucProjectController _parent;

		/// <summary>
		/// Leaving a field marks its quantity as chosen, even if its checkbox was off, stores the
		/// typed value and redraws. Recovery values are stored as typed, while the flow handlers
		/// below first convert from the displayed unit with flowChangeForSave.
		/// </summary>
		void Txt_2NdRecovery_MouseLeave(BobsTextField textField)
		{

			_refProject.DesignCondition.useRecovery2 = true;
			_refProject.passList[1].Recovery = txt_2ndRecovery.DoubleValue;
			setProject(ref _refProject);
		}
		void Txt_2NdPermeateFlow_MouseLeave(BobsTextField textField)
		{

			_refProject.DesignCondition.usePermeate2 = true;
			_refProject.passList[1].PermeateFlow = Q_Conversion.flowChangeForSave(txt_2ndPermeateFlow.DoubleValue, _refProject.nowUnit.Flow);
			setProject(ref _refProject);
		}

		void Txt_1StRecovery_MouseLeave(BobsTextField textField)
		{

			_refProject.DesignCondition.useRecovery = true;
			_refProject.passList[0].Recovery = txt_1stRecovery.DoubleValue;
			setProject(ref _refProject);
		}
		void Txt_1StConcentrateFlow_MouseLeave(BobsTextField textField)
		{

			_refProject.DesignCondition.useConcentrate = true;
			_refProject.passList[0].ConcentrateFlow = Q_Conversion.flowChangeForSave(txt_1stConcentrateFlow.DoubleValue, _refProject.nowUnit.Flow);
			setProject(ref _refProject);
		}
		void Txt_1StPermeateFlow_MouseLeave(BobsTextField textField)
		{

			_refProject.DesignCondition.usePermeate = true;
			_refProject.passList[0].PermeateFlow = Q_Conversion.flowChangeForSave(txt_1stPermeateFlow.DoubleValue, _refProject.nowUnit.Flow);
			setProject(ref _refProject);
		}
		void Txt_1StFeedFlow_MouseLeave(BobsTextField textField)
		{

			_refProject.DesignCondition.useFeed = true;
			_refProject.passList[0].FeedFlow = Q_Conversion.flowChangeForSave(txt_1stFeedFlow.DoubleValue, _refProject.nowUnit.Flow);
			setProject(ref _refProject);
		}
		/// <summary>
		/// Replaces the text of the labels, the two pass radio buttons and the no-intermediate-pump
		/// checkbox with entries looked up in node under fixed keys; controls not listed here are
		/// left as they are.
		/// </summary>
		public void setLanguageNode(XmlNode node)
		{
			LanguageSupporter.changeText(lbl_title, node, "DesignWizard_5thTab_Title");
			LanguageSupporter.changeText(lbl_systemConfiguration, node, "DesignWizard_5thTab_Subtitle1");
			LanguageSupporter.changeText(lbl_flowLate, node, "DesignWizard_5thTab_FlowRateInfo_Title");
			LanguageSupporter.changeText(radio_1stPass, node, "DesignWizard_5thTab_FlowRateInfo_1stPass_Title");
			LanguageSupporter.changeText(lbl_1stPermeateFlow, node, "DesignWizard_5thTab_FlowRateInfo_1stPass_PermeateFlow");
			LanguageSupporter.changeText(lbl_1stFeedFlow, node, "DesignWizard_5thTab_FlowRateInfo_1stPass_FeedFlow");
			LanguageSupporter.changeText(lbl_1stConcentrateFlow, node, "DesignWizard_5thTab_FlowRateInfo_1stPass_ConcentrateFlow");
			LanguageSupporter.changeText(lbl_1stRecovery, node, "DesignWizard_5thTab_FlowRateInfo_1stPass_Recovery");


			LanguageSupporter.changeText(radio_2ndPass, node, "DesignWizard_5thTab_FlowRateInfo_2ndPass_Title");
			LanguageSupporter.changeText(lbl_2ndPermeateFlow, node, "DesignWizard_5thTab_FlowRateInfo_2ndPass_PermeateFlow");
			LanguageSupporter.changeText(lbl_2ndRecovery, node, "DesignWizard_5thTab_FlowRateInfo_2ndPass_Recovery");
			LanguageSupporter.changeText(chk_direct, node, "DesignWizard_5thTab_FlowRateInfo_2ndPass_NoIntermediatePump");


			LanguageSupporter.changeText(lbl_plantCapacity, node, "DesignWizard_5thTab_OverallSystemInfo_Title");
			LanguageSupporter.changeText(lbl_finalProduct, node, "DesignWizard_5thTab_OverallSystemInfo_FinalPermeateFlowRate");
			LanguageSupporter.changeText(lbl_overall, node, "DesignWizard_5thTab_OverallSystemInfo_OverallRecovery");
		}
		/// <summary>
		/// Takes newProject by ref but only keeps the reference. passList must hold at least two
		/// entries, because index 1 is read whatever the pass mode.
		/// </summary>
		internal void setProject(ref Project newProject)
		{
			_refProject = newProject;



			// The radio pair mirrors passList[1].usePass. When the second pass is on, its controls
			// are enabled and radio_2ndPass is selected; the locking further down then narrows
			// which of them stay editable.
			if (_refProject.passList[1].usePass)
			{
				enable_pass2();
				radio_1stPass.State = NSCellStateValue.Off;
				radio_2ndPass.State = NSCellStateValue.On;
			}
			else
			{
				disable_pass2();
				radio_1stPass.State = NSCellStateValue.On;
				radio_2ndPass.State = NSCellStateValue.Off;
			}

			// Only quantities whose use flag is set reach Flowrate with their stored value; the
			// rest go in as 0. Whatever Flowrate leaves in all four variables is what gets
			// displayed. For example, with only useFeed and useRecovery set, p and co enter as 0.
			double f, p, rec, co;
			f = p = rec = co = 0;


			if (_refProject.DesignCondition.useFeed)
			{
				f = _refProject.passList[0].FeedFlow;

			}
			if (_refProject.DesignCondition.usePermeate)
			{
				p = _refProject.passList[0].PermeateFlow;
			}
			if (_refProject.DesignCondition.useRecovery)
			{
				rec = _refProject.passList[0].Recovery;
			}
			if (_refProject.DesignCondition.useConcentrate)
				co = _refProject.passList[0].ConcentrateFlow;

			Q_Functions.Flowrate(ref p, ref rec, ref f, ref co);
			// The first-pass permeate, in save units, becomes the second-pass feed.
			_refProject.passList[1].FeedFlow = p;
			txt_1stFeedFlow.DoubleValue = Q_Conversion.flowChangeForPrint(f, _refProject.nowUnit.Flow);
			txt_1stPermeateFlow.DoubleValue = Q_Conversion.flowChangeForPrint(p, _refProject.nowUnit.Flow);
			txt_1stConcentrateFlow.DoubleValue = Q_Conversion.flowChangeForPrint(co, _refProject.nowUnit.Flow);
			txt_1stRecovery.DoubleValue = rec;

			// All five unit labels show the same flowConvert text for the current flow unit.
			lbl_flow1.StringValue = Q_Conversion.flowConvert(_refProject.nowUnit.Flow);
			lbl_flow2.StringValue = Q_Conversion.flowConvert(_refProject.nowUnit.Flow);
			lbl_flow3.StringValue = Q_Conversion.flowConvert(_refProject.nowUnit.Flow);
			lbl_flow5.StringValue = Q_Conversion.flowConvert(_refProject.nowUnit.Flow);
			lbl_flow6.StringValue = Q_Conversion.flowConvert(_refProject.nowUnit.Flow);

			if (_refProject.passList[1].usePass)
			{
				double f_2, p_2, rec_2, co_2;
				f_2 = p_2 = rec_2 = co_2 = 0;
				// The second-pass feed is read back from the first-pass permeate field that was
				// just filled, and converted back to save units, so it comes from p after a round
				// trip through display units.
				f_2 = Q_Conversion.flowChangeForSave(txt_1stPermeateFlow.DoubleValue, _refProject.nowUnit.Flow);

				if (_refProject.DesignCondition.usePermeate2)
				{
					p_2 = _refProject.passList[1].PermeateFlow;
				}

				if (_refProject.DesignCondition.useRecovery2)
				{
					rec_2 = _refProject.passList[1].Recovery;
				}
				// Only permeate and recovery are passed with stored values here, and co_2 enters
				// as 0. Afterwards only p_2 and rec_2 are shown.
				Q_Functions.Flowrate(ref p_2, ref rec_2, ref f_2, ref co_2);
				_refProject.passList[1].FeedFlow = p;
				txt_2ndPermeateFlow.DoubleValue = Q_Conversion.flowChangeForPrint(p_2, _refProject.nowUnit.Flow);
				txt_2ndRecovery.DoubleValue = rec_2;

			}

			// Every first-pass checkbox and field is first disabled and unchecked. Each set use
			// flag then re-enables and rechecks its own pair and adds to checkCount.
			chk_1passFeed.Enabled = false;
			chk_1passPermeate.Enabled = false;
			chk_1passConc.Enabled = false;
			chk_1passRec.Enabled = false;

			chk_1passFeed.State = NSCellStateValue.Off;
			chk_1passPermeate.State = NSCellStateValue.Off;
			chk_1passConc.State = NSCellStateValue.Off;
			chk_1passRec.State = NSCellStateValue.Off;

			txt_1stFeedFlow.Enabled = false;
			txt_1stPermeateFlow.Enabled = false;
			txt_1stConcentrateFlow.Enabled = false;
			txt_1stRecovery.Enabled = false;

			int checkCount = 0;
			if (_refProject.DesignCondition.useFeed)
			{
				chk_1passFeed.State = NSCellStateValue.On;
				chk_1passFeed.Enabled = true;
				txt_1stFeedFlow.Enabled = true;
				checkCount++;
			}
			if (_refProject.DesignCondition.usePermeate)
			{
				chk_1passPermeate.State = NSCellStateValue.On;
				chk_1passPermeate.Enabled = true;
				txt_1stPermeateFlow.Enabled = true;
				checkCount++;
			}
			if (_refProject.DesignCondition.useConcentrate)
			{
				chk_1passConc.State = NSCellStateValue.On;
				chk_1passConc.Enabled = true;
				txt_1stConcentrateFlow.Enabled = true;
				checkCount++;
			}
			if (_refProject.DesignCondition.useRecovery)
			{
				chk_1passRec.State = NSCellStateValue.On;
				chk_1passRec.Enabled = true;
				txt_1stRecovery.Enabled = true;
				checkCount++;
			}

			// With fewer than two chosen quantities, every first-pass control is enabled. At two
			// or more, only the chosen ones stay editable. Example: useFeed and useRecovery set
			// gives checkCount 2, so the permeate and concentrate checkboxes and fields stay
			// disabled until one choice is cleared.
			if (checkCount < 2)
			{
				chk_1passFeed.Enabled = true;
				chk_1passPermeate.Enabled = true;
				chk_1passConc.Enabled = true;
				chk_1passRec.Enabled = true;
				txt_1stFeedFlow.Enabled = true;
				txt_1stPermeateFlow.Enabled = true;
				txt_1stConcentrateFlow.Enabled = true;
				txt_1stRecovery.Enabled = true;
			}


			// The second pass follows the same scheme with a threshold of one: once permeate or
			// recovery is chosen, the other is locked. When the pass is off, disable_pass2 above
			// has already disabled all of them.
			if (_refProject.passList[1].usePass)
			{

				chk_2passPermeate.Enabled = false;
				chk_2passRec.Enabled = false;
				chk_2passPermeate.State = NSCellStateValue.Off;
				chk_2passRec.State = NSCellStateValue.Off;

				txt_2ndPermeateFlow.Enabled = false;
				txt_2ndRecovery.Enabled = false;

				int checkCount2 = 0;
				if (_refProject.DesignCondition.usePermeate2)
				{
					chk_2passPermeate.State = NSCellStateValue.On;
					chk_2passPermeate.Enabled = true;
					txt_2ndPermeateFlow.Enabled = true;
					checkCount2++;
				}
				if (_refProject.DesignCondition.useRecovery2)
				{
					chk_2passRec.State = NSCellStateValue.On;
					chk_2passRec.Enabled = true;
					txt_2ndRecovery.Enabled = true;
					checkCount2++;
				}

				if (checkCount2 < 1)
				{
					chk_2passPermeate.Enabled = true;
					chk_2passRec.Enabled = true;
					txt_2ndPermeateFlow.Enabled = true;
					txt_2ndRecovery.Enabled = true;
				}
			}
            // The final product flow is the permeate of the last active pass. It is read back from
            // that pass's text field and converted to save units.
            double pFlow = 0;
            if (!_refProject.passList[1].usePass)
            {
                pFlow = Q_Conversion.flowChangeForSave(txt_1stPermeateFlow.DoubleValue, _refProject.nowUnit.Flow);
            }else if (_refProject.passList[1].usePass) {
                pFlow = Q_Conversion.flowChangeForSave(txt_2ndPermeateFlow.DoubleValue, _refProject.nowUnit.Flow);
            }

			txt_FinalFlowRate.DoubleValue = Q_Conversion.flowChangeForPrint(
				pFlow,
			_refProject.nowUnit.Flow);

			// Overall recovery is computed in percent as final permeate over first-pass feed, both
			// in save units. For example, a feed of 100 and a final permeate of 40 give 40. A zero
			// feed yields a non-finite double, not an exception.
			txt_Overall.DoubleValue =
				pFlow
				/ Q_Conversion.flowChangeForSave(
					txt_1stFeedFlow.DoubleValue
					, _refProject.nowUnit.Flow) * 100;

		}
		private void setPass1()
		{


		}
		private void setPass2()
		{

		}
		public ucWizardStep5(IntPtr handle) : base(handle)
		{
			Initialize();
		}

		[Export("initWithCoder:")]
		public ucWizardStep5(NSCoder coder) : base(coder)
		{
			Initialize();
		}

		void Initialize()
		{
		}

		/// <summary>
		/// Attaches a NumberOnlyFormatter to each numeric field and subscribes the mouse-leave
		/// handlers. Those handlers read _refProject, so setProject must have run before the
		/// pointer leaves any of these fields.
		/// </summary>
		public override void AwakeFromNib()
		{
			txt_Overall.Formatter = new NumberOnlyFormatter();
			txt_1stFeedFlow.Formatter = new NumberOnlyFormatter();
			txt_1stRecovery.Formatter = new NumberOnlyFormatter();
			txt_2ndRecovery.Formatter = new NumberOnlyFormatter();
			txt_FinalFlowRate.Formatter = new NumberOnlyFormatter();
			txt_1stPermeateFlow.Formatter = new NumberOnlyFormatter();
			txt_2ndPermeateFlow.Formatter = new NumberOnlyFormatter();
			txt_1stConcentrateFlow.Formatter = new NumberOnlyFormatter();

			txt_1stFeedFlow.mouseLeave += Txt_1StFeedFlow_MouseLeave;
			txt_1stPermeateFlow.mouseLeave += Txt_1StPermeateFlow_MouseLeave;
			txt_1stConcentrateFlow.mouseLeave += Txt_1StConcentrateFlow_MouseLeave;
			txt_1stRecovery.mouseLeave += Txt_1StRecovery_MouseLeave;

			txt_2ndPermeateFlow.mouseLeave += Txt_2NdPermeateFlow_MouseLeave;
			txt_2ndRecovery.mouseLeave += Txt_2NdRecovery_MouseLeave;
		}

		internal void setParent(ucProjectController p)
		{
			_parent = p;
		}
		internal void save()
		{

		}
		private void enable_pass1()
		{
			txt_1stFeedFlow.Enabled = true;
			txt_1stPermeateFlow.Enabled = true;
			txt_1stConcentrateFlow.Enabled = true;
			txt_1stRecovery.Enabled = true;

			chk_1passFeed.Enabled = true;
			chk_1passRec.Enabled = true;
			chk_1passConc.Enabled = true;
			chk_1passPermeate.Enabled = true;

		}
		/// <summary>
		/// enable_pass2 and disable_pass2 toggle only whether the second-pass fields and checkboxes
		/// are enabled; they leave the checked state unchanged.
		/// </summary>
		private void enable_pass2()
		{
			txt_2ndPermeateFlow.Enabled = true;
			txt_2ndRecovery.Enabled = true;
			chk_2passRec.Enabled = true;
			chk_2passPermeate.Enabled = true;
		}
		private void disable_pass2()
		{
			txt_2ndPermeateFlow.Enabled = false;
			txt_2ndRecovery.Enabled = false;
			chk_2passRec.Enabled = false;
			chk_2passPermeate.Enabled = false;
		}
		private void clearAll()
		{
		}

		/// <summary>
		/// Each checkbox action sets or clears its use flag, and clearing also zeroes the stored
		/// value in the project. setProject then recomputes the flows and re-applies the two-choice
		/// locking.
		/// </summary>
		partial void conc1_clicked(NSObject sender)
		{
			if (chk_1passConc.State == NSCellStateValue.On)
			{
				_refProject.DesignCondition.useConcentrate = true;
			}
			else
			{
				_refProject.DesignCondition.useConcentrate = false;
				_refProject.passList[0].ConcentrateFlow = 0;
			}
			setProject(ref _refProject);
		}
		partial void feed1_clicked(NSObject sender)
		{
			if (chk_1passFeed.State == NSCellStateValue.On)
			{
				_refProject.DesignCondition.useFeed = true;
			}
			else
			{
				_refProject.DesignCondition.useFeed = false;
				_refProject.passList[0].FeedFlow = 0;
			}
			setProject(ref _refProject);
		}
		partial void permeate1_clicked(NSObject sender)
		{
			if (chk_1passPermeate.State == NSCellStateValue.On)
			{
				_refProject.DesignCondition.usePermeate = true;
			}
			else
			{
				_refProject.DesignCondition.usePermeate = false;
				_refProject.passList[0].PermeateFlow = 0;
			}
			setProject(ref _refProject);
		}
		partial void permeate2_clicked(NSObject sender)
		{
			if (chk_2passPermeate.State == NSCellStateValue.On)
			{
				_refProject.DesignCondition.usePermeate2 = true;
			}
			else
			{
				_refProject.DesignCondition.usePermeate2 = false;
				_refProject.passList[1].PermeateFlow = 0;
			}
			setProject(ref _refProject);
		}
		/// <summary>
		/// The radio actions only flip passList[1].usePass. setProject then switches which pass's
		/// controls are enabled and which permeate field feeds the final flow.
		/// </summary>
		partial void radio_pass1_clicked(NSObject sender)
		{
			_refProject.passList[1].usePass = false;
			setProject(ref _refProject);
		}
		partial void radio_pass2_clicked(NSObject sender)
		{
			_refProject.passList[1].usePass = true;
			setProject(ref _refProject);
		}
		partial void rec1_clicked(NSObject sender)
		{
			if (chk_1passRec.State == NSCellStateValue.On)
			{
				_refProject.DesignCondition.useRecovery = true;
			}
			else
			{
				_refProject.DesignCondition.useRecovery = false;
				_refProject.passList[0].Recovery = 0;
			}
			setProject(ref _refProject);
		}
		partial void rec2_clicked(NSObject sender)
		{
			if (chk_2passRec.State == NSCellStateValue.On)
			{
				_refProject.DesignCondition.useRecovery2 = true;
			}
			else
			{
				_refProject.DesignCondition.useRecovery2 = false;
				_refProject.passList[1].Recovery = 0;
			}
			setProject(ref _refProject);
		}
	}
}
