/*
 * Edits the design conditions of up to three passes in the project held by a ucProjectController:
 * flow loss per year, salt passage increase, membrane age, safety factor and fouling factor, plus
 * the feed water source. The window runs modally. AwakeFromNib prepares the controls and a default
 * one-pass layout, and setParent must then attach the controller and fill the fields, radios and
 * source list through updateProjectInfo. While the user edits, leaving an input field or picking a
 * source reruns calculate, calculate2 or calculate3, which derive that pass's fouling factor field
 * from its flow loss and membrane age. Save writes every field back into passList, maps the chosen
 * radio to usePass flags, marks the project changed and asks the parent to refresh; closing by any
 * route ends the modal session.
 */
using System;
using System.IO;
using System.Linq;
using System.Diagnostics;
using System.Xml;
using AppKit;
using Foundation;
using CoreGraphics;
using SoltaVo;

namespace QuasaNor
{
    public partial class frm_designCondition : NSWindow
    {
        #region Private Variables
        /// <summary>
        /// Holds the parsed language file; _node points at its lanStrings/lang element and is used
        /// only while loadLanguageFile applies label text.
        /// </summary>
        private XmlDocument _xdoc = new XmlDocument();
        private XmlNode _node;
        /// <summary>
        /// Static, so it is computed once per process: BaseDirectory with "MonoBundle/" removed,
        /// plus "/Resources/data/". A base of ".../Contents/MonoBundle/" yields
        /// ".../Contents//Resources/data/". The language file and the workbook opened by
        /// btnAMLT_Clicked are both resolved under it.
        /// </summary>
        private static string  _appPath = System.AppDomain.CurrentDomain.BaseDirectory.Replace("MonoBundle/", "") + "/Resources/data/";  
        private string _langFile = _appPath + "lang/default/FeedWaterCondition.xml";
        /// <summary>
        /// Set only by setParent; every method that reads _parent._Project throws
        /// NullReferenceException until then.
        /// </summary>
        private ucProjectController _parent;
        #endregion
        #region Constructors
        /// <summary>
        /// Native-handle constructor used by the Xamarin.Mac runtime to wrap an existing window;
        /// nothing is set up here, because outlets are only connected by AwakeFromNib.
        /// </summary>
        public frm_designCondition (IntPtr handle) : base (handle)
        {
        }

        /// <summary>
        /// Used when the window is unarchived from the nib; outlet setup waits for AwakeFromNib.
        /// </summary>
        [Export ("initWithCoder:")]
        public frm_designCondition (NSCoder coder) : base (coder)
        {
        }

        public frm_designCondition ()
        {

        }

        #endregion

        /// <summary>
        /// Returns the No of the first editable water source whose Name equals name exactly, which
        /// is case-sensitive. First throws InvalidOperationException when nothing matches, and
        /// _parent must already be set.
        /// </summary>
        public int wsNoByName(string name)
        {
            return _parent._Project.editWaterSourceList.Where(x => x.Name == name).First().No;
        }

