/*
 * Clickable diagram element that opens the parent's ERD window. A click arrives through the
 * isobaric_clicked: action or through the label's mousedown event, which setParent subscribes;
 * both paths call showERDwindow on the stored parent, so setParent must run before any click.
 */
using System;

using AppKit;
using Foundation;



namespace QuasaNor.WPF
{
    [Register("ucERD_isobaric")]
    public class ucERD_isobaric : NSView
    {
        private ucProjectController _parent;

        public ucERD_isobaric(IntPtr handle) : base(handle)
        {
            Initialize();
        }

        [Export("initWithCoder:")]
        public ucERD_isobaric(NSCoder coder) : base(coder)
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
            lblIsobaric.mousedown += LblIsobaric_Mousedown;
        }

        private void LblIsobaric_Mousedown(bobsLabel textField)
        {
            _parent.showERDwindow();
        }


        /// <summary>
        /// Disposes the label outlet and clears it so later reads see null.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (this.lblIsobaric != null) {
				this.lblIsobaric.Dispose ();
				this.lblIsobaric = null;
			}
        }
        #region Outlet & Action
        [Outlet]
        private bobsLabel lblIsobaric { get; set; }

        [Action("isobaric_clicked:")]
        private void isobaric_clicked(NSObject sender)
        {
            _parent.showERDwindow();
        }
        #endregion
    }
}
