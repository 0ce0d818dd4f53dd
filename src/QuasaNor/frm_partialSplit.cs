/*
 * Edits the partial permeate split of one pass in the parent's project. setPassIndex chooses the
 * pass, then setParent fills the amount field and a unit list holding the project's current flow
 * unit and "%". save parses the amount and stores it either converted from the display flow unit
 * or as a raw percent. When the amount is positive, save also trims the pass to its first stage;
 * it then refreshes the parent's controls and closes. The cancel button runs the same save with
 * the amount forced to "0".
 */
using System;
using System.Xml;

using AppKit;
using Foundation;

namespace QuasaNor
{
    [Register("frm_partialSplit")]
    public partial class frm_partialSplit : NSWindow
    {
        /// <summary>
        /// Bundle data folder, derived from the assembly's base directory by removing "MonoBundle/"
        /// and appending Resources/data/.
        /// </summary>
        static String _appPath = AppDomain.CurrentDomain.BaseDirectory.Replace("MonoBundle/", "") + @"/Resources/data/";
        private XmlNode _node = null;
        private ucProjectController _parent;
        /// <summary>
        /// -1 is not a valid pass index, so setPassIndex must be called before setParent, which
        /// indexes passList with this value.
        /// </summary>
        private int _passIndex = -1;
        XmlDocument _xdoc = new XmlDocument();
        String _langFile = _appPath + @"lang/default/Split.xml";
        
        void Handle_WillClose(object sender, EventArgs e)
        {
            NSApplication.SharedApplication.StopModal();
        }

        #region Constructors

        public frm_partialSplit(IntPtr handle) : base(handle)
        {
        }

        [Export("initWithCoder:")]
        public frm_partialSplit(NSCoder coder) : base(coder)
        {
        }

        #endregion

        public void setPassIndex(int index)
        {
            _passIndex = index;
        }

        public override void AwakeFromNib()
        {
            base.AwakeFromNib();
            WillClose += Handle_WillClose;

            loadLanguageFile();


        }

        private void loadLanguageFile()
        {
            if (System.IO.File.Exists(_langFile) == true)
            {
                _xdoc.Load(_langFile);
                _node = _xdoc.SelectSingleNode("lanStrings/lang");
                LanguageSupporter.changeText(lbl_partial, _node, "Split_Partial_TitleandAmount");
                LanguageSupporter.changeText(chk_useBypass, _node, "Split_Partial_Bypass");
                LanguageSupporter.changeText(btn_save, _node, "Split_Partial_SaveButton");
                LanguageSupporter.changeText(btn_cancel, _node, "Split_Partial_DeleteButton");
            }
        }



        public void setParent(ucProjectController p)
        {
            _parent = p;

            // Item 0 is the current flow unit and item 1 is "%". save relies on this order when it
            // checks SelectedIndex.
            cbFlowTypes.RemoveAll();
            cbFlowTypes.Add(NSString.FromObject(SoltaVo.Q_Conversion.flowConvert(_parent._Project.nowUnit.Flow)));
            cbFlowTypes.Add(NSString.FromObject("%"));

            if (_parent._Project.passList[_passIndex].PermeateSplitInfo.PartialValueType == SoltaVo.ValueType.percent)
            {
                txt_partial.Text = _parent._Project.passList[_passIndex].PermeateSplitInfo.Partial.ToString();
                cbFlowTypes.SelectItem(1);
            }
            else
            {
                // Non-percent amounts are converted here into the current display flow unit. save
                // converts them back with flowChangeForSave.
                txt_partial.Text = SoltaVo.Q_Conversion.flowChangeForPrint(_parent._Project.passList[_passIndex].PermeateSplitInfo.Partial, _parent._Project.nowUnit.Flow).ToString();
                cbFlowTypes.SelectItem(0);
            }

            if (_parent._Project.passList[_passIndex].PermeateSplitInfo.useBypass)
            {
                chk_useBypass.State = NSCellStateValue.On;
            }
            else
            {
                chk_useBypass.State = NSCellStateValue.Off;
            }
        }

        /// <summary>
        /// An empty or unfinished txt_partial ("-", ".") saves nothing and the window stays open.
        /// </summary>
        void save(){
            double amount;
            // double.TryParse uses the current culture, so which decimal separator is accepted
            // depends on the user's locale.
            if (!double.TryParse(txt_partial.Text, out amount))
                return;

            // Index 0 means the field holds a flow in the project's current unit. The value type
            // recorded below follows that unit so the stored number can be interpreted later.
            if (cbFlowTypes.SelectedIndex == 0)
            {
                _parent._Project.passList[_passIndex].PermeateSplitInfo.Partial = SoltaVo.Q_Conversion.flowChangeForSave(amount, _parent._Project.nowUnit.Flow);

                switch (_parent._Project.nowUnit.Flow)
                {
                    case SoltaVo.FlowType.gpd:
                        _parent._Project.passList[_passIndex].PermeateSplitInfo.PartialValueType = SoltaVo.ValueType.gpd;
                        break;
                    case SoltaVo.FlowType.gpm:
                        _parent._Project.passList[_passIndex].PermeateSplitInfo.PartialValueType = SoltaVo.ValueType.gpm;
                        break;
                    case SoltaVo.FlowType.m3PerDay:
                        _parent._Project.passList[_passIndex].PermeateSplitInfo.PartialValueType = SoltaVo.ValueType.m3PerDay;
                        break;
                    case SoltaVo.FlowType.m3PerHour:
                        _parent._Project.passList[_passIndex].PermeateSplitInfo.PartialValueType = SoltaVo.ValueType.m3PerHour;
                        break;
                    case SoltaVo.FlowType.mld:
                        _parent._Project.passList[_passIndex].PermeateSplitInfo.PartialValueType = SoltaVo.ValueType.mld;
                        break;
                }

                // Simple is reset only for flow amounts; a percent save leaves it unchanged.
                _parent._Project.passList[_passIndex].PermeateSplitInfo.Simple = 0;
            }
            else
            {
                _parent._Project.passList[_passIndex].PermeateSplitInfo.Partial = amount;
                _parent._Project.passList[_passIndex].PermeateSplitInfo.PartialValueType = SoltaVo.ValueType.percent;

            }

            // A positive split keeps only the first stage. For example, a pass with three stages
            // ends with StageList holding only its former StageList[0]. A zero amount leaves the
            // stages unchanged.
            if (amount > 0)
            {
                SoltaVo.CStage tStage = _parent._Project.passList[_passIndex].StageList[0];
                _parent._Project.passList[_passIndex].StageList.Clear();
                _parent._Project.passList[_passIndex].StageList.Add(tStage);
            }

            // The parent view is refreshed before closing so it shows the new split. Close raises
            // WillClose, whose handler stops the modal session before the explicit StopModal below
            // runs.
            _parent.updateProjectBoxAllControls();

            this.Close();
            NSApplication.SharedApplication.StopModal();
        }

        public void updateProjectInfo()
        {
        }


        partial void btnCancel_Clicked(NSObject sender)
        {
            // Zeroing the field makes save store a split of 0 in the chosen unit. Because 0 is not
            // positive, the stage list stays intact.
            txt_partial.Text = "0";
            save();
            
        }

        partial void btnSave_Clicked(NSObject sender)
        {
            save();
        }
    }
}
