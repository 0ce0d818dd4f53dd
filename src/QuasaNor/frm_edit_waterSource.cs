/*
 * Runs a window where the user adds, edits and deletes water source records (name, SDI, flow loss,
 * salt passage increase) kept in a list taken from the parent controller's project. setParent must
 * be called before use: it takes the project's list and fills the table, and every add, edit or
 * delete changes that list in place, passes the whole list to the parent to save, then rebuilds
 * the table's data source and delegate. Clicking a table row, reported through the delegate's
 * Click event, copies that record into the text fields and switches the buttons to edit/delete
 * mode, and Clear switches them back. Label text and messages come from an XML language file read
 * when the nib awakes.
 */
using System;
using System.IO;
using System.Xml;
using Foundation;
using AppKit;
using System.Linq;
using System.Collections.Generic;
using SoltaVo;

namespace QuasaNor
{
	[Register ("frm_edit_waterSource")]
	public class frm_edit_waterSource : NSWindow
	{
		#region Constructors
		/// <summary>
		/// Removing "MonoBundle/" from the base directory and appending "/Resources/data/" gives
		/// the folder that the language file is read from.
		/// </summary>
		private static string _appPath = AppDomain.CurrentDomain.BaseDirectory.Replace("MonoBundle/", "") + "/Resources/data/";
		string SetWaterSourceInfo_msg_save = string.Empty;
		string SetWaterSourceInfo_msg_modify = string.Empty;
		string SetWaterSourceInfo_msg_delete = string.Empty;
		string SetWaterSourceInfo_enterName = string.Empty;
		string SetWaterSourceInfo_SDI = string.Empty;
		string SetWaterSourceInfo_FlowLoss = string.Empty;
		string SetWaterSourceInfo_SaltPassageIncrease = string.Empty;
		/// <summary>
		/// These msg fields are filled from attributes of the language node in loadLanguageFile and
		/// stay empty if that file is missing.
		/// </summary>
		string msgSave = string.Empty;
		string msgModify = string.Empty;
		string msgDelete = string.Empty;
		string msgEnterName = string.Empty;
		string msgSDI = string.Empty;
		string msgFlowLoss = string.Empty;
		string msgSaltPassageIncrease = string.Empty;

		XmlNode _node;
		XmlDocument _xdoc = new XmlDocument();
		string _langFile = _appPath + "lang/default/WaterSourceInfo.xml";

		WaterSourceTableDelegate _delegate;
		ucProjectController _parent;

		/// <summary>
		/// setParent replaces this with the project's own list, so changes made here change the
		/// project's list directly.
		/// </summary>
		List<waterSource> _waterSourceList = new List<waterSource>();

		void Handle_WillClose (object sender, EventArgs e)
		{
			// Ends the application's current modal loop when the window closes, so the code that
			// ran it modally continues.
			NSApplication.SharedApplication.StopModal();
		}

		/// <summary>
		/// Called for a clicked table row: Add is disabled so that a shown record can only be
		/// edited or deleted, and txt_num keeps the No that edit and delete use to find it.
		/// </summary>
		void _delegate_Click(waterSource ws)
		{
			btn_add.Enabled = false;
			btn_edit.Enabled = true;
			btn_delete.Enabled = true;
			txt_num.Text = ws.No.ToString ();
			txt_name.Text = ws.Name;
			txt_sdi.Text = ws.SDI.ToString ();
			txt_flowLoss.Text = ws.FlowLoss.ToString ();
			txt_saltPassageIncrease.Text = ws.SaltPassageIncrease.ToString ();
		}
		#endregion

		#region Handle Window event
		public frm_edit_waterSource (IntPtr handle) : base (handle)
		{
		}

		[Export ("initWithCoder:")]
		public frm_edit_waterSource (NSCoder coder) : base (coder)
		{
		}

		public frm_edit_waterSource ()
		{
		}

		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();
			this.WillClose += Handle_WillClose;
			// The three numeric fields get a NumberOnlyFormatter, while the name field has none.
			txt_sdi.Formatter = new NumberOnlyFormatter();
			txt_flowLoss.Formatter = new NumberOnlyFormatter();
			txt_saltPassageIncrease.Formatter = new NumberOnlyFormatter();

			// Runs after base.AwakeFromNib, when the outlets it writes to are connected.
			loadLanguageFile();
		}

		#endregion

