/*
 * Shows up to three selected ion concentrations for one pass's tank and opens a modal tank-info
 * form on click. After name sets the zero-based _passIndex, setParent reads the pass's TankInfo,
 * puts each of the first three selectedIonTypes codes into a label and looks up its value with
 * getValueByCode. It then rounds each value field to two decimals with a ppm suffix.
 * getValueByCode picks which ion composition to read by whether the pass has a partial permeate
 * split.
 */
using System;
using System.Runtime.InteropServices;

using AppKit;
using Foundation;

using SoltaVo;

namespace QuasaNor.WPF
{
    [Register("ucTank")]
    public class ucTank : NSView
    {
        private ucProjectController _parent;

        public int _passIndex = -1;

        private string _name=string.Empty;

        public ucTank(IntPtr handle) : base(handle)
        {
            Initialize();
        }

        [Export("initWithCoder:")]
        public ucTank(NSCoder coder) : base(coder)
        {
            Initialize();
        }
       
        void Initialize()
        {
        }

        public void setParent(ucProjectController p)
        {
            _parent = p;
            // Read outside any try, so a missing pass at _passIndex throws out of setParent.
            CTankInfo ti = _parent._Project.passList[_passIndex].TankInfo;

            // Each ion is filled in its own try, so a list with fewer entries or a failing lookup
            // leaves that label and value unchanged while the others still fill.
            try
            {
                lbl_ion1.StringValue = ti.selectedIonTypes[0];
                // An unknown code returns null, and calling ToString on it throws
                // NullReferenceException, which the catch absorbs.
                txt_ion1.StringValue = getValueByCode(lbl_ion1.StringValue).ToString();
            }
            catch (Exception)
            {

            }

            try
            {
                lbl_ion2.StringValue = ti.selectedIonTypes[1];
                txt_ion2.StringValue = getValueByCode(lbl_ion2.StringValue).ToString();
            }
            catch (Exception)
            {
            }

            try
            {
                lbl_ion3.StringValue = ti.selectedIonTypes[2];
                txt_ion3.StringValue = getValueByCode(lbl_ion3.StringValue).ToString();
            }
            catch (Exception)
            {
            }

            // Parses the text written above back to a number and appends the unit; for example
            // "12.3456" becomes "12.35ppm".
            txt_ion1.StringValue = Math.Round(double.Parse(txt_ion1.StringValue),2) + "ppm";
            txt_ion2.StringValue = Math.Round(double.Parse(txt_ion2.StringValue), 2) + "ppm";
            txt_ion3.StringValue = Math.Round(double.Parse(txt_ion3.StringValue), 2) + "ppm";
        }

        public string name{
            get { return _name;}
            set{ 
                _name = value;
                // Example: "pass3_tank" gives index 2.
                _passIndex = int.Parse(_name.Split('_')[0].Replace("pass", "")) - 1;
                 
            }
         }

        private object getValueByCode(string code)

        {
            // Defaults to the exported permeate composition TPer; when PermeateSplitInfo.Partial
            // is above zero, the pass's Per_TotalPPM3 is used instead.
            _Ioncomposition ss = _parent._Project.passExportList[_passIndex].TPer;

            if (_parent._Project.passList[_passIndex].PermeateSplitInfo.Partial > 0)
            {
                ss = _parent._Project.passList[_passIndex].Per_TotalPPM3;
            }
            
            // Codes match exactly and case-sensitively; the value is returned as object and turned
            // into text by the caller.
            switch (code)
            {
                case "NH4":
                    return ss.NH4;
                case "Na":
                    return ss.Na;
                case "K":
                    return ss.K;
                case "Mg":
                    return ss.Mg;
                case "Ca":
                    return ss.Ca;
                case "Sr":
                    return ss.Sr;
                case "Ba":
                    return ss.Ba;
                case "Fe":
                    return ss.Fe;
                case "F":
                    return ss.F;
                case "Cl":
                    return ss.Cl;
                case "SO4":
                    return ss.SO4;
                case "NO3":
                    return ss.NO3;
                case "Br":
                    return ss.Br;
                case "CO3":
                    return ss.CO3;
                case "HCO3":
                    return ss.HCO3;
                case "B":
                    return ss.B;
                case "PO4":
                    return ss.PO4;
                case "SiO2":
                    return ss.SiO2;
                case "pH":
                    return ss.pH;
                case "pH2":
                    return ss.pH2;
                case "TDS":
                    return ss.TDS;
                // Any other code, including an empty string, yields null.
                default:
                    return null;
            }

        }

        #region Outlet & Action

        [Outlet]
        private NSTextField lbl_ion1 { get; set; }

        [Outlet]
        private NSTextField lbl_ion2 { get; set; }

        [Outlet]
        private NSTextField lbl_ion3 { get; set; }

        [Outlet]
        private NSTextField txt_ion1 { get; set; }

        [Outlet]
        private NSTextField txt_ion2 { get; set; }

        [Outlet]
        private NSTextField txt_ion3 { get; set; }

        [Action("tank_clicked:")]
        private void tank_clicked(NSObject sender)
        {
            frm_tankInfoController form = new frm_tankInfoController();
            form.Window.setPassIndex(_passIndex);
            // The parent is passed by ref, so the form's setParent is able to assign a different
            // controller to this view's _parent.
            form.Window.setParent(ref _parent);
            NSApplication.SharedApplication.RunModalForWindow(form.Window);
        }
        #endregion

        /// <summary>
        /// Disposes each of the six outlets that is set and clears it to null.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (this.lbl_ion1 != null) {
                this.lbl_ion1.Dispose ();
                this.lbl_ion1 = null;
            }

            if (this.lbl_ion2 != null) {
                this.lbl_ion2.Dispose ();
                this.lbl_ion2 = null;
            }

            if (this.lbl_ion3 != null) {
                this.lbl_ion3.Dispose ();
                this.lbl_ion3 = null;
            }

            if (this.txt_ion1 != null) {
                this.txt_ion1.Dispose ();
                this.txt_ion1 = null;
            }

            if (this.txt_ion2 != null) {
                this.txt_ion2.Dispose ();
                this.txt_ion2 = null;
            }

            if (this.txt_ion3 != null) {
                this.txt_ion3.Dispose ();
                this.txt_ion3 = null;
            }
        }

    }
}
