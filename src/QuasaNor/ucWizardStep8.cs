/*
 * Lets the user lay out one or two passes, each with up to two stages, and each stage with a
 * vessel count and two element slots that pair a product combo box with a length field. setProject
 * keeps the project object, sets the radio and enabled state from the second pass's usePass flag,
 * and fills every control from the project's pass, stage and element lists. setProduct rebuilds
 * each combo from the JSON product file, with seawater products first and then brackish, each
 * group under a red header entry. save works the other way: it clears and rebuilds both passes'
 * stage lists from the controls, filling product details through getProductByName. setProject must
 * run before save or either radio handler, since they all index _refProject.passList[0] and [1].
 */
using System;
using System.Collections.Generic;
using System.Json;
using System.Linq;
using System.IO;
using System.Xml;
using Newtonsoft.Json;
using AppKit;
using Foundation;
using CoreAnimation;
using CoreGraphics;
using SoltaVo;

namespace QuasaNor
{
    public partial class ucWizardStep8 : NSView
    {
        /// <summary>
        /// Only read by getProductByName, which takes the product list from this controller's
        /// project.
        /// </summary>
        ucProjectController _parent;
        /// <summary>
        /// The project being edited, stored by setProject; loading reads it and save changes it in
        /// place, so anyone holding the same object sees the changes.
        /// </summary>
        SoltaVo.Project _refProject;
        #region --------------------- Language ----------------

        /// <summary>
        /// Each changeText call pairs a control with a key under node. Afterwards the combo
        /// placeholder is read from a separate XML file; if that file is absent, _selectProduct
        /// keeps its current value.
        /// </summary>
        public void setLanguageNode(XmlNode node)
        {

            LanguageSupporter.changeText(lbl_title, node, "DesignWizard_7thTab_Title");
            LanguageSupporter.changeText(lbl_passNstage, node, "DesignWizard_7thTab_Subtitle");
            LanguageSupporter.changeText(lbl_text, node, "DesignWizard_7thTab_Subtitle_Explanation");

            LanguageSupporter.changeText(radio_1stPass, node, "DesignWizard_7thTab_1stPass_Title");
            LanguageSupporter.changeText(lbl_1stPass1stStage, node, "DesignWizard_7thTab_1stPass_1stStage_Title");
            LanguageSupporter.changeText(lbl_1stPass1stStagePv, node, "DesignWizard_7thTab_1stPass_1stStage_PressureVesselNumber");
            LanguageSupporter.changeText(lbl_1stPass1stStageLength, node, "DesignWizard_7thTab_1stPass_1stStage_ElementLength");
            LanguageSupporter.changeText(lbl_1stPass1stStageElement, node, "DesignWizard_7thTab_1stPass_1stStage_ElementType");

            LanguageSupporter.changeText(lbl_1stPass2ndStage, node, "DesignWizard_7thTab_1stPass_2ndStage_Title");
            LanguageSupporter.changeText(lbl_1stPass2ndStagePv, node, "DesignWizard_7thTab_1stPass_2ndStage_PressureVesselNumber");
            LanguageSupporter.changeText(lbl_1stPass2ndStageLength, node, "DesignWizard_7thTab_1stPass_2ndStage_ElementLength");
            LanguageSupporter.changeText(lbl_1stPass2ndStageElement, node, "DesignWizard_7thTab_1stPass_2ndStage_ElementType");

            LanguageSupporter.changeText(radio_2ndPass, node, "DesignWizard_7thTab_2ndPass_Title");
            LanguageSupporter.changeText(lbl_2ndPass1stStage, node, "DesignWizard_7thTab_2ndPass_1stStage_Title");
            LanguageSupporter.changeText(lbl_2ndPass1stStagePv, node, "DesignWizard_7thTab_2ndPass_1stStage_PressureVesselNumber");
            LanguageSupporter.changeText(lbl_2ndPass1stStageLength, node, "DesignWizard_7thTab_2ndPass_1stStage_ElementLength");
            LanguageSupporter.changeText(lbl_2ndPass1stStageElement, node, "DesignWizard_7thTab_2ndPass_1stStage_ElementType");

            LanguageSupporter.changeText(lbl_2ndPass2ndStage, node, "DesignWizard_7thTab_2ndPass_2ndStage_Title");
            LanguageSupporter.changeText(lbl_2ndPass2ndStagePv, node, "DesignWizard_7thTab_2ndPass_2ndStage_PressureVesselNumber");
            LanguageSupporter.changeText(lbl_2ndPass2ndStageLength, node, "DesignWizard_7thTab_2ndPass_2ndStage_ElementLength");
            LanguageSupporter.changeText(lbl_2ndPass2ndStageElement, node, "DesignWizard_7thTab_2ndPass_2ndStage_ElementType");

            // The placeholder is copied into a combo only when setProduct runs, so combos filled
            // before this method keep the older text.
            String oConstantsPath = Application.StartupPath + "/lang/default/ComboboxTitles.xml";
            if (File.Exists(oConstantsPath))
            {
                XmlDocument oDoc = new XmlDocument();
                oDoc.Load(oConstantsPath);

                XmlNode oLanNode =oDoc.SelectSingleNode("lanStrings/lang");
                _selectProduct = new NSString(oLanNode.Attributes["SelectProduct"].Value.ToString());
            }
        }

