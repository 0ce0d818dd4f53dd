/*
 * Shows and edits seven fixed batch-calculation cases, held in the project's
 * batchCalculation.SpecificCase entries 0 to 6. Each case has a feed temperature, a feed pH, a
 * water-type name, and membrane-age and flow values for three passes. setParent caches the parent
 * controller and its project, then fills every field through updateProjectInfo. saveProject reads
 * the fields back into those same entries, while getRows reads them into a new list and leaves the
 * project alone. Every number goes through Double.Parse, so one non-numeric field stops either
 * read with an exception.
 */
using System;
using System.Collections.Generic;
using Foundation;
using AppKit;
using SoltaVo;

namespace QuasaNor
{
    public partial class ucBatchCalculation_specificCase : NSView
    {
        /// <summary>
        /// Owning controller, set only by setParent. setFeedTDScombobox reads its current _Project
        /// on each call instead of the cached _project.
        /// </summary>
        private ucProjectController _parent;
        /// <summary>
        /// Project cached by setParent. updateProjectInfo and saveProject dereference it, so
        /// calling either before setParent throws NullReferenceException. If the parent later holds
        /// another Project object, this field keeps pointing at the old one until setParent runs
        /// again.
        /// </summary>
        private Project _project;

        /// <summary>
        /// Constructor the Xamarin.Mac runtime uses when it wraps a native view that already
        /// exists. Like the coder constructor, it goes through Initialize, so both creation paths
        /// share one setup step.
        /// </summary>
        public ucBatchCalculation_specificCase (IntPtr handle) : base (handle)
        {
            Initialize();
        }
        /// <summary>
        /// Exported as initWithCoder: so the view can be created when it is unarchived from the
        /// interface file. It routes through Initialize exactly as the handle constructor does.
        /// </summary>
        [Export("initWithCoder:")]
        public ucBatchCalculation_specificCase (NSCoder coder) : base (coder)
        {
            Initialize();
        }

        private void Initialize(){

        }




        /// <summary>
        /// Replaces caption text with entries from the given language node, one key per label:
        /// first the seven case headings, then the parameter and per-pass captions. Only label text
        /// changes, so the values in the input fields and boxes survive a language switch.
        /// </summary>
        public void setLanguageNode(System.Xml.XmlNode node)
        {
            LanguageSupporter.changeText(this.lbl_condition1, node, "BatchCalculation_Specific_Condition1");
            LanguageSupporter.changeText(this.lbl_condition2, node, "BatchCalculation_Specific_Condition2");
            LanguageSupporter.changeText(this.lbl_condition3, node, "BatchCalculation_Specific_Condition3");
            LanguageSupporter.changeText(this.lbl_condition4, node, "BatchCalculation_Specific_Condition4");
            LanguageSupporter.changeText(this.lbl_condition5, node, "BatchCalculation_Specific_Condition5");
            LanguageSupporter.changeText(this.lbl_condition6, node, "BatchCalculation_Specific_Condition6");
            LanguageSupporter.changeText(this.lbl_condition7, node, "BatchCalculation_Specific_Condition7");

            // Row captions for the three feed parameters, shared by all seven cases.
            LanguageSupporter.changeText(this.lbl_temperature, node, "BatchCalculation_Specific_FeedTemperature");
            LanguageSupporter.changeText(this.lbl_pH, node, "BatchCalculation_Specific_FeedpH");
            LanguageSupporter.changeText(this.lbl_tds, node, "BatchCalculation_Specific_FeedTDS");
            // The membrane-age and flow groups each have one heading label plus one label per
            // pass.
            LanguageSupporter.changeText(this.lbl_membraneAge, node, "BatchCalculation_Specific_Membraneage");
            LanguageSupporter.changeText(this.lbl_membrane1st, node, "BatchCalculation_Specific_Membraneage1st");
            LanguageSupporter.changeText(this.lbl_membrane2nd, node, "BatchCalculation_Specific_Membraneage2nd");
            LanguageSupporter.changeText(this.lbl_membrane3rd, node, "BatchCalculation_Specific_Membraneage3rd");
            LanguageSupporter.changeText(this.lbl_flow, node, "BatchCalculation_Specific_Flowparameter");
            LanguageSupporter.changeText(this.lbl_flow1st, node, "BatchCalculation_Specific_Flowparameter1st");
            LanguageSupporter.changeText(this.lbl_flow2nd, node, "BatchCalculation_Specific_Flowparameter2nd");
            LanguageSupporter.changeText(this.lbl_flow3rd, node, "BatchCalculation_Specific_Flowparameter3rd");
        }

