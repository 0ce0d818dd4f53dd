/*
 * Hosts the ucWizardStep5 view: the parameterless constructor loads the "ucWizardStep5" nib from
 * the main bundle, the other two constructors serve native and nib creation, and View returns
 * base.View cast to ucWizardStep5.
 */
using System;
using Foundation;
using AppKit;

namespace QuasaNor
{
	[Register("ucWizardStep5Controller")]
	public class ucWizardStep5Controller : NSViewController
	{
		public ucWizardStep5Controller(IntPtr handle) : base(handle)
		{
			Initialize();
		}

		[Export("initWithCoder:")]
		public ucWizardStep5Controller(NSCoder coder) : base(coder)
		{
			Initialize();
		}

		public ucWizardStep5Controller() : base("ucWizardStep5", NSBundle.MainBundle)
		{
			Initialize();
		}

		void Initialize()
		{
		}

		//strongly typed view accessor
		public new ucWizardStep5 View
		{
			get
			{
				return (ucWizardStep5)base.View;
			}
		}

	}
}
