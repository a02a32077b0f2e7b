/*
 * Handles the ribbon actions of the main form's alerts, activities and reports pages: deleting and
 * exporting selected alerts, choosing the scan density, cancelling running jobs, filtering
 * activities, and refreshing or exporting reports. Most handlers first check that m_selectedView
 * is the expected view type and return quietly otherwise, so a button acts only on the view
 * currently shown. Long operations sit between ShowProgress and HideProgress, with HideProgress in
 * a finally block so the indicator is cleared even when the view call throws. The handlers share
 * state through ScanDensityType, m_settings.ActivitiesSavePath, the report date range fields and
 * the static StatisticsController.ChooseReport, and each action is recorded through Telemetry.
 */
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Defrag.UI.Clients;
using SelsaRen.Defrag.UI.Controls;
using SelsaRen.Defrag.UI.Extensions;
using SelsaRen.Defrag.UI.Helpers;
using DevExpress.XtraBars;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Defrag.Shared.Properties;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.UI.Properties;

namespace SelsaRen.Defrag.UI
{
    public partial class MainForm
    {
        /// <summary>
        /// Deletes the alerts selected in the alerts view after a Yes/No confirmation, then reloads
        /// the view with the current scan density so the removed rows disappear.
        /// </summary>
        private async void btnDeleteAlert_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (!(m_selectedView is AlertsView view)) return;

            // With nothing selected the user is told so and the method stops before any
            // confirmation, telemetry or progress display.
            if (view.Selected.Length == 0)
            {
                MetroMessage.Info(this, Properties.Resources.NotSelectedRows);
                return;
            }

            // More than one selected row picks the plural confirmation text; exactly one row picks
            // the singular text. Answering No returns before anything is deleted.
            if (view.Selected.Count() > 1)
            {
                if (MetroMessage.Question(this,
                    Properties.Resources.YouAreAboutToClearSelectedAlertsContinue.RemoveLastDot(),
                    MessageBoxButtons.YesNo) == DialogResult.No)
                    return;
            }
            else
            {
                if (MetroMessage.Question(this,
                    Properties.Resources.YouAreAboutToClearSelectedAlertContinue.RemoveLastDot(),
                    MessageBoxButtons.YesNo) == DialogResult.No)
                    return;
            }

            // The telemetry feature starts only after the user confirms, so declined deletions are
            // not recorded.
            var deleteAlertFeature = Telemetry.Instance.FeatureEnter(TelemetryStrings.CategoryAlerts, TelemetryStrings.FeatureAlertDelete);
            ShowProgress(Properties.Resources.Clearing);
            try
            {
                // The reload runs only if DeleteAsync completes; if the delete throws, the catch
                // shows the message and the view is left as it was.
                await view.DeleteAsync();
                await RefreshViewAsync(ScanDensityType);
            }
            catch (Exception ex1)
            {
                // The exception is passed through WrapFrameworkException first, and the message of
                // the returned exception is the one shown.
                var ex = ex1.WrapFrameworkException();
                MetroMessage.Warning(this, ex.Message.RemoveLastDot(), MessageBoxButtons.OK);
            }
            finally
            {
                HideProgress();
            }
            // Because every Exception is caught above, FeatureExit is reached after both a
            // successful and a failed delete.
            Telemetry.Instance.FeatureExit(deleteAlertFeature);
        }

        /// <summary>
        /// Reloads the current view using the scan density chosen through the density check items
        /// below.
        /// </summary>
        private async void btnRefreshAlert_ItemClick(object sender, ItemClickEventArgs e)
        {
            await RefreshViewAsync(ScanDensityType);
        }

        private async void btnExportCSVAlert_ItemClick(object sender, ItemClickEventArgs e)
        {
            await AlertsExportActivitiesTo(ActivitiesExportFormat.CSV);
        }

        private async void btnExportTXTAlert_ItemClick(object sender, ItemClickEventArgs e)
        {
            await AlertsExportActivitiesTo(ActivitiesExportFormat.HTML);
        }

        private async void btnExportXMLAlert_ItemClick(object sender, ItemClickEventArgs e)
        {
            await AlertsExportActivitiesTo(ActivitiesExportFormat.XML);
        }

