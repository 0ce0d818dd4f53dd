/*
 * Provides the edit tab's menu panel, where four buttons and four matching labels each raise a
 * storyboard action that asks the owning ucProjectController to open one edit window. A label and
 * a button for the same entry call the same parent method. setParent must run before any click,
 * and setLangNode relabels only the four text labels.
 */
using System;
using System.Xml;
using AppKit;
using Foundation;
using QuasaNor;

namespace QuasaNor
{
	[Register ("ucMenu_Edit")]
	public partial class ucMenu_Edit : NSView
	{
		#region Constructors

		// Called when created from unmanaged code
		public ucMenu_Edit (IntPtr handle) : base (handle)
		{
			Initialize ();
		}
		/// <summary>
		/// Null until setParent is called, and every click handler dereferences it.
		/// </summary>
		private ucProjectController _parent;

		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public ucMenu_Edit (NSCoder coder) : base (coder)
		{
			Initialize ();
		}
		
		// Shared initialization code
		void Initialize ()
		{

			this.setBackgroupd(240,240,240);
		}
		private void setBackgroupd(nfloat _r, nfloat _g, nfloat _b)
		{
			this.WantsLayer = true;

			// Uses the same 0–255 to 0–1 conversion as the design menu, so 240 becomes about
			// 0.941.
			nfloat r = _r/255;
			nfloat g = _g/255;
			nfloat b = _b/255;
			try
			{
				this.Layer.BackgroundColor = NSColor.FromRgb(r, g, b).CGColor;
			}
			catch (Exception e)
			{
				Console.WriteLine("color error:"+e.Message);
			}

		}
		#endregion

		/// <summary>
		/// No events are hooked here, because every clickable control in this panel uses storyboard
		/// actions.
		/// </summary>
		public override void AwakeFromNib()
		{
			base.AwakeFromNib();

		}

		public void setParent(ucProjectController p)
		{
			this._parent = p;

		}

		public void setLangNode(XmlNode node)
		{
			LanguageSupporter.changeText(lblWaterType,node,"Main_Tab_Edit_SetWaterIonCompositionInfo");
			LanguageSupporter.changeText(lblWaterSource,node,"Main_Tab_Edit_SetWaterSourceInfo");
			LanguageSupporter.changeText(lblProduct,node,"Main_Tab_Edit_SetElementSpecInfo");
			LanguageSupporter.changeText(lblTestCondition,node,"Main_Tab_Edit_SetElementTestCondition");
		}

		partial void btnProductClicked (NSObject sender)
		{
			this._parent.showEditProduct();
		}

		partial void btnTestConditionClicked (NSObject sender)
		{
			this._parent.showEditTestCondition();
		}

		partial void btnWaterSourceClicked (NSObject sender)
		{
			this._parent.showEditWaterSource();
		}

		partial void btnWaterTypeClicked (NSObject sender)
		{
			this._parent.showEditWaterType();
		}

		partial void lblProductClicked (NSObject sender)
		{
			this._parent.showEditProduct();
		}

		partial void lblTestConditionClicked (NSObject sender)
		{
			this._parent.showEditTestCondition();
		}

		partial void lblWaterSourceClicked (NSObject sender)
		{
			this._parent.showEditWaterSource();
		}

		partial void lblWaterTypeClicked (NSObject sender)
		{
			this._parent.showEditWaterType();
		}
	}
}