		#endregion

		/// <summary>
		/// Always item 0 of every product combo, so save treats a SelectedIndex of 0 as "no product
		/// chosen".
		/// </summary>
		NSString _selectProduct = new NSString();
		/// <summary>
		/// Removing "MonoBundle/" from the base directory points the path at the bundle's Resources
		/// folder; loadProductList reads the file as JSON text.
		/// </summary>
		string _productListBin = AppDomain.CurrentDomain.BaseDirectory.Replace("MonoBundle/", "") + "/Resources/data/product.bin";
		#region Constructors

		// Called when created from unmanaged code
		public ucWizardStep8(IntPtr handle) : base (handle)
		{
			Initialize ();
		}
		
		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public ucWizardStep8(NSCoder coder) : base (coder)
		{
			Initialize ();
		}
		
		// Shared initialization code
		void Initialize ()
		{
		}
		
		#endregion
		#region --------------------- Method ---------------------
		/// <summary>
		/// Vessel counts and lengths start at 0 until a project is loaded.
		/// </summary>
		public override void AwakeFromNib()
		{
			txt_1st1stpv.DoubleValue = 0;
			txt_1st2ndpv.DoubleValue = 0;
			txt_2nd1stpv.DoubleValue = 0;
			txt_2nd2ndpv.DoubleValue = 0;
			txt_1st1stLength1.DoubleValue = 0;
			txt_1st1stLength2.DoubleValue = 0;
			txt_1st2ndLength1.DoubleValue = 0;
			txt_1st2ndLength2.DoubleValue = 0;
			txt_2nd1stLength1.DoubleValue = 0;
			txt_2nd1stLength2.DoubleValue = 0;
			txt_2nd2ndLength1.DoubleValue = 0;
			txt_2nd2ndLength2.DoubleValue = 0;
		}

		internal void setParent(ucProjectController p)
		{
			_parent = p;
		}

