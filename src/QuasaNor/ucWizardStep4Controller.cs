/*
 * Hosts the ucWizardStep4 view: the parameterless constructor loads the "ucWizardStep4" nib from
 * the main bundle, the other two constructors serve native and nib creation, and View returns
 * base.View cast to ucWizardStep4.
 */
using System;
using Foundation;
using AppKit;

namespace QuasaNor
{
	[Register("ucWizardStep4Controller")]
	public class ucWizardStep4Controller : NSViewController
	{
		public ucWizardStep4Controller(IntPtr handle) : base(handle)
		{
			Initialize();
		}

		[Export("initWithCoder:")]
		public ucWizardStep4Controller(NSCoder coder) : base(coder)
		{
			Initialize();
		}

		public ucWizardStep4Controller() : base("ucWizardStep4", NSBundle.MainBundle)
		{
			Initialize();
		}

		void Initialize()
		{
		}

		//strongly typed view accessor
		public new ucWizardStep4 View
		{
			get
			{
				return (ucWizardStep4)base.View;
			}
		}

	}
}
