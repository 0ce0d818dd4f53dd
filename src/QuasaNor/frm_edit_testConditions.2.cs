using System;
using System.Collections.Generic;
using Foundation;
using AppKit;
using SoltaVo;
using System.Linq;
using System.Xml;
using System.IO;

namespace QuasaNor
{
    #region Windows

	/// <summary>
	/// Registered under this name so the nib can create this window class; both names must stay the
	/// same.
	/// </summary>
	[Register("frm_edit_testConditions")]
	public class frm_edit_testConditions : NSWindow
	{
		#region Fields
		/// <summary>
		/// BaseDirectory points at the bundle's Contents/MonoBundle/ folder. Dropping "MonoBundle/"
		/// and appending gives, e.g., "App.app/Contents/" + "/Resources/data/".
		/// </summary>
		private static string _appPath = AppDomain.CurrentDomain.BaseDirectory.Replace("MonoBundle/", "") + "/Resources/data/";

		private XmlNode _node;
		private ucProjectController _parent;
		private TestConditionTableDelegate _delegagte;

		private string msgSave = string.Empty;
		private string msgModify = string.Empty;
		private string msgDelete = string.Empty;
		private string msgEnterName = string.Empty;
		private string msgTDS = string.Empty;
		private string msgFeedPressure = string.Empty;
		private string msgRecovery = string.Empty;
		private string msgTemputure = string.Empty;
		private string msgpH = string.Empty;

		private XmlDocument _xdoc = new XmlDocument();
		/// <summary>
		/// Built from the static _appPath, which is set before any instance field initializer runs.
		/// </summary>
		private string _langFile = _appPath + "lang/default/ElementTestCondition.xml";
		/// <summary>
		/// Placeholder until setParent swaps in the project's own list; anything added before that
		/// is dropped by the swap.
		/// </summary>
		private List<editCondition> _editCondionList = new List<editCondition>();
		#endregion

		#region Constructors
		public frm_edit_testConditions(IntPtr handle) : base(handle)
		{
		}

		[Export("initWithCoder:")]
		public frm_edit_testConditions(NSCoder coder) : base(coder)
		{
		}

		public frm_edit_testConditions()
		{
		}
		#endregion

		public override void AwakeFromNib()
		{
			base.AwakeFromNib();
			// Closing the window ends the application's modal session, so the code that ran this
			// window modally resumes.
			WillClose += Handle_WillClose;

			// Only the six numeric fields get a formatter; txt_num and txt_conditionName take free
			// text.
			txt_ph.Formatter = new NumberOnlyFormatter();
			txt_TDS.Formatter = new NumberOnlyFormatter();
			txt_boron.Formatter = new NumberOnlyFormatter();
			txt_recovery.Formatter = new NumberOnlyFormatter();
			txt_temperature.Formatter = new NumberOnlyFormatter();
			txt_feedPressure.Formatter = new NumberOnlyFormatter();

			// Runs here because outlets are connected by the time AwakeFromNib is called.
			loadLanguageFile();
		}

		private void Handle_WillClose(object sender, EventArgs e)
		{
			NSApplication.SharedApplication.StopModal();
		}

		#region 主要函數 load
		/// <summary>
		/// Duplicates are judged on the six numeric values only, by exact double equality; Name and
		/// Type are ignored. A match leaves the list unchanged and nothing is saved.
		/// </summary>
		public void AddIfNotExist(editCondition ec)
		{
			bool exists = _editCondionList.Any(x => x.TDS == ec.TDS
				&& x.Boron == ec.Boron
				&& x.FeedPressure == ec.FeedPressure
				&& x.Recovery == ec.Recovery
				&& x.Temputure == ec.Temputure
				&& x.Ph == ec.Ph);

			if (!exists)
			{
				// Any No the caller set is replaced.
				ec.No = getNewNo();
				// Any Name is replaced too. Arguments follow the text's order, not the comparison
				// order: TDS 2000, 225 psi, recovery 15, 25 °C, pH 8, boron 0 give "2000 ppm of
				// NaCl, 225 psi ,Recovery: 15% , 25 °C-Celsius , pH:8, Boron: 0 ppm".
				ec.Name = string.Format("{0} ppm of NaCl, {1} psi ,Recovery: {2}% , {3} °C-Celsius , pH:{4}, Boron: {5} ppm",
					ec.TDS, ec.FeedPressure, ec.Recovery, ec.Temputure, ec.Ph, ec.Boron);
				_editCondionList.Add(ec);
				saveData();
			}
		}