        /// <summary>
        /// Prepares the controls without touching _parent, so it works before setParent; the values
        /// are filled in later by setParent.
        /// </summary>
        public override void AwakeFromNib()
        {

            base.AwakeFromNib();
            // Hooking WillClose means Cancel, Save and the window's own close button all end the
            // modal session.
            WillClose += Handle_WillClose;
            // Clears any items from the nib; loadWaterSourceListToCombobox fills the list from the
            // project.
            cb_feedWaterSource.RemoveAll();
            // All fifteen fields get NumberOnlyFormatter, including the fouling factor fields that
            // the calculate methods fill.
            txt_1stFlowLoss.Formatter = new NumberOnlyFormatter();
            txt_1stSaltPassage.Formatter = new NumberOnlyFormatter();
            txt_1stMembraneAge.Formatter = new NumberOnlyFormatter();
            txt_1stFoulingFactor.Formatter = new NumberOnlyFormatter();
            txt_1stSafetyFactor.Formatter = new NumberOnlyFormatter();

            txt_2ndFlowLoss.Formatter = new NumberOnlyFormatter();
            txt_2ndMembraneAge.Formatter = new NumberOnlyFormatter();
            txt_2ndSaltPassage.Formatter = new NumberOnlyFormatter();
            txt_2ndSafetyFactor.Formatter = new NumberOnlyFormatter();
            txt_2ndFoulingFactor.Formatter = new NumberOnlyFormatter();

            txt_3rdFlowLoss.Formatter = new NumberOnlyFormatter();
            txt_3rdMembraneAge.Formatter = new NumberOnlyFormatter();
            txt_3rdSaltPassage.Formatter = new NumberOnlyFormatter();
            txt_3rdSafetyFactor.Formatter = new NumberOnlyFormatter();
            txt_3rdFoulingFactor.Formatter = new NumberOnlyFormatter();

            // Only the four input fields of each pass recompute on mouseLeave; the fouling factor
            // fields have no handler, since calculate, calculate2 and calculate3 write them.
            txt_1stFlowLoss.mouseLeave += Txt_1StFlowLoss_KeyDown;
            txt_1stMembraneAge.mouseLeave += Txt_1StMembraneAge_KeyDown;
            txt_1stSaltPassage.mouseLeave += Txt_1StSaltPassage_KeyDown;
            txt_1stSafetyFactor.mouseLeave += Txt_1StSafetyFactor_KeyDown;

            txt_2ndFlowLoss.mouseLeave += Txt_2NdFlowLoss_KeyDown;
            txt_2ndMembraneAge.mouseLeave += Txt_2NdMembraneAge_KeyDown;
            txt_2ndSaltPassage.mouseLeave += Txt_2NdSaltPassage_KeyDown;
            txt_2ndSafetyFactor.mouseLeave += Txt_2NdSafetyFactor_KeyDown;

            txt_3rdFlowLoss.mouseLeave += Txt_3RdFlowLoss_KeyDown;
            txt_3rdMembraneAge.mouseLeave += Txt_3RdMembraneAge_KeyDown;
            txt_3rdSaltPassage.mouseLeave += Txt_3RdSaltPassage_KeyDown;
            txt_3rdSafetyFactor.mouseLeave += Txt_3RdSafetyFactor_KeyDown;

            // Placeholder shown until a source is selected; loadWaterSourceListToCombobox sets it
            // again after clearing the list.
            cb_feedWaterSource.StringValue = "<Feed Water Source>";

            // The default layout is one pass: pass 1 inputs are enabled, and pass 2 and 3 inputs
            // are disabled with their radios off. updateProjectInfo later adjusts this to the
            // project's usePass flags.
            txt_1stFlowLoss.Enabled = true;
            txt_1stMembraneAge.Enabled = true;
            txt_1stSaltPassage.Enabled = true;
            txt_1stSafetyFactor.Enabled = true;

            radio_2ndPass.State = NSCellStateValue.Off;
            txt_2ndFlowLoss.Enabled = false;
            txt_2ndMembraneAge.Enabled = false;
            txt_2ndSaltPassage.Enabled = false;
            txt_2ndSafetyFactor.Enabled = false;

            radio_3rdPass.State = NSCellStateValue.Off;
            txt_3rdFlowLoss.Enabled = false;
            txt_3rdMembraneAge.Enabled = false;
            txt_3rdSaltPassage.Enabled = false;
            txt_3rdSafetyFactor.Enabled = false;

            // Label text is applied last, so it replaces the nib's default strings whenever the
            // language file exists.
            loadLanguageFile();


        }
        /// <summary>
        /// Ends the modal loop run for this window; without this, the caller's modal run would not
        /// return after Close.
        /// </summary>
        private void Handle_WillClose(object sender, EventArgs e)
        {
            NSApplication.SharedApplication.StopModal();
        }


