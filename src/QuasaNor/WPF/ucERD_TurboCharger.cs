/*
 * Clickable diagram element that opens the parent's ERD window. A click reaches it through the
 * turbocharger_clicked: action or through the label's mousedown event, which setParent subscribes;
 * both call showERDwindow on the stored parent, so setParent must run before any click.
 */
using System;

using AppKit;
using Foundation;



namespace QuasaNor.WPF
{
    [Register("ucERD_turboCharger")]
    public class ucERD_turboCharger : NSView
    {
        private ucProjectController _parent;

        public ucERD_turboCharger(IntPtr handle) : base(handle)
        {
            Initialize();
        }

        [Export("initWithCoder:")]
        public ucERD_turboCharger(NSCoder coder) : base(coder)
        {
            Initialize();
        }
       
        void Initialize()
        {
        }

        public void setParent(ucProjectController p)
        {
            _parent = p;
            // The handler is added on every call, so a repeated setParent adds it again.
            lblTurbocharger.mousedown += LblTurbocharger_Mousedown;
        }

        private void LblTurbocharger_Mousedown(bobsLabel textField)
        {
            _parent.showERDwindow();
        }

        #region Outlet & Action
        [Outlet]
        private bobsLabel lblTurbocharger { get; set; }

        [Action("turbocharger_clicked:")]
        private void turbocharger_clicked(NSObject sender)
        {
            _parent.showERDwindow();

           
        }

        #endregion

        /// <summary>
        /// Disposes the label outlet and clears it so later reads see null.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (this.lblTurbocharger != null) {
				this.lblTurbocharger.Dispose ();
				this.lblTurbocharger = null;
			}
        }
    }
}
