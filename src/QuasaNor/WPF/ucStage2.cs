/*
 * A Cocoa view that edits one stage of one pass in the parent controller's project. The stage has
 * up to five element rows, each with a product combo box, a length field and add/remove buttons,
 * plus a vessel count and boost and back pressure fields. AwakeFromNib loads the combo titles and
 * pressure formatters. setParent must then run before any handler fires: it derives the pass and
 * stage indices from `name`, fills the controls from the model, collapses unused rows and wires
 * the mouse-leave handlers. Every edit writes straight into
 * `_parent._Project.passList[_passIdx].StageList[_stageIdx]` and then calls
 * `updateProjectBoxAllControls` so the parent can redraw.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Foundation;
using SoltaVo;
using AppKit;
using System.Xml;
using Newtonsoft.Json;
using CoreGraphics;


namespace QuasaNor.WPF
{
    /// <summary>
    /// Registered under this name so that nib/storyboard instances of the view are created as this
    /// class through the coder constructor.
    /// </summary>
    [Register("ucStage2")]
    public class ucStage2 : NSView
    {
        /// <summary>
        /// Repeating timer that blinks the boost pressure image. blinkBoostPressure2 creates it and
        /// blinkBoostPressure2Stop tears it down; it is null whenever no blink is running.
        /// </summary>
        private NSTimer _timer_boostPressure;
        /// <summary>
        /// Toggle flag read and flipped on each timer tick. When true, the next tick shows the
        /// image; when false, the next tick hides it. It is reset to false whenever the timer is
        /// torn down.
        /// </summary>
        private bool _blinkBoost;
        /// <summary>
        /// Owning controller whose `_Project` holds the model this view edits. It is null until
        /// setParent runs, which is why the combo handlers check it first.
        /// </summary>
        private ucProjectController _parent;
        /// <summary>
        /// Vertical space, in points, removed by setParent when element rows 3–5 are hidden (26 per
        /// hidden row). It is exposed so the caller can lay out stacked stage views.
        /// </summary>
        public float _loseHeight;
        /// <summary>
        /// Zero-based pass index parsed from `name` in setParent. It is used directly as an index
        /// into `passList`.
        /// </summary>
        public int _passIdx;
        /// <summary>
        /// Zero-based stage index. setParent stores the parsed one-based stage number minus one, so
        /// "stage1" maps to `StageList[0]`.
        /// </summary>
        public int _stageIdx;
        /// <summary>
        /// Placeholder text loaded from the language XML in AwakeFromNib. It is added only to the
        /// first combo box, as its first item.
        /// </summary>
        private string _selectProduct = string.Empty;
        /// <summary>
        /// Text of the last item in every combo box. Choosing it opens the product editor instead
        /// of assigning a product; it stays empty if the language file is missing.
        /// </summary>
        private string _addNewtitle = string.Empty;
        /// <summary>
        /// Instance name in the form parsed by setParent (digits after "pass" and after "stage",
        /// separated by an underscore). It is also passed to the information dialog as the stage
        /// name.
        /// </summary>
        public string name { get; set; }

        #region Outlets

        /// <summary>
        /// The outlet properties below are filled from the nib by their names. Element rows 1–5 map
        /// to ElementList indices 0–4, and the handlers depend on that fixed pairing.
        /// </summary>
        [Outlet]
        private NSButton btn_add1 { get; set; }

        [Outlet]
        private NSButton btn_add2 { get; set; }

        [Outlet]
        private NSButton btn_add3 { get; set; }

        [Outlet]
        private NSButton btn_add4 { get; set; }

        [Outlet]
        private NSButton btn_addStage { get; set; }

        [Outlet]
        private NSButton btn_remove2 { get; set; }

        [Outlet]
        private NSButton btn_remove3 { get; set; }

        [Outlet]
        private NSButton btn_remove4 { get; set; }

        [Outlet]
        private NSButton btn_remove5 { get; set; }

        [Outlet]
        private NSButton btn_removeStage { get; set; }

        [Outlet]
        private NSButton btn_stageInfo { get; set; }

        [Outlet]
        private NSComboBox cb_element1 { get; set; }

        [Outlet]
        private NSComboBox cb_element2 { get; set; }

        [Outlet]
        private NSComboBox cb_element3 { get; set; }

        [Outlet]
        private NSComboBox cb_element4 { get; set; }

        [Outlet]
        private NSComboBox cb_element5 { get; set; }

        [Outlet]
        private NSImageView img_backpressureImage { get; set; }

        [Outlet]
        private NSImageView img_backpressureTriangle { get; set; }

        [Outlet]
        private NSImageView img_pressureImage { get; set; }

        [Outlet]
        private NSImageView img_pressureTriangle { get; set; }

        [Outlet]
        private NSImageView img_stageBottom { get; set; }

        [Outlet]
        private NSImageView img_stageMain { get; set; }

        [Outlet]
        private NSTextField lbl_psi1 { get; set; }

        [Outlet]
        private NSTextField lbl_psi2 { get; set; }

        [Outlet]
        private NSTextField lblLength { get; set; }

        [Outlet]
        private NSTextField lblPV { get; set; }

        [Outlet]
        private BobsTextField txt_backPressure { get; set; }

        [Outlet]
        private BobsTextField txt_boostPressure { get; set; }

        [Outlet]
        private BobsTextField txt_length1 { get; set; }

        [Outlet]
        private BobsTextField txt_length2 { get; set; }

        [Outlet]
        private BobsTextField txt_length3 { get; set; }

        [Outlet]
        private BobsTextField txt_length4 { get; set; }

        [Outlet]
        private BobsTextField txt_length5 { get; set; }

        [Outlet]
        private BobsTextField txt_NumberOfPV { get; set; }

        /// <summary>
        /// Disposes each outlet that is still set and clears its reference, so a second call does
        /// nothing for outlets already released.
        /// </summary>
        private void ReleaseDesignerOutlets()
        {
            if (btn_add1 != null)
            {
                btn_add1.Dispose();
                btn_add1 = null;
            }

            if (btn_add2 != null)
            {
                btn_add2.Dispose();
                btn_add2 = null;
            }

            if (btn_add3 != null)
            {
                btn_add3.Dispose();
                btn_add3 = null;
            }

            if (btn_add4 != null)
            {
                btn_add4.Dispose();
                btn_add4 = null;
            }

            if (btn_addStage != null)
            {
                btn_addStage.Dispose();
                btn_addStage = null;
            }

            if (btn_remove2 != null)
            {
                btn_remove2.Dispose();
                btn_remove2 = null;
            }

            if (btn_remove3 != null)
            {
                btn_remove3.Dispose();
                btn_remove3 = null;
            }

            if (btn_remove4 != null)
            {
                btn_remove4.Dispose();
                btn_remove4 = null;
            }

            if (btn_remove5 != null)
            {
                btn_remove5.Dispose();
                btn_remove5 = null;
            }

            if (btn_removeStage != null)
            {
                btn_removeStage.Dispose();
                btn_removeStage = null;
            }

            if (btn_stageInfo != null)
            {
                btn_stageInfo.Dispose();
                btn_stageInfo = null;
            }

            if (cb_element1 != null)
            {
                cb_element1.Dispose();
                cb_element1 = null;
            }

            if (cb_element2 != null)
            {
                cb_element2.Dispose();
                cb_element2 = null;
            }

            if (cb_element3 != null)
            {
                cb_element3.Dispose();
                cb_element3 = null;
            }

            if (cb_element4 != null)
            {
                cb_element4.Dispose();
                cb_element4 = null;
            }

            if (cb_element5 != null)
            {
                cb_element5.Dispose();
                cb_element5 = null;
            }

            if (img_backpressureImage != null)
            {
                img_backpressureImage.Dispose();
                img_backpressureImage = null;
            }

            if (img_backpressureTriangle != null)
            {
                img_backpressureTriangle.Dispose();
                img_backpressureTriangle = null;
            }

            if (img_pressureImage != null)
            {
                img_pressureImage.Dispose();
                img_pressureImage = null;
            }

            if (img_pressureTriangle != null)
            {
                img_pressureTriangle.Dispose();
                img_pressureTriangle = null;
            }

            if (img_stageBottom != null)
            {
                img_stageBottom.Dispose();
                img_stageBottom = null;
            }

            if (img_stageMain != null)
            {
                img_stageMain.Dispose();
                img_stageMain = null;
            }

            if (lbl_psi1 != null)
            {
                lbl_psi1.Dispose();
                lbl_psi1 = null;
            }

            if (lbl_psi2 != null)
            {
                lbl_psi2.Dispose();
                lbl_psi2 = null;
            }

            if (txt_backPressure != null)
            {
                txt_backPressure.Dispose();
                txt_backPressure = null;
            }

            if (txt_boostPressure != null)
            {
                txt_boostPressure.Dispose();
                txt_boostPressure = null;
            }

            if (txt_length1 != null)
            {
                txt_length1.Dispose();
                txt_length1 = null;
            }

            if (txt_length2 != null)
            {
                txt_length2.Dispose();
                txt_length2 = null;
            }

            if (txt_length3 != null)
            {
                txt_length3.Dispose();
                txt_length3 = null;
            }

            if (txt_length4 != null)
            {
                txt_length4.Dispose();
                txt_length4 = null;
            }

            if (txt_length5 != null)
            {
                txt_length5.Dispose();
                txt_length5 = null;
            }

            if (txt_NumberOfPV != null)
            {
                txt_NumberOfPV.Dispose();
                txt_NumberOfPV = null;
            }

            if (lblPV != null)
            {
                lblPV.Dispose();
                lblPV = null;
            }

            if (lblLength != null)
            {
                lblLength.Dispose();
                lblLength = null;
            }
        }

        #endregion

        #region Text Changed

        private void Txt_Length5_MouseLeave1(BobsTextField textField)
        {
            LengthSum();
        }

        private void Txt_Length4_MouseLeave1(BobsTextField textField)
        {
            LengthSum();
        }

        private void Txt_Length3_MouseLeave1(BobsTextField textField)
        {
            LengthSum();
        }

        private void Txt_Length2_MouseLeave1(BobsTextField textField)
        {
            LengthSum();
        }

        private void Txt_Length1_MouseLeave1(BobsTextField textField)
        {
            MessageBox.Show("length 1 leave");
            LengthSum();
        }

        /// <summary>
        /// Adds up the five length fields, skipping empty ones, and warns when the total passes 8.
        /// For example, 3 + 3 + 3 gives 9 and triggers the message, while 4 + 4 gives exactly 8 and
        /// does not. The warning does not change any field or the model.
        /// </summary>
        private void LengthSum()
        {
            double length = 0;

            if (txt_length1.StringValue != "")
            {
                length += txt_length1.DoubleValue;
            }
            if (txt_length2.StringValue != "")
            {
                length += txt_length2.DoubleValue;
            }
            if (txt_length3.StringValue != "")
            {
                length += txt_length3.DoubleValue;
            }
            if (txt_length4.StringValue != "")
            {
                length += txt_length4.DoubleValue;
            }
            if (txt_length5.StringValue != "")
            {
                length += txt_length5.DoubleValue;
            }

            // The test is strictly greater than, so a total of exactly 8 is allowed.
            if (length > 8)
            {
                MessageBox.Show("Only max 8 permitted");
            }
        }

        /// <summary>
        /// Runs once the outlets are connected from the nib, so the controls can be touched here.
        /// It runs before setParent, so `_selectProduct` and `_addNewtitle` are ready when
        /// setComboboxValues builds the lists.
        /// </summary>
        public override void AwakeFromNib()
        {
            base.AwakeFromNib();
            
            // The path is relative to the application's startup folder. If the file is missing,
            // the two titles keep their empty initial values and the combos get empty placeholder
            // and add-new entries.
            string comboboxTitleLangPath = Application.StartupPath + "/lang/default/ComboboxTitles.xml";            

            if (File.Exists(comboboxTitleLangPath) == true)
            {
                var doc = new XmlDocument();
                doc.Load(comboboxTitleLangPath);

                // Only the first `lanStrings/lang` node is read. Its `SelectProduct` and
                // `AddNewElement` attributes supply the two combo titles.
                var top_node = doc.SelectSingleNode("lanStrings/lang");

                //load from each lanstring and save as variables
                _selectProduct = new NSString(top_node.Attributes["SelectProduct"].Value.ToString());
                _addNewtitle = new NSString(top_node.Attributes["AddNewElement"].Value.ToString());                
            }
          
            // Only the two pressure fields get the numeric formatter. The length and vessel fields
            // are parsed with int.Parse in their handlers instead.
            txt_backPressure.Formatter = new NumberOnlyFormatter();
            txt_boostPressure.Formatter = new NumberOnlyFormatter();
        }

        /// <summary>
        /// Relabels the vessel-count label, the length label and the add-stage button from a
        /// language node. A null node leaves all three labels unchanged.
        /// </summary>
        public void setLanguageNode(XmlNode node)
        {
            if (node == null)
            {
                return;
            }

            // Each key names an entry in the given node that LanguageSupporter uses to replace the
            // control's text.
            LanguageSupporter.changeText(this.lblPV, node, "Main_Diagram_1stPass_PressureVesselNumber");
            LanguageSupporter.changeText(this.lblLength, node, "Main_Diagram_1stPass_PressureVesselLength");
            LanguageSupporter.changeText(this.btn_addStage, node, "Main_Diagram_1stPass_AddStage2");
        }

        /// <summary>
        /// Converts the typed boost pressure from the project's current pressure unit to stored PSI
        /// through Q_Conversion.pressureChangeForSave. Any failure, such as unparsable text, stores
        /// 0 instead. The parent is refreshed in both cases.
        /// </summary>
        private void Txt_BoostPressure_MouseLeave(BobsTextField textField)
        {
            try
            {
                _parent._Project.passList[_passIdx].StageList[_stageIdx].boostPressurePSI = Q_Conversion.pressureChangeForSave(double.Parse(txt_boostPressure.Text), _parent._Project.nowUnit.Pressure);
                
            }
            catch
            {
                // A stored value of 0 makes setParent hide the boost pressure controls on the next
                // rebuild, since they are hidden whenever the value is not above 0.
                _parent._Project.passList[_passIdx].StageList[_stageIdx].boostPressurePSI = 0;
            }

            // The refresh sits outside the try, so it runs after both a successful save and the
            // fallback to 0.
            _parent.updateProjectBoxAllControls();

        }

        /// <summary>
        /// Works the same way as the boost handler but for back pressure: the display unit is
        /// converted to PSI, any failure stores 0, and the parent is always refreshed.
        /// </summary>
        private void Txt_BackPressure_MouseLeave(BobsTextField textField)
        {
            try
            {
                _parent._Project.passList[_passIdx].StageList[_stageIdx].backPressurePSI = Q_Conversion.pressureChangeForSave(double.Parse(txt_backPressure.Text), _parent._Project.nowUnit.Pressure);
            }
            catch
            {
                _parent._Project.passList[_passIdx].StageList[_stageIdx].backPressurePSI = 0;
            }
            _parent.updateProjectBoxAllControls();
        }



        /// <summary>
        /// Shows the boost pressure image, triangle, field and unit label so the user can enter a
        /// value. Nothing is hidden here, and the method never starts the blink timer.
        /// </summary>
        public void blinkBoostPressure()
        {
            // For the last stage of the pass (Count − 1 equals the zero-based index) the method
            // returns without showing anything. With three stages, only stage indices 0 and 1 show
            // the controls.
            if (_parent._Project.passList[_passIdx].StageList.Count - 1 == _stageIdx)
            {
                return;
            }
            else
            {
                img_pressureTriangle.Hidden = false;
                txt_boostPressure.Hidden = false;
                lbl_psi2.Hidden = false;
                img_pressureImage.Hidden = false;
            }
        }

        /// <summary>
        /// Restarts the blink. Any existing timer is stopped first, then a new 0.5-second repeating
        /// timer toggles the boost pressure image's visibility.
        /// </summary>
        public void blinkBoostPressure2()
        {
            try
            {
                // When no timer exists, `_timer_boostPressure` is null and the empty catch
                // swallows the exception. As a result, `_blinkBoost` is not reset on that path.
                _timer_boostPressure.Invalidate();
                _timer_boostPressure.Dispose();
                _timer_boostPressure = null;
                _blinkBoost = false;
            }
            catch
            {
            }
            
            // The timer is scheduled on the current run loop, so ticks run on the thread that
            // called this method. Each tick flips both the image's Hidden state and `_blinkBoost`.
            _timer_boostPressure = NSTimer.CreateRepeatingScheduledTimer(TimeSpan.FromSeconds(0.5), delegate
            {
                if (_blinkBoost)
                {
                    img_pressureImage.Hidden = false;
                    _blinkBoost = false;
                }
                else
                {
                    img_pressureImage.Hidden = true;
                    _blinkBoost = true;
                }
            });
            // Fire runs the first tick at once instead of waiting half a second. Starting from
            // `_blinkBoost` false, it hides the image and sets the flag to true.
            _timer_boostPressure.Fire();

        }

        /// <summary>
        /// Stops and releases the blink timer. The image's Hidden state is not touched, so it stays
        /// as the last tick left it. Calling this with no timer running does nothing, because the
        /// catch swallows the exception.
        /// </summary>
        public void blinkBoostPressure2Stop()
        {
            try
            {
                _timer_boostPressure.Invalidate();
                _timer_boostPressure.Dispose();
                _timer_boostPressure = null;
                _blinkBoost = false;
            }
            catch
            {
            }

        }

        /// <summary>
        /// Shows the back pressure image, triangle, field and unit label. Unlike
        /// blinkBoostPressure, it does this for every stage, including the last one.
        /// </summary>
        public void blinkBackPressure()
        {
            img_backpressureTriangle.Hidden = false;
            txt_backPressure.Hidden = false;
            lbl_psi1.Hidden = false;
            img_backpressureImage.Hidden = false;
        }

        /// <summary>
        /// Saves the fifth length field into ElementList[4]. If the text is not an integer or the
        /// stage has fewer than five elements, the exception is swallowed, and the refresh inside
        /// the try is skipped as well.
        /// </summary>
        private void Txt_Length5_MouseLeave(BobsTextField textField)
        {
            try
            {
                // int.Parse rejects decimals, so "2.5" leaves the stored length unchanged.
                // LengthSum, by contrast, reads DoubleValue.
                _parent._Project.passList[_passIdx].StageList[_stageIdx].ElementList[4].Length = int.Parse(txt_length5.Text);
                _parent.updateProjectBoxAllControls();
            }
            catch
            {
            }

            
        }

        private void Txt_Length4_MouseLeave(BobsTextField textField)
        {
            try
            {
                _parent._Project.passList[_passIdx].StageList[_stageIdx].ElementList[3].Length = int.Parse(txt_length4.Text);
                _parent.updateProjectBoxAllControls();
            }
            catch
            {
            }
        }

        private void Txt_Length3_MouseLeave(BobsTextField textField)
        {
            try
            {
                _parent._Project.passList[_passIdx].StageList[_stageIdx].ElementList[2].Length = int.Parse(txt_length3.Text);
                _parent.updateProjectBoxAllControls();
            }
            catch
            {
            }
        }

        private void Txt_Length2_MouseLeave(BobsTextField textField)
        {
            try
            {
                _parent._Project.passList[_passIdx].StageList[_stageIdx].ElementList[1].Length = int.Parse(txt_length2.Text);
                _parent.updateProjectBoxAllControls();
            }
            catch
            {
            }
        }

        private void Txt_Length1_MouseLeave(BobsTextField textField)
        {
            try
            {
                _parent._Project.passList[_passIdx].StageList[_stageIdx].ElementList[0].Length = int.Parse(txt_length1.Text);
                _parent.updateProjectBoxAllControls();
            }
            catch
            {
            }

        }

        /// <summary>
        /// Stores the number of pressure vessels for the stage. Text that is not an integer is
        /// ignored, and no refresh happens in that case.
        /// </summary>
        private void Txt_NumberOfPV_MouseLeave(BobsTextField textField)
        {
            try
            {
                _parent._Project.passList[_passIdx].StageList[_stageIdx].NumberOfVessels = int.Parse(txt_NumberOfPV.Text);
                _parent.updateProjectBoxAllControls();
            }
            catch
            {
            }
        }
        #endregion

        #region Control Button Clicked
        /// <summary>
        /// Appends a new element with an empty product name and length 0 to the end of the stage's
        /// list. The new element is not inserted after row 1. The parent refresh is expected to
        /// rebuild the rows to show it.
        /// </summary>
        [Action("btn_add1Clicked:")]
        private void btn_add1Clicked(NSObject sender)
        {
            CProduct p = new CProduct();
            p.ProductName = "";
            p.Length = 0;
            _parent._Project.passList[_passIdx].StageList[_stageIdx].ElementList.Add(p);
            _parent.updateProjectBoxAllControls();
        }

        [Action("btn_add2Clicked:")]
        private void btn_add2Clicked(NSObject sender)
        {
            CProduct p = new CProduct();
            p.ProductName = "";
            p.Length = 0;
            _parent._Project.passList[_passIdx].StageList[_stageIdx].ElementList.Add(p);
            _parent.updateProjectBoxAllControls();
        }

        [Action("btn_add3Clicked:")]
        private void btn_add3Clicked(NSObject sender)
        {
            CProduct p = new CProduct();
            p.ProductName = "";
            // This button alone seeds the new element with length 3 rather than 0.
            p.Length = 3;
            _parent._Project.passList[_passIdx].StageList[_stageIdx].ElementList.Add(p);
            _parent.updateProjectBoxAllControls();
        }

        [Action("btn_add4Clicked:")]
        private void btn_add4Clicked (NSObject sender)
        {
            CProduct p = new CProduct();
            p.ProductName = "";
            p.Length = 0;
            _parent._Project.passList[_passIdx].StageList[_stageIdx].ElementList.Add(p);
            _parent.updateProjectBoxAllControls();
        }

        /// <summary>
        /// Appends a new stage to the current pass with zero vessels and one empty element, so the
        /// new stage view has at least ElementList[0] to bind to.
        /// </summary>
        [Action("btn_addStageClicked:")]
        private void btn_addStageClicked(NSObject sender)
        {
            // The pass's partial permeate split is reset to 0 before the stage is added.
            _parent._Project.passList[_passIdx].PermeateSplitInfo.Partial = 0;

            CStage s = new CStage();
            s.NumberOfVessels = 0;       
            // The loop runs exactly once, so every new stage starts with a single element.
            for (int i = 0; i < 1; i++)
            {
                CProduct c = new CProduct();
                c.ProductName = string.Empty;
                c.Length = 0;
                s.ElementList.Add(c);
            }

            _parent._Project.passList[_passIdx].StageList.Add(s);
            _parent.updateProjectBoxAllControls();
        }

        /// <summary>
        /// Opens the element information window modally for this stage. RunModalForWindow blocks
        /// here until the modal session is stopped.
        /// </summary>
        [Action("btn_openInformationClicked:")]
        private void btn_openInformationClicked(NSObject sender)
        {
            frm_elementInformationController controller = new frm_elementInformationController();  
            controller.Window.setParent(_parent);
            controller.Window.setStageName(this.name);
            // The parent and stage name are handed to the window before the modal session starts,
            // so they are in place when the window runs.
            NSApplication.SharedApplication.RunModalForWindow(controller.Window);
        }

        /// <summary>
        /// Removes the element shown in row 2 (index 1). Remove takes the element object rather
        /// than an index, so the list must have at least two entries for the indexer to succeed.
        /// </summary>
        [Action("btn_remove2Clicked:")]
        private void btn_remove2Clicked(NSObject sender)
        {
            _parent._Project.passList[_passIdx].StageList[_stageIdx].ElementList.Remove(_parent._Project.passList[_passIdx].StageList[_stageIdx].ElementList[1]);
            _parent.updateProjectBoxAllControls();
        }

        [Action("btn_remove3Clicked:")]
        private void btn_remove3Clicked(NSObject sender)
        {
            _parent._Project.passList[_passIdx].StageList[_stageIdx].ElementList.Remove(_parent._Project.passList[_passIdx].StageList[_stageIdx].ElementList[2]);
            _parent.updateProjectBoxAllControls();
        }

        [Action("btn_remove4Clicked:")]
        private void btn_remove4Clicked(NSObject sender)
        {
            _parent._Project.passList[_passIdx].StageList[_stageIdx].ElementList.Remove(_parent._Project.passList[_passIdx].StageList[_stageIdx].ElementList[3]);
            _parent.updateProjectBoxAllControls();
        }

        [Action("btn_remove5Clicked:")]
        private void btn_remove5Clicked(NSObject sender)
        {
            _parent._Project.passList[_passIdx].StageList[_stageIdx].ElementList.Remove(_parent._Project.passList[_passIdx].StageList[_stageIdx].ElementList[4]);
            _parent.updateProjectBoxAllControls();
        }

        /// <summary>
        /// Deletes this stage from its pass. For the first stage of pass index 1 or 2, it resets
        /// the whole pass to a single empty stage and turns the pass off rather than leaving it
        /// with no stages.
        /// </summary>
        [Action("btn_removeStageClicked:")]
        private void btn_removeStageClicked(NSObject sender)
        {
            // Pass index 0 always falls through to a plain removal. The stage 1 of pass 0 button
            // is hidden in setParent.
            if (_passIdx == 1 || _passIdx == 2)
            {
                if (_stageIdx == 0)
                {
                    // The list is cleared and rebuilt with one stage holding one default element,
                    // so later code that indexes `StageList[0].ElementList[0]` still finds an
                    // entry.
                    _parent._Project.passList[_passIdx].StageList.Clear();
                    CStage p = new CStage();
                    CProduct c = new CProduct();
                    p.ElementList.Add(c);
                    _parent._Project.passList[_passIdx].StageList.Add(p);
                    // With the pass switched off, the matching design-condition flags below are
                    // cleared and its flows are zeroed, so no stale targets remain for a disabled
                    // pass.
                    _parent._Project.passList[_passIdx].usePass = false;

                    //disable recovery, concentrate, permeate
                    if (_passIdx == 1)
                    {
                        _parent._Project.DesignCondition.useConcentrate2 = false;
                        _parent._Project.DesignCondition.useRecovery2 = false;
                        _parent._Project.DesignCondition.usePermeate2 = false;
                    }
                    else if (_passIdx == 2)
                    {
                        _parent._Project.DesignCondition.useConcentrate3 = false;
                        _parent._Project.DesignCondition.useRecovery3 = false;
                        _parent._Project.DesignCondition.usePermeate3 = false;
                    }

                    //set initial value
                    _parent._Project.passList[_passIdx].Recovery = 0;
                    _parent._Project.passList[_passIdx].ConcentrateFlow = 0;
                    _parent._Project.passList[_passIdx].PermeateFlow = 0;

                    _parent.updateProjectBoxAllControls();

                    return;
                }
            }

            // Plain removal for any other stage. Stages after it move down by one index, and the
            // parent refresh is expected to rebind the views accordingly.
            _parent._Project.passList[_passIdx].StageList.Remove(_parent._Project.passList[_passIdx].StageList[_stageIdx]);
            _parent.updateProjectBoxAllControls();
        }
        #endregion

        #region Combobox
        /// <summary>
        /// Used when the view is created from a nib; the coder supplies the archived state.
        /// </summary>
        [Export("initWithCoder:")]
        public ucStage2(NSCoder coder) : base(coder)
        {
            Initialize();
        }

        /// <summary>
        /// Used when the runtime wraps an existing native view instance.
        /// </summary>
        public ucStage2(IntPtr handle) : base(handle)
        {
            Initialize();
        }

        /// <summary>
        /// Left empty. All real setup happens in AwakeFromNib and setParent.
        /// </summary>
        private void Initialize()
        {
            
        }

        /// <summary>
        /// Binds this view to its model entry and builds the display. The order matters: indices
        /// are parsed from `name`, the combo boxes are filled, the fields are populated, unused
        /// rows are collapsed and the frames shifted, the buttons are adjusted, the handlers are
        /// wired, and finally the length total is checked.
        /// </summary>
        public void setParent(ucProjectController p)
        {
            _parent = p;
            // For example, a name of "pass0_stage2" becomes "0_2", split into ["0", "2"]. That
            // gives passIdx 0 and stageIdx 2, stored as `_stageIdx` 1.
            string[] splitStage = this.name.Replace("pass", string.Empty).Replace("stage", string.Empty).Split('_');
            int passIdx = int.Parse(splitStage[0]);
            int stageIdx = int.Parse(splitStage[1]);

            _passIdx = passIdx;
            _stageIdx = stageIdx - 1;

            // The one-based stageIdx is compared with Count. A view for stage 3 when the pass has
            // only 2 stages returns here, leaving its controls unfilled and its handlers unwired.
            if (_parent._Project.passList[_passIdx].StageList.Count < stageIdx)
            {
                return;
            }

            //stage info warning
            if (_parent._Project.passList[_passIdx].StageList[_stageIdx].isWarning)
            {
                // A stage flagged with a warning gets the red information icon. Otherwise the icon
                // keeps whatever image the nib set.
                btn_stageInfo.Image = NSImage.ImageNamed("information_icon_red");
            }

            // The combos are filled before the text fields. Their SelectionChanged handlers are
            // attached inside setComboboxValues.
            setComboboxValues();
            int ProductCount = _parent._Project.passList[passIdx].StageList[_stageIdx].ElementList.Count;

            txt_NumberOfPV.Text = _parent._Project.passList[_passIdx].StageList[_stageIdx].NumberOfVessels.ToString();


            // The length fields are filled in row order. The first missing element throws and ends
            // the block, so fields past the element count keep their nib text.
            try
            {
                txt_length1.Text = _parent._Project.passList[_passIdx].StageList[_stageIdx].ElementList[0].Length.ToString();
                txt_length2.Text = _parent._Project.passList[_passIdx].StageList[_stageIdx].ElementList[1].Length.ToString();
                txt_length3.Text = _parent._Project.passList[_passIdx].StageList[_stageIdx].ElementList[2].Length.ToString();
                txt_length4.Text = _parent._Project.passList[_passIdx].StageList[_stageIdx].ElementList[3].Length.ToString();
                txt_length5.Text = _parent._Project.passList[_passIdx].StageList[_stageIdx].ElementList[4].Length.ToString();
            }
            catch
            {
            }

            

            // Pressures are stored in PSI and converted to the project's current unit for display.
            // The unit name is also written into both unit labels.
            txt_backPressure.Text = Q_Conversion.pressureChangeForPrint(_parent._Project.passList[_passIdx].StageList[_stageIdx].backPressurePSI, _parent._Project.nowUnit.Pressure).ToString();
            txt_boostPressure.Text = Q_Conversion.pressureChangeForPrint(_parent._Project.passList[_passIdx].StageList[_stageIdx].boostPressurePSI, _parent._Project.nowUnit.Pressure).ToString();

            lbl_psi1.StringValue = _parent._Project.nowUnit.Pressure.ToString();
            lbl_psi2.StringValue = _parent._Project.nowUnit.Pressure.ToString();


            // These controls are shown only for a positive pressure. The later `<= 0` blocks hide
            // them otherwise, so their final visibility follows the stored value alone.
            if (_parent._Project.passList[_passIdx].StageList[_stageIdx].boostPressurePSI > 0)
            {
                img_pressureTriangle.Hidden = false;
                txt_boostPressure.Hidden = false;
                lbl_psi2.Hidden = false;
                img_pressureImage.Hidden = false;
            }


            if (_parent._Project.passList[_passIdx].StageList[_stageIdx].backPressurePSI > 0)
            {
                img_backpressureTriangle.Hidden = false;
                txt_backPressure.Hidden = false;
                lbl_psi1.Hidden = false;
                img_backpressureImage.Hidden = false;
            }
            


            // Each of rows 5, 4 and 3 that is hidden collapses 26 points. For example, with
            // ProductCount 2, rows 5, 4 and 3 are hidden, height becomes 78 and the view frame
            // becomes 220 − 78 = 142.
            int height = 0;
            if (ProductCount < 5)
            {
                txt_length5.Hidden = true;
                cb_element5.Hidden = true;
                btn_remove5.Hidden = true;
                height += 26;
            }

            if (ProductCount < 4)
            {
                txt_length4.Hidden = true;
                cb_element4.Hidden = true;
                btn_add4.Hidden = true;
                btn_remove4.Hidden = true;     
                height += 26;
            }

            if (ProductCount < 3)
            {
                txt_length3.Hidden = true;
                cb_element3.Hidden = true;
                btn_add3.Hidden = true;
                btn_remove3.Hidden = true;
                height += 26;
            }

            // Row 2 is hidden when there is only one element, but no height is added. ProductCount
            // 1 therefore collapses the same 78 points as ProductCount 2.
            if (ProductCount < 2)
            {
                txt_length2.Hidden = true;
                cb_element2.Hidden = true;
                btn_add2.Hidden = true;
                btn_remove2.Hidden = true;     
            }

            //window height setting
            img_stageMain.Frame = new CGRect(img_stageMain.Frame.Left, img_stageMain.Frame.Top + height, img_stageMain.Frame.Width, img_stageMain.Frame.Height - height);
            // The bottom image, add-stage button, boost pressure controls and remove-stage button
            // are each shifted by the collapsed height, keeping them next to the last visible row.
            // The main image is also shrunk by the same amount.
            img_stageBottom.Frame = new CGRect(img_stageBottom.Frame.Left, img_stageBottom.Frame.Top + height, img_stageBottom.Frame.Width, img_stageBottom.Frame.Height);

            btn_addStage.Frame = new CGRect(btn_addStage.Frame.Left, btn_addStage.Frame.Top + height, btn_addStage.Frame.Width, btn_addStage.Frame.Height);
            img_pressureImage.Frame = new CGRect(img_pressureImage.Frame.Left, img_pressureImage.Frame.Top + height, img_pressureImage.Frame.Width, img_pressureImage.Frame.Height);
            img_pressureTriangle.Frame = new CGRect(img_pressureTriangle.Frame.Left, img_pressureTriangle.Frame.Top + height, img_pressureTriangle.Frame.Width, img_pressureTriangle.Frame.Height);

            txt_boostPressure.Frame = new CGRect(txt_boostPressure.Frame.Left, txt_boostPressure.Frame.Top + height, txt_boostPressure.Frame.Width, txt_boostPressure.Frame.Height);
            
            lbl_psi2.Frame = new CGRect(lbl_psi2.Frame.Left, lbl_psi2.Frame.Top + height, lbl_psi2.Frame.Width, lbl_psi2.Frame.Height);
            btn_removeStage.Frame = new CGRect(btn_removeStage.Frame.Left, btn_removeStage.Frame.Top + height, btn_removeStage.Frame.Width, btn_removeStage.Frame.Height);

            // The view's own height is 220 minus the collapsed space. Its origin is left
            // unchanged.
            Frame = new CGRect(Frame.Left, Frame.Top, Frame.Width, 220 - height);            
            // The collapsed amount is stored so the caller can read it from the view.
            _loseHeight = height;


            //Last stageidx
            if (_parent._Project.passList[passIdx].StageList.Count > stageIdx || stageIdx == 8)
            {
                // Add-stage is shown only on the last stage of the pass and never on stage 8,
                // which caps the pass at eight stages. For example, with three stages, only the
                // stage 3 view shows it.
                btn_addStage.Hidden = true;
            }

            // Each row's add button is hidden once the next row exists, so only the add button on
            // the last row stays visible.
            if (ProductCount > 1)
            {
                btn_add1.Hidden = true;
            }

            if (ProductCount > 2)
            {
                btn_add2.Hidden = true;
                // When the add button is hidden, the remove button moves to the add button's x
                // position so no gap is left.
                btn_remove2.Frame = new CGRect(btn_add2.Frame.Left, btn_remove2.Frame.Top, btn_remove2.Frame.Width, btn_remove2.Frame.Height);
            }

            if (ProductCount > 3)
            {
                btn_add3.Hidden = true;
                btn_remove3.Frame = new CGRect(btn_add3.Frame.Left, btn_remove3.Frame.Top, btn_remove3.Frame.Width, btn_remove3.Frame.Height);
            }

            if (ProductCount > 4)
            {
                btn_add4.Hidden = true;
                btn_remove4.Frame = new CGRect(btn_add4.Frame.Left, btn_remove4.Frame.Top, btn_remove4.Frame.Width, btn_remove4.Frame.Height);
            }


            //don't remove first stage of first passidx
            if (stageIdx == 1 && passIdx == 0)
            {
                // When stageIdx is 1 and passIdx is 0, the remove-stage button is hidden.
                btn_removeStage.Hidden = true;
            }

            //Event Setting
            txt_NumberOfPV.mouseLeave += Txt_NumberOfPV_MouseLeave;
            // Each length handler writes to its matching ElementList index (0–4) when the mouse
            // leaves the field.
            txt_length1.mouseLeave += Txt_Length1_MouseLeave;
            txt_length2.mouseLeave += Txt_Length2_MouseLeave;
            txt_length3.mouseLeave += Txt_Length3_MouseLeave;
            txt_length4.mouseLeave += Txt_Length4_MouseLeave;
            txt_length5.mouseLeave += Txt_Length5_MouseLeave;

            txt_backPressure.mouseLeave += Txt_BackPressure_MouseLeave;
            txt_boostPressure.mouseLeave += Txt_BoostPressure_MouseLeave;

            // These hide blocks run after the earlier show blocks. For a stored pressure of 0 or
            // less, they turn the pressure controls off again.
            if (_parent._Project.passList[_passIdx].StageList[_stageIdx].backPressurePSI <= 0)
            {
                img_backpressureImage.Hidden = true;
                img_backpressureTriangle.Hidden = true;
                txt_backPressure.Hidden = true;
                lbl_psi1.Hidden = true;
            }


            if (_parent._Project.passList[_passIdx].StageList[_stageIdx].boostPressurePSI <= 0)
            {
                img_pressureImage.Hidden = true;
                img_pressureTriangle.Hidden = true;
                txt_boostPressure.Hidden = true;
                lbl_psi2.Hidden = true;
            }
            // Runs the length check once with the loaded values, so an existing total above 8
            // shows the warning as the view is built.
            LengthSum();
        }

        /// <summary>
        /// Replaces only the first length field's text. The model is not updated; that happens only
        /// through the mouse-leave handler.
        /// </summary>
        public void setText(string txt)
        {
            this.txt_length1.Text = txt;
        }

        /// <summary>
        /// Rebuilds all five product lists. The first combo starts with the select-product
        /// placeholder. Every combo then gets a red seawater header and its products, a red
        /// brackish header and its products, and finally the add-new entry. The current product
        /// names are applied before the add-new entry is appended.
        /// </summary>
        public void setComboboxValues()
        {
            // The lists are cleared first so that repeated calls do not stack duplicate entries.
            cb_element1.RemoveAll();
            cb_element2.RemoveAll();
            cb_element3.RemoveAll();
            cb_element4.RemoveAll();
            cb_element5.RemoveAll();
            // Only cb_element1 gets the placeholder. For the other four combos, index 0 is the red
            // "Seawater RO Elements" header.
            cb_element1.Add(new NSString(_selectProduct));

            // Only products whose names start with these two prefixes are listed, each group
            // ordered by `No`. Products with any other name never appear in the combos.
            var swList = _parent._Project.editProductList.Where(p => p.productsName.StartsWith("SELSALIO SW")).OrderBy(x => x.No);
            var bwList = _parent._Project.editProductList.Where(p=> p.productsName.StartsWith("SELSALIO BW")).OrderBy(x => x.No);
            
            //Red Line
            NSMutableAttributedString line = new NSMutableAttributedString("Seawater RO Elements");
            // The range covers the whole header, since "Seawater RO Elements" is 20 characters
            // long. This keeps the full text red.
            NSRange lineRange = new NSRange(0, 20);
            line.AddAttribute(NSStringAttributeKey.ForegroundColor, NSColor.Red, lineRange);
            line.EndEditing();
            
            // The same attributed header object is added to all five combos as a separate list
            // item.
            cb_element1.Add(line);
            cb_element2.Add(line);
            cb_element3.Add(line);
            cb_element4.Add(line);
            cb_element5.Add(line);


            // Each product is added to every combo, so all five rows offer the same choices in the
            // same order.
            foreach (products item in swList)
            {
                cb_element1.Add(new NSString(item.productsName));
                cb_element2.Add(new NSString(item.productsName));
                cb_element3.Add(new NSString(item.productsName));
                cb_element4.Add(new NSString(item.productsName));
                cb_element5.Add(new NSString(item.productsName));
            }




            //Red Line
            NSMutableAttributedString line2 = new NSMutableAttributedString(new NSAttributedString("Brackish RO Elements"));
            // "Brackish RO Elements" is also 20 characters long, so this range colours the whole
            // header.
            NSRange lineRange2 = new NSRange(0, 20);
            line2.AddAttribute(NSStringAttributeKey.ForegroundColor, NSColor.Red, lineRange2);
            line2.EndEditing();
            cb_element1.Add(line2);
            cb_element2.Add(line2);
            cb_element3.Add(line2);
            cb_element4.Add(line2);
            cb_element5.Add(line2);

            foreach (products item in bwList)
            {
                cb_element1.Add(new NSString(item.productsName));
                cb_element2.Add(new NSString(item.productsName));
                cb_element3.Add(new NSString(item.productsName));
                cb_element4.Add(new NSString(item.productsName));
                cb_element5.Add(new NSString(item.productsName));
            }




            // Each row's current product name is written as the combo text. A missing element
            // throws and is ignored, leaving that combo's text empty.
            try
            {
                cb_element1.StringValue = _parent._Project.passList[_passIdx].StageList[_stageIdx].ElementList[0].ProductName;
            }
            catch
            {
            }

            try
            {
                cb_element2.StringValue = _parent._Project.passList[_passIdx].StageList[_stageIdx].ElementList[1].ProductName;
            }
            catch
            {
            }

            try
            {
                cb_element3.StringValue = _parent._Project.passList[_passIdx].StageList[_stageIdx].ElementList[2].ProductName;
            }
            catch
            {
            }                

            try
            {
                cb_element4.StringValue = _parent._Project.passList[_passIdx].StageList[_stageIdx].ElementList[3].ProductName;
            }
            catch
            {
            }

            try
            {
                cb_element5.StringValue = _parent._Project.passList[_passIdx].StageList[_stageIdx].ElementList[4].ProductName;
            }
            catch
            {
            }

            // The add-new entry is always the last item in each combo, after both product groups.
            cb_element1.Add(new NSString(_addNewtitle));
            cb_element2.Add(new NSString(_addNewtitle));
            cb_element3.Add(new NSString(_addNewtitle));
            cb_element4.Add(new NSString(_addNewtitle));
            cb_element5.Add(new NSString(_addNewtitle));


            // A combo with no product name falls back to item 0. That is the placeholder for the
            // first combo and the seawater header for the other four.
            if (cb_element1.StringValue == "")
            {
                cb_element1.SelectItem(0);
            }

            if (cb_element2.StringValue == "")
            {
                cb_element2.SelectItem(0);
            }

            if (cb_element3.StringValue == "")
            {
                cb_element3.SelectItem(0);
            }

            if (cb_element4.StringValue == "")
            {
                cb_element4.SelectItem(0);
            }

            if (cb_element5.StringValue == "")
            {
                cb_element5.SelectItem(0);
            }

            //Inherit New Element
            cb_element1.SelectionChanged += Cb_Element1_SelectionChanged;
            // The handlers are attached after the initial selections are made above.
            cb_element2.SelectionChanged += Cb_Element2_SelectionChanged;
            cb_element3.SelectionChanged += Cb_Element3_SelectionChanged;
            cb_element4.SelectionChanged += Cb_Element4_SelectionChanged;
            cb_element5.SelectionChanged += Cb_Element5_SelectionChanged;
        }

        /// <summary>
        /// Returns the first product in the project's editable list whose name matches exactly.
        /// When there is no match, First throws and a freshly constructed products object is
        /// returned instead.
        /// </summary>
        private products getProductByName(string name)
        {
            try
            {
                // The match is case-sensitive and requires the full name, so a header or
                // placeholder string only matches a product with that exact name.
                return _parent._Project.editProductList.Where(p => p.productsName == name).First();
            }
            catch
            {

            }

            return new products();
        }

        /// <summary>
        /// Applies the product chosen in row 1 to ElementList[0]. The other four handlers do the
        /// same for their own row and index.
        /// </summary>
        private void Cb_Element1_SelectionChanged(object sender, EventArgs e)
        {
            // Returns when setParent has not yet assigned the owning controller.
            if (_parent == null)
            {
                return;
            }

            // Choosing the add-new entry opens the parent's product editor and then refreshes. The
            // element itself is not changed.
            if (cb_element1.SelectedValue.ToString() == _addNewtitle)
            {
                _parent.showEditProduct();
                _parent.updateProjectBoxAllControls();
                return;
            }

            // The selected value is resolved back to a product record, so the stored number,
            // rejection and size come from the product list rather than from the combo text.
            products p = getProductByName(cb_element1.SelectedValue.ToString());

            // When the looked-up product has an empty name, the element is left unchanged.
            if (p.productsName == "")
            {
                return;
            }


            // Product number, name, rejection percentage and element size are copied together so
            // the element stays consistent with one product record. Length is not touched.
            _parent._Project.passList[_passIdx].StageList[_stageIdx].ElementList[0].ProductNumebr = p.No;
            _parent._Project.passList[_passIdx].StageList[_stageIdx].ElementList[0].ProductName = p.productsName;
            _parent._Project.passList[_passIdx].StageList[_stageIdx].ElementList[0].Rejection_percent = p.rejection;
            _parent._Project.passList[_passIdx].StageList[_stageIdx].ElementList[0].ElementSize = p.elementSize;
            _parent.updateProjectBoxAllControls();
        }

        /// <summary>
        /// Row 2 handler: same steps as row 1, but it writes to ElementList[1].
        /// </summary>
        private void Cb_Element2_SelectionChanged(object sender, EventArgs e)
        {
            if (_parent == null)
            {
                return;
            }

            if (cb_element2.SelectedValue.ToString() == _addNewtitle)
            {
                _parent.showEditProduct();
                _parent.updateProjectBoxAllControls();
                return;
            }

            products p = getProductByName(cb_element2.SelectedValue.ToString());
            if (p.productsName == "")
            {
                return;
            }

            _parent._Project.passList[_passIdx].StageList[_stageIdx].ElementList[1].ProductNumebr = p.No;
            _parent._Project.passList[_passIdx].StageList[_stageIdx].ElementList[1].ProductName = p.productsName;
            _parent._Project.passList[_passIdx].StageList[_stageIdx].ElementList[1].Rejection_percent = p.rejection;
            _parent._Project.passList[_passIdx].StageList[_stageIdx].ElementList[1].ElementSize = p.elementSize;
            _parent.updateProjectBoxAllControls();
        }

        /// <summary>
        /// Row 3 handler: same steps as row 1, but it writes to ElementList[2].
        /// </summary>
        private void Cb_Element3_SelectionChanged(object sender, EventArgs e)
        {
            if (_parent == null)
            {
                return;
            }

            if (cb_element3.SelectedValue.ToString() == _addNewtitle)
            {
                _parent.showEditProduct();
                _parent.updateProjectBoxAllControls();
                return;
            }

            products p = getProductByName(cb_element3.SelectedValue.ToString());
            if (p.productsName == "")
            {
                return;
            }

            _parent._Project.passList[_passIdx].StageList[_stageIdx].ElementList[2].ProductNumebr = p.No;
            _parent._Project.passList[_passIdx].StageList[_stageIdx].ElementList[2].ProductName = p.productsName;
            _parent._Project.passList[_passIdx].StageList[_stageIdx].ElementList[2].Rejection_percent = p.rejection;
            _parent._Project.passList[_passIdx].StageList[_stageIdx].ElementList[2].ElementSize = p.elementSize;
            _parent.updateProjectBoxAllControls();
        }

        /// <summary>
        /// Row 4 handler: same steps as row 1, but it writes to ElementList[3].
        /// </summary>
        private void Cb_Element4_SelectionChanged(object sender, EventArgs e)
        {
            if (_parent == null)
            {
                return;
            }

            if (cb_element4.SelectedValue.ToString() == _addNewtitle)
            {
                _parent.showEditProduct();
                _parent.updateProjectBoxAllControls();
                return;
            }

            products p = getProductByName(cb_element4.SelectedValue.ToString());
            if (p.productsName == "")
            {
                return;
            }

            _parent._Project.passList[_passIdx].StageList[_stageIdx].ElementList[3].ProductNumebr = p.No;
            _parent._Project.passList[_passIdx].StageList[_stageIdx].ElementList[3].ProductName = p.productsName;
            _parent._Project.passList[_passIdx].StageList[_stageIdx].ElementList[3].Rejection_percent = p.rejection;
            _parent._Project.passList[_passIdx].StageList[_stageIdx].ElementList[3].ElementSize = p.elementSize;
            _parent.updateProjectBoxAllControls();
        }

        /// <summary>
        /// Row 5 handler: same steps as row 1, but it writes to ElementList[4].
        /// </summary>
        private void Cb_Element5_SelectionChanged(object sender, EventArgs e)
        {
            if (_parent == null)
            {
                return;
            }

            if (cb_element5.SelectedValue.ToString() == _addNewtitle)
            {
                _parent.showEditProduct();
                _parent.updateProjectBoxAllControls();
                return;
            }

            products p = getProductByName(cb_element5.SelectedValue.ToString());
            if (p.productsName == "")
            {
                return;
            }

            _parent._Project.passList[_passIdx].StageList[_stageIdx].ElementList[4].ProductNumebr = p.No;
            _parent._Project.passList[_passIdx].StageList[_stageIdx].ElementList[4].ProductName = p.productsName;
            _parent._Project.passList[_passIdx].StageList[_stageIdx].ElementList[4].Rejection_percent = p.rejection;
            _parent._Project.passList[_passIdx].StageList[_stageIdx].ElementList[4].ElementSize = p.elementSize;
            _parent.updateProjectBoxAllControls();
        }
        #endregion
    }
}
