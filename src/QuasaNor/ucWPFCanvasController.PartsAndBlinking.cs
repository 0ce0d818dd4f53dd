/*
 * Builds and tears down the part controllers that make up a multi-pass diagram on the canvas,
 * sizes the canvas to the longest pass, and runs half-second blinking for the optional parts.
 * setAllParent must run first, after _node and _parent are set, because every other method here
 * dereferences the controllers it creates. drawViews lays out the passes from _parent._Project and
 * then calls all four blinkStop methods, so each optional part's visibility follows the project's
 * values. Each blink method pairs with a blinkStop method through a shared NSTimer field and a
 * phase flag. sumTDS totals balanced ion concentrations of the project's feed water.
 */
using System;
using Foundation;
using AppKit;
using CoreGraphics;
using QuasaNor.WPF;

namespace QuasaNor
{
	public partial class ucWPFCanvasController : NSViewController
	{
		/// <summary>
		/// Creates one controller per diagram part, gives each view a name string, and attaches
		/// each view to _parent. Calling it again replaces the field references with new
		/// controllers.
		/// </summary>
		public void setAllParent(){
			_erdIsobaric 	 	= new ucERD_isobaricController();
			_erdTurboCharger 	= new ucERD_turboChargerController();

			// Three tanks, three pumps and three of each optional part follow the same create,
			// name, attach pattern, one per pass, with names pass1_ to pass3_.
			_ucTank1 			= new ucTankController ();
			_ucTank2 			= new ucTankController ();
			_ucTank3 			= new ucTankController ();

			_ucTank1.View.name = "pass1_tank";
			_ucTank2.View.name = "pass2_tank";
			_ucTank3.View.name = "pass3_tank";

			_pump1 				= new ucPumpController ();
			_pump2 				= new ucPumpController ();
			_pump3 				= new ucPumpController ();

			_pump1.View.name = "pass1_pump";
			_pump2.View.name = "pass2_pump";
			_pump3.View.name = "pass3_pump";


            _ucStage1_1 		= new ucStage2Controller ();
			// Only pump and stage views receive _node through setLanguageNode in this method; the
			// ERD, tank, injection, split and recirculation views are not given it here.
			_pump1.View.setLanguageNode (_node);
			_pump2.View.setLanguageNode (_node);
			_pump3.View.setLanguageNode (_node);
			_ucStage1_2 		= new ucStage2Controller ();
			_ucStage1_3 		= new ucStage2Controller ();
			_ucStage1_4 		= new ucStage2Controller ();
			_ucStage1_5 		= new ucStage2Controller ();
			_ucStage1_6 		= new ucStage2Controller ();
			_ucStage1_7 		= new ucStage2Controller ();
			_ucStage1_8 		= new ucStage2Controller ();
                                
			_ucStage2_1 		= new ucStage2Controller ();
			_ucStage2_2 		= new ucStage2Controller ();
			_ucStage2_3 		= new ucStage2Controller ();
			_ucStage2_4 		= new ucStage2Controller ();
			_ucStage2_5 		= new ucStage2Controller ();
			_ucStage2_6 		= new ucStage2Controller ();
			_ucStage2_7 		= new ucStage2Controller ();
			_ucStage2_8 		= new ucStage2Controller ();
			
			_ucStage3_1 		= new ucStage2Controller ();
			_ucStage3_2 		= new ucStage2Controller ();
			_ucStage3_3 		= new ucStage2Controller ();
			_ucStage3_4 		= new ucStage2Controller ();
			_ucStage3_5 		= new ucStage2Controller ();
			_ucStage3_6 		= new ucStage2Controller ();
			_ucStage3_7 		= new ucStage2Controller ();
			_ucStage3_8 		= new ucStage2Controller ();


			_ucStage1_1.View.setLanguageNode (_node);
			_ucStage1_2.View.setLanguageNode (_node);
			_ucStage1_3.View.setLanguageNode (_node);
			_ucStage1_4.View.setLanguageNode (_node);
			_ucStage1_5.View.setLanguageNode (_node);
			_ucStage1_6.View.setLanguageNode (_node);
			_ucStage1_7.View.setLanguageNode (_node);
			_ucStage1_8.View.setLanguageNode (_node);

			_ucStage2_1.View.setLanguageNode (_node);
			_ucStage2_2.View.setLanguageNode (_node);
			_ucStage2_3.View.setLanguageNode (_node);
			_ucStage2_4.View.setLanguageNode (_node);
			_ucStage2_5.View.setLanguageNode (_node);
			_ucStage2_6.View.setLanguageNode (_node);
			_ucStage2_7.View.setLanguageNode (_node);
			_ucStage2_8.View.setLanguageNode (_node);

			_ucStage3_1.View.setLanguageNode (_node);
			_ucStage3_2.View.setLanguageNode (_node);
			_ucStage3_3.View.setLanguageNode (_node);
			_ucStage3_4.View.setLanguageNode (_node);
			_ucStage3_5.View.setLanguageNode (_node);
			_ucStage3_6.View.setLanguageNode (_node);
			_ucStage3_7.View.setLanguageNode (_node);
			_ucStage3_8.View.setLanguageNode (_node);

			// Stage names use a zero-based pass number, unlike the other parts named here: the
			// _ucStage1_ group is pass0, _ucStage2_ is pass1 and _ucStage3_ is pass2, each
			// numbered stage1 to stage8.
			_ucStage1_1.View.name = "pass0_stage1";
			_ucStage1_2.View.name = "pass0_stage2";
			_ucStage1_3.View.name = "pass0_stage3";
			_ucStage1_4.View.name = "pass0_stage4";
			_ucStage1_5.View.name = "pass0_stage5";
			_ucStage1_6.View.name = "pass0_stage6";
			_ucStage1_7.View.name = "pass0_stage7";
			_ucStage1_8.View.name = "pass0_stage8";

			_ucStage2_1.View.name = "pass1_stage1";
			_ucStage2_2.View.name = "pass1_stage2";
			_ucStage2_3.View.name = "pass1_stage3";
			_ucStage2_4.View.name = "pass1_stage4";
			_ucStage2_5.View.name = "pass1_stage5";
			_ucStage2_6.View.name = "pass1_stage6";
			_ucStage2_7.View.name = "pass1_stage7";
			_ucStage2_8.View.name = "pass1_stage8";

			_ucStage3_1.View.name = "pass2_stage1";
			_ucStage3_2.View.name = "pass2_stage2";
			_ucStage3_3.View.name = "pass2_stage3";
			_ucStage3_4.View.name = "pass2_stage4";
			_ucStage3_5.View.name = "pass2_stage5";
			_ucStage3_6.View.name = "pass2_stage6";
			_ucStage3_7.View.name = "pass2_stage7";
			_ucStage3_8.View.name = "pass2_stage8";

			// Every view gets the same _parent, whose _Project the drawing and blink code later
			// reads for pass settings.
			_erdIsobaric.View.setParent (_parent);
			_erdTurboCharger.View.setParent (_parent);

			_pump1.View.setParent (_parent);
			_pump2.View.setParent (_parent);
			_pump3.View.setParent (_parent);

			_ucTank1.View.setParent (_parent);
			_ucTank2.View.setParent (_parent);
			_ucTank3.View.setParent (_parent);

			_ucStage1_1.View.setParent (_parent);
			_ucStage1_2.View.setParent (_parent);
			_ucStage1_3.View.setParent (_parent);
			_ucStage1_4.View.setParent (_parent);
			_ucStage1_5.View.setParent (_parent);
			_ucStage1_6.View.setParent (_parent);
			_ucStage1_7.View.setParent (_parent);
			_ucStage1_8.View.setParent (_parent);

			_ucStage2_1.View.setParent (_parent);
			_ucStage2_2.View.setParent (_parent);
			_ucStage2_3.View.setParent (_parent);
			_ucStage2_4.View.setParent (_parent);
			_ucStage2_5.View.setParent (_parent);
			_ucStage2_6.View.setParent (_parent);
			_ucStage2_7.View.setParent (_parent);
			_ucStage2_8.View.setParent (_parent);

			_ucStage3_1.View.setParent (_parent);
			_ucStage3_2.View.setParent (_parent);
			_ucStage3_3.View.setParent (_parent);
			_ucStage3_4.View.setParent (_parent);
			_ucStage3_5.View.setParent (_parent);
			_ucStage3_6.View.setParent (_parent);
			_ucStage3_7.View.setParent (_parent);
			_ucStage3_8.View.setParent (_parent);

			_chemicalInjection1 	= new ucReagentController();
			_chemicalInjection2 	= new ucReagentController();
			_chemicalInjection3 	= new ucReagentController();

			_chemicalInjection1.View.name = "pass1_injection";
			_chemicalInjection2.View.name = "pass2_injection";
			_chemicalInjection3.View.name = "pass3_injection";

			_chemicalInjection1.View.setParent (_parent);
			_chemicalInjection2.View.setParent (_parent);
			_chemicalInjection3.View.setParent (_parent);

			_partialSplit1 			= new ucPartialSplitController ();
			_partialSplit2 			= new ucPartialSplitController ();
			_partialSplit3 			= new ucPartialSplitController ();

			_partialSplit1.View.name = "pass1_partial";
			_partialSplit2.View.name = "pass2_partial";
			_partialSplit3.View.name = "pass3_partial";

			_partialSplit1.View.setParent (_parent);
			_partialSplit2.View.setParent (_parent);
			_partialSplit3.View.setParent (_parent);


			_simpleSplit1 		= new ucSimpleSplitController ();
			_simpleSplit2 		= new ucSimpleSplitController ();
			_simpleSplit3 		= new ucSimpleSplitController ();

			_simpleSplit1.View.name = "pass1_simple";
			_simpleSplit2.View.name = "pass2_simple";
			_simpleSplit3.View.name = "pass3_simple";

			_simpleSplit1.View.setParent (_parent);
			_simpleSplit2.View.setParent (_parent);
			_simpleSplit3.View.setParent (_parent);
			

            _recirculation1 	= new ucRecirculationController ();
            _recirculation2 	= new ucRecirculationController ();
            _recirculation3 	= new ucRecirculationController ();

			_recirculation1.View.name = "pass1_recirculation_conc";
			_recirculation2.View.name = "pass2_recirculation_conc";
			_recirculation3.View.name = "pass3_recirculation_conc";

			_recirculation1.View.setParent (_parent);
			_recirculation2.View.setParent (_parent);
			_recirculation3.View.setParent (_parent);


            // A second set of recirculation controllers, told apart only by the _per suffix in
            // their names; blinkStopRecirculation hides these by each pass's Permeate value, while
            // the first set follows Concentrate.
            _recirculation1_per 	= new ucRecirculationController ();
            _recirculation2_per 	= new ucRecirculationController ();
            _recirculation3_per 	= new ucRecirculationController ();

			_recirculation1_per.View.name = "pass1_recirculation_per";
			_recirculation2_per.View.name = "pass2_recirculation_per";
			_recirculation3_per.View.name = "pass3_recirculation_per";

			_recirculation1_per.View.setParent (_parent);
			_recirculation2_per.View.setParent (_parent);
			_recirculation3_per.View.setParent (_parent);
		}

