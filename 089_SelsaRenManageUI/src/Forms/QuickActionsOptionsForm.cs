/*
 * A modal settings dialog for five quick actions: scan, health check, compare, snapshot and
 * document. Picking an item in the left accordion switches the matching page of the navigation
 * frame. On load, each page's control is filled from the shared ManageOptions.Instance. OK
 * validates all five pages together, writes each page's settings back to that instance and then
 * closes the dialog. The defaults button refills the controls with built-in defaults and saves
 * nothing until OK is pressed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SelsaRen.Manage.Shared;
using SelsaRen.Manage.Shared.ViewModels.SettingsViewModels;
using SelsaRen.Manage.UI.Controls;
using SelsaRen.Manage.UI.Controls.Defaults;
using SelsaRen.Manage.Shared.ViewModels.QuickOptionsViewModels;
using SelsaRen.Common.UI.Forms;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraLayout;
using DevExpress.XtraEditors;
using SelsaRen.Manage.Shared.Tools;
using DevExpress.Utils;
using SelsaRen.Manage.Shared.Properties;

namespace SelsaRen.Manage.UI.Forms
{
    public partial class QuickActionsOptionsForm : axBaseForm
    {
        DevExpress.XtraBars.Navigation.AccordionControlElement m_lastSelectedItem;
        INavigationPage m_lastSelectedPage;

        public ManageOptions OnLoadOptions = new ManageOptions();

        public QuickActionsOptionsForm()
        {
            InitializeComponent();
            // Detaches the accordion from the layout control's shared style, which the designer
            // assigned to it.
            accNavigation.StyleController = null;
            // Starts on the Scan item. The designer had the health-check page selected, so the
            // frame's page is expected to follow this selection through the change handler.
            accNavigation.SelectedElement = accQScan;
        }

        /// <summary>
        /// Maps each accordion item to its navigation page. Any other element, such as the hidden
        /// group header, leaves the page unchanged, but the fields below are still updated.
        /// </summary>
        private void accNavigation_SelectedElementChanged(object sender, SelectedElementChangedEventArgs e)
        {
            if (e == null)
                return;

            if (e.Element == accQScan)
            {
                navigationFrame.SelectedPage = npQScan;
            }
            else if (e.Element == accQHealthCheck)
            {
                navigationFrame.SelectedPage = npQHealthCheck;
            }
            else if (e.Element == accQCompare)
            {
                navigationFrame.SelectedPage = npQCompare;
            }
            else if (e.Element == accQDocument)
            {
                navigationFrame.SelectedPage = npQDocument;
            }
            else if (e.Element == accQSnapshot)
            {
                navigationFrame.SelectedPage = npQSnapshot;
            }

            // Records the current element and page after every change, whether or not a page
            // switch happened.
            m_lastSelectedItem = accNavigation.SelectedElement;
            m_lastSelectedPage = navigationFrame.SelectedPage;
        }

        /// <summary>
        /// Settings are read from the controls twice, once inside Validation and again here. If
        /// validation fails, DialogResult stays unset and the dialog remains open for correction.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (Validation())
            {
                // Each Save method calls ManageOptions.Instance.Save itself, so one OK press
                // performs five saves in this order.
                SaveQuickScanOptions(scanControl.GetQuickScanSettings());
                SaveQuickDocumentationOptions(quickDocumentDefaultsControl.GetQuickDocumentationSettings());
                SaveQuickHealthCheckOptions(quickHealthCheckDefaultsControl.GetQuickHealthCheckSettings());
                SaveQuickSnapshotOptions(quickSnapshotDefaultsControl.GetQuickSnapshotSettings());
                SaveQuickComparisonOptions(quickCompareDefaultsControl.GetQuickComparisonSettings());

                MetroMessage.Info(this, Properties.Resources.QuickActionSettingsSaved);
                DialogResult = DialogResult.OK;
            }
        }
        /// <summary>
        /// Collects every failing section into one comma-separated list, always in the fixed order
        /// Scan, Document, Health check, Snapshot, Compare. For example, a scan with no service
        /// ticked plus an empty health-check list gives "Scan, Health check".
        /// </summary>
        private bool Validation()
        {
            QuickScanViewModel qscan = scanControl.GetQuickScanSettings();
            QuickDocumentationViewModel qdocument = quickDocumentDefaultsControl.GetQuickDocumentationSettings();
            List<HealthCheckMyDefaultViewModel> qhealthCheck = quickHealthCheckDefaultsControl.GetQuickHealthCheckSettings();
            QuickSnapshotViewModel snapshotSetting = quickSnapshotDefaultsControl.GetQuickSnapshotSettings();
            QuickComparisonViewModel comparisonSetting = quickCompareDefaultsControl.GetQuickComparisonSettings();
            string errorString = "";
            // Scan fails when none of the four service types is included, or when the IP range is
            // enabled but either end of it is empty.
            if ((!qscan.IncludeSQLServer && !qscan.IncludeSSAS && !qscan.IncludeSSIS && !qscan.IncludeSSRS) || (qscan.IPChecked && (string.IsNullOrEmpty(qscan.FromIP) || string.IsNullOrEmpty(qscan.ToIP))))
            {
                errorString += "Scan";
            }
            if (string.IsNullOrEmpty(qdocument.NameTemplate) || string.IsNullOrEmpty(qdocument.FolderName) || qdocument.QuickActionFilterNodes.Count == 0)
            {
                // The separator is added only when something is already listed, so the first entry
                // never starts with a comma.
                errorString = string.IsNullOrEmpty(errorString) ? "Document" : errorString + ", Document";
            }
            if (qhealthCheck.Count == 0)
            {
                errorString = string.IsNullOrEmpty(errorString) ? "Health check" : errorString + ", Health check";
            }
            if (string.IsNullOrEmpty(snapshotSetting.NameTemplate) || snapshotSetting.QuickActionFilterNodes.Count == 0)
            {
                errorString = string.IsNullOrEmpty(errorString) ? "Snapshot" : errorString + ", Snapshot";
            }
            if (comparisonSetting.QuickActionFilterNodes.Count == 0)
            {
                errorString = string.IsNullOrEmpty(errorString) ? "Compare" : errorString + ", Compare";
            }

            // An empty string means every section passed. Otherwise the list is appended directly
            // after the resource text and shown to the user.
            if(!string.IsNullOrEmpty(errorString))
            {
                MetroMessage.Info(this, Properties.Resources.FollowingSettingsNotConfigured + errorString);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Like the four public Save methods below, this replaces one property on the shared
        /// options instance and persists the whole instance at once.
        /// </summary>
        private void SaveQuickComparisonOptions(QuickComparisonViewModel quickComparisonSettings)
        {
            ManageOptions.Instance.QuickComparisonOptions = quickComparisonSettings;
            ManageOptions.Instance.Save();
        }

        public void SaveQuickScanOptions(QuickScanViewModel quickScanSettings)
        {
            ManageOptions.Instance.QuickScanOptions = quickScanSettings;
            ManageOptions.Instance.Save();
        }

        public void SaveQuickDocumentationOptions(QuickDocumentationViewModel quickDocumentationSettings)
        {
            ManageOptions.Instance.QuickDocumentationOptions = quickDocumentationSettings;
            ManageOptions.Instance.Save();
        }

        public void SaveQuickHealthCheckOptions(List<HealthCheckMyDefaultViewModel> quickHealthCheckSettings)
        {
            var checkedNodes = quickHealthCheckDefaultsControl.TreeListControl.treeList.GetAllCheckedNodes();
            ManageOptions.Instance.QuickHealthCheckOptions = quickHealthCheckSettings;
            ManageOptions.Instance.Save();
        }

        public void SaveQuickSnapshotOptions(QuickSnapshotViewModel quickSnapshotSettings)
        {
            ManageOptions.Instance.QuickSnapshotOptions = quickSnapshotSettings;
            ManageOptions.Instance.Save();
        }

        /// <summary>
        /// The scan page loads from the stored options here. The other four controls refresh their
        /// own tree nodes and checks through their own methods.
        /// </summary>
        private void DefaultsForm_Load(object sender, EventArgs e)
        {
            scanControl.LoadQucikScanViewModel(ManageOptions.Instance.QuickScanOptions);
            quickHealthCheckDefaultsControl.SetCategoryNodes();
            quickSnapshotDefaultsControl.TreeListControl.CheckDefaultSnaphotFilterNodes();
            quickCompareDefaultsControl.treeListControl.CheckDefaultComparisonFilterNodes();
            quickDocumentDefaultsControl.treelistControl.CheckDefaultDocumenterFilterNodes();
        }

        /// <summary>
        /// Setting DialogResult closes a modal form, and nothing is written because no Save call is
        /// made.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Health-check defaults go into the Temp property rather than QuickHealthCheckOptions, and
        /// then the control rebuilds its nodes. No Save is called here, so these defaults become
        /// stored only through OK.
        /// </summary>
        private void BtnSelsaRenDefault_Click(object sender, EventArgs e)
        {
            QuickScanViewModel scanDefault = ManageOptions.Instance.QuickScanOptionsDefault();
            scanControl.LoadQucikScanViewModel(scanDefault);
            ManageOptions.Instance.QuickHealthCheckOptionsTemp = ManageOptions.Instance.QuickHealthCheckOptionsDefault();
            quickHealthCheckDefaultsControl.SetCategoryNodes();
            quickSnapshotDefaultsControl.TreeListControl.CheckDefaultSnaphotFilterNodes1();
            quickSnapshotDefaultsControl.SetTemplateName();
            quickCompareDefaultsControl.treeListControl.CheckDefaultComparisonFilterNodes1();
            quickCompareDefaultsControl.SetDefultValue();
            quickDocumentDefaultsControl.treelistControl.CheckDefaultDocumenterFilterNodes1();
            quickDocumentDefaultsControl.SetDefaultValue();
        }
    }
}
