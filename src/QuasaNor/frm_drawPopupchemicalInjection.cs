/*
 * Modal popup that edits the chemical injection settings of one pass in the parent project's pass
 * list. After waking from the nib it loads localized texts. The caller must then call setParent
 * before setPassIndex, which reads the pass's target pH and chemical into the controls and shows
 * the pass caption. Save writes the parsed pH and the chosen chemical back and marks the chemical
 * used, delete clears them, and both refresh the parent's controls. Closing the window ends the
 * application's modal session through the WillClose handler.
 */
using System;
using System.IO;
using AppKit;
using Foundation;
using CoreGraphics;
using System.Linq;
using SoltaVo;
using QuasaNor;
using System.Xml;


namespace QuasaNor
{
	[Register("frm_drawPopupchemicalInjection")]
	public class frm_drawPopupchemicalInjection : NSWindow
	{
		XmlNode _node;
		ucProjectController _parent;
		XmlDocument _xdoc = new XmlDocument();
		/// <summary>
		/// _appPath is static, so it is already set when this instance field is built, even though
		/// it is declared later.
		/// </summary>
		string _langFile = _appPath + "lang/default/ChemicalInjection.xml";
		/// <summary>
		/// Drops the "MonoBundle/" segment from the base directory and appends "/Resources/data/".
		/// </summary>
		static string _appPath = AppDomain.CurrentDomain.BaseDirectory.Replace ("MonoBundle/", "") + "/Resources/data/";
		/// <summary>
		/// Default pass captions, kept when the language file is absent or lacks the pass
		/// attributes.
		/// </summary>
		string _pass1 = "First Pass";
		string _pass2 = "Second Pass";
		string _pass3 = "Third Pass";
		/// <summary>
		/// Stops the modal session on any close of the window, including the Close() calls in save
		/// and delete.
		/// </summary>
		void Handle_WillClose (object sender, EventArgs e)
		{
			NSApplication.SharedApplication.StopModal ();
		}

		/// <summary>
		/// Stays -1 until setPassIndex runs; save and delete index passList with it, so they must
		/// not run before then.
		/// </summary>
		int passIndex = -1;

		#region Constructors

		// Called when created from unmanaged code
		public frm_drawPopupchemicalInjection (IntPtr handle) : base (handle)
		{
		}
		
		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public frm_drawPopupchemicalInjection (NSCoder coder) : base (coder)
		{
		}

		#endregion
		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();
			// Restricts the target pH box through NumberOnlyFormatter, so save parses a number or
			// the start of one.
			txt_targetPh.Formatter = new NumberOnlyFormatter ();	

			this.WillClose += Handle_WillClose;
			// Runs again in setPassIndex, so captions are fresh each time a pass is shown.
			loadLanguageFile ();
		}

		private void loadLanguageFile()
		{
			// Without the file, the nib's own texts and the default pass captions stay.
			if (File.Exists (_langFile) == true) 
			{
				_xdoc.Load (_langFile);
				// _node is the first lanStrings/lang element; each key below names an entry on it.
				_node = _xdoc.SelectSingleNode ("lanStrings/lang");
				LanguageSupporter.changeText (lbl_chemicalInjection, _node, "ChemicalInjection_Title");
				LanguageSupporter.changeText (lbl_selectedPoint, _node, "ChemicalInjection_InjectionPoint");
				LanguageSupporter.changeText (lbl_targetPh, _node, "ChemicalInjection_TargetpH");
				LanguageSupporter.changeText (lbl_chemical, _node, "ChemicalInjection_ChemicalType");

				LanguageSupporter.changeText (btn_save, _node, "ChemicalInjection_SaveButton");
				LanguageSupporter.changeText (btn_cancel, _node, "ChemicalInjection_DeleteButton");

				// A missing attribute makes the indexer return null and .Value throw; the empty
				// catch then keeps captions already read and leaves the rest at their previous
				// values.
				try{
					_pass1 = _node.Attributes ["ChemicalInjection_1stPass"].Value.ToString ();
					_pass2 = _node.Attributes ["ChemicalInjection_2ndPass"].Value.ToString ();
					_pass3 = _node.Attributes ["ChemicalInjection_3rdPass"].Value.ToString ();
				}
				catch{

				}
			}
		}