		/// <summary>
		/// Same six-value match as AddIfNotExist, so add first. With no match First throws
		/// InvalidOperationException; with several, the earliest in the list wins.
		/// </summary>
		public string getNo(editCondition testCondition)
		{
			return _editCondionList.First(x => x.TDS == testCondition.TDS
				&& x.Boron == testCondition.Boron
				&& x.FeedPressure == testCondition.FeedPressure
				&& x.Recovery == testCondition.Recovery
				&& x.Temputure == testCondition.Temputure
				&& x.Ph == testCondition.Ph).No.ToString();
		}

		/// <summary>
		/// Matches the whole Name exactly, spacing included; throws InvalidOperationException when
		/// no row has it.
		/// </summary>
		public string getNo(string testConditionString)
		{
			return _editCondionList.First(x => x.Name == testConditionString).No.ToString();
		}

		/// <summary>
		/// A row click puts the form into edit mode. txt_num carries the row's No, which Edit and
		/// Delete use to find it again.
		/// </summary>
		private void _delegagte_Click(editCondition ec)
		{
			btn_save.Enabled = false;
			btn_edit.Enabled = true;
			btn_delete.Enabled = true;

			txt_ph.Text = ec.Ph.ToString();
			txt_num.Text = ec.No.ToString();
			txt_TDS.Text = ec.TDS.ToString();
			txt_boron.Text = ec.Boron.ToString();
			txt_recovery.Text = ec.Recovery.ToString();
			txt_temperature.Text = ec.Temputure.ToString();
			txt_feedPressure.Text = ec.FeedPressure.ToString();
			txt_conditionName.Text = ec.Name;

			// Only these two exact strings set the radios; any other Type leaves them as they
			// were.
			if (ec.Type == "Seawater RO Test Conditions")
			{
				radio_typeSeawater.State = NSCellStateValue.On;
				radio_typeBrackish.State = NSCellStateValue.Off;
			}
			else if (ec.Type == "Brackish RO Test Conditions")
			{
				radio_typeSeawater.State = NSCellStateValue.Off;
				radio_typeBrackish.State = NSCellStateValue.On;
			}
		}

		private void loadLanguageFile()
		{
			// Without the file the nib's own texts stay and every msg string stays empty.
			if (!File.Exists(_langFile))
				return;

			_xdoc.Load(_langFile);
			// All texts are attributes of the first lanStrings/lang element.
			_node = _xdoc.SelectSingleNode("lanStrings/lang");

			LanguageSupporter.changeText(lbl_testConditions, _node, "SetElementTestCondition_Title");
			LanguageSupporter.changeText(btn_clear, _node, "SetElementTestCondition_ClearTestCondition");
			LanguageSupporter.changeText(btn_save, _node, "SetElementTestCondition_AddTestCondition");
			LanguageSupporter.changeText(btn_edit, _node, "SetElementTestCondition_EditTestCondition");
			LanguageSupporter.changeText(btn_delete, _node, "SetElementTestCondition_DeleteTestCondition");
			LanguageSupporter.changeText(lbl_conditionName, _node, "SetElementTestCondition_TestConditionName");
			LanguageSupporter.changeText(lbl_testConditionType, _node, "SetElementTestCondition_TestConditionType");
			LanguageSupporter.changeText(lbl_TDS, _node, "SetElementTestCondition_TestConditionTDS");
			LanguageSupporter.changeText(lbl_boron, _node, "SetElementTestCondition_TestConditionBoron");
			LanguageSupporter.changeText(lbl_feedPressure, _node, "SetElementTestCondition_TestConditionFeedPressure");
			LanguageSupporter.changeText(lbl_recovery, _node, "SetElementTestCondition_TestConditionRecovery");
			LanguageSupporter.changeText(lbl_temperature, _node, "SetElementTestCondition_TestConditionTemperature");
			LanguageSupporter.changeText(lbl_ph, _node, "SetElementTestCondition_TestConditionpH");
			LanguageSupporter.changeText(lblAdd, _node, "AddComment");
			LanguageSupporter.changeText(lblEdit, _node, "EditComment");
			LanguageSupporter.changeText(lblDelete, _node, "DeleteComment");

			// Each of these attributes must exist: Attributes returns null for a missing name and
			// .Value then throws NullReferenceException.
			msgSave = _node.Attributes["SetElementTestCondition_msgSave"].Value.ToString();
			msgModify = _node.Attributes["SetElementTestCondition_msgModify"].Value.ToString();
			msgDelete = _node.Attributes["SetElementTestCondition_msgDelete"].Value.ToString();
			msgEnterName = _node.Attributes["SetElementTestCondition_msgEnterName"].Value.ToString();
			msgTDS = _node.Attributes["SetElementTestCondition_msgTDS"].Value.ToString();
			msgFeedPressure = _node.Attributes["SetElementTestCondition_msgFeedPressure"].Value.ToString();
			msgRecovery = _node.Attributes["SetElementTestCondition_msgRecovery"].Value.ToString();
			msgTemputure = _node.Attributes["SetElementTestCondition_msgTemputure"].Value.ToString();
			msgpH = _node.Attributes["SetElementTestCondition_msgpH"].Value.ToString();
		}