        /// <summary>
        /// Must run before updateProjectInfo, saveProject or loadProductListToCombobox, since those
        /// read _project or _parent. It stores the controller, caches the controller's current
        /// project and fills every field at once, which overwrites anything already typed.
        /// </summary>
        public void setParent(ucProjectController p)
        {
            _parent = p;
            _project = _parent._Project;

            // Refreshing here means the view shows the project's values as soon as it is attached.
            updateProjectInfo();
        }

        /// <summary>
        /// Copies the seven cases from the project into the fields: SpecificCase[i] goes to the
        /// txt_(i+1) fields and to cb_TDS(i+1). The indexes 0 to 6 are fixed, so the collection
        /// needs at least seven entries or the indexer throws. Each TDS box is rebuilt from the
        /// full editWaterTypeList, and the entry whose name equals that case's FeedTDS is selected.
        /// </summary>
        public void updateProjectInfo() {
            // Numbers are shown with the default ToString, which formats in the current culture.
            // saveProject parses them back with the same culture, so a load and save round trip on
            // one machine reads the same format.
            // Stored Celsius is shown in Fahrenheit when that is the project unit, as saveProject
            // reads it back.
            string temperature(double c) => (_project.nowUnit.temperature == SoltaVo.TempType.C ? c : Q_Conversion.CtoF(c)).ToString();
            // Case 1 reads SpecificCase[0]. The temperature goes through the unit helper; pH and
            // the per-pass values are shown as stored.
            this.txt_1temperature.StringValue = temperature(_project.batchCalculation.SpecificCase[0].FeedTemperature);
            this.txt_1pH.StringValue = _project.batchCalculation.SpecificCase[0].FeedpH.ToString();
            // Clearing first keeps repeated refreshes from piling duplicate names into the list.
            // The placeholder text is what stays visible when no name matches FeedTDS.
            this.cb_TDS1.RemoveAll();
            this.cb_TDS1.StringValue = "< Select >";
            // n tracks the index of the item just added, so SelectItem(n) points at the entry
            // whose name matched. Every name is added, whichever one matched.
            int n = -1;
            // Names are compared with string ==, which is ordinal and case-sensitive, so "Sea"
            // does not match "sea". If several entries carry the matching name, SelectItem runs
            // for each and the last one wins. For names [A, B, B] and FeedTDS "B", n reaches 1 and
            // then 2, and item 2 stays selected.
            foreach (waterType t in _project.editWaterTypeList)
            {
                n++;
                cb_TDS1.Add(new NSString(t.Name));
                if (t.Name == _project.batchCalculation.SpecificCase[0].FeedTDS)
                {
                    cb_TDS1.SelectItem(n);
                }
            }
            // Membrane ages and flow parameters are written for all three passes of the case, in
            // the default double format.
            this.txt_1mem1st.StringValue = _project.batchCalculation.SpecificCase[0].MembraneAge_1stPass.ToString();
            this.txt_1mem2nd.StringValue = _project.batchCalculation.SpecificCase[0].MembraneAge_2ndPass.ToString();
            this.txt_1mem3rd.StringValue = _project.batchCalculation.SpecificCase[0].MembraneAge_3rdPass.ToString();
            this.txt_1flow1st.StringValue = _project.batchCalculation.SpecificCase[0].FlowParameter_1stPass.ToString();
            this.txt_1flow2nd.StringValue = _project.batchCalculation.SpecificCase[0].FlowParameter_2ndPass.ToString();
            this.txt_1flow3rd.StringValue = _project.batchCalculation.SpecificCase[0].FlowParameter_3rdPass.ToString();

            // Cases 2 to 7 repeat the case 1 block with their own index and their own counter. A
            // change to one block has to be copied to all seven, and to the matching lines in
            // saveProject and getRows.
            this.txt_2temperature.StringValue = temperature(_project.batchCalculation.SpecificCase[1].FeedTemperature);
            this.txt_2pH.StringValue = _project.batchCalculation.SpecificCase[1].FeedpH.ToString();
            this.cb_TDS2.RemoveAll();
            this.cb_TDS2.StringValue = "< Select >";
            // Each case has its own counter starting at -1, so its indexes line up with its own
            // freshly cleared box.
            int n2 = -1;
            foreach (waterType t in _project.editWaterTypeList)
            {
                n2++;
                cb_TDS2.Add(new NSString(t.Name));
                if (t.Name == _project.batchCalculation.SpecificCase[1].FeedTDS)
                {
                    cb_TDS2.SelectItem(n2);
                }
            }
            this.txt_2mem1st.StringValue = _project.batchCalculation.SpecificCase[1].MembraneAge_1stPass.ToString();
            this.txt_2mem2nd.StringValue = _project.batchCalculation.SpecificCase[1].MembraneAge_2ndPass.ToString();
            this.txt_2mem3rd.StringValue = _project.batchCalculation.SpecificCase[1].MembraneAge_3rdPass.ToString();
            this.txt_2flow1st.StringValue = _project.batchCalculation.SpecificCase[1].FlowParameter_1stPass.ToString();
            this.txt_2flow2nd.StringValue = _project.batchCalculation.SpecificCase[1].FlowParameter_2ndPass.ToString();
            this.txt_2flow3rd.StringValue = _project.batchCalculation.SpecificCase[1].FlowParameter_3rdPass.ToString();

            // Case 3 reads SpecificCase[2] into the txt_3 fields and cb_TDS3.
            this.txt_3temperature.StringValue = temperature(_project.batchCalculation.SpecificCase[2].FeedTemperature);
            this.txt_3pH.StringValue = _project.batchCalculation.SpecificCase[2].FeedpH.ToString();
            this.cb_TDS3.RemoveAll();
            this.cb_TDS3.StringValue = "< Select >";
            int n3 = -1;
            foreach (waterType t in _project.editWaterTypeList)
            {
                n3++;
                cb_TDS3.Add(new NSString(t.Name));
                if (t.Name == _project.batchCalculation.SpecificCase[2].FeedTDS)
                {
                    cb_TDS3.SelectItem(n3);
                }
            }
            this.txt_3mem1st.StringValue = _project.batchCalculation.SpecificCase[2].MembraneAge_1stPass.ToString();
            this.txt_3mem2nd.StringValue = _project.batchCalculation.SpecificCase[2].MembraneAge_2ndPass.ToString();
            this.txt_3mem3rd.StringValue = _project.batchCalculation.SpecificCase[2].MembraneAge_3rdPass.ToString();
            this.txt_3flow1st.StringValue = _project.batchCalculation.SpecificCase[2].FlowParameter_1stPass.ToString();
            this.txt_3flow2nd.StringValue = _project.batchCalculation.SpecificCase[2].FlowParameter_2ndPass.ToString();
            this.txt_3flow3rd.StringValue = _project.batchCalculation.SpecificCase[2].FlowParameter_3rdPass.ToString();

            // Case 4 reads SpecificCase[3] into the txt_4 fields and cb_TDS4.
            this.txt_4temperature.StringValue = temperature(_project.batchCalculation.SpecificCase[3].FeedTemperature);
            this.txt_4pH.StringValue = _project.batchCalculation.SpecificCase[3].FeedpH.ToString();
            this.cb_TDS4.RemoveAll();
            this.cb_TDS4.StringValue = "< Select >";
            int n4 = -1;
            foreach (waterType t in _project.editWaterTypeList)
            {
                n4++;
                cb_TDS4.Add(new NSString(t.Name));
                if (t.Name == _project.batchCalculation.SpecificCase[3].FeedTDS)
                {
                    cb_TDS4.SelectItem(n4);
                }
            }
            this.txt_4mem1st.StringValue = _project.batchCalculation.SpecificCase[3].MembraneAge_1stPass.ToString();
            this.txt_4mem2nd.StringValue = _project.batchCalculation.SpecificCase[3].MembraneAge_2ndPass.ToString();
            this.txt_4mem3rd.StringValue = _project.batchCalculation.SpecificCase[3].MembraneAge_3rdPass.ToString();
            this.txt_4flow1st.StringValue = _project.batchCalculation.SpecificCase[3].FlowParameter_1stPass.ToString();
            this.txt_4flow2nd.StringValue = _project.batchCalculation.SpecificCase[3].FlowParameter_2ndPass.ToString();
            this.txt_4flow3rd.StringValue = _project.batchCalculation.SpecificCase[3].FlowParameter_3rdPass.ToString();

            // Case 5 reads SpecificCase[4] into the txt_5 fields and cb_TDS5.
            this.txt_5temperature.StringValue = temperature(_project.batchCalculation.SpecificCase[4].FeedTemperature);
            this.txt_5pH.StringValue = _project.batchCalculation.SpecificCase[4].FeedpH.ToString();
            this.cb_TDS5.RemoveAll();
            this.cb_TDS5.StringValue = "< Select >";
            int n5 = -1;
            foreach (waterType t in _project.editWaterTypeList)
            {
                n5++;
                cb_TDS5.Add(new NSString(t.Name));
                if (t.Name == _project.batchCalculation.SpecificCase[4].FeedTDS)
                {
                    cb_TDS5.SelectItem(n5);
                }
            }
            this.txt_5mem1st.StringValue = _project.batchCalculation.SpecificCase[4].MembraneAge_1stPass.ToString();
            this.txt_5mem2nd.StringValue = _project.batchCalculation.SpecificCase[4].MembraneAge_2ndPass.ToString();
            this.txt_5mem3rd.StringValue = _project.batchCalculation.SpecificCase[4].MembraneAge_3rdPass.ToString();
            this.txt_5flow1st.StringValue = _project.batchCalculation.SpecificCase[4].FlowParameter_1stPass.ToString();
            this.txt_5flow2nd.StringValue = _project.batchCalculation.SpecificCase[4].FlowParameter_2ndPass.ToString();
            this.txt_5flow3rd.StringValue = _project.batchCalculation.SpecificCase[4].FlowParameter_3rdPass.ToString();

            // Case 6 reads SpecificCase[5] into the txt_6 fields and cb_TDS6.
            this.txt_6temperature.StringValue = temperature(_project.batchCalculation.SpecificCase[5].FeedTemperature);
            this.txt_6pH.StringValue = _project.batchCalculation.SpecificCase[5].FeedpH.ToString();
            this.cb_TDS6.RemoveAll();
            this.cb_TDS6.StringValue = "< Select >";
            int n6 = -1;
            foreach (waterType t in _project.editWaterTypeList)
            {
                n6++;
                cb_TDS6.Add(new NSString(t.Name));
                if (t.Name == _project.batchCalculation.SpecificCase[5].FeedTDS)
                {
                    cb_TDS6.SelectItem(n6);
                }
            }
            this.txt_6mem1st.StringValue = _project.batchCalculation.SpecificCase[5].MembraneAge_1stPass.ToString();
            this.txt_6mem2nd.StringValue = _project.batchCalculation.SpecificCase[5].MembraneAge_2ndPass.ToString();
            this.txt_6mem3rd.StringValue = _project.batchCalculation.SpecificCase[5].MembraneAge_3rdPass.ToString();
            this.txt_6flow1st.StringValue = _project.batchCalculation.SpecificCase[5].FlowParameter_1stPass.ToString();
            this.txt_6flow2nd.StringValue = _project.batchCalculation.SpecificCase[5].FlowParameter_2ndPass.ToString();
            this.txt_6flow3rd.StringValue = _project.batchCalculation.SpecificCase[5].FlowParameter_3rdPass.ToString();

            // Case 7 reads SpecificCase[6], the highest index this view touches.
            this.txt_7temperature.StringValue = temperature(_project.batchCalculation.SpecificCase[6].FeedTemperature);
            this.txt_7pH.StringValue = _project.batchCalculation.SpecificCase[6].FeedpH.ToString();
            this.cb_TDS7.RemoveAll();
            this.cb_TDS7.StringValue = "< Select >";
            int n7 = -1;
            foreach (waterType t in _project.editWaterTypeList)
            {
                n7++;
                cb_TDS7.Add(new NSString(t.Name));
                if (t.Name == _project.batchCalculation.SpecificCase[6].FeedTDS)
                {
                    cb_TDS7.SelectItem(n7);
                }
            }
            this.txt_7mem1st.StringValue = _project.batchCalculation.SpecificCase[6].MembraneAge_1stPass.ToString();
            this.txt_7mem2nd.StringValue = _project.batchCalculation.SpecificCase[6].MembraneAge_2ndPass.ToString();
            this.txt_7mem3rd.StringValue = _project.batchCalculation.SpecificCase[6].MembraneAge_3rdPass.ToString();
            this.txt_7flow1st.StringValue = _project.batchCalculation.SpecificCase[6].FlowParameter_1stPass.ToString();
            this.txt_7flow2nd.StringValue = _project.batchCalculation.SpecificCase[6].FlowParameter_2ndPass.ToString();
            this.txt_7flow3rd.StringValue = _project.batchCalculation.SpecificCase[6].FlowParameter_3rdPass.ToString();
        }

