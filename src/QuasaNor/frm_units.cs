/*
 * Edits the project's display units for temperature, flow, flux and pressure. setParent reads each
 * value from _parent._Project.nowUnit and selects a combo index. btnSave_Clicked turns the
 * selected indices back into values using the same tables, then refreshes the parent and closes.
 * The index tables in both methods must match each other and the item order in the nib.
 */
using System;

using Foundation;
using AppKit;
using CoreGraphics;
using QuasaNor;
using System.Linq;
using System.Xml;
using System.IO;

namespace QuasaNor
{
    [Register ("frm_units")]
    public partial class frm_units : NSWindow
    {
        static private string _appPath = AppDomain.CurrentDomain.BaseDirectory.Replace("MonoBundle/", "") + @"/Resources/data/";
        private XmlNode _node = null;
        private XmlDocument _xdoc = new XmlDocument();
        /// <summary>
        /// Holds the label texts for this window; if the file is absent, the nib text stays.
        /// </summary>
        private string _langFile = _appPath + "lang/default/Unit.xml";
        private ucProjectController _parent = null;
        private void Handle_WillClose(object sender, EventArgs e)
        {
            NSApplication.SharedApplication.StopModal();
        }
        #region Constructors

        // Called when created from unmanaged code
        public frm_units(IntPtr handle) : base(handle)
        {
			
        }
        #region language
        private void loadLanguageFile()
        {
            if (File.Exists(_langFile))
            {
                _xdoc.Load( _langFile);
                _node = _xdoc.SelectSingleNode("lanStrings/lang");

                LanguageSupporter.changeText(lbl_temp, _node, "Unit_Temperature");
                LanguageSupporter.changeText(lbl_flow, _node, "Unit_FlowRate");
                LanguageSupporter.changeText(lbl_flux, _node, "Unit_Flux");
                LanguageSupporter.changeText(lbl_pressure, _node, "Unit_Pressure");
                LanguageSupporter.changeText(btn_save, _node, "Unit_SaveButton");
            }
        }
        #endregion
        // Called when created directly from a XIB file
        [Export ("initWithCoder:")]
        public frm_units(NSCoder coder) : base(coder)
        {
        }

        public frm_units()
        {
        }
        #endregion

        public override void AwakeFromNib()
        {
            base.AwakeFromNib();
            WillClose += new EventHandler(Handle_WillClose);
            loadLanguageFile();
        }
        /// <summary>
        /// Combo order used throughout: Temp 0=C, 1=F; Flow 0=gpd, 1=gpm, 2=m3PerDay, 3=m3PerHour,
        /// 4=mld; Pressure 0=psi, 1=bar, 2=MPa; Flux 0=gfd, 1=lmh.
        /// </summary>
        public void setParent(ucProjectController p)
        {
            _parent = p;
            // Any temperature type other than C selects index 1.
            if (_parent._Project.nowUnit.temperature == SoltaVo.TempType.C)
            {
                cb_Temp.SelectItem(0);
            }
            else
            {
                cb_Temp.SelectItem(1);
            }

            SoltaVo.FlowType flow = _parent._Project.nowUnit.Flow;

            switch (flow)
            {
                case SoltaVo.FlowType.gpd:
                    cb_Flow.SelectItem(0);
                    break;
                case SoltaVo.FlowType.gpm:
                    cb_Flow.SelectItem(1);
                    break;
                case SoltaVo.FlowType.m3PerDay:
                    cb_Flow.SelectItem(2);
                    break;
                case SoltaVo.FlowType.m3PerHour:
                    cb_Flow.SelectItem(3);
                    break;
                case SoltaVo.FlowType.mld:
                    cb_Flow.SelectItem(4);
                    break;
                // An unlisted flow value leaves the combo at whatever the nib selected.
                default:
                    break;
            }

            SoltaVo.PressureType _press = _parent._Project.nowUnit.Pressure;
            switch (_press)
            {
                case SoltaVo.PressureType.psi:
                    cb_Pressure.SelectItem(0);
                    break;
                case SoltaVo.PressureType.bar:
                    cb_Pressure.SelectItem(1);
                    break;
                case SoltaVo.PressureType.MPa:
                    cb_Pressure.SelectItem(2);
                    break;
                default:
                    break;
            }

            SoltaVo.FluxType _flux = _parent._Project.nowUnit.Flux;
            switch (_flux)
            {
                // The cases are listed lmh first, but the indices still follow the table: gfd is 0
                // and lmh is 1.
                case SoltaVo.FluxType.lmh:
                    cb_Flux.SelectItem(1);
                    break;
                case SoltaVo.FluxType.gfd:
                    cb_Flux.SelectItem(0);
                    break;
                default:
                    break;
            }

        }
        public void updateProjectInfo()
        {
            
        }
        partial void btnSave_Clicked(Foundation.NSObject sender)
        {
            // Every index other than 0 stores F, including -1, which a combo reports when nothing
            // is selected.
            if (cb_Temp.SelectedIndex ==0)
            {
                _parent._Project.nowUnit.temperature = SoltaVo.TempType.C;
            }
            else
            {
                _parent._Project.nowUnit.temperature = SoltaVo.TempType.F;
            }
            // For an index outside 0 to 4, the default case keeps the project's existing flow
            // unit.
            switch (cb_Flow.SelectedIndex)
            {
                case 0:
                    _parent._Project.nowUnit.Flow = SoltaVo.FlowType.gpd;
                    break;
                case 1:
                    _parent._Project.nowUnit.Flow =SoltaVo.FlowType.gpm;
                    break;
                case 2:
                    _parent._Project.nowUnit.Flow =SoltaVo.FlowType.m3PerDay;
                    break;
                case 3:
                    _parent._Project.nowUnit.Flow =SoltaVo.FlowType.m3PerHour;
                    break;
                case 4:
                    _parent._Project.nowUnit.Flow =SoltaVo.FlowType.mld;
                    break;
                default:
                    break;
            }

            // As with flow, an unmatched index leaves Pressure unchanged.
            switch (cb_Pressure.SelectedIndex)
            {
                case 0:
                    _parent._Project.nowUnit.Pressure = SoltaVo.PressureType.psi;
                    break;
                case 1:
                    _parent._Project.nowUnit.Pressure = SoltaVo.PressureType.bar;
                    break;
                case 2:
                    _parent._Project.nowUnit.Pressure = SoltaVo.PressureType.MPa;
                    break;
                default:
                    break;
            }

            // Index 0 maps to gfd and 1 to lmh, the same order setParent uses.
            switch (cb_Flux.SelectedIndex)
            {
                case 0:
                    _parent._Project.nowUnit.Flux = SoltaVo.FluxType.gfd;
                    break;
                case 1:
                    _parent._Project.nowUnit.Flux =SoltaVo.FluxType.lmh;
                    break;
                default:
                    break;

            }

			// The parent refreshes before this window closes, so its controls show the new units.
			_parent.updateProjectBoxAllControls();
			this.Close();

        }

    }
}
