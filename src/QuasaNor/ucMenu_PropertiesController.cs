using System;

using Foundation;
using AppKit;

namespace QuasaNor
{
	[Register ("ucMenu_PropertiesController")]
	public partial class ucMenu_PropertiesController : NSViewController
	{
		#region Constructors
		// Called when created from unmanaged code
		public ucMenu_PropertiesController(IntPtr handle) : base(handle)
		{
			Initialize ();
		}
		// Called when created directly from a XIB file
		[Export("initWithCoder:")]
		public ucMenu_PropertiesController(NSCoder coder) : base(coder)
		{
			Initialize ();
		}
		// Call to load from the XIB/NIB file
		public ucMenu_PropertiesController() : base("ucMenu_Properties", NSBundle.MainBundle)
		{
			Initialize ();
		}

		// Shared initialization code
		void Initialize()
		{
		}
		#endregion

		#region Properties
		/// <summary>
		/// Hides the base View so callers get the typed panel; the cast fails if the loaded view is
		/// not a ucMenu_Properties.
		/// </summary>
		public new ucMenu_Properties View {
			get { return (ucMenu_Properties)base.View; }
		}
		#endregion
	}
}