        /// <summary>
        /// Asks for a target file, writes the selected alerts in the given format, remembers the
        /// chosen folder in the settings and offers to open the result. Returns early when the
        /// alerts view is not shown or has no selected rows.
        /// </summary>
        private async System.Threading.Tasks.Task AlertsExportActivitiesTo(ActivitiesExportFormat format)
        {
            if (!(m_selectedView is AlertsView view)) return;

            if (view.Selected.Length == 0)
            {
                MetroMessage.Info(this, Properties.Resources.NotSelectedRows);
                return;
            }

            // The dialog opens in the last export folder, falling back to Program.DocumentsFolder
            // when that setting is null or empty.
            var sfd = new DevExpress.XtraEditors.XtraSaveFileDialog()
            {
                InitialDirectory = !string.IsNullOrEmpty(m_settings.ActivitiesSavePath)
                    ? m_settings.ActivitiesSavePath
                    : Program.DocumentsFolder,
            };

            // DateFormatType1 from the settings is used as an index into DatesFormats, so the
            // timestamp in the default file name follows the user's chosen date format. An index
            // outside that array throws here, before the dialog appears.
            var dateFormat = HelpsArrays.DatesFormats[Program.Services.Settings.DateFormatType1];
            // Slashes, colons and spaces become underscores, so a formatted time that would hold
            // path separators or colons yields a string usable inside a file name.
            var formatTime = DateTime.Now.ToString(dateFormat)
                .Replace("/", "_").Replace(":", "_").Replace(" ", "_");

            // CheckFileExists is off so a new file name is accepted, while CheckPathExists still
            // requires the folder to exist; AddExtension lets the dialog append the extension from
            // the chosen filter.
            sfd.CheckFileExists = false;
            sfd.CheckPathExists = true;
            sfd.AddExtension = true;
            sfd.UseParentFormIcon = false;
            // Only CSV, XML and HTML have a default name and filter here; any other format value,
            // PDF and IMG included, throws before the dialog is shown.
            switch (format)
            {
                case ActivitiesExportFormat.CSV:
                    sfd.FileName = string.Format(Properties.Resources.CsvAlertsDefaultFileName, formatTime);
                    sfd.Filter = Properties.Resources.CsvFileDialogFilter;
                    break;
                case ActivitiesExportFormat.XML:
                    sfd.FileName = string.Format(Properties.Resources.XmlAlertsDefaultFileName, formatTime);
                    sfd.Filter = Properties.Resources.XmlFileDialogFilter;
                    break;
                case ActivitiesExportFormat.HTML:
                    sfd.FileName = string.Format(Properties.Resources.HtmlAlertsDefaultFileName, formatTime);
                    sfd.Filter = Properties.Resources.HtmlFileDialogFilter;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(format), format, null);
            }