		/// <summary>
		/// Hides the three command buttons only while View.capture runs, then sets all three
		/// visible again whatever their state was before the call.
		/// </summary>
		public void capture(){
			this.btnRun.Hidden = true;
			this.btnBatchCalculation.Hidden = true;
			this.btnDesignExport.Hidden = true;

			this.View.capture ();

			this.btnRun.Hidden = false;
			this.btnBatchCalculation.Hidden = false;
			this.btnDesignExport.Hidden = false;

		}

		/// <summary>
		/// Detaches the labels, arrows and part views from the view tree but keeps the controller
		/// fields, so the same objects can be placed again later.
		/// </summary>
		public void removeAllControls(){
			// The log label is detached and stamped with the current tick count before the
			// _removeOK check, so this part happens on every call.
			this.lblLog.RemoveFromSuperview ();
			lblLog.StringValue = DateTime.Now.Ticks.ToString () + "/removeAll called";

			// With _removeOK false the method stops here and every other part stays in its
			// superview.
			if (_removeOK == false) {
				return;
			}

			this.lbl_pass1_recir.RemoveFromSuperview ();
			this.lbl_pass2_recir.RemoveFromSuperview ();
			this.lbl_pass3_recir.RemoveFromSuperview ();

			this.lbl_pass1_simple.RemoveFromSuperview ();
			this.lbl_pass2_simple.RemoveFromSuperview ();

			this.lbl_RawWaterBlending.RemoveFromSuperview ();
			this.lbl_pass1_partial.RemoveFromSuperview ();
			this.lbl_pass2_partial.RemoveFromSuperview ();


			this.pass1_split.View.RemoveFromSuperview ();
			this.pass2_split.View.RemoveFromSuperview ();

			this._pump1.View.RemoveFromSuperview ();
			this._pump2.View.RemoveFromSuperview ();
			this._pump3.View.RemoveFromSuperview ();

			this._ucStage1_1.View.RemoveFromSuperview ();
			this._ucStage1_2.View.RemoveFromSuperview ();
			this._ucStage1_3.View.RemoveFromSuperview ();
			this._ucStage1_4.View.RemoveFromSuperview ();
			this._ucStage1_5.View.RemoveFromSuperview ();
			this._ucStage1_6.View.RemoveFromSuperview ();
			this._ucStage1_7.View.RemoveFromSuperview ();
			this._ucStage1_8.View.RemoveFromSuperview ();
			this._ucStage2_1.View.RemoveFromSuperview ();
			this._ucStage2_2.View.RemoveFromSuperview ();
			this._ucStage2_3.View.RemoveFromSuperview ();
			this._ucStage2_4.View.RemoveFromSuperview ();
			this._ucStage2_5.View.RemoveFromSuperview ();
			this._ucStage2_6.View.RemoveFromSuperview ();
			this._ucStage2_7.View.RemoveFromSuperview ();
			this._ucStage2_8.View.RemoveFromSuperview ();
			this._ucStage3_1.View.RemoveFromSuperview ();
			this._ucStage3_2.View.RemoveFromSuperview ();
			this._ucStage3_3.View.RemoveFromSuperview ();
			this._ucStage3_4.View.RemoveFromSuperview ();
			this._ucStage3_5.View.RemoveFromSuperview ();
			this._ucStage3_6.View.RemoveFromSuperview ();
			this._ucStage3_7.View.RemoveFromSuperview ();
			this._ucStage3_8.View.RemoveFromSuperview ();

			this._ucTank1.View.RemoveFromSuperview ();
			this._ucTank2.View.RemoveFromSuperview ();
			this._ucTank3.View.RemoveFromSuperview ();
			this._erdIsobaric.View.RemoveFromSuperview ();
			this._erdTurboCharger.View.RemoveFromSuperview ();

			this._partialSplit1.View.RemoveFromSuperview ();
			this._partialSplit2.View.RemoveFromSuperview ();
			this._partialSplit3.View.RemoveFromSuperview ();

			this._simpleSplit1.View.RemoveFromSuperview ();
			this._simpleSplit2.View.RemoveFromSuperview ();
			this._simpleSplit3.View.RemoveFromSuperview ();

			this._recirculation1.View.RemoveFromSuperview ();
			this._recirculation2.View.RemoveFromSuperview ();
			this._recirculation3.View.RemoveFromSuperview ();

			this._chemicalInjection1.View.RemoveFromSuperview ();
			this._chemicalInjection2.View.RemoveFromSuperview ();
			this._chemicalInjection3.View.RemoveFromSuperview ();

			// Besides leaving the view tree, the optional parts are set hidden, so placing them
			// again does not show them until the blink timers or blinkStopInjection clear Hidden.
			this._partialSplit1.View.Hidden = true;
			this._partialSplit2.View.Hidden = true;
			this._partialSplit3.View.Hidden = true;

			this._simpleSplit1.View.Hidden = true;
			this._simpleSplit2.View.Hidden = true;
			this._simpleSplit3.View.Hidden = true;

			this._recirculation1.View.Hidden = true;
			this._recirculation2.View.Hidden = true;
			this._recirculation3.View.Hidden = true;

			this._chemicalInjection1.View.Hidden = true;
			this._chemicalInjection2.View.Hidden = true;
			this._chemicalInjection3.View.Hidden = true;

			// The _per recirculation views are hidden here but are detached only in the final
			// block of this method.
			this._recirculation1_per.View.Hidden = true;
			this._recirculation2_per.View.Hidden = true;
			this._recirculation3_per.View.Hidden = true;


			this.pass1_rawWaterBlending.View.RemoveFromSuperview ();
			this.pass1_arrowRight1.View.RemoveFromSuperview ();
			this.pass1_arrowRight2.View.RemoveFromSuperview ();
			this.pass1_arrowtop_stage2.View.RemoveFromSuperview ();
			this.pass1_arrowtop_stage3.View.RemoveFromSuperview ();
			this.pass1_arrowtop_stage4.View.RemoveFromSuperview ();
			this.pass1_arrowtop_stage5.View.RemoveFromSuperview ();
			this.pass1_concArrow_stage1.View.RemoveFromSuperview ();
			this.pass1_concArrow_stage2.View.RemoveFromSuperview ();
			this.pass1_concArrow_stage3.View.RemoveFromSuperview ();
			this.pass1_concArrow_stage4.View.RemoveFromSuperview ();
			this.pass1_concArrow_stage5.View.RemoveFromSuperview ();

			this.pass2_arrowRight1.View.RemoveFromSuperview ();
			this.pass2_arrowRight2.View.RemoveFromSuperview ();
			this.pass2_arrowtop_stage2.View.RemoveFromSuperview ();
			this.pass2_arrowtop_stage3.View.RemoveFromSuperview ();
			this.pass2_arrowtop_stage4.View.RemoveFromSuperview ();
			this.pass2_arrowtop_stage5.View.RemoveFromSuperview ();
			this.pass2_concArrow_stage1.View.RemoveFromSuperview ();
			this.pass2_concArrow_stage2.View.RemoveFromSuperview ();
			this.pass2_concArrow_stage3.View.RemoveFromSuperview ();
			this.pass2_concArrow_stage4.View.RemoveFromSuperview ();
			this.pass2_concArrow_stage5.View.RemoveFromSuperview ();

			this.pass3_arrowRight1.View.RemoveFromSuperview ();
			this.pass3_arrowRight2.View.RemoveFromSuperview ();
			this.pass3_arrowtop_stage2.View.RemoveFromSuperview ();
			this.pass3_arrowtop_stage3.View.RemoveFromSuperview ();
			this.pass3_arrowtop_stage4.View.RemoveFromSuperview ();
			this.pass3_arrowtop_stage5.View.RemoveFromSuperview ();
			this.pass3_concArrow_stage1.View.RemoveFromSuperview ();
			this.pass3_concArrow_stage2.View.RemoveFromSuperview ();
			this.pass3_concArrow_stage3.View.RemoveFromSuperview ();
			this.pass3_concArrow_stage4.View.RemoveFromSuperview ();
			this.pass3_concArrow_stage5.View.RemoveFromSuperview ();


			// The first recirculation set was already detached earlier; this block is where the
			// _per set leaves its superview.
			this._recirculation1.View.RemoveFromSuperview ();
			this._recirculation2.View.RemoveFromSuperview ();
			this._recirculation3.View.RemoveFromSuperview ();
			this._recirculation1_per.View.RemoveFromSuperview ();
			this._recirculation2_per.View.RemoveFromSuperview ();
			this._recirculation3_per.View.RemoveFromSuperview ();
		}


