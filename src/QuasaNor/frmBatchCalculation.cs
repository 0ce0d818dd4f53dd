/*
 * Shows a modal window where the user picks one of two batch-calculation case views, normal or
 * specific, and saves that choice into the parent project. After the nib wakes, the language
 * strings are loaded. setParent must then be called: it gives both case views the parent and shows
 * the view that matches the project's stored CalculationType inside panel1. The radio handlers
 * swap the two views. OK and Start both save the visible case and refresh the parent, and Start
 * then asks for a folder and calls startCalculate. Closing the window ends the application's modal
 * session.
 */
using System;

using Foundation;
using AppKit;
using CoreGraphics;
using System.Collections.Generic;
using System.Linq;
using SoltaVo;
using System.Xml;
using System.IO;
using QuasaNor;
namespace QuasaNor
{
    [Register ("frmBatchCalculation")]
    public partial class frmBatchCalculation : NSWindow
    {
        /// <summary>
        /// Drops the "MonoBundle/" segment from the bundle's base directory so the path points into
        /// the Resources/data folder beside it; computed once for the class.
        /// </summary>
        static private string _appPath = AppDomain.CurrentDomain.BaseDirectory.Replace("MonoBundle/", "") + @"/Resources/data/";
        private XmlNode _node = null;
        /// <summary>
        /// Both case controllers are built up front and stay alive, so switching radios only moves
        /// their views in and out of panel1 and does not rebuild them.
        /// </summary>
        private ucBatchCalculation_normalCaseController _NormalCase = new ucBatchCalculation_normalCaseController();
        private ucBatchCalculation_specificCaseController _SpecificCase = new ucBatchCalculation_specificCaseController();
        private XmlDocument _xdoc = new XmlDocument();
        private string _langFile = _appPath + "lang/default/BatchCalculation.xml";
        private ucProjectController _parent = null;
        private List<BatckCalculationOneRow> rows = new List<BatckCalculationOneRow>();
        private void Handle_WillClose(object sender, EventArgs e)
        {
            // Without this, the modal run loop would keep going after the window is gone.
            NSApplication.SharedApplication.StopModal();
        }
        #region Constructors

        // Called when created from unmanaged code
        public frmBatchCalculation(IntPtr handle) : base(handle)
        {
			
        }
        #region language
        private void loadLanguageFile()
        {
            // If the file is missing, _node stays null and the labels keep their nib text.
            if (File.Exists(_langFile))
            {
                _xdoc.Load(_langFile);
                _node = _xdoc.SelectSingleNode("lanStrings/lang");
                // Both case views get the node now because either one may be shown later without
                // reloading.
                _NormalCase.View.setLanguageNode(_node);
                _SpecificCase.View.setLanguageNode(_node);

                LanguageSupporter.changeText(lbl_selectCaseType, _node, "BatchCalculation_Title");
                LanguageSupporter.changeText(radio_normal, _node, "BatchCalculation_NormalCase");
                LanguageSupporter.changeText(radio_specific, _node, "BatchCalculation_SpecificCase");

            }
        }
        #endregion
        // Called when created directly from a XIB file
        [Export("initWithCoder:")]
        public frmBatchCalculation(NSCoder coder) : base(coder)
        {
        }

        public frmBatchCalculation()
        {
        }
        #endregion
        public override void AwakeFromNib()
        {
            base.AwakeFromNib();
            // Attached here, once per loaded window, so every way of closing stops the modal
            // session.
            WillClose += new EventHandler(Handle_WillClose);
            loadLanguageFile();
        }