		private void loadLanguageFile()
		{
			// Without the file, the nib's own texts stay and the msg fields remain empty.
			if (!File.Exists(_langFile))
			{ return; }

			_xdoc.Load(_langFile);
			_node = _xdoc.SelectSingleNode("lanStrings/lang");
			LanguageSupporter.changeText(this.lbl_waterSource, _node, "SetWaterSourceInfo_Title");
			LanguageSupporter.changeText(this.btn_clear, _node, "SetWaterSourceInfo_ClearInfo");
			LanguageSupporter.changeText(this.btn_add, _node, "SetWaterSourceInfo_AddSource");
			LanguageSupporter.changeText(this.btn_edit, _node, "SetWaterSourceInfo_EditSource");
			LanguageSupporter.changeText(this.btn_delete, _node, "SetWaterSourceInfo_DeleteSource");
			
			LanguageSupporter.changeText(this.lbl_name, _node, "SetWaterSourceInfo_SourceName");
			LanguageSupporter.changeText(this.lbl_sdi, _node, "SetWaterSourceInfo_SourceSDI");
			LanguageSupporter.changeText(this.lbl_flowLoss, _node, "SetWaterSourceInfo_SourceFlowLoss");
			LanguageSupporter.changeText(this.lbl_saltPassageIncrease, _node, "SetWaterSourceInfo_SourceSaltPassageIncrease");

			LanguageSupporter.changeText(this.lblAdd, _node, "AddComment");
			LanguageSupporter.changeText(this.lblEdit, _node, "EditComment");
			LanguageSupporter.changeText(this.lblDelete, _node, "DeleteComment");

			// Each attribute must be present: a missing one gives a null from Attributes[...], and
			// reading .Value then throws, with no catch here.
			msgSave = _node.Attributes["SetWaterSourceInfo_msg_save"].Value.ToString();
			msgModify = _node.Attributes["SetWaterSourceInfo_msg_modify"].Value.ToString();
			msgDelete = _node.Attributes["SetWaterSourceInfo_msg_delete"].Value.ToString();
			msgEnterName = _node.Attributes["SetWaterSourceInfo_enterName"].Value.ToString();
			msgSDI = _node.Attributes["SetWaterSourceInfo_SDI"].Value.ToString();
			msgFlowLoss = _node.Attributes["SetWaterSourceInfo_FlowLoss"].Value.ToString();
			msgSaltPassageIncrease = _node.Attributes["SetWaterSourceInfo_SaltPassageIncrease"].Value.ToString();
		}

		#region event hanlndler
		[Action ("btnAdd_Clicked:")]
		void btnAdd_Clicked (Foundation.NSObject sender)
		{
			waterSource ws = new waterSource();
			// getNewNo gives one more than the highest No in the list.
			ws.No = getNewNo();
			ws.Name = txt_name.Text;
			ws.FlowLoss = Q_Math.doubleParse(txt_flowLoss.Text);
			ws.SaltPassageIncrease = Q_Math.doubleParse(txt_saltPassageIncrease.Text);
			ws.SDI = Q_Math.doubleParse(txt_sdi.Text);

			// The record is added to the list, the list is saved, the table is rebuilt, and then
			// the fields are cleared, which calls Listing a second time.
			_waterSourceList.Add(ws);
			saveData();
			Listing();
			btnClear_Clicked(null);
		}

		private int getNewNo()
		{
			try
			{ 
				// With Nos 1, 2 and 5 this returns 6, so a deleted number is only reused if it was
				// the highest; Max on an empty list throws, and the catch returns 1.
				return _waterSourceList.Max(x => x.No) + 1; 
			}
			catch
			{ 
				return 1; 
			}
		} 

		private void saveData() 
		{ 
			try
			{
				// Unlike the edit and delete handlers, which call the parent directly, errors from
				// saving here are caught and shown in a message box.
				_parent.saveWaterSourceListDataToBinary(_waterSourceList);
			}
			catch (Exception ex)
			{ 
				MessageBox.Show(ex.Message); 
			} 
		}

		[Action ("btnClear_Clicked:")]
		void btnClear_Clicked (Foundation.NSObject sender)
		{
			// Returns to add mode with empty fields, since no record is selected.
			btn_add.Enabled = true;
			btn_edit.Enabled = false;
			btn_delete.Enabled = false;
			txt_num.Text = "";
			txt_sdi.Text = "";
			txt_name.Text = "";
			txt_flowLoss.Text = "";
			txt_saltPassageIncrease.Text = "";

			Listing ();
		}

		/// <summary>
		/// 리스트 출력
		/// </summary>
		private void Listing()
		{
			// A new data source and delegate are built on every call, and _delegate_Click is
			// attached to each new delegate; any exception is swallowed, leaving the table as it
			// was.
			WaterSourceTableDataSource ds = new WaterSourceTableDataSource();
			try
			{
				ds.waterSources = _waterSourceList;
				this.WaterSourceTable.DataSource = ds;

				_delegate = new WaterSourceTableDelegate(ds);

				// Set the delegate
				this.WaterSourceTable.Delegate = _delegate;
				_delegate.Click += _delegate_Click;
			}
			catch (Exception)
			{
			}
		}

		public void setParent(ucProjectController p)
		{
			_parent = p;
			// Must run before any button handler, because they all use _parent and the list.
			_waterSourceList = _parent._Project.editWaterSourceList;

			Listing();
		}

		public void updateProjectInfo()
		{}

		[Action ("btnDelete_clicked:")]
		void btnDelete_clicked (Foundation.NSObject sender)
		{
			try
			{
				// int.Parse throws on an empty or non-numeric txt_num, and First throws when no
				// record has that No; in either case the catch makes the click do nothing.
				waterSource ws = _waterSourceList.Where(x => x.No == int.Parse(txt_num.Text)).First();
				_waterSourceList.Remove(ws);

				_parent.saveWaterSourceListDataToBinary(_waterSourceList);
				Listing();
				btnClear_Clicked(null);
			}
			catch
			{
			}
		}

