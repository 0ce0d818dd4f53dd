using System;
using Foundation;
using AppKit;
using System.Xml.XPath;
using SoltaVo;

namespace QuasaNor
{
	/// <summary>
	/// uc wizard step3 feed watercondition.
	/// </summary>
	[Register ("ucWizardStep3_FeedWatercondition")]
    public class ucWizardStep3_FeedWatercondition : NSWindow
    {

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="QuasaNor.ucWizardStep3_FeedWatercondition"/> class.
		/// </summary>
		/// <param name="handle">Handle.</param>
        public ucWizardStep3_FeedWatercondition (IntPtr handle) : base (handle)
        {
            // Both constructors call Initialize, so setup placed there runs whichever way the
            // window is created.
            Initialize ();
        }
        /// <summary>
        /// The Export makes this constructor the one the runtime calls when a nib decodes the
        /// window with initWithCoder.
        /// </summary>
        [Export ("initWithCoder:")]
		/// <summary>
		/// Initializes a new instance of the <see cref="QuasaNor.ucWizardStep3_FeedWatercondition"/> class.
		/// </summary>
		/// <param name="coder">Coder.</param>
        public ucWizardStep3_FeedWatercondition (NSCoder coder) : base (coder)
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
    }
}
