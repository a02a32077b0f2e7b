/*
 * Shows the alert rules in a grid grouped by status and category, and drives the toolbar and
 * context-menu commands that add, edit, delete, enable or disable, import, export and reset them.
 * The work is delegated to AlertsManagementViewModel, mostly on worker threads behind the
 * IntegratedWait overlay, and each change ends in AlertsRefreshed, which marshals to the UI
 * thread, refreshes the bound grid and switches between the grid page and the empty-list page.
 * Adding or editing swaps the layout for an AlertSetup wizard whose completion hands the edited
 * monitor back to the view model. InitializeInternal must run before any command, because it
 * creates the view model and the wait overlay that the handlers dereference.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using SelsaRen.Audit.Shared.Alerts;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Audit.UI.Shared.Controls.Alerts.AlertWizard;
using SelsaRen.Audit.UI.Shared.Forms.AdvancedFilter;
using SelsaRen.Audit.UI.Shared.Properties;
using SelsaRen.Audit.UI.Shared.Helpers;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;

namespace SelsaRen.Audit.UI.Shared.Controls.Alerts.AlertsManagement
{
    public partial class AlertsManagement : BaseControl
    {
        #region Fields

        /// <summary>
        /// Monitor being edited in the open wizard, or null when the wizard was opened to create a
        /// rule; AlertSetupWizard_WizardCompleted reads it to choose between adding and updating.
        /// </summary>
        private SelsaRen.Audit.Shared.Alerts.AlertsMonitor m_alert;
        /// <summary>
        /// Wizard currently hosted in this control; InitializeAlertSetup replaces it each time the
        /// wizard is opened, so only one is in Controls at a time.
        /// </summary>
        private AlertSetup m_alertSetup;
        /// <summary>
        /// Owns AlertsManagementList, which is the grid's DataSource; it stays null until
        /// InitializeInternal, and ReinitializeInternal treats null as "not initialized yet".
        /// </summary>
        private AlertsManagementViewModel m_alertsViewModel;
        private IntegratedWait m_wait;
        /// <summary>
        /// Compared with the group row column's Caption, not its Name, in CustomDrawGroupRow; it
        /// matches the caption the designer gives colAlertCategory.
        /// </summary>
        private static string COL_ALERT_CATEGORY = "colAlertCategory";

        #endregion

        #region Properties

        /// <summary>
        /// Returns true if list of alert rules is empty
        /// </summary>
        public bool NoAlertRules
        {
            get
            {
                // Requires InitializeInternal to have run, since the list is read from
                // m_alertsViewModel.
                return !m_alertsViewModel.AlertsManagementList.Any();
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes new instance of class AlertsManagement
        /// </summary>
        public AlertsManagement()
        {
            InitializeComponent();
        }

        #endregion

        #region Methods - private

        /// <summary>
        /// Opens alert setup wizard in which user can add or edit alerting rule
        /// </summary>
        /// <param name="createNewAlert">True if user clicked on Add button
        /// False if user clicked on Edit button</param>
        private void AddOrEditAlert(bool createNewAlert)
        {
            // The catch below sees only errors raised while starting the task; the body runs on a
            // worker thread.
            try
            {
                Task.Run(() =>
                {
                    m_wait.ShowWait(() =>
                    {
                        // ValidateAlerts shows its own warning, so a failure just ends the command
                        // silently here.
                        if (!ValidateAlerts())
                        {
                            return;
                        }

                        if (createNewAlert)
                        {
                            // A null m_alert marks add mode for AlertSetupWizard_WizardCompleted.
                            m_alert = null;
                            InitializeAlertSetup(null);
                        }
                        else
                        {
                            AlertsManagementWrapper wrapper = GetSelectedAlert();
                            // No wizard opens when nothing is selected or the focused row does not
                            // resolve to a rule in the view model list, for example after focus
                            // lands on a group row.
                            if (gridViewAlertsManagement.SelectedRowsCount == 0 || wrapper == null)
                            {
                                return;
                            }

                            string alertValidation = string.Empty;
                            // Per-rule check of the servers the rule targets; any non-empty
                            // message blocks editing and is shown to the user.
                            if (!string.IsNullOrEmpty(alertValidation = m_alertsViewModel.SQLServersBeingAuditedValidation(wrapper.AlertMonitor)))
                            {
                                MetroMessage.Warning(FindForm(), alertValidation, MessageBoxButtons.OK);
                                return;
                            }

                            // Stored before the wizard opens so completion knows this is an update
                            // of an existing rule.
                            m_alert = wrapper.AlertMonitor;
                            InitializeAlertSetup(wrapper.AlertMonitor);
                        }

                        // Refreshes the grid and the empty-list page while the wizard is already
                        // showing.
                        AlertsRefreshed();
                    }, GuiStrings.Loading, GuiStrings.PleaseWait);
                });
            }
            catch (Exception ex)
            {
                MetroMessage.Exception(FindForm(), ex);
                Logger.Exception(ex);
            }
        }       


           
        /// <summary>
        /// Triggered when user cancels wizard
        /// </summary>
        private void AlertSetup_WizardCanceled()
        {
            // Wizard events may arrive off the UI thread; the handler re-enters itself through
            // Invoke and stops.
            if (InvokeRequired)
            {
                Invoke(new Action(AlertSetup_WizardCanceled));
                return;
            }

            // Hides the wizard and brings back the grid layout and summary panel.
            ShowSetupWizard(false);
        }

        /// <summary>
        /// Triggered when users wizard completes and alerts gets updated
        /// </summary>
        private void AlertSetupWizard_WizardCompleted(SelsaRen.Audit.Shared.Alerts.AlertsMonitor alertsMonitor)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<SelsaRen.Audit.Shared.Alerts.AlertsMonitor>(AlertSetupWizard_WizardCompleted), alertsMonitor);
                return;
            }

            AlertsManagementWrapper wrapper;
            if (m_alert == null)
            {
                // in case that alerts management is opened in add mode, create new alert rule
                wrapper = new AlertsManagementWrapper(alertsMonitor);
            }
            else
            {
                // In edit mode the focused row is re-read; if it no longer resolves to a rule, the
                // result is saved as a new wrapper instead.
                AlertsManagementWrapper selectedAlert = GetSelectedAlert();
                if (selectedAlert == null)
                {
                    wrapper = new AlertsManagementWrapper(alertsMonitor);
                }
                else
                {
                    wrapper = selectedAlert;
                    // Replaces the monitor on the wrapper already held in the list, so the grid
                    // row shows the change after the refresh.
                    wrapper.AlertMonitor = alertsMonitor;
                }
            }

            // Saving runs on a worker; failures are logged there and the message box is posted
            // back to the UI thread with BeginInvoke.
            Task.Run(() =>
            {
                try
                {
                    m_alertsViewModel.AddOrUpdateAlert(wrapper);
                    AlertsRefreshed();
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                    BeginInvoke(new Action(() => MetroMessage.Exception(FindForm(), ex)));
                }
            });

            // The wizard is hidden at once, without waiting for the save to finish.
            ShowSetupWizard(false);
        }

        /// <summary>
        /// Notifies that collection of alerts is changed, so data of a grid need to be refreshed
        /// </summary>
        private void AlertsRefreshed()
        {
            // Called from worker threads; Invoke blocks the caller until the UI thread has
            // refreshed.
            if (InvokeRequired)
            {
                Invoke(new Action(AlertsRefreshed));
                return;
            }

            // The data refresh comes first so that NoAlertRules, read next, reflects the current
            // list.
            RefreshDatasource();
            ShowNoAlertRulesMessage(NoAlertRules);
        }
        /// <summary>
        /// Handler for the view model's AlertRulesUpdated: asks the user to pick values in a modal
        /// CheckListForm and returns null when the dialog is not confirmed with OK or nothing is
        /// checked. Otherwise only non-empty strings are kept, so checked values "SRV1", "" and 5
        /// yield a list holding just "SRV1".
        /// </summary>
        private List<string> AlertsViewModel_AlertUpdated()
        {
            using (CheckListForm filter = new CheckListForm())
            {
                if (filter.ShowDialog(this) != DialogResult.OK)
                {
                    return null;
                }
                if (filter.Values.Count == 0)
                {
                    return null;
                }

                List<string> serverNames = new List<string>();
                foreach (object value in filter.Values)
                {
                    string serverName = value as string;
                    if (!string.IsNullOrEmpty(serverName))
                    {
                        serverNames.Add(serverName);
                    }
                }

                return serverNames;
            }            
        }

        private void bmCommands_HighlightedLinkChanged(object sender, HighlightedLinkChangedEventArgs e)
        {
            // The previous hint is always hidden first; a null link means the pointer left the bar
            // items, so no new hint is shown.
            toolTip.HideHint();
            if (e.Link == null)
            {
                return;
            }

            string hintText = string.Empty;

            if (e.Link.Item == btnAdd)
            {
                hintText = GuiStrings.CreateNewAlert;
            }
            else if(e.Link.Item == btnEdit)
            {
                hintText = GuiStrings.EditSelectedAlert;
            }
            else if(e.Link.Item == btnDisable)
            {
                // The Disable hint follows the focused rule's Enabled state; "s" is passed as a
                // plural suffix when several rows are selected, so two selected rows with an
                // enabled focused rule give DisableSelectedAlert formatted with "s".
                AlertsManagementWrapper wrapper = GetSelectedAlert();
                if (wrapper == null)
                {
                    hintText = string.Format(GuiStrings.DisableSelectedAlert, string.Empty);
                }
                else if(gridViewAlertsManagement.SelectedRowsCount > 1)
                {
                    hintText = wrapper.Enabled ? string.Format(GuiStrings.DisableSelectedAlert, "s") : string.Format(GuiStrings.EnableSelectedAlert, "s");
                }
                else
                {
                    hintText = wrapper.Enabled ? string.Format(GuiStrings.DisableSelectedAlert, string.Empty) : string.Format(GuiStrings.EnableSelectedAlert, string.Empty);
                }
            }
            else if(e.Link.Item == btnDelete)
            {
                // Uses DeleteSelectedAlert without its last character, while RemoveAlerts formats
                // the full string for its confirmation; the suffix is "s" only when more than one
                // row is selected.
                hintText = gridViewAlertsManagement.SelectedRowsCount > 1 ? string.Format(GuiStrings.DeleteSelectedAlert.Remove(GuiStrings.DeleteSelectedAlert.Length - 1), "s") : string.Format(GuiStrings.DeleteSelectedAlert.Remove(GuiStrings.DeleteSelectedAlert.Length - 1), string.Empty);
            }
            else if (e.Link.Item == btnResetSystemAlerts)
            {
                hintText = GuiStrings.ResetSystemAlerts;
            }
            else if(e.Link.Item == btnImport)
            {
                hintText = GuiStrings.ImportAlertRules; 
            }
            else if(e.Link.Item == btnExport)
            {
                // Export hint: no selection, or every data row selected, means all rules; one row
                // gives the singular text. With 10 data rows, 3 selected gives the plural text and
                // 10 selected gives ExportAlertsRules.
                if (gridViewAlertsManagement.SelectedRowsCount == 0)
                {
                    hintText = GuiStrings.ExportAlertsRules;
                }
                else
                {
                    hintText = gridViewAlertsManagement.SelectedRowsCount == 1 ? string.Format(GuiStrings.ExportSelectedAlertRules, string.Empty) : gridViewAlertsManagement.DataRowCount == gridViewAlertsManagement.SelectedRowsCount ? GuiStrings.ExportAlertsRules : string.Format(GuiStrings.ExportSelectedAlertRules, "s");
                }
            }
            else if(e.Link.Item == btnFind)
            {
                hintText = GuiStrings.FindAlerts;
            }

            // Items not matched above, such as the static spacer items, get an empty hint.
            toolTip.ShowHint(hintText);
        }

        private void btnAdd_ItemClick(object sender, ItemClickEventArgs e)
        {
            AddOrEditAlert(true);
        }
        private void btnDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            RemoveAlerts();
        }

        private void btnDisable_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Tag holds the action the button currently performs: the designer starts it at false,
            // and UpdateSelectedRow sets it to the opposite of the focused rule's Enabled, so true
            // means enable.
            EnableDisableAlerts((bool)btnDisable.Tag);
        }

        private void btnEdit_ItemClick(object sender, ItemClickEventArgs e)
        {
            AddOrEditAlert(false);
        }

        private void btnExport_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Export runs on the UI thread without Task.Run, and it is skipped when validation
                // fails or the list is empty.
                if(!ValidateAlerts() || NoAlertRules)
                {
                    return;
                }

                m_wait.ShowWait(() =>
                {
                    // The selection is captured before the save dialog opens and passed on as is,
                    // possibly empty.
                    List<AlertsManagementWrapper> selectedAlertAlertsManagementWrappers = GetSelectedAlerts();
                    string fileName = FileDialogHelper.ShowSaveFileDialog(FindForm(), GuiStrings.ExportAlertsRules, m_alertsViewModel.FormatAlertsRules, GuiStrings.ExtensionXml, GuiStrings.FilterFilesXml);
                    if (string.IsNullOrEmpty(fileName))
                    {
                        return;
                    }

                    string exportMsg = m_alertsViewModel.ExportAlerts(selectedAlertAlertsManagementWrappers, fileName);
                    if (!string.IsNullOrEmpty(exportMsg))
                    {
                        MetroMessage.Warning(FindForm(), exportMsg, MessageBoxButtons.OK);
                    }
                }, GuiStrings.Loading, GuiStrings.PleaseWait);
            }
            catch(Exception exc)
            {
                MetroMessage.Exception(FindForm(), exc);
                Logger.Exception(exc);
            }
        }

        private void btnFind_ItemClick(object sender, ItemClickEventArgs e)
        {
            // btnFind is a check-style button; the click toggles the grid's find panel.
            if (gridViewAlertsManagement.IsFindPanelVisible)
            {
                gridViewAlertsManagement.HideFindPanel();
            }
            else
            {
                gridViewAlertsManagement.ShowFindPanel();
            }
        }

        private void btnImport_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Import also runs on the UI thread; the dialog result decides whether the view
                // model is called at all.
                m_wait.ShowWait(() =>
                {
                    if (!ValidateAlerts())
                    {
                        return;
                    }

                    string fileName = FileDialogHelper.ShowOpenFileDialog(FindForm(), GuiStrings.ImportAlertRules, GuiStrings.ExtensionXml, GuiStrings.FilterFilesXml);
                    if (string.IsNullOrEmpty(fileName))
                    {
                        return;
                    }

                    string importMsg = m_alertsViewModel.ImportAlerts(fileName);
                    if (!string.IsNullOrEmpty(importMsg))
                    {
                        MetroMessage.Warning(FindForm(), importMsg, MessageBoxButtons.OK);
                    }
                }, GuiStrings.Loading, GuiStrings.PleaseWait);
            }
            catch (Exception exc)
            {
                MetroMessage.Exception(FindForm(), exc);
                Logger.Exception(exc);
            }
            finally
            {
                // Runs for every outcome, including a cancelled dialog, a failed validation or an
                // exception, so the grid always reflects the list afterwards.
                AlertsRefreshed();
            }
        }

        private void btnResetSystemAlerts_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Same worker-plus-overlay pattern as AddOrEditAlert; only validation guards the
                // reset.
                Task.Run(() =>
                {
                    m_wait.ShowWait(() =>
                    {
                        if (!ValidateAlerts())
                        {
                            return;
                        }

                        m_alertsViewModel.ResetSystemAlerts();
                        AlertsRefreshed();

                    }, GuiStrings.Loading, GuiStrings.PleaseWait);
                });
            }
            catch (Exception ex)
            {
                MetroMessage.Exception(FindForm(), ex);
                Logger.Exception(ex);

            }
        }

        private void dmMain_StartDocking(object sender, DevExpress.XtraBars.Docking.DockPanelCancelEventArgs e)
        {
            // Cancels every docking drag so the summary panel stays docked on the right; the
            // designer also disables floating and every other dock side.
            e.Cancel = true;

        }
        /// <summary>
        /// Enabled or disabling alerting rule
        /// </summary>
        /// <param name="enable">True if user clicked on Enable button
        /// False if user clicked on Disable button</param>
        private void EnableDisableAlerts(bool enable)
        {
            try
            {
                Task.Run(() =>
                {
                    m_wait.ShowWait(() =>
                    {
                        // The selection is read on the worker inside the overlay, and an empty
                        // selection ends the command before validation, so no warning appears.
                        List<AlertsManagementWrapper> alertsManagementWrappers = GetSelectedAlerts();
                        if (alertsManagementWrappers.Count == 0)
                        {
                            return;
                        }

                        if (!ValidateAlerts())
                        {
                            return;
                        }

                        // The same flag is applied to every selected rule whatever its own state:
                        // with an enabled focused rule, Tag is false and all selected rules are
                        // disabled.
                        m_alertsViewModel.EnableDisableAlerts(alertsManagementWrappers, enable);
                        AlertsRefreshed();
                    }, GuiStrings.Loading, GuiStrings.PleaseWait);
                });
            }
            catch (Exception ex)
            {
                MetroMessage.Exception(FindForm(), ex);
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Returns selected alert from a grid / list
        /// </summary>
        /// <returns>Selected item from alert list</returns>
        private AlertsManagementWrapper GetSelectedAlert()
        {
            // Uses the focused row, not the selection; a focused row that is not an
            // AlertsManagementWrapper gives null.
            AlertsManagementWrapper selectedAlert = gridViewAlertsManagement.GetRow(gridViewAlertsManagement.FocusedRowHandle) as AlertsManagementWrapper;
            if (selectedAlert == null)
            {
                return null;
            }

            // Resolves the row by AlertId against the view model list, returning the instance the
            // list holds, or null if the rule is no longer there.
            selectedAlert = m_alertsViewModel.AlertsManagementList.FirstOrDefault(p => p.AlertId == selectedAlert.AlertId);
            return selectedAlert;
        }
        /// <summary>
        /// Gets a list of selected alerts from a grid / list
        /// </summary>
        /// <returns>List of all selected alerts</returns>
        private List<AlertsManagementWrapper> GetSelectedAlerts()
        {
            List<AlertsManagementWrapper> alertWrappers = new List<AlertsManagementWrapper>();
            // Each selected handle adds one entry, and a row that is not a wrapper adds null, so
            // Count is the number of selected handles.
            foreach (int index in gridViewAlertsManagement.GetSelectedRows())
            {
                AlertsManagementWrapper wrapper = gridViewAlertsManagement.GetRow(index) as AlertsManagementWrapper;
                alertWrappers.Add(wrapper);
            }

            return alertWrappers;
        }

        private void gridViewAlertsManagement_CustomDrawGroupRow(object sender, DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventArgs e)
        {
            GridGroupRowInfo info = e.Info as GridGroupRowInfo;
            // Only category group rows are custom drawn, and only when the row yields data; status
            // groups keep the default drawing.
            if ( info.Column.Caption == COL_ALERT_CATEGORY && gridViewAlertsManagement.GetRow(e.RowHandle) != null)
            {
                int space = 0;
                // The indent width depends on the category: 20 for Data, 22 for System and Custom,
                // otherwise 0. PadLeft pads to a total width, so a 6-character GroupText becomes
                // 14 spaces plus the text under Data, and text already that long is unchanged.
                if (info.EditValue.ToString() == AlertsManagementWrapper.AlertBaseType.Data.ToString())
                {
                    space = 20;
                }
                else if(info.EditValue.ToString() == AlertsManagementWrapper.AlertBaseType.System.ToString() || info.EditValue.ToString() == AlertsManagementWrapper.AlertBaseType.Custom.ToString())
                {
                    space = 22;
                }

                info.GroupText = info.GroupText.PadLeft(space, ' ');
                // The background is filled and the default painter draws the padded text; the
                // leading spaces leave room for the image drawn next.
                e.Info.Paint.FillRectangle(e.Graphics, e.Appearance.GetBackBrush(e.Cache), e.Bounds);
                e.Painter.DrawObject(e.Info);

                // The expand button bounds are fixed at 17 by 15, and the image rectangle is
                // shifted one button width to the right: a button at x=10 puts the image at x=25.
                info.ButtonBounds.Height = 17;
                info.ButtonBounds.Width = 15;
                Rectangle imageRectangle = info.ButtonBounds;
                imageRectangle.Offset(imageRectangle.Width, 0);

                AlertsManagementWrapper wrapper = gridViewAlertsManagement.GetRow(e.RowHandle) as AlertsManagementWrapper;
                // The category image comes from the row the group row yields.
                e.Graphics.DrawImage(wrapper.AlertCategoryImage, imageRectangle);

                // Stops the grid from painting this group row again over the custom drawing.
                e.Handled = true;
            }
        }

        private void gridViewAlertsManagement_PopupMenuShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
        {
            // The context menu opens only for clicks in a data cell, at the cursor's screen
            // position.
            if (e.HitInfo.InRowCell)
            {
                Point point = Control.MousePosition;
                popupMenu.ShowPopup(point);
            }
        }

        private void gridViewManageAlerting_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking edits the focused rule, exactly like the Edit button.
            AddOrEditAlert(false);
        }

        private void gridViewManageAlerting_KeyUp(object sender, KeyEventArgs e)
        {
            // When an arrow key leaves focus on a group row in the middle of the list, another
            // arrow press is sent so focus moves past the header; the first and last rows are
            // excluded because there is no row beyond them.
            if (gridViewAlertsManagement.IsGroupRow(gridViewAlertsManagement.FocusedRowHandle)
                && !gridViewAlertsManagement.IsFirstRow
                && !gridViewAlertsManagement.IsLastRow)
            {
                if(e.KeyCode == Keys.Up)
                {
                    SendKeys.Send("{UP}");
                }
                else if (e.KeyCode == Keys.Down)
                {
                    SendKeys.Send("{DOWN}");
                }
            }

            // Runs after every key release so the summary and the Disable button follow keyboard
            // navigation.
            UpdateSelectedRow();
        }

        private void gridViewManageAlerting_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            UpdateSelectedRow();
        }

        /// <summary>
        /// Initializes instance of AlertSetup
        /// </summary>
        /// <param name="alert">Alert instance</param>
        private void InitializeAlertSetup(SelsaRen.Audit.Shared.Alerts.AlertsMonitor alert)
        {
            // Called from the worker in AddOrEditAlert, so it re-enters on the UI thread.
            if (InvokeRequired)
            {
                Invoke(new Action<SelsaRen.Audit.Shared.Alerts.AlertsMonitor>(InitializeAlertSetup), alert);
                return;
            }

            // The previous wizard is removed before a new one is created, keeping one wizard in
            // Controls.
            if (Controls.Contains(m_alertSetup))
            {
                Controls.Remove(m_alertSetup);
            }

            m_alertSetup = new AlertSetup(alert);
            m_alertSetup.WizardCompleted -= AlertSetupWizard_WizardCompleted;
            m_alertSetup.WizardCanceled -= AlertSetup_WizardCanceled;
            m_alertSetup.WizardCompleted += AlertSetupWizard_WizardCompleted;
            m_alertSetup.WizardCanceled += AlertSetup_WizardCanceled;
            m_alertSetup.Dock = DockStyle.Fill;
            Controls.Add(m_alertSetup);

            // Hides the grid layout and the summary panel in favour of the new wizard.
            ShowSetupWizard(true);
        }

        /// <summary>
        /// Loads alerts from configuration and refreshes the grid
        /// </summary>
        private void LoadAlertsFromConfig()
        {
            // Returns at once; the grid updates when the worker calls AlertsRefreshed after
            // loading.
            Task.Run(() =>
            {
                m_alertsViewModel.LoadAlertsFromConfigs();
                AlertsRefreshed();
            });
        }

        /// <summary>
        /// Clears selection and refreshes data of a grid
        /// </summary>
        private void RefreshDatasource()
        {
            // Selection is cleared before the rebind, so no selected row handle is carried over to
            // the refreshed rows.
            gridViewAlertsManagement.ClearSelection();
            gridAlertsManagement.RefreshDataSource();
        }
        /// <summary>
        /// Opens MetroMessageBox in which user can verify deletion of selected alerting rule
        /// </summary>
        private void RemoveAlerts()
        {
            try
            {
                // GetSelectedAlerts is read here for the emptiness check, again for the plural
                // suffix, and a third time on the worker at removal time.
                if (GetSelectedAlerts().Count == 0)
                {
                    return;
                }

                // Any answer other than Yes, including No, Cancel or closing the box, leaves the
                // rules untouched.
                if (MetroMessage.Question(FindForm(), string.Format(GuiStrings.DeleteSelectedAlert, GetSelectedAlerts().Count > 1 ? "s" : string.Empty), MessageBoxButtons.YesNoCancel) != DialogResult.Yes)
                {
                    return;
                }

                Task.Run(() =>
                {
                    m_wait.ShowWait(() =>
                    {
                        if (!ValidateAlerts())
                        {
                            return;
                        }

                        m_alertsViewModel.RemoveAlertsFromConfigs(GetSelectedAlerts());
                        AlertsRefreshed();
                    }, GuiStrings.Loading, GuiStrings.PleaseWait);
                });
            }
            catch (Exception ex)
            {
                MetroMessage.Exception(FindForm(), ex);
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Sets summary text to the summary section of a form
        /// </summary>
        /// <param name="description">Description whose lines are shown as summary items</param>
        private void SetSummaryText(string description)
        {
            // Each line of the description becomes one child of a single root item; on Windows,
            // "a\r\nb" gives two children, and an empty description gives one empty child.
            string[] parts = description.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            Configure.Summary.SummaryItemWrapper wrapper = new Configure.Summary.SummaryItemWrapper(string.Empty, -1, null);
            wrapper.Level = 2;

            foreach (string part in parts)
            {
                wrapper.AddChild(new Configure.Summary.SummaryItemWrapper(part, -1, null));
            }

            // Replaces the whole summary data source with a model holding only this root item.
            txtAlertSummary.SetDataSource(new Configure.Summary.SummaryModel() { wrapper });
        }

        /// <summary>
        /// Active navigation page according to the result of 
        /// bool variable NoAlertRules
        /// </summary>
        private void ShowNoAlertRulesMessage(bool visible)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<bool>(ShowNoAlertRulesMessage), visible);
                return;
            }

            // True selects the "no alert rules" page, false the grid page.
            nfMain.SelectedPage = visible ? npNoAlertRules : npAlertsManagement;

            if (visible)
            {
                // With no rules the summary is emptied; otherwise it shows the NoAlertsSelected
                // placeholder, split into lines by SetSummaryText.
                SetSummaryText(string.Empty);
            }
            else
            {
                SetSummaryText(string.Format(GuiStrings.NoAlertsSelected, Environment.NewLine));

            }
        }
        
        /// <summary>
        /// Shows setup wizard and hides grid, or hides wizard and shows grid
        /// </summary>
        private void ShowSetupWizard(bool visible)
        {
            // The summary panel is shown only while the grid is shown.
            ShowSummaryDockPanel(!visible);
            if (visible)
            {
                lciAlertsManagement.Hide();
                // Needs m_alertSetup to exist, which InitializeAlertSetup guarantees before it
                // calls this with true.
                m_alertSetup.Show();
            }
            else
            {
                lciAlertsManagement.Show();
                m_alertSetup.Hide();
            }
        }

        private void ShowSummaryDockPanel(bool visible)
        {
            dpSummary.Visibility = visible ? DevExpress.XtraBars.Docking.DockVisibility.Visible : DevExpress.XtraBars.Docking.DockVisibility.Hidden;
        }
        /// <summary>
        /// Removes group rows from a multi-row selection so the counts that follow refer to rule
        /// rows only.
        /// </summary>
        private void UnselectGroup()
        {
            foreach(int rowHandle in gridViewAlertsManagement.GetSelectedRows())
            {
                if (gridViewAlertsManagement.IsGroupRow(rowHandle))
                {
                    gridViewAlertsManagement.UnselectRow(rowHandle);
                }
            }
        }

        /// <summary>
        /// Updates information about the selected alerts
        /// </summary>
        private void UpdateSelectedRow()
        {
            // No selection, a focused row without data, or a group row as the only selection
            // resets the summary to the placeholder and unselects the focused row.
            if (gridViewAlertsManagement.SelectedRowsCount == 0 
                || gridViewAlertsManagement.GetRow(gridViewAlertsManagement.FocusedRowHandle) == null
                || (gridViewAlertsManagement.SelectedRowsCount == 1 && gridViewAlertsManagement.IsGroupRow(gridViewAlertsManagement.FocusedRowHandle)))
            {
                SetSummaryText(string.Format(GuiStrings.NoAlertsSelected, Environment.NewLine));
                gridViewAlertsManagement.UnselectRow(gridViewAlertsManagement.FocusedRowHandle);
                return;
            }

            // A focused row that no longer resolves to a rule in the list leaves the summary and
            // button as they were.
            AlertsManagementWrapper wrapper = GetSelectedAlert();
            if (wrapper == null)
            {
                return;
            }

            // The Disable button's icon, caption and Tag follow the focused rule only, not the
            // other selected rows.
            if (!gridViewAlertsManagement.IsGroupRow(gridViewAlertsManagement.FocusedRowHandle))
            {
                btnDisable.Glyph = !wrapper.Enabled ? Resources.Tick_16 : Resources.Disable_16;
                btnDisable.Caption = !wrapper.Enabled ? GuiStrings.EnableCaption : GuiStrings.DisableCaption;
                btnDisable.Tag = !wrapper.Enabled;
            }

            // One selected row shows the view model's full summary of that rule; several rows show
            // a count instead.
            if (gridViewAlertsManagement.SelectedRowsCount == 1)
            {
                txtAlertSummary.SetDataSource(m_alertsViewModel.SummaryOfSelectedAlert(wrapper));
            }
            else
            {
                // Group rows are deselected first, so the count excludes them: three rules plus
                // one group header give SelectedAlertsInfo with 3 and "s".
                UnselectGroup();
                txtAlertSummary.Text = gridViewAlertsManagement.SelectedRowsCount > 0 ? string.Format(GuiStrings.SelectedAlertsInfo, gridViewAlertsManagement.SelectedRowsCount, gridViewAlertsManagement.SelectedRowsCount > 1 ? "s" : string.Empty) : GuiStrings.NoAlertsSelected;
                // The count text is written to the control and then re-rendered as summary lines.
                SetSummaryText(txtAlertSummary.Text);
            }
        }

        /// <summary>
        /// Validates alerts and shows a warning if validation fails
        /// </summary>
        /// <returns>True if alerts are valid</returns>
        private bool ValidateAlerts()
        {
            string alertValidation = string.Empty;
            // The view model returns an empty string when the rules are valid; the warning is
            // shown here, which is why callers simply return on false.
            if (!string.IsNullOrEmpty(alertValidation = m_alertsViewModel.ValidateAlerts()))
            {
                MetroMessage.Warning(FindForm(), alertValidation, MessageBoxButtons.OK);
                return false;
            }

            return true;
        }

        #endregion        

        #region Methods - public

        public void RefreshEmailRecipientList()
        {
            // Forwards to the current wizard only if one has been created.
            m_alertSetup?.RefreshEmailRecipientList();
        }
        /// <summary>
        /// Initialize instances, references and subscribes event to instance of AlertsViewModel
        /// </summary>
        protected override void InitializeInternal()
        {
            // The null check lets initialization run once; later calls do nothing.
            if (m_alertsViewModel != null)
            {
                return;
            }

            m_alertsViewModel = new AlertsManagementViewModel();
            // The wait overlay is tied to the parent form, so the control must already be on a
            // form when this runs.
            m_wait = new IntegratedWait(FindForm());
            // The grid binds directly to the list, so later changes only appear after
            // RefreshDataSource.
            gridAlertsManagement.DataSource = m_alertsViewModel.AlertsManagementList;
            // The view model raises this event when it needs a list of server names chosen by the
            // user.
            m_alertsViewModel.AlertRulesUpdated += AlertsViewModel_AlertUpdated;

            // The first load runs in the background and fills the grid through AlertsRefreshed.
            LoadAlertsFromConfig();
        }

        /// <summary>
        /// Reinitializes control by reloading alerts
        /// </summary>
        protected override void ReinitializeInternal()
        {
            // Nothing to reload before InitializeInternal has created the view model.
            if (m_alertsViewModel == null)
            {
                return;
            }

            // Drawing and layout are suspended only while the background load is started, not
            // until it finishes.
            DrawingControl.SuspendDrawing(this);
            SuspendLayout();
            LoadAlertsFromConfig();
            ResumeLayout();
            DrawingControl.ResumeDrawing(this);

        }

        #endregion

    }
}