		[Action ("btnEdit_clicked:")]
		void btnEdit_clicked (Foundation.NSObject sender)
		{
			// No try here: an empty txt_num (nothing selected) makes int.Parse throw out of the
			// handler.
			waterSource ws = _waterSourceList.Where(x => x.No == int.Parse(txt_num.Text)).First();
			ws.Name = txt_name.Text;
			ws.FlowLoss = Q_Math.doubleParse(txt_flowLoss.Text);
			ws.SaltPassageIncrease = Q_Math.doubleParse(txt_saltPassageIncrease.Text);
			ws.SDI = Q_Math.doubleParse(txt_sdi.Text);

			// The fixed text "edited" is shown before the list is saved.
			MessageBox.Show("edited");

			_parent.saveWaterSourceListDataToBinary(_waterSourceList);
			Listing();
			btnClear_Clicked(null);
		}
		#endregion

		#region Outlets
		[Outlet]
		AppKit.NSButton btn_add { get; set; }

		[Outlet]
		AppKit.NSButton btn_clear { get; set; }

		[Outlet]
		AppKit.NSButton btn_delete { get; set; }

		[Outlet]
		AppKit.NSButton btn_edit { get; set; }

		[Outlet]
		AppKit.NSButton btn_save { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_flowLoss { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_name { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_saltPassageIncrease { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_sdi { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_waterSource { get; set; }

		[Outlet]
		AppKit.NSTextField lblAdd { get; set; }

		[Outlet]
		AppKit.NSTextField lblDelete { get; set; }

		[Outlet]
		AppKit.NSTextField lblEdit { get; set; }

		[Outlet]
		AppKit.NSTableColumn NoColumn { get; set; }

		[Outlet]
		BobsTextField txt_flowLoss { get; set; }

		[Outlet]
		BobsTextField txt_name { get; set; }

		[Outlet]
		BobsTextField txt_num { get; set; }

		[Outlet]
		BobsTextField txt_saltPassageIncrease { get; set; }

		[Outlet]
		BobsTextField txt_sdi { get; set; }

		[Outlet]
		AppKit.NSTableColumn WaterSourceColumn { get; set; }

		[Outlet]
		AppKit.NSTableView WaterSourceTable { get; set; }

		/// <summary>
		/// Disposes each connected outlet and sets it to null so it is not used afterwards.
		/// </summary>
		void ReleaseDesignerOutlets ()
		{
			if (lblAdd != null) {
				lblAdd.Dispose ();
				lblAdd = null;
			}

			if (lblEdit != null) {
				lblEdit.Dispose ();
				lblEdit = null;
			}

			if (lblDelete != null) {
				lblDelete.Dispose ();
				lblDelete = null;
			}

			if (btn_add != null) {
				btn_add.Dispose ();
				btn_add = null;
			}

			if (btn_clear != null) {
				btn_clear.Dispose ();
				btn_clear = null;
			}

			if (btn_delete != null) {
				btn_delete.Dispose ();
				btn_delete = null;
			}

			if (btn_edit != null) {
				btn_edit.Dispose ();
				btn_edit = null;
			}

			if (btn_save != null) {
				btn_save.Dispose ();
				btn_save = null;
			}

			if (lbl_flowLoss != null) {
				lbl_flowLoss.Dispose ();
				lbl_flowLoss = null;
			}

			if (lbl_name != null) {
				lbl_name.Dispose ();
				lbl_name = null;
			}

			if (lbl_saltPassageIncrease != null) {
				lbl_saltPassageIncrease.Dispose ();
				lbl_saltPassageIncrease = null;
			}

			if (lbl_sdi != null) {
				lbl_sdi.Dispose ();
				lbl_sdi = null;
			}

			if (lbl_waterSource != null) {
				lbl_waterSource.Dispose ();
				lbl_waterSource = null;
			}

			if (NoColumn != null) {
				NoColumn.Dispose ();
				NoColumn = null;
			}

			if (txt_flowLoss != null) {
				txt_flowLoss.Dispose ();
				txt_flowLoss = null;
			}

			if (txt_name != null) {
				txt_name.Dispose ();
				txt_name = null;
			}

			if (txt_num != null) {
				txt_num.Dispose ();
				txt_num = null;
			}

			if (txt_saltPassageIncrease != null) {
				txt_saltPassageIncrease.Dispose ();
				txt_saltPassageIncrease = null;
			}

			if (txt_sdi != null) {
				txt_sdi.Dispose ();
				txt_sdi = null;
			}

			if (WaterSourceColumn != null) {
				WaterSourceColumn.Dispose ();
				WaterSourceColumn = null;
			}

			if (WaterSourceTable != null) {
				WaterSourceTable.Dispose ();
				WaterSourceTable = null;
			}
		}
		#endregion
	}
}
