using System;

using AppKit;
using Foundation;
namespace QuasaNor
{
	[Register ("ucMenu_DesignController")]
	public partial class ucMenu_DesignController : NSViewController
	{
		#region Constructors

		// Called when created from unmanaged code
		public ucMenu_DesignController (IntPtr handle) : base (handle)
		{
			Initialize ();
		}
		
		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public ucMenu_DesignController (NSCoder coder) : base (coder)
		{
			Initialize ();
		}
		
		// Call to load from the XIB/NIB file
		public ucMenu_DesignController () : base ("ucMenu_Design", NSBundle.MainBundle)
		{
			Initialize ();
		}
		
		// Shared initialization code
		void Initialize ()
		{
			
		}
		
		#endregion
		//strongly typed view accessor
		public new ucMenu_Design View {
			get {
				// The cast throws if the view loaded from the ucMenu_Design nib is of another
				// type.
				return (ucMenu_Design)base.View;
			}
		}

		void ReleaseDesignerOutlets ()
		{
		}
	}
}
