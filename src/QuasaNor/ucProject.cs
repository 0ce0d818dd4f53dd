/*
 * A layer-backed AppKit view that the XIB loader can create, painting itself white on construction
 * and handing each redraw to its controller so the controller can lay out the controls. The
 * controller arrives later through setParent, so redraws before that skip the layout step. The
 * view also creates a project object, the data file paths and one instance of each editing window
 * when it is constructed.
 */
using System;
using System.Linq;

using CoreGraphics;
using Foundation;
using AppKit;
using Newtonsoft.Json;

namespace QuasaNor
{
	/// <summary>
	/// Registers the class with the Objective-C runtime under this name so a XIB can instantiate
	/// it.
	/// </summary>
	[Register("ucProject")]
	public class ucProject : NSView
	{
		/// <summary>
		/// Stays null until setParent runs, and DrawRect depends on it.
		/// </summary>
		ucProjectController _parent = null;

		/// <summary>
		/// Round-trips the object through JSON, so the copy holds only what Newtonsoft serializes.
		/// </summary>
		public static T DeepCopy<T>(T other)
		{
			return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(other));
		}

		// binary path
		string _productListBin = AppDomain.CurrentDomain.BaseDirectory + "\\product.bin";
		string _windowWaterSourceListBin = AppDomain.CurrentDomain.BaseDirectory + "\\waterSource.bin";
		string _TestConditionListBin = AppDomain.CurrentDomain.BaseDirectory + "\\TestCondition.bin";
		string _waterTypeListBin = AppDomain.CurrentDomain.BaseDirectory + "\\waterType.bin";

		

		public SoltaVo.Project _Project = new SoltaVo.Project();

		//********************* load windows ***************************
		frm_designCondition _windowDesignCondition = new frm_designCondition();
		frm_feedWaterInformation _windowFeedWaterInformation = new frm_feedWaterInformation();
		frm_systemConfiguration _windowSystemConfiguration = new frm_systemConfiguration();
		frm_scalingControl _windowScalingControl = new frm_scalingControl();
		public frm_edit_waterSource _windowWaterSource = new frm_edit_waterSource();
		public frm_edit_waterTypes _windowWaterTypes = new frm_edit_waterTypes();
		frm_edit_products _windowProducts = new frm_edit_products();
		frm_edit_testConditions _windowTestConditions = new frm_edit_testConditions();
		frmBatchCalculation _windowBatchCalculation = new frmBatchCalculation();
		frm_units _windowUnits = new frm_units();
		frm_ERD _windowERD = new frm_ERD();
		frm_elementInformation _windowStageInfo = new frm_elementInformation();

		//*************************************************************

		#region Constructors

		// Called when created from unmanaged code
		public ucProject (IntPtr handle) : base (handle)
		{
			Initialize ();
		}
		
		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public ucProject (NSCoder coder) : base (coder)
		{
			Initialize ();
		}

		// Shared initialization code
		void Initialize ()
		{
			//**************************** set background color ***************************
			setBackgroupd(255, 255, 255);
		}

		public void setParent(ucProjectController parent)
		{
			_parent = parent;
		}

		private void setBackgroupd(nfloat _r, nfloat _g, nfloat _b)
		{
			// Turning on the layer comes first, because Layer is used just below.
			WantsLayer = true;
            nfloat _redColorCode, _greenColorCode, _blueColorCode;

			// Scales 0–255 input to the 0–1 range FromRgb expects; for example, 255 becomes 1.
			_redColorCode = _r / 255;
			_greenColorCode = _g / 255;
			_blueColorCode = _b / 255;
			try
			{
                this.Layer.BackgroundColor = NSColor.FromRgb(_redColorCode, _greenColorCode, _blueColorCode).CGColor;
			}
			catch (Exception e)
			{
				Console.WriteLine("color error:" + e.Message);
			}

		}
		#endregion

		public override void DrawRect(CoreGraphics.CGRect dirtyRect)
		{
			base.DrawRect(dirtyRect);
			// column width setting
			try
			{
                // Runs on every redraw; without a parent, the exception is swallowed and drawing
                // continues.
                _parent.resizeControls();
			}
			catch { }
		}
	}
}
