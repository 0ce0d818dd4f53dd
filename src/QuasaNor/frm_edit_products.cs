/*
 * A window for keeping a project's list of product specifications: each `products` entry has a
 * number, a name, a water type, a test condition, rejection, flow, area and spacer values.
 * `setParent` binds the window to the project held by a `ucProjectController`, taking its
 * `editProductList` as the list the window edits. It then fills the table and the test-condition
 * combo. `Listing` rebuilds the table from that list sorted by `No` and routes row clicks to
 * `_delegate_Click`, which copies a product into the form. The Add, Edit and Delete buttons change
 * the shared list in place, write it through the parent's `saveProductDataToBinary`, and refresh
 * the table. `addProduct` lets other code insert or update a product by name. `setParent` has to
 * run before it and before any button, since each of them reaches the project through `_parent`.
 */
using System;
using System.Collections.Generic;
using System.IO;    //읽고 쓰기 들어 있는 name 공간
using System.Runtime.Serialization;  //Object Serialize. Object 상태를 보관하고 다른 Application이 다시 Object를 구성하기 위해 재사용되는 Serialization
using System.Runtime.Serialization.Formatters.Binary;   //Binary Format으로 보여줌.
using System.Linq;
using System.Xml;
using AppKit;
using Foundation;
using SoltaVo;


namespace QuasaNor
{
    [Register("frm_edit_products")]
    public partial class frm_edit_products : NSWindow
    {
        /// <summary>
        /// Only an alias for `_productsList`: assigning through either name replaces the same
        /// field. `AwakeFromNib`, `setProductData` and `setParent` therefore overwrite one another,
        /// and the last one called decides which list is edited and saved.
        /// </summary>
        private List<products> _productList { get { return _productsList; } set { _productsList = value; } }

        /// <summary>
        /// The `lang` element of the language file; it stays null when that file does not exist.
        /// </summary>
        private XmlNode _node;
        /// <summary>
        /// Replaced on every `Listing` call, and each new delegate gets its own `Click`
        /// subscription to `_delegate_Click`.
        /// </summary>
        private ProductsTableDelegate _delegate;
        /// <summary>
        /// Set only in `setParent`; `addProduct`, `ecNoByName`, `saveData` and the edit buttons
        /// dereference it.
        /// </summary>
        private ucProjectController _parent;
        /// <summary>
        /// Subscribed in `AwakeFromNib`; ends the application's modal loop so that a caller running
        /// this window modally regains control once it closes.
        /// </summary>
        private void Handle_WillClose(object sender, EventArgs e)
        {
            NSApplication.SharedApplication.StopModal();
        }

