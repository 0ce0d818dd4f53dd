/*
 * Lays out the canvas diagram for up to three passes, with one method per pass. Each drawPassN
 * adds to this.View a pump, up to eight stage views stacked from the top, a tank, a
 * chemical-injection marker and recirculation markers. Frames come from that pass's start X and
 * from offsets subtracted from the view's height. Stage counts, ERD type, dosing settings and
 * recirculation flows are read from _parent._Project, with each pass using its own passList entry.
 * The Y just below the lowest stage is kept in _concLineY1, _concLineY2 or _concLineY3. The
 * add-pass buttons are toggled so btnAddPass2 shows after drawPass1, btnAddPass3 after drawPass2,
 * and neither after drawPass3; each call then resets the view's width.
 */
using System;
using AppKit;
using CoreGraphics;
using Foundation;
using Newtonsoft.Json.Linq;
using SoltaVo;
using System.Linq;

namespace QuasaNor
{
	public partial class ucWPFCanvasController:NSViewController
	{
		/// <summary>
		/// Lays out pass 1 and also fills the feed-water label. It is the only method here that
		/// reads the ERD type, so the pump shift and the ERD view appear only for pass 1. passList
		/// must hold at least one entry. pass1StartX, pumpStartTop, allStageStartTop and
		/// _defaultMarginTop must already hold their offsets, since every frame below is derived
		/// from them and from the current view height.
		/// </summary>
		public void drawPass1(){
			
			// The focus field is put in the view hierarchy but given zero size and a Y of -100,
			// which lies outside the view's bounds.
			this.View.AddSubview(this._focusField);
			this._focusField.Frame = new CGRect(0, -100, 0, 0);

			// Vertical gap in points between one stacked stage view and the next.
			double margin = 20;
			float pass1Stage1Height = _ucStage1_1.View._loseHeight;
			nfloat lastGapFromTop = 0;

			// With pass 1 drawn, only the button for adding pass 2 is offered; drawPass2 and
			// drawPass3 change these two flags in turn.
			this.btnAddPass2.Hidden = false;
			this.btnAddPass3.Hidden = true;
			// Only this snapshot's height is used for the vertical offsets below, so widening the
			// view at the end of the method does not move anything already placed.
			CGRect viewFrame = this.View.Frame;

			double FeedWaterTemperature = 0;
			// The design temperature is taken as °C and passed through Q_Conversion.CtoF only when
			// the project's unit is not C. The result is rounded to two decimals either way.
			if (this._parent._Project.nowUnit.temperature == TempType.C)
			{
				FeedWaterTemperature = Math.Round(_parent._Project.DesignCondition.temperature, 2);
			}
			else
			{
				FeedWaterTemperature = Math.Round(Q_Conversion.CtoF(_parent._Project.DesignCondition.temperature), 2);
			}
			String tmpUnit = String.Empty;
			// The unit suffix is chosen by the same test as the value above, so the number and its
			// symbol match.
			if (_parent._Project.nowUnit.temperature == TempType.C)
			{
				tmpUnit = "°C";
			}
			else
			{
				tmpUnit = "°F";
			}

			double tds = this.sumTDS(this._parent._Project.FeedWaterSource);
			// Placeholder {5} puts _feedWaterTitle first. "##.##" prints at most two decimals with
			// no trailing zeros, so a TDS of 523.456 gives "<title> TDS : 523.46ppm @pH 7.5  T25
			// °C". The pH uses its default ToString.
			this.lblFeedInfo.StringValue =
				string.Format(
					"{5} TDS : {0}{1} @pH {2}  T{3} {4}",
					tds.ToString("##.##"),
					"ppm",
					this._parent._Project.DesignCondition.ph.ToString(),
					FeedWaterTemperature.ToString(),
					tmpUnit,
					this._feedWaterTitle
				);
			// Draw Feed Water
			this.View.AddSubview(this._pump1.View);
			this._pump1.View.Hidden = false;
			// Default pump frame: 222 points left of the stage column, on the pump row. With
			// pass1StartX = 400 it sits at X 178. The two ERD checks below replace this frame,
			// giving X 78 for a turbocharger and X 151 for an isobaric device.
			this._pump1.View.Frame = new CGRect(this.pass1StartX - 222, viewFrame.Height - this.pumpStartTop - this._defaultMarginTop, 118, 111);
			if (this._parent._Project.ERD.type == ERDType.TurboCharger)
			{
				this._pump1.View.Frame = new CGRect(this.pass1StartX - 222 - 100, viewFrame.Height - this.pumpStartTop - this._defaultMarginTop, 118, 111);
			}
			if (this._parent._Project.ERD.type == ERDType.Isobaric)
			{
				this._pump1.View.Frame = new CGRect(this.pass1StartX - 222 - 27, viewFrame.Height - this.pumpStartTop - this._defaultMarginTop, 118, 111);
			}

			// Pass1 Stage
			this.View.AddSubview(this._ucStage1_1.View);
			// Stage 1 is placed without any check, even if StageList is empty. Its Y is the view
			// height minus allStageStartTop and _defaultMarginTop, plus the stage's own
			// _loseHeight. lastGapFromTop then marks a point 30 below the lowest stage placed so
			// far.
			this._ucStage1_1.View.Frame = new CGRect(this.pass1StartX, viewFrame.Height - this.allStageStartTop - this._defaultMarginTop + _ucStage1_1.View._loseHeight, this._ucStage1_1.View.Frame.Width, this._ucStage1_1.View.Frame.Height);
			lastGapFromTop = this._ucStage1_1.View.Frame.Y - 30;

			// Each further stage goes below the earlier ones: its Y subtracts every earlier
			// stage's height plus the 20-point margin. Example: view height 800, allStageStartTop
			// 150, _defaultMarginTop 20, stage 1 height 100 and _loseHeight 0 put stage 2 at 800 -
			// 150 - 20 - 120 = 510.
			if (this._parent._Project.passList[0].StageList.Count > 1)
			{
				this.View.AddSubview(this._ucStage1_2.View);
				this._ucStage1_2.View.Frame = new CGRect(this.pass1StartX, viewFrame.Height - this.allStageStartTop - this._defaultMarginTop - ((double)this._ucStage1_1.View.Frame.Height + margin) + _ucStage1_2.View._loseHeight, this._ucStage1_2.View.Frame.Width, this._ucStage1_2.View.Frame.Height);
				lastGapFromTop = this._ucStage1_2.View.Frame.Y - 30;
			}
			if (this._parent._Project.passList[0].StageList.Count > 2)
			{
				this.View.AddSubview(this._ucStage1_3.View);
				this._ucStage1_3.View.Frame = new CGRect(this.pass1StartX, viewFrame.Height - this.allStageStartTop - this._defaultMarginTop - ((double)this._ucStage1_1.View.Frame.Height + margin) - ((double)this._ucStage1_2.View.Frame.Height + margin) + _ucStage1_3.View._loseHeight, this._ucStage1_3.View.Frame.Width, this._ucStage1_3.View.Frame.Height);
				lastGapFromTop = this._ucStage1_3.View.Frame.Y - 30;
			}
			if (this._parent._Project.passList[0].StageList.Count > 3)
			{
				this.View.AddSubview(this._ucStage1_4.View);
				this._ucStage1_4.View.Frame = new CGRect(this.pass1StartX, viewFrame.Height - this.allStageStartTop - this._defaultMarginTop - ((double)this._ucStage1_1.View.Frame.Height + margin) - ((double)this._ucStage1_2.View.Frame.Height + margin) - ((double)this._ucStage1_3.View.Frame.Height + margin) + _ucStage1_4.View._loseHeight, this._ucStage1_4.View.Frame.Width, this._ucStage1_4.View.Frame.Height);
				lastGapFromTop = this._ucStage1_4.View.Frame.Y - 30;
			}
			if (this._parent._Project.passList[0].StageList.Count > 4)
			{
				this.View.AddSubview(this._ucStage1_5.View);
				this._ucStage1_5.View.Frame = new CGRect(this.pass1StartX, viewFrame.Height - this.allStageStartTop - this._defaultMarginTop - ((double)this._ucStage1_1.View.Frame.Height + margin) - ((double)this._ucStage1_2.View.Frame.Height + margin) - ((double)this._ucStage1_3.View.Frame.Height + margin) - ((double)this._ucStage1_4.View.Frame.Height + margin) + _ucStage1_5.View._loseHeight, this._ucStage1_5.View.Frame.Width, this._ucStage1_5.View.Frame.Height);
				lastGapFromTop = this._ucStage1_5.View.Frame.Y - 30;
			}

			if (this._parent._Project.passList[0].StageList.Count > 5)
			{
				this.View.AddSubview(this._ucStage1_6.View);
				this._ucStage1_6.View.Frame = new CGRect(this.pass1StartX, viewFrame.Height - this.allStageStartTop - this._defaultMarginTop - ((double)this._ucStage1_1.View.Frame.Height + margin) - ((double)this._ucStage1_2.View.Frame.Height + margin) - ((double)this._ucStage1_3.View.Frame.Height + margin) - ((double)this._ucStage1_4.View.Frame.Height + margin) - ((double)this._ucStage1_5.View.Frame.Height + margin) + _ucStage1_6.View._loseHeight, this._ucStage1_6.View.Frame.Width, this._ucStage1_6.View.Frame.Height);
				lastGapFromTop = this._ucStage1_6.View.Frame.Y - 30;
			}

			if (this._parent._Project.passList[0].StageList.Count > 6)
			{
				this.View.AddSubview(this._ucStage1_7.View);
				this._ucStage1_7.View.Frame = new CGRect(this.pass1StartX, viewFrame.Height - this.allStageStartTop - this._defaultMarginTop - ((double)this._ucStage1_1.View.Frame.Height + margin) - ((double)this._ucStage1_2.View.Frame.Height + margin) - ((double)this._ucStage1_3.View.Frame.Height + margin) - ((double)this._ucStage1_4.View.Frame.Height + margin) - ((double)this._ucStage1_5.View.Frame.Height + margin) - ((double)this._ucStage1_6.View.Frame.Height + margin) + _ucStage1_7.View._loseHeight, this._ucStage1_7.View.Frame.Width, this._ucStage1_7.View.Frame.Height);
				lastGapFromTop = this._ucStage1_7.View.Frame.Y - 30;
			}

			// The chain ends with the eighth stage view, so a larger StageList count still draws
			// eight. Each branch overwrites lastGapFromTop, so after the chain it refers to the
			// last stage drawn.
			if (this._parent._Project.passList[0].StageList.Count > 7)
			{
				this.View.AddSubview(this._ucStage1_8.View);
				this._ucStage1_8.View.Frame = new CGRect(this.pass1StartX, viewFrame.Height - this.allStageStartTop - this._defaultMarginTop - ((double)this._ucStage1_1.View.Frame.Height + margin) - ((double)this._ucStage1_2.View.Frame.Height + margin) - ((double)this._ucStage1_3.View.Frame.Height + margin) - ((double)this._ucStage1_4.View.Frame.Height + margin) - ((double)this._ucStage1_5.View.Frame.Height + margin) - ((double)this._ucStage1_6.View.Frame.Height + margin) - ((double)this._ucStage1_7.View.Frame.Height + margin) + _ucStage1_8.View._loseHeight, this._ucStage1_8.View.Frame.Width, this._ucStage1_8.View.Frame.Height);
				lastGapFromTop = this._ucStage1_8.View.Frame.Y - 30;
			}

			// Tank 1
			this.View.AddSubview(this._ucTank1.View);
			// The tank sits 415 points right of the stage column, on the pump row, with the fixed
			// 90 by 112 size used by all three passes.
			this._ucTank1.View.Frame = new CGRect(this.pass1StartX + 415, viewFrame.Height - this.pumpStartTop - this._defaultMarginTop, 90, 112);

			//-----------------------------------------------

			// HP Pump 1

			this._pump1.View.setParent(_parent);


			// ERD
			if (this._parent._Project.ERD.type == ERDType.Isobaric)
			{
				// The isobaric ERD is placed at a fixed X of 230, 100 points below the lowest
				// stage for stage counts one to five. Its Y is read from the stage frames, so this
				// block must run after the stage placement above.
				this.View.AddSubview(this._erdIsobaric.View);
				double erdY = 0;
				double erdGap = 100;
				switch (_parent._Project.passList[0].StageList.Count)
				{
					case 1:
						erdY = this._ucStage1_1.View.Frame.Y - erdGap;
						break;
					case 2:
						erdY = this._ucStage1_2.View.Frame.Y - erdGap;
						break;
					case 3:
						erdY = this._ucStage1_3.View.Frame.Y - erdGap;
						break;
					case 4:
						erdY = this._ucStage1_4.View.Frame.Y - erdGap;
						break;
					case 5:
						erdY = this._ucStage1_5.View.Frame.Y - erdGap;
						break;
				}

				this._erdIsobaric.View.Frame = new CGRect(230,
				erdY,
					this._erdIsobaric.View.Frame.Width,
					this._erdIsobaric.View.Frame.Height);
			}
			// Same placement rule as the isobaric branch, but at a fixed X of 200. Both branches
			// test the same field, so a call adds at most one ERD view.
			if (this._parent._Project.ERD.type == ERDType.TurboCharger)
			{
				this.View.AddSubview(this._erdTurboCharger.View);
				double erdY = 0;
				double erdGap = 100;
				switch (_parent._Project.passList[0].StageList.Count)
				{
					case 1:
						erdY = this._ucStage1_1.View.Frame.Y - erdGap;
						break;
					case 2:
						erdY = this._ucStage1_2.View.Frame.Y - erdGap;
						break;
					case 3:
						erdY = this._ucStage1_3.View.Frame.Y - erdGap;
						break;
					case 4:
						erdY = this._ucStage1_4.View.Frame.Y - erdGap;
						break;
					case 5:
						erdY = this._ucStage1_5.View.Frame.Y - erdGap;
						break;
				}

				this._erdTurboCharger.View.Frame = new CGRect(
					200,
					erdY,
					this._erdTurboCharger.View.Frame.Width,
					this._erdTurboCharger.View.Frame.Height);
			}

			//-------------------------------------------------
			// Conc Line

			this._concLineY1 = lastGapFromTop;
			// Chemical Injection 1
			this.View.AddSubview(this._chemicalInjection1.View);
			// The dosing marker goes 130 points left of stage 1, at the view height minus 120. It
			// reads stage 1's frame, which must therefore already be set.
			this._chemicalInjection1.View.Frame = new CGRect(
				this._ucStage1_1.View.Frame.Left - 130,
				viewFrame.Height - 120,
				this._chemicalInjection1.View.Frame.Width,
				this._chemicalInjection1.View.Frame.Height);

			// Shown only when dosing is enabled and the target pH is positive, so a target of 0
			// counts as no dosing. setParent is called only when the marker is shown.
			if (this._parent._Project.passList[0].Chemical.useChemical == true &&
			this._parent._Project.passList[0].Chemical.TargetpH > 0)
			{

				this._chemicalInjection1.View.setParent(_parent);
				this._chemicalInjection1.View.Hidden = false;
			}
			else
			{
				this._chemicalInjection1.View.Hidden = true;
			}

			//-----------------------------------------------
			// PartialSplit 1
			this.View.AddSubview(this._partialSplit1.View);
			// The partial split sits 25 points left of stage 1, at the view height minus 115
			// rather than the injection marker's 120.
			this._partialSplit1.View.Frame = new CGRect(
				this._ucStage1_1.View.Frame.Left - 25,
				viewFrame.Height - 115,
				this._partialSplit1.View.Frame.Width,
				this._partialSplit1.View.Frame.Height);

			// SimpleSplit1
			this.View.AddSubview(this._simpleSplit1.View);
			// The simple split sits 5 points right of the tank's centre. With the tank at Left 815
			// and width 90, its X is 815 + 45 + 5 = 865.
			this._simpleSplit1.View.Frame = new CGRect(
				this._ucTank1.View.Frame.Left +
				this._ucTank1.View.Frame.Width / 2 + 5,
				viewFrame.Height - 115,
				this._simpleSplit1.View.Frame.Width,
				this._simpleSplit1.View.Frame.Height);

			// Recirculation 1 Per
			this.View.AddSubview(this._recirculation1_per.View);
			// The permeate recirculation marker sits 30 points left of the tank's centre, which is
			// 830 in the same example, on the split's row.
			this._recirculation1_per.View.Frame = new CGRect(
				this._ucTank1.View.Frame.Left +
				this._ucTank1.View.Frame.Width / 2 - 30,
				viewFrame.Height - 115,
				this._simpleSplit1.View.Frame.Width,
				this._simpleSplit1.View.Frame.Height);
			// Any positive permeate recirculation flow shows the marker; zero or a negative value
			// hides it. The console lines only record which branch ran.
			if (this._parent._Project.passList[0].RecirculationInfo.Permeate > 0)
			{
				this._recirculation1_per.View.Hidden = false;
				Console.WriteLine("recirculation1 per > 0");
			}
			else
			{
				this._recirculation1_per.View.Hidden = true;
				Console.WriteLine("recirculation1 per < 0");
			}
			// Recirculation 1
			this.View.AddSubview(this._recirculation1.View);
			// The concentrate recirculation marker is placed 195 points right of stage 1, at the
			// concentrate-line Y: 30 below the lowest stage drawn.
			this._recirculation1.View.Frame = new CGRect(
				this._ucStage1_1.View.Frame.Left + 195,
				this._concLineY1,
				this._recirculation1.View.Frame.Width,
				this._recirculation1.View.Frame.Height);
			// Same rule as the permeate marker, but driven by the concentrate recirculation flow.
			if (this._parent._Project.passList[0].RecirculationInfo.Concentrate > 0)
			{
				this._recirculation1.View.Hidden = false;
				Console.WriteLine("recirculation1 conc > 0");
			}
			else
			{
				this._recirculation1.View.Hidden = true;
				Console.WriteLine("recirculation1 conc < 0");
			}
			// Origin and height are kept. The width becomes btnAddPass2's right edge plus 10,
			// using the button's current frame.
			this.View.Frame = new CGRect(
				this.View.Frame.Left,
				this.View.Frame.Top,
				this.btnAddPass2.Frame.Left + this.btnAddPass2.Frame.Width + 10,
				this.View.Frame.Height);
		}
		/// <summary>
		/// Lays out pass 2 from pass2StartX using passList[1], which must exist. It places no ERD
		/// and sets no feed label. Its final step, with no line of its own, sets the view's width
		/// to tank 2's right edge plus 120 points.
		/// </summary>
		public void drawPass2()
		{
			double margin = 20;
			float pass1Stage1Height = _ucStage2_1.View._loseHeight;
			nfloat lastGapFromTop = 0;

			CGRect viewFrame = this.View.Frame;

			// Pass 2 is now drawn, so the pass-2 button is hidden and the pass-3 button offered.
			this.btnAddPass2.Hidden = true;
			this.btnAddPass3.Hidden = false;


			// Chemical Injection 2
			this.View.AddSubview(this._chemicalInjection2.View);
			// This placement reads stage 2_1's frame before that stage is moved below, so it uses
			// whatever frame the view held until then. The block after the stages places the
			// marker again from the stage's new position.
			this._chemicalInjection2.View.Frame = new CGRect(
				this._ucStage2_1.View.Frame.Left - 130,
				viewFrame.Height - 120,
				this._chemicalInjection2.View.Frame.Width,
				this._chemicalInjection2.View.Frame.Height);
			this._chemicalInjection2.View.Hidden = false;
			// Pump 2
			this.View.AddSubview(this._pump2.View);
			// Pump 2 uses the same -222 offset as pass 1's default, with no ERD shift.
			this._pump2.View.Frame = new CGRect(this.pass2StartX - 222, viewFrame.Height - this.pumpStartTop - this._defaultMarginTop, 118, 111);

			// Pass2 Stage
			this.View.AddSubview(this._ucStage2_1.View);
			// Stages are stacked with the same formula as in drawPass1, starting at pass2StartX
			// and stopping after eight.
			this._ucStage2_1.View.Frame = new CGRect(this.pass2StartX, viewFrame.Height - this.allStageStartTop - this._defaultMarginTop + _ucStage2_1.View._loseHeight, this._ucStage2_1.View.Frame.Width, this._ucStage2_1.View.Frame.Height);
			lastGapFromTop = this._ucStage2_1.View.Frame.Y - 30;

			if (this._parent._Project.passList[1].StageList.Count > 1)
			{
				this.View.AddSubview(this._ucStage2_2.View);
				this._ucStage2_2.View.Frame = new CGRect(this.pass2StartX, viewFrame.Height - this.allStageStartTop - this._defaultMarginTop - ((double)this._ucStage2_1.View.Frame.Height + margin) + _ucStage2_2.View._loseHeight, this._ucStage2_2.View.Frame.Width, this._ucStage2_2.View.Frame.Height);
				lastGapFromTop = this._ucStage2_2.View.Frame.Y - 30;
			}
			if (this._parent._Project.passList[1].StageList.Count > 2)
			{
				this.View.AddSubview(this._ucStage2_3.View);
				this._ucStage2_3.View.Frame = new CGRect(this.pass2StartX, viewFrame.Height - this.allStageStartTop - this._defaultMarginTop - ((double)this._ucStage2_1.View.Frame.Height + margin) - ((double)this._ucStage2_2.View.Frame.Height + margin) + _ucStage2_3.View._loseHeight, this._ucStage2_3.View.Frame.Width, this._ucStage2_3.View.Frame.Height);
				lastGapFromTop = this._ucStage2_3.View.Frame.Y - 30;
			}
			if (this._parent._Project.passList[1].StageList.Count > 3)
			{
				this.View.AddSubview(this._ucStage2_4.View);
				this._ucStage2_4.View.Frame = new CGRect(this.pass2StartX, viewFrame.Height - this.allStageStartTop - this._defaultMarginTop - ((double)this._ucStage2_1.View.Frame.Height + margin) - ((double)this._ucStage2_2.View.Frame.Height + margin) - ((double)this._ucStage2_3.View.Frame.Height + margin) + _ucStage2_4.View._loseHeight, this._ucStage2_4.View.Frame.Width, this._ucStage2_4.View.Frame.Height);
				lastGapFromTop = this._ucStage2_4.View.Frame.Y - 30;
			}
			if (this._parent._Project.passList[1].StageList.Count > 4)
			{
				this.View.AddSubview(this._ucStage2_5.View);
				this._ucStage2_5.View.Frame = new CGRect(this.pass2StartX, viewFrame.Height - this.allStageStartTop - this._defaultMarginTop - ((double)this._ucStage2_1.View.Frame.Height + margin) - ((double)this._ucStage2_2.View.Frame.Height + margin) - ((double)this._ucStage2_3.View.Frame.Height + margin) - ((double)this._ucStage2_4.View.Frame.Height + margin) + _ucStage2_5.View._loseHeight, this._ucStage2_5.View.Frame.Width, this._ucStage2_5.View.Frame.Height);
				lastGapFromTop = this._ucStage2_5.View.Frame.Y - 30;
			}

			if (this._parent._Project.passList[1].StageList.Count > 5)
			{
				this.View.AddSubview(this._ucStage2_6.View);
				this._ucStage2_6.View.Frame = new CGRect(this.pass2StartX, viewFrame.Height - this.allStageStartTop - this._defaultMarginTop - ((double)this._ucStage2_1.View.Frame.Height + margin) - ((double)this._ucStage2_2.View.Frame.Height + margin) - ((double)this._ucStage2_3.View.Frame.Height + margin) - ((double)this._ucStage2_4.View.Frame.Height + margin) - ((double)this._ucStage2_5.View.Frame.Height + margin) + _ucStage2_6.View._loseHeight, this._ucStage2_6.View.Frame.Width, this._ucStage2_6.View.Frame.Height);
				lastGapFromTop = this._ucStage2_6.View.Frame.Y - 30;
			}

			if (this._parent._Project.passList[1].StageList.Count > 6)
			{
				this.View.AddSubview(this._ucStage2_7.View);
				this._ucStage2_7.View.Frame = new CGRect(this.pass2StartX, viewFrame.Height - this.allStageStartTop - this._defaultMarginTop - ((double)this._ucStage2_1.View.Frame.Height + margin) - ((double)this._ucStage2_2.View.Frame.Height + margin) - ((double)this._ucStage2_3.View.Frame.Height + margin) - ((double)this._ucStage2_4.View.Frame.Height + margin) - ((double)this._ucStage2_5.View.Frame.Height + margin) - ((double)this._ucStage2_6.View.Frame.Height + margin) + _ucStage2_7.View._loseHeight, this._ucStage2_7.View.Frame.Width, this._ucStage2_7.View.Frame.Height);
				lastGapFromTop = this._ucStage2_7.View.Frame.Y - 30;
			}

			if (this._parent._Project.passList[1].StageList.Count > 7)
			{
				this.View.AddSubview(this._ucStage2_8.View);
				this._ucStage2_8.View.Frame = new CGRect(this.pass2StartX, viewFrame.Height - this.allStageStartTop - this._defaultMarginTop - ((double)this._ucStage2_1.View.Frame.Height + margin) - ((double)this._ucStage2_2.View.Frame.Height + margin) - ((double)this._ucStage2_3.View.Frame.Height + margin) - ((double)this._ucStage2_4.View.Frame.Height + margin) - ((double)this._ucStage2_5.View.Frame.Height + margin) - ((double)this._ucStage2_6.View.Frame.Height + margin) - ((double)this._ucStage2_7.View.Frame.Height + margin) + _ucStage2_8.View._loseHeight, this._ucStage2_8.View.Frame.Width, this._ucStage2_8.View.Frame.Height);
				lastGapFromTop = this._ucStage2_8.View.Frame.Y - 30;
			}

			// Tank 2
			this.View.AddSubview(this._ucTank2.View);
			// Tank 2 sits 415 points right of pass2StartX. Its frame also sets the split and
			// permeate-marker positions and the final view width.
			this._ucTank2.View.Frame = new CGRect(this.pass2StartX + 415, viewFrame.Height - this.pumpStartTop - this._defaultMarginTop, 90, 112);

			//-----------------------------------------------

			// HP Pump 2

			this._pump2.View.setParent(_parent);
			//-----------------------------------------------
			// Conc Line


			this._concLineY2 = lastGapFromTop;

			// Chemical Injection 2
			this.View.AddSubview(this._chemicalInjection2.View);
			// Second placement, now using stage 2_1's updated Left; a stage at X 900 puts the
			// marker at X 770.
			this._chemicalInjection2.View.Frame = new CGRect(
				this._ucStage2_1.View.Frame.Left - 130,
				viewFrame.Height - 120,
				this._chemicalInjection2.View.Frame.Width,
				this._chemicalInjection2.View.Frame.Height);

			// As in pass 1, the dosing marker is hidden when no chemical is dosed; otherwise it
			// stays visible as set above.
			if (this._parent._Project.passList[1].Chemical.useChemical == true &&
			this._parent._Project.passList[1].Chemical.TargetpH > 0)
			{

				this._chemicalInjection2.View.setParent(_parent);
			}
			else
			{
				this._chemicalInjection2.View.Hidden = true;
			}

			//-----------------------------------------------
			// PartialSplit 2
			this.View.AddSubview(this._partialSplit2.View);
			// Partial split for pass 2, using the same offsets from stage 1 as pass 1.
			this._partialSplit2.View.Frame = new CGRect(
				this._ucStage2_1.View.Frame.Left - 25,
				viewFrame.Height - 115,
				this._partialSplit2.View.Frame.Width,
				this._partialSplit2.View.Frame.Height);

			// SimpleSplit2
			this.View.AddSubview(this._simpleSplit2.View);
			// Tank centre plus 5, as in pass 1.
			this._simpleSplit2.View.Frame = new CGRect(
				this._ucTank2.View.Frame.Left +
				this._ucTank2.View.Frame.Width / 2 + 5,
				viewFrame.Height - 115,
				this._simpleSplit2.View.Frame.Width,
				this._simpleSplit2.View.Frame.Height);

			// Recirculation 2 Per
			this.View.AddSubview(this._recirculation2_per.View);
			// Tank centre minus 30, sized from this marker's own frame.
			this._recirculation2_per.View.Frame = new CGRect(
				this._ucTank2.View.Frame.Left +
				this._ucTank2.View.Frame.Width / 2 - 30,
				viewFrame.Height - 115,
				this._recirculation2_per.View.Frame.Width,
				this._recirculation2_per.View.Frame.Height);

			// Recirculation 2
			this.View.AddSubview(this._recirculation2.View);
			// Y is _concLineY2, taken just above from the lowest pass-2 stage placed.
			this._recirculation2.View.Frame = new CGRect(
				this._ucStage2_1.View.Frame.Left + 195,
				this._concLineY2,
				this._recirculation2.View.Frame.Width,
				this._recirculation2.View.Frame.Height);
			//-----------------------------------------------

			this.View.Frame = new CGRect(
				this.View.Frame.Left,
				this.View.Frame.Top,
				this._ucTank2.View.Frame.Left + this._ucTank2.View.Frame.Width + 120,
				this.View.Frame.Height);
		}
		/// <summary>
		/// Lays out pass 3 from pass3StartX using passList[2], which must exist. The steps follow
		/// drawPass2 but add no split markers, and both add-pass buttons are hidden. The final
		/// step, with no line of its own, sets the view's width to tank 3's right edge plus 10
		/// points.
		/// </summary>
		public void drawPass3()
		{
			double margin = 20;
			float pass1Stage1Height = _ucStage3_1.View._loseHeight;
			nfloat lastGapFromTop = 0;

			this.btnAddPass2.Hidden = true;
			this.btnAddPass3.Hidden = true;

			CGRect viewFrame = this.View.Frame;
			// Chemical Injection 3
			this.View.AddSubview(this._chemicalInjection3.View);
			// As in drawPass2, this first frame reads stage 3_1 before that stage is moved. The
			// block after the stages places the marker again from the stage's updated Left.
			this._chemicalInjection3.View.Frame = new CGRect(
				this._ucStage3_1.View.Frame.Left - 130,
				viewFrame.Height - 120,
				this._chemicalInjection3.View.Frame.Width,
				this._chemicalInjection3.View.Frame.Height);
			// Shown here so the dosing check after the stages only needs to hide the marker.
			this._chemicalInjection3.View.Hidden = false;
			// Pump 3
			this.View.AddSubview(this._pump3.View);
			// Pump 3 sits 222 points left of pass3StartX on the shared pump row.
			this._pump3.View.Frame = new CGRect(this.pass3StartX - 222, viewFrame.Height - this.pumpStartTop - this._defaultMarginTop, 118, 111);

			// Pass3 Stage
			this.View.AddSubview(this._ucStage3_1.View);
			// Same stacking formula as the other passes, from pass3StartX and
			// passList[2].StageList.
			this._ucStage3_1.View.Frame = new CGRect(this.pass3StartX, viewFrame.Height - this.allStageStartTop - this._defaultMarginTop + _ucStage3_1.View._loseHeight, this._ucStage3_1.View.Frame.Width, this._ucStage3_1.View.Frame.Height);
			lastGapFromTop = this._ucStage3_1.View.Frame.Y - 30;

			if (this._parent._Project.passList[2].StageList.Count > 1)
			{
				this.View.AddSubview(this._ucStage3_2.View);
				this._ucStage3_2.View.Frame = new CGRect(this.pass3StartX, viewFrame.Height - this.allStageStartTop - this._defaultMarginTop - ((double)this._ucStage3_1.View.Frame.Height + margin) + _ucStage3_2.View._loseHeight, this._ucStage3_2.View.Frame.Width, this._ucStage3_2.View.Frame.Height);
				lastGapFromTop = this._ucStage3_2.View.Frame.Y - 30;
			}
			if (this._parent._Project.passList[2].StageList.Count > 2)
			{
				this.View.AddSubview(this._ucStage3_3.View);
				this._ucStage3_3.View.Frame = new CGRect(this.pass3StartX, viewFrame.Height - this.allStageStartTop - this._defaultMarginTop - ((double)this._ucStage3_1.View.Frame.Height + margin) - ((double)this._ucStage3_2.View.Frame.Height + margin) + _ucStage3_3.View._loseHeight, this._ucStage3_3.View.Frame.Width, this._ucStage3_3.View.Frame.Height);
				lastGapFromTop = this._ucStage3_3.View.Frame.Y - 30;
			}
			if (this._parent._Project.passList[2].StageList.Count > 3)
			{
				this.View.AddSubview(this._ucStage3_4.View);
				this._ucStage3_4.View.Frame = new CGRect(this.pass3StartX, viewFrame.Height - this.allStageStartTop - this._defaultMarginTop - ((double)this._ucStage3_1.View.Frame.Height + margin) - ((double)this._ucStage3_2.View.Frame.Height + margin) - ((double)this._ucStage3_3.View.Frame.Height + margin) + _ucStage3_4.View._loseHeight, this._ucStage3_4.View.Frame.Width, this._ucStage3_4.View.Frame.Height);
				lastGapFromTop = this._ucStage3_4.View.Frame.Y - 30;
			}
			if (this._parent._Project.passList[2].StageList.Count > 4)
			{
				this.View.AddSubview(this._ucStage3_5.View);
				this._ucStage3_5.View.Frame = new CGRect(this.pass3StartX, viewFrame.Height - this.allStageStartTop - this._defaultMarginTop - ((double)this._ucStage3_1.View.Frame.Height + margin) - ((double)this._ucStage3_2.View.Frame.Height + margin) - ((double)this._ucStage3_3.View.Frame.Height + margin) - ((double)this._ucStage3_4.View.Frame.Height + margin) + _ucStage3_5.View._loseHeight, this._ucStage3_5.View.Frame.Width, this._ucStage3_5.View.Frame.Height);
				lastGapFromTop = this._ucStage3_5.View.Frame.Y - 30;
			}

			if (this._parent._Project.passList[2].StageList.Count > 5)
			{
				this.View.AddSubview(this._ucStage3_6.View);
				this._ucStage3_6.View.Frame = new CGRect(this.pass3StartX, viewFrame.Height - this.allStageStartTop - this._defaultMarginTop - ((double)this._ucStage3_1.View.Frame.Height + margin) - ((double)this._ucStage3_2.View.Frame.Height + margin) - ((double)this._ucStage3_3.View.Frame.Height + margin) - ((double)this._ucStage3_4.View.Frame.Height + margin) - ((double)this._ucStage3_5.View.Frame.Height + margin) + _ucStage3_6.View._loseHeight, this._ucStage3_6.View.Frame.Width, this._ucStage3_6.View.Frame.Height);
				lastGapFromTop = this._ucStage3_6.View.Frame.Y - 30;
			}

			if (this._parent._Project.passList[2].StageList.Count > 6)
			{
				this.View.AddSubview(this._ucStage3_7.View);
				this._ucStage3_7.View.Frame = new CGRect(this.pass3StartX, viewFrame.Height - this.allStageStartTop - this._defaultMarginTop - ((double)this._ucStage3_1.View.Frame.Height + margin) - ((double)this._ucStage3_2.View.Frame.Height + margin) - ((double)this._ucStage3_3.View.Frame.Height + margin) - ((double)this._ucStage3_4.View.Frame.Height + margin) - ((double)this._ucStage3_5.View.Frame.Height + margin) - ((double)this._ucStage3_6.View.Frame.Height + margin) + _ucStage3_7.View._loseHeight, this._ucStage3_7.View.Frame.Width, this._ucStage3_7.View.Frame.Height);
				lastGapFromTop = this._ucStage3_7.View.Frame.Y - 30;
			}

			if (this._parent._Project.passList[2].StageList.Count > 7)
			{
				this.View.AddSubview(this._ucStage3_8.View);
				this._ucStage3_8.View.Frame = new CGRect(this.pass3StartX, viewFrame.Height - this.allStageStartTop - this._defaultMarginTop - ((double)this._ucStage3_1.View.Frame.Height + margin) - ((double)this._ucStage3_2.View.Frame.Height + margin) - ((double)this._ucStage3_3.View.Frame.Height + margin) - ((double)this._ucStage3_4.View.Frame.Height + margin) - ((double)this._ucStage3_5.View.Frame.Height + margin) - ((double)this._ucStage3_6.View.Frame.Height + margin) - ((double)this._ucStage3_7.View.Frame.Height + margin) + _ucStage3_8.View._loseHeight, this._ucStage3_8.View.Frame.Width, this._ucStage3_8.View.Frame.Height);
				lastGapFromTop = this._ucStage3_8.View.Frame.Y - 30;
			}

			// Tank 3
			this.View.AddSubview(this._ucTank3.View);
			// Tank 3 at pass3StartX + 415; its frame places the permeate marker and sets the final
			// width.
			this._ucTank3.View.Frame = new CGRect(this.pass3StartX + 415, viewFrame.Height - this.pumpStartTop - this._defaultMarginTop, 90, 112);

			//-----------------------------------------------

			// HP Pump 3

			this._pump3.View.setParent(_parent);


			//-----------------------------------------------
			// Conc Line


			this._concLineY3 = lastGapFromTop;

			// Chemical Injection 3
			this.View.AddSubview(this._chemicalInjection3.View);
			// Placed again from stage 3_1's updated Left, 130 points to its left.
			this._chemicalInjection3.View.Frame = new CGRect(
				this._ucStage3_1.View.Frame.Left - 130,
				viewFrame.Height - 120,
				this._chemicalInjection3.View.Frame.Width,
				this._chemicalInjection3.View.Frame.Height);

			// Hides the marker unless dosing is enabled with a positive target pH; setParent runs
			// only in the shown case.
			if (this._parent._Project.passList[2].Chemical.useChemical == true &&
			this._parent._Project.passList[2].Chemical.TargetpH > 0)
			{

				this._chemicalInjection3.View.setParent(_parent);
			}
			else
			{
				this._chemicalInjection3.View.Hidden = true;
			}
			//-----------------------------------------------

			// Recirculation 3 Per
			this.View.AddSubview(this._recirculation3_per.View);
			// Tank 3's centre minus 30, on the row at the view height minus 115.
			this._recirculation3_per.View.Frame = new CGRect(
				this._ucTank3.View.Frame.Left +
				this._ucTank3.View.Frame.Width / 2 - 30,
				viewFrame.Height - 115,
				this._recirculation3_per.View.Frame.Width,
				this._recirculation3_per.View.Frame.Height);

			// Recirculation 3
			this.View.AddSubview(this._recirculation3.View);
			// 195 points right of stage 3_1, at _concLineY3, which lies 30 below the lowest pass-3
			// stage.
			this._recirculation3.View.Frame = new CGRect(
				this._ucStage3_1.View.Frame.Left + 195,
				this._concLineY3,
				this._recirculation3.View.Frame.Width,
				this._recirculation3.View.Frame.Height);
			//-----------------------------------------------

			this.View.Frame = new CGRect(
				this.View.Frame.Left,
				this.View.Frame.Top,
				this._ucTank3.View.Frame.Left + this._ucTank3.View.Frame.Width + 10,
				this.View.Frame.Height);
		}
	}
}
