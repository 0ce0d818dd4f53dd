/*
 * Redraws the plant's process-flow piping on every call. It clears the drawing context and strokes
 * the feed, concentrate, permeate-split and recirculation lines as Core Graphics paths, then
 * places the arrow and value-label subviews beside those lines. Every coordinate comes from the
 * current frames of the tank, stage, pump and energy-recovery views, so those views must already
 * be laid out before the call. The project held by _parent decides what appears: raw-water
 * blending, each pass's stage count, the ERD type, split values and recirculation targets. Pass 1
 * is drawn on every call, while passes 2 and 3 are drawn only when their usePass flag is set. Any
 * exception stops the drawing and is shown in a message box with the last step marker reached.
 */
using System;
using AppKit;
using CoreGraphics;
using Foundation;
using SoltaVo;
using QuasaNor.WPF;
using static SoltaVo.Q_Conversion;
using ValueType = SoltaVo.ValueType;

namespace QuasaNor
{
	public partial class ucWPFCanvasController : NSViewController
	{
		
		/// <summary>
		/// Each path is added to the context and then drawn at once, because CGContext.DrawPath
		/// consumes the current path. A DrawPath call therefore paints only what was added since
		/// the previous draw. Labels and arrow views are repositioned from the live frames on every
		/// call, so calling this again after a layout change moves them to match. The method reads
		/// passList[0], [1] and [2] without checking, so the list needs at least three entries. A
		/// shorter list throws, and the throw ends in the catch.
		/// </summary>
		void drawAllLines()
		{

			// The frame is read once. Its Height anchors the fixed feed header at Height − 130
			// (470 for a 600-point-high view), and its rectangle is what gets cleared.
			CGRect FrameSize = View.Frame;
			// Pos holds a step marker that the catch appends to the error text. It starts at 1,
			// becomes 2 after the clear and 3 once the first path is added. A message ending in
			// step:1 therefore means the failure came while getting or preparing the context.
			String Pos = "1";

			try
			{
				// Every path below is drawn into the context returned by the view's getContext
				// extension, so all later drawing depends on this call succeeding.
				CGContext currentContext = View.getContext();
				// Resetting the text matrix to identity drops any text transform left on the
				// context by earlier drawing.
				currentContext.TextMatrix = CGAffineTransform.MakeIdentity();
				// 그림을 자우기

				// Clear
				currentContext.ClearRect(FrameSize);
				// Clearing succeeded. Until the first path is added, a failure reports step 2.
				Pos = "2";
				

				/* 배경색 선택 */


				NSColor backgroundColor = NSColor.FromRgba(0, 0, 0, 0);


				// Set() applies the zero-alpha color to both fill and stroke of the current AppKit
				// graphics context. Later SetStroke calls replace only the stroke, so the fill
				// stays clear and the FillStroke draws leave just the outline visible when this
				// context is the current one.
				backgroundColor.Set();




				/* 라인 두께 및 칼라 선정 */

				currentContext.SetLineWidth(4);
				// The blue stroke (RGB 0, 197, 246) is used for feed and permeate piping. It
				// remains the stroke color until a later SetStroke replaces it, so the order of
				// color calls and path draws decides the color of each line.
				NSColor blueColorSelect = NSColor.FromRgb(0, 197, 246);

				// All lines share the 4-point width set just above. Only the stroke color changes
				// between groups.
				blueColorSelect.SetStroke();

				CGPath line1;
				CGPath pLine;
				// The raw-water blending line is drawn only for a value above zero. Zero or a
				// negative value draws nothing, and the label and arrow are taken out of the view.
				lbl_RawWaterBlending.RemoveFromSuperview();
				pass1_rawWaterBlending.View.RemoveFromSuperview();
				if (_parent._Project.RawWaterBlending > 0)
				{
                    //raw Water Blending

                    pLine = new CGPath();

                    // The bypass path runs along y = Height − 18 from x = 18 to the horizontal
                    // center of tank 1, then turns to 20 points short of the tank's far edge (Top
                    // + Height − 20, with Top equal to Y). For example, tank Left 300 and Width 80
                    // put the vertical leg at x = 340.
                    pLine.AddLines(new CGPoint[]{
                            new CGPoint(18, FrameSize.Height - 18),
                            new CGPoint(_ucTank1.View.Frame.Left + _ucTank1.View.Frame.Width / 2, FrameSize.Height - 18),
                            new CGPoint(_ucTank1.View.Frame.Left + _ucTank1.View.Frame.Width / 2, _ucTank1.View.Frame.Top + _ucTank1.View.Frame.Height - 20)
                    });
                    // A failure after this point reports step 3. Later assignments of the same
                    // value leave the marker unchanged.
                    Pos = "3";
                    currentContext.AddPath(pLine);
					// FillStroke strokes the open three-point path in blue. Its fill uses the
					// clear fill color.
					currentContext.DrawPath(CGPathDrawingMode.FillStroke);
					View.AddSubview(pass1_rawWaterBlending.View);

					// The blending arrow uses pass1_arrowRight1's size and sits at half of tank
					// 1's left edge plus 100. Tank Left 300 gives x = 250. Its origin at Height −
					// 22 is 4 points off the line's y of Height − 18.
					pass1_rawWaterBlending.View.Frame = new CGRect(_ucTank1.View.Frame.Left / 2 + 100, FrameSize.Height - 22, pass1_arrowRight1.View.Frame.Width, pass1_arrowRight1.View.Frame.Height);
					View.AddSubview(lbl_RawWaterBlending);
					// A percent value is shown as stored with a % sign. Any other value type is
					// converted by flowChangeForPrint for the project's current flow unit and
					// followed directly by the unit text from flowConvert.
					if (_parent._Project.RawWaterBlendingType == ValueType.percent)
					{
						lbl_RawWaterBlending.StringValue = _parent._Project.RawWaterBlending + "%";
					}
					else
					{
						lbl_RawWaterBlending.StringValue = flowChangeForPrint(_parent._Project.RawWaterBlending,_parent._Project.nowUnit.Flow,false) + flowConvert(_parent._Project.nowUnit.Flow);
					}
					// The label is borderless and not editable. Its only input path in this code
					// is the mousedown event wired just below.
					lbl_RawWaterBlending.Bordered = false;
					lbl_RawWaterBlending.Editable = false;
					// The handler is detached before it is attached again, so the label keeps a
					// single subscription across redraws.
					lbl_RawWaterBlending.mousedown -= Lbl_RawWaterBlending_mousedown;
					lbl_RawWaterBlending.mousedown += Lbl_RawWaterBlending_mousedown;
					// The label sits 3 points right of the bypass line's vertical leg, at Height −
					// 32, which is 14 points off the horizontal run at Height − 18. It is 100 × 20
					// points.
					lbl_RawWaterBlending.Frame = new CGRect(_ucTank1.View.Frame.Left + _ucTank1.View.Frame.Width / 2 + 3, FrameSize.Height - 32, 100, 20);

				}


				/* pass 1 */
				// 상단 박스
				line1 = new CGPath();
				// The pass 1 feed path runs along x = 18 from Height − 10 to the fixed header at
				// Height − 130, then right to x = 800. Lines of later stages, passes and ERDs end
				// or start on this same y, which is what joins them to the header on screen.
				line1.AddLines(new CGPoint[]{
						new CGPoint(18, FrameSize.Height - 10),
						new CGPoint(18, FrameSize.Height - 130),	// 높이 고정
						new CGPoint(800, FrameSize.Height - 130)
		   });
				// Step marker 3 is set again. It is the same value as in the blending branch, so
				// either route reports 3 from here on.
				Pos = "3";
				currentContext.AddPath(line1);
				currentContext.DrawPath(CGPathDrawingMode.FillStroke);

				
				View.AddSubview(pass1_arrowRight1.View);
				// The inlet arrow is 100 points left of pass 1 stage 1. It is centered on the
				// header by subtracting half its own height, so a 20-point arrow gets y = Height −
				// 140.
				pass1_arrowRight1.View.Frame = new CGRect(
						_ucStage1_1.View.Frame.Left - 100,
						FrameSize.Height - 130 - pass1_arrowRight1.View.Frame.Height / 2,
						pass1_arrowRight1.View.Frame.Width,
						pass1_arrowRight1.View.Frame.Height);
				// With a turbocharger ERD the inlet arrow is hidden. This method assigns Hidden
				// only in this branch.
				if (_parent._Project.ERD.type == ERDType.TurboCharger)
				{
					pass1_arrowRight1.View.Hidden = true;
				}

				View.AddSubview(pass1_arrowRight2.View);
				// The outlet arrow starts 30 points inside stage 1's right edge and is centered on
				// the header in the same way as the inlet arrow.
				pass1_arrowRight2.View.Frame = new CGRect(
						_ucStage1_1.View.Frame.Left + _ucStage1_1.View.Frame.Width - 30,
						FrameSize.Height - 130 - pass1_arrowRight2.View.Frame.Height / 2,
						pass1_arrowRight2.View.Frame.Width,
						pass1_arrowRight2.View.Frame.Height);

				View.AddSubview(pass1_concArrow_stage1.View);
				// The stage 1 concentrate arrow sits at the stage's Left + 190 and at its Y − 18,
				// so it follows the stage view whenever that view's frame moves.
				pass1_concArrow_stage1.View.Frame = new CGRect(
						_ucStage1_1.View.Frame.Left + 190,
						_ucStage1_1.View.Frame.Y - 18,
						pass1_concArrow_stage1.View.Frame.Width,
						pass1_concArrow_stage1.View.Frame.Height);


				// Each further stage has its own block guarded by StageList.Count > k, which draws
				// the connector for stage k + 1. Blocks exist for stages 2 to 8. A single-stage
				// pass skips all of them, and a pass with more than 8 stages gets connectors for
				// the first 8 only.
				if (_parent._Project.passList[0].StageList.Count > 1)
				{
					// The connector starts 50 points inside the stage's far edge: Y + Height − 50.
					// For example, Y 200 and Height 150 give 300.
					double pass1_topArrow_2_Y1 = _ucStage1_2.View.Frame.Y + _ucStage1_2.View.Frame.Height - 50;

					CGPath pass1_topArrow_2_line1 = new CGPath();
					// The path runs from 80 points inside the stage's right edge to 20 points past
					// it, then turns to the header at Height − 130. That joins this stage's output
					// to the pass's shared header line.
					pass1_topArrow_2_line1.AddLines(new CGPoint[]{
							new CGPoint(_ucStage1_2.View.Frame.Left + _ucStage1_2.View.Frame.Width - 80, pass1_topArrow_2_Y1),
							new CGPoint(_ucStage1_2.View.Frame.Left + _ucStage1_2.View.Frame.Width + 20, pass1_topArrow_2_Y1),
							new CGPoint(_ucStage1_2.View.Frame.Left + _ucStage1_2.View.Frame.Width + 20, FrameSize.Height - 130)   // 화면 맨 중간으로 내림
					   });
					// The connector is drawn right away in the blue stroke still in effect.
					currentContext.AddPath(pass1_topArrow_2_line1);
					currentContext.DrawPath(CGPathDrawingMode.FillStroke);
					
					View.AddSubview(pass1_arrowtop_stage2.View);
					// The top arrow is centered on the connector's vertical leg: Right + 20 minus
					// half the arrow's width. Its y is 10 past the connector's start.
					pass1_arrowtop_stage2.View.Frame = new CGRect(
							_ucStage1_2.View.Frame.Left + _ucStage1_2.View.Frame.Width + 20 - pass1_arrowtop_stage2.View.Frame.Width / 2,
							pass1_topArrow_2_Y1 + 10,
							pass1_arrowtop_stage2.View.Frame.Width,
							pass1_arrowtop_stage2.View.Frame.Height);

					View.AddSubview(pass1_concArrow_stage2.View);
					// Stage 2's concentrate arrow reuses stage 1's x (X + 190) and the stage 1
					// arrow's size, so a pass's concentrate arrows line up in one column at
					// different heights. X and Left are the same value on CGRect, so the mixed use
					// in these frames is equivalent.
					pass1_concArrow_stage2.View.Frame = new CGRect(
							_ucStage1_1.View.Frame.X + 190,
							_ucStage1_2.View.Frame.Y-18,
							pass1_concArrow_stage1.View.Frame.Width,
							pass1_concArrow_stage1.View.Frame.Height);
				}

				// Stage 3 has the same shape as stage 2, built from stage 3's frame. The offsets
				// of 80, 20 and 50 stay the same.
				if (_parent._Project.passList[0].StageList.Count > 2)
				{
					double pass1_topArrow_3_Y1 = _ucStage1_3.View.Frame.Y + _ucStage1_3.View.Frame.Height - 50;

					CGPath pass1_topArrow_3_line1 = new CGPath();
					pass1_topArrow_3_line1.AddLines(new CGPoint[]{
							new CGPoint(_ucStage1_3.View.Frame.Left + _ucStage1_3.View.Frame.Width - 80, pass1_topArrow_3_Y1),
							new CGPoint(_ucStage1_3.View.Frame.Left + _ucStage1_3.View.Frame.Width + 20, pass1_topArrow_3_Y1),
							new CGPoint(_ucStage1_3.View.Frame.Left + _ucStage1_3.View.Frame.Width + 20, FrameSize.Height - 130)
					});
					currentContext.AddPath(pass1_topArrow_3_line1);
					currentContext.DrawPath(CGPathDrawingMode.FillStroke);
					
					View.AddSubview(pass1_arrowtop_stage3.View);
					// The x is computed from stage 2's frame, not stage 3's, so the arrow shares
					// stage 2's column. Only its y follows stage 3.
					pass1_arrowtop_stage3.View.Frame = new CGRect(
							_ucStage1_2.View.Frame.Left + _ucStage1_2.View.Frame.Width + 20 - pass1_arrowtop_stage3.View.Frame.Width / 2,
							pass1_topArrow_3_Y1 + 10,
							pass1_arrowtop_stage3.View.Frame.Width,
							pass1_arrowtop_stage3.View.Frame.Height);
					View.AddSubview(pass1_concArrow_stage3.View);
					// The concentrate arrow keeps the common column at stage 1's X + 190 and takes
					// its height from stage 3's Y − 18.
					pass1_concArrow_stage3.View.Frame = new CGRect(
							_ucStage1_1.View.Frame.X + 190,
													_ucStage1_3.View.Frame.Y 
							- 18,
																					pass1_concArrow_stage1.View.Frame.Width,
													pass1_concArrow_stage1.View.Frame.Height);
				}


				if (_parent._Project.passList[0].StageList.Count > 3)
				{
					// The stage 4 connector has the same geometry, starting at stage 4's Y +
					// Height − 50.
					double pass1_topArrow_4_Y1 = _ucStage1_4.View.Frame.Y + _ucStage1_4.View.Frame.Height - 50;

					CGPath pass1_topArrow_4_line1 = new CGPath();
					pass1_topArrow_4_line1.AddLines(new CGPoint[]{
							new CGPoint(_ucStage1_4.View.Frame.Left + _ucStage1_4.View.Frame.Width - 80, pass1_topArrow_4_Y1),
							new CGPoint(_ucStage1_4.View.Frame.Left + _ucStage1_4.View.Frame.Width + 20, pass1_topArrow_4_Y1),
							new CGPoint(_ucStage1_4.View.Frame.Left + _ucStage1_4.View.Frame.Width + 20, FrameSize.Height - 130)
					});
					currentContext.AddPath(pass1_topArrow_4_line1);
					currentContext.DrawPath(CGPathDrawingMode.FillStroke);
                    
					View.AddSubview(pass1_arrowtop_stage4.View);
					// The stage 4 top arrow again takes its x from stage 2's frame. Its size is
					// read from the stage 3 top arrow view.
					pass1_arrowtop_stage4.View.Frame = new CGRect(
							_ucStage1_2.View.Frame.Left + _ucStage1_2.View.Frame.Width + 20 - pass1_arrowtop_stage4.View.Frame.Width / 2,
							pass1_topArrow_4_Y1 + 10,
							pass1_arrowtop_stage3.View.Frame.Width,
							pass1_arrowtop_stage3.View.Frame.Height);

					View.AddSubview(pass1_concArrow_stage4.View);
					pass1_concArrow_stage4.View.Frame = new CGRect(
							_ucStage1_1.View.Frame.X + 190,
													_ucStage1_4.View.Frame.Y 
							- 18,
																					pass1_concArrow_stage1.View.Frame.Width,
													pass1_concArrow_stage1.View.Frame.Height);
				}




				if (_parent._Project.passList[0].StageList.Count > 4)
				{
					// The stage 5 connector follows the same pattern, with the vertical leg 20
					// points past stage 5's right edge.
					double pass1_topArrow_5_Y1 = _ucStage1_5.View.Frame.Y + _ucStage1_5.View.Frame.Height - 50;

					CGPath pass1_topArrow_5_line1 = new CGPath();
					pass1_topArrow_5_line1.AddLines(new CGPoint[]{
							new CGPoint(_ucStage1_5.View.Frame.Left + _ucStage1_5.View.Frame.Width - 80, pass1_topArrow_5_Y1),
							new CGPoint(_ucStage1_5.View.Frame.Left + _ucStage1_5.View.Frame.Width + 20, pass1_topArrow_5_Y1),
							new CGPoint(_ucStage1_5.View.Frame.Left + _ucStage1_5.View.Frame.Width + 20, FrameSize.Height - 130)
					});
					currentContext.AddPath(pass1_topArrow_5_line1);
					currentContext.DrawPath(CGPathDrawingMode.FillStroke);
					
					View.AddSubview(pass1_arrowtop_stage5.View);
					pass1_arrowtop_stage5.View.Frame = new CGRect(
							_ucStage1_2.View.Frame.Left + _ucStage1_2.View.Frame.Width + 20 - pass1_arrowtop_stage3.View.Frame.Width / 2,
							pass1_topArrow_5_Y1 + 10,
							pass1_arrowtop_stage3.View.Frame.Width,
							pass1_arrowtop_stage3.View.Frame.Height);


					View.AddSubview(pass1_concArrow_stage5.View);
					pass1_concArrow_stage5.View.Frame = new CGRect(
							_ucStage1_1.View.Frame.X + 190,
							_ucStage1_5.View.Frame.Y 
									- 18,
									pass1_concArrow_stage1.View.Frame.Width,
							pass1_concArrow_stage1.View.Frame.Height);
				}




				if (_parent._Project.passList[0].StageList.Count > 5)
				{
					// The stage 6 connector starts at stage 6's Y + Height − 50 and drops to the
					// header.
					double pass1_topArrow_6_Y1 = _ucStage1_6.View.Frame.Y + _ucStage1_6.View.Frame.Height - 50;

					CGPath pass1_topArrow_6_line1 = new CGPath();
					pass1_topArrow_6_line1.AddLines(new CGPoint[]{
							new CGPoint(_ucStage1_6.View.Frame.Left + _ucStage1_6.View.Frame.Width - 80, pass1_topArrow_6_Y1),
							new CGPoint(_ucStage1_6.View.Frame.Left + _ucStage1_6.View.Frame.Width + 20, pass1_topArrow_6_Y1),
							new CGPoint(_ucStage1_6.View.Frame.Left + _ucStage1_6.View.Frame.Width + 20, FrameSize.Height - 130)
					});
					currentContext.AddPath(pass1_topArrow_6_line1);
					currentContext.DrawPath(CGPathDrawingMode.FillStroke);
					
					View.AddSubview(pass1_arrowtop_stage6.View);
					// The stages 6 to 8 top arrows mix the widths and heights of the stage 3, 4
					// and 5 arrow views, so resizing those views moves these arrows too.
					pass1_arrowtop_stage6.View.Frame = new CGRect(
							_ucStage1_2.View.Frame.Left + _ucStage1_2.View.Frame.Width + 20 - pass1_arrowtop_stage4.View.Frame.Width / 2,
							pass1_topArrow_6_Y1 + 10,
							pass1_arrowtop_stage3.View.Frame.Width,
							pass1_arrowtop_stage4.View.Frame.Height);

					View.AddSubview(pass1_concArrow_stage6.View);
					pass1_concArrow_stage6.View.Frame = new CGRect(
							_ucStage1_1.View.Frame.Left + 190,
							_ucStage1_6.View.Frame.Y - 18,
							pass1_concArrow_stage1.View.Frame.Width,
							pass1_concArrow_stage1.View.Frame.Height);
				}




				if (_parent._Project.passList[0].StageList.Count > 6)
				{
					// The stage 7 connector is drawn the same way from stage 7's frame.
					double pass1_topArrow_7_Y1 = _ucStage1_7.View.Frame.Y + _ucStage1_7.View.Frame.Height - 50;

					CGPath pass1_topArrow_7_line1 = new CGPath();
					pass1_topArrow_7_line1.AddLines(new CGPoint[]{
							new CGPoint(_ucStage1_7.View.Frame.Left + _ucStage1_7.View.Frame.Width - 80, pass1_topArrow_7_Y1),
							new CGPoint(_ucStage1_7.View.Frame.Left + _ucStage1_7.View.Frame.Width + 20, pass1_topArrow_7_Y1),
							new CGPoint(_ucStage1_7.View.Frame.Left + _ucStage1_7.View.Frame.Width + 20, FrameSize.Height - 130)
					});
					currentContext.AddPath(pass1_topArrow_7_line1);
					currentContext.DrawPath(CGPathDrawingMode.FillStroke);
					
					View.AddSubview(pass1_arrowtop_stage7.View);
					pass1_arrowtop_stage7.View.Frame = new CGRect(
							_ucStage1_2.View.Frame.Left + _ucStage1_2.View.Frame.Width + 20 - pass1_arrowtop_stage5.View.Frame.Width / 2,
							pass1_topArrow_7_Y1 + 10,
							pass1_arrowtop_stage3.View.Frame.Width,
							pass1_arrowtop_stage4.View.Frame.Height);

					View.AddSubview(pass1_concArrow_stage7.View);
					pass1_concArrow_stage7.View.Frame = new CGRect(
							_ucStage1_1.View.Frame.Left + 190,
							_ucStage1_7.View.Frame.Y - 18,
							pass1_concArrow_stage1.View.Frame.Width,
							pass1_concArrow_stage1.View.Frame.Height);
				}

				if (_parent._Project.passList[0].StageList.Count > 7)
				{
					// Stage 8 is the last stage connector drawn for pass 1.
					double pass1_topArrow_8_Y1 = _ucStage1_8.View.Frame.Y + _ucStage1_8.View.Frame.Height - 50;

					CGPath pass1_topArrow_8_line1 = new CGPath();
					pass1_topArrow_8_line1.AddLines(new CGPoint[]{
							new CGPoint(_ucStage1_8.View.Frame.Left + _ucStage1_8.View.Frame.Width - 80, pass1_topArrow_8_Y1),
							new CGPoint(_ucStage1_8.View.Frame.Left + _ucStage1_8.View.Frame.Width + 20, pass1_topArrow_8_Y1),
							new CGPoint(_ucStage1_8.View.Frame.Left + _ucStage1_8.View.Frame.Width + 20, FrameSize.Height - 130)
					});
					currentContext.AddPath(pass1_topArrow_8_line1);
					currentContext.DrawPath(CGPathDrawingMode.FillStroke);
					
					View.AddSubview(pass1_arrowtop_stage8.View);
					pass1_arrowtop_stage8.View.Frame = new CGRect(
							_ucStage1_2.View.Frame.Left + _ucStage1_2.View.Frame.Width + 20 - pass1_arrowtop_stage4.View.Frame.Width / 2,
							pass1_topArrow_8_Y1 + 10,
							pass1_arrowtop_stage3.View.Frame.Width,
							pass1_arrowtop_stage4.View.Frame.Height);

					View.AddSubview(pass1_concArrow_stage8.View);
					pass1_concArrow_stage8.View.Frame = new CGRect(
							_ucStage1_1.View.Frame.Left + 190,
							_ucStage1_8.View.Frame.Y - 18,
							pass1_concArrow_stage1.View.Frame.Width,
							pass1_concArrow_stage1.View.Frame.Height);
				}


                /* pass 1 농축수 표시 라인 맨 아래 박스 */

                NSColor yellowColorSelect = NSColor.FromRgb(211, 202, 102);
                // The yellow stroke (RGB 211, 202, 102) marks concentrate piping. The following
                // draws use it until another SetStroke.
                yellowColorSelect.SetStroke();


                CGPath line2 = new CGPath();

                // The pass 1 concentrate riser is a vertical line at the fixed x = 543, from
                // Height − pumpStartTop − 100 to _concLineY1. Both fields are read here, not set,
                // so they must already hold the layout's values. With Height 600 and pumpStartTop
                // 200 the riser starts at y 300.
                line2.AddLines(new CGPoint[]{
                        new CGPoint((double)543 , (double)(FrameSize.Height) - (double)pumpStartTop - (double)100),
                        new CGPoint((double)543 , _concLineY1),	// 높이 고정
                });

                currentContext.AddPath(line2);
				currentContext.DrawPath(CGPathDrawingMode.FillStroke);
				// The isobaric branch draws the feed branch, the high-pressure link and the
				// concentrate connections around _erdIsobaric. The y values come from its frame,
				// and the x positions are fixed at 100, 220, 230, 235 and 545.
				if (_parent._Project.ERD.type == ERDType.Isobaric)
				{
					blueColorSelect.SetStroke();
					CGPath pLine7 = new CGPath();

					// pLine7 leaves the header at x = 100, goes to the ERD's Y + 16 and runs right
					// to x = 230.
					pLine7.AddLines(new CGPoint[]{
							new CGPoint(100 , FrameSize.Height - 130),
							new CGPoint(100 , _erdIsobaric.View.Frame.Y + 16),	// 높이 고정
							new CGPoint(230 , _erdIsobaric.View.Frame.Y + 16)
					});

					// pLine7 is only added here. The DrawPath after pLine3 strokes both paths
					// together, because the current path accumulates until drawn.
					currentContext.AddPath(pLine7);

					CGPath pLine3 = new CGPath();

					// pLine3 leaves the header at x = 220, goes to ERD Y + 60, steps 15 points
					// right and ends at Y + 50.
					pLine3.AddLines(new CGPoint[]{
							new CGPoint(220 , FrameSize.Height - 130),
							new CGPoint(220 , _erdIsobaric.View.Frame.Y + 60),	// 높이 고정
							new CGPoint(235 , _erdIsobaric.View.Frame.Y + 60),// 높이 고정
							new CGPoint(235 , _erdIsobaric.View.Frame.Y + 50)// 높이 고정
					});
					currentContext.AddPath(pLine3);
					currentContext.DrawPath(CGPathDrawingMode.FillStroke);


					// The stroke switches to yellow for the concentrate paths and the middle
					// connection that follow.
					yellowColorSelect.SetStroke();

					// 농축수
					CGPath pLine8 = new CGPath();

					// pLine8 leaves the concentrate line at (545, _concLineY1), runs to 5 points
					// inside the ERD's right edge and turns to the ERD's far edge at Y + Height.
					pLine8.AddLines(new CGPoint[]{
							new CGPoint(545 , _concLineY1),
							new CGPoint(_erdIsobaric.View.Frame.X + _erdIsobaric.View.Frame.Width - 5 , _concLineY1),
							new CGPoint(_erdIsobaric.View.Frame.X + _erdIsobaric.View.Frame.Width - 5 , _erdIsobaric.View.Frame.Y+ _erdIsobaric.View.Frame.Height)

					});
					currentContext.AddPath(pLine8);
					currentContext.DrawPath(CGPathDrawingMode.FillStroke);

					// middle door

					CGPath pLine9 = new CGPath();

					// pLine9 runs from the ERD's right edge at Y + 17 to x = 545, then on to Y −
					// 100. It is still stroked in yellow.
					pLine9.AddLines(new CGPoint[]{
							new CGPoint(_erdIsobaric.View.Frame.X + _erdIsobaric.View.Frame.Width , _erdIsobaric.View.Frame.Y + 17),
							new CGPoint(545 , _erdIsobaric.View.Frame.Y + 17),	// 높이 고정
							new CGPoint(545 , _erdIsobaric.View.Frame.Y - 100) // 피드 공급관 끝점
					});
					currentContext.AddPath(pLine9);
					currentContext.DrawPath(CGPathDrawingMode.FillStroke);

				}
				// The turbocharger branch is located entirely from _erdTurboCharger's frame. It
				// paints over the header, draws a loop through the ERD's area, and adds the
				// concentrate and middle connections.
				if (_parent._Project.ERD.type == ERDType.TurboCharger)
				{

					// outside boundary
					NSColor.FromRgb(255, 255, 255).SetStroke();
					CGPath pLine5 = new CGPath();

					// A white 4-point stroke on the header at Height − 130, from ERD X − 50 to X +
					// 42, covers that stretch of the blue header because it is drawn after line1.
					pLine5.AddLines(new CGPoint[]{
							new CGPoint(_erdTurboCharger.View.Frame.X - 50 , FrameSize.Height - 130),
							new CGPoint(_erdTurboCharger.View.Frame.X + 42 , FrameSize.Height - 130)
				   });

					currentContext.AddPath(pLine5);
					currentContext.DrawPath(CGPathDrawingMode.FillStroke);

					// InsideBoundary

					NSColor.FromRgb(0, 197, 246).SetStroke();
					CGPath pLine3 = new CGPath();

					// The blue loop leaves Height − 128, 2 points off the header, goes to ERD Y +
					// 28, crosses to X + 42 and returns. This routes the feed through the ERD's
					// area. ERD X 400 puts the legs at 350 and 442.
					pLine3.AddLines(new CGPoint[]{
							new CGPoint(_erdTurboCharger.View.Frame.X - 50 , FrameSize.Height - 128),
							new CGPoint(_erdTurboCharger.View.Frame.X - 50 , _erdTurboCharger.View.Frame.Y + 28),	// 높이 고정
							new CGPoint(_erdTurboCharger.View.Frame.X + 42 , _erdTurboCharger.View.Frame.Y + 28),	// 높이 고정
							new CGPoint(_erdTurboCharger.View.Frame.X + 42 , FrameSize.Height - 128)
					});
					currentContext.AddPath(pLine3);
					currentContext.DrawPath(CGPathDrawingMode.FillStroke);


					yellowColorSelect.SetStroke();

					// 농축수
					CGPath pLine8 = new CGPath();

					// pLine8 joins the ERD's far edge (Y + Height), 45 points inside its right
					// edge, to x = 545 at the same y.
					pLine8.AddLines(new CGPoint[]{
							new CGPoint(_erdTurboCharger.View.Frame.X + _erdTurboCharger.View.Frame.Width - 45 , _erdTurboCharger.View.Frame.Y + _erdTurboCharger.View.Frame.Height),
							new CGPoint(545 , _erdTurboCharger.View.Frame.Y + _erdTurboCharger.View.Frame.Height)
				   });

					currentContext.AddPath(pLine8);
					currentContext.DrawPath(CGPathDrawingMode.FillStroke);

					// middle door

					CGPath pLine9 = new CGPath();

					// pLine9 runs from the ERD's right edge at Y + 28 to x = 545 and then 100
					// points along to Y − 72. Its shape matches the isobaric middle connection.
					pLine9.AddLines(new CGPoint[]{
							new CGPoint(_erdTurboCharger.View.Frame.X + _erdTurboCharger.View.Frame.Width ,_erdTurboCharger.View.Frame.Y + 28),
							new CGPoint(545 , _erdTurboCharger.View.Frame.Y + 28),
							new CGPoint(545 , _erdTurboCharger.View.Frame.Y + 28 - 100)

					});
					currentContext.AddPath(pLine9);
					currentContext.DrawPath(CGPathDrawingMode.FillStroke);

				}


				System.nfloat n;
				// Every branch that sets greenColor uses RGB 0, 197, 246, the same value as the
				// blue stroke.
				NSColor greenColor;


				// n is 10 points past stage 1's far edge. Both pass 1 split lines and pass 2's
				// simple split are placed relative to it. Stage Y 200 and Height 150 give n = 360.
				n = _ucStage1_1.View.Frame.Y + _ucStage1_1.View.Frame.Height + 10;
				// The partial split draws only for a positive Partial.
				if (_parent._Project.passList[0].PermeateSplitInfo.Partial > 0)
				{

					/* 스텝 1의 부분 투과수 */


					greenColor = NSColor.FromRgb(0, 197, 246);
					greenColor.SetStroke();
					CGPath line3 = new CGPath();

					// The path leaves stage 1's left side at Y + 110, steps 20 points left, runs
					// to n + 40, crosses to tank 2's center and ends 20 points short of tank 2's
					// far edge. With n = 360 the crossing run is at y 400.
					line3.AddLines(new CGPoint[]{
									new CGPoint(_ucStage1_1.View.Frame.Left , _ucStage1_1.View.Frame.Y + 110),
							new CGPoint(_ucStage1_1.View.Frame.Left- 20, _ucStage1_1.View.Frame.Y + 110),
									new CGPoint(_ucStage1_1.View.Frame.Left - 20 , n + 40),
									new CGPoint(_ucTank2.View.Frame.Left + _ucTank2.View.Frame.Width / 2 , n + 40),
									new CGPoint(_ucTank2.View.Frame.Left + _ucTank2.View.Frame.Width / 2 , _ucTank2.View.Frame.Y + _ucTank2.View.Frame.Height - 20)
							});
					currentContext.AddPath(line3);
					// EOFillStroke differs from FillStroke only in its fill rule. With the clear
					// fill, only the blue stroke shows.
					currentContext.DrawPath(CGPathDrawingMode.EOFillStroke);

					// Pass 2's partial label is also taken out here. In this method it is added
					// back only when pass 2's partial branch runs.
					lbl_pass1_partial.RemoveFromSuperview();
					lbl_pass2_partial.RemoveFromSuperview();

					lbl_pass1_partial.RemoveFromSuperview();
					// The old label object is removed before a new bobsLabel replaces the field,
					// so it does not stay in the view beside the new one. Removing a view that has
					// no superview has no effect, so the second removal changes nothing.
					lbl_pass1_partial = new bobsLabel();
					if(_parent._Project.passList[0].PermeateSplitInfo.PartialValueType == ValueType.percent)
					{
						// The value is rounded to 2 decimals, so 12.3456 shows as "12.35 %".
						// Non-percent values pass true as flowChangeForPrint's third argument,
						// while the blending and concentrate labels pass false.
						lbl_pass1_partial.StringValue = Math.Round(_parent._Project.passList[0].PermeateSplitInfo.Partial,2) + " %";
					}
					else
					{
						lbl_pass1_partial.StringValue = flowChangeForPrint(_parent._Project.passList[0].PermeateSplitInfo.Partial, _parent._Project.nowUnit.Flow,true) + " " +flowConvert(_parent._Project.nowUnit.Flow);
					}
					lbl_pass1_partial.Bordered = false;
					lbl_pass1_partial.Editable = false;
					lbl_pass1_partial.BackgroundColor = NSColor.FromRgba(0, 0, 0, 0);
					View.AddSubview(lbl_pass1_partial);
					// The label sits 18 points left of stage 1 at n + 10, which is 30 points off
					// the split run at n + 40.
					lbl_pass1_partial.Frame = new CGRect(_ucStage1_1.View.Frame.Left - 18, n - 10 + 20, 100, 25);
					View.AddSubview(pass1_split.View);
					// The split marker is 200 points left of pass 2 stage 1, at n + 36, 4 points
					// off the run.
					pass1_split.View.Frame = new CGRect(_ucStage2_1.View.Frame.Left - 200, n + 40 - 4, pass1_split.View.Frame.Width, pass1_split.View.Frame.Height);
				}




				/* 단순 비율 투과수 스플릿 */


				if (_parent._Project.passList[0].PermeateSplitInfo.Simple > 0)
				{


					// The simple split draws only for a positive Simple. It links tank 1 to tank 2
					// directly rather than starting at stage 1.
					greenColor = NSColor.FromRgb(0, 197, 246);
					greenColor.SetStroke();
					CGPath line3 = new CGPath();

					// The path leaves 20 points inside tank 1's far edge on its center line, runs
					// to n + 40, crosses to tank 2's center and ends 20 points short of tank 2's
					// far edge.
					line3.AddLines(new CGPoint[]{

							new CGPoint(_ucTank1.View.Frame.Left + _ucTank1.View.Frame.Width / 2 , _ucTank1.View.Frame.Y + _ucTank1.View.Frame.Height - 20),
							new CGPoint(_ucTank1.View.Frame.Left + _ucTank1.View.Frame.Width / 2 , n + 40),
							new CGPoint(_ucTank2.View.Frame.Left + _ucTank2.View.Frame.Width / 2 , n + 40),
							new CGPoint(_ucTank2.View.Frame.Left + _ucTank2.View.Frame.Width / 2 , _ucTank2.View.Frame.Y + _ucTank2.View.Frame.Height - 20)
					});
					currentContext.AddPath(line3);
					currentContext.DrawPath(CGPathDrawingMode.EOFillStroke);

					lbl_pass1_simple.RemoveFromSuperview();
					// The simple label gets the same remove-then-recreate treatment as the partial
					// label.
					lbl_pass1_simple = new bobsLabel();
					if(_parent._Project.passList[0].PermeateSplitInfo.SimpleValueType == ValueType.percent)
					{
						// Like the partial label, a percent value is rounded to 2 decimals before
						// the % sign.
						lbl_pass1_simple.StringValue = Math.Round(_parent._Project.passList[0].PermeateSplitInfo.Simple,2) + " %";
					}
					else
					{
						lbl_pass1_simple.StringValue = flowChangeForPrint(_parent._Project.passList[0].PermeateSplitInfo.Simple, _parent._Project.nowUnit.Flow,true) + " " +flowConvert(_parent._Project.nowUnit.Flow);
					}
					lbl_pass1_simple.Bordered = false;
					lbl_pass1_simple.BackgroundColor = NSColor.FromRgba(0, 0, 0, 0);
					lbl_pass1_simple.Editable = false;
					View.AddSubview(lbl_pass1_simple);
					// The label is 10 points right of tank 1's center, at n + 10. With n = 360
					// that is y 370.
					lbl_pass1_simple.Frame = new CGRect(
							_ucTank1.View.Frame.Left + _ucTank1.View.Frame.Width / 2 + 10,
										n - 30 + 40,
											100,
									25);
					View.AddSubview(pass1_split.View);
					// pass1_split is shared with the partial branch. When both splits are
					// positive, this later frame wins: 20 points right of pass 2 stage 1's left
					// edge, at n + 36.
					pass1_split.View.Frame = new CGRect(_ucStage2_1.View.Frame.Left + 20, n - 4 + 40, pass1_split.View.Frame.Width, pass1_split.View.Frame.Height);
				}



				// 첫 페스에 대한 농수관 연결
				NSColor.FromRgba(0, 0, 0, 0).Set();
				// yellowColorSelect2 has the same RGB as yellowColorSelect. It strokes the
				// concentrate recirculation paths of all passes.
				NSColor yellowColorSelect2 = NSColor.FromRgb(211, 202, 102);
				yellowColorSelect2.SetStroke();

				// Pass 1 concentrate recirculation draws only for a positive Concentrate. The two
				// blocks test opposite pumpBeforeAfter values, so at most one of them draws.
				if (_parent._Project.passList[0].RecirculationInfo.Concentrate > 0 && _parent._Project.passList[0].RecirculationInfo.pumpBeforeAfter == beforeAfterPump.before)
				{
					CGPath line4 = new CGPath();
					// From the riser foot at (543, _concLineY1) the path runs to pump 1's Left +
					// 10, then to the header. Pump Left 120 puts the leg at x 130.
					line4.AddLines(new CGPoint[]{
							new CGPoint(543, _concLineY1),
							new CGPoint(_pump1.View.Frame.Left + 10, _concLineY1),
							new CGPoint(_pump1.View.Frame.Left + 10, FrameSize.Height - 130)

					});
					currentContext.AddPath(line4);
					currentContext.DrawPath(CGPathDrawingMode.EOFillStroke);

					// lbl_pass1_recir is the same object in both blocks. It is re-added and
					// updated here but never recreated.
					View.AddSubview(lbl_pass1_recir);
					if (_parent._Project.passList[0].RecirculationInfo.ConcentrateValueType == ValueType.percent)
					{
						// The concentrate value is shown without rounding, so 12.3456 shows as
						// "12.3456 %".
						lbl_pass1_recir.StringValue = _parent._Project.passList[0].RecirculationInfo.Concentrate + " %";
					}
					else
					{
						lbl_pass1_recir.StringValue = flowChangeForPrint(_parent._Project.passList[0].RecirculationInfo.Concentrate, _parent._Project.nowUnit.Flow, false) + " " + flowConvert(_parent._Project.nowUnit.Flow);
					}
					lbl_pass1_recir.Bordered = false;
					lbl_pass1_recir.Editable = false;
					// The label is 25 points right of the riser (x 568) and 5 points off
					// _concLineY1, at 100 × 25 points.
					lbl_pass1_recir.Frame = new CGRect(543 + 25, _concLineY1 - 5, 100, 25);
				}


				// 첫 페스에 대한 농수관 연결
				NSColor.FromRgba(0, 0, 0, 0).Set();
				yellowColorSelect2.SetStroke();

				if (_parent._Project.passList[0].RecirculationInfo.Concentrate > 0 && _parent._Project.passList[0].RecirculationInfo.pumpBeforeAfter == beforeAfterPump.after)
				{
					CGPath line4 = new CGPath();
					// The after-pump variant differs only in the return leg's x: pump 1's Left +
					// Width + 10. Left 120 and Width 60 give 190.
					line4.AddLines(new CGPoint[]{
							new CGPoint(543, _concLineY1),
							new CGPoint(_pump1.View.Frame.Left + _pump1.View.Frame.Width + 10, _concLineY1),
							new CGPoint(_pump1.View.Frame.Left + _pump1.View.Frame.Width + 10, FrameSize.Height - 130)

					});
					currentContext.AddPath(line4);
					currentContext.DrawPath(CGPathDrawingMode.EOFillStroke);

					View.AddSubview(lbl_pass1_recir);
					if (_parent._Project.passList[0].RecirculationInfo.ConcentrateValueType == ValueType.percent)
					{
						lbl_pass1_recir.StringValue = _parent._Project.passList[0].RecirculationInfo.Concentrate + " %";
					}
					else
					{
						lbl_pass1_recir.StringValue = flowChangeForPrint(_parent._Project.passList[0].RecirculationInfo.Concentrate, _parent._Project.nowUnit.Flow, false) + " " + flowConvert(_parent._Project.nowUnit.Flow);
					}
					lbl_pass1_recir.Bordered = false;
					lbl_pass1_recir.Editable = false;
					// The label frame is identical to the before-pump block's, so the label does
					// not move between modes.
					lbl_pass1_recir.Frame = new CGRect(543 + 25, _concLineY1 - 5, 100, 25);
				}





				// 재순환에 대해서  pass 1
				if (_parent._Project.passList[0].RecirculationInfo.Permeate > 0)
				{
					NSColor.FromRgba(0, 0, 0, 0).Set();
					blueColorSelect.SetStroke();
					CGPath line4 = new CGPath();

					// Permeate recirculation runs from tank 1's center, 20 points past its
					// mid-height, to 5 points past stage 1's far edge. It then crosses left to 310
					// points before stage 1 and ends 45 points back, at Y + Height − 40.
					line4.AddLines(new CGPoint[]{
							new CGPoint(_ucTank1.View.Frame.Left + _ucTank1.View.Frame.Width / 2, _ucTank1.View.Frame.Y + _ucTank1.View.Frame.Height / 2 + 20),
							new CGPoint(_ucTank1.View.Frame.Left + _ucTank1.View.Frame.Width / 2,  _ucStage1_1.View.Frame.Y + _ucStage1_1.View.Frame.Height + 5),
							new CGPoint(_ucStage1_1.View.Frame.Left - 310,  _ucStage1_1.View.Frame.Y + _ucStage1_1.View.Frame.Height + 5),
							new CGPoint(_ucStage1_1.View.Frame.Left - 310, _ucStage1_1.View.Frame.Y + _ucStage1_1.View.Frame.Height - 40)
					});
					currentContext.AddPath(line4);
					
					currentContext.DrawPath(CGPathDrawingMode.EOFillStroke);
				}

				/* pass 2 */

				if (_parent._Project.passList[1].usePass)
				{
					// Pass 2 repeats pass 1's layout around the _ucStage2_* views and tank 2. Its
					// own arrow views take their sizes from the pass 1 arrows.
					blueColorSelect.SetStroke();

					CGPath line5 = new CGPath();

					// The pass 2 header shares the y of Height − 130 and runs from tank 1's left
					// edge to tank 2's center, continuing pass 1's header on one line.
					line5.AddLines(new CGPoint[]{
							new CGPoint(_ucTank1.View.Frame.Left, FrameSize.Height - 130),
							new CGPoint(_ucTank2.View.Frame.Left + _ucTank2.View.Frame.Width / 2, FrameSize.Height - 130)
					});
					Pos = "3";
					currentContext.AddPath(line5);
					currentContext.DrawPath(CGPathDrawingMode.FillStroke);
					View.AddSubview(pass2_arrowRight1.View);

					// The pass 2 inlet arrow sits 100 points left of pass 2 stage 1 and borrows
					// pass 1's inlet arrow size for centering.
					pass2_arrowRight1.View.Frame = new CGRect(
							_ucStage2_1.View.Frame.Left - 100,
							FrameSize.Height - 130 - pass1_arrowRight1.View.Frame.Height / 2,
							pass1_arrowRight1.View.Frame.Width,
							pass1_arrowRight1.View.Frame.Height);



					View.AddSubview(pass2_arrowRight2.View);
					// The outlet arrow combines pass 2 stage 1's left edge with pass 1 stage 1's
					// width.
					pass2_arrowRight2.View.Frame = new CGRect(
							_ucStage2_1.View.Frame.Left + _ucStage1_1.View.Frame.Width - 30,
							FrameSize.Height - 130 - pass1_arrowRight2.View.Frame.Height / 2,
							pass1_arrowRight2.View.Frame.Width,
							pass1_arrowRight2.View.Frame.Height);

					View.AddSubview(pass2_concArrow_stage1.View);
					// Pass 2's first concentrate arrow takes its y from pass 1 stage 1, so the
					// first concentrate arrows of both passes sit at one height.
					pass2_concArrow_stage1.View.Frame = new CGRect(
							_ucStage2_1.View.Frame.Left + 190,
							_ucStage1_1.View.Frame.Y - 18,
							pass1_concArrow_stage1.View.Frame.Width,
							pass1_concArrow_stage1.View.Frame.Height);


					// Pass 2 stages 2 to 5 follow pass 1's connector geometry. Their top arrows
					// take x from their own stage's left edge plus pass 1 stage 2's width.
					if (_parent._Project.passList[1].StageList.Count > 1)
					{
						double pass2_topArrow_2_Y1 = _ucStage2_2.View.Frame.Y + _ucStage2_2.View.Frame.Height - 50;

						CGPath pass2_topArrow_2_line1 = new CGPath();
						pass2_topArrow_2_line1.AddLines(new CGPoint[]{
								new CGPoint(_ucStage2_2.View.Frame.Left + _ucStage2_2.View.Frame.Width - 80, pass2_topArrow_2_Y1),
								new CGPoint(_ucStage2_2.View.Frame.Left + _ucStage2_2.View.Frame.Width + 20, pass2_topArrow_2_Y1),
								new CGPoint(_ucStage2_2.View.Frame.Left + _ucStage2_2.View.Frame.Width + 20, FrameSize.Height - 130)   // 화면 맨 중간으로 내림
						   });
						currentContext.AddPath(pass2_topArrow_2_line1);
						currentContext.DrawPath(CGPathDrawingMode.FillStroke);
						
						View.AddSubview(pass2_arrowtop_stage2.View);
						pass2_arrowtop_stage2.View.Frame = new CGRect(
								_ucStage2_2.View.Frame.Left + _ucStage1_2.View.Frame.Width + 20 - pass1_arrowtop_stage2.View.Frame.Width / 2,
								pass2_topArrow_2_Y1 + 10,
								pass1_arrowtop_stage2.View.Frame.Width,
								pass1_arrowtop_stage2.View.Frame.Height);


						View.AddSubview(pass2_concArrow_stage2.View);
						// Unlike pass 1, each concentrate arrow here uses its own stage's Left +
						// 190.
						pass2_concArrow_stage2.View.Frame = new CGRect(
								_ucStage2_2.View.Frame.Left + 190,
								_ucStage2_2.View.Frame.Y - 18,
								pass1_concArrow_stage1.View.Frame.Width,
								pass1_concArrow_stage1.View.Frame.Height);
					}

					if (_parent._Project.passList[1].StageList.Count > 2)
					{
						double pass2_topArrow_3_Y1 = _ucStage2_3.View.Frame.Y + _ucStage2_3.View.Frame.Height - 50;

						CGPath pass2_topArrow_3_line1 = new CGPath();
						pass2_topArrow_3_line1.AddLines(new CGPoint[]{
								new CGPoint(_ucStage2_3.View.Frame.Left + _ucStage2_3.View.Frame.Width - 80, pass2_topArrow_3_Y1),
								new CGPoint(_ucStage2_3.View.Frame.Left + _ucStage2_3.View.Frame.Width + 20, pass2_topArrow_3_Y1),
								new CGPoint(_ucStage2_3.View.Frame.Left + _ucStage2_3.View.Frame.Width + 20, FrameSize.Height - 130)
						});
						currentContext.AddPath(pass2_topArrow_3_line1);
						currentContext.DrawPath(CGPathDrawingMode.FillStroke);
						
						View.AddSubview(pass2_arrowtop_stage3.View);
						pass2_arrowtop_stage3.View.Frame = new CGRect(
								_ucStage2_3.View.Frame.Left + _ucStage1_2.View.Frame.Width + 20 - pass1_arrowtop_stage2.View.Frame.Width / 2,
								pass2_topArrow_3_Y1 + 10,
								pass1_arrowtop_stage2.View.Frame.Width,
								pass1_arrowtop_stage2.View.Frame.Height);
						
						View.AddSubview(pass2_concArrow_stage3.View);
						pass2_concArrow_stage3.View.Frame = new CGRect(
								_ucStage2_3.View.Frame.Left + 190,
								_ucStage2_3.View.Frame.Y - 18,
								pass1_concArrow_stage1.View.Frame.Width,
								pass1_concArrow_stage1.View.Frame.Height);
					}

					if (_parent._Project.passList[1].StageList.Count > 3)
					{
						// The stage 4 connector of pass 2 starts at stage 4's Y + Height − 50 and
						// drops to the header.
						double pass2_topArrow_4_Y1 = _ucStage2_4.View.Frame.Y + _ucStage2_4.View.Frame.Height - 50;

						CGPath pass2_topArrow_4_line1 = new CGPath();
						pass2_topArrow_4_line1.AddLines(new CGPoint[]{
								new CGPoint(_ucStage2_4.View.Frame.Left + _ucStage2_4.View.Frame.Width - 80, pass2_topArrow_4_Y1),
								new CGPoint(_ucStage2_4.View.Frame.Left + _ucStage2_4.View.Frame.Width + 20, pass2_topArrow_4_Y1),
								new CGPoint(_ucStage2_4.View.Frame.Left + _ucStage2_4.View.Frame.Width + 20, FrameSize.Height - 130)
						});
						currentContext.AddPath(pass2_topArrow_4_line1);
						currentContext.DrawPath(CGPathDrawingMode.FillStroke);
						
						View.AddSubview(pass2_arrowtop_stage4.View);
						pass2_arrowtop_stage4.View.Frame = new CGRect(
								_ucStage2_4.View.Frame.Left + _ucStage1_2.View.Frame.Width + 20 - pass1_arrowtop_stage2.View.Frame.Width / 2,
								pass2_topArrow_4_Y1 + 10,
								pass1_arrowtop_stage2.View.Frame.Width,
								pass1_arrowtop_stage2.View.Frame.Height);

						View.AddSubview(pass2_concArrow_stage4.View);
						pass2_concArrow_stage4.View.Frame = new CGRect(
								_ucStage2_4.View.Frame.Left + 190,
								_ucStage2_4.View.Frame.Y - 18,
								pass1_concArrow_stage1.View.Frame.Width,
								pass1_concArrow_stage1.View.Frame.Height);
					}




					if (_parent._Project.passList[1].StageList.Count > 4)
					{
						// The stage 5 connector of pass 2 has the same offsets.
						double pass2_topArrow_5_Y1 = _ucStage2_5.View.Frame.Y + _ucStage2_5.View.Frame.Height - 50;

						CGPath pass2_topArrow_5_line1 = new CGPath();
						pass2_topArrow_5_line1.AddLines(new CGPoint[]{
								new CGPoint(_ucStage2_5.View.Frame.Left + _ucStage2_5.View.Frame.Width - 80, pass2_topArrow_5_Y1),
								new CGPoint(_ucStage2_5.View.Frame.Left + _ucStage2_5.View.Frame.Width + 20, pass2_topArrow_5_Y1),
								new CGPoint(_ucStage2_5.View.Frame.Left + _ucStage2_5.View.Frame.Width + 20, FrameSize.Height - 130)
						});
						currentContext.AddPath(pass2_topArrow_5_line1);
						currentContext.DrawPath(CGPathDrawingMode.FillStroke);
						
						View.AddSubview(pass2_arrowtop_stage5.View);
						pass2_arrowtop_stage5.View.Frame = new CGRect(
								_ucStage2_5.View.Frame.Left + _ucStage1_2.View.Frame.Width + 20 - pass1_arrowtop_stage2.View.Frame.Width / 2,
								pass2_topArrow_5_Y1 + 10,
								pass1_arrowtop_stage2.View.Frame.Width,
								pass1_arrowtop_stage2.View.Frame.Height);


						View.AddSubview(pass2_concArrow_stage5.View);
						pass2_concArrow_stage5.View.Frame = new CGRect(
								_ucStage2_5.View.Frame.Left + 190,
								_ucStage2_5.View.Frame.Y - 18,
								pass1_concArrow_stage1.View.Frame.Width,
								pass1_concArrow_stage1.View.Frame.Height);
					}




					if (_parent._Project.passList[1].StageList.Count > 5)
					{
						// For stages 6 to 8 the connectors come from pass 2's stage frames. The
						// arrow x values use pass 2 stage 2's right edge, and the concentrate
						// arrows use pass 2 stage 1's Left + 190.
						double pass2_topArrow_6_Y1 = _ucStage2_6.View.Frame.Y + _ucStage2_6.View.Frame.Height - 50;

						CGPath pass2_topArrow_6_line1 = new CGPath();
						pass2_topArrow_6_line1.AddLines(new CGPoint[]{
								new CGPoint(_ucStage2_6.View.Frame.Left + _ucStage2_6.View.Frame.Width - 80, pass2_topArrow_6_Y1),
								new CGPoint(_ucStage2_6.View.Frame.Left + _ucStage2_6.View.Frame.Width + 20, pass2_topArrow_6_Y1),
								new CGPoint(_ucStage2_6.View.Frame.Left + _ucStage2_6.View.Frame.Width + 20, FrameSize.Height - 130)
						});
						currentContext.AddPath(pass2_topArrow_6_line1);
						currentContext.DrawPath(CGPathDrawingMode.FillStroke);
						
						View.AddSubview(pass1_arrowtop_stage6.View);
						pass1_arrowtop_stage6.View.Frame = new CGRect(
								_ucStage2_2.View.Frame.Left + _ucStage2_2.View.Frame.Width + 20 - pass1_arrowtop_stage4.View.Frame.Width / 2,
								pass2_topArrow_6_Y1 + 10,
								pass1_arrowtop_stage3.View.Frame.Width,
								pass1_arrowtop_stage4.View.Frame.Height);

						View.AddSubview(pass1_concArrow_stage6.View);
						pass1_concArrow_stage6.View.Frame = new CGRect(
								_ucStage2_1.View.Frame.Left + 190,
								_ucStage2_6.View.Frame.Y - 18,
								pass1_concArrow_stage1.View.Frame.Width,
								pass1_concArrow_stage1.View.Frame.Height);
					}




					if (_parent._Project.passList[1].StageList.Count > 6)
					{
						double pass2_topArrow_7_Y1 = _ucStage2_7.View.Frame.Y + _ucStage2_7.View.Frame.Height - 50;

						CGPath pass2_topArrow_7_line1 = new CGPath();
						pass2_topArrow_7_line1.AddLines(new CGPoint[]{
								new CGPoint(_ucStage2_7.View.Frame.Left + _ucStage2_7.View.Frame.Width - 80, pass2_topArrow_7_Y1),
								new CGPoint(_ucStage2_7.View.Frame.Left + _ucStage2_7.View.Frame.Width + 20, pass2_topArrow_7_Y1),
								new CGPoint(_ucStage2_7.View.Frame.Left + _ucStage2_7.View.Frame.Width + 20, FrameSize.Height - 130)
						});
						currentContext.AddPath(pass2_topArrow_7_line1);
						currentContext.DrawPath(CGPathDrawingMode.FillStroke);
						
						View.AddSubview(pass1_arrowtop_stage7.View);
						pass1_arrowtop_stage7.View.Frame = new CGRect(
								_ucStage2_2.View.Frame.Left + _ucStage2_2.View.Frame.Width + 20 - pass1_arrowtop_stage5.View.Frame.Width / 2,
								pass2_topArrow_7_Y1 + 10,
								pass1_arrowtop_stage3.View.Frame.Width,
								pass1_arrowtop_stage4.View.Frame.Height);

						View.AddSubview(pass1_concArrow_stage7.View);
						pass1_concArrow_stage7.View.Frame = new CGRect(
								_ucStage2_1.View.Frame.Left + 190,
								_ucStage2_7.View.Frame.Y - 18,
								pass1_concArrow_stage1.View.Frame.Width,
								pass1_concArrow_stage1.View.Frame.Height);
					}

					if (_parent._Project.passList[1].StageList.Count > 7)
					{
						// Stage 8 is the last stage connector drawn for pass 2.
						double pass2_topArrow_8_Y1 = _ucStage2_8.View.Frame.Y + _ucStage2_8.View.Frame.Height - 50;

						CGPath pass2_topArrow_8_line1 = new CGPath();
						pass2_topArrow_8_line1.AddLines(new CGPoint[]{
								new CGPoint(_ucStage2_8.View.Frame.Left + _ucStage2_8.View.Frame.Width - 80, pass2_topArrow_8_Y1),
								new CGPoint(_ucStage2_8.View.Frame.Left + _ucStage2_8.View.Frame.Width + 20, pass2_topArrow_8_Y1),
								new CGPoint(_ucStage2_8.View.Frame.Left + _ucStage2_8.View.Frame.Width + 20, FrameSize.Height - 130)
						});
						currentContext.AddPath(pass2_topArrow_8_line1);
						currentContext.DrawPath(CGPathDrawingMode.FillStroke);
						
						View.AddSubview(pass1_arrowtop_stage8.View);
						pass1_arrowtop_stage8.View.Frame = new CGRect(
								_ucStage2_2.View.Frame.Left + _ucStage2_2.View.Frame.Width + 20 - pass1_arrowtop_stage4.View.Frame.Width / 2,
								pass2_topArrow_8_Y1 + 10,
								pass1_arrowtop_stage3.View.Frame.Width,
								pass1_arrowtop_stage4.View.Frame.Height);

						View.AddSubview(pass1_concArrow_stage8.View);
						pass1_concArrow_stage8.View.Frame = new CGRect(
								_ucStage2_1.View.Frame.Left + 190,
								_ucStage2_8.View.Frame.Y - 18,
								pass1_concArrow_stage1.View.Frame.Width,
								pass1_concArrow_stage1.View.Frame.Height);
					}


					yellowColorSelect.SetStroke();

					CGPath line7 = new CGPath();

					// Pass 2's concentrate riser is at pass 2 stage 1's Left + 193, from Height −
					// pumpStartTop − 100 to _concLineY2. Pass 1 uses the fixed x = 543 instead.
					line7.AddLines(new CGPoint[]{
						new CGPoint((double)(_ucStage2_1.View.Frame.Left + 193),(double)(FrameSize.Height) - (double)pumpStartTop - (double)100),
						new CGPoint(_ucStage2_1.View.Frame.Left + 193,_concLineY2)	// 높이 고정
					});
					currentContext.AddPath(line7);
					
					currentContext.DrawPath(CGPathDrawingMode.FillStroke);


					// Pass 2's partial split follows pass 1's route, but from pass 2 stage 1 to
					// tank 3.
					if (_parent._Project.passList[1].PermeateSplitInfo.Partial > 0)
					{
						NSColor.FromRgba(0, 0, 0, 0).Set();
						greenColor = NSColor.FromRgb(0, 197, 246);
						greenColor.SetStroke();


						CGPath line3 = new CGPath();

						// lineY2 is 20 points past pass 2 stage 1's far edge. The crossing run
						// sits at lineY2 + 17, so Y 200 and Height 150 put it at 387.
						nfloat lineY2 = _ucStage2_1.View.Frame.Y + _ucStage2_1.View.Frame.Height + 20;
						line3.AddLines(new CGPoint[]{
								new CGPoint(_ucStage2_1.View.Frame.Left , _ucStage2_1.View.Frame.Y + 110),
								new CGPoint(_ucStage2_1.View.Frame.Left- 20, _ucStage2_1.View.Frame.Y + 110),
								new CGPoint(_ucStage2_1.View.Frame.Left - 20 , lineY2 +17),
								new CGPoint(_ucTank3.View.Frame.Left + _ucTank3.View.Frame.Width / 2 , lineY2 + 17),
								new CGPoint(_ucTank3.View.Frame.Left + _ucTank3.View.Frame.Width / 2 , _ucTank3.View.Frame.Y + _ucTank3.View.Frame.Height - 20)
						});
						currentContext.AddPath(line3);
						currentContext.DrawPath(CGPathDrawingMode.FillStroke);

						NSColor.White.SetStroke();

						//화이트 그리기
						CGPath whiteLine = new CGPath();

						// A white line traces the blue one at a 4-point offset on every segment,
						// equal to the line width, so the two strokes lie side by side.
						whiteLine.AddLines(new CGPoint[]{
								new CGPoint(_ucStage2_1.View.Frame.Left ,  _ucStage2_1.View.Frame.Y + 110 - 4),
								new CGPoint(_ucStage2_1.View.Frame.Left - 20 - 4, _ucStage2_1.View.Frame.Y + 110 - 4),
								new CGPoint(_ucStage2_1.View.Frame.Left - 20 - 4, lineY2 + 4 + 17),
								new CGPoint(_ucTank3.View.Frame.Left + _ucTank3.View.Frame.Width / 2 + 4 , lineY2 + 4 + 17),
								new CGPoint(_ucTank3.View.Frame.Left + _ucTank3.View.Frame.Width / 2 + 4 , _ucTank3.View.Frame.Y + _ucTank3.View.Frame.Height - 20)
						});
						currentContext.AddPath(whiteLine);
						currentContext.DrawPath(CGPathDrawingMode.FillStroke);
						// The pass 2 partial and simple labels are each taken out of the view
						// before a fresh object is created for them.
						lbl_pass2_partial.RemoveFromSuperview();
						lbl_pass2_partial = new bobsLabel();
                        if(_parent._Project.passList[1].PermeateSplitInfo.PartialValueType == ValueType.percent)
                        {
                            lbl_pass2_partial.StringValue = Math.Round(_parent._Project.passList[1].PermeateSplitInfo.Partial,2) + " %";
                        }
                        else
                        {
                            lbl_pass2_partial.StringValue = flowChangeForPrint(_parent._Project.passList[1].PermeateSplitInfo.Partial, _parent._Project.nowUnit.Flow,true) + " " +flowConvert(_parent._Project.nowUnit.Flow);
                        }
                        lbl_pass2_partial.Bordered = false;
                        lbl_pass2_partial.Editable = false;
                        lbl_pass2_partial.BackgroundColor = NSColor.FromRgba(0, 0, 0, 0);
                        View.AddSubview(lbl_pass2_partial);
                        // The label is 18 points left of pass 2 stage 1 at lineY2 − 10, which is
                        // 27 points off the run.
                        lbl_pass2_partial.Frame = new CGRect(_ucStage2_1.View.Frame.Left - 18, lineY2 - 10, 100, 25);
						View.AddSubview(pass2_split.View);
						// The pass 2 split marker is 200 points left of pass 3 stage 1 at lineY2 +
						// 13, sized from pass1_split.
						pass2_split.View.Frame = new CGRect(_ucStage3_1.View.Frame.Left - 200, lineY2 - 4 + 17, pass1_split.View.Frame.Width, pass1_split.View.Frame.Height);


					}


					/* 단순 비율 투과수 스플릿 */

					if (_parent._Project.passList[1].PermeateSplitInfo.Simple > 0)
					{

						NSColor.FromRgba(0, 0, 0, 0).Set();
						greenColor = NSColor.FromRgb(0, 197, 246);
						greenColor.SetStroke();


						CGPath line3 = new CGPath();

						// Pass 2's simple split leaves 6 points right of tank 2's center, runs to
						// n + 28, crosses to tank 3's center and ends 20 points short of its far
						// edge. n still comes from pass 1 stage 1, so with n = 360 the run is at
						// 388, 12 points from pass 1's simple run at 400.
						line3.AddLines(new CGPoint[]{
								new CGPoint(_ucTank2.View.Frame.Left + _ucTank2.View.Frame.Width / 2 + 6, _ucTank2.View.Frame.Y + _ucTank2.View.Frame.Height - 20),
								new CGPoint(_ucTank2.View.Frame.Left + _ucTank2.View.Frame.Width / 2 + 6, n + 28),
								new CGPoint(_ucTank3.View.Frame.Left + _ucTank3.View.Frame.Width / 2 , n + 28),
								new CGPoint(_ucTank3.View.Frame.Left + _ucTank3.View.Frame.Width / 2 , _ucTank3.View.Frame.Y + _ucTank3.View.Frame.Height - 20)
						});
						currentContext.AddPath(line3);
						currentContext.DrawPath(CGPathDrawingMode.FillStroke);
						lbl_pass2_simple.RemoveFromSuperview();
						lbl_pass2_simple = new bobsLabel();
                        if(_parent._Project.passList[1].PermeateSplitInfo.SimpleValueType == ValueType.percent)
                        {
                            lbl_pass2_simple.StringValue = Math.Round(_parent._Project.passList[1].PermeateSplitInfo.Simple,2) + " %";
                        }
                        else
                        {
                            lbl_pass2_simple.StringValue = flowChangeForPrint(_parent._Project.passList[1].PermeateSplitInfo.Simple, _parent._Project.nowUnit.Flow,true) + " " +flowConvert(_parent._Project.nowUnit.Flow);
                        }
                        lbl_pass2_simple.Bordered = false;
                        lbl_pass2_simple.BackgroundColor = NSColor.FromRgba(0, 0, 0, 0);
                        lbl_pass2_simple.Editable = false;
                        View.AddSubview(lbl_pass2_simple);
                        // The label is 10 points right of tank 2's center at n − 2, 30 points off
                        // the run.
                        lbl_pass2_simple.Frame = new CGRect(_ucTank2.View.Frame.Left + _ucTank2.View.Frame.Width / 2 + 10, n - 30 + 28, 100, 25);
						View.AddSubview(pass2_split.View);
						// pass2_split is shared with pass 2's partial branch. When both splits are
						// positive, this later frame is kept.
						pass2_split.View.Frame = new CGRect(_ucStage3_1.View.Frame.Left + 20, n - 4 + 28, pass1_split.View.Frame.Width, pass1_split.View.Frame.Height);
					}




					// 2번페스 농축수 연결선
					NSColor.FromRgba(0, 0, 0, 0).Set();
					yellowColorSelect2.SetStroke();
					// lineTop is the y where a return from pass 2's riser crosses over to pass 1's
					// pump. Each branch that uses it sets it first.
					System.nfloat lineTop = (System.nfloat)0;
					// There are four mutually exclusive returns, one per pair of targetPassNumber
					// 1 or 2 and before or after. Any other target draws no pass 2 return.
					if (_parent._Project.passList[1].RecirculationInfo.Concentrate > 0 && _parent._Project.passList[1].RecirculationInfo.targetPassNumber == 1 && _parent._Project.passList[1].RecirculationInfo.pumpBeforeAfter == beforeAfterPump.before)
					{
						// To find the crossing, take the lower of _concLineY1 and _concLineY2
						// minus 50, let an ERD override it from its own frame, then cap it at
						// _concLineY2. With Y1 120 and Y2 100 this gives 50. An isobaric ERD at Y
						// 300 makes it 170, and the cap then lowers it to 100.
						if (_concLineY1 <= _concLineY2)
						{
							lineTop = _concLineY1 - 50;
						}
						else
						{
							lineTop = _concLineY2 - 50;
						}

						if (_parent._Project.ERD.type == ERDType.Isobaric)
						{
							lineTop = _erdIsobaric.View.Frame.Y - 130;
						}
						if (_parent._Project.ERD.type == ERDType.TurboCharger)
						{
							lineTop = _erdTurboCharger.View.Frame.Y - 100;
						}
						if (lineTop > _concLineY2)
						{
							lineTop = _concLineY2;
						}

						CGPath line4 = new CGPath();
						// erdHeight_10 moves the return leg left of pump 1 by 20 points for an
						// isobaric ERD, 100 for a turbocharger and 0 otherwise. Pump Left 120 with
						// a turbocharger puts the leg at x 20.
						double erdHeight_10 = 0;
						if (_parent._Project.ERD.type == ERDType.Isobaric)
						{
							erdHeight_10 = 20;
						}
						if (_parent._Project.ERD.type == ERDType.TurboCharger)
						{
							erdHeight_10 = 100;
						}
						// The path goes along pass 2's riser from _concLineY2 to lineTop, across
						// to the shifted x, then to the header at Height − 130.
						line4.AddLines(new CGPoint[]{
								new CGPoint(_ucStage2_1.View.Frame.Left + 193,_concLineY2),
								new CGPoint(_ucStage2_1.View.Frame.Left + 193,lineTop),
								new CGPoint(_pump1.View.Frame.Left - erdHeight_10,lineTop),
								new CGPoint(_pump1.View.Frame.Left - erdHeight_10,FrameSize.Height - 130)
						});
						currentContext.AddPath(line4);
						currentContext.DrawPath(CGPathDrawingMode.EOFillStroke);

						View.AddSubview(lbl_pass2_recir);
                        if(_parent._Project.passList[1].RecirculationInfo.ConcentrateValueType == ValueType.percent)
                        {
                            lbl_pass2_recir.StringValue = _parent._Project.passList[1].RecirculationInfo.Concentrate + " %";
                        }
                        else
                        {
                            lbl_pass2_recir.StringValue = flowChangeForPrint(_parent._Project.passList[1].RecirculationInfo.Concentrate, _parent._Project.nowUnit.Flow,false) + " " +flowConvert(_parent._Project.nowUnit.Flow);
                        }
                        lbl_pass2_recir.Bordered = false;
                        lbl_pass2_recir.Editable = false;
                        // The pass 2 recirculation label is placed the same way in all four
                        // branches: 25 points right of the riser, 5 points off _concLineY2.
                        lbl_pass2_recir.Frame = new CGRect(_ucStage2_1.View.Frame.Left + 193 + 25, _concLineY2 - 5, 100, 25);
					}

					if (_parent._Project.passList[1].RecirculationInfo.Concentrate > 0 && _parent._Project.passList[1].RecirculationInfo.targetPassNumber == 1 && _parent._Project.passList[1].RecirculationInfo.pumpBeforeAfter == beforeAfterPump.after)
					{
						// The after-pump return uses the same steps with offsets of 10 and 20. It
						// takes min(Y1, Y2) − 10, lets an ERD override it with Y − 20, then caps
						// it at _concLineY2. With Y1 120 and Y2 100 this gives 90, and a
						// turbocharger at Y 80 makes it 60.
						if (_concLineY1 <= _concLineY2)
						{
							lineTop = _concLineY1 - 10;
						}
						else
						{
							lineTop = _concLineY2 - 10;
						}

						if (_parent._Project.ERD.type == ERDType.Isobaric)
						{
							lineTop = _erdIsobaric.View.Frame.Y - 20;
						}
						if (_parent._Project.ERD.type == ERDType.TurboCharger)
						{
							lineTop = _erdTurboCharger.View.Frame.Y - 20;
						}
						if (lineTop > _concLineY2)
						{
							lineTop = _concLineY2;
						}


						CGPath line4 = new CGPath();
						// This leg ends at pump 1's right edge with no ERD shift.
						line4.AddLines(new CGPoint[]{
								new CGPoint(_ucStage2_1.View.Frame.Left + 193,_concLineY2),
								new CGPoint(_ucStage2_1.View.Frame.Left + 193,lineTop),
								new CGPoint(_pump1.View.Frame.Left + _pump1.View.Frame.Width,lineTop),
								new CGPoint(_pump1.View.Frame.Left + _pump1.View.Frame.Width,FrameSize.Height - 130)
						});
						currentContext.AddPath(line4);
						currentContext.DrawPath(CGPathDrawingMode.EOFillStroke);

						View.AddSubview(lbl_pass2_recir);
                        if(_parent._Project.passList[1].RecirculationInfo.ConcentrateValueType == ValueType.percent)
                        {
                            lbl_pass2_recir.StringValue = _parent._Project.passList[1].RecirculationInfo.Concentrate + " %";
                        }
                        else
                        {
                            lbl_pass2_recir.StringValue = flowChangeForPrint(_parent._Project.passList[1].RecirculationInfo.Concentrate, _parent._Project.nowUnit.Flow,false) + " " +flowConvert(_parent._Project.nowUnit.Flow);
                        }
                        lbl_pass2_recir.Bordered = false;
                        lbl_pass2_recir.Editable = false;
                        lbl_pass2_recir.Frame = new CGRect(_ucStage2_1.View.Frame.Left + 193 + 25, _concLineY2 - 5, 100, 25);
					}



					NSColor.FromRgba(0, 0, 0, 0).Set();
					yellowColorSelect2.SetStroke();

					if (_parent._Project.passList[1].RecirculationInfo.Concentrate > 0 && _parent._Project.passList[1].RecirculationInfo.pumpBeforeAfter == beforeAfterPump.before && _parent._Project.passList[1].RecirculationInfo.targetPassNumber == 2)
					{
						CGPath line4 = new CGPath();
						// A return within pass 2 needs no lineTop. The path runs straight from the
						// riser foot at _concLineY2 to pump 2's Left + 10, then to the header.
						line4.AddLines(new CGPoint[]{
								new CGPoint(_ucStage2_1.View.Frame.Left + 193, _concLineY2),
								new CGPoint(_pump2.View.Frame.Left + 10, _concLineY2),
								new CGPoint(_pump2.View.Frame.Left + 10, FrameSize.Height - 130)

						});
						currentContext.AddPath(line4);
						currentContext.DrawPath(CGPathDrawingMode.EOFillStroke);

						View.AddSubview(lbl_pass2_recir);
                        if(_parent._Project.passList[1].RecirculationInfo.ConcentrateValueType == ValueType.percent)
                        {
                            lbl_pass2_recir.StringValue = _parent._Project.passList[1].RecirculationInfo.Concentrate + " %";
                        }
                        else
                        {
                            lbl_pass2_recir.StringValue = flowChangeForPrint(_parent._Project.passList[1].RecirculationInfo.Concentrate, _parent._Project.nowUnit.Flow,false) + " " +flowConvert(_parent._Project.nowUnit.Flow);
                        }
                        lbl_pass2_recir.Bordered = false;
                        lbl_pass2_recir.Editable = false;
                        lbl_pass2_recir.Frame = new CGRect(_ucStage2_1.View.Frame.Left + 193 + 25, _concLineY2 - 5, 100, 25);
					}


					NSColor.FromRgba(0, 0, 0, 0).Set();
					yellowColorSelect2.SetStroke();
					if (_parent._Project.passList[1].RecirculationInfo.Concentrate > 0 && _parent._Project.passList[1].RecirculationInfo.pumpBeforeAfter == beforeAfterPump.after && _parent._Project.passList[1].RecirculationInfo.targetPassNumber == 2)
					{
						CGPath line4 = new CGPath();
						// The after-pump return within pass 2 puts its leg at pump 2's right edge.
						line4.AddLines(new CGPoint[]{
								new CGPoint(_ucStage2_1.View.Frame.Left + 193,_concLineY2),
								new CGPoint(_pump2.View.Frame.Left + _pump2.View.Frame.Width,_concLineY2),
								new CGPoint(_pump2.View.Frame.Left + _pump2.View.Frame.Width,FrameSize.Height - 130)
						});
						currentContext.AddPath(line4);
						currentContext.DrawPath(CGPathDrawingMode.EOFillStroke);

						View.AddSubview(lbl_pass2_recir);
                        if(_parent._Project.passList[1].RecirculationInfo.ConcentrateValueType == ValueType.percent)
                        {
                            lbl_pass2_recir.StringValue = _parent._Project.passList[1].RecirculationInfo.Concentrate + " %";
                        }
                        else
                        {
                            lbl_pass2_recir.StringValue = flowChangeForPrint(_parent._Project.passList[1].RecirculationInfo.Concentrate, _parent._Project.nowUnit.Flow,false) + " " +flowConvert(_parent._Project.nowUnit.Flow);
                        }
                        lbl_pass2_recir.Bordered = false;
                        lbl_pass2_recir.Editable = false;
                        lbl_pass2_recir.Frame = new CGRect(_ucStage2_1.View.Frame.Left + 193 + 25, _concLineY2 - 5, 100, 25);
					}




					if (_parent._Project.passList[1].RecirculationInfo.Permeate > 0)
					{
						NSColor.FromRgba(0, 0, 0, 0).Set();
						greenColor = NSColor.FromRgb(0, 197, 246);
						greenColor.SetStroke();


						CGPath line3 = new CGPath();

						// Pass 2's permeate recirculation matches pass 1's, except that the
						// crossing stops 210 points before stage 1 instead of 310.
						line3.AddLines(new CGPoint[]{
								new CGPoint(_ucTank2.View.Frame.Left + _ucTank2.View.Frame.Width/2,_ucTank2.View.Frame.Y + _ucTank2.View.Frame.Height/2 + 20),
								new CGPoint(_ucTank2.View.Frame.Left + _ucTank2.View.Frame.Width/2,_ucStage2_1.View.Frame.Y + _ucStage2_1.View.Frame.Height + 5),
								new CGPoint(_ucStage2_1.View.Frame.Left - 210,_ucStage2_1.View.Frame.Y + _ucStage2_1.View.Frame.Height + 5),
								new CGPoint(_ucStage2_1.View.Frame.Left - 210,_ucStage2_1.View.Frame.Y + _ucStage2_1.View.Frame.Height - 40)
						});
						currentContext.AddPath(line3);
						currentContext.DrawPath(CGPathDrawingMode.EOFillStroke);
					}
				}


				if (_parent._Project.passList[2].usePass)
				{
					// Pass 3 repeats the pattern with tank 2, tank 3 and the _ucStage3_* views.
					// Its locals keep pass 2 names, but the frames they read are pass 3's.
					blueColorSelect.SetStroke();

					CGPath line5 = new CGPath();

					// The pass 3 header runs from tank 2's left edge to tank 3's center, again at
					// Height − 130.
					line5.AddLines(new CGPoint[]{
							new CGPoint(_ucTank2.View.Frame.Left,FrameSize.Height - 130),
							new CGPoint(_ucTank3.View.Frame.Left + _ucTank3.View.Frame.Width/2,FrameSize.Height - 130)
					});
					Pos = "3";
					currentContext.AddPath(line5);
					currentContext.DrawPath(CGPathDrawingMode.FillStroke);

					//화살표
					View.AddSubview(pass3_arrowRight1.View);

					pass3_arrowRight1.View.Frame = new CGRect(
								_ucStage3_1.View.Frame.Left - 100,
								FrameSize.Height - 130 - pass1_arrowRight1.View.Frame.Height / 2,
								pass1_arrowRight1.View.Frame.Width,
								pass1_arrowRight1.View.Frame.Height);



					View.AddSubview(pass3_arrowRight2.View);
					pass3_arrowRight2.View.Frame = new CGRect(
							_ucStage3_1.View.Frame.Left + _ucStage1_1.View.Frame.Width - 30,
							FrameSize.Height - 130 - pass1_arrowRight2.View.Frame.Height / 2,
							pass1_arrowRight2.View.Frame.Width,
							pass1_arrowRight2.View.Frame.Height);


			
					View.AddSubview(pass3_concArrow_stage1.View);
					// Pass 3's first concentrate arrow also takes its y from pass 1 stage 1,
					// keeping all three first arrows at one height.
					pass3_concArrow_stage1.View.Frame = new CGRect(
							_ucStage3_1.View.Frame.Left + 190,
							_ucStage1_1.View.Frame.Y - 18,
							pass1_concArrow_stage1.View.Frame.Width,
							pass1_concArrow_stage1.View.Frame.Height);
					if (_parent._Project.passList[2].StageList.Count > 1)
					{
						// Pass 3's connectors read pass 3's stage frames, with the same 80, 20 and
						// 50 offsets as the other passes.
						double pass2_topArrow_2_Y1 = _ucStage3_2.View.Frame.Y + _ucStage3_2.View.Frame.Height - 50;

						CGPath pass2_topArrow_2_line1 = new CGPath();
						pass2_topArrow_2_line1.AddLines(new CGPoint[]{
								new CGPoint(_ucStage3_2.View.Frame.Left + _ucStage3_2.View.Frame.Width - 80, pass2_topArrow_2_Y1),
								new CGPoint(_ucStage3_2.View.Frame.Left + _ucStage3_2.View.Frame.Width + 20, pass2_topArrow_2_Y1),
								new CGPoint(_ucStage3_2.View.Frame.Left + _ucStage3_2.View.Frame.Width + 20, FrameSize.Height - 130)   // 화면 맨 중간으로 내림
						   });
						currentContext.AddPath(pass2_topArrow_2_line1);
						currentContext.DrawPath(CGPathDrawingMode.FillStroke);
						
						View.AddSubview(pass3_arrowtop_stage2.View);
						pass3_arrowtop_stage2.View.Frame = new CGRect(
								_ucStage3_2.View.Frame.Left + _ucStage1_2.View.Frame.Width + 20 - pass1_arrowtop_stage2.View.Frame.Width / 2,
								pass2_topArrow_2_Y1 + 10,
								pass1_arrowtop_stage2.View.Frame.Width,
								pass1_arrowtop_stage2.View.Frame.Height);


						View.AddSubview(pass3_concArrow_stage2.View);
						pass3_concArrow_stage2.View.Frame = new CGRect(
								_ucStage3_2.View.Frame.Left + 190,
								_ucStage3_2.View.Frame.Y - 18,
								pass1_concArrow_stage1.View.Frame.Width,
								pass1_concArrow_stage1.View.Frame.Height);
					}

					if (_parent._Project.passList[2].StageList.Count > 2)
					{
						double pass2_topArrow_3_Y1 = _ucStage3_3.View.Frame.Y + _ucStage3_3.View.Frame.Height - 50;

						CGPath pass2_topArrow_3_line1 = new CGPath();
						pass2_topArrow_3_line1.AddLines(new CGPoint[]{
								new CGPoint(_ucStage3_3.View.Frame.Left + _ucStage3_3.View.Frame.Width - 80, pass2_topArrow_3_Y1),
								new CGPoint(_ucStage3_3.View.Frame.Left + _ucStage3_3.View.Frame.Width + 20, pass2_topArrow_3_Y1),
								new CGPoint(_ucStage3_3.View.Frame.Left + _ucStage3_3.View.Frame.Width + 20, FrameSize.Height - 130)
						});
						currentContext.AddPath(pass2_topArrow_3_line1);
						currentContext.DrawPath(CGPathDrawingMode.FillStroke);
						
						View.AddSubview(pass3_arrowtop_stage3.View);
						pass3_arrowtop_stage3.View.Frame = new CGRect(
								_ucStage3_3.View.Frame.Left + _ucStage1_2.View.Frame.Width + 20 - pass1_arrowtop_stage2.View.Frame.Width / 2,
								pass2_topArrow_3_Y1 + 10,
								pass1_arrowtop_stage2.View.Frame.Width,
								pass1_arrowtop_stage2.View.Frame.Height);
						
						View.AddSubview(pass3_concArrow_stage3.View);
						pass3_concArrow_stage3.View.Frame = new CGRect(
								_ucStage3_3.View.Frame.Left + 190,
								_ucStage3_3.View.Frame.Y - 18,
								pass1_concArrow_stage1.View.Frame.Width,
								pass1_concArrow_stage1.View.Frame.Height);
					}

					if (_parent._Project.passList[2].StageList.Count > 3)
					{
						double pass2_topArrow_4_Y1 = _ucStage3_4.View.Frame.Y + _ucStage3_4.View.Frame.Height - 50;

						CGPath pass2_topArrow_4_line1 = new CGPath();
						pass2_topArrow_4_line1.AddLines(new CGPoint[]{
								new CGPoint(_ucStage3_4.View.Frame.Left + _ucStage3_4.View.Frame.Width - 80, pass2_topArrow_4_Y1),
								new CGPoint(_ucStage3_4.View.Frame.Left + _ucStage3_4.View.Frame.Width + 20, pass2_topArrow_4_Y1),
								new CGPoint(_ucStage3_4.View.Frame.Left + _ucStage3_4.View.Frame.Width + 20, FrameSize.Height - 130)
						});
						currentContext.AddPath(pass2_topArrow_4_line1);
						currentContext.DrawPath(CGPathDrawingMode.FillStroke);
						
						View.AddSubview(pass3_arrowtop_stage4.View);
						pass3_arrowtop_stage4.View.Frame = new CGRect(
								_ucStage3_4.View.Frame.Left + _ucStage1_2.View.Frame.Width + 20 - pass1_arrowtop_stage2.View.Frame.Width / 2,
								pass2_topArrow_4_Y1 + 10,
								pass1_arrowtop_stage2.View.Frame.Width,
								pass1_arrowtop_stage2.View.Frame.Height);

						View.AddSubview(pass3_concArrow_stage4.View);
						pass3_concArrow_stage4.View.Frame = new CGRect(
								_ucStage3_4.View.Frame.Left + 190,
								_ucStage3_4.View.Frame.Y - 18,
								pass1_concArrow_stage1.View.Frame.Width,
								pass1_concArrow_stage1.View.Frame.Height);
					}




					if (_parent._Project.passList[2].StageList.Count > 4)
					{
						double pass2_topArrow_5_Y1 = _ucStage3_5.View.Frame.Y + _ucStage3_5.View.Frame.Height - 50;

						CGPath pass2_topArrow_5_line1 = new CGPath();
						pass2_topArrow_5_line1.AddLines(new CGPoint[]{
								new CGPoint(_ucStage3_5.View.Frame.Left + _ucStage3_5.View.Frame.Width - 80, pass2_topArrow_5_Y1),
								new CGPoint(_ucStage3_5.View.Frame.Left + _ucStage3_5.View.Frame.Width + 20, pass2_topArrow_5_Y1),
								new CGPoint(_ucStage3_5.View.Frame.Left + _ucStage3_5.View.Frame.Width + 20, FrameSize.Height - 130)
						});
						currentContext.AddPath(pass2_topArrow_5_line1);
						currentContext.DrawPath(CGPathDrawingMode.FillStroke);
						
						View.AddSubview(pass3_arrowtop_stage5.View);
						pass3_arrowtop_stage5.View.Frame = new CGRect(
								_ucStage3_5.View.Frame.Left + _ucStage1_2.View.Frame.Width + 20 - pass1_arrowtop_stage2.View.Frame.Width / 2,
								pass2_topArrow_5_Y1 + 10,
								pass1_arrowtop_stage2.View.Frame.Width,
								pass1_arrowtop_stage2.View.Frame.Height);


						View.AddSubview(pass3_concArrow_stage5.View);
						pass3_concArrow_stage5.View.Frame = new CGRect(
								_ucStage3_5.View.Frame.Left + 190,
								_ucStage3_5.View.Frame.Y - 18,
								pass1_concArrow_stage1.View.Frame.Width,
								pass1_concArrow_stage1.View.Frame.Height);
					}




					if (_parent._Project.passList[2].StageList.Count > 5)
					{
						// For stages 6 to 8 of pass 3, the arrow positions are taken from pass 3
						// stage 2's right edge and pass 3 stage 1's Left + 190.
						double pass2_topArrow_6_Y1 = _ucStage3_6.View.Frame.Y + _ucStage3_6.View.Frame.Height - 50;

						CGPath pass2_topArrow_6_line1 = new CGPath();
						pass2_topArrow_6_line1.AddLines(new CGPoint[]{
								new CGPoint(_ucStage3_6.View.Frame.Left + _ucStage3_6.View.Frame.Width - 80, pass2_topArrow_6_Y1),
								new CGPoint(_ucStage3_6.View.Frame.Left + _ucStage3_6.View.Frame.Width + 20, pass2_topArrow_6_Y1),
								new CGPoint(_ucStage3_6.View.Frame.Left + _ucStage3_6.View.Frame.Width + 20, FrameSize.Height - 130)
						});
						currentContext.AddPath(pass2_topArrow_6_line1);
						currentContext.DrawPath(CGPathDrawingMode.FillStroke);
						
						View.AddSubview(pass1_arrowtop_stage6.View);
						pass1_arrowtop_stage6.View.Frame = new CGRect(
								_ucStage3_2.View.Frame.Left + _ucStage3_2.View.Frame.Width + 20 - pass1_arrowtop_stage4.View.Frame.Width / 2,
								pass2_topArrow_6_Y1 + 10,
								pass1_arrowtop_stage3.View.Frame.Width,
								pass1_arrowtop_stage4.View.Frame.Height);

						View.AddSubview(pass1_concArrow_stage6.View);
						pass1_concArrow_stage6.View.Frame = new CGRect(
								_ucStage3_1.View.Frame.Left + 190,
								_ucStage3_6.View.Frame.Y - 18,
								pass1_concArrow_stage1.View.Frame.Width,
								pass1_concArrow_stage1.View.Frame.Height);
					}




					if (_parent._Project.passList[2].StageList.Count > 6)
					{
						double pass2_topArrow_7_Y1 = _ucStage3_7.View.Frame.Y + _ucStage3_7.View.Frame.Height - 50;

						CGPath pass2_topArrow_7_line1 = new CGPath();
						pass2_topArrow_7_line1.AddLines(new CGPoint[]{
								new CGPoint(_ucStage3_7.View.Frame.Left + _ucStage3_7.View.Frame.Width - 80, pass2_topArrow_7_Y1),
								new CGPoint(_ucStage3_7.View.Frame.Left + _ucStage3_7.View.Frame.Width + 20, pass2_topArrow_7_Y1),
								new CGPoint(_ucStage3_7.View.Frame.Left + _ucStage3_7.View.Frame.Width + 20, FrameSize.Height - 130)
						});
						currentContext.AddPath(pass2_topArrow_7_line1);
						currentContext.DrawPath(CGPathDrawingMode.FillStroke);
						
						View.AddSubview(pass1_arrowtop_stage7.View);
						pass1_arrowtop_stage7.View.Frame = new CGRect(
								_ucStage3_2.View.Frame.Left + _ucStage3_2.View.Frame.Width + 20 - pass1_arrowtop_stage5.View.Frame.Width / 2,
								pass2_topArrow_7_Y1 + 10,
								pass1_arrowtop_stage3.View.Frame.Width,
								pass1_arrowtop_stage4.View.Frame.Height);

						View.AddSubview(pass1_concArrow_stage7.View);
						pass1_concArrow_stage7.View.Frame = new CGRect(
								_ucStage3_1.View.Frame.Left + 190,
								_ucStage3_7.View.Frame.Y - 18,
								pass1_concArrow_stage1.View.Frame.Width,
								pass1_concArrow_stage1.View.Frame.Height);
					}

					if (_parent._Project.passList[2].StageList.Count > 7)
					{
						double pass2_topArrow_8_Y1 = _ucStage3_8.View.Frame.Y + _ucStage3_8.View.Frame.Height - 50;

						CGPath pass2_topArrow_8_line1 = new CGPath();
						pass2_topArrow_8_line1.AddLines(new CGPoint[]{
								new CGPoint(_ucStage3_8.View.Frame.Left + _ucStage3_8.View.Frame.Width - 80, pass2_topArrow_8_Y1),
								new CGPoint(_ucStage3_8.View.Frame.Left + _ucStage3_8.View.Frame.Width + 20, pass2_topArrow_8_Y1),
								new CGPoint(_ucStage3_8.View.Frame.Left + _ucStage3_8.View.Frame.Width + 20, FrameSize.Height - 130)
						});
						currentContext.AddPath(pass2_topArrow_8_line1);
						currentContext.DrawPath(CGPathDrawingMode.FillStroke);
						
						View.AddSubview(pass1_arrowtop_stage8.View);
						pass1_arrowtop_stage8.View.Frame = new CGRect(
								_ucStage3_2.View.Frame.Left + _ucStage3_2.View.Frame.Width + 20 - pass1_arrowtop_stage4.View.Frame.Width / 2,
								pass2_topArrow_8_Y1 + 10,
								pass1_arrowtop_stage3.View.Frame.Width,
								pass1_arrowtop_stage4.View.Frame.Height);

						View.AddSubview(pass1_concArrow_stage8.View);
						pass1_concArrow_stage8.View.Frame = new CGRect(
								_ucStage3_1.View.Frame.Left + 190,
								_ucStage3_8.View.Frame.Y - 18,
								pass1_concArrow_stage1.View.Frame.Width,
								pass1_concArrow_stage1.View.Frame.Height);
					}


					yellowColorSelect.SetStroke();

					CGPath line7 = new CGPath();

					// Pass 3's concentrate riser is at pass 3 stage 1's Left + 193 and ends at
					// _concLineY3.
					line7.AddLines(new CGPoint[]{
							new CGPoint(_ucStage3_1.View.Frame.Left + 193,(double)(FrameSize.Height) - (double)pumpStartTop - (double)100),
							new CGPoint(_ucStage3_1.View.Frame.Left + 193,_concLineY3)	// 높이 고정
					});
					currentContext.AddPath(line7);
					currentContext.DrawPath(CGPathDrawingMode.FillStroke);

					NSColor.FromRgba (0, 0, 0, 0).Set();
					NSColor.FromRgb (211, 202, 102).SetStroke ();
					// lineTop here is separate from pass 2's. It is reset before each later block.
					System.nfloat lineTop = 0;
					if (_parent._Project.passList[2].RecirculationInfo.Concentrate > 0 && _parent._Project.passList[2].RecirculationInfo.targetPassNumber == 1 && _parent._Project.passList[2].RecirculationInfo.pumpBeforeAfter == beforeAfterPump.before) {
						// The crossing starts at the lowest of the three concentrate lines minus
						// 60. It is capped at _concLineY3, and only after the cap does an ERD
						// override it (Y − 140 or Y − 110), so the ERD value is not capped. With
						// Y1 120, Y2 100 and Y3 90 this gives 30, and a turbocharger at Y 300
						// makes it 190.
						if (_concLineY1 <= _concLineY2) {
							lineTop = _concLineY1 - 60;
						} else {
							lineTop = _concLineY2 - 60;
						}
						if (_concLineY3 - 60 <= lineTop) {
							lineTop = _concLineY3 - 60;
						}

						if (lineTop > _concLineY3) {
							lineTop = _concLineY3;
						}
						if (_parent._Project.ERD.type == ERDType.Isobaric) {
							lineTop = _erdIsobaric.View.Frame.Y - 140;
						}
						if (_parent._Project.ERD.type == ERDType.TurboCharger) {
							lineTop = _erdTurboCharger.View.Frame.Y - 110;
						}
						


						CGPath line4 = new CGPath();
						// The leg sits 10 points further left than pass 2's: pump 1's Left − 10 −
						// erdHeight_10. With no ERD and pump Left 120 it is at x 110, where pass
						// 2's is at 120.
						double erdHeight_10 = 0;
						if (_parent._Project.ERD.type == ERDType.Isobaric)
						{
							erdHeight_10 = 20;
						}
						if (_parent._Project.ERD.type == ERDType.TurboCharger)
						{
							erdHeight_10 = 100;
						}

						// 농축수

						line4.AddLines(new CGPoint[]{
								new CGPoint(_ucStage3_1.View.Frame.Left + 193,_concLineY3),
								new CGPoint(_ucStage3_1.View.Frame.Left + 193,lineTop),
								new CGPoint(_pump1.View.Frame.Left - 10 - erdHeight_10,lineTop),
								new CGPoint(_pump1.View.Frame.Left - 10 - erdHeight_10, FrameSize.Height - 130)
						});
						currentContext.AddPath(line4);
						currentContext.DrawPath(CGPathDrawingMode.FillStroke);
						
						View.AddSubview(lbl_pass3_recir);
                        if(_parent._Project.passList[2].RecirculationInfo.ConcentrateValueType == ValueType.percent)
                        {
                            lbl_pass3_recir.StringValue = _parent._Project.passList[2].RecirculationInfo.Concentrate + " %";
                        }
                        else
                        {
                            lbl_pass3_recir.StringValue = flowChangeForPrint(_parent._Project.passList[2].RecirculationInfo.Concentrate, _parent._Project.nowUnit.Flow,false) + " " +flowConvert(_parent._Project.nowUnit.Flow);
                        }
                        lbl_pass3_recir.Bordered = false;
                        lbl_pass3_recir.Editable = false;
                        // Pass 3's recirculation label is 25 points right of its riser and 5
                        // points off _concLineY3 in every branch.
                        lbl_pass3_recir.Frame = new CGRect(_ucStage3_1.View.Frame.Left + 193 + 25, _concLineY3 - 5, 100, 25);
                    }
                    NSColor.FromRgba(0,0,0,0).Set();
                    NSColor.FromRgb (211, 202, 102).SetStroke ();
                    lineTop = 0;
                    if (_parent._Project.passList[2].RecirculationInfo.Concentrate > 0 && _parent._Project.passList[2].RecirculationInfo.targetPassNumber == 1 && _parent._Project.passList[2].RecirculationInfo.pumpBeforeAfter == beforeAfterPump.after) {
                        // The after-pump return uses offsets of 20, the same min and cap order,
                        // and an ERD override to Y − 20 after the cap. With Y1 120, Y2 100 and Y3
                        // 90 it first gets 80, then Y3 − 20 = 70.
                        if (_concLineY1 <= _concLineY2) {
                            lineTop = _concLineY1 - 20;
                        } else {
                            lineTop = _concLineY2 - 20;
                        }
                        if (_concLineY3 - 20 <= lineTop) {
                            lineTop = _concLineY3 - 20;
                        }
                        if (lineTop > _concLineY3) {
                            lineTop = _concLineY3;
                        }

                        if (_parent._Project.ERD.type == ERDType.Isobaric) {
                            lineTop = _erdIsobaric.View.Frame.Y - 20;
                        }
                        if (_parent._Project.ERD.type == ERDType.TurboCharger) {
                            lineTop = _erdTurboCharger.View.Frame.Y - 20;
                        }
                        CGPath line4 = new CGPath();
                        // This leg ends 10 points inside pump 1's right edge.
                        line4.AddLines(new CGPoint[]{
                        new CGPoint(_ucStage3_1.View.Frame.Left + 193,_concLineY3),
           new CGPoint(_ucStage3_1.View.Frame.Left + 193,lineTop),
                        new CGPoint(_pump1.View.Frame.Left + _pump1.View.Frame.Width - 10,lineTop),
                        new CGPoint(_pump1.View.Frame.Left + _pump1.View.Frame.Width - 10, FrameSize.Height - 130)
                    });
                        currentContext.AddPath(line4);
                        currentContext.DrawPath(CGPathDrawingMode.FillStroke);
                        
                        View.AddSubview(lbl_pass3_recir);
                        if(_parent._Project.passList[2].RecirculationInfo.ConcentrateValueType == ValueType.percent)
                        {
                            lbl_pass3_recir.StringValue = _parent._Project.passList[2].RecirculationInfo.Concentrate + " %";
                        }
                        else
                        {
                            lbl_pass3_recir.StringValue = flowChangeForPrint(_parent._Project.passList[2].RecirculationInfo.Concentrate, _parent._Project.nowUnit.Flow,false) + " " +flowConvert(_parent._Project.nowUnit.Flow);
                        }
                        lbl_pass3_recir.Bordered = false;
                        lbl_pass3_recir.Editable = false;
                        lbl_pass3_recir.Frame = new CGRect(_ucStage3_1.View.Frame.Left + 193 + 25, _concLineY3 - 5, 100, 25);
                    }

                    NSColor.FromRgba(0,0,0,0).Set();
                    NSColor.FromRgb (211, 202, 102).SetStroke ();
                    lineTop = 0;
                    // For a return to pass 2, the crossing y is the lower of _concLineY2 and
                    // _concLineY3 minus 10, computed whether or not the branch draws. The path
                    // starts on the riser's x at that y rather than at _concLineY3. Y2 100 and Y3
                    // 90 give 80.
                    if(_concLineY2 <= _concLineY3) {
                        lineTop = _concLineY2 - 10;
                    } else {
                        lineTop = _concLineY3 - 10;
                    }
                    if (_parent._Project.passList[2].RecirculationInfo.Concentrate > 0 && _parent._Project.passList[2].RecirculationInfo.pumpBeforeAfter == beforeAfterPump.before && _parent._Project.passList[2].RecirculationInfo.targetPassNumber == 2) {
                        CGPath line4 = new CGPath();
                        // The before-pump leg runs along pump 2's left edge itself, with no inset.
                        line4.AddLines(new CGPoint[]{
                            new CGPoint(_ucStage3_1.View.Frame.Left + 193,lineTop),

                            new CGPoint(_pump2.View.Frame.Left,lineTop),
                            new CGPoint(_pump2.View.Frame.Left, FrameSize.Height - 130)

                    });
                        currentContext.AddPath(line4);
                        currentContext.DrawPath(CGPathDrawingMode.EOFillStroke);
                        
                        View.AddSubview(lbl_pass3_recir);
                        if(_parent._Project.passList[2].RecirculationInfo.ConcentrateValueType == ValueType.percent)
                        {
                            lbl_pass3_recir.StringValue = _parent._Project.passList[2].RecirculationInfo.Concentrate + " %";
                        }
                        else
                        {
                            lbl_pass3_recir.StringValue = flowChangeForPrint(_parent._Project.passList[2].RecirculationInfo.Concentrate, _parent._Project.nowUnit.Flow,false) + " " +flowConvert(_parent._Project.nowUnit.Flow);
                        }
                        lbl_pass3_recir.Bordered = false;
                        lbl_pass3_recir.Editable = false;
                        lbl_pass3_recir.Frame = new CGRect(_ucStage3_1.View.Frame.Left + 193 + 25, _concLineY3 - 5, 100, 25);
                    }

                    NSColor.FromRgba(0,0,0,0).Set();
                    NSColor.FromRgb (211, 202, 102).SetStroke ();
                    lineTop = 0;
                    // The after-pump block recomputes the same crossing y. Its leg sits 10 points
                    // inside pump 2's right edge.
                    if(_concLineY2 <= _concLineY3) {
                        lineTop = _concLineY2 - 10;
                    } else {
                        lineTop = _concLineY3 - 10;
                    }
                    if (_parent._Project.passList[2].RecirculationInfo.Concentrate > 0 && _parent._Project.passList[2].RecirculationInfo.pumpBeforeAfter == beforeAfterPump.after && _parent._Project.passList[2].RecirculationInfo.targetPassNumber == 2) {
                        CGPath line4 = new CGPath();
                        line4.AddLines(new CGPoint[]{
                            new CGPoint(_ucStage3_1.View.Frame.Left + 193,lineTop),

                            new CGPoint(_pump2.View.Frame.Left + _pump2.View.Frame.Width - 10,lineTop),
                            new CGPoint(_pump2.View.Frame.Left + _pump2.View.Frame.Width - 10, FrameSize.Height - 130)
                    });
                        currentContext.AddPath(line4);
                        currentContext.DrawPath(CGPathDrawingMode.EOFillStroke);
                        
                        View.AddSubview(lbl_pass3_recir);
                        if(_parent._Project.passList[2].RecirculationInfo.ConcentrateValueType == ValueType.percent)
                        {
                            lbl_pass3_recir.StringValue = _parent._Project.passList[2].RecirculationInfo.Concentrate + " %";
                        }
                        else
                        {
                            lbl_pass3_recir.StringValue = flowChangeForPrint(_parent._Project.passList[2].RecirculationInfo.Concentrate, _parent._Project.nowUnit.Flow,false) + " " +flowConvert(_parent._Project.nowUnit.Flow);
                        }
                        lbl_pass3_recir.Bordered = false;
                        lbl_pass3_recir.Editable = false;
                        lbl_pass3_recir.Frame = new CGRect(_ucStage3_1.View.Frame.Left + 193 + 25, _concLineY3 - 5, 100, 25);
                    }
                    NSColor.FromRgba(0,0,0,0).Set();
                    NSColor.FromRgb (211, 202, 102).SetStroke ();
                    lineTop = 0;
                    // A return within pass 3 needs no crossing. It runs at _concLineY3 from the
                    // riser to pump 3's Left + 10, or to 10 inside pump 3's right edge for the
                    // after-pump case.
                    if (_parent._Project.passList[2].RecirculationInfo.Concentrate > 0 && _parent._Project.passList[2].RecirculationInfo.targetPassNumber == 3 && _parent._Project.passList[2].RecirculationInfo.pumpBeforeAfter == beforeAfterPump.before) {
                        CGPath line4 = new CGPath();
                        line4.AddLines(new CGPoint[]{
                            new CGPoint(_ucStage3_1.View.Frame.Left + 193,_concLineY3),

                            new CGPoint(_pump3.View.Frame.Left + 10,_concLineY3),
                            new CGPoint(_pump3.View.Frame.Left + 10, FrameSize.Height - 130)
                        });
                        currentContext.AddPath(line4);
                        currentContext.DrawPath(CGPathDrawingMode.EOFillStroke);

                        View.AddSubview(lbl_pass3_recir);
                        if(_parent._Project.passList[2].RecirculationInfo.ConcentrateValueType == ValueType.percent)
                        {
                            lbl_pass3_recir.StringValue = _parent._Project.passList[2].RecirculationInfo.Concentrate + " %";
                        }
                        else
                        {
                            lbl_pass3_recir.StringValue = flowChangeForPrint(_parent._Project.passList[2].RecirculationInfo.Concentrate,_parent._Project.nowUnit.Flow,false) + " " +flowConvert(_parent._Project.nowUnit.Flow);
                        }
                        lbl_pass3_recir.Bordered = false;
                        lbl_pass3_recir.Editable = false;
                        lbl_pass3_recir.Frame = new CGRect(_ucStage3_1.View.Frame.Left + 193 + 25, _concLineY3 - 5, 100, 25);
                    }

                    NSColor.FromRgba(0,0,0,0).Set();
                    NSColor.FromRgb (211, 202, 102).SetStroke ();
                    lineTop = 0;
                    if (_parent._Project.passList[2].RecirculationInfo.Concentrate > 0 && _parent._Project.passList[2].RecirculationInfo.targetPassNumber == 3 && _parent._Project.passList[2].RecirculationInfo.pumpBeforeAfter == beforeAfterPump.after) {

                        CGPath line4 = new CGPath();
                        line4.AddLines(new CGPoint[]{
                            new CGPoint(_ucStage3_1.View.Frame.Left + 193,_concLineY3),

                            new CGPoint(_pump3.View.Frame.Left + _pump3.View.Frame.Width - 10,_concLineY3),
                            new CGPoint(_pump3.View.Frame.Left + _pump3.View.Frame.Width - 10, FrameSize.Height - 130)
                        });
                        currentContext.AddPath(line4);
                        currentContext.DrawPath(CGPathDrawingMode.EOFillStroke);


                        View.AddSubview(lbl_pass3_recir);
                        if(_parent._Project.passList[2].RecirculationInfo.ConcentrateValueType == ValueType.percent)
                        {
                            lbl_pass3_recir.StringValue = _parent._Project.passList[2].RecirculationInfo.Concentrate + " %";
                        }
                        else
                        {
                            lbl_pass3_recir.StringValue = flowChangeForPrint(_parent._Project.passList[2].RecirculationInfo.Concentrate, _parent._Project.nowUnit.Flow,false) + " " +flowConvert(_parent._Project.nowUnit.Flow);
                        }
                        lbl_pass3_recir.Bordered = false;
                        lbl_pass3_recir.Editable = false;
                        lbl_pass3_recir.Frame = new CGRect(_ucStage3_1.View.Frame.Left + 193 + 25, _concLineY3 - 5, 100, 25);
                    }

                    if (_parent._Project.passList[2].RecirculationInfo.Permeate > 0)
                    {
                        NSColor.FromRgba(0, 0, 0, 0).Set();
                        greenColor = NSColor.FromRgb(0, 197, 246);
                        greenColor.SetStroke();

                        CGPath line3 = new CGPath();

                        // Pass 3's permeate recirculation follows pass 2's shape from tank 3,
                        // crossing to 210 points before pass 3 stage 1.
                        line3.AddLines(new CGPoint[]{
                                new CGPoint(_ucTank3.View.Frame.Left + _ucTank3.View.Frame.Width/2,_ucTank3.View.Frame.Y + _ucTank3.View.Frame.Height/2 + 20),
                                new CGPoint(_ucTank3.View.Frame.Left + _ucTank3.View.Frame.Width/2,_ucStage3_1.View.Frame.Y + _ucStage3_1.View.Frame.Height + 5),
                                new CGPoint(_ucStage3_1.View.Frame.Left - 210,_ucStage3_1.View.Frame.Y + _ucStage3_1.View.Frame.Height + 5),
                                new CGPoint(_ucStage3_1.View.Frame.Left - 210,_ucStage3_1.View.Frame.Y + _ucStage3_1.View.Frame.Height - 40)
                        });
                        currentContext.AddPath(line3);
                        currentContext.DrawPath(CGPathDrawingMode.EOFillStroke);
                    }
                }

				// SaveState pushes the current graphics state, including the 4-point width and the
				// last stroke color, onto the context's state stack.
				currentContext.SaveState ();
			}
			catch(Exception exception)
			{
				// Exceptions from getting the context, reading view frames, calling the format
				// helpers or indexing passList all land here. The box shows the exception text and
				// the step marker, and the drawing and subview changes made before the failure are
				// not undone.
				MessageBox.Show(exception.Message+"/step:" + Pos);
			}
		}
	}
}
