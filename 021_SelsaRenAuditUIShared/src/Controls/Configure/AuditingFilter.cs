/*
 * Edits the auditing filter of the server or database selected in a tree, and switches the
 * navigation frame between pages for nothing selected, a server's simple filter, its advanced
 * filter, a database and an unreachable server. ServerDatabaseSelected picks the page and then
 * calls SetDataSource, which stores the item in m_server, binds the child editors to its
 * AuditingFilterModelView and clears the dirty flag. Apply, SettingsChanged, import and export all
 * read m_server, so a server or database has to be bound first. Any edit in a child control goes
 * through SettingsChanged, which marks the view model dirty and shows the apply/cancel bar. Apply
 * and Cancel then either save through the view model or reload from it and rebind.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Audit.Reports.Shared.GUI;
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.Shared.Alerts;
using SelsaRen.Audit.Shared.Config.V6;
using SelsaRen.Audit.UI.Shared.Classes;
using SelsaRen.Audit.UI.Shared.Classes.ViewModel;
using SelsaRen.Audit.UI.Shared.Extensions;
using SelsaRen.Audit.UI.Shared.Helpers;
using SelsaRen.Audit.UI.Shared.Properties;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;

namespace SelsaRen.Audit.UI.Shared.Controls.Configure
{
    public partial class AuditingFilter : DevExpress.XtraEditors.XtraUserControl
    {
        #region Fields

        /// <summary>
        /// Item whose view model is bound to the editors; assigned only in SetDataSource and read
        /// by every action afterwards.
        /// </summary>
        private ServersTreeItemWrapper m_server;
        private bool m_editMode;
        /// <summary>
        /// Page that was showing when edit mode was switched on, so it can be restored when edit
        /// mode ends; null falls back to npEmpty.
        /// </summary>
        private DevExpress.XtraBars.Navigation.INavigationPage m_previousPage;

        #endregion

        #region Properties

        /// <summary>
        /// While true, the toolbar and summary panel are hidden and the frame shows npEmpty with a
        /// different message; switching back to false restores the remembered page.
        /// </summary>
        public bool EditMode
        {
            get
            {
                return m_editMode;
            }
            set
            {
                m_editMode = value;
                tbMain.Visible = !m_editMode;
                dpSummary.Visible = !m_editMode;
                if (m_editMode)
                {
                    m_previousPage = nfMain.SelectedPage;
                    lblPleaseSelectServer.Text = GuiStrings.SelectedServerIsBeingEdited;
                    nfMain.SelectedPage = npEmpty;
                }
                else
                {
                    lblPleaseSelectServer.Text = GuiStrings.PleaseSelectServerOrDatabaseToConfigure;
                    nfMain.SelectedPage = m_previousPage != null ? m_previousPage : npEmpty;
                }
            }
        }

        /// <summary>
        /// False when nothing is bound or the item has no view model, so callers can query it
        /// before any selection.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                return m_server != null &&
                       m_server.AuditingFilterModelView != null &&
                       m_server.AuditingFilterModelView.IsDirty;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised by a compliance-profile import with the chosen items that are databases not yet
        /// audited, before the import itself runs.
        /// </summary>
        public event Action<List<ServersTreeItemWrapper>> AddedDatabasesFromImportExport;
        /// <summary>
        /// Relayed from the fixServer control's OnFixClick on the unreachable-server page.
        /// </summary>
        public event Action OnFixServer;
        #endregion

        #region Ctors

        public AuditingFilter()
        {
            InitializeComponent();            
            // The summary panel stays hidden until a page that uses it is selected.
            dpSummary.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
            
            //set compliance profiles menu items
            BarButtonItem item;
            // One popup entry per compliance profile name; btnImportFilter_ItemClick later uses
            // the clicked caption as the predefined set name.
            foreach (var profile in AuditingFilterViewModel.ComplianceProfile)
            {
                item = new BarButtonItem(bmMain, profile);
                item.ItemClick += btnImportFilter_ItemClick;
                pmImportFilter.AddItem(item);
            }

            fixServer.OnFixClick += FixServer_OnFixClick;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns true only when the view model saved the filter. An invalid advanced filter is
        /// rejected before the wait dialog appears. A non-null result from the view model is an
        /// error text and goes to the bar caption. Exceptions are logged and shown the same way.
        /// The finally block hides the wait dialog on every path that showed it.
        /// </summary>
        public bool Apply()
        {
            if (m_server.AuditingFilterModelView.AuditType == AuditType.Advanced &&
                !m_server.AuditingFilterModelView.AdvancedFilterModelView.IsValid)
            {
                barApplyCancel.Caption = GuiStrings.EnterValuesInEmptyConditions;
                return false;
            }

            try
            {
                PleaseWait.Show(GuiStrings.ApplyingSimpleFilter, GuiStrings.PleaseWait);
                var result = m_server.AuditingFilterModelView.Apply();
                if (result != null)
                {
                    barApplyCancel.Caption = result;
                    return false;
                }

                // A successful save leaves nothing pending, so the apply/cancel bar is hidden.
                lciApplyCancelBar.Visibility = LayoutVisibility.Never;
                return true;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                barApplyCancel.Caption = string.Format(GuiStrings.FailureSavingConfig, ex.Message);
                return false;
            }
            finally
            {
                PleaseWait.Hide();
            }
        }

        //assign event handlers
        public void AssignEvents()
        {
            // Detaching first keeps repeated calls from attaching each handler twice. It also
            // removes the DownChanged handler attached in InitializeComponent, so exactly one
            // remains after the first call.
            UnAssignEvents();
            clApplications.SettingsChanged += SettingsChanged;
            clLogins.SettingsChanged += SettingsChanged;
            tlServerOperations.SettingsChanged += SettingsChanged;
            grdDatabaseObjects.SettingsChanged += SettingsChanged;
            tlDatabaseOperations.SettingsChanged += SettingsChanged;
            btnAdvancedFilter.DownChanged += btnAdvancedFilter_DownChanged;
        }

        /// <summary>
        /// Throws away unsaved edits by reloading the view model and rebinding it. On failure, new
        /// lines in the message are replaced with spaces so the text fits on the single-line bar
        /// caption.
        /// </summary>
        public bool RefreshAuditingFilter()
        {
            try
            {
                PleaseWait.Show(GuiStrings.ReloadingAuditingFilterConfiguration, GuiStrings.PleaseWait);
                m_server.AuditingFilterModelView.Refresh();
                SetDataSource(m_server);
                lciApplyCancelBar.Visibility = LayoutVisibility.Never;
                return true;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                barApplyCancel.Caption = string.Format(GuiStrings.ReloadingAuditingFilterConfigurationFailed,
                    ex.Message.Replace(Environment.NewLine, " "));
                return false;
            }
            finally
            {
                PleaseWait.Hide();
            }
        }

        //server or database were selected
        public void ServerDatabaseSelected(ServersTreeItemWrapper item)
        {
            // Null shows the empty page with no toolbar. Turning EditMode off first restores the
            // toolbar, the summary panel and the remembered page, and the code below then
            // overrides the page. An exception drops back to the empty page.
            try
            {
                if (item == null)
                {
                    nfMain.SelectedPage = npEmpty;
                    tbMain.Visible = false;
                    return;
                }

                EditMode = false;
                // Items that are neither servers nor databases keep the page restored by EditMode
                // and bind nothing.
                if (item.Type != ServerItemType.Database && item.Type != ServerItemType.Server)
                {
                    return;
                }

                // Default page; the branches below replace it according to the item type and the
                // filter mode.
                nfMain.SelectedPage = npServer;
                tbMain.Visible = true;
                
                if (item.Type == ServerItemType.Server)
                {
                    // Unable to connect
                    if (!item.IsConnected)
                    {
                        // Returns before SetDataSource, so m_server still refers to the previously
                        // bound item.
                        nfMain.SelectedPage = npNotConnectable;
                        tbMain.Visible = false;
                        return;
                    }
                    else if (item.AuditingFilterModelView.AuditType == AuditType.Simple)
                    {
                        nfMain.SelectedPage = npServer;
                        dpSummary.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
                    }
                    else
                    {
                        nfMain.SelectedPage = npAdvancedFilter;
                        dpSummary.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
                    }
                }
                else
                {
                    nfMain.SelectedPage = npDatabase;
                    dpSummary.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
                }
                // For servers, SetDataSource chooses the page again from the audit type.
                SetDataSource(item);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                nfMain.SelectedPage = npEmpty;
                tbMain.Visible = false;
            }
        }

        //called every time the configuration has changed, e.g. a checkbox is checked or unchecked
        public void SettingsChanged()
        {
            // The summary is rebuilt only in simple mode, because the summary panel is hidden in
            // advanced mode. The expanded nodes are saved and restored so the refresh keeps the
            // tree as the user left it.
            barApplyCancel.Caption = GuiStrings.FilterSettingsChanged;
            lciApplyCancelBar.Visibility = LayoutVisibility.Always;
            m_server.AuditingFilterModelView.IsDirty = true;
            if(m_server.AuditingFilterModelView.AuditType == AuditType.Simple)
            {
                var expandedNodes = tlSummary.GetExpanedState();
                tlSummary.SetDataSource(m_server.AuditingFilterModelView.GetSummary(null));
                tlSummary.SetExpandedState(expandedNodes);
            }
        }

        // Disconnect event handlers
        public void UnAssignEvents()
        {
            // Removing a handler that is not attached has no effect, so this is harmless before
            // AssignEvents has ever run.
            clApplications.SettingsChanged -= SettingsChanged;
            clLogins.SettingsChanged -= SettingsChanged;
            tlServerOperations.SettingsChanged -= SettingsChanged;
            grdDatabaseObjects.SettingsChanged -= SettingsChanged;
            tlDatabaseOperations.SettingsChanged -= SettingsChanged;
            btnAdvancedFilter.DownChanged -= btnAdvancedFilter_DownChanged;
        }

        private void advancedFilter_SettingsChanged()
        {
            SettingsChanged();
        }

        private void barApplyCancel_ApplyClick()
        {
            // On failure, Apply has already put the reason in the bar caption, so the return value
            // is not needed here.
            Apply();
        }

        private void barApplyCancel_CancelClick()
        {
            // Cancel discards pending edits by reloading the saved configuration.
            RefreshAuditingFilter();
        }

        //switch between simple and advanced auditing filter
        private void btnAdvancedFilter_DownChanged(object sender, ItemClickEventArgs e)
        {
            // Down has already toggled when this event fires, so its value is the mode the user
            // asked for.
            try
            {
                //ask if use wants to change auditing filter type - we are going to lose current configuration
                if (MetroMessage.Question(FindForm(), btnAdvancedFilter.Down ? GuiStrings.SwitchToAdvancedFilter : 
                    GuiStrings.SwitchToSimpleFilter, MessageBoxButtons.YesNo) != DialogResult.Yes)
                {
                    // Handlers are detached while Down is reverted, so the revert does not fire
                    // this handler again and ask a second time.
                    UnAssignEvents();
                    btnAdvancedFilter.Down = !btnAdvancedFilter.Down;
                    AssignEvents();
                    return;
                }

                // Switching to advanced converts the current simple filter's conditions. Switching
                // to simple starts from an empty condition list, so nothing is carried over from
                // the advanced filter.
                if (btnAdvancedFilter.Down)
                {
                    nfMain.SelectedPage = npAdvancedFilter;
                    dpSummary.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
                    m_server.AuditingFilterModelView.AuditType = AuditType.Advanced;
                    m_server.AuditingFilterModelView.AdvancedFilterModelView.Refresh(m_server.AuditingFilterModelView.SimpleToAdvancedFilter().FilterConditions);
                }
                else
                {
                    nfMain.SelectedPage = npServer;
                    dpSummary.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
                    m_server.AuditingFilterModelView.AuditType = AuditType.Simple;
                    m_server.AuditingFilterModelView.RefreshSimpleFilter(new List<Condition>());
                }
                // SetDataSource clears IsDirty and hides the bar, so SettingsChanged must come
                // after it to mark the switch as an unsaved change.
                SetDataSource(m_server);
                SettingsChanged();
            }
            catch (Exception ex)
            {
                // The Exception helper also reloads the filter, which discards a half-finished
                // switch.
                Exception(ex, GuiStrings.ErrorChangingConfiguration);
            }
        }

        //export auditing filter
        private void btnExportFilter_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                var path = FileDialogHelper.ShowSaveFileDialog(FindForm(),
                    GuiStrings.AuditExportFilter,
                     m_server.AuditingFilterModelView.GetExportFileName(m_server),
                    GuiStrings.AuditImportExportDefaultExtension,
                    GuiStrings.AuditImportExportFilter);
                // An empty path means the save dialog was cancelled.
                if (string.IsNullOrEmpty(path))
                {
                    return;
                }
                // A non-empty result is the failure text and is shown inside the warning.
                var result = m_server.AuditingFilterModelView.ExportFilterToFile(m_server, path);
                if (!string.IsNullOrEmpty(result))
                {
                    MetroMessage.Warning(null, string.Format(GuiStrings.AuditFilterExportFailed, result), MessageBoxButtons.OK);
                }
            }
            catch (Exception ex)
            {
                Exception(ex, GuiStrings.AuditFilterExportFailed);
            }
        }

        //import configuration from .config file or a predefined one
        private void btnImportFilter_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // The Compliance button only opens its dropdown, but it shares this handler with
                // the menu items.
                if (e.Item == btnCompliance)
                {
                    return; //this just show sub menu of compliances
                }

                //get the path - if it is empty or user has cancel, return
                if (e.Item == btnImportFilter)
                {
                    //imppor from file
                    var path = FileDialogHelper.ShowOpenFileDialog(FindForm(),
                        GuiStrings.AuditImportFilterTitle,
                        GuiStrings.AuditImportExportDefaultExtension,
                        GuiStrings.AuditImportExportFilter);
                    if (string.IsNullOrEmpty(path))
                    {
                        return;
                    }

                    string result = m_server.AuditingFilterModelView.ImportFilterFromFile(m_server, path);
                    // An empty result means success; the DONT_SHOW_ERROR value means a failure
                    // that should not raise a warning here.
                    if (string.IsNullOrEmpty(result))
                    {
                        //Update the tree and the settings
                        ServerDatabaseSelected(m_server);
                        // Reselecting the item picks the page for a possibly changed audit type
                        // but clears the dirty flag. SettingsChanged then marks the imported, not
                        // yet applied, filter as pending.
                        SettingsChanged();
                    }
                    else if (!result.Equals(AuditingFilterViewModel.DONT_SHOW_ERROR))
                    {
                        //Show error messages except the one, which is used for not showing error message
                        MetroMessage.Warning(null,
                            string.Format(GuiStrings.FilterImportFailed, Environment.NewLine, path),
                            MessageBoxButtons.OK);
                    }
                }
                else
                {
                    //predefined types
                    var predefinedSetName = e.Item.Caption;
                    // In advanced mode the dialog is skipped, so the import receives null items
                    // and false.
                    List<ServersTreeItemWrapper> dbs = null;
                    var clear = false;
                    //If it able to select database instances that need to be audited
                    if (m_server.AuditingFilterModelView.AuditType != AuditType.Advanced)
                    {
                        // The profile dialog is disposed when the block ends; pressing Cancel
                        // there aborts the import.
                        using (var settings = new AuditingFilterImportApplyProfileFrom())
                        {
                            if (settings.ShowForm(FindForm(), m_server, predefinedSetName) == DialogResult.Cancel)
                            {
                                return;
                            }

                            if (settings.SelectedItems.Count > 0)
                            {
                                AddedDatabasesFromImportExport?.Invoke(
                                    settings.SelectedItems.FindAll(item => item.Type == ServerItemType.Database && !item.IsAudited));
                            }

                            dbs = settings.SelectedItems;
                            // The dialog's MergeWithExistingFilter value is passed through as the
                            // second import argument.
                            clear = settings.MergeWithExistingFilter;
                        }
                    }

                    string result = m_server.AuditingFilterModelView.ImportFilterFromPredefined(dbs, clear, predefinedSetName);
                    if (string.IsNullOrEmpty(result))
                    {
                        //Update the tree and the settings
                        ServerDatabaseSelected(m_server);
                        // Same order as the file import: rebind first, then mark the result as an
                        // unsaved change.
                        SettingsChanged();
                    }
                    else
                    {
                        MetroMessage.Warning(null,
                            string.Format(GuiStrings.FilterImportFailed, predefinedSetName) + ": " + result,
                            MessageBoxButtons.OK);
                    }
                }
            }
            catch (Exception ex)
            {
                Exception(ex, GuiStrings.FilterImportFailed);
            }
        }
        
        //Disable docking of audits summary panel
        private void dmMain_StartDocking(object sender, DevExpress.XtraBars.Docking.DockPanelCancelEventArgs e)
        {
            // Every docking attempt is cancelled, so the summary panel stays where the designer
            // placed it.
            e.Cancel = true;
        }

        //Show warning message.
        private void Exception(Exception ex, string message)
        {
            // After the warning, the filter is reloaded, which drops any unsaved edits left by the
            // failed action.
            Logger.Exception(ex);
            MetroMessage.Warning(FindForm(), message, MessageBoxButtons.OK);
            RefreshAuditingFilter();
        }

        private void FixServer_OnFixClick()
        {
            // Forwards the click to whoever handles OnFixServer; nothing happens when there is no
            // subscriber.
            OnFixServer?.Invoke();
        }

        //set DataSource
        private void SetDataSource(ServersTreeItemWrapper datasource)
        {
            //Geted data is not valid
            if (datasource == null || datasource.AuditingFilterModelView == null)
            {
                return;
            }

            // Expanded summary nodes are kept only when the same view model is rebound; for a
            // different one, null is passed to SetExpandedState.
            List<string> expandedNodes = null;
            if (m_server?.AuditingFilterModelView == datasource?.AuditingFilterModelView)
            {
                expandedNodes = tlSummary.GetExpanedState();
            }

            //set datasource
            m_server = datasource;
            // Handlers stay detached while binding, so filling the editors and setting
            // btnAdvancedFilter.Down do not raise SettingsChanged or the mode-switch prompt.
            UnAssignEvents();
            if (m_server.Type == ServerItemType.Server)
            {
                //set correct mode of auditing filter on current server
                btnAdvancedFilter.Down = m_server.AuditingFilterModelView.AuditType == AuditType.Advanced;

                // A simple filter binds the three server editors; an advanced filter binds the
                // advanced editor together with the server's configuration info.
                if (m_server.AuditingFilterModelView.AuditType == AuditType.Simple)
                {
                    clApplications.SetDataSource(m_server.AuditingFilterModelView.Applications);
                    clLogins.SetDataSource(m_server.AuditingFilterModelView.Logins);
                    tlServerOperations.SetDataSource(m_server.AuditingFilterModelView.ServerOperations);

                    nfMain.SelectedPage = npServer;
                    dpSummary.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
                }
                else
                {
                    advancedFilter.SetModelView(m_server.AuditingFilterModelView.AdvancedFilterModelView,
                        m_server.ConfigurationInfo);
                    nfMain.SelectedPage = npAdvancedFilter;
                    dpSummary.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
                }
            }
            //case m_server.Type == ServerItemType.Database
            else if (m_server.Type == ServerItemType.Database)
            {
                //we are auditing a specified database, if she doesn't already exist, add her to list
                var db =
                    m_server.AuditingFilterModelView.DatabaseConditions.Where(
                        p => p.DatabaseName == m_server.Text).FirstOrDefault();
                // When the database has no condition entry yet, AuditDatabase is called with its
                // name and the entry it returns is bound.
                if (db == null)
                {
                    db = m_server.AuditingFilterModelView.AuditDatabase(m_server.Text);
                }

                tlDatabaseOperations.SetDataSource(db.Operations);
                grdDatabaseObjects.SetDataSource(db.Objects);
            }
            // Handlers are reattached only after all editors hold the new data.
            AssignEvents();

            lciApplyCancelBar.Visibility = LayoutVisibility.Never;
            // A freshly bound filter matches its saved state, so it starts clean with the bar
            // hidden.
            m_server.AuditingFilterModelView.IsDirty = false;
            if (m_server.AuditingFilterModelView.AuditType == AuditType.Simple)
            {
                tlSummary.SetDataSource(m_server.AuditingFilterModelView.GetSummary(null));
                tlSummary.SetExpandedState(expandedNodes);
            }
            // The view model receives this control's apply and reload methods as delegates, so it
            // can trigger them through the GUI.
            m_server.AuditingFilterModelView.ApplyInGui = Apply;
            m_server.AuditingFilterModelView.RefreshInGui = RefreshAuditingFilter;
        }
        
        private void SetInfoLabel(string message, Image image)
        {
            // A call from a thread other than the control's own is re-posted to the UI thread
            // through Invoke before the label is touched.
            if (InvokeRequired)
            {
                this.Invoke(new Action<string, Image>(SetInfoLabel), message, image);
            }
            else
            {
                lblPleaseSelectServer.Text = message;
            }
        }

        #endregion
    }
}
