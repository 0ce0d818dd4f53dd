/*
 * Diagram button for one pass that opens a modal simple-split form. Setting name parses the pass
 * number before the first underscore into a zero-based _passIndex, and the click handler hands
 * that index and the parent from setParent to the form. setAlpha lets the owner fade the button.
 */
using System;
using System.Runtime.InteropServices;

using AppKit;
using Foundation;

namespace QuasaNor.WPF
{
    [Register("ucSimpleSplit")]
    public class ucSimpleSplit : NSView
    {
        private ucProjectController _parent;

        public int _passIndex = -1;

        private string _name=string.Empty;

        public ucSimpleSplit(IntPtr handle) : base(handle)
        {
            Initialize();
        }

        [Export("initWithCoder:")]
        public ucSimpleSplit(NSCoder coder) : base(coder)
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
                // Example: "pass3_split" splits to "pass3", becomes "3", parses to 3, and minus
                // one gives index 2; a non-numeric prefix makes int.Parse throw FormatException.
                _passIndex = int.Parse(_name.Split('_')[0].Replace("pass", "")) - 1;
                 
            }
         }

        public void setAlpha(nfloat value)
        {
            image1.Transparent = false;
            image1.AlphaValue = value;
        }

        #region Outlet & Action
        [Outlet]
        private NSButton image1 { get; set; }

        [Action("simpleClicked:")]
        private void simpleClicked(NSObject sender)
        {
            frm_simpleSplitController form = new frm_simpleSplitController();
            form.Window.setPassIndex(_passIndex);
            form.Window.setParent(_parent);
            // Blocks until the form's modal session ends.
            NSApplication.SharedApplication.RunModalForWindow(form.Window);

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