		/// <summary>
		/// The ref parameter is only copied into the field. When the second pass is unused, the
		/// first-pass radio is on, the first-pass controls are enabled and the second-pass ones
		/// disabled. Otherwise only the second-pass radio and controls change, and the first-pass
		/// controls keep their enabled state. passList must hold at least two passes.
		/// </summary>
		internal void setProject(ref SoltaVo.Project newProject)
		{
			_refProject = newProject;
			if (_refProject.passList[1].usePass == false)
			{
				radio_1stPass.State = NSCellStateValue.On;
				radio_2ndPass.State = NSCellStateValue.Off;

				txt_1st1stpv.Enabled = true;
				txt_1st2ndpv.Enabled = true;
				txt_1st1stLength1.Enabled = true;
				txt_1st1stLength2.Enabled = true;
				txt_1st2ndLength1.Enabled = true;
				txt_1st2ndLength2.Enabled = true;

				cb_1st1st1.Enabled = true;
				cb_1st1st2.Enabled = true;
				cb_1st2nd1.Enabled = true;
				cb_1st2nd2.Enabled = true;

				txt_2nd1stpv.Enabled = false;
				txt_2nd2ndpv.Enabled = false;
				txt_2nd1stLength1.Enabled = false;
				txt_2nd1stLength2.Enabled = false;
				txt_2nd2ndLength1.Enabled = false;
				txt_2nd2ndLength2.Enabled = false;

				cb_2nd1st1.Enabled = false;
				cb_2nd1st2.Enabled = false;
				cb_2nd2nd1.Enabled = false;
				cb_2nd2nd2.Enabled = false;
			}
			else
			{
				radio_1stPass.State = NSCellStateValue.Off;
				radio_2ndPass.State = NSCellStateValue.On;
				
				txt_2nd1stpv.Enabled = true;
				txt_2nd2ndpv.Enabled = true;
				txt_2nd1stLength1.Enabled = true;
				txt_2nd1stLength2.Enabled = true;
				txt_2nd2ndLength1.Enabled = true;
				txt_2nd2ndLength2.Enabled = true;
				
				cb_2nd1st1.Enabled = true;
				cb_2nd1st2.Enabled = true;
				cb_2nd2nd1.Enabled = true;
				cb_2nd2nd2.Enabled = true;
			}

			// Runs after the radio setup, so every control, enabled or not, shows the project's
			// values.
			loadProductListCombobox();
		}

		/// <summary>
		/// Pass 1, stage 1, element 1 is read without a guard, so that slot must exist. Every other
		/// slot sits in its own try: a missing stage or element throws, and the catch only resets
		/// the combo. The matching vessel and length fields keep whatever they showed before. Each
		/// setProduct call reads the product file again, so one load means eight reads.
		/// </summary>
		public void loadProductListCombobox()
		{
			setProduct(cb_1st1st1, _refProject.passList[0].StageList[0].ElementList[0].ProductName);
			txt_1st1stpv.DoubleValue = _refProject.passList[0].StageList[0].NumberOfVessels;
			txt_1st1stLength1.DoubleValue = _refProject.passList[0].StageList[0].ElementList[0].Length;
			// Example: if stage 1 of pass 1 holds one element, ElementList[1] is out of range, so
			// cb_1st1st2 gets the placeholder and txt_1st1stLength2 keeps its old value.
			try
			{
				setProduct(cb_1st1st2, _refProject.passList[0].StageList[0].ElementList[1].ProductName);
				txt_1st1stLength2.DoubleValue = _refProject.passList[0].StageList[0].ElementList[1].Length;
			}
			catch
			{
				setProduct(cb_1st1st2, String.Empty);
			}
			// If StageList[1] is missing, the exception comes from building the setProduct
			// argument, before the vessel count is touched.
			try
			{
				setProduct(cb_1st2nd1, _refProject.passList[0].StageList[1].ElementList[0].ProductName);
				txt_1st2ndpv.DoubleValue = _refProject.passList[0].StageList[1].NumberOfVessels;
				txt_1st2ndLength1.DoubleValue = _refProject.passList[0].StageList[1].ElementList[0].Length;
			}
			catch
			{
				setProduct(cb_1st2nd1, String.Empty);
			}

			try
			{
				setProduct(cb_1st2nd2, _refProject.passList[0].StageList[1].ElementList[1].ProductName);
				txt_1st2ndLength2.DoubleValue = _refProject.passList[0].StageList[1].ElementList[1].Length;
			}

			catch
			{
				setProduct(cb_1st2nd2, String.Empty);
			}

			try
			{
				setProduct(cb_2nd1st1, _refProject.passList[1].StageList[0].ElementList[0].ProductName);
				txt_2nd1stpv.DoubleValue = _refProject.passList[1].StageList[0].NumberOfVessels;
				txt_2nd1stLength1.DoubleValue = _refProject.passList[1].StageList[0].ElementList[0].Length;
			}
			catch
			{
				setProduct(cb_2nd1st1, String.Empty);
			}
			try
			{
				setProduct(cb_2nd1st2, _refProject.passList[1].StageList[0].ElementList[1].ProductName);
				txt_2nd1stLength2.DoubleValue = _refProject.passList[1].StageList[0].ElementList[1].Length;
			}
			catch
			{
				setProduct(cb_2nd1st2, String.Empty);
			}
			try
			{
				setProduct(cb_2nd2nd1, _refProject.passList[1].StageList[1].ElementList[0].ProductName);
				txt_2nd2ndpv.DoubleValue = _refProject.passList[1].StageList[1].NumberOfVessels;
				txt_2nd2ndLength1.DoubleValue = _refProject.passList[1].StageList[1].ElementList[0].Length;
			}
			catch
			{
				setProduct(cb_2nd2nd1, String.Empty);
			}

			try
			{
				setProduct(cb_2nd2nd2, _refProject.passList[1].StageList[1].ElementList[1].ProductName);
				txt_2nd2ndLength2.DoubleValue = _refProject.passList[1].StageList[1].ElementList[1].Length;
			}
			catch
			{
				setProduct(cb_2nd2nd2, String.Empty);
			}
		}