		/// <summary>
		/// Draws pass 1 always and passes 2 and 3 only when their usePass flag is set, then the
		/// lines, then resets the blink state, and finally sizes the view from the stage counts.
		/// passList is indexed 0 to 2 without checks, so it needs at least three entries.
		/// </summary>
		public void drawViews()
		{
			this.drawPass1 ();

			// The add-pass-2 button sits 10 points right of the first tank at the vertical
			// midpoint of its frame; the add-pass-3 button is placed the same way beside the
			// second tank, but only when pass 2 is in use.
			this.btnAddPass2.Frame = new CGRect (_ucTank1.View.Frame.Left + _ucTank1.View.Frame.Width + 10, _ucTank1.View.Frame.Top + _ucTank1.View.Frame.Height/2, this.btnAddPass2.Frame.Width, this.btnAddPass3.Frame.Height);
			if (_parent._Project.passList [1].usePass == true) {
				this.drawPass2 ();
				this.btnAddPass3.Frame = new CGRect (_ucTank2.View.Frame.Left + _ucTank2.View.Frame.Width + 10, _ucTank2.View.Frame.Top + _ucTank2.View.Frame.Height/2, this.btnAddPass2.Frame.Width, this.btnAddPass3.Frame.Height);
			} 
			// Pass 3 is checked on its own usePass flag, independent of pass 2's.
			if (_parent._Project.passList[2].usePass == true) {
				this.drawPass3 ();
			}

			// Lines are drawn after every pass so the parts they join already have their frames.
			this.drawAllLines ();

			// Stopping all four blink timers here leaves each optional part hidden or shown
			// according to the current project values after every redraw.
			this.blinkStopSimple ();
			this.blinkStopPartial ();
			this.blinkStopInjection ();
			this.blinkStopRecirculation ();

			//// 스테이지 길이
			int ht_max = _parent._Project.passList [0].StageList.Count;
			if (_parent._Project.passList [1].StageList.Count > ht_max) {
				ht_max = _parent._Project.passList [1].StageList.Count;
			}
			if (_parent._Project.passList [2].StageList.Count > ht_max) {
				ht_max = _parent._Project.passList [2].StageList.Count;
			}
			// Height is 100 plus 200 per stage of the longest pass: 3 stages gives 700, 8 gives
			// 1700. A longest count of 0 or above 8 matches no case and leaves the base height at
			// 0.
			_canvasHeight = 0;
			switch (ht_max) {
			case 1:
				_canvasHeight = 300;
				break;
			case 2:
				_canvasHeight = 500;
				break;
			case 3:
				_canvasHeight = 700;
				break;
			case 4:
				_canvasHeight = 900;
				break;
			case 5:
				_canvasHeight = 1100;
				break;
			case 6:
				_canvasHeight = 1300;
				break;
			case 7:
				_canvasHeight = 1500;
				break;
			case 8:
				_canvasHeight = 1700;
				break;
			}

			/// 추가 높이
			if (_parent._Project.passList [0].RecirculationInfo.Concentrate > 0 || _parent._Project.passList [1].RecirculationInfo.Concentrate > 0 || _parent._Project.passList [2].RecirculationInfo.Concentrate > 0) {
				/// ERD가 없는 경우 concentrate 리사이클이 존재 할 경우 
				if (_parent._Project.ERD.type == SoltaVo.ERDType.None ) {
					_canvasHeight += 40;
				}
			}

			/// 추가 높이
			if (_parent._Project.passList [0].RecirculationInfo.Concentrate > 0 || _parent._Project.passList [1].RecirculationInfo.Concentrate > 0 || _parent._Project.passList [2].RecirculationInfo.Concentrate > 0) {
				/// ERD가 있는 경우 concentrate 리사이클이 존재 할 경우
				if (_parent._Project.ERD.type != SoltaVo.ERDType.None ) {
					// Concentrate recirculation on any pass adds 40 without an ERD or 150 with
					// one, and an ERD alone adds 110 more. Example: longest pass 5 stages gives
					// 1100; with recirculation and an ERD that becomes 1100 + 150 + 110 = 1360,
					// without an ERD 1100 + 40 = 1140.
					_canvasHeight += 150;
				}
			}

			/// 추가 높이
			if (_parent._Project.ERD.type != SoltaVo.ERDType.None) {
				_canvasHeight += 110;
			}


			/// canvasHeight와 ScrollHeight 중 큰 값으로 View Frame 설정
			double ht = _canvasHeight;
			// The view is never made shorter than _scrollHeight, so a short diagram still fills
			// the scroll area; a canvas of 700 with a scroll height of 900 yields 900.
			if(_canvasHeight < _scrollHeight){

				ht = _scrollHeight;
			}

			View.Frame = new CGRect (0, 0, View.Frame.Width, ht);

			// Width keeps its current value unless _scrollWidth is positive and larger, so a zero
			// _scrollWidth leaves the width unchanged.
			if (View.Frame.Width < _scrollWidth && _scrollWidth > 0) {
				View.Frame = new CGRect (0, 0, _scrollWidth, ht);
			}
		
		}

