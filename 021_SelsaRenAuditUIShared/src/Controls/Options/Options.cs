/*
 * Hosts the options pages in a DevExpress accordion beside a navigation frame. Selecting an
 * accordion item switches the frame page, records SelectedOptionPage and initializes that page's
 * control. Leaving the email configuration page saves it, and leaving the recipient list page
 * validates it. Save, SetDefaults and SaveUnsavedOptionSettings dispatch to the child controls on
 * SaveOptionPages and SelectedOptionPage. Recipient list updates are re-raised as
 * EmailRecipientListUpdated.
 */
using SelsaRen.Audit.UI.Shared.Properties;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using System;
using System.Collections.ObjectModel;
using System.Drawing;

namespace SelsaRen.Audit.UI.Shared.Controls.Options
{
    public partial class Options : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Raised each time the recipient list control fires Updated; the forwarding handler does
        /// nothing when no one has subscribed.
        /// </summary>
        public event Action EmailRecipientListUpdated;

        /// <summary>
        /// Defines if all of the settings will be saved on save button click
        /// </summary>
        public bool SaveOptionPages
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the name of the last option page shown 
        /// </summary>
        public OptionPage SelectedOptionPage
        {
            get;
            private set;
        }

        public enum OptionPage
        {
            General,
            EmailConfiguration,
            EmailRecipientList,
            Reporting
        }

        public Options()
        {
            InitializeComponent();

            // Starts the accordion on General, which matches SelectedOptionPage's default enum
            // value, General.
            this.navOptions.SelectedElement = this.itemGeneral;
            this.ApplyUILanguage();
        }

        /// <summary>
        /// Saves all of the changed settings through option pages
        /// Save is performed if SaveOptionPages is set to true
        /// For other options, it's performed for a selected option page
        /// </summary>
        public void Save()
        {
            // With SaveOptionPages set, all four pages save whichever page is shown, and the
            // per-page switch is skipped.
            if (this.SaveOptionPages)
            {
                this.general.Save();
                this.emailConfiguration.Save();
                this.reportsOptionsControl.Save();
                this.emailRecipientList.Save();

                return;
            }

            switch (this.SelectedOptionPage)
            {
                // When saving per page, General saves nothing; only the SaveOptionPages path calls
                // general.Save.
                case OptionPage.General:
                    break;

                case OptionPage.Reporting:
                    this.reportsOptionsControl.Save();
                    break;

                case OptionPage.EmailConfiguration:
                    this.emailConfiguration.Save();
                    break;

                case OptionPage.EmailRecipientList:
                    this.emailRecipientList.Save();
                    break;
            }
        }

        /// <summary>
        /// User is prompted to save unsaved settings
        /// </summary>
        /// <returns></returns>
        public bool SaveUnsavedOptionSettings()
        {
            // Only the two email pages can report unsaved settings; for General and Reporting the
            // result stays false.
            bool saved = false;

            switch (this.SelectedOptionPage)
            {
                case OptionPage.EmailConfiguration:
                    saved = this.emailConfiguration.SaveUnsavedSettings();
                    break;

                case OptionPage.EmailRecipientList:
                    saved = this.emailRecipientList.SaveUnsavedSettings();
                    break;

                case OptionPage.General:
                case OptionPage.Reporting:
                    break;
            }

            return saved;
        }

        public void SetDefaults()
        {
            // Only General and Reporting have defaults, so the email pages are untouched on both
            // paths; with SaveOptionPages set, both defaults are reset at once.
            if (this.SaveOptionPages)
            {
                this.general.SetDefaults();
                this.reportsOptionsControl.SetDefault();

                return;
            }

            switch (this.SelectedOptionPage)
            {
                case OptionPage.General:
                    this.general.SetDefaults();
                    break;

                case OptionPage.Reporting:
                    this.reportsOptionsControl.SetDefault();
                    break;
            }
        }