		/// <summary>
		/// Items are placeholder, seawater header, seawater products, brackish header, brackish
		/// products. nIndex follows the position of each added item, so nCurrentIndex is the
		/// position of the matching product. Example with three seawater products: the header is at
		/// 1, the products at 2 to 4, the brackish header at 5 and the first brackish product at 6.
		/// If no name matches, 0 (the placeholder) is selected; if a name appears twice, the later
		/// position wins. An empty name picks a product only if one has an empty name.
		/// </summary>
		private void setProduct(NSComboBox comboName, string name)
		{
			comboName.RemoveAll();
			int nIndex = 0;
			int nCurrentIndex = 0;

			comboName.Add(_selectProduct);

			List<products> buf = new List<products>();
			buf = loadProductList();
			// The freshly read list replaces the project's editProductList on every call.
			_refProject.editProductList = buf;
			// Now 1, the position of the seawater header added below.
			nIndex++;

			NSMutableAttributedString strAttr1 = new NSMutableAttributedString(new NSString("Seawater RO Elements"));

			// 20 is the length of the header text, so the red colour covers all of it; a range
			// longer than the text would make AddAttribute throw.
			NSRange range = new NSRange(0, 20);

			strAttr1.AddAttribute(NSStringAttributeKey.ForegroundColor, NSColor.Red, range);

			strAttr1.EndEditing();
			
			comboName.Add(strAttr1);
			// get seawater
			foreach (var i in buf.Where(x => x.waterType == WaterType.SeaWater))
			{
				nIndex++;
				comboName.Add(new NSString((string)i.productsName));
				if (name == i.productsName)
				{
					nCurrentIndex = nIndex;
				}
			}

			// Position of the brackish header.
			nIndex++;

			NSMutableAttributedString strAttr2 = new NSMutableAttributedString(new NSAttributedString("Brackish RO Elements"));

			// Also 20, the length of "Brackish RO Elements".
			NSRange range2 = new NSRange(0, 20);

			strAttr2.AddAttribute(NSStringAttributeKey.ForegroundColor, NSColor.Red, range2);

			strAttr2.EndEditing();

			comboName.Add(strAttr2);

			// get brackish
			foreach (var i in buf.Where(x => x.waterType == WaterType.BrackishWater))
			{
				nIndex++;
				comboName.Add(new NSString((string)i.productsName));
				if (name == i.productsName)
				{
					nCurrentIndex= nIndex;
				}
			}
			Console.WriteLine("combo name:" + name +"/index:" + nCurrentIndex.ToString());
			comboName.SelectItem(0);
			// Selects the placeholder first and then the matched position; with no match both
			// calls select 0.
			comboName.SelectItem(nCurrentIndex);
		}

