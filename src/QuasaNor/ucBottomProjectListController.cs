/*
 * Controller for ucBottomProjectList: the parameterless constructor loads the nib of that name
 * from the main bundle, and every constructor runs the empty Initialize hook.
 */
using System;

using Foundation;
using AppKit;

namespace QuasaNor
{
	[Register("ucBottomProjectListController")]
	public partial class ucBottomProjectListController : NSViewController
	{
		public ucBottomProjectListController (IntPtr handle) : base(handle)
		{
			Initialize ();
		}

		[Export("initWithCoder:")]
		public ucBottomProjectListController (NSCoder coder) : base(coder)
		{
			Initialize ();
		}

		public ucBottomProjectListController ()
			: base ("ucBottomProjectList", NSBundle.MainBundle)
		{
			Initialize ();
		}

		void Initialize ()
		{
		}

		new public ucBottomProjectList View {
			// Reading View loads the nib if needed; the cast throws if its root view is not a
			// ucBottomProjectList.
			get { return (ucBottomProjectList)base.View; }
		}
	}
}