		/// <summary>
		/// Next number is the current maximum plus one, e.g. Nos 1, 2, 5 give 6. Numbers below the
		/// maximum freed by Delete are not reused.
		/// </summary>
		private int getNewNo()
		{
			try
			{
				return _editCondionList.Max(x => x.No) + 1;
			}
			catch
			{
				// Max throws InvalidOperationException on an empty list, so the first condition
				// gets 1.
				return 1;
			}
		}

		/// <summary>
		/// A failed save is shown and not rethrown; the in-memory list keeps the change either way.
		/// </summary>
		private void saveData()
		{
			try
			{
				_parent.saveTestConditionDataToBinary(_editCondionList);
			}
			catch (Exception c)
			{
				MessageBox.Show("[saveData]" + c.Message);
			}
		}

		public void setParent(ucProjectController p)
		{
			_parent = p;
			// Shares the project's list object, so every add, edit and delete here changes the
			// project's data directly.
			_editCondionList = _parent._Project.editConditionList;
			Listing();
		}

		/// <summary>
		/// Builds a fresh data source and delegate on each call, so Click is attached once per
		/// delegate rather than piling up. Any exception is ignored.
		/// </summary>
		private void Listing()
		{
			TestConditionTableDataSource c = new TestConditionTableDataSource();
			try
			{
				c.editConditions = _editCondionList;
				gridTable.DataSource = c;
				_delegagte = new TestConditionTableDelegate(c);
				gridTable.Delegate = _delegagte;
				_delegagte.Click += new TestConditionTableDelegate.gridClickHandler(_delegagte_Click);
			}
			catch (Exception)
			{
			}
		}

		public void updateProjectInfo()
		{
		}
		#endregion

		#region Actions
		/// <summary>
		/// Unlike AddIfNotExist, this adds even when identical values exist, and keeps the typed
		/// name.
		/// </summary>
		[Action("btnAdd_Clicked:")]
		void btnAdd_Clicked(NSObject sender)
		{
			editCondition c = new editCondition();
			c.No = getNewNo();
			c.Name = txt_conditionName.Text;
			c.TDS = Q_Math.doubleParse(txt_TDS.Text);
			c.Boron = Q_Math.doubleParse(txt_boron.Text);
			c.FeedPressure = Q_Math.doubleParse(txt_feedPressure.Text);
			c.Recovery = Q_Math.doubleParse(txt_recovery.Text);
			c.Temputure = Q_Math.doubleParse(txt_temperature.Text);
			c.Ph = Q_Math.doubleParse(txt_ph.Text);

			// With neither radio on, Type keeps the editCondition default.
			if (radio_typeSeawater.State == NSCellStateValue.On)
				c.Type = "Seawater RO Test Conditions";
			else if (radio_typeBrackish.State == NSCellStateValue.On)
				c.Type = "Brackish RO Test Conditions";

			_editCondionList.Add(c);
			saveData();
			Listing();
			btnClear_Clicked(null);
		}

		/// <summary>
		/// Back to add mode with Seawater as the default type. Other handlers call it with a null
		/// sender, which is not used.
		/// </summary>
		[Action("btnClear_Clicked:")]
		void btnClear_Clicked(NSObject sender)
		{
			btn_save.Enabled = true;
			btn_edit.Enabled = false;
			btn_delete.Enabled = false;

			txt_ph.Text = "";
			txt_num.Text = "";
			txt_TDS.Text = "";
			txt_boron.Text = "";
			txt_recovery.Text = "";
			txt_temperature.Text = "";
			txt_feedPressure.Text = "";
			txt_conditionName.Text = "";

			radio_typeSeawater.State = NSCellStateValue.On;
			radio_typeBrackish.State = NSCellStateValue.Off;
			Listing();
		}