		/// <summary>
		/// Reads the whole file as text and deserializes it as a JSON array of products.
		/// </summary>
		List<products> loadProductList()
		{
			string body = File.ReadAllText(_productListBin);
			List<products> product = JsonConvert.DeserializeObject<List<products>>(body);
			return product;
		}

		/// <summary>
		/// Returns the first product whose name matches exactly. Any exception is swallowed,
		/// including First finding no match or _parent being unset. In that case a new products
		/// with default fields is returned, so save writes default number, rejection and size.
		/// </summary>
		products getProductByName(string name)
		{
			try
			{
				return _parent._Project.editProductList.Where(p => p.productsName == name).First();
			}
			catch
			{

			}

			return new products();
		}

		/// <summary>
		/// Both passes are first reduced to one stage holding one blank element, so the index
		/// writes below have a target. A slot left on the placeholder stays that blank element with
		/// no length written. The second pass is marked unused and only marked used again when its
		/// radio is on.
		/// </summary>
		internal void save()
		{
			_refProject.passList[0].StageList.Clear();
			SoltaVo.CStage fStage = new SoltaVo.CStage();
			SoltaVo.CProduct fElement = new SoltaVo.CProduct();
			fStage.ElementList.Add(fElement);
			_refProject.passList[0].StageList.Add(fStage);

			_refProject.passList[1].usePass = false;
			_refProject.passList[1].StageList.Clear();
			SoltaVo.CStage bStage = new SoltaVo.CStage();
			SoltaVo.CProduct bElement = new SoltaVo.CProduct();
			bStage.ElementList.Add(bElement);
			_refProject.passList[1].StageList.Add(bStage);

			// Parsing DoubleValue's string only accepts whole values: 3.0 prints as "3" and parses
			// to 3, but 2.5 prints as "2.5" and Int32.Parse throws FormatException.
			_refProject.passList[0].StageList[0].NumberOfVessels = Int32.Parse(txt_1st1stpv.DoubleValue.ToString());
			if (cb_1st1st1.SelectedIndex > 0)
			{
				products item = getProductByName(cb_1st1st1.SelectedValue.ToString());
				_refProject.passList[0].StageList[0].ElementList[0].ProductNumebr = item.No;
				_refProject.passList[0].StageList[0].ElementList[0].ProductName = cb_1st1st1.SelectedValue.ToString();
				_refProject.passList[0].StageList[0].ElementList[0].Length = Int32.Parse(txt_1st1stLength1.DoubleValue.ToString());
				_refProject.passList[0].StageList[0].ElementList[0].Rejection_percent = item.rejection;
				_refProject.passList[0].StageList[0].ElementList[0].ElementSize = item.elementSize;
			}
			// The second element is appended only when chosen, so this stage ends up with one or
			// two elements.
			if (cb_1st1st2.SelectedIndex > 0)
			{
				SoltaVo.CProduct tmp = new SoltaVo.CProduct();
				products item = getProductByName(cb_1st1st2.SelectedValue.ToString());
				tmp.ProductNumebr = item.No;
				tmp.ProductName = cb_1st1st2.SelectedValue.ToString();
				tmp.Length = Int32.Parse(txt_1st1stLength2.DoubleValue.ToString());
				tmp.Rejection_percent = item.rejection;
				tmp.ElementSize = item.elementSize;
				_refProject.passList[0].StageList[0].ElementList.Add(tmp);
			}
			// The second stage is created when either of its slots holds a product. Its first
			// element is always added, even when only slot 2 is chosen. Example: only cb_1st2nd2
			// set gives ElementList = [blank, chosen product].
			if ((cb_1st2nd1.SelectedIndex > 0) || (cb_1st2nd2.SelectedIndex > 0))
			{
				SoltaVo.CStage tmpStage = new SoltaVo.CStage();

				_refProject.passList[0].StageList.Add(tmpStage);

				_refProject.passList[0].StageList[1].NumberOfVessels = Int32.Parse(txt_1st2ndpv.DoubleValue.ToString());

				SoltaVo.CProduct fstPositionElement = new SoltaVo.CProduct();
				_refProject.passList[0].StageList[1].ElementList.Add(fstPositionElement);
				if (cb_1st2nd1.SelectedIndex > 0)
				{
					products item = getProductByName(cb_1st2nd1.SelectedValue.ToString());
					fstPositionElement.ProductNumebr = item.No;
					fstPositionElement.ProductName = cb_1st2nd1.SelectedValue.ToString();
					fstPositionElement.Length = Int32.Parse(txt_1st2ndLength1.DoubleValue.ToString());
					fstPositionElement.Rejection_percent = item.rejection;
					fstPositionElement.ElementSize = item.elementSize;
				}
				if (cb_1st2nd2.SelectedIndex > 0)
				{
					SoltaVo.CProduct sndPositionElement = new SoltaVo.CProduct();
					products item = getProductByName(cb_1st2nd2.SelectedValue.ToString());
					sndPositionElement.ProductNumebr = item.No;
					sndPositionElement.ProductName = cb_1st2nd2.SelectedValue.ToString();
					sndPositionElement.Length = Int32.Parse(txt_1st2ndLength2.DoubleValue.ToString());
					sndPositionElement.Rejection_percent = item.rejection;
					sndPositionElement.ElementSize = item.elementSize;
					_refProject.passList[0].StageList[1].ElementList.Add(sndPositionElement);
				}

			}

			// With a single pass, the second pass stays unused, holding the blank stage and
			// element made above.
			if (radio_2ndPass.State == NSCellStateValue.Off)
			{
				return;
			}

			_refProject.passList[1].usePass = true;
			
			// Fills the blank stage created at the start of save instead of adding a new one.
			_refProject.passList[1].StageList[0].NumberOfVessels = Int32.Parse(txt_2nd1stpv.DoubleValue.ToString());
			if (cb_2nd1st1.SelectedIndex > 0)
			{
				products item = getProductByName(cb_2nd1st1.SelectedValue.ToString());
				_refProject.passList[1].StageList[0].ElementList[0].ProductNumebr = item.No;
				_refProject.passList[1].StageList[0].ElementList[0].ProductName = cb_2nd1st1.SelectedValue.ToString();
				_refProject.passList[1].StageList[0].ElementList[0].Length = Int32.Parse(txt_2nd1stLength1.DoubleValue.ToString());
				_refProject.passList[1].StageList[0].ElementList[0].Rejection_percent = item.rejection;
				_refProject.passList[1].StageList[0].ElementList[0].ElementSize = item.elementSize;
			}
			if (cb_2nd1st2.SelectedIndex > 0)
			{
				SoltaVo.CProduct tmp = new SoltaVo.CProduct();
				products item = getProductByName(cb_2nd1st2.SelectedValue.ToString());
				tmp.ProductNumebr = item.No;
				tmp.ProductName = cb_2nd1st2.SelectedValue.ToString();
				tmp.Length = Int32.Parse(txt_2nd1stLength2.DoubleValue.ToString());
				tmp.Rejection_percent = item.rejection;
				tmp.ElementSize = item.elementSize;
				_refProject.passList[1].StageList[0].ElementList.Add(tmp);
			}
			// Same rule as the first pass: either slot creates stage 2, and the first element is
			// always present.
			if ((cb_2nd2nd1.SelectedIndex > 0) || (cb_2nd2nd2.SelectedIndex > 0))
			{
				SoltaVo.CStage tmpStage = new SoltaVo.CStage();
				_refProject.passList[1].StageList.Add(tmpStage);

				_refProject.passList[1].StageList[1].NumberOfVessels = Int32.Parse(txt_2nd2ndpv.DoubleValue.ToString());

				SoltaVo.CProduct fstPositionElement = new SoltaVo.CProduct();
				_refProject.passList[1].StageList[1].ElementList.Add(fstPositionElement);
				if (cb_2nd2nd1.SelectedIndex > 0)
				{
					products item = getProductByName(cb_2nd2nd1.SelectedValue.ToString());
					fstPositionElement.ProductNumebr = item.No;
					fstPositionElement.ProductName = cb_2nd2nd1.SelectedValue.ToString();
					fstPositionElement.Length = Int32.Parse(txt_2nd2ndLength1.DoubleValue.ToString());
					fstPositionElement.Rejection_percent = item.rejection;
					fstPositionElement.ElementSize = item.elementSize;
				}
				if (cb_2nd2nd2.SelectedIndex > 0)
				{
					SoltaVo.CProduct sndPositionElement = new SoltaVo.CProduct();
					products item = getProductByName(cb_2nd2nd2.SelectedValue.ToString());
					sndPositionElement.ProductNumebr = item.No;
					sndPositionElement.ProductName = cb_2nd2nd2.SelectedValue.ToString();
					sndPositionElement.Length = Int32.Parse(txt_2nd2ndLength2.DoubleValue.ToString());
					sndPositionElement.Rejection_percent = item.rejection;
					sndPositionElement.ElementSize = item.elementSize;
					_refProject.passList[1].StageList[1].ElementList.Add(sndPositionElement);
				}

			}
		}
		#endregion

