/*
 * Modal editor for one pass's simple permeate split: an amount given either in the project's flow
 * unit or as a percent, plus a bypass flag. setPassIndex must come before setParent, which fills
 * the unit combo with the unit at index 0 and "%" at index 1, then loads the stored values. save
 * parses the amount, writes it with its value type and the bypass flag to the pass, resets
 * Partial, refreshes the parent and closes.
 */
using System;
using System.Xml;
using System.IO;
using AppKit;
using Foundation;
using SoltaVo;
using ValueType = SoltaVo.ValueType;

namespace QuasaNor
{
	public partial class frm_simpleSplit : NSWindow
	{
		public frm_simpleSplit (IntPtr handle) : base (handle)
		{
		}

		[Export ("initWithCoder:")]
		public frm_simpleSplit (NSCoder coder) : base (coder)
		{
		}

		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();
			this.txt_simple.Formatter = new NumberOnlyFormatter ();
			this.WillClose += Handle_WillClose;
			loadLanguageFile ();
		}

		void Handle_WillClose (object sender, EventArgs e)
		{
			// Ends the modal session when the window closes, returning control to the code that
			// ran it modally.
			NSApplication.SharedApplication.StopModal ();
		}

		static string _appPath = AppDomain.CurrentDomain.BaseDirectory.Replace ("MonoBundle/", "") + "/Resources/data/";

		XmlNode _node;

		ucProjectController _parent;

		XmlDocument _xdoc = new XmlDocument ();
		string _langFile = _appPath + "lang/default/Split.xml";

		/// <summary>
		/// Starts at -1; setParent and save index passList with it.
		/// </summary>
		int _passIndex = -1;

		void loadLanguageFile ()
		{
			if (File.Exists (_langFile)) {
				_xdoc.Load (_langFile);

				_node = _xdoc.SelectSingleNode ("lanStrings/lang");

				LanguageSupporter.changeText (lbl_simpleSplit, _node, "Split_Simple_TitleandAmount");

				LanguageSupporter.changeText (chk_useBypass, _node, "Split_Simple_Bypass");

				LanguageSupporter.changeText (btn_save, _node, "Split_Simple_SaveButton");
				LanguageSupporter.changeText (btn_delete, _node, "Split_Simple_DeleteButton");
			}
		}

		public void setPassIndex (int index)
		{
			_passIndex = index;
		}

		public void setParent (ucProjectController p)
		{
			this._parent = p;

			cbFlowTypes.RemoveAll ();
			cbFlowTypes.Add (NSObject.FromObject (Q_Conversion.flowConvert (_parent._Project.nowUnit.Flow)));
			cbFlowTypes.Add (NSObject.FromObject ("%"));

			// Percent values are shown as stored; flow values are converted from storage into the
			// project's current unit.
			if (this._parent._Project.passList [_passIndex].PermeateSplitInfo.SimpleValueType == ValueType.percent) {
				this.txt_simple.Text = this._parent._Project.passList [_passIndex].PermeateSplitInfo.Simple.ToString ();
				cbFlowTypes.SelectItem (1);
			
			} else {
				this.txt_simple.Text = Q_Conversion.flowChangeForPrint (this._parent._Project.passList [_passIndex].PermeateSplitInfo.Simple,
					this._parent._Project.nowUnit.Flow, false).ToString ();
				
				cbFlowTypes.SelectItem (0);
			}

			if (this._parent._Project.passList [_passIndex].PermeateSplitInfo.useBypass) {
				chk_useBypass.State = NSCellStateValue.On;
			} else {
				chk_useBypass.State = NSCellStateValue.Off;
			}
		}

		void save ()
		{
			// An empty or unfinished amount ("-", ".") saves nothing and leaves the window open.
			double amount;
			if (!Double.TryParse (txt_simple.Text, out amount))
				return;
			// Partial is cleared whenever a valid amount is saved, whichever unit is chosen.
			this._parent._Project.passList [_passIndex].PermeateSplitInfo.Partial = 0;

			// Example: with "%" selected and 25 entered, Simple is stored as 25 with
			// SimpleValueType percent; with the unit selected, 25 is passed through
			// flowChangeForSave first.
			if (cbFlowTypes.SelectedIndex == 0) {
				this._parent._Project.passList [_passIndex].PermeateSplitInfo.Simple = Q_Conversion.flowChangeForSave(
					amount, this._parent._Project.nowUnit.Flow);

				// Unit values outside these five flow types keep their previous SimpleValueType.
				switch (this._parent._Project.nowUnit.Flow) {
				case FlowType.gpd:
					this._parent._Project.passList [_passIndex].PermeateSplitInfo.SimpleValueType = ValueType.gpd;
					break;
				case FlowType.gpm:
					this._parent._Project.passList [_passIndex].PermeateSplitInfo.SimpleValueType = ValueType.gpm;
					break;
				case FlowType.m3PerDay:
					this._parent._Project.passList [_passIndex].PermeateSplitInfo.SimpleValueType = ValueType.m3PerDay;
					break;
				case FlowType.m3PerHour:
					this._parent._Project.passList [_passIndex].PermeateSplitInfo.SimpleValueType = ValueType.m3PerHour;
					break;
				case FlowType.mld:
					this._parent._Project.passList [_passIndex].PermeateSplitInfo.SimpleValueType = ValueType.mld;
					break;
				}

				this._parent._Project.passList [_passIndex].PermeateSplitInfo.Partial = 0;
			} else {
				this._parent._Project.passList [_passIndex].PermeateSplitInfo.Simple = amount;
				this._parent._Project.passList [_passIndex].PermeateSplitInfo.SimpleValueType = ValueType.percent;
			}
				
			if (chk_useBypass.State == NSCellStateValue.On) {
				this._parent._Project.passList [_passIndex].PermeateSplitInfo.useBypass = true;
			} else {
				this._parent._Project.passList [_passIndex].PermeateSplitInfo.useBypass = false;
			}

			// The parent is refreshed while the window is still open; Close then runs
			// Handle_WillClose.
			_parent.updateProjectBoxAllControls ();
			Close ();

			NSApplication.SharedApplication.StopModal ();
		}

		public void updateProjectInfo ()
		{
		}

		#region 버튼액션 

		partial void btnDelete_Clicked(Foundation.NSObject sender)
		{
			// Delete stores an amount of 0 through the normal save path, so the unit choice and
			// bypass flag are saved too.
			txt_simple.Text = "0";

			save ();
		}

		partial void btnSave_Clicked(Foundation.NSObject sender)
		{
			save ();
		}

		#endregion
	}
}