		/// <summary>
		/// Replaces any running injection timer with a new one that toggles every view in
		/// _injectionList between alpha 0.5 and 1 each half second. On the first call the timer is
		/// null, Invalidate throws, and the empty catch lets the method go on.
		/// </summary>
		public void blinkInjection()
		{
			try {
				_timer_injection.Invalidate ();
				_timer_injection.Dispose ();
				_timer_injection = null;
			} catch {
			}

			// Each tick also clears Hidden, so views hidden by blinkStopInjection or
			// removeAllControls reappear while blinking; _blink_injection keeps the phase between
			// ticks and across calls.
			_timer_injection = NSTimer.CreateRepeatingScheduledTimer (TimeSpan.FromSeconds (0.5), t => 
			{

				if(_blink_injection) 
				{
					foreach (ucReagentController ctrl in _injectionList) {
						ctrl.View.setAlpha (0.5f);
						ctrl.View.Hidden = false;
					}
					_blink_injection = false;
				} else 
				{
					foreach (ucReagentController ctrl in _injectionList) {
						ctrl.View.setAlpha (1f);
						ctrl.View.Hidden = false;
					}
					_blink_injection = true;
				} 
			});
			// Fire runs the first toggle at once instead of half a second later; the repeating
			// schedule itself is not changed.
			_timer_injection.Fire ();
		}

