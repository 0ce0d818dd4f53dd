/*
 * Draws a dark grey top bar of five tab buttons: File, Design, Edit, Properties and DesignTool.
 * Each click handler passes a lowercase key to the parent ViewController's setMenuControl and
 * switches the other four buttons off, so the buttons act like a radio group. AwakeFromNib turns
 * File on, and the first setParent call selects the file tab in the parent. setParent must run
 * before any button is clicked, because every handler dereferences _parent. setLangNode relabels
 * the buttons from an XML language node.
 */
using System;

using Foundation;
using AppKit;
using CoreGraphics;
using System.Xml;

namespace QuasaNor
{
    [Register("viewTOP")]
    public class viewTOP : NSView
    {
        private ViewController _parent;
        /// <summary>
        /// Makes setParent select the file tab only on its first call; later calls just replace the
        /// parent.
        /// </summary>
        private bool _firstLoaded;
        #region Constructors

        // Called when created from unmanaged code
        public viewTOP(IntPtr handle) : base(handle)
        {
            Initialize();
        }
        
        // Called when created directly from a XIB file
        [Export("initWithCoder:")]
        public viewTOP(NSCoder coder) : base(coder)
        {
            Initialize();
        }

        public override void AwakeFromNib()
        {
            base.AwakeFromNib();
            btnFile.State = NSCellStateValue.On;
        }

        internal void setParent(ViewController p)
        {
            _parent = p;

            if(!_firstLoaded)
            {
                // Runs the File handler so the parent shows the file menu and the other tabs go
                // off; the handler needs _parent, which the line above assigns.
                btnFileClicked(btnFile);
                _firstLoaded = true;
            }
        }

        void Initialize()
        {
            setBackgroupd(68, 67, 68);
        }

        /// <summary>
        /// Takes channel values from 0 to 255 and scales each to the 0 to 1 range that
        /// NSColor.FromRgb expects, so 68 becomes about 0.267. WantsLayer is set first so that
        /// Layer exists.
        /// </summary>
        void setBackgroupd(nfloat _r, nfloat _g, nfloat _b)
        {
            WantsLayer = true;
            nfloat r = _r / 255;
            nfloat g = _g / 255;
            nfloat b = _b / 255;
            // A failure to set the colour is only written to the console, and the view keeps its
            // default background.
            try
            {
                Layer.BackgroundColor = NSColor.FromRgb(r, g, b).CGColor;
            }
            catch (Exception e)
            {
                Console.WriteLine("color error:" + e.Message);
            }
        }
        /// <summary>
        /// Each button gets its title from node under the key given beside it. A key here must
        /// match the language data exactly.
        /// </summary>
        public void setLangNode(System.Xml.XmlNode node)
        {
            LanguageSupporter.changeText(btnFile, node, "Main_Tab_File_Title");
            LanguageSupporter.changeText(btnDesign, node, "Main_Tab_Design_Title");
            LanguageSupporter.changeText(btnEdit, node, "Main_Tab_Edit_Title");
            LanguageSupporter.changeText(btnProperties, node, "Main_Tab_Properties_Title");
            LanguageSupporter.changeText(btnDesignTool, node, "Main_Tab_DesignTool");
        }

        #endregion

        [Outlet]
        NSButton btnDesign { get; set; }

        [Outlet]
        NSButton btnDesignTool { get; set; }

        [Outlet]
        NSButton btnEdit { get; set; }

        [Outlet]
        NSButton btnFile { get; set; }

        [Outlet]
        NSButton btnProperties { get; set; }

        [Action("btnDesignClicked:")]
        void btnDesignClicked(NSObject sender)
        {
            // The parent picks the menu from this key. Only the other four buttons are switched
            // off; this button keeps the state the click gave it.
            _parent.setMenuControl("design");

            btnFile.State = NSCellStateValue.Off;
            btnDesignTool.State = NSCellStateValue.Off;
            btnEdit.State = NSCellStateValue.Off;
            btnProperties.State = NSCellStateValue.Off;
        }

        [Action("btnDesignToolClicked:")]
        void btnDesignToolClicked(NSObject sender)
        {
            _parent.setMenuControl("designtool");

            btnFile.State = NSCellStateValue.Off;
            btnEdit.State = NSCellStateValue.Off;
            btnDesign.State = NSCellStateValue.Off;
            btnProperties.State = NSCellStateValue.Off;
        }

        [Action("btnEditClicked:")]
        void btnEditClicked(NSObject sender)
        {
            _parent.setMenuControl("edit");

            btnFile.State = NSCellStateValue.Off;
            btnDesign.State = NSCellStateValue.Off;
            btnDesignTool.State = NSCellStateValue.Off;
            btnProperties.State = NSCellStateValue.Off;
        }

        [Action("btnFileClicked:")]
        void btnFileClicked(NSObject sender)
        {
            _parent.setMenuControl("file");

            btnDesign.State = NSCellStateValue.Off;
            btnDesignTool.State = NSCellStateValue.Off;
            btnEdit.State = NSCellStateValue.Off;
            btnProperties.State = NSCellStateValue.Off;
        }

        [Action("btnPropertiesClicked:")]
        void btnPropertiesClicked(NSObject sender)
        {
            _parent.setMenuControl("properties");

            btnFile.State = NSCellStateValue.Off;
            btnDesign.State = NSCellStateValue.Off;
            btnDesignTool.State = NSCellStateValue.Off;
            btnEdit.State = NSCellStateValue.Off;
        }


        /// <summary>
        /// Disposes each outlet that is still set and then clears it, so a repeated call skips
        /// buttons already released.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (btnDesign != null) {
                btnDesign.Dispose ();
                btnDesign = null;
            }
            if (btnDesignTool != null) {
                btnDesignTool.Dispose ();
                btnDesignTool = null;
            }
            if (btnEdit != null) {
                btnEdit.Dispose ();
                btnEdit = null;
            }
            if (btnFile != null) {
                btnFile.Dispose ();
                btnFile = null;
            }
            if (btnProperties != null) {
                btnProperties.Dispose ();
                btnProperties = null;
            }
        }
    }
}