        /// <summary>
        /// Inserts or updates by exact `productsName`. A name in `_고정된제품목록` is ignored. A name
        /// already in the list updates that entry's test condition and numeric fields, but its
        /// `No`, `m2` and `waterType` are kept. Any other name is appended with a new `No`.
        /// Example: with Nos 1, 2 and 5 present, a new name gets No 6 and is saved.
        /// </summary>
        internal void addProduct(products newP)
        {
            // The combo is rebuilt before its text is set further down, so that text matches an
            // item in it.
            setTestCondition();
            // Cleared first, because the list is refilled on every call and would otherwise grow
            // by the same names each time.
            _고정된제품목록.Clear();
            _고정된제품목록.Add("SELSALIO SW 400 ES");
            _고정된제품목록.Add("SELSALIO SW 400 ES 34mil");
            _고정된제품목록.Add("SELSALIO SW 440 ES");
            _고정된제품목록.Add("SELSALIO SW 400 R");
            _고정된제품목록.Add("SELSALIO SW 400 R 34mil");
            _고정된제품목록.Add("SELSALIO SW 440 R");
            _고정된제품목록.Add("SELSALIO SW 400 SR");
            _고정된제품목록.Add("SELSALIO SW 400 SR 34mil");
            _고정된제품목록.Add("SELSALIO SW 440 SR");
            _고정된제품목록.Add("SELSALIO SW 400 GR");
            _고정된제품목록.Add("SELSALIO SW 400 GR 34mil");
            _고정된제품목록.Add("SELSALIO SW 440 GR");
            _고정된제품목록.Add("SELSALIO BW 400 R");
            _고정된제품목록.Add("SELSALIO BW 440 R");
            _고정된제품목록.Add("SELSALIO BW 400 AFR");
            _고정된제품목록.Add("SELSALIO BW 400 R Dura");
            _고정된제품목록.Add("SELSALIO BW 440 R Dura");
            _고정된제품목록.Add("SELSALIO BW 400 R G2");
            _고정된제품목록.Add("SELSALIO BW 440 R G2");
            _고정된제품목록.Add("SELSALIO BW 400 ES");
            _고정된제품목록.Add("SELSALIO BW 440 ES");
            _고정된제품목록.Add("SELSALIO BW 4040 R");
            _고정된제품목록.Add("SELSALIO BW 4040 AFR");
            _고정된제품목록.Add("SELSALIO BW 4040 ES");
            _고정된제품목록.Add("SELSALIO BW 4040 UES");
            _고정된제품목록.Add("SELSALIO BW 400 UES");
            _고정된제품목록.Add("SELSALIO BW 440 UES");
            _고정된제품목록.Add("SELSALIO BW 400 AFR G2");

            // The match is exact and case-sensitive, so a name differing only in case or spacing
            // passes this guard.
            if (_고정된제품목록.Where(x => x == newP.productsName).Count()>0) {
                return;
            }

            // Only the first entry with this name is updated, even if Add has created others with
            // the same name.
            if (_productList.Where(x => x.productsName == newP.productsName).Count()>0) {
                var editp =_productList.Where(x => x.productsName == newP.productsName).First();
                cbTestConditions.StringValue= newP.testConditionString;
                editp.testConditionString = newP.testConditionString;

                // `First` throws `InvalidOperationException` when no condition has this name. In
                // that case `testConditionString` has already been changed and nothing is saved.
                // The condition must be in `editConditionList` before this call.
                editCondition ec = _parent._Project.editConditionList.Where(x => x.Name == newP.testConditionString).First();
                // `testCondition` holds the condition's `No` as text, while `testConditionString`
                // holds its name.
                editp.testCondition = ec.No.ToString();

                editp.elementSize = newP.elementSize;
                editp.rejection = newP.rejection;
                editp.gpd = newP.gpd;
                editp.m3hr = newP.m3hr;
                editp.ft2 = newP.ft2;
                editp.feedSpacer = newP.feedSpacer;
                editp.boronRejection = newP.boronRejection;
                saveData();
                return;
            }

            // The number is taken before `Add`, so it is one more than the highest `No` among the
            // existing entries.
            newP.No = getNewNo();
            _productList.Add(newP);

            saveData();
        }
        