        /// <summary>
        /// Rebuilds one water-type box: it clears the box, sets the placeholder text and adds every
        /// name, selecting the one equal to the project's feed water source name. Unlike
        /// updateProjectInfo it ignores each case's FeedTDS, so every box it fills points at the
        /// same entry. If no name matches, the box keeps showing the placeholder.
        /// </summary>
        private void setFeedTDScombobox(NSComboBox comboName)
        {
            comboName.RemoveAll();
            comboName.StringValue = "< Select >";
            int n = -1;
            // Reads through _parent._Project at call time, not through the cached _project. It
            // therefore follows the parent even if the parent's project was replaced after
            // setParent, and it throws if setParent has not run.
            foreach (waterType t in _parent._Project.editWaterTypeList)
            {
                n++;
                comboName.Add(new NSString(t.Name));
                if (t.Name == _parent._Project.FeedWaterSource.WaterSource.Name)
                    comboName.SelectItem(n);
            }
        }

        /// <summary>
        /// Resets all seven TDS boxes to the feed water source selection, replacing the per-case
        /// choices that updateProjectInfo made. Unless the user picks other names first, a later
        /// saveProject stores that source name as every case's FeedTDS.
        /// </summary>
        public void loadProductListToCombobox()
        {
            setFeedTDScombobox(this.cb_TDS1);
            setFeedTDScombobox(this.cb_TDS2);
            setFeedTDScombobox(this.cb_TDS3);
            setFeedTDScombobox(this.cb_TDS4);
            setFeedTDScombobox(this.cb_TDS5);
            setFeedTDScombobox(this.cb_TDS6);
            setFeedTDScombobox(this.cb_TDS7);
        }