        public void ShowSelectedOption(OptionPage page)
        {
            DevExpress.XtraBars.Navigation.AccordionControlElement element = null;

            // Only the two email pages are handled; any other page leaves element null, and the
            // method returns without changing the accordion.
            switch (page)
            {
                case OptionPage.EmailConfiguration:
                    element = this.itemEmailConfig;
                    break;

                case OptionPage.EmailRecipientList:
                    element = this.itemEmailRecipientList;
                    break;
            }

            if (element == null)
            {
                return;
            }

            Collection<DevExpress.XtraBars.Navigation.AccordionControlElement> col = this.navOptions.Elements[0].Elements;

            // The group's items are replaced by the chosen element alone, so afterwards the other
            // pages cannot be reached from the accordion.
            col.Clear();
            col.Add(element);

            // Hover and press backgrounds are made transparent so the lone item does not highlight
            // when clicked.
            element.Appearance.Hovered.BackColor = element.Appearance.Pressed.BackColor = Color.Transparent;

            // Under any skin other than the named dark one, the normal, pressed and hovered text
            // colors are set to the current skin's WindowText color.
            if (UserLookAndFeel.Default.ActiveLookAndFeel.ActiveSkinName != "Visual Studio 2013 Dark")
            {
                element.Appearance.Normal.ForeColor = element.Appearance.Pressed.ForeColor = element.Appearance.Hovered.ForeColor = CommonSkins.GetSkin(this.LookAndFeel).Colors.GetColor(CommonColors.WindowText);
            }

            // The element is selected after the list is rebuilt, so
            // navOptions_SelectedOptionChanged, which is wired to SelectedElementChanged, can show
            // and initialize its page.
            this.navOptions.SelectedElement = element;
        }

        /// <summary>
        /// Replaces the designer's fixed item captions with the localized GuiStrings values.
        /// </summary>
        private void ApplyUILanguage()
        {
            this.itemGeneral.Text = GuiStrings.General;
            this.itemReporting.Text = GuiStrings.Reporting;
            this.itemEmailConfig.Text = GuiStrings.EmailConfiguration;
            this.itemEmailRecipientList.Text = GuiStrings.EmailRecipientList;
        }

        private void emailRecipientList_Updated()
        {
            this.EmailRecipientListUpdated?.Invoke();
        }

        private void navOptions_SelectedOptionChanged(object sender, DevExpress.XtraBars.Navigation.SelectedElementChangedEventArgs e)
        {
            // Each branch keeps the frame page, SelectedOptionPage and the page control in step;
            // General needs no Initialize call.
            if (e.Element == this.itemGeneral)
            {
                this.nfOptions.SelectedPage = this.npGeneral;

                this.SelectedOptionPage = OptionPage.General;
            }

            else if (e.Element == this.itemReporting)
            {
                this.nfOptions.SelectedPage = this.npReporting;

                this.SelectedOptionPage = OptionPage.Reporting;

                this.reportsOptionsControl.Initialize();
            }


            else if (e.Element == this.itemEmailConfig)
            {
                this.nfOptions.SelectedPage = this.npEmailConfiguraion;

                this.SelectedOptionPage = OptionPage.EmailConfiguration;

                this.emailConfiguration.Initialize();
                // Passes false on entering the page; nfOptions_SelectedPageChanging passes true on
                // leaving it.
                this.emailConfiguration.HideWarningToolTip(false);
            }


            else if (e.Element == this.itemEmailRecipientList)
            {
                this.nfOptions.SelectedPage = this.npEmailRecipientList;

                this.SelectedOptionPage = OptionPage.EmailRecipientList;

                this.emailRecipientList.Initialize();
                this.emailRecipientList.HideWarningToolTip(false);
            }
        }

        /// <summary>
        /// Acts on the page being left: email configuration is saved without prompting, while the
        /// recipient list is only validated. Each then hides its warning tooltip.
        /// </summary>
        private void nfOptions_SelectedPageChanging(object sender, DevExpress.XtraBars.Navigation.SelectedPageChangingEventArgs e)
        {
            //Automatically save email configuration on page changed
            if(e.OldPage == this.npEmailConfiguraion)
            {
                this.emailConfiguration.Save();
                this.emailConfiguration.HideWarningToolTip(true);
            }
            else if(e.OldPage == this.npEmailRecipientList)
            {
                this.emailRecipientList.CheckValidation();
                this.emailRecipientList.HideWarningToolTip(true);
            }
        }       
    }
}
