/*
 * Provides a side menu of clickable labels for design options in a project window. Initialization
 * paints a light gray layer background, and AwakeFromNib subscribes ten labels' mousedown events
 * to the action handlers. Most handlers forward to the ucProjectController stored by setParent,
 * which must be called before any click. setLangNode relabels the items from an XML language node,
 * and the spec-table item opens its own modal window instead of going through the parent.
 */
#region Using Directives

using System;
using System.Linq;
using AppKit;
using CoreGraphics;
using Foundation;

#endregion

using System;
using System.Linq;
using System.Xml;

using AppKit;
using Foundation;

using QuasaNor;

namespace QuasaNor
{
	public partial class ucMenu_DesignTool : NSView
	{
       /// <summary>
       /// Parent project controller that receives every forwarded menu action except the spec
       /// table. It stays null until setParent runs, so a click before then throws
       /// NullReferenceException.
       /// </summary>
       private ucProjectController _parent;
       /// <summary>
       /// Created along with the view, then replaced by a fresh controller on each spec-table
       /// click.
       /// </summary>
       private frm_specSheetController frmspec = new frm_specSheetController();
		#region Constructors

		// Called when created from unmanaged code
		public ucMenu_DesignTool(IntPtr handle) : base(handle)
		{
			Initialize();
		}
        
		// Called when created directly from a XIB file
		[Export("initWithCoder:")]
		public ucMenu_DesignTool(NSCoder coder) : base(coder)
		{
			Initialize();
		}
        
		// Shared initialization code
		void Initialize()
		{
            // 240 of 255 on every channel gives a light gray.
            setBackgroupd(240, 240, 240);
        }
		#endregion
		
        /// <summary>
        /// Takes channels in the 0–255 range and divides each by 255, because NSColor.FromRgb
        /// expects values from 0 to 1; for example, 240 becomes about 0.941.
        /// </summary>
        void setBackgroupd(nfloat _r, nfloat _g, nfloat _b) {
            // Turning on WantsLayer gives the view a backing layer, so Layer is non-null when the
            // color is set below.
            WantsLayer = true;
        
            nfloat _r1 = _r / 255;
            nfloat _g1 = _g / 255;
            nfloat _b1 = _b / 255;
            try
            {
                Layer.BackgroundColor = NSColor.FromRgb(_r1, _g1, _b1).CGColor;   
            }
            catch (Exception e)
            {
                // A failure is only logged and the default background stays, so construction still
                // completes.
                Console.WriteLine("color error:" + e.Message);
            }
        }
        
		/// <summary>
		/// Passes each label outlet, the node and that label's language key to
		/// LanguageSupporter.changeText.
		/// </summary>
		public void setLangNode(XmlNode node) {

            LanguageSupporter.changeText(lblERD            , node, "Main_Tab_Design_EnergyRecoveryDevice");
            LanguageSupporter.changeText(lblSpec           , node, "Main_Tab_Design_ElementSpecTable");
            LanguageSupporter.changeText(lblSplit          , node, "Main_Tab_Design_Split");
            LanguageSupporter.changeText(lblBypass         , node, "Main_Tab_Design_PermeateBypass");
            LanguageSupporter.changeText(lblBackPressure   , node, "Main_Tab_Design_PermeateBackPressure");
            LanguageSupporter.changeText(lblCaseAs         , node, "Main_Tab_Design_SaveCaseAs");
            LanguageSupporter.changeText(lblBoostPressure  , node, "Main_Tab_Design_BoostPressure");
            LanguageSupporter.changeText(lblRecirculation  , node, "Main_Tab_Design_Recirculation");
            LanguageSupporter.changeText(lblRawwaterBlending, node, "Main_Tab_Design_RawWaterBlending");
            LanguageSupporter.changeText(lblChemical       , node, "Main_Tab_Design_ChemicalInjection");
            LanguageSupporter.changeText(_lblInterstagePressureLoss, node, "Main_Tab_Design_InterStagePressureLoss");

		}

        public override void AwakeFromNib() {
            base.AwakeFromNib();
            // Subscribed here rather than in Initialize, because outlets are connected only after
            // the nib has loaded.
            lblChemical.mousedown        += btnChemicalClicked;
            lblERD.mousedown             += btnERDClicked;
            lblSpec.mousedown            += btnSpecClicked;
            lblSplit.mousedown           += btnSplitClicked;
            lblBypass.mousedown          += btnBypassClicked;
            lblCaseAs.mousedown          += btnCaseAsClicked;
            lblRecirculation.mousedown   += btnRecirculationClicked;
            lblBackPressure.mousedown    += btnBackPressureClicked;
            lblBoostPressure.mousedown   += btnBoostPressureClicked;
            lblRawwaterBlending.mousedown += btnRawwaterBlendingClicked;
              
        }

        
        public void setParent(ucProjectController p) {
            _parent = p;
        }
        
		#region -> btn Events <-

		partial void btnBackPressureClicked(NSObject sender) {
           _parent.blink_backPressure();
		}

        partial void btnBoostPressureClicked(NSObject sender) {
           _parent.blink_boostPressure();
        }

        partial void btnBypassClicked(NSObject sender) {
           _parent.blink_split();
        }

        partial void btnCaseAsClicked(NSObject sender) {
            _parent.CaseAs();
        }
   

        partial void btnChemicalClicked(NSObject sender) {
            _parent.blink_chemicalInjection();
        }


        partial void btnERDClicked(NSObject sender) {
            _parent.showERDwindow();
        }


        partial void btnInterStagePressureLoss(NSObject sender)
        {
			// Forwards with a null sender, so both actions open the same window.
			btnInterstagePressureLossClicked(null);
        }


        partial void btnInterstagePressureLossClicked(NSObject sender) {
            _parent.InterStagePressureLossWindow();
        }
    
        partial void btnRawwaterBlendingClicked(NSObject sender) {
            _parent.showRawWater();
        }
    
        partial void btnRecirculationClicked(NSObject sender) {
            _parent.blink_recirculation();
        }

        partial void btnSpecClicked(NSObject sender) {
            // A new controller on each click loads a fresh window from its nib.
            frmspec = new frm_specSheetController();

            // Blocks in a modal session until that window's modal loop is stopped.
            NSApplication.SharedApplication.RunModalForWindow(frmspec.Window);                
        }

        partial void btnSplitClicked(NSObject sender) {
            _parent.blink_split();
        }
		#endregion
	}
}
