using System;

using AppKit;
using Foundation;
namespace QuasaNor
{
	[Register ("ucProjectInfoBoxController")]
	public partial class ucProjectInfoBoxController : NSViewController
	{
		#region Constructors

		// Called when created from unmanaged code
		public ucProjectInfoBoxController (IntPtr handle) : base (handle)
		{
			Initialize ();
		}
		
		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public ucProjectInfoBoxController (NSCoder coder) : base (coder)
		{
			Initialize ();
		}
		
		// Call to load from the XIB/NIB file
		public ucProjectInfoBoxController () : base ("ucProjectInfoBox", NSBundle.MainBundle)
		{
			Initialize ();
		}
		
		// Shared initialization code
		void Initialize ()
		{
			
		}
		
		#endregion
		//strongly typed view accessor
		public new ucProjectInfoBox View {
			get {
				// The cast throws if the nib's view is not a ucProjectInfoBox.
				return (ucProjectInfoBox)base.View;
			}
		}
	}
}