        private void CbTestConditions_SelectionChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Maps a condition name to its `No` through the first condition with exactly that name.
        /// `First` throws when none matches, which is what Add and Edit hit if the combo holds an
        /// unknown name.
        /// </summary>
        public int ecNoByName(string name)
        {
            return _parent._Project.editConditionList.Where(x => x.Name == name).First().No;
        }
        /// <summary>
        /// Loads a clicked product into the form and switches to edit mode: Save is off, Edit and
        /// Delete are on. Names found in `_LGProductList` are shown with every input and all three
        /// buttons disabled, leaving only Clear usable.
        /// </summary>
        void _delegate_Click(products pr)
        {
            btn_save.Enabled = false;
            btn_edit.Enabled = true;
            btn_delete.Enabled = true;
            // `txt_num` carries the `No` that Edit and Delete later use to find this product
            // again.
            txt_num.Text = pr.No.ToString();
            txt_rejection.Text = pr.rejection.ToString();
            txt_feedSpacer.Text = pr.feedSpacer.ToString();
            txt_activeAream.Text = pr.m2.ToString();
            txt_elementSize.Text = pr.elementSize.ToString();
            txt_productName.Text = pr.productsName;
            txt_activeAreaft.Text = pr.ft2.ToString();
            txt_boronRejection.Text = pr.boronRejection.ToString();
            txt_permeateFlowGpd.Text = pr.gpd.ToString();
            txt_permeateFlowmhr.Text = pr.m3hr.ToString();
            // A `waterType` that is neither value leaves the radios as they were before the click.
            if (pr.waterType == WaterType.SeaWater)
            {
                radio_seaWater.State = NSCellStateValue.On;
                radio_brackishWater.State = NSCellStateValue.Off;
            }
            else if (pr.waterType == WaterType.BrackishWater)
            {
                radio_seaWater.State = NSCellStateValue.Off;
                radio_brackishWater.State = NSCellStateValue.On;
            }
            cbTestConditions.StringValue = pr.testConditionString;


            txt_productName.Enabled = true;
            radio_seaWater.Enabled = true;
            radio_brackishWater.Enabled = true;
            cbTestConditions.Enabled = true;
            txt_elementSize.Enabled = true;
            txt_rejection.Enabled = true;
            // While a row is loaded, the gpd flow field cannot be typed into; `btnClear_Clicked`
            // enables it again. The m²/hr and m² fields are not toggled here.
            txt_permeateFlowGpd.Enabled = false;
            txt_activeAreaft.Enabled = true;
            txt_feedSpacer.Enabled = true;
            txt_boronRejection.Enabled = true;


            btn_save.Enabled = false;
            btn_edit.Enabled = true;
            btn_delete.Enabled = true;

            // An exact match against the names filled in `AwakeFromNib`.
            if (_LGProductList.Where(x => x == txt_productName.Text).Count()>0)
            {
                txt_productName.Enabled = false;
                radio_seaWater.Enabled = false;
                radio_brackishWater.Enabled = false;
                cbTestConditions.Enabled = false;
                txt_elementSize.Enabled = false;
                txt_rejection.Enabled = false;
                txt_activeAreaft.Enabled = false;
                txt_feedSpacer.Enabled = false;
                txt_boronRejection.Enabled = false;

                btn_save.Enabled = false;
                btn_edit.Enabled = false;
                btn_delete.Enabled = false;

            }
        }

        /// <summary>
        /// Lists the project's current test conditions in the combo by name, so one added since
        /// setParent (an import adds it just before addProduct) can be shown and chosen.
        /// </summary>
        private void setTestCondition()
        {
            cbTestConditions.RemoveAll();
            foreach (editCondition c in _parent._Project.editConditionList)
            {
                cbTestConditions.Add(new NSString(c.Name));
            }
        }

        /// <summary>
        /// Rebuilt on each `addProduct` call; names here are never inserted or updated by that
        /// method. Its last name is the one that `_LGProductList` lacks.
        /// </summary>
        private List<String> _고정된제품목록 = new List<string>();
        /// <summary>
        /// Filled once in `AwakeFromNib`; products with these names are locked read-only in the
        /// form.
        /// </summary>
        private List<String> _LGProductList = new List<String>();
        private string SetElementSpecInfo_msg_msgSave = string.Empty;
        private string SetElementSpecInfo_msg_msgModify = string.Empty;
        private string SetElementSpecInfo_msg_msgDelete = string.Empty;
        private string SetElementSpecInfo_msg_msgEnterName = string.Empty;
        private string SetElementSpecInfo_msg_msgElementSize = string.Empty;
        private string SetElementSpecInfo_msg_msgRejection = string.Empty;
        private string SetElementSpecInfo_msg_msgPermeat = string.Empty;
        private string SetElementSpecInfo_msg_msgActiveArea = string.Empty;
        private string SetElementSpecInfo_msg_msgFeedSpacer = string.Empty;
        private string SetElementSpecInfo_msg_msgBoronRejection = string.Empty;
        /** messages */
        private string msgSave = String.Empty;
        private string msgModify = String.Empty;
        private string msgDelete = String.Empty;
        private string msgEnterName = String.Empty;
        private string msgElementSize = String.Empty;
        private string msgRejection = String.Empty;
        private string msgPermeat = String.Empty;
        private string msgActiveArea = String.Empty;
        private string msgFeedSpacer = String.Empty;
        private string msgBoronRejection = String.Empty;
        /// <summary>
        /// Holds the loaded language file; `_node` points into it.
        /// </summary>
        private System.Xml.XmlDocument _xdoc = new System.Xml.XmlDocument();
        /// <summary>
        /// `_appPath` is declared below but is static, so it is initialised before this instance
        /// field reads it.
        /// </summary>
        private string _langFile = _appPath + "lang/default/ElementSpecInfo.xml";
        private List<products> _productsList = new List<products>();
        /// <summary>
        /// The `MonoBundle/` segment is cut from the base directory and `/Resources/data/` is
        /// appended. Example: `/App.app/Contents/MonoBundle/` becomes
        /// `/App.app/Contents//Resources/data/`, and the file system reads the doubled slash as
        /// one.
        /// </summary>
        private static string _appPath = AppDomain.CurrentDomain.BaseDirectory.Replace("MonoBundle/", "") + "/Resources/data/";

