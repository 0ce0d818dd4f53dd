/*
 * Edits one pass's concentrate recirculation: the amount (a flow in the project's unit or a
 * percentage), the pass it feeds back to, and whether it enters before or after the pump. The
 * calls must run in order. AwakeFromNib loads labels, messages and pass names. setPassIndex then
 * picks the pass and fills the target list. setParent copies the stored settings into the
 * controls. save validates the entry, writes every setting back to passList[_passIndex], refreshes
 * the parent and closes the window, and that close ends the modal session.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using AppKit;
using Foundation;
using SoltaVo;
using ValueType = SoltaVo.ValueType;

namespace QuasaNor
{
    [Register("frm_recirculationConcentrate")]
    public class frm_recirculationConcentrate : NSWindow
    {
        #region Constructors
        private XmlNode _node;

        /// <summary>
        /// The parent whose _Project.passList[_passIndex] is read by setParent and written by save.
        /// </summary>
        private ucProjectController _parent;

        /// <summary>
        /// Closing the window by any route stops the current modal session.
        /// </summary>
        void Handle_WillClose(object sender, EventArgs e)
        {
            NSApplication.SharedApplication.StopModal();
        }

        // Called when created from unmanaged code
        public frm_recirculationConcentrate(IntPtr handle)
            : base(handle)
        {
        }

        string _Recirculation_msg_exceed_percent = String.Empty;
        string _Recirculation_msg_exceed_flow = String.Empty;
        string _Recirculation_msg_erd = String.Empty;
        string _Recirculation_msg_erd2 = String.Empty;
        string _erdMessage = String.Empty;
        string msg_percent = string.Empty;
        string msg_flow = string.Empty;
        /// <summary>
        /// Shown by setParent when an ERD is configured and the first pass is being edited.
        /// </summary>
        string msg_erd = string.Empty;
        /// <summary>
        /// Shown when save rejects 100 % recirculation entering after the pump of the same pass.
        /// </summary>
        string msg_samepass100percentError = string.Empty;
        /// <summary>
        /// Display names of the three passes, used as the target pass items; they are empty if the
        /// language file is missing.
        /// </summary>
        string pass1 = string.Empty;
        string pass2 = string.Empty;
        string pass3 = string.Empty;
        private XmlDocument _xdoc = new XmlDocument();
        private string _langFile = _appPath + "lang/default/Recirculation.xml";
        /// <summary>
        /// Stays -1 until setPassIndex runs; setParent and save index passList with it, so
        /// setPassIndex must be called first.
        /// </summary>
        public int _passIndex = -1;
        
        // Called when created directly from a XIB file
        [Export("initWithCoder:")]
        public frm_recirculationConcentrate(NSCoder coder)
            : base(coder)
        {
        }

        public override void AwakeFromNib()
        {
            base.AwakeFromNib();
            this.WillClose += Handle_WillClose;

            loadLanguageFile();
        }
        #endregion

        private void loadLanguageFile()
        {
            // If the file is missing, the XIB labels stay, all message strings and pass names stay
            // empty, and the target list gets empty items.
            if (File.Exists(_langFile))
            {
                // Clearing the resolver keeps Load from fetching external DTDs or entities.
                _xdoc.XmlResolver = null;
                _xdoc.Load(_langFile);

                _node = _xdoc.SelectSingleNode("lanStrings/lang");

                LanguageSupporter.changeText(lbl_concentrate, _node, "Recirculation_ConcentrateAmount");
                LanguageSupporter.changeText(lbl_targetState, _node, "Recirculation_ConcentrateEnterPoint");
                LanguageSupporter.changeText(btn_save, _node, "Recirculation_SaveButton");
                LanguageSupporter.changeText(btn_cancel, _node, "Recirculation_DeleteButton");
                // Besides the control labels, the message texts and pass names are read from
                // attributes on the same lang element.
                msg_percent = _node.Attributes["Recirculation_msg_exceed_percent"].Value.ToString();
                msg_flow = _node.Attributes["Recirculation_msg_exceed_flow"].Value.ToString();
                msg_erd = _node.Attributes["Recirculation_msg_erd"].Value.ToString();
                _erdMessage = _node.Attributes["Recirculation_msg_erd2"].Value.ToString();
                msg_samepass100percentError = _node.Attributes["Recirculation_msg_erd3"].Value.ToString();
                pass1 = _node.Attributes["pass1"].Value.ToString();
                pass2 = _node.Attributes["pass2"].Value.ToString();
                pass3 = _node.Attributes["pass3"].Value.ToString();
            }
        }

        /// <summary>
        /// The target list holds the edited pass and each pass before it. Index 0 gives pass1,
        /// index 1 gives pass1 and pass2, and index 2 gives all three; any other index leaves the
        /// list empty. An item's position is the target pass number minus one.
        /// </summary>
        public void setPassIndex(int index)
        {
            _passIndex = index;
            cbTargetPass.RemoveAll();
            switch (_passIndex)
            {
                case 0:
                    cbTargetPass.Add(new NSString(pass1));
                    break;
                case 1:
                    cbTargetPass.Add(new NSString(pass1));
                    cbTargetPass.Add(new NSString(pass2));
                    break;
                case 2:
                    cbTargetPass.Add(new NSString(pass1));
                    cbTargetPass.Add(new NSString(pass2));
                    cbTargetPass.Add(new NSString(pass3));
                    break;
            }
        }

        /// <summary>
        /// Relies on the language strings and on setPassIndex having run. The whole body is in one
        /// try, so any failure, such as indexing passList with -1, is shown as a message box and
        /// the remaining controls are left as they are.
        /// </summary>
        public void setParent(ucProjectController p)
        {
            _parent = p;

            try
            {
                // Uses the same two-item order that save expects: index 0 is the current flow unit
                // and index 1 is %.
                cbFlowTypes.RemoveAll();
                cbFlowTypes.Add(NSString.FromObject(Q_Conversion.flowConvert(_parent._Project.nowUnit.Flow)));
                cbFlowTypes.Add(new NSString("%"));

                // A percent amount is shown as stored. Otherwise flowChangeForPrint expresses the
                // stored value in the current flow unit.
                if (_parent._Project.passList[_passIndex].RecirculationInfo.ConcentrateValueType == ValueType.percent)
                {
                    txtConc.DoubleValue = _parent._Project.passList[_passIndex].RecirculationInfo.Concentrate;
                    cbFlowTypes.SelectItem(1);
                }
                else
                {
                    txtConc.DoubleValue = Q_Conversion.flowChangeForPrint(_parent._Project.passList[_passIndex].RecirculationInfo.Concentrate, _parent._Project.nowUnit.Flow, false);
                    cbFlowTypes.SelectItem(0);
                }
                               
                try
                {
                    // Target pass numbers are one-based, so pass 2 selects index 1. A stored 0,
                    // which save writes when no target was selected, gives -1 and is clamped to 0.
                    int targerPassIndex = _parent._Project.passList[_passIndex].RecirculationInfo.targetPassNumber - 1;
                    if (targerPassIndex < 0)
                        targerPassIndex = 0;
                    cbTargetPass.SelectItem(targerPassIndex);
                }
                catch
                {
                    // If selecting the stored target fails, the first target is used instead.
                    cbTargetPass.SelectItem(0);
                }

                // A stored 0 selects the first entry and any other value selects the second. save
                // writes before for index 0 and after otherwise.
                if (_parent._Project.passList[_passIndex].RecirculationInfo.pumpBeforeAfter==0)
                    cbBeforeAfter.SelectItem(0);
                else
                    cbBeforeAfter.SelectItem(1);

                // With an ERD configured, editing the first pass ends right away: after the
                // message, save stores what is shown and closes the window.
                if (_parent._Project.ERD.type != ERDType.None && _passIndex == 0)
                {
                    MessageBox.Show(msg_erd);
                    save();
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Delete stores zero through save. Zero never hits the 100 % check and turns
        /// UseRecirculation off.
        /// </summary>
        [Action("btnDelete_Clicked:")]
        private void btnDelete_Clicked(NSObject sender)
        {
            txtConc.StringValue = "0";
            save();
        }
        [Action("btnSave_Clicked:")]
        private void btnSave_Clicked(NSObject sender)
        {
            save();
        }

        /// <summary>
        /// The 100 % check runs first and can return before anything is written. After it, each
        /// setting is written to the pass's RecirculationInfo, and the parent is refreshed before
        /// the window closes.
        /// </summary>
        private void save()
        {
            string pass;
            long passIndex;
            // Only an entry of exactly 100 % is checked. Example: editing pass 2 (_passIndex 1)
            // with target index 1 maps to "2", and 2 - 1 equals 1. With the after option chosen,
            // the entry is rejected, reset to 0 and focused.
            if (cbFlowTypes.SelectedValue.ToString() == "%" && txtConc.DoubleValue == 100)
            {
                // The combo text with "pass" removed is kept only when the selected index is
                // outside 0 to 2; otherwise the switch replaces it with the pass number.
                pass = cbTargetPass.StringValue.Replace("pass", "");
                passIndex = cbTargetPass.SelectedIndex;
                switch (passIndex)
                {
                    case 0:
                        pass = "1";
                        break;
                    case 1:
                        pass = "2";
                        break;
                    case 2:
                        pass = "3";
                        break;
                }

                if (_passIndex == int.Parse(pass) - 1 && cbBeforeAfter.SelectedIndex == 1)
                {
                    MessageBox.Show(msg_samepass100percentError);
                    txtConc.DoubleValue = 0;
                    txtConc.BecomeFirstResponder();
                    return;
                }                
            }

            // Permeate recirculation is cleared every time concentrate recirculation is saved.
            _parent._Project.passList[_passIndex].RecirculationInfo.Permeate = 0;
            if (cbFlowTypes.SelectedValue.ToString() == "%")
            {
                // The percentage is read as a number from the field, the same way as the flow value
                // below.
                _parent._Project.passList[_passIndex].RecirculationInfo.Concentrate = txtConc.DoubleValue;
            }
            else
            {
                _parent._Project.passList[_passIndex].RecirculationInfo.Concentrate = Q_Conversion.flowChangeForSave(txtConc.DoubleValue, _parent._Project.nowUnit.Flow);
            }

            // UseRecirculation follows the stored amount: a positive amount turns it on, and zero
            // or a negative amount turns it off.
            if (_parent._Project.passList[_passIndex].RecirculationInfo.Concentrate > 0)
            {
                _parent._Project.passList[_passIndex].RecirculationInfo.UseRecirculation = true;
            }
            else
            {
                _parent._Project.passList[_passIndex].RecirculationInfo.UseRecirculation = false;
            }

            // passIndex is reused here for the unit combo index. Index 1 marks percent and index 0
            // maps the project's flow unit to the matching value type. Any other index, or a flow
            // unit not listed in the switch, keeps the previous type.
            passIndex = cbFlowTypes.SelectedIndex;
            if (passIndex != 0)
            {
                if (passIndex == 1)
                {
                    _parent._Project.passList[_passIndex].RecirculationInfo.ConcentrateValueType = ValueType.percent;
                }
            }
            else
            {
                switch (_parent._Project.nowUnit.Flow)
                {
                    case FlowType.gpd:
                        _parent._Project.passList[_passIndex].RecirculationInfo.ConcentrateValueType = ValueType.gpd;
                        break;
                    case FlowType.gpm:
                        _parent._Project.passList[_passIndex].RecirculationInfo.ConcentrateValueType = ValueType.gpm;
                        break;
                    case FlowType.m3PerDay:
                        _parent._Project.passList[_passIndex].RecirculationInfo.ConcentrateValueType = ValueType.m3PerDay;
                        break;
                    case FlowType.m3PerHour:
                        _parent._Project.passList[_passIndex].RecirculationInfo.ConcentrateValueType = ValueType.m3PerHour;
                        break;
                    case FlowType.mld:
                        _parent._Project.passList[_passIndex].RecirculationInfo.ConcentrateValueType = ValueType.mld;
                        break;
                }
            }

            // Stored one-based, so index 0 becomes pass 1. No selection (-1) becomes 0, which
            // setParent later clamps back to the first item.
            _parent._Project.passList[_passIndex].RecirculationInfo.targetPassNumber = int.Parse(cbTargetPass.SelectedIndex.ToString()) + 1;
            if (cbBeforeAfter.SelectedIndex == 0)
            {
                _parent._Project.passList[_passIndex].RecirculationInfo.pumpBeforeAfter = beforeAfterPump.before;
            }
            else
            {
                _parent._Project.passList[_passIndex].RecirculationInfo.pumpBeforeAfter = beforeAfterPump.after;
            }

            // The parent redraws from the updated project before the window closes; Close raises
            // WillClose, which also ends the modal session.
            _parent.updateProjectBoxAllControls();

            this.Close();
            NSApplication.SharedApplication.StopModal();
        }

        public void updateProjectInfo()
        {

        }

        [Outlet]
        private NSButton btn_cancel { get; set; }

        [Outlet]
        private NSButton btn_save { get; set; }

        [Outlet]
        private NSComboBox cbBeforeAfter { get; set; }

        [Outlet]
        private NSComboBox cbFlowTypes { get; set; }

        [Outlet]
        private NSComboBox cbTargetPass { get; set; }

        [Outlet]
        private NSTextField lbl_concentrate { get; set; }

        [Outlet]
        private NSTextField lbl_targetState { get; set; }

        [Outlet]
        private BobsTextField txtConc { get; set; }

        /// <summary>
        /// Disposes each outlet that is still set and nulls it, so a repeated call skips it.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (cbBeforeAfter != null)
            {
                cbBeforeAfter.Dispose();
                cbBeforeAfter = null;
            }

            if (cbFlowTypes != null)
            {
                cbFlowTypes.Dispose();
                cbFlowTypes = null;
            }

            if (cbTargetPass != null)
            {
                cbTargetPass.Dispose();
                cbTargetPass = null;
            }

            if (txtConc != null)
            {
                txtConc.Dispose();
                txtConc = null;
            }

            if (lbl_concentrate != null)
            {
                lbl_concentrate.Dispose();
                lbl_concentrate = null;
            }

            if (lbl_targetState != null)
            {
                lbl_targetState.Dispose();
                lbl_targetState = null;
            }

            if (btn_save != null)
            {
                btn_save.Dispose();
                btn_save = null;
            }

            if (btn_cancel != null)
            {
                btn_cancel.Dispose();
                btn_cancel = null;
            }
        }

        /// <summary>
        /// Static, so it is set before the _langFile instance initializer uses it. It removes
        /// MonoBundle/ from the base directory and appends /Resources/data/.
        /// </summary>
        private static string _appPath = AppDomain.CurrentDomain.BaseDirectory.Replace("MonoBundle/", "") + "/Resources/data/";
    }
}
