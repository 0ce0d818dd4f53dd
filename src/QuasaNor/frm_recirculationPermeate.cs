/*
 * Modal editor for one pass's permeate recirculation amount. The caller sets the pass with
 * setPassIndex, then calls setParent. setParent fills the unit combo with the project's flow unit
 * at index 0 and "%" at index 1, and shows the stored amount. save writes the amount, its value
 * type and the recirculation flags back to that pass, refreshes the parent and closes the window;
 * closing ends the modal session through the WillClose handler.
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
	public partial class frm_recirculationPermeate : NSWindow
	{
		public frm_recirculationPermeate (IntPtr handle) : base (handle)
		{
		}

		[Export ("initWithCoder:")]
		public frm_recirculationPermeate (NSCoder coder) : base (coder)
		{
		}

		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();
			// Closing the window by any route, including save, runs Handle_WillClose.
			this.WillClose += Handle_WillClose;
			loadLanguageFile ();
		}

		void Handle_WillClose (object sender, EventArgs e)
		{
			NSApplication.SharedApplication.StopModal ();
		}

		/// <summary>
		/// Removes the MonoBundle/ segment from the base directory so data files are looked up
		/// under the bundle's Resources/data folder.
		/// </summary>
		static string _appPath = AppDomain.CurrentDomain.BaseDirectory.Replace ("MonoBundle/", "") + "/Resources/data/";
		XmlNode _node;
		string Recirculation_msg_exceed_percent = string.Empty;
		string Recirculation_msg_exceed_flow = string.Empty;
		string Recirculation_msg_erd = string.Empty;
		string Recirculation_msg_erd2 = string.Empty;

		ucProjectController _parent;

		XmlDocument _xdoc = new XmlDocument ();
		string _langFile = _appPath + "lang/default/RecirculationPermeate.xml";

		/// <summary>
		/// Stays -1 until setPassIndex runs; setParent and save index passList with it, so it must
		/// be set first.
		/// </summary>
		public int _passIndex = -1;

		void loadLanguageFile ()
		{
			// With no language file, the labels and buttons keep the text they were given in the
			// nib.
			if (File.Exists (_langFile)) {
				_xdoc.Load (_langFile);

				_node = _xdoc.SelectSingleNode ("lanStrings/lang");

				LanguageSupporter.changeText (lbl_permeate, _node, "RecirculationPermeate_ConcentrateAmount");

				LanguageSupporter.changeText (btn_save, _node, "RecirculationPermeate_SaveButton");
				LanguageSupporter.changeText (btn_delete, _node, "RecirculationPermeate_DeleteButton");
			}
		}

		public void setParent (ucProjectController p)
		{
			this._parent = p;

			cbFlowTypes.RemoveAll ();
			cbFlowTypes.Add (NSObject.FromObject (Q_Conversion.flowConvert (_parent._Project.nowUnit.Flow)));
			cbFlowTypes.Add (NSObject.FromObject ("%"));

			// Percent amounts are shown as stored; flow amounts are converted from the stored
			// value into the project's current flow unit for display.
			if (this._parent._Project.passList [this._passIndex].RecirculationInfo.PermeateValueType == ValueType.percent) {
				this.txtPermeate.StringValue = this._parent._Project.passList [this._passIndex].RecirculationInfo.Permeate.ToString ();
				cbFlowTypes.SelectItem (1);
			} else {
				this.txtPermeate.StringValue = Q_Conversion.flowChangeForPrint (this._parent._Project.passList [this._passIndex].RecirculationInfo.Permeate,
					this._parent._Project.nowUnit.Flow, false).ToString ();
				cbFlowTypes.SelectItem (0);
			}
		}

		public void setPassIndex (int index)
		{
			_passIndex = index;
		}

		public void updateProjectInfo ()
		{
		}

		void save ()
		{
			// Concentrate is set to 0 on every save, whatever amount is entered below.
			this._parent._Project.passList [_passIndex].RecirculationInfo.Concentrate = 0;

			if (cbFlowTypes.SelectedValue.ToString () == "%") {
				this._parent._Project.passList [_passIndex].RecirculationInfo.Permeate = this.txtPermeate.DoubleValue;
			} else {
				this._parent._Project.passList [_passIndex].RecirculationInfo.Permeate = Q_Conversion.flowChangeForSave(
					this.txtPermeate.DoubleValue, this._parent._Project.nowUnit.Flow);
			}
			// A pass's permeate goes back to its own feed; a zero amount (delete) turns it off.
			this._parent._Project.passList [_passIndex].RecirculationInfo.UseRecirculation = this._parent._Project.passList [_passIndex].RecirculationInfo.Permeate > 0;
			// Example: for the pass at index 2 with a positive amount, targetPassNumber becomes 3;
			// with an amount of 0 it becomes 0.
			this._parent._Project.passList [_passIndex].RecirculationInfo.targetPassNumber = this._parent._Project.passList [_passIndex].RecirculationInfo.UseRecirculation ? _passIndex + 1 : 0;

			switch (cbFlowTypes.SelectedIndex) {
			case 0:
				// A flow unit outside these five cases leaves PermeateValueType unchanged.
				switch (this._parent._Project.nowUnit.Flow) {
				case FlowType.gpd:
					this._parent._Project.passList [_passIndex].RecirculationInfo.PermeateValueType = ValueType.gpd;
					break;
				case FlowType.gpm:
					this._parent._Project.passList [_passIndex].RecirculationInfo.PermeateValueType = ValueType.gpm;
					break;
				case FlowType.m3PerDay:
					this._parent._Project.passList [_passIndex].RecirculationInfo.PermeateValueType = ValueType.m3PerDay;
					break;
				case FlowType.m3PerHour:
					this._parent._Project.passList [_passIndex].RecirculationInfo.PermeateValueType = ValueType.m3PerHour;
					break;
				case FlowType.mld:
					this._parent._Project.passList [_passIndex].RecirculationInfo.PermeateValueType = ValueType.mld;
					break;
				}
				break;
			case 1:
				_parent._Project.passList [_passIndex].RecirculationInfo.PermeateValueType = ValueType.percent;
				break;
			}
			
			// The parent is refreshed before Close, since closing ends the modal session.
			_parent.updateProjectBoxAllControls ();
			Close ();
		}

		#region 버튼액션 

		partial void btnDelete_Clicked(Foundation.NSObject sender)
		{
			// Delete saves an amount of 0, which clears UseRecirculation and targetPassNumber.
			txtPermeate.StringValue = "0";

			save ();
		}

		partial void btnSave_Clicked(Foundation.NSObject sender)
		{
			save ();
		}

		#endregion
	}
}