        /// <summary>
        /// Writes every field back into SpecificCase[0] to [6]: first all seven temperatures, then
        /// each case's remaining values in turn. Double.Parse uses the current culture and throws
        /// FormatException on empty or non-numeric text. Nothing is rolled back, so values assigned
        /// before the failing field are already in the project and the ones after it keep their old
        /// values.
        /// </summary>
        public void saveProject(){
            // Only TempType.C takes the text as Celsius, and every other unit value is converted
            // with FtoC. This mirrors the display conversion in updateProjectInfo, so the project
            // keeps holding Celsius.
            if (_project.nowUnit.temperature == SoltaVo.TempType.C)
            {
              _project.batchCalculation.SpecificCase[0].FeedTemperature = Double.Parse(txt_1temperature.Text);
              _project.batchCalculation.SpecificCase[1].FeedTemperature = Double.Parse(txt_2temperature.Text);
              _project.batchCalculation.SpecificCase[2].FeedTemperature = Double.Parse(txt_3temperature.Text);
              _project.batchCalculation.SpecificCase[3].FeedTemperature = Double.Parse(txt_4temperature.Text);
              _project.batchCalculation.SpecificCase[4].FeedTemperature = Double.Parse(txt_5temperature.Text);
              _project.batchCalculation.SpecificCase[5].FeedTemperature = Double.Parse(txt_6temperature.Text);
              _project.batchCalculation.SpecificCase[6].FeedTemperature = Double.Parse(txt_7temperature.Text);
            }
            else{
              // Example: in a Fahrenheit project a field reading 77 is stored as
              // Q_Conversion.FtoC(77), and the next updateProjectInfo turns it back with CtoF for
              // display.
              _project.batchCalculation.SpecificCase[0].FeedTemperature = Q_Conversion.FtoC(Double.Parse(txt_1temperature.Text));
              _project.batchCalculation.SpecificCase[1].FeedTemperature = Q_Conversion.FtoC(Double.Parse(txt_2temperature.Text));
              _project.batchCalculation.SpecificCase[2].FeedTemperature = Q_Conversion.FtoC(Double.Parse(txt_3temperature.Text));
              _project.batchCalculation.SpecificCase[3].FeedTemperature = Q_Conversion.FtoC(Double.Parse(txt_4temperature.Text));
              _project.batchCalculation.SpecificCase[4].FeedTemperature = Q_Conversion.FtoC(Double.Parse(txt_5temperature.Text));
              _project.batchCalculation.SpecificCase[5].FeedTemperature = Q_Conversion.FtoC(Double.Parse(txt_6temperature.Text));
              _project.batchCalculation.SpecificCase[6].FeedTemperature = Q_Conversion.FtoC(Double.Parse(txt_7temperature.Text));
            }

            //절대 NaN 이 나타나오면 안되니깐 에러가난다.
            _project.batchCalculation.SpecificCase[0].FeedpH = Double.Parse(txt_1pH.Text);
            // FeedTDS takes the box text as shown, not a list index. It holds whatever name is
            // displayed, including the placeholder text if nothing was chosen.
            _project.batchCalculation.SpecificCase[0].FeedTDS = cb_TDS1.StringValue;
            _project.batchCalculation.SpecificCase[0].MembraneAge_1stPass = Double.Parse(txt_1mem1st.Text);
            _project.batchCalculation.SpecificCase[0].MembraneAge_2ndPass = Double.Parse(txt_1mem2nd.Text);
            _project.batchCalculation.SpecificCase[0].MembraneAge_3rdPass = Double.Parse(txt_1mem3rd.Text);
            _project.batchCalculation.SpecificCase[0].FlowParameter_1stPass = Double.Parse(txt_1flow1st.Text);
            _project.batchCalculation.SpecificCase[0].FlowParameter_2ndPass = Double.Parse(txt_1flow2nd.Text);
            _project.batchCalculation.SpecificCase[0].FlowParameter_3rdPass = Double.Parse(txt_1flow3rd.Text);

            // Cases 2 to 7 follow the same field order as case 1, each reading its own numbered
            // fields into its own index.
            _project.batchCalculation.SpecificCase[1].FeedpH = Double.Parse(txt_2pH.Text);
            _project.batchCalculation.SpecificCase[1].FeedTDS = cb_TDS2.StringValue;
            _project.batchCalculation.SpecificCase[1].MembraneAge_1stPass = Double.Parse(txt_2mem1st.Text);
            _project.batchCalculation.SpecificCase[1].MembraneAge_2ndPass = Double.Parse(txt_2mem2nd.Text);
            _project.batchCalculation.SpecificCase[1].MembraneAge_3rdPass = Double.Parse(txt_2mem3rd.Text);
            _project.batchCalculation.SpecificCase[1].FlowParameter_1stPass = Double.Parse(txt_2flow1st.Text);
            _project.batchCalculation.SpecificCase[1].FlowParameter_2ndPass = Double.Parse(txt_2flow2nd.Text);
            _project.batchCalculation.SpecificCase[1].FlowParameter_3rdPass = Double.Parse(txt_2flow3rd.Text);

            _project.batchCalculation.SpecificCase[2].FeedpH = Double.Parse(txt_3pH.Text);
            _project.batchCalculation.SpecificCase[2].FeedTDS = cb_TDS3.StringValue;
            _project.batchCalculation.SpecificCase[2].MembraneAge_1stPass = Double.Parse(txt_3mem1st.Text);
            _project.batchCalculation.SpecificCase[2].MembraneAge_2ndPass = Double.Parse(txt_3mem2nd.Text);
            _project.batchCalculation.SpecificCase[2].MembraneAge_3rdPass = Double.Parse(txt_3mem3rd.Text);
            _project.batchCalculation.SpecificCase[2].FlowParameter_1stPass = Double.Parse(txt_3flow1st.Text);
            _project.batchCalculation.SpecificCase[2].FlowParameter_2ndPass = Double.Parse(txt_3flow2nd.Text);
            _project.batchCalculation.SpecificCase[2].FlowParameter_3rdPass = Double.Parse(txt_3flow3rd.Text);

            _project.batchCalculation.SpecificCase[3].FeedpH = Double.Parse(txt_4pH.Text);
            _project.batchCalculation.SpecificCase[3].FeedTDS = cb_TDS4.StringValue;
            _project.batchCalculation.SpecificCase[3].MembraneAge_1stPass = Double.Parse(txt_4mem1st.Text);
            _project.batchCalculation.SpecificCase[3].MembraneAge_2ndPass = Double.Parse(txt_4mem2nd.Text);
            _project.batchCalculation.SpecificCase[3].MembraneAge_3rdPass = Double.Parse(txt_4mem3rd.Text);
            _project.batchCalculation.SpecificCase[3].FlowParameter_1stPass = Double.Parse(txt_4flow1st.Text);
            _project.batchCalculation.SpecificCase[3].FlowParameter_2ndPass = Double.Parse(txt_4flow2nd.Text);
            _project.batchCalculation.SpecificCase[3].FlowParameter_3rdPass = Double.Parse(txt_4flow3rd.Text);

            _project.batchCalculation.SpecificCase[4].FeedpH = Double.Parse(txt_5pH.Text);
            _project.batchCalculation.SpecificCase[4].FeedTDS = cb_TDS5.StringValue;
            _project.batchCalculation.SpecificCase[4].MembraneAge_1stPass = Double.Parse(txt_5mem1st.Text);
            _project.batchCalculation.SpecificCase[4].MembraneAge_2ndPass = Double.Parse(txt_5mem2nd.Text);
            _project.batchCalculation.SpecificCase[4].MembraneAge_3rdPass = Double.Parse(txt_5mem3rd.Text);
            _project.batchCalculation.SpecificCase[4].FlowParameter_1stPass = Double.Parse(txt_5flow1st.Text);
            _project.batchCalculation.SpecificCase[4].FlowParameter_2ndPass = Double.Parse(txt_5flow2nd.Text);
            _project.batchCalculation.SpecificCase[4].FlowParameter_3rdPass = Double.Parse(txt_5flow3rd.Text);

            _project.batchCalculation.SpecificCase[5].FeedpH = Double.Parse(txt_6pH.Text);
            _project.batchCalculation.SpecificCase[5].FeedTDS = cb_TDS6.StringValue;
            _project.batchCalculation.SpecificCase[5].MembraneAge_1stPass = Double.Parse(txt_6mem1st.Text);
            _project.batchCalculation.SpecificCase[5].MembraneAge_2ndPass = Double.Parse(txt_6mem2nd.Text);
            _project.batchCalculation.SpecificCase[5].MembraneAge_3rdPass = Double.Parse(txt_6mem3rd.Text);
            _project.batchCalculation.SpecificCase[5].FlowParameter_1stPass = Double.Parse(txt_6flow1st.Text);
            _project.batchCalculation.SpecificCase[5].FlowParameter_2ndPass = Double.Parse(txt_6flow2nd.Text);
            _project.batchCalculation.SpecificCase[5].FlowParameter_3rdPass = Double.Parse(txt_6flow3rd.Text);

            _project.batchCalculation.SpecificCase[6].FeedpH = Double.Parse(txt_7pH.Text);
            _project.batchCalculation.SpecificCase[6].FeedTDS = cb_TDS7.StringValue;
            _project.batchCalculation.SpecificCase[6].MembraneAge_1stPass = Double.Parse(txt_7mem1st.Text);
            _project.batchCalculation.SpecificCase[6].MembraneAge_2ndPass = Double.Parse(txt_7mem2nd.Text);
            _project.batchCalculation.SpecificCase[6].MembraneAge_3rdPass = Double.Parse(txt_7mem3rd.Text);
            _project.batchCalculation.SpecificCase[6].FlowParameter_1stPass = Double.Parse(txt_7flow1st.Text);
            _project.batchCalculation.SpecificCase[6].FlowParameter_2ndPass = Double.Parse(txt_7flow2nd.Text);
            _project.batchCalculation.SpecificCase[6].FlowParameter_3rdPass = Double.Parse(txt_7flow3rd.Text);
        }

