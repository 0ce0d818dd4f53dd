/*
 * Lets the user choose how the project's feed water is charge-balanced: all ions, all cations, all
 * anions, or a specified subset of sodium, magnesium, calcium, chloride and sulfate. AwakeFromNib
 * sets the localized titles and the default control states, then setParent or setCloneProject
 * loads the stored choice from the parent's project into the radios and checkboxes. On save,
 * setParentChargeBalance writes the controls back into the parent project's FeedWaterSource and
 * assigns that FeedWaterSource to the clone project. Cancel closes without writing. Closing by
 * either button ends the application's modal session through the WillClose handler.
 */
using System;

using Foundation;
using AppKit;

using System.Xml;
using SoltaVo;

namespace QuasaNor
{
    [Register("frm_IonSelection")]
    public partial class frm_IonSelection : NSWindow
    {
        /// <summary>
        /// Source and target of every charge-balance read and write; it is null until setParent is
        /// called.
        /// </summary>
        private ucProjectController _parent;
        /// <summary>
        /// Receives the parent's FeedWaterSource on save, so setCloneProject must have been called
        /// before the save button is used.
        /// </summary>
        public SoltaVo.Project _cloneProject;
        /// <summary>
        /// Subscribed in AwakeFromNib. Both buttons end in Close, so this handler is where the
        /// modal session that showed the window is stopped.
        /// </summary>
        void Handle_WillClose(object sender, EventArgs e)
        {
            NSApplication.SharedApplication.StopModal();
        }

        XmlDocument _xdoc = new XmlDocument();
        /// <summary>
        /// Language file under the startup path. If it is absent, setLanguage returns early and the
        /// titles defined in the nib stay.
        /// </summary>
        String _langFileName = Application.StartupPath + @"/lang/default/DesignWizardSub.xml";

        public frm_IonSelection(IntPtr handle) : base(handle)
        {
        }

        [Export("initWithCoder:")]
        public frm_IonSelection(NSCoder coder) : base(coder)
        {
        }

        public override void AwakeFromNib()
        {
            base.AwakeFromNib();

            // Titles are set before the state defaults below. Neither step depends on the project,
            // which setParent loads later.
            setLanguage();

            // These defaults match ChargeBalanceType.AllIons, so updateProjectInfo only has to
            // switch all-ions off when the project holds another value.
            radio_allIons.State = NSCellStateValue.On;
            radio_allCations.State = NSCellStateValue.Off;
            radio_anions.State = NSCellStateValue.Off;
            radio_specifications.State = NSCellStateValue.Off;

            // The ion checkboxes are editable only in specified-ions mode. They start disabled and
            // are enabled by updateProjectInfo or change_ChargeBalancing when that mode is chosen.
            chk_sodium.Enabled = false;
            chk_calcium.Enabled = false;
            chk_sulfate.Enabled = false;
            chk_chloride.Enabled = false;
            chk_magnesium.Enabled = false;


            this.WillClose += Handle_WillClose;
        }

        /// <summary>
        /// Must run after AwakeFromNib, because updateProjectInfo adjusts the states that
        /// AwakeFromNib resets.
        /// </summary>
        public void setParent(ucProjectController p)
        {
            _parent = p;
            updateProjectInfo();
        }