        /// <summary>
        /// If the file is missing, nothing changes and the nib's text stays. Each changeText call
        /// maps one control to one key under lanStrings/lang.
        /// </summary>
        private void loadLanguageFile()
        {
            if (File.Exists(_langFile))
            {
                _xdoc.Load(_langFile);
                _node = _xdoc.SelectSingleNode("lanStrings/lang");
                LanguageSupporter.changeText(lbl_membraneAge, _node, "FeedWaterCondition_MembraneAge");
                LanguageSupporter.changeText(lbl_saltPassage, _node, "FeedWaterCondition_SaltPassageIncrease");
                LanguageSupporter.changeText(lbl_safetyFactor, _node, "FeedWaterCondition_SafetyFactor");
                LanguageSupporter.changeText(lbl_foulingFactor, _node, "FeedWaterCondition_FoulingFactor");
                LanguageSupporter.changeText(lbl_feedWaterSource, _node, "FeedWaterCondition_FeedWaterSource");
                LanguageSupporter.changeText(lbl_flowLossPerYear, _node, "FeedWaterCondition_FlowLoss");
                LanguageSupporter.changeText(lbl_designConditionTitle, _node, "FeedWaterCondition_Title");
                LanguageSupporter.changeText(radio_1stPass, _node, "FeedWaterCondition_1stPass");
                LanguageSupporter.changeText(radio_2ndPass, _node, "FeedWaterCondition_2ndPass");
                LanguageSupporter.changeText(radio_3rdPass, _node, "FeedWaterCondition_3rdPass");
                LanguageSupporter.changeText(btn_amlt, _node, "FeedWaterCondition_AverageMembraneLifeTimeCalculatorExcel");
                LanguageSupporter.changeText(btn_save, _node, "FeedWaterCondition_SaveButton");
                LanguageSupporter.changeText(btn_cancel, _node, "FeedWaterCondition_CancelButton");
                LanguageSupporter.changeText(btn_edit, _node, "FeedWaterCondition_FeedWaterSource_EditSource");
            }

        }

        /// <summary>
        /// Rebuilds the combo box from editWaterSourceList and selects the entry whose Name matches
        /// the project's current feed water source. i counts items in the order they are added, so
        /// it equals each entry's index. With duplicate names the last match stays selected,
        /// because SelectItem runs for every match. FeedWaterSource.WaterSource must be non-null
        /// whenever the list has items, because its Name is read on each iteration.
        /// </summary>
        private void loadWaterSourceListToCombobox()
        {
            cb_feedWaterSource.RemoveAll();
            cb_feedWaterSource.StringValue = "<Feed Water Source>";
            int i = -1;
            foreach (waterSource w in _parent._Project.editWaterSourceList)
            {
                i++;
                cb_feedWaterSource.Add(new NSString(w.Name));
                if (w.Name == _parent._Project.FeedWaterSource.WaterSource.Name)
                {
                    cb_feedWaterSource.SelectItem(i);
                }
            }

        }

        /// <summary>
        /// Attaches the project controller and must run before any other method that reads _parent.
        /// passList must hold at least three entries, because indexes 0 to 2 are read.
        /// updateProjectInfo writes these Text values again as StringValue, then syncs the radios,
        /// fouling factors and source list.
        /// </summary>
        public void setParent(ucProjectController p)
        {
            _parent = p;
            txt_1stFlowLoss.Text = _parent._Project.passList[0].FlowLossPerYear.ToString();
            txt_1stSaltPassage.Text = _parent._Project.passList[0].SaltPassageIncreasePerYear.ToString();
            txt_1stMembraneAge.Text = _parent._Project.passList[0].MembraneAge.ToString();
            txt_1stSafetyFactor.Text = _parent._Project.passList[0].SafetyFactor.ToString();

            txt_2ndFlowLoss.Text = _parent._Project.passList[1].FlowLossPerYear.ToString();
            txt_2ndSaltPassage.Text = _parent._Project.passList[1].SaltPassageIncreasePerYear.ToString();
            txt_2ndMembraneAge.Text = _parent._Project.passList[1].MembraneAge.ToString();
            txt_2ndSafetyFactor.Text = _parent._Project.passList[1].SafetyFactor.ToString();

            txt_3rdFlowLoss.Text = _parent._Project.passList[2].FlowLossPerYear.ToString();
            txt_3rdSaltPassage.Text = _parent._Project.passList[2].SaltPassageIncreasePerYear.ToString();
            txt_3rdMembraneAge.Text = _parent._Project.passList[2].MembraneAge.ToString();
            txt_3rdSafetyFactor.Text = _parent._Project.passList[2].SafetyFactor.ToString();
            updateProjectInfo();
        }