		/// <summary>
		/// Sets each injection view's state from its own pass, picked by the view's _passIndex: a
		/// TargetpH of zero or below hides it, otherwise it is shown at full alpha. The loop runs
		/// before the timer is touched, so it applies even when no timer exists; a null timer then
		/// throws into the empty catch.
		/// </summary>
		public void blinkStopInjection()
		{
			try{

				foreach (ucReagentController ctrl in _injectionList) {
					if (_parent._Project.passList [ctrl.View._passIndex].Chemical.TargetpH <= 0) {
						ctrl.View.Hidden = true;
					} else {
						ctrl.View.Hidden = false;
						ctrl.View.setAlpha (1f);
					}
				}

				_timer_injection.Invalidate ();
				_timer_injection.Dispose();
				_timer_injection = null;
			}catch{
			}
		}

		/// <summary>
		/// Same timer pattern as blinkInjection for the partial-split views: _partialSplit1 blinks
		/// only when passList[1] is in use, _partialSplit2 only when passList[2] is, and
		/// _partialSplit3 is never touched. The phase lives in _blink, a field that blinkSimple
		/// also writes.
		/// </summary>
		public void blinkPartial()
		{
			try {
				_timer_partial.Invalidate ();
				_timer_partial.Dispose ();
				_timer_partial = null;
			} catch {
			}

			_timer_partial = NSTimer.CreateRepeatingScheduledTimer (TimeSpan.FromSeconds (0.5), t => 
				{

					if(_blink) 
					{
						if (_parent._Project.passList [1].usePass == true) {
							_partialSplit1.View.setAlpha (0.5f);
							_partialSplit1.View.Hidden = false;
						}
						if (_parent._Project.passList [2].usePass == true) {
							_partialSplit2.View.setAlpha (0.5f);
							_partialSplit2.View.Hidden = false;
						}
						_blink = false;
					} else 
					{
						if (_parent._Project.passList [1].usePass == true) {
							_partialSplit1.View.setAlpha (1f);
							_partialSplit1.View.Hidden = false;
						}
						if (_parent._Project.passList [2].usePass == true) {
							_partialSplit2.View.setAlpha (1f);
							_partialSplit2.View.Hidden = false;
						}
						_blink = true;
					} 
				});
			_timer_partial.Fire ();
		}

