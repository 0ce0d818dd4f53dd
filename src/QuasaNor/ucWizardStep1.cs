/*
 * Shows and edits the first wizard step's project details. setProject copies the project's name,
 * case, customer and designer into text fields. save() writes the field values back into the
 * project it last received, along with the date picker's value. setLanguageNode relabels the
 * captions from a language node, and setParent only stores the controller.
 */
using System;
using System.Linq;
using System.Json;
using AppKit;
using Foundation;
using System.Xml;
using CoreGraphics;
using SoltaVo;

namespace QuasaNor
{
	public partial class ucWizardStep1 : NSView
	{
        #region "Members"
        private Project _refProject;
        private ucProjectController _parent;
        /// <summary>
        /// Captions are looked up by attribute name in the node taken from the wizard's language
        /// file.
        /// </summary>
        public void setLanguageNode(XmlNode _node)
        {
            LanguageSupporter.changeText(lbl_projectInformation, _node, "DesignWizard_1stTab");
            LanguageSupporter.changeText(lbl_projectName, _node, "DesignWizard_1stTab_ProjectName");
            LanguageSupporter.changeText(lbl_case, _node, "DesignWizard_1stTab_CaseNumber");
            LanguageSupporter.changeText(lbl_customer, _node, "DesignWizard_1stTab_CustomerName");
            LanguageSupporter.changeText(lbl_designedBy, _node, "DesignWizard_1stTab_DesignedBy");
            LanguageSupporter.changeText(lbl_updateDate, _node, "DesignWizard_1stTab_UpdateDate");
            
        }
        #endregion

        #region Constructors

        // Called when created from unmanaged code
        public ucWizardStep1 (IntPtr handle) : base (handle)
		{
			Initialize ();
		}
		
		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public ucWizardStep1 (NSCoder coder) : base (coder)
		{
			Initialize ();
		}
		
		// Shared initialization code
		void Initialize ()
		{
		}
        #endregion
        #region "Public function"

        internal void setProject(ref Project newProject)
        {

            // Kept so that save(), which must run after this, has a project to write to; before
            // any setProject call it is null.
            _refProject = newProject;
            txt_projectName.StringValue = _refProject.ProjectName;
            txt_case.StringValue = _refProject.ProjectCase;
            txt_customer.StringValue = _refProject.customerName;
            txt_designedBy.StringValue = _refProject.designedBy;
            // The date picker always starts at the current time rather than the project's stored
            // update date, so save() records when the step was last loaded unless the user changes
            // it.
            this.date_updateDate.DateValue = DateTime.Now.ToNSDate();
        }

        internal void save()
        {
            _refProject.ProjectName = txt_projectName.StringValue;
            _refProject.ProjectCase = txt_case.StringValue;
            _refProject.customerName = txt_customer.StringValue;
            _refProject.designedBy = txt_designedBy.StringValue;
            _refProject.updateDate = date_updateDate.DateValue.ToDateTime();
        }

        #endregion

        internal void setParent(ucProjectController p)
        {
            _parent = p;
        }
    }
}