        /// <summary>
        /// Syncs the window to the project: radio and enabled states come from usePass, field
        /// values from passList, then fouling factors and the source list are refreshed. The 1st
        /// radio starts on and each later block overrides it, so the highest pass in use wins.
        /// Example: usePass[1] false and usePass[2] true skips the first block, and the second
        /// block turns the 3rd radio on and enables the pass 2 and 3 inputs.
        /// </summary>
        public void updateProjectInfo()
        {
            radio_1stPass.State = NSCellStateValue.On;
            radio_2ndPass.State = NSCellStateValue.Off;
            radio_3rdPass.State = NSCellStateValue.Off;
            if (_parent._Project.passList[1].usePass)
            {
                radio_2ndPass.State = NSCellStateValue.On;
                txt_2ndFlowLoss.Enabled = true;
                txt_2ndMembraneAge.Enabled = true;
                txt_2ndSaltPassage.Enabled = true;
                txt_2ndSafetyFactor.Enabled = true;

                radio_1stPass.State = NSCellStateValue.Off;
                txt_1stFlowLoss.Enabled = true;
                txt_1stMembraneAge.Enabled = true;
                txt_1stSaltPassage.Enabled = true;
                txt_1stSafetyFactor.Enabled = true;

                radio_3rdPass.State = NSCellStateValue.Off;
                txt_3rdFlowLoss.Enabled = false;
                txt_3rdMembraneAge.Enabled = false;
                txt_3rdSaltPassage.Enabled = false;
                txt_3rdSafetyFactor.Enabled = false;

            }

            // Runs after the pass 2 block, so when both flags are true it re-enables the pass 3
            // inputs that block disabled and moves the selection to the 3rd radio.
            if (_parent._Project.passList[2].usePass)
            {
                txt_3rdFlowLoss.Enabled = true;
                txt_3rdMembraneAge.Enabled = true;
                txt_3rdSaltPassage.Enabled = true;
                txt_3rdSafetyFactor.Enabled = true;

                radio_1stPass.State = NSCellStateValue.Off;
                txt_2ndFlowLoss.Enabled = true;
                txt_2ndMembraneAge.Enabled = true;
                txt_2ndSaltPassage.Enabled = true;
                txt_2ndSafetyFactor.Enabled = true;

                radio_2ndPass.State = NSCellStateValue.Off;
                txt_2ndFlowLoss.Enabled = true;
                txt_2ndMembraneAge.Enabled = true;
                txt_2ndSaltPassage.Enabled = true;
                txt_2ndSafetyFactor.Enabled = true;
                radio_3rdPass.State = NSCellStateValue.On;
            }

            // Values are refreshed after the enabled states are set; disabled fields still show
            // their pass's stored values.
            txt_1stFlowLoss.StringValue = _parent._Project.passList[0].FlowLossPerYear.ToString();
            txt_1stSaltPassage.StringValue = _parent._Project.passList[0].SaltPassageIncreasePerYear.ToString();
            txt_1stMembraneAge.StringValue = _parent._Project.passList[0].MembraneAge.ToString();
            txt_1stSafetyFactor.StringValue = _parent._Project.passList[0].SafetyFactor.ToString();
            txt_1stFoulingFactor.StringValue = _parent._Project.passList[0].SafetyFactor.ToString();

            txt_2ndFlowLoss.StringValue = _parent._Project.passList[1].FlowLossPerYear.ToString();
            txt_2ndMembraneAge.StringValue = _parent._Project.passList[1].MembraneAge.ToString();
            txt_2ndSaltPassage.StringValue = _parent._Project.passList[1].SaltPassageIncreasePerYear.ToString();
            txt_2ndSafetyFactor.StringValue = _parent._Project.passList[1].SafetyFactor.ToString();
            txt_2ndFoulingFactor.StringValue = _parent._Project.passList[1].SafetyFactor.ToString();

            txt_3rdFlowLoss.StringValue = _parent._Project.passList[2].FlowLossPerYear.ToString();
            txt_3rdMembraneAge.StringValue = _parent._Project.passList[2].MembraneAge.ToString();
            txt_3rdSafetyFactor.StringValue = _parent._Project.passList[2].SafetyFactor.ToString();
            txt_3rdFoulingFactor.StringValue = _parent._Project.passList[2].FoulingFactor.ToString();
            txt_3rdSaltPassage.StringValue = _parent._Project.passList[2].SaltPassageIncreasePerYear.ToString();
            // Recomputes each fouling factor field from the values just loaded, before the source
            // list is rebuilt.
            calculate();
            calculate2();
            calculate3();
            loadWaterSourceListToCombobox();
        }