        // Called when created from unmanaged code
        public frm_edit_products(IntPtr handle) : base(handle)
        {
        }
        // Called when created directly from a XIB file
        [Export("initWithCoder:")]
        public frm_edit_products(NSCoder coder) : base(coder)
        {
        }

        public frm_edit_products()
        {
        }

       
        /// <summary>
        /// Replaces _productList with the caller's list. That list is the one addProduct checks for
        /// duplicates; it is another name for _productsList, the list saveData writes.
        /// </summary>
        internal void setProductData(List<products> value)
        {
            _productList = value;
            setTestCondition();
 
        }


        /// <summary>
        /// Runs after the nib's outlets are connected, so every control touched here already
        /// exists.
        /// </summary>
        public override void AwakeFromNib()
        {
            base.AwakeFromNib();

            WillClose += Handle_WillClose;
            // Only the numeric fields get this formatter; the name field and `txt_num` do not.
            txt_rejection.Formatter = new NumberOnlyFormatter();
            txt_feedSpacer.Formatter = new NumberOnlyFormatter();
            txt_activeAream.Formatter = new NumberOnlyFormatter();
            txt_elementSize.Formatter = new NumberOnlyFormatter();
            txt_activeAreaft.Formatter = new NumberOnlyFormatter();
            txt_boronRejection.Formatter = new NumberOnlyFormatter();
            txt_permeateFlowGpd.Formatter = new NumberOnlyFormatter();
            txt_permeateFlowmhr.Formatter = new NumberOnlyFormatter();


            // Placeholder text, not a condition name; a row click or a combo choice replaces it
            // before Edit or Add can look it up.
            cbTestConditions.StringValue = "==== Select ====";
            // An empty list that keeps the window usable until `setParent` or `setProductData`
            // supplies the real one.
            _productList = new List<products>();
            // These names are appended, not reset, so the list holds each name once only if
            // `AwakeFromNib` runs once.
            _LGProductList.Add("SELSALIO SW 400 ES");
            _LGProductList.Add("SELSALIO SW 400 ES 34mil");
            _LGProductList.Add("SELSALIO SW 440 ES");
            _LGProductList.Add("SELSALIO SW 400 R");
            _LGProductList.Add("SELSALIO SW 400 R 34mil");
            _LGProductList.Add("SELSALIO SW 440 R");
            _LGProductList.Add("SELSALIO SW 400 SR");
            _LGProductList.Add("SELSALIO SW 400 SR 34mil");
            _LGProductList.Add("SELSALIO SW 440 SR");
            _LGProductList.Add("SELSALIO SW 400 GR");
            _LGProductList.Add("SELSALIO SW 400 GR 34mil");
            _LGProductList.Add("SELSALIO SW 440 GR");
            _LGProductList.Add("SELSALIO BW 400 R");
            _LGProductList.Add("SELSALIO BW 440 R");
            _LGProductList.Add("SELSALIO BW 400 AFR");
            _LGProductList.Add("SELSALIO BW 400 R Dura");
            _LGProductList.Add("SELSALIO BW 440 R Dura");
            _LGProductList.Add("SELSALIO BW 400 R G2");
            _LGProductList.Add("SELSALIO BW 440 R G2");
            _LGProductList.Add("SELSALIO BW 400 ES");
            _LGProductList.Add("SELSALIO BW 440 ES");
            _LGProductList.Add("SELSALIO BW 4040 R");
            _LGProductList.Add("SELSALIO BW 4040 AFR");
            _LGProductList.Add("SELSALIO BW 4040 ES");
            _LGProductList.Add("SELSALIO BW 4040 UES");
            _LGProductList.Add("SELSALIO BW 400 UES");
            _LGProductList.Add("SELSALIO BW 440 UES");

            loadLanguageFile();
        }

