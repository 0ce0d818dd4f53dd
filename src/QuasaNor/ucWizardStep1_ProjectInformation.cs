using System;
using Foundation;
using AppKit;
using System.Xml.XPath;
using SoltaVo;

namespace QuasaNor
{
	/// <summary>
	/// uc wizard step1 project information.
	/// </summary>
	[Register ("ucWizardStep1_ProjectInformation")]
	public class ucWizardStep1_ProjectInformation : NSWindow
	{
		#region Constructors
		#region Objective-C exposed methods 
		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="QuasaNor.ucWizardStep1_ProjectInformation"/> class.
		/// </summary>
		/// <param name="handle">Handle.</param>
        public ucWizardStep1_ProjectInformation (IntPtr handle) : base (handle)
        {
			// Both constructors call Initialize, so setup placed there runs for a window made from
			// a native handle or decoded from a nib.
			Initialize ();
        }
        /// <summary>
        /// The Export makes this constructor the one the runtime calls when a nib decodes the
        /// window with initWithCoder.
        /// </summary>
        [Export ("initWithCoder:")]
		/// <summary>
		/// Initializes a new instance of the <see cref="QuasaNor.ucWizardStep1_ProjectInformation"/> class.
		/// </summary>
		/// <param name="coder">Coder.</param>
        public ucWizardStep1_ProjectInformation (NSCoder coder) : base (coder)
        {
			Initialize ();
        }

		/// <summary>
		/// Initialize this instance.
		/// </summary>
		void Initialize ()
		{
		}
		#endregion
		#endregion
	}
}