        /// <summary>
        /// Derives pass 1's fouling factor from flow loss, a percent per year, and membrane age:
        /// the base is 1 - flowLoss/100 and the exponent is the age. Example: flow loss 7 and age 3
        /// pass base 0.93 and exponent 3 to Q_Math.MathPow. double.Parse uses the current culture
        /// and throws on empty or non-numeric text, and the empty catch then leaves the fouling
        /// factor field unchanged.
        /// </summary>
        void calculate()
        {
            try
            {
                double _membraneAgeX = double.Parse(txt_1stMembraneAge.Text);

                double _flowLoss = double.Parse(txt_1stFlowLoss.Text);
                double _saltPassage = double.Parse(txt_1stSaltPassage.Text);
                // All four fields are parsed before the result is written, so a non-numeric safety
                // factor also stops the fouling factor update.
                double _safetyFactor = double.Parse(txt_1stSafetyFactor.Text);

                double ff = Q_Math.MathPow((1.0d - _flowLoss / 100), _membraneAgeX);
                txt_1stFoulingFactor.StringValue = ff.ToString();

                double sp = Q_Math.MathPow((1.0d + _saltPassage / 100), _membraneAgeX);
            }
            catch
            {

            }


        }

        /// <summary>
        /// Same steps as calculate, applied to the pass 2 fields; each pass has its own method, so
        /// an edit to one pass recomputes only that pass.
        /// </summary>
        void calculate2()
        {
            try {

                double _membraneAgeX = double.Parse(txt_2ndMembraneAge.Text);

                double _flowLoss = double.Parse(txt_2ndFlowLoss.Text);
                double _saltPassage = double.Parse(txt_2ndSaltPassage.Text);
                double _safetyFactor = double.Parse(txt_2ndSafetyFactor.Text);

                double ff = Q_Math.MathPow((1.0d - _flowLoss / 100), _membraneAgeX);
                txt_2ndFoulingFactor.StringValue = ff.ToString();

                double sp = Q_Math.MathPow((1.0d + _saltPassage / 100), _membraneAgeX);
            }
            catch
            {
            }

        }

        /// <summary>
        /// Same steps as calculate, applied to the pass 3 fields and writing txt_3rdFoulingFactor.
        /// </summary>
        void calculate3()
        {
            try
            {
                double _membraneAgeX = double.Parse(txt_3rdMembraneAge.Text);

                double _flowLoss = double.Parse(txt_3rdFlowLoss.Text);
                double _saltPassage = double.Parse(txt_3rdSaltPassage.Text);
                double _safetyFactor = double.Parse(txt_3rdSafetyFactor.Text);

                double ff = Q_Math.MathPow((1.0d - _flowLoss / 100), _membraneAgeX);
                txt_3rdFoulingFactor.StringValue = ff.ToString();

                double sp = Q_Math.MathPow((1.0d + _saltPassage / 100), _membraneAgeX);
            }
            catch
            {
            }

        }

        /// <summary>
        /// AwakeFromNib attaches this handler to mouseLeave, whatever its name says. Each pass 1
        /// handler reruns calculate, so the fouling factor follows edits once the pointer leaves
        /// the field.
        /// </summary>
        private void Txt_1StFlowLoss_KeyDown(BobsTextField textField)
        {
            calculate();
        }

        private void Txt_1StMembraneAge_KeyDown(BobsTextField textField)
        {
            calculate();
        }

        private void Txt_1StSaltPassage_KeyDown(BobsTextField textField)
        {
            calculate();
        }

        private void Txt_1StSafetyFactor_KeyDown(BobsTextField textField)
        {
            calculate();
        }

        /// <summary>
        /// The pass 2 handlers rerun calculate2 only.
        /// </summary>
        private void Txt_2NdFlowLoss_KeyDown(BobsTextField textField)
        {
            calculate2();
        }

        private void Txt_2NdMembraneAge_KeyDown(BobsTextField textField)
        {
            calculate2();
        }

        private void Txt_2NdSaltPassage_KeyDown(BobsTextField textField)
        {
            calculate2();
        }

        private void Txt_2NdSafetyFactor_KeyDown(BobsTextField textField)
        {
            calculate2();
        }

        /// <summary>
        /// The pass 3 handlers rerun calculate3 only.
        /// </summary>
        private void Txt_3RdFlowLoss_KeyDown(BobsTextField textField)
        {
            calculate3();
        }

        private void Txt_3RdMembraneAge_KeyDown(BobsTextField textField)
        {
            calculate3();
        }

        private void Txt_3RdSaltPassage_KeyDown(BobsTextField textField)
        {
            calculate3();
        }

