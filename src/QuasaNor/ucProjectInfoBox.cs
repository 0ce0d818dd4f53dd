/*
 * Shows the current project's name, case, customer, designer and update date in a header box,
 * filled from the owning ucProjectController's _Project. Clicking any of the five value labels
 * opens the project info edit window modally. After that window closes, the labels are read again
 * from _Project so the edits appear. setParent both stores the owner and does the first fill; if
 * the outlets are not yet loaded, that fill is skipped by its catch.
 */
using System;
using System.Xml;
using AppKit;
using Foundation;
using QuasaNor;

namespace QuasaNor
{
	[Register ("ucProjectInfoBox")]
	public partial class ucProjectInfoBox : NSView
	{
		/// <summary>
		/// Set only by setParent, and read for _Project on every fill and by the edit window.
		/// </summary>
		private ucProjectController _parent;
		public void setLangNode(XmlNode node)
		{
			LanguageSupporter.changeText(lbl_projectName,node,"Main_ProjectInfo_ProjectName");
			LanguageSupporter.changeText(lbl_case,node,"Main_ProjectInfo_CaseNumber");
			LanguageSupporter.changeText(lbl_customer,node,"Main_ProjectInfo_CustomerName");
			LanguageSupporter.changeText(lbl_designedBy,node,"Main_ProjectInfo_DesignedBy");
			LanguageSupporter.changeText(lbl_updateDate,node,"Main_ProjectInfo_UpdateDate");

		}
		/// <summary>
		/// All five value-label handlers lead into allText_clicked and pass the clicked label as
		/// the sender.
		/// </summary>
		private void Txt_UpdateDate_Mousedown(bobsLabel textField)
		{
            this.allText_clicked(textField);
		}
		private void Txt_DesignedBy_Mousedown(bobsLabel textField)
		{
            this.allText_clicked(textField);
		}
		private void Txt_Customer_Mousedown(bobsLabel textField)
		{
            this.allText_clicked(textField);
		}

		private void Txt_ProjectName_Mousedown(bobsLabel textField)
		{
			this.allText_clicked(textField);
		}
		private void Txt_Case_Mousedown(bobsLabel textField)
		{
            this.allText_clicked(textField);
		}
		#region Constructors

		// Called when created from unmanaged code
		public ucProjectInfoBox (IntPtr handle) : base (handle)
		{
			Initialize ();
		}
		
		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public ucProjectInfoBox (NSCoder coder) : base (coder)
		{
			Initialize ();
		}
		
		// Shared initialization code
		void Initialize ()
		{
			// 227 per channel gives a slightly darker grey than the menu panels' 240; 227 / 255 is
			// about 0.890.
			this.setBackgroupd(227,227,227);
		}
		private void setBackgroupd(nfloat _r, nfloat _g, nfloat _b)
		{
			this.WantsLayer = true;

			nfloat r = _r/255;
            nfloat g = _g / 255;
            nfloat b = _b / 255;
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

		public override void AwakeFromNib()
		{
			base.AwakeFromNib();



			this.txt_projectName.mousedown += Txt_ProjectName_Mousedown;
			this.txt_customer.mousedown += Txt_Customer_Mousedown;
			this.txt_designedBy.mousedown += Txt_DesignedBy_Mousedown;
			this.txt_case.mousedown += Txt_Case_Mousedown;
			this.txt_updateDate.mousedown += Txt_UpdateDate_Mousedown;

		}
        /// <summary>
        /// The update date is written as yyyy-MM-dd: a four-digit year, then a two-digit month and
        /// day.
        /// </summary>
        public void setParent(ucProjectController p)
		{
			this._parent = p;

            // If _Project or a field read throws, labels already assigned keep their new text and
            // the rest keep their previous text.
            try
            {
                this.txt_projectName.StringValue = this._parent._Project.ProjectName;
                this.txt_case.StringValue = this._parent._Project.ProjectCase;
                this.txt_customer.StringValue = this._parent._Project.customerName;
                this.txt_designedBy.StringValue = this._parent._Project.designedBy;
                this.txt_updateDate.StringValue = this._parent._Project.updateDate.ToString("yyyy-MM-dd");
            }
            catch
            {
            }

		}

		public void updateProjectInfo(){
			
		}

		partial void allText_clicked (NSObject sender)
		{
			frm_projectionInfoEditController editForm = new frm_projectionInfoEditController();
			// Hands the edit window the same owner before the modal run, which blocks until that
			// window's modal session ends.
			editForm.Window.setParent(this._parent);
			NSApplication.SharedApplication.RunModalForWindow(editForm.Window);

			// Runs only after the modal session returns and re-reads every field, so edits made in
			// the window show here.
			try
			{
				this.txt_projectName.StringValue = this._parent._Project.ProjectName;
				this.txt_customer.StringValue = this._parent._Project.customerName;
				this.txt_case.StringValue = this._parent._Project.ProjectCase;
				this.txt_designedBy.StringValue = this._parent._Project.designedBy;
				this.txt_updateDate.StringValue = this._parent._Project.updateDate.ToString("yyyy-MM-dd");
			}
			catch
			{
			}
		}
	}
}
