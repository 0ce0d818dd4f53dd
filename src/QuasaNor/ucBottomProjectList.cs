/*
 * Custom view registered with the Objective-C runtime; both native constructors run the empty
 * Initialize hook, the single place for shared setup.
 */
using System;

using Foundation;
using AppKit;

namespace QuasaNor
{
	[Register("ucBottomProjectList")]
	public partial class ucBottomProjectList : NSView
	{
		public ucBottomProjectList(IntPtr handle) : base(handle)
		{
			Initialize ();
		}

		[Export("initWithCoder:")]
		public ucBottomProjectList(NSCoder coder) : base(coder)
		{
			Initialize ();
		}

		void Initialize()
		{
		}
	}
}