        /// <summary>
        /// Expects p._Project to be non-null; the type check below sits outside the try blocks.
        /// </summary>
        public void setParent(ucProjectController p)
        {
            _parent = p;
            _NormalCase.View.setParent(_parent);
            _SpecificCase.View.setParent(_parent);
            if (_parent._Project.batchCalculation.CalculationType == BatchCalculationType.Normal)
            {
                try
                {
                    panel1.AddSubview(_NormalCase.View);
                    // The case view keeps its own width but is stretched to the panel's height.
                    _NormalCase.View.Frame = new CGRect(0, 0, _NormalCase.View.Frame.Width, panel1.Frame.Height);
                    radio_normal.State = NSCellStateValue.On;
                    radio_specific.State = NSCellStateValue.Off;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                
            }
            else
            {
                try
                {
                    panel1.AddSubview(_SpecificCase.View);
                    _SpecificCase.View.Frame = new CGRect(0, 0,_SpecificCase.View.Frame.Width, panel1.Frame.Height);
                    radio_normal.State = NSCellStateValue.Off;
                    radio_specific.State = NSCellStateValue.On;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                
            }
        }
        public void updateProjectInfo()
        {
            _NormalCase.View.setParent(_parent);
            _SpecificCase.View.setParent(_parent);
        }
        partial void btn_Cancel_Click(Foundation.NSObject sender)
        {
            this.Close();
        }

        /// <summary>
        /// The case is saved before dataChanged is set and the parent refreshes, so the refresh
        /// sees the new values.
        /// </summary>
        partial void btnOK_Click(Foundation.NSObject sender)
        {
            if (radio_normal.State == NSCellStateValue.On)
            {
                _parent._Project.batchCalculation.CalculationType = BatchCalculationType.Normal;
                _NormalCase.View.saveProject();
            }
            else
            {
                _parent._Project.batchCalculation.CalculationType = BatchCalculationType.Specific;
                _SpecificCase.View.saveProject();

            }
            _parent._Project.dataChanged = true;
            _parent.updateProjectBoxAllControls();

            this.Close();
        }

        partial void btnStartBatchCalculation_Click(Foundation.NSObject sender)
        {
            string batchType = string.Empty;
            if (radio_normal.State == NSCellStateValue.On)
            {
                _NormalCase.View.saveProject();
                // The type string passed to startCalculate is "Increment" for the normal case and
                // "Specific" for the specific case.
                batchType = "Increment";
                _parent._Project.batchCalculation.CalculationType = BatchCalculationType.Normal;
            }
            else
            {
                _SpecificCase.View.saveProject();
                batchType = "Specific";
                _parent._Project.batchCalculation.CalculationType = BatchCalculationType.Specific;
            }
            _parent._Project.dataChanged = true;
            _parent.updateProjectBoxAllControls();

            // Despite the title, only directories can be picked, so the result is an output
            // folder.
            NSOpenPanel saveFile = new NSOpenPanel();
            saveFile.CanChooseDirectories = true;
            saveFile.CanChooseFiles = false;

            saveFile.Title = "Save qplus Project";
            int returnValue = (int)saveFile.RunModal();
            // A result of 0 means the panel was cancelled; the saved case and type stay in place.
            if (returnValue == 0)
                return;

            _parent.startCalculate(batchType, saveFile.Url.Path);

        }
        partial void radio_normal_clicked(Foundation.NSObject sender)
        {
            // Removing the other view first leaves panel1 holding only one case view at a time.
            _SpecificCase.View.RemoveFromSuperview();
            
            panel1.AddSubview(_NormalCase.View);
            _NormalCase.View.Frame = new CGRect(0, 0, _NormalCase.View.Frame.Width, panel1.Frame.Height);
            radio_normal.State = NSCellStateValue.On;
            radio_specific.State = NSCellStateValue.Off;
        }

        partial void radio_specific_clicked(Foundation.NSObject sender)
        {
            _NormalCase.View.RemoveFromSuperview();

            panel1.AddSubview(_SpecificCase.View);
            _SpecificCase.View.Frame = new CGRect(0, 0, _SpecificCase.View.Frame.Width, panel1.Frame.Height);
            radio_normal.State = NSCellStateValue.Off;
            radio_specific.State = NSCellStateValue.On;
        }
    }
}
