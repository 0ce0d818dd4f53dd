/*
 * Sets a project's raw water blending amount, entered either as a flow in the project's current
 * unit or as a percentage. After AwakeFromNib loads the localized texts, setParent fills the unit
 * combo box and shows the stored value in the matching form. Saving converts the entry back and
 * stores it with its value type on the parent's project. It then marks the project changed,
 * refreshes the parent's controls and closes the window, and that close ends the current modal
 * session.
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
    [Register("frm_rawWaterBlending")]
    public class frm_rawWaterBlending : NSWindow
    {
        #region Constructors
        private ucProjectController _parent;

        private XmlNode _node;

        void Handle_WillClose(object sender, EventArgs e)
        {
            NSApplication.SharedApplication.StopModal();
        }

        // Called when created from unmanaged code
        public frm_rawWaterBlending(IntPtr handle)
            : base(handle)
        {
        }

        private XmlDocument _xdoc = new XmlDocument();
        String msg_updated = string.Empty;

        private string _langFile = _appPath + "lang/default/RawWaterBlending.xml";
        /// <summary>
        /// Alert text from the language file, shown when a blending amount is refused; it stays
        /// empty if the file is missing.
        /// </summary>
        private string _pass2Alert = string.Empty;
        
        // Called when created directly from a XIB file
        [Export("initWithCoder:")]
        
        public frm_rawWaterBlending(NSCoder coder)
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

        /// <summary>
        /// The combo box is cleared and gets exactly two items: index 0 is the label for the
        /// project's flow unit and index 1 is %. btnSave_clicked relies on this order.
        /// </summary>
        public void setParent(ucProjectController p)
        {
            _parent = p;
            cbFlowTypes.RemoveAll();
            cbFlowTypes.Add(NSString.FromObject(Q_Conversion.flowConvert(_parent._Project.nowUnit.Flow)));
            cbFlowTypes.Add(new NSString("%"));
            // A percent value is shown as stored. Any other type is passed through
            // flowChangeForPrint with the current flow unit before it is displayed.
            if (_parent._Project.RawWaterBlendingType == ValueType.percent)
            {
                txt_rawwater.DoubleValue = _parent._Project.RawWaterBlending;
                cbFlowTypes.SelectItem(1);
            }
            else
            {
                txt_rawwater.DoubleValue = Q_Conversion.flowChangeForPrint(_parent._Project.RawWaterBlending, _parent._Project.nowUnit.Flow, false);
                cbFlowTypes.SelectItem(0);
            }
        }

        public void updateProjectInfo()
        {

        }

        private void loadLanguageFile()
        {
            if(File.Exists(_langFile))
            {
                _xdoc.XmlResolver = null;
                _xdoc.Load(_langFile);

                _node = _xdoc.SelectSingleNode("lanStrings/lang");

                LanguageSupporter.changeText(lbl_rawWaterBlending, _node, "RawWaterBlending_TitleandAmount");
                LanguageSupporter.changeText(btn_save, _node, "RawWaterBlending_SaveButton");
                LanguageSupporter.changeText(btn_delete, _node, "RawWaterBlending_DeleteButton");
                _pass2Alert = _node.Attributes["RawWaterBlending_alert"].Value.ToString();
            }
        }

        [Outlet]
        private NSButton btn_delete { get; set; }

        [Outlet]
        private NSButton btn_save { get; set; }

        [Outlet]
        private NSComboBox cbFlowTypes { get; set; }

        [Outlet]
        private NSTextField lbl_rawWaterBlending { get; set; }

        [Outlet]
        private BobsTextField txt_rawwater { get; set; }

        /// <summary>
        /// Delete zeroes the field and reuses the save path, so zero is stored and the second-pass
        /// check does not block it.
        /// </summary>
        [Action("btnDelete_clicked:")]
        private void btnDelete_clicked(NSObject sender)
        {
            txt_rawwater.DoubleValue = 0;
            btnSave_clicked(sender);
        }
        [Action("btnSave_clicked:")]
        private void btnSave_clicked(NSObject sender)
        {

            // A positive amount is refused while the second pass (passList index 1) is in use. The
            // alert is shown and the window stays open with nothing written.
            if (txt_rawwater.DoubleValue > 0d && _parent._Project.passList[1].usePass)
            {
                MessageBox.Show(_pass2Alert);
                return;
            }

            // Index 0 means a flow entry: it is converted by flowChangeForSave with the current
            // unit and tagged gpd whatever that unit is. Any other index keeps the number as a
            // percentage.
            if (cbFlowTypes.SelectedIndex == 0)
            {
                _parent._Project.RawWaterBlending = Q_Conversion.flowChangeForSave(txt_rawwater.DoubleValue, _parent._Project.nowUnit.Flow);
                _parent._Project.RawWaterBlendingType = ValueType.gpd;
            }
            else
            {
                _parent._Project.RawWaterBlending = txt_rawwater.DoubleValue;
                _parent._Project.RawWaterBlendingType = ValueType.percent;
            }

            // Flags the project as edited and redraws the parent's controls with the new value
            // before the window closes.
            _parent._Project.dataChanged = true;
            _parent.updateProjectBoxAllControls();

            this.Close();
        }

        void ReleaseDesignerOutlets()
        {
            if (btn_delete != null)
            {
                btn_delete.Dispose();
                btn_delete = null;
            }

            if (btn_save != null)
            {
                btn_save.Dispose();
                btn_save = null;
            }

            if (lbl_rawWaterBlending != null)
            {
                lbl_rawWaterBlending.Dispose();
                lbl_rawWaterBlending = null;
            }

            if (txt_rawwater != null)
            {
                txt_rawwater.Dispose();
                txt_rawwater = null;
            }

            if (cbFlowTypes != null)
            {
                cbFlowTypes.Dispose();
                cbFlowTypes = null;
            }
        }

        /// <summary>
        /// Static, so the _langFile instance initializer can use it even though it is declared
        /// last.
        /// </summary>
        private static string _appPath = AppDomain.CurrentDomain.BaseDirectory.Replace("MonoBundle/", "") + "/Resources/data/";
    }
}
