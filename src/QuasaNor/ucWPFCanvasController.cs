/*
 * Drives a macOS canvas view that draws a diagram of up to three passes, each with eight stage
 * controllers plus tank, pump, energy-recovery, injection, split and recirculation controllers,
 * arrows and labels, all created as field initializers when the controller is built. setParent
 * must run before the canvas is used. It removes existing controls, attaches the parent project
 * controller, hands this controller to the view, and rebuilds the lookup lists that the blink
 * helpers walk. setLangNode applies localized button titles from an XML node and keeps that node.
 * A mouse click stops all four blink animations and moves focus to a spare text field.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using AppKit;
using Foundation;
using QuasaNor.WPF;

namespace QuasaNor
{
    //https://developer.xamarin.com/guides/cross-platform/macios/nsview/views/
    [Register ("ucWPFCanvasController")]
    public partial class ucWPFCanvasController : NSViewController
    {
        /// <summary>
        /// Dimensions of the enclosing scroll box, stored exactly as setScrollBoxWidth receives
        /// them.
        /// </summary>
        private double _scrollWidth;
        private double _scrollHeight;
        
        /// <summary>
        /// Stays empty until setLangNode reads the feed water title from the language node.
        /// </summary>
        private string _feedWaterTitle = string.Empty;

        private double _defaultMarginTop = 150d;
        /// <summary>
        /// Stage rows start 10 units below the default top margin (160 versus 150).
        /// </summary>
        private double allStageStartTop = 160d;

        
        
        private double pass1StartX = 350;
        /// <summary>
        /// Pass columns are 777 apart: 350 + 150 + 627 = 1127 for pass 2, and 1127 + 777 = 1904 for
        /// pass 3.
        /// </summary>
        private double pass2StartX = 1127;  //350+150(blending m)+627(1,100Line L)
        private double pass3StartX = 1904;

        private double pumpStartTop = 70;


        /// <summary>
        /// Only records the two values; there is no clamping, so zero or negative sizes are kept
        /// unchanged.
        /// </summary>
        public void setScrollBoxWidth (double scrollWidth, double scrollHeight)
        {
            _scrollWidth = scrollWidth;
            _scrollHeight = scrollHeight;
        }

        private System.Xml.XmlNode _node;
        /// <summary>
        /// Keeps the node for later lookups and retitles each diagram button from the node
        /// attribute named by its key, so the node must be set before the buttons are shown in the
        /// chosen language.
        /// </summary>
        public void setLangNode(System.Xml.XmlNode node)
        {
            _node = node;
            LanguageSupporter.changeText(this.btnRun, node, "Main_Diagram_Run");
            LanguageSupporter.changeText(btnBatchCalculation, node, "Main_Diagram_BatchCalculate");
            LanguageSupporter.changeText(btnDesignExport, node, "Main_Diagram_DesignExport");
            LanguageSupporter.changeText(btnSummary, node, "Main_Diagram_Summary");
            LanguageSupporter.changeText(btnAddPass2, node, "Main_Diagram_1stPass_AddPass2");
            LanguageSupporter.changeText(btnAddPass3, node, "Main_Diagram_1stPass_AddPass2");
                        
            // XmlAttributeCollection's string indexer returns null for an absent attribute, so the
            // node must carry this key or reading Value throws a NullReferenceException.
            _feedWaterTitle = ((System.Xml.XmlNode)_node.Attributes["Main_DesignCondition_FeedWaterInfo_Title"]).Value;
        }


        /// <summary>
        /// Plain counters: calledCount bumps drawRectCount by one per call, and setParent bumps
        /// setParentCalled, so after two setParent calls it reads 2.
        /// </summary>
        int drawRectCount = 0;
        int setParentCalled = 0;
        public void calledCount()
        {
            this.drawRectCount++;
        }

        /// <summary>
        /// Receives first responder status on every MouseDown so that focus leaves whatever control
        /// held it.
        /// </summary>
        NSTextField _focusField = new NSTextField();


        /// <summary>
        /// Every sub-controller is created once per canvas instance and reused across setParent
        /// calls, which only re-registers the same objects in the lists below.
        /// </summary>
        ucERD_isobaricController _erdIsobaric = new ucERD_isobaricController();
        ucERD_turboChargerController _erdTurboCharger = new ucERD_turboChargerController();
        ucTankController _ucTank1 = new ucTankController();
        ucTankController _ucTank2 = new ucTankController();
        ucTankController _ucTank3 = new ucTankController();
        ucPumpController _pump1 = new ucPumpController();
        ucPumpController _pump2 = new ucPumpController();
        ucPumpController _pump3 = new ucPumpController();

        /// <summary>
        /// Eight stage controllers per pass, three passes, 24 in all; setParent adds them to
        /// _stageList pass by pass in this order.
        /// </summary>
        ucStage2Controller _ucStage1_1 = new ucStage2Controller();
        ucStage2Controller _ucStage1_2 = new ucStage2Controller();
        ucStage2Controller _ucStage1_3 = new ucStage2Controller();
        ucStage2Controller _ucStage1_4 = new ucStage2Controller();
        ucStage2Controller _ucStage1_5 = new ucStage2Controller();
        ucStage2Controller _ucStage1_6 = new ucStage2Controller();
        ucStage2Controller _ucStage1_7 = new ucStage2Controller();
        ucStage2Controller _ucStage1_8 = new ucStage2Controller();

        ucStage2Controller _ucStage2_1 = new ucStage2Controller();
        ucStage2Controller _ucStage2_2 = new ucStage2Controller();
        ucStage2Controller _ucStage2_3 = new ucStage2Controller();
        ucStage2Controller _ucStage2_4 = new ucStage2Controller();
        ucStage2Controller _ucStage2_5 = new ucStage2Controller();
        ucStage2Controller _ucStage2_6 = new ucStage2Controller();
        ucStage2Controller _ucStage2_7 = new ucStage2Controller();
        ucStage2Controller _ucStage2_8 = new ucStage2Controller();

        ucStage2Controller _ucStage3_1 = new ucStage2Controller();
        ucStage2Controller _ucStage3_2 = new ucStage2Controller();
        ucStage2Controller _ucStage3_3 = new ucStage2Controller();
        ucStage2Controller _ucStage3_4 = new ucStage2Controller();
        ucStage2Controller _ucStage3_5 = new ucStage2Controller();
        ucStage2Controller _ucStage3_6 = new ucStage2Controller();
        ucStage2Controller _ucStage3_7 = new ucStage2Controller();
        ucStage2Controller _ucStage3_8 = new ucStage2Controller();

        ucReagentController _chemicalInjection1 = new ucReagentController();
        ucReagentController _chemicalInjection2 = new ucReagentController();
        ucReagentController _chemicalInjection3 = new ucReagentController();

        ucPartialSplitController _partialSplit1 = new ucPartialSplitController();
        ucPartialSplitController _partialSplit2 = new ucPartialSplitController();
        ucPartialSplitController _partialSplit3 = new ucPartialSplitController();

        ucSimpleSplitController _simpleSplit1 = new ucSimpleSplitController();
        ucSimpleSplitController _simpleSplit2 = new ucSimpleSplitController();
        ucSimpleSplitController _simpleSplit3 = new ucSimpleSplitController();

        /// <summary>
        /// The _per recirculation controllers are a second set of three, separate from the plain
        /// ones below; both sets go into _recirculationList.
        /// </summary>
        ucRecirculationController _recirculation1_per = new ucRecirculationController();
        ucRecirculationController _recirculation2_per = new ucRecirculationController();
        ucRecirculationController _recirculation3_per = new ucRecirculationController();
        
        ucRecirculationController _recirculation1 = new ucRecirculationController();
        ucRecirculationController _recirculation2 = new ucRecirculationController();
        ucRecirculationController _recirculation3 = new ucRecirculationController();

        /// <summary>
        /// Empty until setParent fills them, so blinkBoostPressure and blinkBackPressure do nothing
        /// before the first setParent call.
        /// </summary>
        List<ucStage2Controller> _stageList = new List<ucStage2Controller>();
        List<ucPartialSplitController> _partialList = new List<ucPartialSplitController>();
        List<ucSimpleSplitController> _simpleList = new List<ucSimpleSplitController>();
        List<ucRecirculationController> _recirculationList = new List<ucRecirculationController>();
        List<ucReagentController> _injectionList = new List<ucReagentController>();

        public bool _removeOK = true;

        NSObject NSWindowDidResizeNotificationObject;

        System.nfloat _concLineY1 = 0f;
        System.nfloat _concLineY2 = 0f;
        System.nfloat _concLineY3 = 0f;

        ucArrowBlueRightController pass1_rawWaterBlending = new ucArrowBlueRightController();

        /// <summary>
        /// Each pass gets the same arrow set: two rightward arrows, seven top arrows for stages 2
        /// to 8 and eight concentrate arrows for stages 1 to 8.
        /// </summary>
        ucArrowBlueRightController pass1_arrowRight1 = new ucArrowBlueRightController();
        ucArrowBlueRightController pass1_arrowRight2 = new ucArrowBlueRightController();
        ucArrowBlueTopController pass1_arrowtop_stage2 = new ucArrowBlueTopController();
        ucArrowBlueTopController pass1_arrowtop_stage3 = new ucArrowBlueTopController();
        ucArrowBlueTopController pass1_arrowtop_stage4 = new ucArrowBlueTopController();
        ucArrowBlueTopController pass1_arrowtop_stage5 = new ucArrowBlueTopController();
        ucArrowBlueTopController pass1_arrowtop_stage6 = new ucArrowBlueTopController();
        ucArrowBlueTopController pass1_arrowtop_stage7 = new ucArrowBlueTopController();
        ucArrowBlueTopController pass1_arrowtop_stage8 = new ucArrowBlueTopController();

        ucArrowYellowBottomController pass1_concArrow_stage1 = new ucArrowYellowBottomController();
        ucArrowYellowBottomController pass1_concArrow_stage2 = new ucArrowYellowBottomController();
        ucArrowYellowBottomController pass1_concArrow_stage3 = new ucArrowYellowBottomController();
        ucArrowYellowBottomController pass1_concArrow_stage4 = new ucArrowYellowBottomController();
        ucArrowYellowBottomController pass1_concArrow_stage5 = new ucArrowYellowBottomController();
        ucArrowYellowBottomController pass1_concArrow_stage6 = new ucArrowYellowBottomController();
        ucArrowYellowBottomController pass1_concArrow_stage7 = new ucArrowYellowBottomController();
        ucArrowYellowBottomController pass1_concArrow_stage8 = new ucArrowYellowBottomController();


        ucArrowBlueRightController pass2_arrowRight1 = new ucArrowBlueRightController();
        ucArrowBlueRightController pass2_arrowRight2 = new ucArrowBlueRightController();
        ucArrowBlueTopController pass2_arrowtop_stage2 = new ucArrowBlueTopController();
        ucArrowBlueTopController pass2_arrowtop_stage3 = new ucArrowBlueTopController();
        ucArrowBlueTopController pass2_arrowtop_stage4 = new ucArrowBlueTopController();
        ucArrowBlueTopController pass2_arrowtop_stage5 = new ucArrowBlueTopController();
        ucArrowBlueTopController pass2_arrowtop_stage6 = new ucArrowBlueTopController();
        ucArrowBlueTopController pass2_arrowtop_stage7 = new ucArrowBlueTopController();
        ucArrowBlueTopController pass2_arrowtop_stage8 = new ucArrowBlueTopController();

        ucArrowYellowBottomController pass2_concArrow_stage1 = new ucArrowYellowBottomController();
        ucArrowYellowBottomController pass2_concArrow_stage2 = new ucArrowYellowBottomController();
        ucArrowYellowBottomController pass2_concArrow_stage3 = new ucArrowYellowBottomController();
        ucArrowYellowBottomController pass2_concArrow_stage4 = new ucArrowYellowBottomController();
        ucArrowYellowBottomController pass2_concArrow_stage5 = new ucArrowYellowBottomController();
        ucArrowYellowBottomController pass2_concArrow_stage6 = new ucArrowYellowBottomController();
        ucArrowYellowBottomController pass2_concArrow_stage7 = new ucArrowYellowBottomController();
        ucArrowYellowBottomController pass2_concArrow_stage8 = new ucArrowYellowBottomController();


        ucArrowBlueRightController pass3_arrowRight1 = new ucArrowBlueRightController();
        ucArrowBlueRightController pass3_arrowRight2 = new ucArrowBlueRightController();
        ucArrowBlueTopController pass3_arrowtop_stage2 = new ucArrowBlueTopController();
        ucArrowBlueTopController pass3_arrowtop_stage3 = new ucArrowBlueTopController();
        ucArrowBlueTopController pass3_arrowtop_stage4 = new ucArrowBlueTopController();
        ucArrowBlueTopController pass3_arrowtop_stage5 = new ucArrowBlueTopController();
        ucArrowBlueTopController pass3_arrowtop_stage6 = new ucArrowBlueTopController();
        ucArrowBlueTopController pass3_arrowtop_stage7 = new ucArrowBlueTopController();
        ucArrowBlueTopController pass3_arrowtop_stage8 = new ucArrowBlueTopController();

        ucArrowYellowBottomController pass3_concArrow_stage1 = new ucArrowYellowBottomController();
        ucArrowYellowBottomController pass3_concArrow_stage2 = new ucArrowYellowBottomController();
        ucArrowYellowBottomController pass3_concArrow_stage3 = new ucArrowYellowBottomController();
        ucArrowYellowBottomController pass3_concArrow_stage4 = new ucArrowYellowBottomController();
        ucArrowYellowBottomController pass3_concArrow_stage5 = new ucArrowYellowBottomController();
        ucArrowYellowBottomController pass3_concArrow_stage6 = new ucArrowYellowBottomController();
        ucArrowYellowBottomController pass3_concArrow_stage7 = new ucArrowYellowBottomController();
        ucArrowYellowBottomController pass3_concArrow_stage8 = new ucArrowYellowBottomController();


        /// <summary>
        /// Pass 3 has only a recirculation label here, while passes 1 and 2 each get partial,
        /// simple and recirculation labels.
        /// </summary>
        bobsLabel lbl_RawWaterBlending = new bobsLabel();

        bobsLabel lbl_pass1_partial = new bobsLabel();
        bobsLabel lbl_pass1_simple = new bobsLabel();
        bobsLabel lbl_pass1_recir = new bobsLabel();

        bobsLabel lbl_pass2_partial = new bobsLabel();
        bobsLabel lbl_pass2_simple = new bobsLabel();
        bobsLabel lbl_pass2_recir = new bobsLabel();

        bobsLabel lbl_pass3_recir = new bobsLabel();
                
        ucArrowBlueRightController pass1_split = new ucArrowBlueRightController();
        ucArrowBlueRightController pass2_split = new ucArrowBlueRightController();


        /// <summary>
        /// Used by the Xamarin.Mac runtime when it wraps an existing native object by its handle.
        /// </summary>
        public ucWPFCanvasController(IntPtr handle) : base(handle)
        {
            Initialize();
        }

        /// <summary>
        /// Exported as the Objective-C initWithCoder: initializer, which runs when the controller
        /// is decoded from a nib.
        /// </summary>
        [Export("initWithCoder:")]
        public ucWPFCanvasController(NSCoder coder) : base(coder)
        {
            Initialize();
        }

        /// <summary>
        /// Loads the view from the nib named ucWPFCanvas in the main bundle.
        /// </summary>
        public ucWPFCanvasController() : base("ucWPFCanvas", NSBundle.MainBundle)
        {
            Initialize();
        }

        /// <summary>
        /// Shared by all three constructors, so setup placed here runs however the controller is
        /// created.
        /// </summary>
        void Initialize()
        {
        }


        /// <summary>
        /// Toggle state for the blink effects, one flag per highlighted element kind, each paired
        /// with a timer below.
        /// </summary>
        bool _blink = false;
        bool _blink_injection = false;
        bool _blink_simple = false;
        bool _blink_recirculation = false;

        NSTimer _timer_injection;
        NSTimer _timer_partial;
        NSTimer _timer_simple;
        NSTimer _timer_recirculation;

        

        /// <summary>
        /// Forwards the request to every stage view in _stageList, all 24 after setParent, so a
        /// stage that is not displayed still receives the call.
        /// </summary>
        public void blinkBoostPressure()
        {
            foreach(var e in _stageList)
            {
                e.View.blinkBoostPressure();
            }
        }

        /// <summary>
        /// Same walk as blinkBoostPressure, applied to the back pressure indicator of each stage.
        /// </summary>
        public void blinkBackPressure()
        {
            foreach (var e in _stageList)
            {
                e.View.blinkBackPressure();
            }
        }

        /// <summary>
        /// The base handler runs first, then all four blink kinds stop, so any click on the canvas
        /// clears every active highlight before focus moves.
        /// </summary>
        public override void MouseDown(NSEvent theEvent)
        {
            
            base.MouseDown(theEvent);
            blinkStopSimple();
            blinkStopPartial();
            blinkStopInjection();
            blinkStopRecirculation();

            _focusField.BecomeFirstResponder();
        }

        AppKit.NSGraphicsContext context;

        /// <summary>
        /// Delegates to the parent project controller, so setParent must have run; before that
        /// _parent is null and this call throws.
        /// </summary>
        public void SetFocus()
        {
            _parent.SetFocus();
        }

        ucProjectController _parent;
        public double _canvasHeight;

        /// <summary>
        /// Rebuilds all canvas wiring for a new parent project controller and may be called
        /// repeatedly.
        /// </summary>
        public void setParent(ucProjectController p)
        {
            // Existing controls are removed before the lists are cleared and refilled.
            removeAllControls();
            
            // Clearing first keeps repeated calls from adding the same controller twice, since the
            // same field instances are added again each time.
            _partialList.Clear();
            _simpleList.Clear();
            _recirculationList.Clear();
            _injectionList.Clear();
            _stageList.Clear();

            setParentCalled++;
            _parent = p;
            setAllParent();


            // The view receives this controller before the lists are rebuilt.
            View.setCanvasParent(this);

            // Index layout: 0 to 7 are pass 1, 8 to 15 pass 2 and 16 to 23 pass 3, so stage 2 of
            // pass 3 sits at index 8 × 2 + 1 = 17.
            _stageList.Add(this._ucStage1_1);
            _stageList.Add(this._ucStage1_2);
            _stageList.Add(this._ucStage1_3);
            _stageList.Add(this._ucStage1_4);
            _stageList.Add(this._ucStage1_5);
            _stageList.Add(this._ucStage1_6);
            _stageList.Add(this._ucStage1_7);
            _stageList.Add(this._ucStage1_8);

            _stageList.Add(this._ucStage2_1);
            _stageList.Add(this._ucStage2_2);
            _stageList.Add(this._ucStage2_3);
            _stageList.Add(this._ucStage2_4);
            _stageList.Add(this._ucStage2_5);
            _stageList.Add(this._ucStage2_6);
            _stageList.Add(this._ucStage2_7);
            _stageList.Add(this._ucStage2_8);

            _stageList.Add(this._ucStage3_1);
            _stageList.Add(this._ucStage3_2);
            _stageList.Add(this._ucStage3_3);
            _stageList.Add(this._ucStage3_4);
            _stageList.Add(this._ucStage3_5);
            _stageList.Add(this._ucStage3_6);
            _stageList.Add(this._ucStage3_7);
            _stageList.Add(this._ucStage3_8);

            _partialList.Add(this._partialSplit1);
            _partialList.Add(this._partialSplit2);
            _partialList.Add(this._partialSplit3);

            _simpleList.Add(this._simpleSplit1);
            _simpleList.Add(this._simpleSplit2);
            _simpleList.Add(this._simpleSplit3);

            // Plain recirculation controllers take indices 0 to 2 and the _per ones take 3 to 5,
            // each in pass order.
            _recirculationList.Add(this._recirculation1);
            _recirculationList.Add(this._recirculation2);
            _recirculationList.Add(this._recirculation3);
            _recirculationList.Add(this._recirculation1_per);
            _recirculationList.Add(this._recirculation2_per);
            _recirculationList.Add(this._recirculation3_per);

            // Injection controllers take indices 0 to 2 in pass order, matching the partial and
            // simple split lists.
            _injectionList.Add(this._chemicalInjection1);
            _injectionList.Add(this._chemicalInjection2);
            _injectionList.Add(this._chemicalInjection3);
        }        
    }
}
