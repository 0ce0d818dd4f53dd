#region Using Directives

using System;
using System.Linq;
using AppKit;
using CoreGraphics;
using Foundation;

#endregion

using System;
using System.Linq;

using AppKit;
using Foundation;

namespace QuasaNor
{
	public partial class frm_SummaryController : NSWindowController
	{
        #region Constructors
        
        // Called when created from unmanaged code
        public frm_SummaryController (IntPtr handle) : base (handle)
        {
        }
        
		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public frm_SummaryController (NSCoder coder) : base (coder)
		{
		}

		// Call to load from the XIB/NIB file
		public frm_SummaryController () : base ("frm_Summary")
		{
		}
        
		// Shared initialization code
		void Initialize ()
		{
		}
		#endregion

		//strongly typed window accessor
        public new frm_Summary Window {
			get {
				// The cast throws if the XIB window's class is not frm_Summary.
				return (frm_Summary)base.Window;
			}
		}
        
        public override void AwakeFromNib()
        {
            // No further setup is done when the XIB loads; the window's outlets are ready from
            // this point.
            base.AwakeFromNib();
        }
	}
}
