using System;
using AppKit;
using Foundation;
using System.Xml;
using SoltaVo;

namespace QuasaNor
{
	/// <summary>
	/// The wizard's units step: temperature, flow, pressure and flux combos, with the same item
	/// order as frm_units.
	/// </summary>
	public partial class ucWizardStep2 : NSView
	{
        #region "Members"
        private Project _refProject;
        private ucProjectController _parent;

        // Combo items in order: C, F / gpd, gpm, m3/day, m3/h, mld / psi, bar, MPa / gfd, lmh.
        private static readonly TempType[] _temps = { TempType.C, TempType.F };
        private static readonly FlowType[] _flows = { FlowType.gpd, FlowType.gpm, FlowType.m3PerDay, FlowType.m3PerHour, FlowType.mld };
        private static readonly PressureType[] _pressures = { PressureType.psi, PressureType.bar, PressureType.MPa };
        private static readonly FluxType[] _fluxes = { FluxType.gfd, FluxType.lmh };

        public void setLanguageNode(XmlNode _node)
        {
            LanguageSupporter.changeText(lbl_title, _node, "DesignWizard_2ndTab_Title");
            LanguageSupporter.changeText(lbl_temp, _node, "DesignWizard_2ndTab_Temperature");
            LanguageSupporter.changeText(lbl_flow, _node, "DesignWizard_2ndTab_FlowRate");
            LanguageSupporter.changeText(lbl_flux, _node, "DesignWizard_2ndTab_Flux");
            LanguageSupporter.changeText(lbl_pressure, _node, "DesignWizard_2ndTab_Pressure");
        }
        #endregion

        #region Constructors

        // Called when created from unmanaged code
        public ucWizardStep2 (IntPtr handle) : base (handle)
		{
			Initialize ();
		}

		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public ucWizardStep2 (NSCoder coder) : base (coder)
		{
			Initialize ();
		}

		// Shared initialization code
		void Initialize ()
		{
		}
        #endregion
        #region "Public function"

        /// <summary>
        /// Selects the combo items of the project's units.
        /// </summary>
        internal void setProject(ref Project newProject)
        {
            _refProject = newProject;
            cb_Temp.SelectItem(Array.IndexOf(_temps, _refProject.nowUnit.temperature));
            cb_Flow.SelectItem(Array.IndexOf(_flows, _refProject.nowUnit.Flow));
            cb_Pressure.SelectItem(Array.IndexOf(_pressures, _refProject.nowUnit.Pressure));
            cb_Flux.SelectItem(Array.IndexOf(_fluxes, _refProject.nowUnit.Flux));
        }

        /// <summary>
        /// Writes the selected units back to the project, as frm_units does on save: no temperature
        /// selected means Fahrenheit, and no selection in the other combos keeps the unit.
        /// </summary>
        internal void save()
        {
            _refProject.nowUnit.temperature = cb_Temp.SelectedIndex == 0 ? TempType.C : TempType.F;
            if (cb_Flow.SelectedIndex >= 0 && cb_Flow.SelectedIndex < _flows.Length)
                _refProject.nowUnit.Flow = _flows[cb_Flow.SelectedIndex];
            if (cb_Pressure.SelectedIndex >= 0 && cb_Pressure.SelectedIndex < _pressures.Length)
                _refProject.nowUnit.Pressure = _pressures[cb_Pressure.SelectedIndex];
            if (cb_Flux.SelectedIndex >= 0 && cb_Flux.SelectedIndex < _fluxes.Length)
                _refProject.nowUnit.Flux = _fluxes[cb_Flux.SelectedIndex];
        }

        #endregion

        internal void setParent(ucProjectController p)
        {
            _parent = p;
        }
    }
}
