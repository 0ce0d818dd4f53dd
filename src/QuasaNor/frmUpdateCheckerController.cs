using Foundation;
using System;
using System.CodeDom.Compiler;
using AppKit;

namespace QuasaNor
{
	[Register ("frmUpdateCheckerController")]
	public class frmUpdateCheckerController : NSWindowController
	{
        #region Constructors
        public frmUpdateCheckerController (IntPtr handle) : base (handle)
		{
			// Note: this .ctor should not contain any initialization logic.
			Initialize ();
		}
		
		[Export ("initWithCoder:")]
		public frmUpdateCheckerController (NSCoder coder) : base (coder)
		{
			// Note: this .ctor should not contain any initialization logic.
			Initialize ();
		}
		
		/// <summary>
		/// Loads "frmUpdateChecker". Building that window runs its version check at once, which may
		/// start a download or launch QPlus.exe.
		/// </summary>
		public frmUpdateCheckerController () : base ("frmUpdateChecker")
		{
			// Note: this .ctor should not contain any initialization logic.
			Initialize ();
		}
		
		void Initialize ()
		{
			// Note: this method should only contain code required to initialize all your ivars.
		}
        #endregion
        //strongly typed window accessor
        public new frmUpdateChecker Window {
			get {
				// Reading Window loads the interface file when needed, which constructs
				// frmUpdateChecker and so runs its check.
				return (frmUpdateChecker)base.Window;
			}
		}

		void ReleaseDesignerOutlets ()
		{
		}
	}
}