		/// <summary>
		/// A blank or non-numeric txt_num or a missing row is caught and shown with the list
		/// unchanged. A save failure after Remove is shown too, but the row is already gone.
		/// </summary>
		[Action("btnDelete_Clicked:")]
		void btnDelete_Clicked(NSObject sender)
		{
			try
			{
				// int.Parse runs per element inside the lambda; on an empty list it never runs and
				// First throws InvalidOperationException instead.
				editCondition c = _editCondionList.First(x => x.No == int.Parse(txt_num.Text));
				_editCondionList.Remove(c);
				_parent.saveTestConditionDataToBinary(_editCondionList);
				Listing();
				btnClear_Clicked(null);
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message);
			}
		}

		[Action("btnEdit_Clicked:")]
		void btnEdit_Clicked(NSObject sender)
		{
			// Keeps the row's No. The shared object is changed in place, so the project's list
			// sees the edit before the save below.
			editCondition c;
			try
			{
				c = _editCondionList.First(x => x.No == int.Parse(txt_num.Text));
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message);
				return;
			}
			c.Name = txt_conditionName.Text;
			c.TDS = Q_Math.doubleParse(txt_TDS.Text);
			c.Boron = Q_Math.doubleParse(txt_boron.Text);
			c.FeedPressure = Q_Math.doubleParse(txt_feedPressure.Text);
			c.Recovery = Q_Math.doubleParse(txt_recovery.Text);
			c.Temputure = Q_Math.doubleParse(txt_temperature.Text);
			c.Ph = Q_Math.doubleParse(txt_ph.Text);

			if (radio_typeSeawater.State == NSCellStateValue.On)
				c.Type = "Seawater RO Test Conditions";
			else if (radio_typeBrackish.State == NSCellStateValue.On)
				c.Type = "Brackish RO Test Conditions";