        private void Txt_3RdSafetyFactor_KeyDown(BobsTextField textField)
        {
            calculate3();
        }

        /// <summary>
        /// Copies the bundled workbook to /tmp, overwriting any earlier copy, and hands it to
        /// /usr/bin/open, which launches the application registered for that file type. Edits then
        /// go to the /tmp copy, not the bundle. If the bundled file is missing, a message box is
        /// shown and nothing is copied.
        /// </summary>
        partial void btnAMLT_Clicked(Foundation.NSObject sender)
        {
            string fn = _appPath + "AMLT20180116.xlsx";
            if (File.Exists(fn))
            {
                File.Copy(fn, "/tmp/AMLT20180116.xlsx", true);
                Process.Start("/usr/bin/open", "/tmp/AMLT20180116.xlsx");
            }
            else
            {
                MessageBox.Show("AMLT file not found!");
            }
        }

        /// <summary>
        /// Closes without writing to the project; WillClose then ends the modal session.
        /// </summary>
        partial void btnCancel_Clicked(Foundation.NSObject sender)
        {
            this.Close();
        }

        /// <summary>
        /// Hands source editing to the parent controller. The list shown here is rebuilt only by
        /// loadWaterSourceListToCombobox, which updateProjectInfo calls.
        /// </summary>
        partial void btnEdit_Clicked(Foundation.NSObject sender)
        {
            _parent.showEditWaterSource();
        }

        /// <summary>
        /// The order matters: the fouling factor fields are recomputed first, so the values read
        /// back match the current inputs. Then every field of all three passes is stored, whether
        /// or not that pass is in use.
        /// </summary>
        partial void btnSave_Clicked(Foundation.NSObject sender)
        {
            calculate();
            calculate2();
            calculate3();

            _parent._Project.passList[0].FlowLossPerYear = Q_Math.doubleParse(txt_1stFlowLoss.Text);
            _parent._Project.passList[0].SaltPassageIncreasePerYear = Q_Math.doubleParse(txt_1stSaltPassage.Text);
            _parent._Project.passList[0].MembraneAge = Q_Math.doubleParse(txt_1stMembraneAge.Text);
            _parent._Project.passList[0].FoulingFactor = Q_Math.doubleParse(txt_1stFoulingFactor.Text);
            _parent._Project.passList[0].SafetyFactor = Q_Math.doubleParse(txt_1stSafetyFactor.Text);

            _parent._Project.passList[1].FlowLossPerYear = Q_Math.doubleParse(txt_2ndFlowLoss.Text);
            _parent._Project.passList[1].SaltPassageIncreasePerYear = Q_Math.doubleParse(txt_2ndSaltPassage.Text);
            _parent._Project.passList[1].MembraneAge = Q_Math.doubleParse(txt_2ndMembraneAge.Text);
            _parent._Project.passList[1].FoulingFactor = Q_Math.doubleParse(txt_2ndFoulingFactor.Text);
            _parent._Project.passList[1].SafetyFactor = Q_Math.doubleParse(txt_2ndSafetyFactor.Text);

            _parent._Project.passList[2].FlowLossPerYear = Q_Math.doubleParse(txt_3rdFlowLoss.Text);
            _parent._Project.passList[2].SaltPassageIncreasePerYear = Q_Math.doubleParse(txt_3rdSaltPassage.Text);
            _parent._Project.passList[2].MembraneAge = Q_Math.doubleParse(txt_3rdMembraneAge.Text);
            _parent._Project.passList[2].FoulingFactor = Q_Math.doubleParse(txt_3rdFoulingFactor.Text);
            _parent._Project.passList[2].SafetyFactor = Q_Math.doubleParse(txt_3rdSafetyFactor.Text);

            // First throws when the combo text names no source in editWaterSourceList, for example
            // the placeholder text. The empty catch then keeps the project's previous feed water
            // source.
            try
            {
                string ws = cb_feedWaterSource.StringValue;
                _parent._Project.FeedWaterSource.WaterSource = _parent._Project.editWaterSourceList.Where(x => x.Name == ws).First();

            }
            catch
            {
            }

            // Maps the selected radio to usePass flags: 1st clears passes 2 and 3, 2nd sets pass 2
            // only, and 3rd sets both. passList[0].usePass is never changed here, and if no radio
            // is on the flags stay as they were.
            if (radio_1stPass.State == NSCellStateValue.On)
            {
                _parent._Project.passList[1].usePass = false;
                _parent._Project.passList[2].usePass = false;
            }

            if(radio_2ndPass.State == NSCellStateValue.On)
            {
                _parent._Project.passList[1].usePass = true;
                _parent._Project.passList[2].usePass = false;
            }

            if(radio_3rdPass.State == NSCellStateValue.On)
            {
                _parent._Project.passList[1].usePass = true;
                _parent._Project.passList[2].usePass = true;
            }

            // Marks the project as changed and lets the parent refresh its controls from the new
            // values before the window closes and the modal session ends.
            _parent._Project.dataChanged = true;
            _parent.updateProjectBoxAllControls();

            this.Close();
        }

