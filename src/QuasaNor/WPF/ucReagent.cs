/*
 * Diagram element for one pass's chemical injection: its label shows the target pH and chemical,
 * and a click opens a modal injection form. The label's mousedown is wired in AwakeFromNib and
 * routes to the same injection_Clicked action as the button. name must be set before setParent,
 * because setParent reads the pass at _passIndex.
 */
using System;
using System.Runtime.InteropServices;

using AppKit;
using Foundation;

namespace QuasaNor.WPF
{
    [Register("ucReagent")]
    public class ucReagent : NSView
    {
        private ucProjectController _parent;
        public int _passIndex = -1;

        private string _name=string.Empty;

        public ucReagent(IntPtr handle) : base(handle)
        {
            Initialize();
        }

        [Export("initWithCoder:")]
        public ucReagent(NSCoder coder) : base(coder)
        {
            Initialize();
        }


        public override void AwakeFromNib()
        {
            base.AwakeFromNib();

            // Runs once per nib load, after outlets are connected, so lbl_injection is available
            // here.
            lbl_injection.mousedown += Lbl_Injection_Mousedown;
            
        }

        void Lbl_Injection_Mousedown (bobsLabel textField)
        {
            // The handler does not read its sender, so null is passed.
            injection_Clicked(null);
        }
        void Initialize()
        {
        }

        public void setParent(ucProjectController p)
        {
            _parent = p;

            try
            {
                // Produces text such as "pH 7.5 (X)", where X is the chemical's ToString; any
                // exception, such as an index out of range, keeps the existing label text.
                lbl_injection.StringValue = string.Format("pH {0} ({1})", _parent._Project.passList[_passIndex].Chemical.TargetpH, _parent._Project.passList[_passIndex].Chemical.Chemical.ToString());
            }
            catch
            {
            }
        }

        public void setAlpha(nfloat value)
        {
            image1.Transparent = false;
            image1.AlphaValue = value;
        }

        public string name{
            get { return _name;}
            set{ 
                _name = value;
                _passIndex = int.Parse(_name.Split('_')[0].Replace("pass", "")) - 1;
                 
            }
         }



        #region Outlet & Action

        [Outlet]
        private NSButton image1 { get; set; }

        [Outlet]
        private bobsLabel lbl_injection { get; set; }

        [Action("injection_Clicked:")]
        private void injection_Clicked(NSObject sender)
        {
            frm_drawPopupchemicalInjectionController form = new frm_drawPopupchemicalInjectionController();
            form.Window.setParent(_parent);
            // Recomputes the index from name the same way as the setter, into a local that hides
            // the field.
            int _passIndex = int.Parse(name.Split('_')[0].Replace("pass", "")) - 1;
            form.Window.setPassIndex(_passIndex);
            NSApplication.SharedApplication.RunModalForWindow(form.Window);
        }
        #endregion

        void ReleaseDesignerOutlets()
        {
            if (this.image1 != null) {
                this.image1.Dispose ();
                this.image1 = null;
            }

            if (this.lbl_injection != null) {
                this.lbl_injection.Dispose ();
                this.lbl_injection = null;
            }
        }
    }
}