        /// <summary>
        /// When the file is missing, labels keep their nib text and the `msg` fields stay empty.
        /// When it exists, the `lanStrings/lang` element and every attribute read below must be
        /// present. `SelectSingleNode` returns null with no match, and a missing attribute makes
        /// `Attributes[...]` null, so `.Value` would throw.
        /// </summary>
        void loadLanguageFile()
        {
            if (File.Exists(_langFile))
            {
                _xdoc.Load(_langFile);
                _node = _xdoc.SelectSingleNode("lanStrings/lang");


                // Each control is paired with the attribute key that holds its text in the current
                // language.
                LanguageSupporter.changeText(lbl_products, _node, "SetElementSpecInfo_Title");
                LanguageSupporter.changeText(btn_clear, _node, "SetElementSpecInfo_ClearElementSpec");
                LanguageSupporter.changeText(btn_save, _node, "SetElementSpecInfo_AddElement");
                LanguageSupporter.changeText(btn_edit, _node, "SetElementSpecInfo_EditElementSpec");
                LanguageSupporter.changeText(btn_delete, _node, "SetElementSpecInfo_DeleteElement");
                LanguageSupporter.changeText(lbl_productName, _node, "SetElementSpecInfo_SetElementName");
                LanguageSupporter.changeText(lbl_productType, _node, "SetElementSpecInfo_SetElementType");
                LanguageSupporter.changeText(lbl_testConditions, _node, "SetElementSpecInfo_SetElementTestCondition");
                LanguageSupporter.changeText(lbl_elementSize, _node, "SetElementSpecInfo_SetElementDiameter");
                LanguageSupporter.changeText(lbl_rejection, _node, "SetElementSpecInfo_SetElementRejection");
                LanguageSupporter.changeText(lbl_elementPermeateFlow, _node, "SetElementSpecInfo_SetElementFlow");
                LanguageSupporter.changeText(lbl_activeArea, _node, "SetElementSpecInfo_SetElementActiveArea");
                LanguageSupporter.changeText(lbl_feedSpacerThickness, _node, "SetElementSpecInfo_SetElementSpacerThickness");
                LanguageSupporter.changeText(lbl_boronRejection, _node, "SetElementSpecInfo_SetElementBoronRejection");
                LanguageSupporter.changeText(lblAdd, _node, "AddComment");
                LanguageSupporter.changeText(lblEdit, _node, "EditComment");
                LanguageSupporter.changeText(lblDelete, _node, "DeleteComment");

                // The message texts are kept in fields; nothing in this class reads them.
                msgSave = _node.Attributes["SetElementSpecInfo_msg_msgSave"].Value.ToString();
                msgModify = _node.Attributes["SetElementSpecInfo_msg_msgModify"].Value.ToString();
                msgDelete = _node.Attributes["SetElementSpecInfo_msg_msgDelete"].Value.ToString();
                msgEnterName = _node.Attributes["SetElementSpecInfo_msg_msgEnterName"].Value.ToString();
                msgElementSize = _node.Attributes["SetElementSpecInfo_msg_msgElementSize"].Value.ToString();
                msgRejection = _node.Attributes["SetElementSpecInfo_msg_msgRejection"].Value.ToString();
                msgPermeat = _node.Attributes["SetElementSpecInfo_msg_msgPermeat"].Value.ToString();
                msgActiveArea = _node.Attributes["SetElementSpecInfo_msg_msgActiveArea"].Value.ToString();
                msgFeedSpacer = _node.Attributes["SetElementSpecInfo_msg_msgFeedSpacer"].Value.ToString();
                msgBoronRejection = _node.Attributes["SetElementSpecInfo_msg_msgBoronRejection"].Value.ToString();
                // The product column's header comes straight from its attribute.
                col_productName.Title = _node.Attributes["caption_productsName"].Value;
            }
        }

        /// <summary>
        /// Numbers come from _productsList (also named _productList), the list shared with the
        /// project. Max throws on an empty sequence, and the catch turns that into 1. Example:
        /// existing Nos 1, 4 and 7 give 8; an empty list gives 1.
        /// </summary>
        int getNewNo()
        {
            try
            {
                return _productsList.Max(x => x.No) + 1;
            }
            catch
            {
                return 1;
            }
        }

