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
	public partial class frm_Summary : NSWindow
	{
        /// <summary>
        /// Assigned only by SetParent, and null until it is called.
        /// </summary>
        private ucProjectController _parent;
		#region Constructors

		// Called when created from unmanaged code
		public frm_Summary (IntPtr handle) : base (handle)
		{
			Initialize ();
		}
        
		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public frm_Summary (NSCoder coder) : base (coder)
		{
			Initialize ();
		}

		// Shared initialization code
		void Initialize ()
		{
		}
		#endregion
		
        /// <summary>
        /// Stores the project controller that this summary window reports to.
        /// </summary>
        public void SetParent(ucProjectController parent) {
            _parent = parent;
        }
	}
}