		/// <summary>
		/// Hides _partialSplit1 when pass 0's Partial value is zero or below and _partialSplit2
		/// likewise for pass 1; views with a positive value keep their current Hidden state.
		/// </summary>
		public void blinkStopPartial()
		{
			try{
				if (_parent._Project.passList [0].PermeateSplitInfo.Partial <= 0) {
					_partialSplit1.View.Hidden = true;
				}

				if (_parent._Project.passList [1].PermeateSplitInfo.Partial <= 0) {
					_partialSplit2.View.Hidden = true;
				}

				_timer_partial.Invalidate ();
				_timer_partial.Dispose ();
				_timer_partial = null;
			}catch{
			}
		}

		/// <summary>
		/// Same scheme for the simple-split views, with the phase in _blink_simple. The reset of
		/// _blink inside the try runs only when an earlier timer existed, because a null
		/// _timer_simple throws at Invalidate first.
		/// </summary>
		public void blinkSimple()
		{
			try {
				_timer_simple.Invalidate ();
				_timer_simple.Dispose ();
				_timer_simple = null;
				_blink = false;
			} catch {

			}

			_timer_simple = NSTimer.CreateRepeatingScheduledTimer (TimeSpan.FromSeconds (0.5), t => 
				{

					if(_blink_simple) 
					{
						if (_parent._Project.passList [1].usePass == true) {
							_simpleSplit1.View.setAlpha (0.5f);
							_simpleSplit1.View.Hidden = false;
						}
						if (_parent._Project.passList [2].usePass == true) {
							_simpleSplit2.View.setAlpha (0.5f);
							_simpleSplit2.View.Hidden = false;
						}
						_blink_simple = false;
					} else 
					{
						if (_parent._Project.passList [1].usePass == true) {
							_simpleSplit1.View.setAlpha (1f);
							_simpleSplit1.View.Hidden = false;
						}
						if (_parent._Project.passList [2].usePass == true) {
							_simpleSplit2.View.setAlpha (1f);
							_simpleSplit2.View.Hidden = false;
						}
						_blink_simple = true;
					} 
				});
			_timer_simple.Fire ();
		}