            // If the dialog is cancelled nothing is exported and the saved folder setting is not
            // changed.
            if (sfd.ShowDialog(this) == DialogResult.OK)
            {
                bool success = false;
                // outputFileType is the label inserted into the open-file question; it stays empty
                // if the export throws before a case assigns it.
                string outputFileType = string.Empty;

                ShowProgress(Properties.Resources.Exporting);
                try
                {
                    // CSV and HTML exports run synchronously on the UI thread; only the XML export
                    // is awaited.
                    switch (format)
                    {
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
                    // success becomes true only when the export call returns without throwing; it
                    // gates the open-file prompt below.
                    success = true;
                }
                catch (Exception ex)
                {
                    MetroMessage.Warning(this, ex.Message.RemoveLastDot(), MessageBoxButtons.OK);
                }
                finally
                {
                    HideProgress();
                }
               
                // The folder is stored even when the export failed, since this runs after the
                // try/finally regardless of success; the next export dialog starts there.
                m_settings.ActivitiesSavePath = Path.GetDirectoryName(sfd.FileName);
                try
                {
                    // A failure to save the settings is only shown as a warning and does not stop
                    // the open-file prompt.
                    m_settings.Save(true);
                }
                catch (Exception ex)
                {
                    MetroMessage.Warning(this, ex.Message.RemoveLastDot(), MessageBoxButtons.OK);
                }

                // The prompt appears only when the export succeeded and the file is actually on
                // disk, and the file is opened only on Yes.
                if (success && File.Exists(sfd.FileName) &&
                    MetroMessage.Question(this, string.Format(Properties.Resources.OpenSavedFile, outputFileType),
                        MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    try
                    {
                        // Launches the saved file by its path; any failure to start it is caught
                        // and shown as a warning rather than propagated.
                        System.Diagnostics.Process.Start(sfd.FileName);
                    }
                    catch (Exception ex1)
                    {
                        MetroMessage.Warning(this, ex1.Message.RemoveLastDot(), MessageBoxButtons.OK);
                    }
                }
            }
        }

        /// <summary>
        /// Each of the three density check items sets the same value on the form and on
        /// objectTreeView1, keeping the two in step. None of them reloads anything; the new density
        /// takes effect on the next RefreshViewAsync(ScanDensityType).
        /// </summary>
        private void barCheckItem1_CheckedChanged_1(object sender, ItemClickEventArgs e)
        {
            ScanDensityType = ScanDensity.Limited;
            objectTreeView1.ScanDensityType = ScanDensity.Limited;
            Telemetry.Instance.FeatureClick(TelemetryStrings.FragmentationTab, TelemetryStrings.ScanModeLimited);
        }

        private void barCheckItem2_CheckedChanged_1(object sender, ItemClickEventArgs e)
        {
            ScanDensityType = ScanDensity.Sampled;
            objectTreeView1.ScanDensityType = ScanDensity.Sampled;
            Telemetry.Instance.FeatureClick(TelemetryStrings.FragmentationTab, TelemetryStrings.ScanModeSampled);
        }

        private void barCheckItem3_CheckedChanged_2(object sender, ItemClickEventArgs e)
        {
            ScanDensityType = ScanDensity.Detailed;
            objectTreeView1.ScanDensityType = ScanDensity.Detailed;
            Telemetry.Instance.FeatureClick(TelemetryStrings.FragmentationTab, TelemetryStrings.ScanModeDetailed);
        }

        private async void btnExportToHtml_ItemClick(object sender, ItemClickEventArgs e)
        {
            await ExportActivitiesTo(ActivitiesExportFormat.HTML);
        }

        /// <summary>
        /// Requests cancellation and keeps the progress indicator up until WaitForCancel sees no
        /// job running; the telemetry click is recorded only after that wait ends.
        /// </summary>
        private async void btnCancel_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (XController.Instance.JobAlreadyRunning)
            {
                ShowProgress("Cancelling...");
                XController.Instance.CancelJobs();
                await WaitForCancel();
                Telemetry.Instance.FeatureClick(TelemetryStrings.FragmentationTab, TelemetryStrings.CancelJob);
            }
            else
            {
                // When no job is running the user just gets an information message and no
                // cancellation is requested.
                MetroMessage.Info(this, "There are no running jobs");
            }
        }

        /// <summary>
        /// Polls JobAlreadyRunning once per second without blocking the UI thread. The loop has no
        /// time limit; it ends only when the flag turns false, and only then is the progress
        /// indicator hidden.
        /// </summary>
        private async System.Threading.Tasks.Task WaitForCancel()
        {
            while (XController.Instance.JobAlreadyRunning)
            {
                await System.Threading.Tasks.Task.Delay(1000);
            }

            HideProgress();

        }

        /// <summary>
        /// Rebuilds the activity filter from all nine check items whenever one of them changes, so
        /// the view always reflects the full set of checks. The argument order must match the
        /// parameter order of FilterActivities.
        /// </summary>
        private void FilterActivity_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            if (!(m_selectedView is ActivitiesView view))
                return;

