using System;

using CoreGraphics;
using Foundation;
using AppKit;

namespace QuasaNor
{
	/// <summary>
	/// Controller for the "viewLEFT" nib. The three constructors cover native handle, coder and
	/// bundle loading, and all three call the same empty initializer.
	/// </summary>
	[Register("viewLEFTController")]
	public class viewLEFTController : NSViewController
	{
		#region Constructors

		// Called when created from unmanaged code
		public viewLEFTController(IntPtr handle) : base(handle)
		{
			Initialize();
		}
		
		[Export("initWithCoder:")]
		public viewLEFTController(NSCoder coder) : base(coder)
		{
			Initialize();
		}

		// Call to load from the XIB/NIB file
		public viewLEFTController() : base("viewLEFT", NSBundle.MainBundle)
		{
			Initialize();
		}

		// Shared initialization code
		void Initialize()
		{
		}

		#endregion

		//strongly typed view accessor
		public new viewLEFT View
		{
			get
			{
				// This cast throws if the loaded nib's root view is not a viewLEFT.
				return (viewLEFT)base.View;
			}
		}
	}
}
