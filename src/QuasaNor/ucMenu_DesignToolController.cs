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
	public partial class ucMenu_DesignToolController : NSViewController
	{
		#region Constructors
        
		// Called when created from unmanaged code
		public ucMenu_DesignToolController (IntPtr handle) : base (handle)
		{
			Initialize ();
		}
        
		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public ucMenu_DesignToolController (NSCoder coder) : base (coder)
		{
			Initialize ();
		}
        
		// Call to load from the XIB/NIB file
		public ucMenu_DesignToolController () : base ("ucMenu_DesignTool", NSBundle.MainBundle)
		{
			// Loads the view from the "ucMenu_DesignTool" XIB in the main bundle.
			Initialize ();
		}
        
		// Shared initialization code
		void Initialize ()
		{
		}
		#endregion

		//strongly typed view accessor
        public new ucMenu_DesignTool View {
			// The cast throws if the loaded view is not a ucMenu_DesignTool, so the XIB's root
			// view must use that class.
			get {
				return (ucMenu_DesignTool)base.View;
			}
		}
	}
}