		/// <summary>
		/// Hides _simpleSplit1 when pass 0's Simple value is zero or below and _simpleSplit2
		/// likewise for pass 1. When a timer was running, _blink_simple is then reset to false, so
		/// the next blinkSimple starts with the full-alpha phase.
		/// </summary>
		public void blinkStopSimple()
		{
			try{
				if (_parent._Project.passList [0].PermeateSplitInfo.Simple <= 0) {
					_simpleSplit1.View.Hidden = true;
				}

				if (_parent._Project.passList [1].PermeateSplitInfo.Simple <= 0) {
					_simpleSplit2.View.Hidden = true;
				}

				_timer_simple.Invalidate ();
				_timer_simple.Dispose();
				_timer_simple = null;
				_blink_simple = false;
			}catch{
			}
		}




		/// <summary>
		/// Blinks every controller in _recirculationList. Clearing _blink_recirculation first, when
		/// an old timer existed, makes the immediate first tick the full-alpha phase and the next
		/// one, half a second later, the 0.5 phase.
		/// </summary>
		public void blinkRecirculation()
		{
			try {
				_timer_recirculation.Invalidate ();
				_timer_recirculation.Dispose();
				_timer_recirculation = null;
				_blink_recirculation = false;
			} catch {

			}

			_timer_recirculation = NSTimer.CreateRepeatingScheduledTimer (TimeSpan.FromSeconds (0.5), t => 
				{

					if(_blink_recirculation) 
					{
						foreach (ucRecirculationController ctrl in _recirculationList) {
							ctrl.View.setAlpha (0.5f);
							ctrl.View.Hidden = false;
						}
						_blink_recirculation = false;
					} else 
					{
						foreach (ucRecirculationController ctrl in _recirculationList) {
							ctrl.View.setAlpha (1f);
							ctrl.View.Hidden = false;
						}
						_blink_recirculation = true;
					} 
				});
			_timer_recirculation.Fire ();
		}

