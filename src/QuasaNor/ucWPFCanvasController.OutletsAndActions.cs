/*
 * Controller for the process canvas view. On load it adds pass 1's pump, stage and tank views and
 * pass 2's pump and stage views, then gives each a fixed size placed from the pass start fields.
 * It also hooks window resizing so the action buttons stay anchored to the right edge. Button and
 * label handlers mostly forward to _parent, which owns the project; the add-pass actions first
 * reset the second or third pass to one stage holding one product. Outlets and action selectors
 * bound to the interface file are declared here and released together.
 */
using System;

using Foundation;
using AppKit;
using CoreGraphics;
using SoltaVo;
using QuasaNor.WPF;

namespace QuasaNor
{
	public partial class ucWPFCanvasController:NSViewController
	{
		/// <summary>
		/// Matches the bobsLabel mousedown handler signature and opens the raw water view through
		/// the parent.
		/// </summary>
		private void Lbl_RawWaterBlending_mousedown(bobsLabel textField)
		{
			_parent.showRawWater();
		}

		public override void ViewDidLoad()
		{
			base.AwakeFromNib();
			// This is the size at load time, and the stage, pump and tank frames below are
			// computed from it once.
			var parentFrame = this.View.Frame;

			// AddSubview stacks later views on top, so the tank and pass 2 views draw above
			// earlier siblings where they overlap.
			this.View.AddSubview(_pump1.View);
			this.View.AddSubview(_ucStage1_1.View );
			this.View.AddSubview(_ucTank1.View );


			this.View.AddSubview(_pump2.View);
			this.View.AddSubview(_ucStage2_1.View );



			try 
			{
				// Shows the load-time size; any layout exception below is appended to this text.
				this.lblLog.Cell.Title = string.Format("width:{0},height:{1}", parentFrame.Width.ToString(), parentFrame.Height.ToString());



				// Y is measured up from the bottom, as in AppKit's default coordinates, so
				// subtracting from the height places the stage from the top. For example, a height
				// of 600 with allStageStartTop 100 and _defaultMarginTop 20 gives y = 480.
				_ucStage1_1.View.Frame = new CGRect(this.pass1StartX, parentFrame.Height - this.allStageStartTop- this._defaultMarginTop, 337, 155);


				// The pump starts 222 points left of the pass start and is 118 wide, so its right
				// edge is 104 points before the stage.
				this._pump1.View.Frame = new CGRect(this.pass1StartX - 222, parentFrame.Height - this.pumpStartTop- this._defaultMarginTop
					, 118, 111);
				// The stage spans 337 points, so the tank at +415 leaves a 78-point gap after it.
				this._ucTank1.View.Frame = new CGRect(this.pass1StartX + 415, parentFrame.Height - this.pumpStartTop- this._defaultMarginTop
					, 90, 112);

				_ucStage2_1.View.Frame = new CGRect(this.pass2StartX, parentFrame.Height - this.allStageStartTop- this._defaultMarginTop, 337, 155);

				this._pump2.View.Frame = new CGRect(this.pass2StartX - 222, parentFrame.Height - this.pumpStartTop- this._defaultMarginTop
					, 118, 111);

			}
			catch (Exception ex)
			{
				// Views placed before the failure keep their new frames, and the exception does
				// not propagate.
				this.lblLog.Cell.Title = this.lblLog.Cell.Title + ex.Message;
			}


			// A null object means the observer fires when any window resizes, not only this one.
			NSWindowDidResizeNotificationObject =  NSNotificationCenter.DefaultCenter.AddObserver(new NSString("NSWindowDidResizeNotification"), ResizeObserver , null);

			// Clicking the feed title opens the feed water window, just as the feed balloon does.
			this.lblFeedTitle.mousedown += new bobsLabel.mousedownHandler(this.LblFeedTitle_Mousedown);

		}
		/// <summary>
		/// The cast throws if the loaded view is not a ucWPFCanvas.
		/// </summary>
		public ucWPFCanvas View
		{
			get
			{ 
				return (ucWPFCanvas)base.View;
			}
		}

		/// <summary>
		/// Resets the second pass (index 1) to a single stage with one new product, turns it on,
		/// and gives it fresh recirculation, permeate split and chemical objects. It also sets the
		/// project's RawWaterBlending to 0 and then redraws through the parent. It throws if
		/// passList has fewer than two entries.
		/// </summary>
		partial void btnAddPass2_clicked(NSObject sender)
		{
			_parent._Project.passList [1].StageList.Clear ();
			CProduct product = new CProduct();
			CStage stage = new CStage ();
			stage.ElementList.Add (product);

			_parent._Project.passList [1].StageList.Add (stage);
			_parent._Project.passList [1].usePass = true;
			_parent._Project.passList [1].RecirculationInfo = new CRecirculation ();
			_parent._Project.passList [1].PermeateSplitInfo = new CPermeateSplit();
			_parent._Project.RawWaterBlending = 0;
			_parent._Project.passList [1].Chemical = new CChemical ();
			_parent.updateProjectBoxAllControls ();
		}

		/// <summary>
		/// Same reset as pass 2, applied to the third pass at index 2, so passList needs at least
		/// three entries.
		/// </summary>
		partial void btnAddPass3_clicked(NSObject sender)
		{
			_parent._Project.passList [2].StageList.Clear ();
			CProduct product = new CProduct();
			CStage stage = new CStage ();
			stage.ElementList.Add (product);

			_parent._Project.passList [2].StageList.Add (stage);
			_parent._Project.passList [2].usePass = true;
			_parent._Project.passList [2].RecirculationInfo = new CRecirculation ();
			_parent._Project.passList [2].PermeateSplitInfo = new CPermeateSplit ();
			_parent._Project.RawWaterBlending = 0;
			_parent._Project.passList [2].Chemical = new CChemical ();
			_parent.updateProjectBoxAllControls ();
		}
			
