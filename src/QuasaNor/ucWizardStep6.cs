/*
 * Wizard view whose two constructors both call an empty Initialize and whose setLanguageNode
 * ignores the node it receives.
 */
using System;
using System.Xml;
using AppKit;
using Foundation;

namespace QuasaNor
{
	public partial class ucWizardStep6 : NSView
	{
		public void setLanguageNode(XmlNode node)
		{
		}

		
		public ucWizardStep6 (IntPtr handle) : base (handle)
		{
			Initialize ();
		}
		
		[Export ("initWithCoder:")]
		public ucWizardStep6 (NSCoder coder) : base (coder)
		{
			Initialize ();
		}

		void Initialize ()
		{
		}

	}
}