    	/// <summary>
    	/// Builds a fresh list of seven rows from the fields, with row i taken from the fields
    	/// numbered i+1. It neither reads nor writes _project, so the project is left unchanged.
    	/// Temperatures are parsed as shown, with no FtoC step unlike saveProject, so the rows
    	/// carry the display unit. The other numbers use the same culture-dependent Double.Parse.
    	/// </summary>
    	internal List<BatckCalculationOneRow> getRows()
        {
	        // Local list filled in case order; nothing is stored on the view.
	        List<BatckCalculationOneRow> l = new List<BatckCalculationOneRow>();
	        // If any Parse inside an initializer throws, that row is never added and the exception
	        // leaves the method, so the caller never gets a partial list.
	        l.Add(new BatckCalculationOneRow()
	        {
	            FeedTemperature = Double.Parse(txt_1temperature.Text),
	            FeedpH = Double.Parse(txt_1pH.Text),
	            FeedTDS = cb_TDS1.StringValue,
	            MembraneAge_1stPass = Double.Parse(txt_1mem1st.Text),
	            MembraneAge_2ndPass = Double.Parse(txt_1mem2nd.Text),
	            MembraneAge_3rdPass = Double.Parse(txt_1mem3rd.Text),
	            FlowParameter_1stPass = Double.Parse(txt_1flow1st.Text),
	            FlowParameter_2ndPass = Double.Parse(txt_1flow2nd.Text),
	            FlowParameter_3rdPass = Double.Parse(txt_1flow3rd.Text)
	        });
	        // Row 2 comes from the case 2 fields. The row order matches SpecificCase order, so
	        // l[1] lines up with the fields saveProject writes into SpecificCase[1].
	        l.Add(new BatckCalculationOneRow()
	        {
	            FeedTemperature = Double.Parse(txt_2temperature.Text),
	            FeedpH = Double.Parse(txt_2pH.Text),
	            FeedTDS = cb_TDS2.StringValue,
	            MembraneAge_1stPass = Double.Parse(txt_2mem1st.Text),
	            MembraneAge_2ndPass = Double.Parse(txt_2mem2nd.Text),
	            MembraneAge_3rdPass = Double.Parse(txt_2mem3rd.Text),
	            FlowParameter_1stPass = Double.Parse(txt_2flow1st.Text),
	            FlowParameter_2ndPass = Double.Parse(txt_2flow2nd.Text),
	            FlowParameter_3rdPass = Double.Parse(txt_2flow3rd.Text)
	        });

	        // Row 3 comes from the txt_3 fields and cb_TDS3.
	        l.Add(new BatckCalculationOneRow()
	        {
	            FeedTemperature = Double.Parse(txt_3temperature.Text),
	            FeedpH = Double.Parse(txt_3pH.Text),
	            FeedTDS = cb_TDS3.StringValue,
	            MembraneAge_1stPass = Double.Parse(txt_3mem1st.Text),
	            MembraneAge_2ndPass = Double.Parse(txt_3mem2nd.Text),
	            MembraneAge_3rdPass = Double.Parse(txt_3mem3rd.Text),
	            FlowParameter_1stPass = Double.Parse(txt_3flow1st.Text),
	            FlowParameter_2ndPass = Double.Parse(txt_3flow2nd.Text),
	            FlowParameter_3rdPass = Double.Parse(txt_3flow3rd.Text)
	        });
	        // Row 4 comes from the txt_4 fields and cb_TDS4.
	        l.Add(new BatckCalculationOneRow()
	        {
	            FeedTemperature = Double.Parse(txt_4temperature.Text),
	            FeedpH = Double.Parse(txt_4pH.Text),
	            FeedTDS = cb_TDS4.StringValue,
	            MembraneAge_1stPass = Double.Parse(txt_4mem1st.Text),
	            MembraneAge_2ndPass = Double.Parse(txt_4mem2nd.Text),
	            MembraneAge_3rdPass = Double.Parse(txt_4mem3rd.Text),
	            FlowParameter_1stPass = Double.Parse(txt_4flow1st.Text),
	            FlowParameter_2ndPass = Double.Parse(txt_4flow2nd.Text),
	            FlowParameter_3rdPass = Double.Parse(txt_4flow3rd.Text)
	        });
	        // Row 5 comes from the txt_5 fields and cb_TDS5.
	        l.Add(new BatckCalculationOneRow()
	        {
	            FeedTemperature = Double.Parse(txt_5temperature.Text),
	            FeedpH = Double.Parse(txt_5pH.Text),
	            FeedTDS = cb_TDS5.StringValue,
	            MembraneAge_1stPass = Double.Parse(txt_5mem1st.Text),
	            MembraneAge_2ndPass = Double.Parse(txt_5mem2nd.Text),
	            MembraneAge_3rdPass = Double.Parse(txt_5mem3rd.Text),
	            FlowParameter_1stPass = Double.Parse(txt_5flow1st.Text),
	            FlowParameter_2ndPass = Double.Parse(txt_5flow2nd.Text),
	            FlowParameter_3rdPass = Double.Parse(txt_5flow3rd.Text)
	        });
	        // Row 6 comes from the txt_6 fields and cb_TDS6.
	        l.Add(new BatckCalculationOneRow()
	        {
	            FeedTemperature = Double.Parse(txt_6temperature.Text),
	            FeedpH = Double.Parse(txt_6pH.Text),
	            FeedTDS = cb_TDS6.StringValue,
	            MembraneAge_1stPass = Double.Parse(txt_6mem1st.Text),
	            MembraneAge_2ndPass = Double.Parse(txt_6mem2nd.Text),
	            MembraneAge_3rdPass = Double.Parse(txt_6mem3rd.Text),
	            FlowParameter_1stPass = Double.Parse(txt_6flow1st.Text),
	            FlowParameter_2ndPass = Double.Parse(txt_6flow2nd.Text),
	            FlowParameter_3rdPass = Double.Parse(txt_6flow3rd.Text)
	        });

	        // Row 7 is the last, so a successful call always returns exactly seven rows.
	        l.Add(new BatckCalculationOneRow()
	        {
	            FeedTemperature = Double.Parse(txt_7temperature.Text),
	            FeedpH = Double.Parse(txt_7pH.Text),
	            FeedTDS = cb_TDS7.StringValue,
	            MembraneAge_1stPass = Double.Parse(txt_7mem1st.Text),
	            MembraneAge_2ndPass = Double.Parse(txt_7mem2nd.Text),
	            MembraneAge_3rdPass = Double.Parse(txt_7mem3rd.Text),
	            FlowParameter_1stPass = Double.Parse(txt_7flow1st.Text),
	            FlowParameter_2ndPass = Double.Parse(txt_7flow2nd.Text),
	            FlowParameter_3rdPass = Double.Parse(txt_7flow3rd.Text)
	        });

	        // The caller gets its own list. Later edits to the fields do not change rows that were
	        // already returned.
	        return l;
	    }

    }
}
