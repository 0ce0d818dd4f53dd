using System;

using AppKit;
using Foundation;
namespace QuasaNor
{
	[Register ("ucMenu_EditController")]
	public partial class ucMenu_EditController : NSViewController
	{
		#region Constructors

		// Called when created from unmanaged code
		public ucMenu_EditController (IntPtr handle) : base (handle)
		{
			Initialize ();
		}
		
		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public ucMenu_EditController (NSCoder coder) : base (coder)
		{
			Initialize ();
		}
		
		// Call to load from the XIB/NIB file
		public ucMenu_EditController () : base ("ucMenu_Edit", NSBundle.MainBundle)
		{
			Initialize ();
		}
		
		// Shared initialization code
		void Initialize ()
		{
			
		}
		
		#endregion
		//strongly typed view accessor
		public new ucMenu_Edit View {
			get {
				// The cast throws unless the ucMenu_Edit nib's root view is a ucMenu_Edit.
				return (ucMenu_Edit)base.View;
			}
		}
	}
}