		partial void feedBaloon_clicked (NSObject sender)
		{
			this._parent.showFeedWaterConditionWindow();
		}

		/// <summary>
		/// Focus and the project box controls are refreshed first, so the run sees their current
		/// state.
		/// </summary>
		partial void btnRun_clicked (NSObject sender)
		{
			_parent.SetFocus();
			_parent.updateProjectBoxAllControls ();
			_parent.btnRunClicked();

		}
		partial void btnSummary_clicked (NSObject sender)
		{
			_parent.btnSummaryClicked ();
		}

		partial void btnBatchCalculation_clicked(NSObject sender)
		{
			_parent.btnBatchCalculationClicked ();
		}

		partial void btnDesignExport_clicked (NSObject sender)
		{
			_parent.btnDesignExportClicked();
		}

		private void LblFeedTitle_Mousedown(bobsLabel textField)
		{
			_parent.showFeedWaterConditionWindow ();
		}

		public void ReSizeControls()
		{
			this.View.setCanvasParent (this);
		}

		/// <summary>
		/// Right-anchors the four buttons to the parent view's width, keeping their sizes and
		/// btnRun's vertical position. For example, with a width of 1200 and btnRun 100 wide,
		/// btnRun's x = 1200 − 100 − 670 = 430.
		/// </summary>
		public void ResizeObserver(NSNotification notify)
		{
			CGRect parentFrame = this._parent.View.Frame;

			this.btnRun.Frame = new CGRect (parentFrame.Width - this.btnRun.Frame.Width - 670, this.btnRun.Frame.Top, this.btnRun.Frame.Width, this.btnRun.Frame.Height);
			this.btnBatchCalculation.Frame = new CGRect (parentFrame.Width - this.btnBatchCalculation.Frame.Width - 520, this.btnRun.Frame.Top, this.btnBatchCalculation.Frame.Width, this.btnBatchCalculation.Frame.Height);
			this.btnDesignExport.Frame = new CGRect (parentFrame.Width - this.btnDesignExport.Frame.Width - 370, this.btnRun.Frame.Top, this.btnDesignExport.Frame.Width, this.btnDesignExport.Frame.Height);
			this.btnSummary.Frame = new CGRect (parentFrame.Width - this.btnDesignExport.Frame.Width - 220, this.btnRun.Frame.Top, this.btnDesignExport.Frame.Width, this.btnDesignExport.Frame.Height);

		}

		/// <summary>
		/// Outlets are null until the view loads and after ReleaseDesignerOutlets runs.
		/// </summary>
		[Outlet]
		AppKit.NSButton btnAddPass2 { get; set; }

		[Outlet]
		AppKit.NSButton btnAddPass3 { get; set; }

		[Outlet]
		AppKit.NSButton btnBatchCalculation { get; set; }

		[Outlet]
		AppKit.NSButton btnDesignExport { get; set; }

		[Outlet]
		AppKit.NSButton btnRun { get; set; }

		[Outlet]
		AppKit.NSButton btnSummary { get; set; }

		[Outlet]
		AppKit.NSTextField lblFeedInfo { get; set; }

		[Outlet]
		bobsLabel lblFeedTitle { get; set; }

		[Outlet]
		AppKit.NSTextField lblLog { get; set; }

		[Outlet]
		AppKit.NSClipView scrollView1 { get; set; }

		[Action ("btnAddPass2_clicked:")]
		partial void btnAddPass2_clicked (NSObject sender);

		[Action ("btnAddPass3_clicked:")]
		partial void btnAddPass3_clicked (NSObject sender);

		[Action ("btnBatchCalculation_clicked:")]
		partial void btnBatchCalculation_clicked (NSObject sender);

		[Action ("btnDesignExport_clicked:")]
		partial void btnDesignExport_clicked (NSObject sender);

		[Action ("btnRun_clicked:")]
		partial void btnRun_clicked (NSObject sender);

		[Action ("btnSummary_clicked:")]
		partial void btnSummary_clicked (NSObject sender);

		[Action ("feedBaloon_clicked:")]
		partial void feedBaloon_clicked (NSObject sender);

		/// <summary>
		/// Each outlet is disposed and then nulled, so calling this again skips outlets that are
		/// already released.
		/// </summary>
		void ReleaseDesignerOutlets ()
		{
			if (lblFeedTitle != null) {
				lblFeedTitle.Dispose ();
				lblFeedTitle = null;
			}

			if (btnAddPass2 != null) {
				btnAddPass2.Dispose ();
				btnAddPass2 = null;
			}

			if (btnAddPass3 != null) {
				btnAddPass3.Dispose ();
				btnAddPass3 = null;
			}

			if (btnBatchCalculation != null) {
				btnBatchCalculation.Dispose ();
				btnBatchCalculation = null;
			}

			if (btnDesignExport != null) {
				btnDesignExport.Dispose ();
				btnDesignExport = null;
			}

			if (btnRun != null) {
				btnRun.Dispose ();
				btnRun = null;
			}

			if (btnSummary != null) {
				btnSummary.Dispose ();
				btnSummary = null;
			}

			if (lblFeedInfo != null) {
				lblFeedInfo.Dispose ();
				lblFeedInfo = null;
			}

			if (lblLog != null) {
				lblLog.Dispose ();
				lblLog = null;
			}

			if (scrollView1 != null) {
				scrollView1.Dispose ();
				scrollView1 = null;
			}
		}
	}
}