        /// <summary>
        /// Copies the chosen source's flow loss and salt passage increase into the pass 1 fields
        /// only, then recomputes pass 1's fouling factor.
        /// </summary>
        partial void change_FeedWater(Foundation.NSObject sender)
        {

            string ws = cb_feedWaterSource.StringValue;
            // A name not found in editWaterSourceList changes nothing, as save keeps the old source.
            waterSource w = _parent._Project.editWaterSourceList.Where(x => x.Name == ws).FirstOrDefault();
            if (w == null) return;
            txt_1stFlowLoss.Text = w.FlowLoss.ToString();
            txt_1stSaltPassage.Text = w.SaltPassageIncrease.ToString();

            calculate();     

        }

        /// <summary>
        /// Runs on each radio click and leaves at most one radio on. The checks go 1st, 2nd, 3rd,
        /// and the first radio found on forces the others off. Inputs are enabled for every pass up
        /// to the chosen count.
        /// </summary>
        partial void selectPassNum(Foundation.NSObject sender)
        {
            if (radio_1stPass.State == NSCellStateValue.On)
            {
                txt_1stFlowLoss.Enabled = true;
                txt_1stMembraneAge.Enabled = true;
                txt_1stSaltPassage.Enabled = true;
                txt_1stSafetyFactor.Enabled = true;

                radio_2ndPass.State = NSCellStateValue.Off;
                txt_2ndFlowLoss.Enabled = false;
                txt_2ndMembraneAge.Enabled = false;
                txt_2ndSaltPassage.Enabled = false;
                txt_2ndSafetyFactor.Enabled = false;

                radio_3rdPass.State = NSCellStateValue.Off;
                txt_3rdFlowLoss.Enabled = false;
                txt_3rdMembraneAge.Enabled = false;
                txt_3rdSaltPassage.Enabled = false;
                txt_3rdSafetyFactor.Enabled = false;
            }
            else if(this.radio_2ndPass.State == NSCellStateValue.On)
            {
                txt_2ndFlowLoss.Enabled = true;
                txt_2ndMembraneAge.Enabled = true;
                txt_2ndSaltPassage.Enabled = true;
                txt_2ndSafetyFactor.Enabled = true;

                radio_1stPass.State = NSCellStateValue.Off;
                txt_1stFlowLoss.Enabled = true;
                txt_1stMembraneAge.Enabled = true;
                txt_1stSaltPassage.Enabled = true;
                txt_1stSafetyFactor.Enabled = true;

                radio_3rdPass.State = NSCellStateValue.Off;
                txt_3rdFlowLoss.Enabled = false;
                txt_3rdMembraneAge.Enabled = false;
                txt_3rdSaltPassage.Enabled = false;
                txt_3rdSafetyFactor.Enabled = false;
            }else if (this.radio_3rdPass.State == NSCellStateValue.On)
            {
                txt_3rdFlowLoss.Enabled = true;
                txt_3rdMembraneAge.Enabled = true;
                txt_3rdSaltPassage.Enabled = true;
                txt_3rdSafetyFactor.Enabled = true;

                radio_1stPass.State = NSCellStateValue.Off;
                txt_2ndFlowLoss.Enabled = true;
                txt_2ndMembraneAge.Enabled = true;
                txt_2ndSaltPassage.Enabled = true;
                txt_2ndSafetyFactor.Enabled = true;

                radio_2ndPass.State = NSCellStateValue.Off;
                txt_2ndFlowLoss.Enabled = true;
                txt_2ndMembraneAge.Enabled = true;
                txt_2ndSaltPassage.Enabled = true;
                txt_2ndSafetyFactor.Enabled = true;
            }
        }
    }
}
