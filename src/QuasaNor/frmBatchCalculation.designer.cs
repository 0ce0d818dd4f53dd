using System;
using Foundation;
using AppKit;

namespace QuasaNor
{
	partial class frmBatchCalculation
	{
		[Outlet]
		AppKit.NSTextField lbl_selectCaseType { get; set; }

		[Outlet]
		AppKit.NSBox panel1 { get; set; }

		[Outlet]
		AppKit.NSButton radio_normal { get; set; }

		[Outlet]
		AppKit.NSButton radio_specific { get; set; }

		[Action ("btn_Cancel_Click:")]
		partial void btn_Cancel_Click (Foundation.NSObject sender);

		[Action ("btnOK_Click:")]
		partial void btnOK_Click (Foundation.NSObject sender);

		[Action ("btnStartBatchCalculation_Click:")]
		partial void btnStartBatchCalculation_Click (Foundation.NSObject sender);

		[Action ("radio_normal_clicked:")]
		partial void radio_normal_clicked (Foundation.NSObject sender);

		[Action ("radio_specific_clicked:")]
		partial void radio_specific_clicked (Foundation.NSObject sender);

		void ReleaseDesignerOutlets ()
		{
			if (lbl_selectCaseType != null) {
				lbl_selectCaseType.Dispose ();
				lbl_selectCaseType = null;
			}

			if (panel1 != null) {
				panel1.Dispose ();
				panel1 = null;
			}

			if (radio_normal != null) {
				radio_normal.Dispose ();
				radio_normal = null;
			}

			if (radio_specific != null) {
				radio_specific.Dispose ();
				radio_specific = null;
			}
		}
	}

	[Register("frmBatchCalculationController")]
	public class frmBatchCalculationController : NSWindowController
	{
		#region Constructors

		// Called when created from unmanaged code
		public frmBatchCalculationController (IntPtr handle) : base(handle)
		{
		}
		
		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public frmBatchCalculationController (NSCoder coder) : base(coder)
		{
		}
		
		// Call to load from the XIB/NIB file
		public frmBatchCalculationController () : base ("frmBatchCalculation")
		{
		}
		
		#endregion

		// Shared initialization code
		public override void AwakeFromNib ()
		{
			base.AwakeFromNib();
			
		}
		
		// Gets stongly typed Window property
		new public frmBatchCalculation Window {
			get { return (frmBatchCalculation)base.Window; }
		}
		public void clearLoading()
		{
            

        }
		
		public void updateProgress(int max, int nowrow)
		{
   
        }
	}
}