        /// <summary>
        /// Writes the whole shared list through the parent. A failure is only shown in a message
        /// box, and the in-memory list keeps the change that was just made.
        /// </summary>
        private void saveData()
        {
            try
            {
                _parent.saveProductDataToBinary(_productsList);
            }
            catch (Exception e1)
            {
                MessageBox.Show(e1.Message);
            }

        }

        /// <summary>
        /// Builds a new data source each call. `ToList` copies the sorted entries, so the table
        /// shows a snapshot and has to be rebuilt after every change to `_productsList`. Any
        /// exception is shown in a message box.
        /// </summary>
        private void Listing()
        {
            
            ProductsTableDataSource tds = new ProductsTableDataSource();
            try
            {
                // `OrderBy` is stable, so entries sharing a `No` keep their list order.
                IEnumerable<products> pt = _productsList.OrderBy(x => x.No);
                tds.products = pt.ToList();

                productsGrid.DataSource = tds;

                this._delegate = new ProductsTableDelegate(tds);
                productsGrid.Delegate = this._delegate;

                this._delegate.Click += _delegate_Click;
            }
            catch (Exception e1)
            {
                MessageBox.Show(e1.Message);
            }
        }

        /// <summary>
        /// Binds the window to a project. Because the project's own `editProductList` object
        /// becomes the edited list, changes made here show in the project in memory before they are
        /// saved.
        /// </summary>
        public void setParent(ucProjectController p)
        {
            _parent = p;
            // Replaces whatever list `AwakeFromNib` or `setProductData` set earlier.
            _productsList = _parent._Project.editProductList;
            Listing();

            // Fills the combo the same way `setTestCondition` does, after `Listing` has shown the
            // products.
            cbTestConditions.RemoveAll();

            foreach (editCondition c in _parent._Project.editConditionList)
            {
                cbTestConditions.Add(new NSString(c.Name));
            }
        }

        public void updateProjectInfo()
        {

        }

        #region action
        /// <summary>
        /// Builds a new product from the form. Each numeric field is parsed with `float.Parse` in
        /// the current culture, and an empty or unparsable field throws here before anything is
        /// added. A combo item must be selected, because its name is read through `SelectedValue`.
        /// Unlike `addProduct`, this does not check for an existing name.
        /// </summary>
        partial void btnAdd_Clicked(NSObject sender)
        {
            products np = new products();

            np.No = this.getNewNo();
            np.boronRejection = float.Parse(txt_boronRejection.Text);
            np.elementSize = float.Parse(txt_elementSize.Text);
            np.feedSpacer = float.Parse(txt_feedSpacer.Text);
            np.ft2 = float.Parse(txt_activeAreaft.Text);
            np.gpd = float.Parse(txt_permeateFlowGpd.Text);

            np.m2 = float.Parse(txt_activeAream.Text);
            np.m3hr = float.Parse(txt_permeateFlowmhr.Text);
            np.productsName = txt_productName.Text;
            np.rejection = float.Parse(txt_rejection.Text);
            np.testCondition = ecNoByName(cbTestConditions.SelectedValue.ToString()).ToString();
            np.testConditionString = cbTestConditions.SelectedValue.ToString();
            // If neither radio is On, `waterType` keeps its default value.
            if (radio_seaWater.State == NSCellStateValue.On)
            {
                np.waterType = WaterType.SeaWater;
            }
            else if (radio_brackishWater.State == NSCellStateValue.On)
            {
                np.waterType = WaterType.BrackishWater;
            }
            // The order is append, save, then refresh; `btnClear_Clicked` then resets the form and
            // lists the table again.
            _productsList.Add(np);
            this.saveData();
            Listing();
            btnClear_Clicked(null);
        }