		/// <summary>
		/// index must be valid for passList; only 0, 1 and 2 get a caption, any other index leaves
		/// lbl_passCount unchanged.
		/// </summary>
		public void setPassIndex(int index)
		{
			loadLanguageFile ();
			passIndex = index;
			// Concatenating with "" formats the number in the current culture, e.g. 7.5 shows as
			// "7.5" or "7,5", matching how save parses it back.
			this.txt_targetPh.StringValue = _parent._Project.passList [passIndex].Chemical.TargetpH + "";

			// Combo items must be ordered HCl, H2SO4, NaOH to match these indices and those in
			// save; other values such as None leave the selection unchanged.
			switch(this._parent._Project.passList[passIndex].Chemical.Chemical)
			{
			case ChemicalType.HCl:
				this.cb_ChemicalType.SelectItem (0);
				break;
			case ChemicalType.H2SO4:
				this.cb_ChemicalType.SelectItem (1);
				break;
			case ChemicalType.NaOH:
				this.cb_ChemicalType.SelectItem (2);
				break;
			}

			switch(index)
			{
			case 0: 
				lbl_passCount.StringValue = _pass1;
				break;
			case 1:
				lbl_passCount.StringValue = _pass2;
				break;
			case 2:
				lbl_passCount.StringValue = _pass3;
				break;
			}

		}
		/// <summary>
		/// Must be called before setPassIndex, save or delete, which all read _parent._Project.
		/// </summary>
		public void setParent(ucProjectController p)
		{
			_parent = p;
		}

		/// <summary>
		/// Stops the modal session here as well as through WillClose.
		/// </summary>
		public override void PerformClose (NSObject sender)
		{
			base.PerformClose (sender);
			NSApplication.SharedApplication.StopModal();
		}

		/// <summary>
		/// Turns injection off for the pass: flag false, pH 0, chemical None; the parent is
		/// refreshed before closing so its controls show the cleared pass.
		/// </summary>
		[Action ("btnDelete_Clicked:")]
		void btnDelete_Clicked (NSObject sender)
		{
			_parent._Project.passList [passIndex].Chemical.useChemical = false;
			_parent._Project.passList [passIndex].Chemical.TargetpH = 0;
			_parent._Project.passList [passIndex].Chemical.Chemical = ChemicalType.None;
			_parent.updateProjectBoxAllControls ();
			this.Close ();
			NSApplication.SharedApplication.StopModal ();

		}

		[Action ("btnSave_Clicked:")]
		void btnSave_Clicked (NSObject sender)
		{
			// An empty or unfinished entry ("-", ".") saves nothing and leaves the window open.
			double targetPh;
			// TryParse uses the current culture, the same one used when the field was filled in
			// setPassIndex.
			if (!double.TryParse (this.txt_targetPh.StringValue, out targetPh))
				return;
			_parent._Project.passList [passIndex].Chemical.useChemical = true;

			_parent._Project.passList [passIndex].Chemical.TargetpH = targetPh;

			// With no item selected (SelectedIndex -1) the pass keeps its previous chemical.
			switch(this.cb_ChemicalType.SelectedIndex)
			{
			case 0:_parent._Project.passList [passIndex].Chemical.Chemical = ChemicalType.HCl;
				break;
			case 1:_parent._Project.passList [passIndex].Chemical.Chemical = ChemicalType.H2SO4;
				break;
			case 2:_parent._Project.passList [passIndex].Chemical.Chemical = ChemicalType.NaOH;
				break;
			}

			_parent.updateProjectBoxAllControls ();
			// Close raises WillClose, whose handler stops the modal session.
			this.Close ();
		}
		[Outlet]
		AppKit.NSButton btn_cancel { get; set; }

		[Outlet]
		AppKit.NSButton btn_save { get; set; }

		[Outlet]
		AppKit.NSComboBox cb_ChemicalType { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_chemical { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_chemicalInjection { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_passCount { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_selectedPoint { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_targetPh { get; set; }

		[Outlet]
		QuasaNor.BobsTextField txt_targetPh { get; set; }

		/// <summary>
		/// Disposes and clears each outlet that is set; outlets that are null are skipped.
		/// </summary>
		void ReleaseDesignerOutlets ()
		{
			if (btn_cancel != null) {
				btn_cancel.Dispose ();
				btn_cancel = null;
			}

			if (btn_save != null) {
				btn_save.Dispose ();
				btn_save = null;
			}

			if (lbl_chemical != null) {
				lbl_chemical.Dispose ();
				lbl_chemical = null;
			}

			if (lbl_chemicalInjection != null) {
				lbl_chemicalInjection.Dispose ();
				lbl_chemicalInjection = null;
			}

			if (lbl_passCount != null) {
				lbl_passCount.Dispose ();
				lbl_passCount = null;
			}

			if (lbl_selectedPoint != null) {
				lbl_selectedPoint.Dispose ();
				lbl_selectedPoint = null;
			}

			if (lbl_targetPh != null) {
				lbl_targetPh.Dispose ();
				lbl_targetPh = null;
			}

			if (txt_targetPh != null) {
				txt_targetPh.Dispose ();
				txt_targetPh = null;
			}

			if (cb_ChemicalType != null) {
				cb_ChemicalType.Dispose ();
				cb_ChemicalType = null;
			}
		}
	}
}
