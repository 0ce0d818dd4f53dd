using System;
using Foundation;
using AppKit;

namespace QuasaNor
{
	/// <summary>
	/// Hosts the File menu view that is loaded from the "ucMenu_File" XIB.
	/// </summary>
	[Register ("ucMenu_FileController")]
	public class ucMenu_FileController : NSViewController
	{
		#region Constructors

		// Called when created from unmanaged code
		public ucMenu_FileController (IntPtr handle) : base (handle)
		{
			Initialize ();
		}

		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public ucMenu_FileController (NSCoder coder) : base (coder)
		{
			Initialize ();
		}

		// Call to load from the XIB/NIB file
		public ucMenu_FileController () : base ("ucMenu_File", NSBundle.MainBundle)
		{
			Initialize ();
		}

		// Shared initialization code
		void Initialize ()
		{
		}

		#endregion

		//strongly typed view accessor
		public new ucMenu_File View {
			get {
				// This cast works only if the loaded view is a ucMenu_File. Any other view type
				// throws InvalidCastException.
				return (ucMenu_File)base.View;
			}
		}
	}
}
