/*
 * Builds the design tab's menu panel: a view whose labels and buttons forward clicks to methods on
 * the owning ucProjectController, except the element spec entries, which open a spec window
 * themselves. Two routes lead to the same targets: bobsLabel mousedown events hooked in
 * AwakeFromNib, and storyboard actions implemented as partial methods. setParent must run before
 * any click, because every forwarding handler dereferences _parent. setLangNode relabels the text
 * from a language XML node, and both constructors paint a light grey layer background.
 */
using System;
using System.Xml;
using AppKit;
using Foundation;
using QuasaNor;
using SoltaVo;

namespace QuasaNor
{
	[Register ("ucMenu_Design")]
	public partial class ucMenu_Design : NSView
	{
		/// <summary>
		/// Owner that receives the forwarded clicks; it is null until setParent runs, so a
		/// forwarding click before then throws NullReferenceException.
		/// </summary>
		private ucProjectController _parent;
        /// <summary>
        /// Created when the view is constructed, then replaced by a new controller on every spec
        /// click, so it holds the most recently opened spec window.
        /// </summary>
        private frm_specSheetController frmspec = new frm_specSheetController();

        /// <summary>
        /// Matches the bobsLabel mousedown event signature; the clicked label is passed in but not
        /// read here or in the sibling handlers.
        /// </summary>
        private void LblRawWaterBlending_Mousedown(bobsLabel textField)
		{
			this._parent.showRawWater();
		}
		private void LblBoostPressure_Mousedown(bobsLabel textField)
		{
			this._parent.blink_boostPressure();

		}
		private void LblBackPressure_Mousedown(bobsLabel textField)
		{
			this._parent.blink_backPressure();

		}
		private void LblRecirculation_Mousedown(bobsLabel textField)
		{
			this._parent.blink_recirculation();
		}
		private void LblCaseAs_Mousedown(bobsLabel textField)
		{
			this._parent.CaseAs();
		}
		private void LblByPass_Mousedown(bobsLabel textField)
		{
			this._parent.blink_split();
		}
		private void LblSplit_Mousedown(bobsLabel textField)
		{
			this._parent.blink_split();
		}
		private void LblSpec_Mousedown(bobsLabel textField)
		{
            // A new controller is built per click, and RunModalForWindow blocks this handler until
            // the window's modal session ends.
            frmspec = new frm_specSheetController();
            NSApplication.SharedApplication.RunModalForWindow(frmspec.Window);
		}
		private void LblERD_Mousedown(bobsLabel textField)
		{
			this._parent.showERDwindow();
		}
		private void LblChemicalInjection_Mousedown(bobsLabel textField)
		{
			this._parent.blink_chemicalInjection();
		}
		private void LblConfiguration_Mousedown(bobsLabel textField)
		{
			this._parent.showConfigurationWindow();
		}
		private void LblIonComposition_Mousedown(bobsLabel textField)
		{
			this._parent.showFeedWaterConditionWindow();
		}
		private void LblFeedWaterCondiiton_Mousedown(bobsLabel textField)
		{
			this._parent.showDesignCondition();
		}
		private void LblDesignWizard_Mousedown(bobsLabel textField)
		{
			this._parent.showWizardform();
		}

		#region Constructors

		// Called when created from unmanaged code
		public ucMenu_Design (IntPtr handle) : base (handle)
		{
			Initialize ();
		}
		
		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public ucMenu_Design (NSCoder coder) : base (coder)
		{
			Initialize ();
		}
		
		// Shared initialization code
		void Initialize ()
		{

			// 240 on each channel gives the light grey background.
			this.setBackgroupd(240,240,240);
		}


		/// <summary>
		/// Takes channels in the 0–255 range and converts them to the 0–1 range that
		/// NSColor.FromRgb expects.
		/// </summary>
		private void setBackgroupd(nfloat _r, nfloat _g, nfloat _b)
		{
			// Making the view layer-backed gives it a Layer, so BackgroundColor can be set on it
			// below.
			this.WantsLayer = true;

            // The division is done in nfloat, not integer arithmetic, so 240 / 255 gives about
            // 0.941 rather than 0.
            nfloat r = _r / 255;
            nfloat g = _g / 255;
            nfloat b = _b / 255;
			// Any exception here is only logged to the console, and construction continues with
			// the default background.
			try
			{
                this.Layer.BackgroundColor = NSColor.FromRgb(r, g, b).CGColor;
			}
			catch (Exception e)
			{
				Console.WriteLine("color error:"+e.Message);
			}
            
		}
		#endregion

