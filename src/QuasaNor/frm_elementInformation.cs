/*
 * Shows a window with two tables for one stage of one pass in the project owned by a
 * ucProjectController: element specifications and a per-position performance report. A caller
 * first hands over the parent through setParent. That sets unit-bearing column titles and then
 * applies localized titles from an XML language file. The caller then calls setStageName, which
 * parses pass and stage indices from a name and fills both tables. ListingElements builds
 * StageListDataSource rows from each element's product data, and ListingReportList turns the
 * stage's computed lists into reportRow strings served by reportDataSource and
 * reportDataSourceDelegate. Closing the window ends the modal session.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using AppKit;
using Foundation;
using SoltaVo;
using System.IO;
using System.Linq;

namespace QuasaNor
{
    /// <summary>
    /// Registered with the native runtime under this name so the nib can instantiate this window
    /// class.
    /// </summary>
    [Register ("frm_elementInformation")]
    public class frm_elementInformation : NSWindow
    {
        /// <summary>
        /// Owning project controller; every title and listing method reads its _Project, so
        /// setParent must run before any of them.
        /// </summary>
        ucProjectController _parent;
        /// <summary>
        /// Root lang element of the language file, left null when the file is missing; it is handed
        /// to each report delegate.
        /// </summary>
        XmlNode _node = null;
        XmlDocument _xdoc = new XmlDocument();
        /// <summary>
        /// Localized strings come from this file under the application's startup path; if it is
        /// absent, the English defaults below stay in effect.
        /// </summary>
        string _langFileName = Application.StartupPath + "/lang/default/ElementInfo.xml";

        /// <summary>
        /// Zero-based indices into passList/StageList and passExportList/stageTableList, set by
        /// setStageName before both tables are filled.
        /// </summary>
        int _passIndex = 0;
        int _StageIndex = 0;
        /// <summary>
        /// Words for the stage path label; setLanguage replaces them with the Pass and Stage
        /// attributes of the language file.
        /// </summary>
        string _Pass = "Pass";
        string _Stage = "Stage";
        /// <summary>
        /// Keeps the element table's delegate referenced by this window after ListingElements
        /// returns.
        /// </summary>
        StageListDelegate _delegate;

        /// <summary>
        /// Ends the application's current modal session when this window closes, so a caller that
        /// ran it modally continues.
        /// </summary>
        private void Handle_WillClose(object sender, EventArgs e)
        {
            AppKit.NSApplication.SharedApplication.StopModal();
        }

        #region Constructors
        // Called when created from unmanaged code
        public frm_elementInformation(IntPtr handle) : base(handle)
        {
        }
        // Called when created directly from a XIB file
        [Export("initWithCoder:")]
        public frm_elementInformation(NSCoder coder) : base(coder)
        {
        }
        public frm_elementInformation()
        {
        }
        /// <summary>
        /// The close handler is attached once the nib has been loaded.
        /// </summary>
        public override void AwakeFromNib()
        {
			base.AwakeFromNib();
			WillClose += Handle_WillClose;
        }

        /// <summary>
        /// Stores the parent and titles five column_ columns with the project's current flow or
        /// pressure unit, so a pressure unit whose text is mpa shows as MPa. It then calls
        /// setLanguage, which titles the col_ and col2_ columns.
        /// </summary>
        public void setParent(ucProjectController p)
        {
            _parent = p;
            // process unit change
            this.column_roFeed.Title = "RO Feed(" + Q_Conversion.flowConvert(_parent._Project.nowUnit.Flow) + ")";
            this.column_permeateFlow.Title = "Permeate Flow(" + Q_Conversion.flowConvert(_parent._Project.nowUnit.Flow) + ")";
            this.column_flux.Title = "Flux(" + Q_Conversion.flowConvert(_parent._Project.nowUnit.Flow) + ")";
            this.column_pressureDrop.Title = "Pressure Drop(" + _parent._Project.nowUnit.Pressure.ToString().Replace("mpa", "MPa") + ")";
            this.column_netDrivingPressure.Title = "Net Driving Pressure(" + _parent._Project.nowUnit.Pressure.ToString().Replace("mpa", "MPa") + ")";
            setLanguage();
        }
        /// <summary>
        /// Loads the language XML and copies attributes of its lanStrings/lang element into column
        /// titles. Each attribute must exist, because a missing one gives null from Attributes and
        /// the read throws. Flow, flux and pressure columns get their unit appended in parentheses,
        /// salinity gets (ppm) and recovery (%). Nothing changes when the file does not exist.
        /// </summary>
        private void setLanguage()
        {
            if (File.Exists(_langFileName))
            {
                _xdoc.Load(_langFileName);
                // Only the first lang element under lanStrings is used.
                XmlNode node = _xdoc.SelectSingleNode("lanStrings/lang");
                _node = node;

                // reset data grid titles
                this._Pass = node.Attributes["Pass"].Value.ToString();
                this._Stage = node.Attributes["Stage"].Value.ToString();

                this.col_ElementName.Title = node.Attributes["FlowInformation_Box1_ElementName"].Value.ToString();
                this.col_TestCondition.Title = node.Attributes["FlowInformation_Box1_TestConditions"].Value.ToString();
                this.col_PermeateFlow.Title = node.Attributes["FlowInformation_Box1_PermeateFlow"].Value.ToString();
                this.col_MembraneArea.Title = node.Attributes["FlowInformation_Box1_MembraneArea"].Value.ToString();
                this.col_SaltRejection.Title = node.Attributes["FlowInformation_Box1_SaltRejection"].Value.ToString();
                this.col_BoronRejection.Title = node.Attributes["FlowInformation_Box1_BoronRejection"].Value.ToString();

                this.col2_element.Title = node.Attributes["FlowInformation_Box2_ElementName"].Value.ToString();
                this.col2_position.Title = node.Attributes["FlowInformation_Box2_ElementPosition"].Value.ToString();
                this.col2_ROFeed.Title = node.Attributes["FlowInformation_Box2_ROFeedFlow"].Value.ToString()+"("+ Q_Conversion.flowConvert(_parent._Project.nowUnit.Flow) +")";
                this.col2_PermeateFlow.Title = node.Attributes["FlowInformation_Box2_ROPermeateFlow"].Value.ToString() + "(" + Q_Conversion.flowConvert(_parent._Project.nowUnit.Flow) + ")";
                this.col2_Flux.Title = node.Attributes["FlowInformation_Box2_Flux"].Value.ToString() + string.Format("({0})", _parent._Project.nowUnit.Flux);
                this.col2_ElementRecovery.Title = node.Attributes["FlowInformation_Box2_ElementRecovery"].Value.ToString()+"(%)";
                this.col2_PressureDrop.Title = node.Attributes["FlowInformation_Box2_PressureDrop"].Value.ToString()+ "(" + _parent._Project.nowUnit.Pressure.ToString().Replace("mpa", "MPa") + ")";
                this.col2_NetDrivingPressure.Title = node.Attributes["FlowInformation_Box2_NetDrivingPressure"].Value.ToString() + "(" + _parent._Project.nowUnit.Pressure.ToString().Replace("mpa", "MPa") + ")";
                this.col2_Polarization.Title = node.Attributes["FlowInformation_Box2_Polarization"].Value.ToString();
                this.col2_FeedSalinity.Title = node.Attributes["FlowInformation_Box2_FeedTDS"].Value.ToString()+ "(ppm)";
                this.col2_PermeateSalinity.Title = node.Attributes["FlowInformation_Box2_PermeateTDS"].Value.ToString() + "(ppm)";
            }
        }
        #endregion
        public void updateProjectInfo()
        {
            
        }

        /// <summary>
        /// Expects a name like Pass0_Stage1. The text after the first four characters of the first
        /// part is the pass index, used as is. The text after five characters of the second part is
        /// a one-based stage number. For Pass0_Stage1 this gives _passIndex 0 and _StageIndex 0,
        /// and the label reads Pass 1 &gt; Stage 1 with the localized words.
        /// </summary>
        public void setStageName(string name)
        {
            // Any exception from a malformed name, an out-of-range index or the listing calls is
            // caught and dropped; whatever was already assigned stays.
            try
            {
                string[] vars = name.Split('_');
                _passIndex = Int32.Parse(vars[0].Substring(4));
                _StageIndex = Int32.Parse(vars[1].Substring(5)) - 1;
                // Placeholders 2 and 3 are the localized words and 0 and 1 the one-based numbers,
                // so each word precedes its number.
                lblStagePathInfo.StringValue = string.Format("{2} {0} > {3} {1}",
                                                            (_passIndex+1).ToString(),
                                                            (_StageIndex+1).ToString(),
                                                            _Pass,
                                                            _Stage);
                // Both tables are refilled from the new indices, the element table first.
                ListingElements();
                ListingReportList();
            } catch { }
        }
        /// <summary>
        /// Finds the project's editable product entry whose name matches the element's and copies
        /// its flow, area, and salt and boron rejection into a new CProduct. The test condition
        /// text comes back through tc. First throws when no entry matches, which ListingElements
        /// catches and reports.
        /// </summary>
        private CProduct getProductInfo(CProduct el, ref string tc)
        {
            products selectedItem = _parent._Project.editProductList.Where(x => x.productsName == el.ProductName).First();

            CProduct tmpProduct = new CProduct()
            {
                ProductName = selectedItem.productsName
            };
            tc = selectedItem.testConditionString;

            tmpProduct.ElementPermeateFlow_gpd = selectedItem.gpd;
            tmpProduct.ActiveArea_ft2 = selectedItem.ft2;
            tmpProduct.Rejection_percent = selectedItem.rejection;
            tmpProduct.BoronRejection_percent = selectedItem.boronRejection;

            return tmpProduct;
        }

        /// <summary>
        /// Builds one row per element of the current stage, in ElementList order, and installs a
        /// new data source and delegate on elementGrid. A failure, such as a product name missing
        /// from editProductList, shows the exception message and leaves the grid as it was.
        /// </summary>
        public void ListingElements()
        {
            StageListDataSource dataSource = new StageListDataSource();

            try
            {
                List<CProduct> tlist = new List<CProduct>();
                // Overwritten by each getProductInfo call, so every row gets its own product's
                // test condition.
                string testConditions = string.Empty;
                
                foreach (CProduct product in _parent._Project.passList[_passIndex].StageList[_StageIndex].ElementList)
                {
                    CProduct tmpProduct = getProductInfo(product, ref testConditions);
                    // The test condition is stored as a new CTestCondition that holds only the
                    // name text.
                    tmpProduct.TestCondition = new CTestCondition();
                    tmpProduct.TestCondition.Name = testConditions;
                    tlist.Add(tmpProduct);
                }

                dataSource.products = tlist;
                this.elementGrid.DataSource = dataSource;

                _delegate = new StageListDelegate(dataSource);
                this.elementGrid.Delegate = _delegate;

            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }
        /// <summary>
        /// Turns the stage's computed result lists into one display row per index of
        /// ROFeedFlowList. Every other value list, flag list and the name list is read at the same
        /// index, so each must be at least that long. Values are converted to the project's flow,
        /// flux and pressure units. Recovery, polarization and salinities are rounded to two
        /// decimals, and a flagged value gets a ▶ prefix.
        /// </summary>
        public void ListingReportList()
        {
            List<reportRow> aProducts = new List<reportRow>();
            List<string> elements = new List<string>();

            // Process results for this pass and stage come from passExportList, parallel to the
            // element list in passList.
            StageTable processData = _parent._Project.passExportList[_passIndex].stageTableList[_StageIndex];
            // Expands each element by its Length so that report index idx names the element at
            // that position: products A and B with Length 3 and 2 give the five names A A A B B.
            foreach(CProduct product in _parent._Project.passList[_passIndex].StageList[_StageIndex].ElementList)
            {
                for (int i = 0; i < product.Length; i++)
                {
                    elements.Add(product.ProductName);
                }
            }
            for (int idx = 0; idx < processData.ROFeedFlowList.Count; idx++)
            {
                string rofeed = Q_Conversion.flowChangeForPrint(processData.ROFeedFlowList[idx], _parent._Project.nowUnit.Flow, true).ToString();
                // The ErrList entry at the same index marks this value as flagged.
                if (processData.ROFeedFlowErrList[idx])
                {
                    rofeed = "▶ " + rofeed;
                }

                string flux = Q_Conversion.fluxChangeForPrint(processData.FluxList[idx], _parent._Project.nowUnit.Flux, true).ToString();
                if (processData.FluxErrList[idx])
                {
                    flux = "▶ " + flux;
                }

                string elementrecovery = Math.Round(processData.ElementRecoveryList[idx], 2).ToString();
                if (processData.ElementRecoveryErrList[idx])
                {
                    elementrecovery = "▶ " + elementrecovery;
                }

                string pressuredrop = Q_Conversion.pressureChangeForPrint(processData.PressuredropList[idx], _parent._Project.nowUnit.Pressure, true).ToString();
                if (processData.PressureDropErrList[idx])
                {
                    pressuredrop = "▶ " + pressuredrop;
                }

                // Net driving pressure is converted but never flagged.
                string netdriving = Q_Conversion.pressureChangeForPrint(processData.NetDrivingPressureList[idx], _parent._Project.nowUnit.Pressure, true).ToString();

                string polarization = Math.Round(processData.PolarizationList[idx], 2).ToString();
                // Polarization is flagged only when the pass index is 1. The lookup has its own
                // try, so a short PolarizationErrList just leaves the value unmarked.
                try
                {
                    if (processData.PolarizationErrList[idx] && _passIndex == 1)
                    {
                        polarization = "▶ " + polarization;
                    }

                }
                catch { }

                // Position is one-based, so index 0 shows as 1.
                reportRow row = new reportRow()
                {
                    element = elements[idx],
                    position = (idx + 1).ToString(),
                    rofeed = rofeed,
                    permeateflow = Q_Conversion.flowChangeForPrint(processData.PermeateFlowList[idx], _parent._Project.nowUnit.Flow, true).ToString(),
                    flux = flux,
                    elementrecovery = elementrecovery,
                    pressuredrop = pressuredrop,
                    netdriving = netdriving,
                    polarization = polarization,
                    feedsalinity = Math.Round(processData.FeedSalinityList[idx], 2).ToString(),
                    permeatesalinity = Math.Round(processData.PermeateSalinityList[idx], 2).ToString()
                };
                aProducts.Add(row);
            }

            // A new data source and delegate replace the previous ones on every call.
            reportDataSource dataSource = new reportDataSource();
            dataSource.reportList = aProducts;
            this.reportGrid.DataSource = dataSource;

            reportDataSourceDelegate del = new reportDataSourceDelegate(dataSource);
            del._node = _node;
            this.reportGrid.Delegate = del;
        }

        [Outlet]
        AppKit.NSTableColumn col_BoronRejection { get; set; }

        [Outlet]
        AppKit.NSTableColumn col_ElementName { get; set; }

        [Outlet]
        AppKit.NSTableColumn col_MembraneArea { get; set; }

        [Outlet]
        AppKit.NSTableColumn col_PermeateFlow { get; set; }

        [Outlet]
        AppKit.NSTableColumn col_SaltRejection { get; set; }

        [Outlet]
        AppKit.NSTableColumn col_TestCondition { get; set; }

        [Outlet]
        AppKit.NSTableColumn col2_element { get; set; }

        [Outlet]
        AppKit.NSTableColumn col2_ElementRecovery { get; set; }

        [Outlet]
        AppKit.NSTableColumn col2_FeedSalinity { get; set; }

        [Outlet]
        AppKit.NSTableColumn col2_Flux { get; set; }

        [Outlet]
        AppKit.NSTableColumn col2_NetDrivingPressure { get; set; }

        [Outlet]
        AppKit.NSTableColumn col2_PermeateFlow { get; set; }

        [Outlet]
        AppKit.NSTableColumn col2_PermeateSalinity { get; set; }

        [Outlet]
        AppKit.NSTableColumn col2_Polarization { get; set; }

        [Outlet]
        AppKit.NSTableColumn col2_position { get; set; }

        [Outlet]
        AppKit.NSTableColumn col2_PressureDrop { get; set; }

        [Outlet]
        AppKit.NSTableColumn col2_ROFeed { get; set; }

        [Outlet]
        AppKit.NSTableColumn column_element { get; set; }

        [Outlet]
        AppKit.NSTableColumn column_elementRecovery { get; set; }

        [Outlet]
        AppKit.NSTableColumn column_feedSalinity { get; set; }

        [Outlet]
        AppKit.NSTableColumn column_flux { get; set; }

        [Outlet]
        AppKit.NSTableColumn column_netDrivingPressure { get; set; }

        [Outlet]
        AppKit.NSTableColumn column_permeateFlow { get; set; }

        [Outlet]
        AppKit.NSTableColumn column_permeateSalinity { get; set; }

        [Outlet]
        AppKit.NSTableColumn column_polarization { get; set; }

        [Outlet]
        AppKit.NSTableColumn column_position { get; set; }

        [Outlet]
        AppKit.NSTableColumn column_pressureDrop { get; set; }

        [Outlet]
        AppKit.NSTableColumn column_roFeed { get; set; }

        [Outlet]
        AppKit.NSTableView elementGrid { get; set; }

        [Outlet]
        AppKit.NSTextField lblStagePathInfo { get; set; }

        [Outlet]
        AppKit.NSTableView reportGrid { get; set; }

        /// <summary>
        /// Disposes each designer outlet and sets it to null; the null checks make a repeated call
        /// do nothing.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (col_ElementName != null)
            {
                col_ElementName.Dispose();
                col_ElementName = null;
            }

            if (col_TestCondition != null)
            {
                col_TestCondition.Dispose();
                col_TestCondition = null;
            }

            if (col_PermeateFlow != null)
            {
                col_PermeateFlow.Dispose();
                col_PermeateFlow = null;
            }

            if (col_MembraneArea != null)
            {
                col_MembraneArea.Dispose();
                col_MembraneArea = null;
            }

            if (col_SaltRejection != null)
            {
                col_SaltRejection.Dispose();
                col_SaltRejection = null;
            }

            if (col_BoronRejection != null)
            {
                col_BoronRejection.Dispose();
                col_BoronRejection = null;
            }

            if (col2_element != null)
            {
                col2_element.Dispose();
                col2_element = null;
            }

            if (col2_position != null)
            {
                col2_position.Dispose();
                col2_position = null;
            }

            if (col2_ROFeed != null)
            {
                col2_ROFeed.Dispose();
                col2_ROFeed = null;
            }

            if (col2_PermeateFlow != null)
            {
                col2_PermeateFlow.Dispose();
                col2_PermeateFlow = null;
            }

            if (col2_Flux != null)
            {
                col2_Flux.Dispose();
                col2_Flux = null;
            }

            if (col2_ElementRecovery != null)
            {
                col2_ElementRecovery.Dispose();
                col2_ElementRecovery = null;
            }

            if (col2_PressureDrop != null)
            {
                col2_PressureDrop.Dispose();
                col2_PressureDrop = null;
            }

            if (col2_NetDrivingPressure != null)
            {
                col2_NetDrivingPressure.Dispose();
                col2_NetDrivingPressure = null;
            }

            if (col2_Polarization != null)
            {
                col2_Polarization.Dispose();
                col2_Polarization = null;
            }

            if (col2_FeedSalinity != null)
            {
                col2_FeedSalinity.Dispose();
                col2_FeedSalinity = null;
            }

            if (col2_PermeateSalinity != null)
            {
                col2_PermeateSalinity.Dispose();
                col2_PermeateSalinity = null;
            }

            if (column_element != null)
            {
                column_element.Dispose();
                column_element = null;
            }

            if (column_elementRecovery != null)
            {
                column_elementRecovery.Dispose();
                column_elementRecovery = null;
            }

            if (column_feedSalinity != null)
            {
                column_feedSalinity.Dispose();
                column_feedSalinity = null;
            }

            if (column_flux != null)
            {
                column_flux.Dispose();
                column_flux = null;
            }

            if (column_netDrivingPressure != null)
            {
                column_netDrivingPressure.Dispose();
                column_netDrivingPressure = null;
            }

            if (column_permeateFlow != null)
            {
                column_permeateFlow.Dispose();
                column_permeateFlow = null;
            }

            if (column_permeateSalinity != null)
            {
                column_permeateSalinity.Dispose();
                column_permeateSalinity = null;
            }

            if (column_polarization != null)
            {
                column_polarization.Dispose();
                column_polarization = null;
            }

            if (column_position != null)
            {
                column_position.Dispose();
                column_position = null;
            }

            if (column_pressureDrop != null)
            {
                column_pressureDrop.Dispose();
                column_pressureDrop = null;
            }

            if (column_roFeed != null)
            {
                column_roFeed.Dispose();
                column_roFeed = null;
            }

            if (elementGrid != null)
            {
                elementGrid.Dispose();
                elementGrid = null;
            }

            if (lblStagePathInfo != null)
            {
                lblStagePathInfo.Dispose();
                lblStagePathInfo = null;
            }

            if (reportGrid != null)
            {
                reportGrid.Dispose();
                reportGrid = null;
            }
        }
    }

    /// <summary>
    /// Supplies only the row count for reportGrid; the cell text comes from
    /// reportDataSourceDelegate reading the same reportList.
    /// </summary>
    public class reportDataSource : NSTableViewDataSource
    {
        public List<reportRow> reportList = new List<reportRow>();

        public reportDataSource()
        {
        }

        public override nint GetRowCount(NSTableView tableView)
        {
            return (nint)reportList.Count;
        }
    }

    /// <summary>
    /// Creates the text cells of reportGrid, picking the reportRow field by the column's
    /// identifier.
    /// </summary>
    public class reportDataSourceDelegate : NSTableViewDelegate
    {
        private const string CellIdentifier = "ProdCell";
        private reportDataSource DataSource;
        public XmlNode _node = null;

        public reportDataSourceDelegate()
        {
        }

        public reportDataSourceDelegate(reportDataSource datasource)
        {
            this.DataSource = datasource;
        }

        /// <summary>
        /// Reuses a cell view registered under CellIdentifier, or creates a borderless,
        /// non-editable, non-selectable label with a clear background. Columns col2_0 to col2_10
        /// map in order to element, position, RO feed, permeate flow, flux, recovery, pressure
        /// drop, net driving pressure, polarization, feed salinity and permeate salinity. Position
        /// is centred and the numbers are right-aligned. An unknown identifier leaves the text
        /// unset, and any exception, such as a row beyond reportList, is caught and the view is
        /// still returned.
        /// </summary>
        public override NSView GetViewForItem(NSTableView tableView, NSTableColumn tableColumn, nint row)
        {

            NSTextField view = (NSTextField)tableView.MakeView(CellIdentifier, this);
            if (view == null)
            {
                view = new NSTextField();
                view.Identifier = CellIdentifier;
                view.BackgroundColor = NSColor.Clear;
                view.Bordered = false;
                view.Selectable = false;
                view.Editable = false;
            }

            try
            {
                switch (tableColumn.Identifier)
                {
                    case "col2_0":
                        view.StringValue = DataSource.reportList[(int)row].element;
                        break;
                    case "col2_1":
                        view.StringValue = DataSource.reportList[(int)row].position;
                        view.Alignment = NSTextAlignment.Center;
                        break;
                    case "col2_2":
                        view.StringValue = DataSource.reportList[(int)row].rofeed;
                        view.Alignment = NSTextAlignment.Right;
                        break;
                    case "col2_3":
                        view.StringValue = DataSource.reportList[(int)row].permeateflow;
                        view.Alignment = NSTextAlignment.Right;
                        break;
                    case "col2_4":
                        view.StringValue = DataSource.reportList[(int)row].flux;
                        view.Alignment = NSTextAlignment.Right;
                        break;
                    case "col2_5":
                        view.StringValue = DataSource.reportList[(int)row].elementrecovery;
                        view.Alignment = NSTextAlignment.Right;
                        break;
                    case "col2_6":
                        view.StringValue = DataSource.reportList[(int)row].pressuredrop;
                        view.Alignment = NSTextAlignment.Right;
                        break;
                    case "col2_7":
                        view.StringValue = DataSource.reportList[(int)row].netdriving;
                        view.Alignment = NSTextAlignment.Right;
                        break;
                    case "col2_8":
                        view.StringValue = DataSource.reportList[(int)row].polarization;
                        view.Alignment = NSTextAlignment.Right;
                        break;
                    case "col2_9":
                        view.StringValue = DataSource.reportList[(int)row].feedsalinity;
                        view.Alignment = NSTextAlignment.Right;
                        break;
                    case "col2_10":
                        view.StringValue = DataSource.reportList[(int)row].permeatesalinity;
                        view.Alignment = NSTextAlignment.Right;
                        break;
                }
            }
            catch { }

            return view;
        }

        public delegate void gridClickHandler(CProduct pd);
        public event gridClickHandler Click;

        /// <summary>
        /// Every row can be selected.
        /// </summary>
        public override bool ShouldSelectRow(NSTableView tableView, nint row)
        {
            return true;
        }
    }

    /// <summary>
    /// One display row of reportGrid, with each value already formatted as text; every field starts
    /// empty.
    /// </summary>
    public class reportRow
    {
        public string element = string.Empty;
        public string position = string.Empty;
        public string rofeed = string.Empty;
        public string permeateflow = string.Empty;
        public string flux = string.Empty;
        public string elementrecovery = string.Empty;
        public string pressuredrop = string.Empty;
        public string netdriving = string.Empty;
        public string polarization = string.Empty;
        public string feedsalinity = string.Empty;
        public string permeatesalinity = string.Empty;

        public reportRow()
        {
        }
    }
}
