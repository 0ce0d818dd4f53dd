using System;
using AppKit;
using Foundation;

namespace QuasaNor
{
	[Register("ucBatchCalculation_specificCaseController")]
	public partial class ucBatchCalculation_specificCaseController : NSViewController
	{
		#region Constructors

		// Called when created from unmanaged code
		public ucBatchCalculation_specificCaseController(IntPtr handle) : base(handle)
		{
			Initialize();
		}

		// Called when created directly from a XIB file
		[Export("initWithCoder:")]
		public ucBatchCalculation_specificCaseController(NSCoder coder) : base(coder)
		{
			Initialize();
		}

		// Call to load from the XIB/NIB file
		public ucBatchCalculation_specificCaseController() : base("ucBatchCalculation_specificCase", NSBundle.MainBundle)
		{
			Initialize();
		}

		// Shared initialization code
		void Initialize()
		{
		}

		#endregion
		/// <summary>
		/// Hides the base View and casts it to the panel type, so callers can reach its methods. It
		/// throws if the loaded view is of another type.
		/// </summary>
		new public ucBatchCalculation_specificCase View
		{
			get
			{
				return (ucBatchCalculation_specificCase)base.View;
			}
		}
	}
}