        /// <summary>
        /// Resets the form to add mode: every input is empty and enabled, seawater is selected, and
        /// only Save is active. Other actions call this with a null sender after they finish.
        /// </summary>
        partial void btnClear_Clicked(NSObject sender)
        {
            btn_save.Enabled = true;
            btn_edit.Enabled = false;
            btn_delete.Enabled = false;
            txt_num.Text = "";

            txt_rejection.Text = "";
            txt_feedSpacer.Text = "";
            txt_activeAream.Text = "";
            txt_elementSize.Text = "";
            txt_productName.Text = "";
            txt_activeAreaft.Text = "";
            txt_boronRejection.Text = "";
            txt_permeateFlowGpd.Text = "";
            txt_permeateFlowmhr.Text = "";


            txt_productName.Enabled = true;
            radio_seaWater.Enabled = true;
            radio_brackishWater.Enabled = true;
            cbTestConditions.Enabled = true;
            txt_elementSize.Enabled = true;
            txt_rejection.Enabled = true;
            txt_permeateFlowGpd.Enabled = true;
            txt_activeAreaft.Enabled = true;
            txt_feedSpacer.Enabled = true;
            txt_boronRejection.Enabled = true;


            radio_seaWater.State = NSCellStateValue.On;
            radio_brackishWater.State = NSCellStateValue.Off;

            cbTestConditions.StringValue = "==== Select ====";
            Listing();
        }

        /// <summary>
        /// Removes the product whose `No` is in `txt_num`. It saves through the parent directly and
        /// refreshes. An empty `txt_num`, a number with no match, or a save error is swallowed and
        /// nothing is shown. If the save fails, the product is already gone from the in-memory
        /// list.
        /// </summary>
        partial void btnDelete_Clicked(NSObject sender)
        {
            products found;
            try
            {
                found = _productsList.Where(x => x.No == int.Parse(txt_num.Text)).First();
                _productsList.Remove(found);
                _parent.saveProductDataToBinary(_productsList);
                Listing();
                btnClear_Clicked(null);
            }
            catch (Exception e2)
            { }
        }

        /// <summary>
        /// Finds the product by the `No` in `txt_num` and overwrites its fields in place. The
        /// object is the one held in `_productsList`, so no re-insert is needed. Parse, lookup and
        /// save errors are not caught here. The name field is copied too, so a product can be
        /// renamed.
        /// </summary>
        partial void btnEdit_Clicked(NSObject sender)
        {
            products np = _productsList.Where(x => x.No == int.Parse(txt_num.Text)).First();
            np.boronRejection = float.Parse(txt_boronRejection.Text);
            np.elementSize = float.Parse(txt_elementSize.Text);
            np.feedSpacer = float.Parse(txt_feedSpacer.Text);
            np.ft2 = float.Parse(txt_activeAreaft.Text);
            np.gpd = float.Parse(txt_permeateFlowGpd.Text);

            np.m2 = float.Parse(txt_activeAream.Text);
            np.m3hr = float.Parse(txt_permeateFlowmhr.Text);
            np.productsName = txt_productName.Text;
            np.rejection = float.Parse(txt_rejection.Text);
            // A clicked row only sets the combo's text (no item is selected), so Edit reads the text.
            np.testCondition = ecNoByName(cbTestConditions.StringValue).ToString();
            np.testConditionString = cbTestConditions.StringValue;
            if (radio_seaWater.State == NSCellStateValue.On)
            {
                np.waterType = WaterType.SeaWater;
            }
            else if (radio_brackishWater.State == NSCellStateValue.On)
            {
                np.waterType = WaterType.BrackishWater;
            }
            // The save goes to the parent directly rather than through `saveData`, so a failure is
            // not turned into a message box.
            _parent.saveProductDataToBinary(_productsList);
            Listing();
            btnClear_Clicked(null);
        }

        partial void cbTestCondntionChanged(NSObject sender)
        {

            editCondition ec = _parent._Project.editConditionList.Where(x => x.Name == cbTestConditions.SelectedValue.ToString()).First();
        }
        /// <summary>
        /// Keeps the two radios from both staying On. If both are On, the seawater branch runs
        /// first and turns brackish Off.
        /// </summary>
        partial void changeType(NSObject sender)
        {
            if (radio_seaWater.State == NSCellStateValue.On)
            {
                radio_brackishWater.State = NSCellStateValue.Off;
            }
            else if (radio_brackishWater.State == NSCellStateValue.On)
            {
                radio_seaWater.State = NSCellStateValue.Off;
            }
        }

        #endregion
    }
}