		/// <summary>
		/// Each call hands one label, the node and a key to LanguageSupporter.changeText; all
		/// fourteen keys share the Main_Tab_Design_ prefix, and no button text is changed here.
		/// </summary>
		public void setLangNode(XmlNode node)
		{
            LanguageSupporter.changeText(this.lblDesignWizard, node, "Main_Tab_Design_DesignWizard");
            LanguageSupporter.changeText(this.lblERD, node, "Main_Tab_Design_EnergyRecoveryDevice");
            LanguageSupporter.changeText(this.lblSpec, node, "Main_Tab_Design_ElementSpecTable");
            LanguageSupporter.changeText(this.lblSplit, node, "Main_Tab_Design_Split");
            LanguageSupporter.changeText(this.lblByPass, node, "Main_Tab_Design_PermeateBypass");
            LanguageSupporter.changeText(this.lblBackPressure, node, "Main_Tab_Design_PermeateBackPressure");
            LanguageSupporter.changeText(this.lblCaseAs, node, "Main_Tab_Design_SaveCaseAs");
            LanguageSupporter.changeText(this.lblBoostPressure, node, "Main_Tab_Design_BoostPressure");
            LanguageSupporter.changeText(this.lblConfiguration, node, "Main_Tab_Design_SystemConfiguration");
            LanguageSupporter.changeText(this.lblRecirculation, node, "Main_Tab_Design_Recirculation");
            LanguageSupporter.changeText(this.lblIonComposition, node, "Main_Tab_Design_IonComposition");
            LanguageSupporter.changeText(this.lblRawWaterBlending, node, "Main_Tab_Design_RawWaterBlending");
            LanguageSupporter.changeText(this.lblChemicalInjection, node, "Main_Tab_Design_ChemicalInjection");
            LanguageSupporter.changeText(this.lblFeedWaterCondiiton, node, "Main_Tab_Design_FeedWaterCondition");
		}
		/// <summary>
		/// Outlets are connected by the time AwakeFromNib runs, so the label events are hooked
		/// here; in the constructors the outlets would still be null.
		/// </summary>
		public override void AwakeFromNib()
		{
			base.AwakeFromNib();


			this.lblDesignWizard.mousedown += LblDesignWizard_Mousedown;
			this.lblFeedWaterCondiiton.mousedown += LblFeedWaterCondiiton_Mousedown;
			this.lblIonComposition.mousedown += LblIonComposition_Mousedown;
			this.lblConfiguration.mousedown += LblConfiguration_Mousedown;
			this.lblChemicalInjection.mousedown += LblChemicalInjection_Mousedown;
			this.lblERD.mousedown += LblERD_Mousedown;
			this.lblSpec.mousedown += LblSpec_Mousedown;
			this.lblSplit.mousedown += LblSplit_Mousedown;	
			this.lblByPass.mousedown += LblByPass_Mousedown;
			this.lblCaseAs.mousedown += LblCaseAs_Mousedown;
			this.lblRecirculation.mousedown += LblRecirculation_Mousedown;
			this.lblBackPressure.mousedown += LblBackPressure_Mousedown;
			this.lblBoostPressure.mousedown += LblBoostPressure_Mousedown;
			this.lblRawWaterBlending.mousedown += LblRawWaterBlending_Mousedown;
            // The feed-water button is the only control given hover handlers.
            this.btnFeedWaterCondition.mouseentered += BtnFeedWaterCondition_Mouseentered;
            this.btnFeedWaterCondition.mouseexited += BtnFeedWaterCondition_Mouseexited;
		}

        void BtnFeedWaterCondition_Mouseexited(bobsButton btn)
        {
            // Writes a line to the console every time the pointer leaves the button.
            Console.WriteLine("exited");
        }
        void BtnFeedWaterCondition_Mouseentered(bobsButton btn)
        {
        }
        public void setParent(ucProjectController p)
		{
			this._parent = p;
		}

		/// <summary>
		/// These storyboard actions reach the same _parent methods as the label handlers above, so
		/// changing a target means changing it in both places.
		/// </summary>
		partial void backPressure_Clicked (NSObject sender)
		{
			this._parent.blink_backPressure();
		}

		partial void boostPressure_Clicked (NSObject sender)
		{
			this._parent.blink_boostPressure();
		}

		partial void btnConfigurationClicked (NSObject sender)
		{
			this._parent.showConfigurationWindow();
		}

		partial void btnFeedWaterCondiitonClicked (NSObject sender)
		{
			this._parent.showDesignCondition();
		}

		partial void btnIonCompositionClicked (NSObject sender)
		{
			this._parent.showFeedWaterConditionWindow();
		}

		partial void bypass_clicked (NSObject sender)
		{
			this._parent.blink_split();
		}

		partial void caseas_clicked (NSObject sender)
		{
			this._parent.CaseAs();
		}

		partial void chemicalInjection_Clicked (NSObject sender)
		{
			this._parent.blink_chemicalInjection();
		}

		partial void erd_Clicked (NSObject sender)
		{
			this._parent.showERDwindow();
		}

		partial void lblConfigurationClicked (NSObject sender)
		{
			this._parent.showConfigurationWindow();
		}

		partial void lblIonCompositionClicked (NSObject sender)
		{
			this._parent.showFeedWaterConditionWindow();
		}

		partial void rawwater_clicked (NSObject sender)
		{
			this._parent.showRawWater();
		}

		partial void recirculation_Clicked (NSObject sender)
		{
			this._parent.blink_recirculation();
		}

		/// <summary>
		/// Opens the same modal spec window as LblSpec_Mousedown and does not touch _parent, so it
		/// works even before setParent.
		/// </summary>
		partial void spec_Clicked (NSObject sender)
		{
			frmspec = new frm_specSheetController();
			NSApplication.SharedApplication.RunModalForWindow(frmspec.Window);
		}

		partial void split_Clicked (NSObject sender)
		{
			this._parent.blink_split();
		}

		partial void wizard_Clicked (NSObject sender)
		{
			this._parent.showWizardform();
		}
	}
}
