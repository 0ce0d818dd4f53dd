/*
 * A properties panel with four clickable labels, shown on a light gray layer background. Nib
 * loading wires each label's mousedown to a handler that opens a web page, shows the About window
 * modally, or copies a bundled PDF to a temp folder and opens it. The XIB action methods do the
 * same things. setLangNode replaces the label texts from an XML language node.
 */
using System;

using Foundation;
using AppKit;
using CoreGraphics;
using System.Xml;
using System.Xml.XPath;

using Newtonsoft.Json.Linq;
using System.IO;

namespace QuasaNor
{
	public partial class ucMenu_Properties : NSView
	{
		/// <summary>
		/// Removes "MonoBundle/" from the base directory, so the path points at the bundle's
		/// Resources/data folder beside it.
		/// </summary>
		private static string _appPath = AppDomain.CurrentDomain.BaseDirectory.Replace ("MonoBundle/", "") + "/Resources/data/";

		public void setLangNode (XmlNode node)
		{
			LanguageSupporter.changeText (lbl_version, node, "Main_Tab_Properties_SoftwareVersionInfo");
			LanguageSupporter.changeText (lbl_productSpecification, node, "Main_Tab_Properties_LinktoElementLiterature");
			LanguageSupporter.changeText (lbl_DesignGuideline, node, "Main_Tab_Properties_DesignGuidelinesPDF");
			LanguageSupporter.changeText (lbl_homepage, node, "Main_Tab_Properties_LinktoWebMainPage");
		}

		#region Constructors
		// Called when created from unmanaged code
		public ucMenu_Properties(IntPtr handle) : base(handle)
		{
			Initialize ();
		}
		// Called when created directly from a XIB file
		[Export("initWithCoder:")]
		public ucMenu_Properties(NSCoder coder) : base(coder)
		{
			Initialize ();
		}

		// Shared initialization code
		void Initialize()
		{
			// 240/255 gives about 0.94 per channel, a light gray.
			setBackgroupd (240, 240, 240);
		}
		#endregion

		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();

			// Outlets are connected only once the nib has loaded, so the handlers are attached
			// here rather than in Initialize.
			lbl_version.mousedown += Lbl_Version_Mousedown;
			lbl_productSpecification.mousedown += Lbl_ProductSpecification_Mousedown;
			lbl_DesignGuideline.mousedown += Lbl_DesignGuideline_Mousedown;
			lbl_homepage.mousedown += Lbl_Homepage_Mousedown;
		}
		private void setBackgroupd(nfloat _r, nfloat _g, nfloat _b) 
		{
			// Makes the view layer-backed, so Layer exists when the background color is assigned.
			this.WantsLayer = true;			
			// nfloat division maps 0–255 components onto the 0–1 range that FromRgb expects.
			var r = _r / 255;
			var g = _g / 255;
			var b = _b / 255;
			try
			{
				this.Layer.BackgroundColor = NSColor.FromRgb(r, g, b).CGColor;
			}
			catch (Exception ex)
			{
				Console.WriteLine ("color error:" + ex.Message);
			}
		}
		void Lbl_Homepage_Mousedown (bobsLabel textField)
		{
			System.Diagnostics.Process.Start ("http://www.vendor.example/");
		}

		void Lbl_DesignGuideline_Mousedown (bobsLabel textField)
		{
			// Reuses the action method; the sender is not read, so null is passed.
			designguide_clicked (null);
		}

		void Lbl_ProductSpecification_Mousedown (bobsLabel textField)
		{
			System.Diagnostics.Process.Start ("http://www.vendor.example/en/technical-document/data-sheets/seawater-ro/");
		}

		void Lbl_Version_Mousedown (bobsLabel textField)
		{
			frm_AboutController about = new frm_AboutController ();
			// Blocks until the modal session for the About window ends.
			NSApplication.SharedApplication.RunModalForWindow (about.Window);
		}

		partial void designguide_clicked (NSObject sender)
		{
			System.IO.Path.GetFullPath (System.IO.Path.Combine (System.Reflection.Assembly.GetExecutingAssembly ().Location, "../../../../"));
			// The PDF is copied to a new folder under the user's temp path and opened from there;
			// each click gets its own folder.
			var pdfPath = System.IO.Path.Combine (System.IO.Directory.CreateDirectory (System.IO.Path.Combine (System.IO.Path.GetTempPath (), System.IO.Path.GetRandomFileName ())).FullName, "Design_Guideline_External.pdf");
			// The destination folder is new, so copying with overwrite false finds no existing
			// file.
			System.IO.File.Copy (_appPath + "Design_Guideline_External.pdf", pdfPath, false);
			// The path is quoted so that spaces in the temp path stay one argument to open.
			System.Diagnostics.Process.Start ("/usr/bin/open", "\"" + pdfPath + "\"");
		}

		partial void homepage_clicked (NSObject sender)
		{
			System.Diagnostics.Process.Start ("http://www.vendor.example/");
		}

		partial void product_clicked (NSObject sender)
		{
			System.Diagnostics.Process.Start ("http://www.vendor.example/en/technical-document/data-sheets/seawater-ro/");
		}

		partial void version_clicked (NSObject sender)
		{
			frm_AboutController about = new frm_AboutController ();
			NSApplication.SharedApplication.RunModalForWindow (about.Window);
		}
	}
}