		#region -------------------- Event ----------------------

		/// <summary>
		/// Acts only when this radio turns on. It shows the radio state in a message box, switches
		/// the other radio off, enables the first-pass controls and disables the second-pass ones.
		/// It then marks the second pass unused and calls setProject, which reapplies that state
		/// and reloads every control from the project, so unsaved edits in the controls are
		/// replaced.
		/// </summary>
		partial void R1stPass_Changed(NSObject sender)
		{
			MessageBox.Show(radio_1stPass.State.ToString());
			if (radio_1stPass.State == NSCellStateValue.On)
			{
				radio_2ndPass.State = NSCellStateValue.Off;
				txt_1st1stpv.Enabled = true;
				txt_1st2ndpv.Enabled = true;
				txt_1st1stLength1.Enabled = true;
				txt_1st1stLength2.Enabled = true;
				txt_1st2ndLength1.Enabled = true;
				txt_1st2ndLength2.Enabled = true;

				cb_1st1st1.Enabled = true;
				cb_1st1st2.Enabled = true;
				cb_1st2nd1.Enabled = true;
				cb_1st2nd2.Enabled = true;

				txt_2nd1stpv.Enabled = false;
				txt_2nd2ndpv.Enabled = false;
				txt_2nd1stLength1.Enabled = false;
				txt_2nd1stLength2.Enabled = false;
				txt_2nd2ndLength1.Enabled = false;
				txt_2nd2ndLength2.Enabled = false;

				cb_2nd1st1.Enabled = false;
				cb_2nd1st2.Enabled = false;
				cb_2nd2nd1.Enabled = false;
				cb_2nd2nd2.Enabled = false;
				_refProject.passList[1].usePass = false;
				// The reload uses the project as last saved; save has not been called here.
				setProject(ref _refProject);
			}
		}

		/// <summary>
		/// Acts only when this radio turns on. It enables the second-pass controls and leaves the
		/// first-pass controls as they are. It then marks the second pass used and calls
		/// setProject, whose reload replaces any unsaved edits in the controls.
		/// </summary>
		partial void R2ndPass_Changed(NSObject sender)
		{
			if (radio_2ndPass.State == NSCellStateValue.On)
			{
				radio_1stPass.State = NSCellStateValue.Off;
				txt_2nd1stpv.Enabled = true;
				txt_2nd2ndpv.Enabled = true;
				txt_2nd1stLength1.Enabled = true;
				txt_2nd1stLength2.Enabled = true;
				txt_2nd2ndLength1.Enabled = true;
				txt_2nd2ndLength2.Enabled = true;

				cb_2nd1st1.Enabled = true;
				cb_2nd1st2.Enabled = true;
				cb_2nd2nd1.Enabled = true;
				cb_2nd2nd2.Enabled = true;
				_refProject.passList[1].usePass = true;
				setProject(ref _refProject);
			}

		}

		#endregion
    }
}