        /// <summary>
        /// Reads the single lang element and copies its attributes onto the controls. Each
        /// attribute named below is read without a null check, so the file must supply every one of
        /// them.
        /// </summary>
        private void setLanguage()
        {
            if (System.IO.File.Exists(_langFileName) == false)
            {
                return;
            }

            _xdoc.Load(_langFileName);
            // All strings are attributes of this one node, keyed by the names passed below.
            XmlNode tXN = _xdoc.SelectSingleNode("lanStrings/lang");
            LanguageSupporter.changeText(lbl_headText, tXN, "DesignWizard_4thTabWindow_Title");
            radio_allIons.Title = ((XmlAttribute)(tXN.Attributes["DesignWizard_4thTabWindow_Ions"])).Value.ToString();
            radio_allCations.Title = ((XmlAttribute)(tXN.Attributes["DesignWizard_4thTabWindow_Cations"])).Value.ToString();
            radio_anions.Title = ((XmlAttribute)(tXN.Attributes["DesignWizard_4thTabWindow_Anions"])).Value.ToString();
            radio_specifications.Title = ((XmlAttribute)(tXN.Attributes["DesignWizard_4thTabWindow_Specified"])).Value.ToString();
            chk_sodium.Title = ((XmlAttribute)(tXN.Attributes["DesignWizard_4thTabWindow_Sodium"])).Value.ToString();
            chk_magnesium.Title = ((XmlAttribute)(tXN.Attributes["DesignWizard_4thTabWindow_Magnesium"])).Value.ToString();
            chk_calcium.Title = ((XmlAttribute)(tXN.Attributes["DesignWizard_4thTabWindow_Calcium"])).Value.ToString();
            chk_chloride.Title = ((XmlAttribute)(tXN.Attributes["DesignWizard_4thTabWindow_Chloride"])).Value.ToString();
            chk_sulfate.Title = ((XmlAttribute)(tXN.Attributes["DesignWizard_4thTabWindow_Sulfate"])).Value.ToString();

            LanguageSupporter.changeText(btn_save, tXN, "DesignWizard_4thTabWindow_OK");
            LanguageSupporter.changeText(btn_cancel, tXN, "DesignWizard_4thTabWindow_Cancel");




        }

