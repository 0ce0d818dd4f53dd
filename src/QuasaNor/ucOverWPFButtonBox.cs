/*
 * A view holding four buttons (run, batch calculation, design export and summary). It relabels
 * them from a language node, lines them up in a row near its top edge whenever a window resizes,
 * and forwards each click to the ucProjectController stored by SetParent. SetParent must be called
 * before any click, because each action calls that stored controller directly.
 */
using AppKit;
using CoreAnimation;
using CoreGraphics;
using Foundation;
using System.Xml;
using System;

namespace QuasaNor
{
    [Register("ucOverWPFButtonBox")]
    public class ucOverWPFButtonBox : NSView
    {
        #region Variables
        private NSObject NSWindowDidResizeNotificationObject;
        private ucProjectController _parent;
        private XmlNode _node;
        #endregion

        #region Constructors
        public ucOverWPFButtonBox(IntPtr handle) : base(handle)
        {
            Initialize();
        }

        [Export("initWithCoder:")]
        public ucOverWPFButtonBox(NSCoder coder) : base(coder)
        {
            Initialize();
        }

        void Initialize()
        {
            // The observer is registered without an object filter, so a resize of any window, not
            // just this view's, repositions the buttons. The returned token is kept in a field.
            NSWindowDidResizeNotificationObject = NSNotificationCenter.DefaultCenter.AddObserver(new NSString("NSWindowDidResizeNotification"), ResizeObserver);
        }
        #endregion
        
        #region Custom Methods
        public void ResizeObserver(NSNotification notify)
        {
            // Each button's left edge is this view's width minus the button's width minus a fixed
            // offset, so the buttons step back from the right edge in 150-point steps. For
            // example, in a 1000-wide view an 80-wide run button lands at x = 1000 - 80 - 670 =
            // 250.
            CGRect rect = this.Frame;

            // The run button's y is the view height minus 30, and the other buttons copy it
            // through Top so the row stays aligned.
            btnRun.Frame = new CGRect(rect.Width - btnRun.Frame.Width - 670, rect.Height - 30, btnRun.Frame.Width, btnRun.Frame.Height);
            btnBatchCalculation.Frame = new CGRect(rect.Width - btnBatchCalculation.Frame.Width - 520, btnRun.Frame.Top, btnBatchCalculation.Frame.Width, btnBatchCalculation.Frame.Height);
            btnDesignExport.Frame = new CGRect(rect.Width - btnDesignExport.Frame.Width - 370, btnRun.Frame.Top, btnDesignExport.Frame.Width, btnDesignExport.Frame.Height);
            btnSummary.Frame = new CGRect(rect.Width - btnDesignExport.Frame.Width - 220, btnRun.Frame.Top, btnDesignExport.Frame.Width, btnDesignExport.Frame.Height);
        }

        internal void SetParent(ucProjectController p)
        {
            _parent = p;
        }
        #endregion

        public void setLangNode(XmlNode node)
        {
            // The node is stored, and each button's title is looked up in it by that button's key.
            _node = node;

            LanguageSupporter.changeText(btnRun, node, "Main_Diagram_Run");
            LanguageSupporter.changeText(btnBatchCalculation, node, "Main_Diagram_BatchCalculate");
            LanguageSupporter.changeText(btnDesignExport, node, "Main_Diagram_DesignExport");
            LanguageSupporter.changeText(btnSummary, node, "Main_Diagram_Summary");
        }

        #region Outlets
        [Outlet]
        NSButton btnBatchCalculation { get; set; }

        [Outlet]
        NSButton btnDesignExport { get; set; }

        [Outlet]
        NSButton btnRun { get; set; }

        [Outlet]
        NSButton btnSummary { get; set; }
        #endregion

        #region Actions
        /// <summary>
        /// Each action calls the matching method on the controller set by SetParent.
        /// </summary>
        [Action("btnBatch_clicked:")]
        void btnBatch_clicked(NSObject sender)
        {
            this._parent.btnBatchCalculationClicked();
        }

        [Action("btnDesignExport_clicked:")]
        void btnDesignExport_clicked(NSObject sender)
        {
            this._parent.btnDesignExportClicked();
        }

        [Action("btnRun_clicked:")]
        void btnRun_clicked(NSObject sender)
        {
            this._parent.btnRunClicked();
        }

        [Action("btnSummary_clicked:")]
        void btnSummary_clicked(NSObject sender)
        {
            this._parent.btnSummaryClicked();
        }
        #endregion

        void ReleaseDesignerOutlets()
        {
            if (btnBatchCalculation != null)
            {
                btnBatchCalculation.Dispose();
                btnBatchCalculation = null;
            }

            if (btnDesignExport != null)
            {
                btnDesignExport.Dispose();
                btnDesignExport = null;
            }

            if (btnRun != null)
            {
                btnRun.Dispose();
                btnRun = null;
            }

            if (btnSummary != null)
            {
                btnSummary.Dispose();
                btnSummary = null;
            }
        }
    }
}
