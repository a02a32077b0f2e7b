/*
 * Implements the general options page. When the control loads, its spin editors, Yes/No combo
 * boxes and working-copy text box are bound to a GeneralOptionsViewModel model, and a clone of
 * that model is kept so that OnCancel can restore it. Save only moves the repository working copy,
 * after a Yes/No/Cancel question. The move copies the files, updates paths and workspaces, deletes
 * the old directories and reports telemetry, and any failure rolls the new folder and the text box
 * back. The TFS check-in policy controls stay hidden unless some configured link's driver supports
 * work item association.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.SC;
using SelsaRen.Common.SourceControl.UI.NewImplementation.Extensions;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.SourceControl.Domain;
using SelsaRen.SourceControl.Domain.Options;
using SelsaRen.SourceControl.Presentation.Database;
using SelsaRen.SourceControl.Presentation.Options.Utils;
using SelsaRen.SourceControl.Presentation.Options.ViewModels;
using SelsaRen.UI;
using DevExpress.Utils.MVVM;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using SelsaRen.Common.Misc;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.UI.NewImplementation.Forms.Initializer;
using SelsaRen.SourceControl.Presentation.Properties;
using System.IO;
using SelsaRen.SourceControl.Domain.Options.Models;

namespace SelsaRen.SourceControl.Presentation.Options.Views
{
    public partial class GeneralOptions : XtraUserControl, IOptions, IManualUpdateOptions, ICancelOptions
    {
        /// <summary>
        /// Snapshot taken in SetBindings right after binding; OnCancel writes it back to the
        /// application's General options.
        /// </summary>
        private GeneralOptionsModel m_cloneModel;
        private MVVMContextFluentAPI<GeneralOptionsViewModel> m_fluentApi;
        /// <summary>
        /// Baseline path that Save compares the text box against; it changes only after a move
        /// fully succeeds or on load.
        /// </summary>
        public string WorkingCopy;
        /// <summary>
        /// Converters for the Yes/No combos; the reverse one matches the exact, case-sensitive text
        /// "Yes", so any other value maps to false.
        /// </summary>
        readonly Func<bool, object> m_boolToString = t => t ? "Yes" : "No";
        readonly Func<object, bool> m_stringToBool = t => t.ToString().Equals("Yes");

        public GeneralOptions()
        {
            InitializeComponent();
            // Bindings are deferred to Load, so m_fluentApi and m_cloneModel stay unset until the
            // control has been shown.
            this.Load += (s, e) => SetBindings();

            SetTooltips();

            serverAndDatabaseControl1.DatabaseChanged += OnDatabaseChanged;
            // Lets OnCheckedChanging veto toggling the policy check box when no database is
            // selected.
            this.checkEditApplyPolicy.EditValueChanging += OnCheckedChanging;

            telemetryOptions.TelemetryOption = NewApplicationOptions.Instance;
            this.txtWorkingRepo.Properties.Buttons[0].ImageOptions.Image = SelsaRen.Common.UI.IconsExtensions.Small(SelsaRen.Common.UI.Icons.Folder);
            txtWorkingRepo.ButtonClick += TxtWorkingRepoOnButtonClick;
            // Runs once at construction, so links added later do not reveal the TFS controls until
            // the page is rebuilt.
            ShowTfsCheckInPolicy();
        }

        
        /// <summary>
        /// Cancels every attempted change of the check box while LinkDatabaseInfo is null, and
        /// tells the user to pick a server and database first.
        /// </summary>
        private void OnCheckedChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            if (serverAndDatabaseControl1.LinkDatabaseInfo != null)
            {
                return;
            }
            MetroMessage.Info(this, "Select server and database before applying policy check");
            e.Cancel = true;
        }

        /// <summary>
        /// Does nothing unless the text box differs from WorkingCopy; the other options reach the
        /// model through the bindings, not through this method.
        /// </summary>
        public void Save()
        {
            string oldWorkingCopyLocation = WorkingCopy;
            string newWorkingCopyLocation = txtWorkingRepo.Text;
            if (oldWorkingCopyLocation != newWorkingCopyLocation)
            {
                var result = MetroMessage.Question(this, GUIStrings.QUESTION_TO_CHANGE_WORKSPACE,
                    MessageBoxButtons.YesNoCancel);
                if (result == DialogResult.Cancel)
                {
                    // Setting DialogResult to None keeps the parent dialog open, so the user can
                    // keep editing after choosing Cancel.
                    if (ParentForm != null)
                        ParentForm.DialogResult = DialogResult.None;
                    return;
                }
                else if (result == DialogResult.No)
                {
                    // No reverts the text box so that a later Save sees no change.
                    txtWorkingRepo.Text = oldWorkingCopyLocation;
                    MetroMessage.Info(this, GUIStrings.CHANGES_WERE_NOT_APPLIED);
                    return;
                }
                else
                {
                    UpdateWorkingCopyOfRepository(oldWorkingCopyLocation, newWorkingCopyLocation);
                }
            }                     
        }

        public bool IsFooterVisible => true;

        public bool LoadDefaults()
        {
            // Pushes a newly constructed model's values into the editors, and the bindings then
            // carry them into the view model.
            SetOptions(new GeneralOptionsModel());
            return true;
        }

        private void SetOptions(GeneralOptionsModel generalOptionsModel)
        {
            seTickInterval.EditValue = generalOptionsModel.ListenerTickIntervalInSec;
            seHistoryListMaxCount.EditValue = generalOptionsModel.HistoryChangeSetsNumber;
            seLabelListMaxCount.EditValue = generalOptionsModel.LabelsNumber;
            // Writes the strings "Yes"/"No" because they are the combo items and what
            // m_stringToBool expects.
            cbWarnPendingChanges.EditValue = generalOptionsModel.WarnAboutPendChanges ? "Yes" : "No";
            cbWarnAdminTab.EditValue = generalOptionsModel.AdminTabMessageShow ? "Yes" : "No";
            txtWorkingRepo.EditValue = generalOptionsModel.WorkingRepositoryCopy;
        }

        public bool LoadMyDefaults(MyDefaultsOptions options)
        {
            // A null General section reports failure and leaves the editors as they are.
            if (options.General == null)
            {
                return false;
            }
            SetOptions(options.General);

            return true;
        }

        public string OptionName => "General";

        public bool UpdateMyDefaults(MyDefaultsOptions myDefaults)
        {
            // Stores the bound view model's model, which already holds the user's edits through
            // the bindings.
            myDefaults.General = m_fluentApi.ViewModel.Model;
            return true;
        }

        public void UpdateWorkingCopyOfRepository(string oldWorkingCopyLocation, string newWorkingCopyLocation)
        {
            // Marks the point of no return: once paths and workspaces point at the new location,
            // the catch block no longer deletes the new folder or reverts the text box.
            bool pathsUpdated = false;
            try
            {
                SelsaRen.Common.SourceControl.UI.NewImplementation.Forms.Initializer.Initializer.Start(
                    GUIStrings.UPDATING_REPO_WORKING_PATH);
                //ensure that the new wc path exist
                if (!Directory.Exists(newWorkingCopyLocation))
                {
                    Directory.CreateDirectory(newWorkingCopyLocation);
                }

                // If either the copy or the path update fails, the partly filled new folder is
                // cleaned, the progress display stops, the text box reverts, and the user is told
                // nothing changed.
                if (!WorkingCopyOfRepository.CopyToNewWorkingDirectory(oldWorkingCopyLocation, newWorkingCopyLocation))
                {
                    IOHelper.CleanDirectory(newWorkingCopyLocation, true);
                    Initializer.Stop();
                    txtWorkingRepo.Text = oldWorkingCopyLocation;
                    MetroMessage.Info(PresentationLayer.MainWindow, GUIStrings.CHANGING_WORKING_COPY_NOT_DONE);
                    return;
                }

                if (!WorkingCopyOfRepository.UpdatePathsAndWorkspaces(oldWorkingCopyLocation, newWorkingCopyLocation))
                {
                    IOHelper.CleanDirectory(newWorkingCopyLocation, true);
                    Initializer.Stop();
                    txtWorkingRepo.Text = oldWorkingCopyLocation;
                    MetroMessage.Info(PresentationLayer.MainWindow, GUIStrings.CHANGING_WORKING_COPY_NOT_DONE);
                    return;
                }
                pathsUpdated = true;
                WorkingCopy = newWorkingCopyLocation;
                // Old directories are removed only after the new location is fully in use, so a
                // failure here leaves two copies rather than none.
                WorkingCopyOfRepository.DeleteOldWorkingDirectories(oldWorkingCopyLocation);
                Initializer.Stop();

                MetroMessage.Info(PresentationLayer.MainWindow, GUIStrings.WORKING_COPY_PATH_CHANGED_SUCCESSFULLY);

                // Classifies each path by whether it contains the application's AppData folder;
                // for example, moving from under AppData to another drive reports Default to
                // NotDefault.
                string fromLocation =
                    oldWorkingCopyLocation.Contains(ProductInfo.Instance.ApplicationAppDataFolder)
                        ? "Default"
                        : "NotDefault";
                string toLocation = newWorkingCopyLocation.Contains(ProductInfo.Instance.ApplicationAppDataFolder)
                    ? "Default"
                    : "NotDefault";
                Telemetry.Instance.FeatureChange("Options.General", "WorkingCopyOfRepository",
                    fromLocation, toLocation);
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                Initializer.Stop();
                // Rollback happens only for failures before pathsUpdated; later exceptions are
                // just logged.
                if (!pathsUpdated)
                {
                    if (Directory.Exists(newWorkingCopyLocation))
                        IOHelper.CleanDirectory(newWorkingCopyLocation, true);
                    txtWorkingRepo.Text = oldWorkingCopyLocation;
                    MetroMessage.Info(PresentationLayer.MainWindow, GUIStrings.CHANGING_WORKING_COPY_NOT_DONE);
                }
            }
        }

        private static bool CheckIfGitLinkedInThisSession()
        {
            try
            {
                // Any value of the "Linked" environment variable, even an empty one, counts as
                // linked; only an unset variable gives false. Exceptions are logged and rethrown.
                var linkedEnv = Environment.GetEnvironmentVariable("Linked");
                return linkedEnv != null;
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                throw;
            }
        }

        private void OnDatabaseChanged(object sender, EventArgs e)
        {
            // Mirrors the chosen database's check-in policy into the check box; this assignment
            // also raises CheckedChanged, which writes the same value back.
            checkEditApplyPolicy.Checked = serverAndDatabaseControl1.LinkDatabaseInfo.SourceControlConnectionInfo.CheckInPolicy;
        }

        void SetBindings()
        {
            var viewModel = new GeneralOptionsViewModel();
            // The context is created with the designer's components container, so it is disposed
            // together with the control.
            var mvvmContext = new MVVMContext(components);
            mvvmContext.SetViewModel(typeof(GeneralOptionsViewModel), viewModel);
            m_fluentApi = mvvmContext.OfType<GeneralOptionsViewModel>();

            m_fluentApi.SetBinding(seTickInterval, c => c.EditValue, vm => vm.Model.ListenerTickIntervalInSec);

            m_fluentApi.SetBinding(seHistoryListMaxCount, c => c.EditValue,
                vm => vm.Model.HistoryChangeSetsNumber);

            m_fluentApi.SetBinding(seLabelListMaxCount, c => c.EditValue,
                vm => vm.Model.LabelsNumber);
            m_fluentApi.SetBinding(cbWarnPendingChanges, c => c.EditValue,
                vm => vm.Model.WarnAboutPendChanges, m_boolToString, m_stringToBool);

            m_fluentApi.SetBinding(cbWarnAdminTab, c => c.EditValue,
                vm => vm.Model.AdminTabMessageShow, m_boolToString, m_stringToBool);

            m_fluentApi.SetBinding(seLabelListMaxCount, c => c.EditValue,
                vm => vm.Model.LabelsNumber);

            m_fluentApi.SetBinding(txtWorkingRepo, c => c.EditValue,
                vm => vm.Model.WorkingRepositoryCopy);

            // The clone and the WorkingCopy baseline are taken after binding and before any user
            // edit, so they hold the values as loaded.
            m_cloneModel = m_fluentApi.ViewModel.Model.Clone();
            WorkingCopy = m_fluentApi.ViewModel.Model.WorkingRepositoryCopy;
        }

        private void SetTooltips()
        {
            infoTipObjectStatus.SetTooltip(GUIStrings.STATUS_CHECK_UP_INTERVAL);
            infoTipNumberOfChangesets.SetTooltip(GUIStrings.HISTORY_CHANGESETS_NUMBER);
            infoTipNumberOfLabels.SetTooltip(GUIStrings.LABELS_NUMBER);
            infoTipPendingChanges.SetTooltip(GUIStrings.WARN_ABOUT_PEND_CHANGES);
            infoTipChangingPolicies.SetTooltip(GUIStrings.WARN_POLICIES_CHANGING);
            infoTipWorkingCopy.SetTooltip(GUIStrings.REPO_WORKING_COPY);
            infoTipApplyPolicy.SetTooltip(GUIStrings.TFS_POLICY_CHECKING);
        }

        private void ShowTfsCheckInPolicy()
        {
            var providers = NewApplicationOptions.Instance.LinksCollection.Links;
            // With no links, or no link whose driver supports work item association, the TFS
            // controls stay hidden.
            if (!providers.Any()) return;
            if (!providers.Any(list =>
                SourceControlDriver.Driver(list.SourceControlConnectionInfo).InvokeSafe(sc =>
                    sc.SupportWorkItemAssociation()))) return;

            ShowTfsCheckInPolicyControls();
        }

        private void ShowTfsCheckInPolicyControls()
        {
            // Reveals the layout items that the designer marks as never visible: the server and
            // database picker, the heading, the check box, its tip and their spacers.
            layoutControlItem14.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            layoutControlItem4.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            layoutControlItem5.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            layoutControlItem6.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            emptySpaceItem8.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            emptySpaceItem1.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
        }


        private void TxtWorkingRepoOnButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Browsing is refused while a link exists in this session, and the user is told to
            // restart instead.
            if (CheckIfGitLinkedInThisSession())
            {
                MetroMessage.Info(this, GUIStrings.RESET_SSMS_IN_CASE_OF_GIT_LINKING);
                return;
            }
            using (XtraFolderBrowserDialog m_folderBrowser = new XtraFolderBrowserDialog())
            {
                m_folderBrowser.Description = GUIStrings.REPO_WORKING_COPY;
                m_folderBrowser.Title = "Browse for folder";

                if (m_folderBrowser.ShowDialog(this) == DialogResult.OK)
                {
                    // Paths of 220 characters or more are rejected; for example, a 230-character
                    // path shows a warning and leaves the text box unchanged.
                    if (m_folderBrowser.SelectedPath.Length >= 220)
                    {
                        MetroMessage.Warning(this, GUIStrings.CHANGE_WORKING_COPY_LOCATION_CLOSER_TO_ROOT, MessageBoxButtons.OK);
                        return;
                    }
                    // Requires an empty folder: any file or subfolder in it cancels the choice.
                    if (Directory.EnumerateFileSystemEntries(m_folderBrowser.SelectedPath).Any())
                    {
                        MetroMessage.Info(this, GUIStrings.CHOOSE_EMPTY_FOLDER);
                        return;
                    }
                    // Only fills the text box; the actual move happens in Save.
                    txtWorkingRepo.Text = m_folderBrowser.SelectedPath;
                }
            }
        }

        private void CheckEditApplyPolicy_CheckedChange(object sender, EventArgs e)
        {
            // Writes the check box state straight into the selected database's connection info, so
            // the change takes effect without Save.
            serverAndDatabaseControl1.LinkDatabaseInfo.SourceControlConnectionInfo.CheckInPolicy = checkEditApplyPolicy.Checked;
            var checkEdit = sender as CheckEdit;

            // Telemetry is skipped when there is no previous value; otherwise it records old and
            // new state, for example "False" to "True".
            if (checkEdit?.OldEditValue == null) return;
            Telemetry.Instance.FeatureChange("Options.General", "ApplyPolicy", checkEdit.OldEditValue.ToString(), checkEdit.Checked.ToString());
        }

        public void OnCancel()
        {
            // Restores the snapshot from SetBindings and discards bound edits. A completed
            // working-copy move is not undone.
            NewApplicationOptions.Instance.General = m_cloneModel;
        }
    }
}