        /// <summary>
        /// Mirrors the project's ChargeBalance into the radios. Only the SpecifiedIons branch
        /// touches the ion checkboxes, so in the other modes they keep their nib states and stay
        /// disabled. Any exception is shown in a message box instead of propagating.
        /// </summary>
        public void updateProjectInfo()
        {
            try
            {
                // Turns the matching radio on and, for any non-default value, turns the default
                // all-ions radio off so only one radio is on.
                if (_parent._Project.FeedWaterSource.ChargeBalance == SoltaVo.ChargeBalanceType.AllIons)
                {
                    radio_allIons.State = NSCellStateValue.On;
                }
                else if (_parent._Project.FeedWaterSource.ChargeBalance == SoltaVo.ChargeBalanceType.AllCations)
                {
                    radio_allIons.State = NSCellStateValue.Off;
                    radio_allCations.State = NSCellStateValue.On;
                }
                else if (_parent._Project.FeedWaterSource.ChargeBalance == SoltaVo.ChargeBalanceType.AllAnions)
                {
                    radio_allIons.State = NSCellStateValue.Off;
                    radio_anions.State = NSCellStateValue.On;
                }
                else if (_parent._Project.FeedWaterSource.ChargeBalance == SoltaVo.ChargeBalanceType.SpecifiedIons)
                {
                    radio_allIons.State = NSCellStateValue.Off;
                    radio_specifications.State = NSCellStateValue.On;
                    // These are enabled here because AwakeFromNib disabled them. A project loaded
                    // in specified mode can then have its ions changed.
                    chk_sodium.Enabled = true;
                    chk_calcium.Enabled = true;
                    chk_sulfate.Enabled = true;
                    chk_chloride.Enabled = true;
                    chk_magnesium.Enabled = true;
                    // Each flag maps one-to-one onto its checkbox. For example, a project with
                    // only SpecifiedIons_Calcium true shows calcium checked and the other four
                    // unchecked.
                    if (_parent._Project.FeedWaterSource.SpecifiedIons_Sodium)
                    {
                        chk_sodium.State = NSCellStateValue.On;
                    }
                    else
                    {
                        chk_sodium.State = NSCellStateValue.Off;
                    }
                    if (_parent._Project.FeedWaterSource.SpecifiedIons_Magnesium)
                    {
                        chk_magnesium.State = NSCellStateValue.On;
                    }
                    else
                    {
                        chk_magnesium.State = NSCellStateValue.Off;
                    }
                    if (_parent._Project.FeedWaterSource.SpecifiedIons_Calcium)
                    {
                        chk_calcium.State = NSCellStateValue.On;
                    }
                    else
                    {
                        chk_calcium.State = NSCellStateValue.Off;
                    }
                    if (_parent._Project.FeedWaterSource.SpecifiedIons_Chloride)
                    {
                        chk_chloride.State = NSCellStateValue.On;
                    }
                    else
                    {
                        chk_chloride.State = NSCellStateValue.Off;
                    }
                    if (_parent._Project.FeedWaterSource.SpecifiedIons_Sulfate)
                    {
                        chk_sulfate.State = NSCellStateValue.On;
                    }
                    else
                    {
                        chk_sulfate.State = NSCellStateValue.Off;
                    }


                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Stores the clone that the save button copies FeedWaterSource into. It then refreshes the
        /// controls from the parent's project, not from the clone, so setParent must already have
        /// been called for the refresh to show project data.
        /// </summary>
        internal void setCloneProject(ref SoltaVo.Project cloneProject)
        {
            _cloneProject = cloneProject;
            updateProjectInfo();
        }

        /// <summary>
        /// Called by the save button. The radios are checked in a fixed order and the first one
        /// found on decides the mode. Only specified mode rewrites the five ion flags, each set to
        /// match its checkbox; the other modes leave the stored flags as they were.
        /// </summary>
        void setParentChargeBalance()
        {
            if (radio_allIons.State == NSCellStateValue.On)
            {
                _parent._Project.FeedWaterSource.ChargeBalance = SoltaVo.ChargeBalanceType.AllIons;
            }
            else if (radio_allCations.State == NSCellStateValue.On)
            {
                _parent._Project.FeedWaterSource.ChargeBalance = SoltaVo.ChargeBalanceType.AllCations;
            }
            else if (radio_anions.State == NSCellStateValue.On)
            {
                _parent._Project.FeedWaterSource.ChargeBalance = SoltaVo.ChargeBalanceType.AllAnions;
            }
            else if (radio_specifications.State == NSCellStateValue.On)
            {
                _parent._Project.FeedWaterSource.ChargeBalance = SoltaVo.ChargeBalanceType.SpecifiedIons;
                if(chk_sodium.State == NSCellStateValue.On){
                    _parent._Project.FeedWaterSource.SpecifiedIons_Sodium = true;
                }
                else{
                    _parent._Project.FeedWaterSource.SpecifiedIons_Sodium = false;
                }

                if(chk_calcium.State == NSCellStateValue.On){
                    _parent._Project.FeedWaterSource.SpecifiedIons_Calcium = true;
                }
                else{
                    _parent._Project.FeedWaterSource.SpecifiedIons_Calcium = false;
                }

                if(chk_sulfate.State == NSCellStateValue.On){
                    _parent._Project.FeedWaterSource.SpecifiedIons_Sulfate = true;
                }
                else{
                    _parent._Project.FeedWaterSource.SpecifiedIons_Sulfate = false;
                }

                if (chk_chloride.State == NSCellStateValue.On)
                {
                    _parent._Project.FeedWaterSource.SpecifiedIons_Chloride = true;
                }
                else
                {
                    _parent._Project.FeedWaterSource.SpecifiedIons_Chloride = false;
                }

                if (chk_magnesium.State == NSCellStateValue.On)
                {
                    _parent._Project.FeedWaterSource.SpecifiedIons_Magnesium = true;
                }
                else
                {
                    _parent._Project.FeedWaterSource.SpecifiedIons_Magnesium = false;
                }
            }

            // Runs whichever radio is on, so the clone receives the parent's FeedWaterSource after
            // every save.
            _cloneProject.FeedWaterSource = _parent._Project.FeedWaterSource;
        }

        /// <summary>
        /// Writes the same mode as setParentChargeBalance but first clears all five ion flags. In a
        /// non-specified mode no ion ends up marked, and in specified mode only the checked ions
        /// end up true. It does not touch the clone project, and any exception is caught and
        /// ignored.
        /// </summary>
        public void saveProject()
        {
            try
            {
                // Clearing first lets the branch below set only the true flags. For example, with
                // sodium and chloride checked the result is sodium and chloride true and the other
                // three false.
                _parent._Project.FeedWaterSource.SpecifiedIons_Sodium = false;
                _parent._Project.FeedWaterSource.SpecifiedIons_Magnesium = false;
                _parent._Project.FeedWaterSource.SpecifiedIons_Calcium = false;
                _parent._Project.FeedWaterSource.SpecifiedIons_Chloride = false;
                _parent._Project.FeedWaterSource.SpecifiedIons_Sulfate = false;

                if (radio_allIons.State == NSCellStateValue.On)
                {
                    _parent._Project.FeedWaterSource.ChargeBalance = SoltaVo.ChargeBalanceType.AllIons;
                }
                else if (radio_allCations.State == NSCellStateValue.On)
                {
                    _parent._Project.FeedWaterSource.ChargeBalance = SoltaVo.ChargeBalanceType.AllCations;
                }
                else if (radio_anions.State == NSCellStateValue.On)
                {
                    _parent._Project.FeedWaterSource.ChargeBalance = SoltaVo.ChargeBalanceType.AllAnions;
                }
                else if (radio_specifications.State == NSCellStateValue.On)
                {
                    _parent._Project.FeedWaterSource.ChargeBalance = SoltaVo.ChargeBalanceType.SpecifiedIons;
                    if (chk_sodium.State == NSCellStateValue.On)
                    {
                        _parent._Project.FeedWaterSource.SpecifiedIons_Sodium = true;
                    }

                    if (chk_calcium.State == NSCellStateValue.On)
                    {
                        _parent._Project.FeedWaterSource.SpecifiedIons_Calcium = true;
                    }

                    if (chk_sulfate.State == NSCellStateValue.On)
                    {
                        _parent._Project.FeedWaterSource.SpecifiedIons_Sulfate = true;
                    }

                    if (chk_chloride.State == NSCellStateValue.On)
                    {
                        _parent._Project.FeedWaterSource.SpecifiedIons_Chloride = true;
                    }

                    if (chk_magnesium.State == NSCellStateValue.On)
                    {
                        _parent._Project.FeedWaterSource.SpecifiedIons_Magnesium = true;
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Closes without writing anything. WillClose then stops the modal session and the project
        /// keeps its previous settings.
        /// </summary>
        partial void btn_cancel_Click(NSObject sender)
        {
            this.Close();
        }

        partial void btn_save_Click(NSObject sender)
        {
            // Writes the selection into the parent project and the clone, then closes, which ends
            // the modal session through WillClose.
            setParentChargeBalance();
            this.Close();
        }

        /// <summary>
        /// Action shared by the four radios. It keeps the first radio found on, in the order all
        /// ions, all cations, anions, specified, and switches the other three off. It enables the
        /// ion checkboxes only when specified is the radio kept; disabled checkboxes keep their
        /// states.
        /// </summary>
        partial void change_ChargeBalancing(NSObject sender)
        {
            if (radio_allIons.State == NSCellStateValue.On)
            {
                radio_allCations.State = NSCellStateValue.Off;
                radio_anions.State = NSCellStateValue.Off;
                radio_specifications.State = NSCellStateValue.Off;

                chk_sodium.Enabled = false;
                chk_calcium.Enabled = false;
                chk_sulfate.Enabled = false;
                chk_chloride.Enabled = false;
                chk_magnesium.Enabled = false;
            }
            else if (radio_allCations.State == NSCellStateValue.On)
            {
                radio_allIons.State = NSCellStateValue.Off;
                radio_anions.State = NSCellStateValue.Off;
                radio_specifications.State = NSCellStateValue.Off;

                chk_sodium.Enabled = false;
                chk_calcium.Enabled = false;
                chk_sulfate.Enabled = false;
                chk_chloride.Enabled = false;
                chk_magnesium.Enabled = false;
            }
            else if (radio_anions.State == NSCellStateValue.On)
            {
                radio_allIons.State = NSCellStateValue.Off;
                radio_allCations.State = NSCellStateValue.Off;
                radio_specifications.State = NSCellStateValue.Off;

                chk_sodium.Enabled = false;
                chk_calcium.Enabled = false;
                chk_sulfate.Enabled = false;
                chk_chloride.Enabled = false;
                chk_magnesium.Enabled = false;
            }
            else if (radio_specifications.State == NSCellStateValue.On)
            {
                radio_allIons.State = NSCellStateValue.Off;
                radio_allCations.State = NSCellStateValue.Off;
                radio_anions.State = NSCellStateValue.Off;

                // Enabling does not change the checkbox states, so they show whatever was last
                // loaded or chosen.
                chk_sodium.Enabled = true;
                chk_calcium.Enabled = true;
                chk_sulfate.Enabled = true;
                chk_chloride.Enabled = true;
                chk_magnesium.Enabled = true;
            }
        }
    }
}