			MessageBox.Show("edited");
			// Saves through _parent directly rather than saveData.
			_parent.saveTestConditionDataToBinary(_editCondionList);
			Listing();
			btnClear_Clicked(null);
		}

		/// <summary>
		/// Keeps at most one radio cell on; when both are on, Seawater is checked first and stays
		/// on.
		/// </summary>
		[Action("changeType:")]
		void changeType(NSObject sender)
		{
			if (radio_typeSeawater.State == NSCellStateValue.On)
				radio_typeBrackish.State = NSCellStateValue.Off;
			else if (radio_typeBrackish.State == NSCellStateValue.On)
				radio_typeSeawater.State = NSCellStateValue.Off;
		}
		#endregion

		#region Outlets
		[Outlet]
		NSButton btn_clear { get; set; }

		[Outlet]
		NSButton btn_delete { get; set; }

		[Outlet]
		NSButton btn_edit { get; set; }

		[Outlet]
		NSButton btn_save { get; set; }

		[Outlet]
		NSTableView gridTable { get; set; }

		[Outlet]
		NSTextField lbl_boron { get; set; }

		[Outlet]
		NSTextField lbl_conditionName { get; set; }

		[Outlet]
		NSTextField lbl_feedPressure { get; set; }

		[Outlet]
		NSTextField lbl_ph { get; set; }

		[Outlet]
		NSTextField lbl_recovery { get; set; }

		[Outlet]
		NSTextField lbl_TDS { get; set; }

		[Outlet]
		NSTextField lbl_temperature { get; set; }

		[Outlet]
		NSTextField lbl_testConditions { get; set; }

		[Outlet]
		NSTextField lbl_testConditionType { get; set; }

		[Outlet]
		NSTextField lblAdd { get; set; }

		[Outlet]
		NSTextField lblDelete { get; set; }

		[Outlet]
		NSTextField lblEdit { get; set; }

		[Outlet]
		NSTableColumn name { get; set; }

		[Outlet]
		NSTableColumn no { get; set; }

		[Outlet]
		NSButtonCell radio_typeBrackish { get; set; }

		[Outlet]
		NSButtonCell radio_typeSeawater { get; set; }

		[Outlet]
		BobsTextField txt_boron { get; set; }

		[Outlet]
		BobsTextField txt_conditionName { get; set; }

		[Outlet]
		BobsTextField txt_feedPressure { get; set; }

		[Outlet]
		BobsTextField txt_num { get; set; }

		[Outlet]
		BobsTextField txt_ph { get; set; }

		[Outlet]
		BobsTextField txt_recovery { get; set; }

		[Outlet]
		BobsTextField txt_TDS { get; set; }

		[Outlet]
		BobsTextField txt_temperature { get; set; }

		/// <summary>
		/// Disposes each outlet wrapper and nulls it; the null checks make a second call do
		/// nothing.
		/// </summary>
		void ReleaseDesignerOutlets()
		{
			if (lblAdd != null) { lblAdd.Dispose(); lblAdd = null; }
			if (lblEdit != null) { lblEdit.Dispose(); lblEdit = null; }
			if (lblDelete != null) { lblDelete.Dispose(); lblDelete = null; }
			if (btn_clear != null) { btn_clear.Dispose(); btn_clear = null; }
			if (btn_delete != null) { btn_delete.Dispose(); btn_delete = null; }
			if (btn_edit != null) { btn_edit.Dispose(); btn_edit = null; }
			if (btn_save != null) { btn_save.Dispose(); btn_save = null; }
			if (gridTable != null) { gridTable.Dispose(); gridTable = null; }
			if (lbl_boron != null) { lbl_boron.Dispose(); lbl_boron = null; }
			if (lbl_conditionName != null) { lbl_conditionName.Dispose(); lbl_conditionName = null; }
			if (lbl_feedPressure != null) { lbl_feedPressure.Dispose(); lbl_feedPressure = null; }
			if (lbl_ph != null) { lbl_ph.Dispose(); lbl_ph = null; }
			if (lbl_recovery != null) { lbl_recovery.Dispose(); lbl_recovery = null; }
			if (lbl_TDS != null) { lbl_TDS.Dispose(); lbl_TDS = null; }
			if (lbl_temperature != null) { lbl_temperature.Dispose(); lbl_temperature = null; }
			if (lbl_testConditions != null) { lbl_testConditions.Dispose(); lbl_testConditions = null; }
			if (lbl_testConditionType != null) { lbl_testConditionType.Dispose(); lbl_testConditionType = null; }
			if (name != null) { name.Dispose(); name = null; }
			if (no != null) { no.Dispose(); no = null; }
			if (radio_typeBrackish != null) { radio_typeBrackish.Dispose(); radio_typeBrackish = null; }
			if (radio_typeSeawater != null) { radio_typeSeawater.Dispose(); radio_typeSeawater = null; }
			if (txt_boron != null) { txt_boron.Dispose(); txt_boron = null; }
			if (txt_conditionName != null) { txt_conditionName.Dispose(); txt_conditionName = null; }
			if (txt_feedPressure != null) { txt_feedPressure.Dispose(); txt_feedPressure = null; }
			if (txt_num != null) { txt_num.Dispose(); txt_num = null; }
			if (txt_ph != null) { txt_ph.Dispose(); txt_ph = null; }
			if (txt_recovery != null) { txt_recovery.Dispose(); txt_recovery = null; }
			if (txt_TDS != null) { txt_TDS.Dispose(); txt_TDS = null; }
			if (txt_temperature != null) { txt_temperature.Dispose(); txt_temperature = null; }
		}
		#endregion
	}

	/// <summary>
	/// Registered name the nib uses to create this controller.
	/// </summary>
	[Register("frm_edit_testConditionsController")]
	public class frm_edit_testConditionsController : NSWindowController
	{
		#region Constructors
		public frm_edit_testConditionsController(IntPtr handle) : base(handle)
		{
		}

		[Export("initWithCoder:")]
		public frm_edit_testConditionsController(NSCoder coder) : base(coder)
		{
		}

		/// <summary>
		/// Loads the nib named frm_edit_testConditions.
		/// </summary>
		public frm_edit_testConditionsController() : base("frm_edit_testConditions")
		{
		}
		#endregion

		//strongly typed window accessor
		public new frm_edit_testConditions Window
		{
			// The nib's window must be a frm_edit_testConditions, or this cast throws
			// InvalidCastException.
			get { return (frm_edit_testConditions)base.Window; }
		}

		public override void AwakeFromNib()
		{
			base.AwakeFromNib();
		}
	}

    #endregion
}