            view.FilterActivities(
                chk_AnalyzeActivity.Checked,
                chk_RebuildActivity.Checked,
                chk_RebuildOnlineActivity.Checked,
                chk_ReorganizeActivity.Checked,
                chk_ManualActivityInit.Checked,
                chk_PolicyActivityInit.Checked,
                chk_SuccessActivity.Checked,
                chk_WarningActivity.Checked,
                chk_FailedActivity.Checked);
        }

        /// <summary>
        /// Turns one check item into an exclusive filter: the menu item's Tag selects it, that item
        /// is checked and the other eight are cleared, then the filter is re-applied.
        /// </summary>
        private void FilterActivityMenuItem_Click(object sender, ItemClickEventArgs e)
        {
            if (!(e.Item is BarButtonItem menuItem)) return;

            // A null Tag ends the handler; a Tag holding something other than an int would make
            // this cast throw. Values outside 0 to 8 change no check item but still re-apply the
            // current filter below.
            var option = (int?)menuItem.Tag;
            if (!option.HasValue) return;

            // Tag mapping: 0 analyze, 1 rebuild, 2 rebuild online, 3 reorganize, 4 manual start, 5
            // policy start, 6 success, 7 warning, 8 failed. Each case also records its own
            // telemetry click.
            switch (option.Value)
            {
                case 0:
                    chk_AnalyzeActivity.Checked = true;

                    chk_RebuildActivity.Checked = false;
                    chk_RebuildOnlineActivity.Checked = false;
                    chk_ReorganizeActivity.Checked = false;
                    chk_ManualActivityInit.Checked = false;
                    chk_PolicyActivityInit.Checked = false;
                    chk_SuccessActivity.Checked = false;
                    chk_WarningActivity.Checked = false;
                    chk_FailedActivity.Checked = false;
                    Telemetry.Instance.FeatureClick(TelemetryStrings.CategoryActivities,
                        TelemetryStrings.ActivitiesContextAnalyze);
                    break;
                case 1:
                    chk_RebuildActivity.Checked = true;

                    chk_AnalyzeActivity.Checked = false;
                    chk_RebuildOnlineActivity.Checked = false;
                    chk_ReorganizeActivity.Checked = false;
                    chk_ManualActivityInit.Checked = false;
                    chk_PolicyActivityInit.Checked = false;
                    chk_SuccessActivity.Checked = false;
                    chk_WarningActivity.Checked = false;
                    chk_FailedActivity.Checked = false;
                    Telemetry.Instance.FeatureClick(TelemetryStrings.CategoryActivities,
                        TelemetryStrings.ActivitiesContextRebuild);
                    break;
                case 2:
                    chk_RebuildOnlineActivity.Checked = true;

                    chk_AnalyzeActivity.Checked = false;
                    chk_RebuildActivity.Checked = false;
                    chk_ReorganizeActivity.Checked = false;
                    chk_ManualActivityInit.Checked = false;
                    chk_PolicyActivityInit.Checked = false;
                    chk_SuccessActivity.Checked = false;
                    chk_WarningActivity.Checked = false;
                    chk_FailedActivity.Checked = false;
                    Telemetry.Instance.FeatureClick(TelemetryStrings.CategoryActivities,
                        TelemetryStrings.ActivitiesContextRebuildOnline);
                    break;
                case 3:
                    chk_ReorganizeActivity.Checked = true;

                    chk_AnalyzeActivity.Checked = false;
                    chk_RebuildActivity.Checked = false;
                    chk_RebuildOnlineActivity.Checked = false;
                    chk_ManualActivityInit.Checked = false;
                    chk_PolicyActivityInit.Checked = false;
                    chk_SuccessActivity.Checked = false;
                    chk_WarningActivity.Checked = false;
                    chk_FailedActivity.Checked = false;
                    Telemetry.Instance.FeatureClick(TelemetryStrings.CategoryActivities,
                        TelemetryStrings.ActivitiesContextReorganize);
                    break;
                case 4:
                    chk_ManualActivityInit.Checked = true;

                    chk_AnalyzeActivity.Checked = false;
                    chk_RebuildActivity.Checked = false;
                    chk_RebuildOnlineActivity.Checked = false;
                    chk_ReorganizeActivity.Checked = false;
                    chk_PolicyActivityInit.Checked = false;
                    chk_SuccessActivity.Checked = false;
                    chk_WarningActivity.Checked = false;
                    chk_FailedActivity.Checked = false;
                    Telemetry.Instance.FeatureClick(TelemetryStrings.CategoryActivities,
                        TelemetryStrings.ActivitiesContextManuallyInitialized);
                    break;
                case 5:
                    chk_PolicyActivityInit.Checked = true;

                    chk_AnalyzeActivity.Checked = false;
                    chk_RebuildActivity.Checked = false;
                    chk_RebuildOnlineActivity.Checked = false;
                    chk_ManualActivityInit.Checked = false;
                    chk_ReorganizeActivity.Checked = false;
                    chk_SuccessActivity.Checked = false;
                    chk_WarningActivity.Checked = false;
                    chk_FailedActivity.Checked = false;
                    Telemetry.Instance.FeatureClick(TelemetryStrings.CategoryActivities,
                        TelemetryStrings.ActivitiesContextPolicyInitialized);
                    break;
                case 6:
                    chk_SuccessActivity.Checked = true;

                    chk_AnalyzeActivity.Checked = false;
                    chk_RebuildActivity.Checked = false;
                    chk_RebuildOnlineActivity.Checked = false;
                    chk_ReorganizeActivity.Checked = false;
                    chk_ManualActivityInit.Checked = false;
                    chk_PolicyActivityInit.Checked = false;
                    chk_WarningActivity.Checked = false;
                    chk_FailedActivity.Checked = false;
                    Telemetry.Instance.FeatureClick(TelemetryStrings.CategoryActivities,
                        TelemetryStrings.ActivitiesContextSucceeded);
                    break;
                case 7:
                    chk_WarningActivity.Checked = true;

                    chk_AnalyzeActivity.Checked = false;
                    chk_RebuildActivity.Checked = false;
                    chk_RebuildOnlineActivity.Checked = false;
                    chk_ReorganizeActivity.Checked = false;
                    chk_ManualActivityInit.Checked = false;
                    chk_PolicyActivityInit.Checked = false;
                    chk_SuccessActivity.Checked = false;
                    chk_FailedActivity.Checked = false;
                    Telemetry.Instance.FeatureClick(TelemetryStrings.CategoryActivities,
                        TelemetryStrings.ActivitiesContextWarning);
                    break;
                case 8:
                    chk_FailedActivity.Checked = true;

                    chk_AnalyzeActivity.Checked = false;
                    chk_RebuildActivity.Checked = false;
                    chk_RebuildOnlineActivity.Checked = false;
                    chk_ReorganizeActivity.Checked = false;
                    chk_ManualActivityInit.Checked = false;
                    chk_PolicyActivityInit.Checked = false;
                    chk_SuccessActivity.Checked = false;
                    chk_WarningActivity.Checked = false;
                    Telemetry.Instance.FeatureClick(TelemetryStrings.CategoryActivities,
                        TelemetryStrings.ActivitiesContextFailed);
                    break;
            }

            // The filter is applied here with the check states just set, passing the nine values
            // in the same order as FilterActivity_CheckedChanged.
            if (m_selectedView is ActivitiesView view)
            {
                view.FilterActivities(
                    chk_AnalyzeActivity.Checked,
                    chk_RebuildActivity.Checked,
                    chk_RebuildOnlineActivity.Checked,
                    chk_ReorganizeActivity.Checked,
                    chk_ManualActivityInit.Checked,
                    chk_PolicyActivityInit.Checked,
                    chk_SuccessActivity.Checked,
                    chk_WarningActivity.Checked,
                    chk_FailedActivity.Checked);
            }
        }

        /// <summary>
        /// Reloads the report only when the start of the range is strictly before its end; a
        /// reversed range and an identical start and end each get their own warning.
        /// </summary>
        private async void btnRefreshReport_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (m_reportsFromDateTime < m_reportsToDateTime)
            {
                var view = m_selectedView as ReportView;
                // Leaves Total as the only pressed report button and sets ChooseReport to 1 before
                // the reload, so the refreshed report uses that mode.
                btnServerReport.Down = false;
                btnTop10.Down = false;
                btnStatistics.Down = false;
                btnTotal.Down = true;
                Reports.Controllers.StatisticsController.ChooseReport = 1;
                // The range is copied into the view before the reload so RefreshViewAsync reads
                // the new interval. This reload always uses the Sampled density, not
                // ScanDensityType.
                view.m_reportsFromTime = m_reportsFromDateTime;
                view.m_reportsToTime = m_reportsToDateTime;
                await RefreshViewAsync(ScanDensity.Sampled);
                ActivateServerButton();
            }
            else
                if (m_reportsFromDateTime > m_reportsToDateTime)
            {
                MetroMessage.Warning(this, Properties.Resources.PleaseSelectCorrectInterval, MessageBoxButtons.OK);
            }
            else
            if (m_reportsFromDateTime == m_reportsToDateTime)
            {
                MetroMessage.Warning(this, Properties.Resources.PleaseSelectCorrrectIntervalSameTime, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Dispatches to the report view's own export method for the given format, passing no file
        /// name from here; PDF, IMG, HTML, CSV and XML are handled and any other value throws
        /// inside the try. Failures become a warning rather than an exception.
        /// </summary>
        private void ReportExportActivitiesTo(ActivitiesExportFormat format)
        {
            // The telemetry feature name is built by inserting the enum name, for example PDF,
            // into FeatureReportExport.
            var reportFeature = Telemetry.Instance.FeatureEnter(TelemetryStrings.CategoryReports, string.Format(TelemetryStrings.FeatureReportExport, format.ToString()));
            if (!(m_selectedView is ReportView view)) return;

            try
            {
                switch (format)
                {
                    case ActivitiesExportFormat.PDF:
                        view.exportToPDF();
                        break;
                    case ActivitiesExportFormat.IMG:
                        view.exportToImage();

                        break;
                    case ActivitiesExportFormat.HTML:
                        view.exportToHtml();

                        break;
                    case ActivitiesExportFormat.CSV:
                        view.exportToCSV();
                        break;
                    case ActivitiesExportFormat.XML:
                        view.exportToXML();
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(format), format, null);
                }
            }
            catch (Exception ex)
            {
                MetroMessage.Warning(this, ex.Message.RemoveLastDot(), MessageBoxButtons.OK);
            }
            finally
            {
                HideProgress();
            }
            Telemetry.Instance.FeatureExit(reportFeature);
        }

        /// <summary>
        /// Each report export button differs only in the format it passes to
        /// ReportExportActivitiesTo.
        /// </summary>
        private void btnExportReportPDF_ItemClick(object sender, ItemClickEventArgs e)
        {
            ReportExportActivitiesTo(ActivitiesExportFormat.PDF);

        }

        private void btnExportReportIMG_ItemClick(object sender, ItemClickEventArgs e)
        {
            ReportExportActivitiesTo(ActivitiesExportFormat.IMG);

        }

        private void btnExportReportHTML_ItemClick(object sender, ItemClickEventArgs e)
        {
            ReportExportActivitiesTo(ActivitiesExportFormat.HTML);

        }

        private void btnExportReportCSV_ItemClick(object sender, ItemClickEventArgs e)
        {
            ReportExportActivitiesTo(ActivitiesExportFormat.CSV);
        }

        private void btnExportReportXML_ItemClick(object sender, ItemClickEventArgs e)
        {
            ReportExportActivitiesTo(ActivitiesExportFormat.XML);
        }

        /// <summary>
        /// Opens the policy templates dialog modally and rebuilds the templates menu after it
        /// closes, so templates added or removed in the dialog show up in the menu.
        /// </summary>
        private void btn_PolicyTemplates_ItemClick_1(object sender, ItemClickEventArgs e)
        {
            Telemetry.Instance.FeatureClick(TelemetryStrings.CategoryPolices, TelemetryStrings.PoliciesTemplate);
            var policyTemplatesForm = new PolicyTemplatesForm();
            policyTemplatesForm.ShowDialog();
            PopulatePolicyTemplatesMenu();
        }

        /// <summary>
        /// Makes the server report button the only pressed one among the report toggles, then
        /// reloads the view only when ChooseReport is not already 1, which avoids a reload when
        /// that report mode is already active.
        /// </summary>
        private async void btnServerReport_ItemClick(object sender, ItemClickEventArgs e)
        {
            Telemetry.Instance.FeatureClick(TelemetryStrings.CategoryReports, TelemetryStrings.FeatureReportServer);
            btnTop10.Down = false;
            btnStatistics.Down = false;
            btnTotal.Down = false;
            btnServerReport.Down = true;
            btnAllRegisteredObjects.Down = false;
            if (btnServerReport.Down)
            {
                if (Reports.Controllers.StatisticsController.ChooseReport != 1)
                {
                    Reports.Controllers.StatisticsController.ChooseReport = 1;
                    // The selected view is used through IRefreshableControl so it reloads with the
                    // current ScanDensityType; ActivateServerButton runs before that reload
                    // starts.
                    var refreshableControl = m_selectedView as IRefreshableControl;
                    ActivateServerButton();
                    await refreshableControl.RefreshAsync(ScanDensityType);
                }

                // The server view is reset to index 0 and m_checkServerView is set to match,
                // whether or not a reload happened above.
                ChangeServerView(0);
                m_checkServerView = 0;
            }
        }

    }
}