		/// <summary>
		/// Hides each of the six recirculation views whose pass has no positive value: the plain
		/// set by Concentrate, the _per set by Permeate, with pass index equal to the view's digit
		/// minus one. Nothing here sets Hidden to false, so a view shown by blinking stays shown
		/// when its value is positive.
		/// </summary>
		public void blinkStopRecirculation()
		{
			try{
				
				if (_parent._Project.passList [0].RecirculationInfo.Concentrate <= 0) {
					_recirculation1.View.Hidden = true;
				}

				if (_parent._Project.passList [1].RecirculationInfo.Concentrate <= 0) {
					_recirculation2.View.Hidden = true;
				}

				if (_parent._Project.passList [2].RecirculationInfo.Concentrate <= 0) {
					_recirculation3.View.Hidden = true;
				}

				if (_parent._Project.passList [0].RecirculationInfo.Permeate <= 0) {
					_recirculation1_per.View.Hidden = true;
				}

				if (_parent._Project.passList [1].RecirculationInfo.Permeate <= 0) {
					_recirculation2_per.View.Hidden = true;
				}

				if (_parent._Project.passList [2].RecirculationInfo.Permeate <= 0) {
					_recirculation3_per.View.Hidden = true;
				}


				foreach (ucRecirculationController ctrl in _recirculationList) {
						
				}

				_timer_recirculation.Invalidate ();
				_timer_recirculation.Dispose();
				_timer_recirculation = null;
				_blink_recirculation = false;
			}catch{
			}
		}


		/// <summary>
		/// Returns a plain sum of BalancedPPM over seventeen species of the project's feed water,
		/// after calling startIonbanceCalculate on _parent._Project by reference with 0. The
		/// argument is used only for the first log line and is then replaced by
		/// _Project.FeedWaterSource, so the total does not depend on which source is passed; a null
		/// argument still throws at that log line.
		/// </summary>
		public double sumTDS(SoltaVo.CFeedWaterSource ws)
		{
			SoltaVo.QCalculate c = new SoltaVo.QCalculate ();
			c.startIonbanceCalculate (ref _parent._Project, 0);
			Console.WriteLine ("ws.WaterType.Name:" + (ws.WaterType.Name));
			double tds = 0;
			ws = _parent._Project.FeedWaterSource;
			tds += ws.WaterType.Na.BalancedPPM; 
			tds += ws.WaterType.NH4.BalancedPPM; 
			tds += ws.WaterType.K.BalancedPPM; 
			tds += ws.WaterType.Mg.BalancedPPM; 
			tds += ws.WaterType.Ca.BalancedPPM; 
			tds += ws.WaterType.Sr.BalancedPPM; 
			tds += ws.WaterType.Ba.BalancedPPM; 

			tds += ws.WaterType.F.BalancedPPM; 
			tds += ws.WaterType.Cl.BalancedPPM; 
			tds += ws.WaterType.SO4.BalancedPPM; 
			tds += ws.WaterType.NO3.BalancedPPM; 

			tds += ws.WaterType.CO3.BalancedPPM; 
			tds += ws.WaterType.HCO3.BalancedPPM; 

			// Species not listed in these additions contribute nothing to the total; adding one
			// means adding another line here.
			tds += ws.WaterType.B.BalancedPPM; 
			tds += ws.WaterType.Br.BalancedPPM; 
			tds += ws.WaterType.SiO2.BalancedPPM; 
			tds += ws.WaterType.Fe.BalancedPPM; 
			Console.WriteLine ("TDS:" + (tds.ToString()));
			return tds;
		}

	}
}
