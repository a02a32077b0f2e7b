/*
 * Ribbon and toolbar click handlers on the main form start index maintenance, export and clear
 * activity rows, refresh and analyze the object tree, and filter alerts. Each handler first checks
 * that the currently selected view (m_selectedView) is the kind it works on and returns silently
 * otherwise. Long operations are wrapped in ShowProgress/HideProgress, and their errors are shown
 * to the user as message boxes rather than rethrown. Most of these handlers are async void, so an
 * exception that escapes one of them is not observed by any caller. Feature usage is recorded
 * through Telemetry.Instance, either as an enter/exit pair sharing a token or as a single click
 * event.
 */
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.Threading.Tasks;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using SelsaRen.Defrag.UI.Clients;
using SelsaRen.Defrag.UI.Controls;
using SelsaRen.Defrag.UI.Exceptions;
using SelsaRen.Defrag.UI.Extensions;
using SelsaRen.Defrag.UI.Helpers;
using SelsaRen.Defrag.UI.Properties;
using SelsaRen.Defrag.UI.ViewModels;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Defrag.Shared;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.Shared.Extensions;
using SelsaRen.Defrag.Shared.Properties;
using System.IO;
using SelsaRen.Common.Controls;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Defrag.UI
{
    public partial class MainForm
    {
        #region Fragmentation Tab

        /// <summary>
        /// Reorganizes the indexes currently selected in the fragmentation view. If the agent is
        /// not running, the user is asked whether to start it, and the job runs only on Yes.
        /// </summary>
        private async void btnReorganize_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Stops before any selection or telemetry work when CheckServers reports false.
            if (!CheckServers())
                return;

            // Only a view that offers multi-selection of IndexViewModel rows can supply indexes,
            // so any other view makes the button do nothing.
            if (!(m_selectedView is IMultiSelector<IndexViewModel> fragmentationView))
                return;
            var indexes = fragmentationView.Selected;
            // Both null and an empty array count as "no selection" and only produce an info
            // message.
            if (indexes == null || indexes.Length == 0)
            {
                MetroMessage.Info(this, Resources.NoSelectedIndexes);
                return;
            }

            // The token returned here is passed to FeatureExit at the end, so the two calls are
            // reported as one feature session.
            var reorganize = Telemetry.Instance.FeatureEnter(TelemetryStrings.FragmentationTab, TelemetryStrings.ReorganizeStart);
            ShowProgress(Resources.Reorganizing);
            try
            {
                // The progress overlay is hidden before the Yes/No question and shown again only
                // after TryStartAgent has been called.
                if (!XController.Instance.IsAgentRunning())
                {
                    HideProgress();
                    var dialogResult = MetroMessage.Question(this, string.Format(Resources.AgentNotRunningJobNotExecuted, "Reorganize"), MessageBoxButtons.YesNo);
                    // Answering No returns from inside the try, so neither the trailing
                    // HideProgress nor FeatureExit runs on this path.
                    if (dialogResult != DialogResult.Yes)
                        return;

                    TryStartAgent();
                    ShowProgress(Resources.Reorganizing);
                }

                // Selected indexes are passed together with the current ScanDensityType; the tree
                // icons are updated only after this call completes without throwing.
                await XController.Instance.ReorganizeIndices(indexes, ScanDensityType, true);

                await UpdateTreeIcons(indexes);
            }
            catch (Exception ex)
            {
                // Progress is hidden before the error dialog so the message is not covered by the
                // overlay.
                HideProgress();
                ExceptionUIHandler.HandleException(this, ex);
            }

            // Reached after success and after a handled exception, so progress is always cleared
            // on these two paths.
            HideProgress();

            // The only data recorded is the count of selected indexes, for example "3" when three
            // rows were selected.
            var telemetries = new Dictionary<string, string>
            {
                {TelemetryStrings.IndexesNumber, indexes.Length.ToString()},
            };
            Telemetry.Instance.FeatureExit(reorganize, telemetries);
        }

        /// <summary>
        /// Mirrors the reorganize handler but calls RebuildIndices and records the rebuild-offline
        /// telemetry feature.
        /// </summary>
        private async void btnRebuild_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (!CheckServers())
                return;

            if (!(m_selectedView is IMultiSelector<IndexViewModel> fragmentationView))
                return;
            var indexes = fragmentationView.Selected;
            if (indexes == null || indexes.Length == 0)
            {
                MetroMessage.Info(this, Resources.NoSelectedIndexes);
                return;
            }

            var rebuildOffline = Telemetry.Instance.FeatureEnter(TelemetryStrings.FragmentationTab, TelemetryStrings.RebuildOfflineStart);
            ShowProgress(Resources.Rebuilding);
            try
            {
                if (!XController.Instance.IsAgentRunning())
                {
                    HideProgress();
                    // The job name inserted into the "agent not running" prompt is the literal
                    // "Rebuild".
                    var dialogResult = MetroMessage.Question(this, string.Format(Resources.AgentNotRunningJobNotExecuted, "Rebuild"), MessageBoxButtons.YesNo);
                    if (dialogResult != DialogResult.Yes)
                        return;

                    TryStartAgent();
                    ShowProgress(Resources.Rebuilding);
                }

                // Tree icons are refreshed only after the rebuild call returns; if it throws,
                // control goes to the catch and the icons are left as they were.
                await XController.Instance.RebuildIndices(indexes, ScanDensityType, true, false);

                await UpdateTreeIcons(indexes);
            }
            catch (Exception ex)
            {
                HideProgress();
                ExceptionUIHandler.HandleException(this, ex);
            }

            // As in the reorganize handler, this runs on success and after a caught exception, but
            // not after the user declines to start the agent.
            HideProgress();

            var telemetries = new Dictionary<string, string>
            {
                {TelemetryStrings.IndexesNumber, indexes.Length.ToString()},
            };
            Telemetry.Instance.FeatureExit(rebuildOffline, telemetries);
        }

        #endregion

        #region Activities Tab

        /// <summary>
        /// Both export buttons go through the same routine and differ only in the format value they
        /// pass.
        /// </summary>
        private async void btnExportToCsv_ItemClick(object sender, ItemClickEventArgs e)
        {
            await ExportActivitiesTo(ActivitiesExportFormat.CSV);
        }

        private async void btnExportToXml_ItemClick(object sender, ItemClickEventArgs e)
        {
            await ExportActivitiesTo(ActivitiesExportFormat.XML);
        }

        /// <summary>
        /// Asks for a target file, writes the activities view in the requested format, stores the
        /// chosen folder in the settings, and offers to open the file. Only the CSV and XML
        /// handlers in this file call it, but the routine also handles HTML.
        /// </summary>
        private async Task ExportActivitiesTo(ActivitiesExportFormat format)
        {
            if (!(m_selectedView is ActivitiesView view))
                return;

            // Export requires at least one selected row; otherwise only an info message is shown
            // and no dialog opens.
            if (view.Selected.Length == 0)
            {
                MetroMessage.Info(this, Resources.NotSelectedRows);
                return;
            }

            // The dialog starts in the last folder saved in settings, or in the documents folder
            // when no folder has been stored yet. CheckFileExists is false so that a new file name
            // can be chosen.
            var sfd = new XtraSaveFileDialog
            {
                InitialDirectory = !string.IsNullOrEmpty(m_settings.ActivitiesSavePath) ? 
                    m_settings.ActivitiesSavePath : 
                    Program.DocumentsFolder,
                CheckFileExists = false,
                CheckPathExists = true,
                AddExtension = true,
                UseParentFormIcon = false
            };
            // The current time is formatted with the user's date format, and slashes, colons and
            // spaces are replaced with underscores so the stamp can be used in a file name; for
            // example "a/b/c d:e" becomes "a_b_c_d_e".
            var time = DateTime.Now.ToString(HelpsArrays.DatesFormats[Program.Services.Settings.DateFormatType1]).Replace("/", "_").Replace(":", "_").Replace(" ", "_");
            // Picks the default file name and filter for the format. An unknown format throws
            // before any dialog is shown.
            switch (format)
            {
                case ActivitiesExportFormat.CSV:
                    sfd.FileName = string.Format(Resources.CsvActivitiesDefaultFileName, time);
                    sfd.Filter = Resources.CsvFileDialogFilter;
                    break;
                case ActivitiesExportFormat.XML:
                    sfd.FileName = string.Format(Resources.XmlActivitiesDefaultFileName, time);
                    sfd.Filter = Resources.XmlFileDialogFilter;
                    break;
                case ActivitiesExportFormat.HTML:
                    sfd.FileName = string.Format(Resources.HtmlActivitiesDefaultFileName, time);
                    sfd.Filter = Resources.HtmlFileDialogFilter;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(format), format, null);
            }

            // Cancelling the dialog ends the export with no telemetry, no progress display and no
            // change to settings.
            if (sfd.ShowDialog(this) != DialogResult.OK)
                return;

            // success becomes true only when the write finishes without throwing; it later decides
            // whether the user is offered to open the file.
            bool success = false;
            // Holds the format label shown in the "open saved file" prompt, set in the same branch
            // that performs the export.
            var outputFileType = string.Empty;

            ShowProgress(Resources.Exporting);
            try
            {
                switch (format)
                {
                    // CSV and HTML are written synchronously on the UI thread, while XML is the
                    // only format written with an awaited call.
                    case ActivitiesExportFormat.CSV:
                        outputFileType = "CSV";
                        view.ExportToCsv(sfd.FileName);
                        break;
                    case ActivitiesExportFormat.XML:
                        outputFileType = "XML";
                        await view.ExportToXmlAsync(sfd.FileName);
                        break;
                    case ActivitiesExportFormat.HTML:
                        outputFileType = "HTML";
                        view.ExportToHtml(sfd.FileName);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(format), format, null);
                }
                success = true;
            }
            catch (Exception ex)
            {
                // Write errors are shown as a warning and leave success false, so the open-file
                // prompt is skipped.
                MetroMessage.Warning(this, ex.Message.RemoveLastDot(), MessageBoxButtons.OK);
            }
            finally
            {
                // Because it sits in finally, the export telemetry is sent whether the write
                // succeeded or failed.
                var telemetry = new Dictionary<string, string> { { TelemetryStrings.ActivitiesExportType, format.ToDisplayString() } };
                Telemetry.Instance.FeatureClick(TelemetryStrings.CategoryActivities, TelemetryStrings.ActivitiesExport, telemetry);
                
                HideProgress();
            }

            // The folder is stored after any confirmed dialog, even when the write itself failed.
            m_settings.ActivitiesSavePath = Path.GetDirectoryName(sfd.FileName);
            try
            {
                // A failure to save settings is only reported as a warning and does not stop the
                // open-file prompt below.
                m_settings.Save(true);
            }
            catch (Exception ex)
            {
                MetroMessage.Warning(this, ex.Message.RemoveLastDot(), MessageBoxButtons.OK);
            }

            // The file is offered for opening only when the export reported success and the file
            // is actually present on disk.
            if (success && File.Exists(sfd.FileName))
            {
                var dialogResult = MetroMessage.Question(this, string.Format(Resources.OpenSavedFile, outputFileType), MessageBoxButtons.YesNo);
                if (dialogResult == DialogResult.Yes)
                {
                    try
                    {
                        // Any exception while launching the file is shown as a warning instead of
                        // propagating out of the handler.
                        System.Diagnostics.Process.Start(sfd.FileName);
                    }
                    catch (Exception ex)
                    {
                        MetroMessage.Warning(this, ex.Message.RemoveLastDot(), MessageBoxButtons.OK);
                    }
                }
            }
        }

        /// <summary>
        /// Clears activities in the activities view after a confirmation whose wording depends on
        /// how many checked rows there are. It then reports the removed count and reloads the view.
        /// </summary>
        private async void btnClearActivities_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Starts at 0 and keeps that value if ClearAsync throws, so the result message below
            // then reports zero removals.
            var removedPolicies = default(int);

            if (!(m_selectedView is ActivitiesView view))
                return;

            // Only selected rows whose Checker equals true count toward the prompt; selected rows
            // that are not checked are ignored.
            var selectedActivities = view.Selected.Where(x => x.Checker == true).ToArray();
            if (!selectedActivities.Any())
            {
                MetroMessage.Info(this, Resources.NotSelectedRows);
                return;
            }

            // More than one checked row selects the plural confirmation text, and exactly one
            // selects the singular text.
            if (selectedActivities.Count() > 1)
            {
                if (MetroMessage.Question(this, Resources.YouAreAboutToClearSelectedActivitiesContinue.RemoveLastDot(),
                        MessageBoxButtons.YesNo) == DialogResult.No)
                    return;
            }
            else
                if (MetroMessage.Question(this, Resources.YouAreAboutToClearSelectedActivityContinue.RemoveLastDot(),
                        MessageBoxButtons.YesNo) == DialogResult.No)
                return;

            ShowProgress(Resources.Clearing);

            try
            {
                // The count returned by ClearAsync is what drives the result message and telemetry
                // below. The call is given CancellationToken.None, so it cannot be cancelled from
                // here.
                removedPolicies = await view.ClearAsync(CancellationToken.None);
                HideProgress();
            }
            catch (Exception ex)
            {
                HideProgress();
                // Framework exceptions are wrapped before display so that the message shown comes
                // from the wrapped exception.
                var wrappedException = ex.WrapFrameworkException();
                MetroMessage.Warning(this, wrappedException.Message.RemoveLastDot(), MessageBoxButtons.OK);
            }
            finally
            {
                // Values of 0 and 1 both use the singular message; for example, 4 removed rows
                // selects the plural text with 4 inserted.
                if(removedPolicies > 1)
                    MetroMessage.Info(this, string.Format(Resources.ActivitiesRemoved.RemoveLastDot(), removedPolicies));
                else
                    MetroMessage.Info(this, string.Format(Resources.ActivityRemoved.RemoveLastDot(), removedPolicies));
                
                var telemetries = new Dictionary<string, string>
                {
                    { TelemetryStrings.ActivitiesDelete, removedPolicies.ToString() },
                };
                Telemetry.Instance.FeatureClick(TelemetryStrings.CategoryActivities, TelemetryStrings.ActivitiesDelete, null);

                // The view reload runs in finally, so it happens after a successful clear and
                // after a failed one.
                await RefreshViewAsync(ScanDensityType);
            }
        }

        #endregion

        #region Action Ribbon Page

        /// <summary>
        /// Refreshes the given node and then, through recursion on NextVisibleNode, every visible
        /// node after it in display order. A null node ends the chain, and the number of nested
        /// awaits grows with the number of visible nodes that follow.
        /// </summary>
        public async Task RefreshTree(TreeListNode node, ScanDensity scanDensity)
        {
            if (node != null)
            {
                await objectTreeView1.RefreshNodeAsync(node, scanDensity);

                if (node.NextVisibleNode != null)
                    await RefreshTree(node.NextVisibleNode, scanDensity);
            }
        }

        /// <summary>
        /// The fragmentation page is selected before the refresh starts, and the refresh begins at
        /// the focused node. A null focused node makes the refresh a no-op.
        /// </summary>
        private async void BtnRefresh_ItemClick(object sender, ItemClickEventArgs e)
        {
            ribbon.SelectedPage = rpFragmentation;
            try
            {
                await RefreshTree(objectTreeView1.FocusedNode, ScanDensityType);
            }
            catch (Exception ex)
            {
                var wrappedException = ex.WrapFrameworkException();
                MetroMessage.Warning(this, wrappedException.Message.RemoveLastDot(), MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Runs a fast analysis on the focused tree node, or on the top of the tree when "All
        /// instances" is focused, and then opens the fragmentation navigation item.
        /// </summary>
        private async void BtnAnalyzeFast_ItemClick(object sender, ItemClickEventArgs e)
        {
            ribbon.SelectedPage = rpFragmentation;

            // With no focused node there is nothing to analyze, so the handler returns before
            // progress is shown.
            if (objectTreeView1.FocusedNode == null)
                return;

            // Assumes the focused node's Tag is a SqlObjectInfo. This line runs
            // outside the try, so a failure here is not caught by the handler below.
            var objectName = ((SqlObjectInfo)objectTreeView1.FocusedNode.Tag).Name;
            ShowProgress(Resources.Analyzing);
            try
            {
                // The literal "All instances" name is matched exactly; for that node, all nodes at
                // level 0 and 1 are refreshed instead of a single node.
                if (objectName == "All instances")
                {
                    var nodeList = objectTreeView1.GetNodeList();
                    foreach (var node in nodeList)
                    {
                        // Level 0 is the root and level 1 its direct children, so deeper nodes are
                        // not refreshed in the "All instances" case.
                        if (node.Level <= 1)
                            await objectTreeView1.RefreshNodeAsync(node, ScanDensityType);
                    }
                    nodeList.RemoveAt(0);
                }
                else
                    await objectTreeView1.RefreshNodeAsync(objectTreeView1.FocusedNode, ScanDensityType);
            }
            catch (Exception ex)
            {
                var wrappedException = ex.WrapFrameworkException();
                MetroMessage.Warning(this, wrappedException.Message.RemoveLastDot(), MessageBoxButtons.OK);
            }
            // Progress is hidden after both success and a reported error, and navigation to the
            // fragmentation item happens in both cases.
            HideProgress();

            await ClickNavigationBarItemAsync(rpFragmentation, true, true);
        }

        /// <summary>
        /// The deep analyze, reorganize, rebuild, rebuild online and the two fill-factor handlers
        /// all follow the same steps: select the fragmentation page, then call DefragIndicesAsync
        /// on the focused object with a different IndexStatus.
        /// </summary>
        private async void BtnAnalyzeDeep_ItemClick(object sender, ItemClickEventArgs e)
        {
            ribbon.SelectedPage = rpFragmentation;

            try
            {
                // IndexStatus.Analyzing selects the deep analysis; errors are wrapped and shown as
                // a warning, as in the sibling handlers.
                await DefragIndicesAsync(objectTreeView1.FocusedObjectInfo, IndexStatus.Analyzing);
            }
            catch (Exception ex)
            {
                var wrappedException = ex.WrapFrameworkException();
                MetroMessage.Warning(this, wrappedException.Message.RemoveLastDot(), MessageBoxButtons.OK);
            }
        }

        private async void BtnReorganize_ItemClick(object sender, ItemClickEventArgs e)
        {
            ribbon.SelectedPage = rpFragmentation;

            try
            {
                // IndexStatus.Reorganizing selects the reorganize job for the focused object.
                await DefragIndicesAsync(objectTreeView1.FocusedObjectInfo, IndexStatus.Reorganizing);
            }
            catch (Exception ex)
            {
                var wrappedException = ex.WrapFrameworkException();
                MetroMessage.Warning(this, wrappedException.Message.RemoveLastDot(), MessageBoxButtons.OK);
            }
        }

        private async void BtnRebuild_ItemClick(object sender, ItemClickEventArgs e)
        {
            ribbon.SelectedPage = rpFragmentation;

            try
            {
                // IndexStatus.Rebuilding selects the offline rebuild for the focused object.
                await DefragIndicesAsync(objectTreeView1.FocusedObjectInfo, IndexStatus.Rebuilding);
            }
            catch (Exception ex)
            {
                var wrappedException = ex.WrapFrameworkException();
                MetroMessage.Warning(this, wrappedException.Message.RemoveLastDot(), MessageBoxButtons.OK);
            }
        }

        private async void BtnRebuildOnline_ItemClick(object sender, ItemClickEventArgs e)
        {
            ribbon.SelectedPage = rpFragmentation;

            try
            {
                // IndexStatus.RebuildingOnline selects the online rebuild.
                await DefragIndicesAsync(objectTreeView1.FocusedObjectInfo, IndexStatus.RebuildingOnline);
            }
            catch (Exception ex)
            {
                var wrappedException = ex.WrapFrameworkException();
                MetroMessage.Warning(this, wrappedException.Message.RemoveLastDot(), MessageBoxButtons.OK);
            }
        }

        private async void BtnFillFactorOffline_ItemClick(object sender, ItemClickEventArgs e)
        {
            ribbon.SelectedPage = rpFragmentation;

            try
            {
                // IndexStatus.IndexRebuildWithFillFactor selects the offline rebuild that applies
                // a fill factor.
                await DefragIndicesAsync(objectTreeView1.FocusedObjectInfo, IndexStatus.IndexRebuildWithFillFactor);
            }
            catch (Exception ex)
            {
                var wrappedException = ex.WrapFrameworkException();
                MetroMessage.Warning(this, wrappedException.Message.RemoveLastDot(), MessageBoxButtons.OK);
            }
        }

        private async void BtnFillFactorOnline_ItemClick(object sender, ItemClickEventArgs e)
        {
            ribbon.SelectedPage = rpFragmentation;

            try
            {
                // IndexStatus.IndexRebuildOnlineWithFillFactor selects the online rebuild with a
                // fill factor.
                await DefragIndicesAsync(objectTreeView1.FocusedObjectInfo, IndexStatus.IndexRebuildOnlineWithFillFactor);
            }
            catch (Exception ex)
            {
                var wrappedException = ex.WrapFrameworkException();
                MetroMessage.Warning(this, wrappedException.Message.RemoveLastDot(), MessageBoxButtons.OK);
            }
        }

        #endregion

        #region Alerts Tab

        /// <summary>
        /// Reapplies the alert filter from the six severity checkboxes and the optional from/to
        /// dates, and then records telemetry whose kind depends on the runtime type of the event
        /// args.
        /// </summary>
        private void chkAlertFilterChanged(object sender, EventArgs e)
        {
            var guid = Telemetry.Instance.FeatureEnter(TelemetryStrings.CategoryAlerts, TelemetryStrings.AlertFilters);
            if (m_selectedView is AlertsView alertsView)
            {
                // Null date values are passed through as null, so a missing bound is handed to
                // FilterAlerts as null.
                alertsView.FilterAlerts(chkAlertInfo.Checked, chkAlertWarning.Checked, chkAlertError.Checked,
                    chkAlertFatal.Checked, chkAlertCancel.Checked, chkAlertExpired.Checked,
                    (DateTime?)barEditItemAlertFromTime.EditValue, (DateTime?)barEditItemAlertToTime.EditValue);
            }
            // Event args of a derived type lead to the checkbox states being recorded as a click.
            // An argument of exactly System.EventArgs instead leads to the date-range exit
            // telemetry.
            if (e.GetType().FullName != "System.EventArgs")
            {
                // Keys are the checkbox captions, so two checkboxes with the same caption would
                // make this initializer throw on the duplicate key.
                var telemetry = new Dictionary<string, string>
                {
                    {chkAlertInfo.Caption, chkAlertInfo.Checked.ToString()},
                    {chkAlertWarning.Caption, chkAlertWarning.Checked.ToString()},
                    {chkAlertError.Caption, chkAlertError.Checked.ToString()},
                    {chkAlertFatal.Caption, chkAlertFatal.Checked.ToString()},
                    {chkAlertCancel.Caption, chkAlertCancel.Checked.ToString()},
                    {chkAlertExpired.Caption, chkAlertExpired.Checked.ToString()},
                };
                Telemetry.Instance.FeatureClick(TelemetryStrings.CategoryAlerts, TelemetryStrings.AlertFilters, telemetry);
            }
            else
            {
                // The day range is reported only when both date bounds are set; otherwise the
                // FeatureEnter token is never paired with an exit.
                if ((DateTime?)barEditItemAlertFromTime.EditValue != null)
                    if ((DateTime?)barEditItemAlertToTime.EditValue != null)
                    {
                        var fromTime = (DateTime)barEditItemAlertFromTime.EditValue;
                        // Only the date parts are subtracted, so a from value at 23:00 and a to
                        // value at 01:00 two days later give 2 days.
                        var days = (((DateTime)barEditItemAlertToTime.EditValue).Date - fromTime.Date).Days;
                        Telemetry.Instance.FeatureExit(guid, Utils.TelemetryAdditionalData("AlertFilterDaysRange", days.ToString()));
                    }
            }
        }

        /// <summary>
        /// Quick-filter buttons carry an int Tag from 0 to 5 that leaves exactly one severity
        /// checked: 0 info, 1 warning, 2 error, 3 fatal, 4 cancel, 5 expired. Any other int leaves
        /// the checkboxes as they are but still reapplies the filter.
        /// </summary>
        private void FilterAlertItem_Click(object sender, ItemClickEventArgs e)
        {
            if (e.Item is BarButtonItem barButtonItem)
            {
                // A button without an int Tag, or an item that is not a BarButtonItem, is ignored
                // completely.
                if (barButtonItem.Tag is int tag)
                {
                    switch (tag)
                    {
                        case 0:
                            chkAlertInfo.Checked = true;
                            chkAlertWarning.Checked = false;
                            chkAlertError.Checked = false;
                            chkAlertFatal.Checked = false;
                            chkAlertCancel.Checked = false;
                            chkAlertExpired.Checked = false;
                            break;
                        case 1:
                            chkAlertInfo.Checked = false;
                            chkAlertWarning.Checked = true;
                            chkAlertError.Checked = false;
                            chkAlertFatal.Checked = false;
                            chkAlertCancel.Checked = false;
                            chkAlertExpired.Checked = false;
                            break;
                        case 2:
                            chkAlertInfo.Checked = false;
                            chkAlertWarning.Checked = false;
                            chkAlertError.Checked = true;
                            chkAlertFatal.Checked = false;
                            chkAlertCancel.Checked = false;
                            chkAlertExpired.Checked = false;
                            break;
                        case 3:
                            chkAlertInfo.Checked = false;
                            chkAlertWarning.Checked = false;
                            chkAlertError.Checked = false;
                            chkAlertFatal.Checked = true;
                            chkAlertCancel.Checked = false;
                            chkAlertExpired.Checked = false;
                            break;
                        case 4:
                            chkAlertInfo.Checked = false;
                            chkAlertWarning.Checked = false;
                            chkAlertError.Checked = false;
                            chkAlertFatal.Checked = false;
                            chkAlertCancel.Checked = true;
                            chkAlertExpired.Checked = false;
                            break;
                        case 5:
                            chkAlertInfo.Checked = false;
                            chkAlertWarning.Checked = false;
                            chkAlertError.Checked = false;
                            chkAlertFatal.Checked = false;
                            chkAlertCancel.Checked = false;
                            chkAlertExpired.Checked = true;
                            break;
                    }

                    // The filter is reapplied here with the same arguments as
                    // chkAlertFilterChanged, but no telemetry is recorded on this path.
                    if (m_selectedView is AlertsView alertsView)
                    {
                        alertsView.FilterAlerts(chkAlertInfo.Checked, chkAlertWarning.Checked, chkAlertError.Checked,
                            chkAlertFatal.Checked, chkAlertCancel.Checked, chkAlertExpired.Checked,
                            (DateTime?)barEditItemAlertFromTime.EditValue, (DateTime?)barEditItemAlertToTime.EditValue);
                    }
                }
            }
        }

        #endregion
    }
}
