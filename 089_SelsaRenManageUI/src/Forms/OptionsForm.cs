/*
 * Runs the options dialog: an accordion on the left chooses which of four option pages the
 * navigation frame shows, and each page control loads its values from ManageOptions.Instance when
 * the form loads. OK checks the health, documentation and general pages in that order and stops at
 * the first one that fails. It then has every page write back, saves ManageOptions, reapplies
 * themes and closes with OK. The defaults buttons only refill the page controls, from built-in
 * defaults or from the stored "my" copies.
 */
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Manage.Shared;
using SelsaRen.Manage.UI.Controls;
using SelsaRen.Manage.UI.Controls.Options;
using SelsaRen.Manage.UI.Properties;
using DevExpress.XtraBars.Navigation;
using System;

namespace SelsaRen.Manage.UI.Forms
{
    public partial class OptionsForm : axBaseForm
    {
        #region Fields

        /// <summary>
        /// Set at the end of every selection change to the accordion element and frame page that
        /// are current after that change.
        /// </summary>
        private AccordionControlElement m_lastSelectedItem;
        private INavigationPage m_lastSelectedPage;

        #endregion

        #region Constructors

        public OptionsForm()
        {
            InitializeComponent();
            // Removes the lcRoot style controller that the designer gave the accordion, so the
            // accordion keeps its own look.
            accNavigation.StyleController = null;
            // The designer leaves the frame's SelectedPage on npInventory; this makes General the
            // selected accordion item.
            accNavigation.SelectedElement = accGeneral;
            // Replaces the designer's FixedDialog border with FixedSingle.
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        }

        #endregion

        #region Implementation

        /// <summary>
        /// Maps each of the four item elements to its page; any other element leaves the page as it
        /// was but is still recorded below.
        /// </summary>
        private void accNavigation_SelectedElementChanged(object sender, SelectedElementChangedEventArgs e)
        {
            if (e == null)
            {
                return;
            }
            if (e.Element == accGeneral)
            {
                navigationFrame.SelectedPage = npGeneral;
            }
            else if (e.Element == accHealth)
            {
                navigationFrame.SelectedPage = npHealth;
            }
            else if (e.Element == accInventory)
            {
                navigationFrame.SelectedPage = npInventory;
            }
            else if (e.Element == accDocumentation)
            {
                navigationFrame.SelectedPage = npDocumentation;
            }

            m_lastSelectedItem = accNavigation.SelectedElement;
            m_lastSelectedPage = navigationFrame.SelectedPage;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            #region validate before saving

            // A false result returns before any SaveSettings call, so nothing is written and the
            // dialog stays open.
            if (!healthOptionsControl1.ValidateHealthOptionsControl())
                return;
            if (!documentationOptionsControl1.ValidateDocumentSettings())
                return;
            if (!generalOptionsControl.ValidateGeneralSettings())
                return;
            #endregion
            healthOptionsControl1.SaveSettings(ManageOptions.Instance.HealthSettingsViewModel);
            inventoryOptionsControl1.SaveSettings();
            generalOptionsControl.SaveSettings(ManageOptions.Instance.GeneralSettings);
            documentationOptionsControl1.SaveSettings();
            // Runs after all four pages have written into the shared instance, so one save
            // persists every page.
            ManageOptions.Instance.Save();
            Theming.ApplyThemes(ManageOptions.Instance);
            // Setting DialogResult on a modal form closes it.
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void OptionsForm_Load(object sender, EventArgs e)
        {
            generalOptionsControl.LoadOptionsSettings(ManageOptions.Instance.GeneralSettings);
            documentationOptionsControl1.LoadDocumentationSettings();
            inventoryOptionsControl1.LoadSettings();
            healthOptionsControl1.LoadSettings(ManageOptions.Instance.HealthSettingsViewModel);
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        /// <summary>
        /// Resets only the controls on screen; the new values reach ManageOptions when OK is
        /// pressed.
        /// </summary>
        private void BtnSelsaRenDefaults_Click(object sender, EventArgs e)
        {
            documentationOptionsControl1.SetDefaults();
            inventoryOptionsControl1.LoadDefaultSettings();
            healthOptionsControl1.SetHealthDefaults();
            generalOptionsControl.LoadDefaults();
        }

        private void btnLoadMyDefaults_Click(object sender, EventArgs e)
        {
            // All three stored copies must exist; inventory settings are not checked here.
            if (ManageOptions.Instance.MyHealthSettingViewModel == null || ManageOptions.Instance.MyDefaultDocumentationOutput == null || ManageOptions.Instance.MyGeneralSettings == null)
            {
                MetroMessage.Info(this, Resources.NoMyDefaults);
                return;
            }
            inventoryOptionsControl1.LoadMySettings();
            healthOptionsControl1.LoadSettings(ManageOptions.Instance.MyHealthSettingViewModel);
            documentationOptionsControl1.SetMyDefaults();
            generalOptionsControl.LoadOptionsSettings(ManageOptions.Instance.MyGeneralSettings);
        }

        private void btnSaveMyDefaults_Click(object sender, EventArgs e)
        {
            inventoryOptionsControl1.SaveMySettings();
            healthOptionsControl1.SaveSettings(ManageOptions.Instance.MyHealthSettingViewModel);
            documentationOptionsControl1.SaveMySettings();
            // A new view model replaces the stored one before the general page fills it.
            ManageOptions.Instance.MyGeneralSettings = new Shared.ViewModels.SettingsViewModels.GeneralSettingsViewModel();
            generalOptionsControl.SaveSettings(ManageOptions.Instance.MyGeneralSettings);
        }
        #endregion

    }
}
