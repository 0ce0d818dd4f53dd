/*
 * Diagram button for a recirculation point of one pass, which opens either a concentrate or a
 * permeate recirculation form. Setting name yields both the zero-based pass index and a type
 * string taken from the third underscore-separated part. The click handler switches on that type
 * and passes the index and the parent from setParent to the chosen modal form.
 */
using System;
using System.Runtime.InteropServices;

using AppKit;
using Foundation;
using SoltaVo;

namespace QuasaNor.WPF
{
    [Register("ucRecirculation")]
    public class ucRecirculation : NSView
    {
        private ucProjectController _parent; 

        public int _passIndex = -1;

        private string _name=string.Empty;

        private string _type = string.Empty;

        public ucRecirculation(IntPtr handle) : base(handle)
        {
            Initialize();
        }

        [Export("initWithCoder:")]
        public ucRecirculation(NSCoder coder) : base(coder)
        {
            Initialize();
        }
       
        void Initialize()
        {
        }

        public void setParent(ucProjectController p)
        {
            _parent = p;

        }

        public string name{
            get { return _name;}
            set{ 
                _name = value;
                _passIndex = int.Parse(_name.Split('_')[0].Replace("pass", "")) - 1;
                // Example: "pass1_x_conc" gives index 0 and type "conc"; a name with fewer than
                // three parts throws IndexOutOfRangeException.
                _type = _name.Split('_')[2];
            }
         }


        public void setAlpha(nfloat value){
            image1.Transparent = false;
            image1.AlphaValue = value;
        }

        #region Outlet & Action
        [Outlet]
        private NSButton image1 { get; set; }

        [Action("recirculation_Clicked:")]
        private void recirculation_Clicked(NSObject sender)
        {
            // A type other than "conc" or "per" matches no case, so the click does nothing.
            switch (_type)
            {
                case "conc":

                    // Concentrate recirculation on the first pass is refused with a message
                    // whenever any ERD type is set, and no form opens.
                    if (_passIndex == 0 && (_parent._Project.ERD.type != SoltaVo.ERDType.None))
                    {
                        MessageBox.Show("Recirculation cannot be applied with ERD.");
                        return;
                    }

                    frm_recirculationConcentrateController rconc = new frm_recirculationConcentrateController();
                    rconc.Window.setPassIndex(_passIndex);
                    rconc.Window.setParent(_parent);
                    // Blocks until the form's modal session ends.
                    NSApplication.SharedApplication.RunModalForWindow(rconc.Window);
               
                    break;

                case "per":
                    frm_recirculationPermeateController rper = new frm_recirculationPermeateController();
                    rper.Window.setPassIndex(_passIndex);
                    rper.Window.setParent(_parent);
                    NSApplication.SharedApplication.RunModalForWindow(rper.Window);
               
                    break;
            }
        }

        #endregion

        void ReleaseDesignerOutlets()
        {
            if (this.image1 != null) {
                this.image1.Dispose ();
                this.image1 = null;
            }
        }
    }
}
