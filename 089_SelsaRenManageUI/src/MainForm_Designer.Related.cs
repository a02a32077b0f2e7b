/*
 * Gives every ribbon button and check item on the main form its image, page by page, and then
 * builds the status bar's image collection. Images come from the Icons helpers in one of two ways.
 * One is a plain variant such as Ribbon, RibbonSmall or Small. The other is a composite from Large
 * or Small that draws an overlay glyph at a chosen corner and size. Items on the same topic reuse
 * the same composite so they look alike. The status bar part depends on order: images are added in
 * a fixed sequence, and the server status items then pick them by position.
 */
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using System;
using SelsaRen.Common.UI;
using SelsaRen.Manage.UI.Controls;
using SelsaRen.Manage.UI.Controls.Activities;
using SelsaRen.Manage.UI.Controls.Comparison;
using SelsaRen.Manage.UI.Controls.Instances;
using SelsaRen.Manage.UI.Controls.Overview;
using SelsaRen.Manage.UI.Controls.Schedules;
using SelsaRen.Manage.UI.Controls.Search;

namespace SelsaRen.Manage.UI
{
    public partial class MainForm : RibbonForm
    {
        /// <summary>
        /// Only sets images, an image size and captions, and reads nothing back. The status bar
        /// collection is cleared before it is refilled, so running this again replaces the entries
        /// instead of adding duplicates.
        /// </summary>
        private void SetIcons()
        {
            //Quick access
            bbiQScan.ImageOptions.LargeImage = Icons.Scan.Ribbon();
            bbiQHealthCheck.ImageOptions.LargeImage = Icons.DoHealthCheck.Ribbon();
            bbiQCompare.ImageOptions.LargeImage = Icons.Compare.Ribbon();
            bbiQDocument.ImageOptions.LargeImage = Icons.Document.Ribbon();
            // Uses the same composite as bbiNewSnapshot on the Comparison page (Snapshot with an
            // Add overlay at the bottom right), so the quick button and the full button look
            // identical.
            bbiQSnapshot.ImageOptions.LargeImage = Icons.Snapshot.Large(Overlays.Add, OverlayDock.BottomRight, OverlaySize.Size16);
            bbiQExport.ImageOptions.LargeImage = Icons.ExportData.Ribbon();

            //Home
            bciHighHome.ImageOptions.Image = Icons.AlertHigh.RibbonSmall();
            bciMediumHome.ImageOptions.Image = Icons.AlertMedium.RibbonSmall();
            bciLowHome.ImageOptions.Image = Icons.AlertLow.RibbonSmall();
            // The Stop overlay on the Result icon marks "ignored" here, on bbiIgnoreResult and on
            // bciIgnoredResults. Changing one of them alone breaks the visual match.
            bciIgnoredHome.ImageOptions.Image = Icons.Result.Small(Overlays.Stop, OverlayDock.BottomRight, OverlaySize.Size16);

            //Instance
            bbiScan.ImageOptions.LargeImage = Icons.Radar.Ribbon();
            bbiAddInstance.ImageOptions.LargeImage = Icons.AddServer.Ribbon();
            bbiEditInstance.ImageOptions.LargeImage = Icons.EditServer.Ribbon();
            bbiRemoveInstance.ImageOptions.LargeImage = Icons.DeleteServer.Ribbon();
            bbiAutoDiscovery.ImageOptions.LargeImage = Icons.DatabaseAdd.Ribbon();
            // Import and export share the Database base image. Only the overlay and its corner set
            // them apart: Download at the bottom left for import, Save at the bottom right for
            // export.
            bbiImportFromFile.ImageOptions.Image = Icons.Database.Small(Overlays.Download, OverlayDock.BottomLeft, OverlaySize.Size16);
            bbiExportToFile.ImageOptions.Image = Icons.Database.Small(Overlays.Save, OverlayDock.BottomRight, OverlaySize.Size16);
            bbiExportInventory.ImageOptions.LargeImage = Icons.ExportData.Ribbon();
            bbiLogins.ImageOptions.LargeImage = Icons.Security.Ribbon();
            bbiRefresh.ImageOptions.LargeImage = Icons.RefreshWeb.Ribbon();
            bbiOverview.ImageOptions.LargeImage = Icons.InstanceResultsUsingQuick.Ribbon();
            bbiInstanceView.ImageOptions.LargeImage = Icons.SSMS.Ribbon();

            //Inventory
            btnDisableInstance.ImageOptions.Image = Icons.DatabaseClose.Ribbon();
            bbiMaintenance.ImageOptions.Image = Icons.Maintenance.Ribbon();
            bbiEnable.ImageOptions.Image = Icons.Check.Ribbon();
            // This one is built with Large plus an overlay, while its neighbours use the Ribbon
            // variant, yet it is still assigned to Image like the rest of this page.
            bbiDisable.ImageOptions.Image = Icons.Cancel.Large(Overlays.Stop, OverlayDock.BottomRight, OverlaySize.Size16);
            bbiAddManualy.ImageOptions.Image = Icons.Database.Small(Overlays.Complete, OverlayDock.TopLeft, OverlaySize.Size16);
            bbiAddFromLastScan.ImageOptions.Image = Icons.Result.Small(Overlays.Complete, OverlayDock.TopLeft, OverlaySize.Size16);
            btnExportInventoryDoc.ImageOptions.Image = Icons.DocFile.Small();
            btnExportInventoryPdf.ImageOptions.Image = Icons.FilePdf.Small();
            btnExportInvenotryXlsx.ImageOptions.Image = Icons.FileExcel.Small();

            //Health check
            bbiRunHealthCheck.ImageOptions.LargeImage = Icons.HealthCheck.Large(Overlays.Run, OverlayDock.TopLeft, OverlaySize.Size16);
            bbiExportHealthChecks.ImageOptions.LargeImage = Icons.ExportData.Ribbon();
            bbiFixSQL.ImageOptions.LargeImage = Icons.Wrench.Ribbon();
            bbiReassessResult.ImageOptions.Image = Icons.Result.Small(Overlays.Complete, OverlayDock.BottomRight, OverlaySize.Size16);
            bbiIgnoreResult.ImageOptions.Image = Icons.Result.Small(Overlays.Stop, OverlayDock.BottomRight, OverlaySize.Size16);

            //Status
            bciPassedResults.ImageOptions.Image = Icons.Result.Small(Overlays.TickGreen, OverlayDock.BottomRight, OverlaySize.Size16);
            bciIssuesResults.ImageOptions.Image = Icons.Result.Small(Overlays.QuestionMark, OverlayDock.BottomRight, OverlaySize.Size16);
            bciIgnoredResults.ImageOptions.Image = Icons.Result.Small(Overlays.Stop, OverlayDock.BottomRight, OverlaySize.Size16);

            //Rule management
            bbiRuleManagement.ImageOptions.LargeImage = Icons.HealthCheck.Large(Overlays.Edit, OverlayDock.BottomRight, OverlaySize.Size16);

            //Comparison
            bbiCompare.ImageOptions.LargeImage = Icons.Compare.Ribbon();

            bbiNewSnapshot.ImageOptions.LargeImage = Icons.Snapshot.Large(Overlays.Add, OverlayDock.BottomRight, OverlaySize.Size16);
            // Follows the same pattern as the instance import and export pair. Open uses Download
            // at the bottom left, save uses Save at the bottom right, and new uses Add, all on the
            // Snapshot base.
            bbiOpenSnapshot.ImageOptions.LargeImage = Icons.Snapshot.Large(Overlays.Download, OverlayDock.BottomLeft, OverlaySize.Size16);
            bbiSaveSnapshot.ImageOptions.LargeImage = Icons.Snapshot.Large(Overlays.Save, OverlayDock.BottomRight, OverlaySize.Size16);

            bbiRefreshComparison.ImageOptions.LargeImage = Icons.RefreshWeb.Ribbon();
            bbiSelectAllComparison.ImageOptions.Image = Icons.Select.RibbonSmall();
            bbiCheckUncheckComparison.ImageOptions.Image = Icons.CheckUncheck.RibbonSmall();
            bbiExportComparison.ImageOptions.Image = Icons.ExportData.Ribbon();

            //Documentation
            bbiGenerateDocumentation.ImageOptions.LargeImage = Icons.Document.Ribbon();

            //Activities
            bbiActivitiesDelete.ImageOptions.Image = Icons.Delete.Ribbon();
            bbiActivitiesExport.ImageOptions.Image = Icons.ExportToPDF.Ribbon();
            bbiActivitiesRefresh.ImageOptions.Image = Icons.RefreshWeb.Ribbon();
            bciActivitiesSucceeded.ImageOptions.Image = Icons.Result.Small(Overlays.TickGreen, OverlayDock.BottomRight, OverlaySize.Size16);
            bciActivitiesWarning.ImageOptions.Image = Icons.Result.Small(Overlays.QuestionMark, OverlayDock.BottomRight, OverlaySize.Size16);
            bciActivitiesFailed.ImageOptions.Image = Icons.Result.Small(Overlays.Stop, OverlayDock.BottomRight, OverlaySize.Size16);

            //Activities
            bciActivitiesServerDiscovery.ImageOptions.Image = Icons.Scan.Small();
            bciActivitiesHealthCheck.ImageOptions.Image = Icons.DoHealthCheck.Small();
            bciActivitiesSnapshot.ImageOptions.Image = Icons.Snapshot.Small(Overlays.Add, OverlayDock.BottomRight, OverlaySize.Size16);
            bciActivitiesComparison.ImageOptions.Image = Icons.Compare.Small();
            bciActivitiesDocumentation.ImageOptions.Image = Icons.Document.Small();
            bciActivitiesFixSql.ImageOptions.Image = Icons.Wrench.Small();

            //Schedules
            bbiRunSchedule.ImageOptions.Image = Icons.Run.Ribbon();
            bbiEditSchedule.ImageOptions.Image = Icons.Edit.Ribbon();
            bbiDeleteSchedule.ImageOptions.Image = Icons.Delete.Ribbon();
            bbiDetailsSchedule.ImageOptions.Image = Icons.Information.Ribbon();
            bbiEnableSchedule.ImageOptions.Image = Icons.Check.Ribbon();
            bbiDisableSchedule.ImageOptions.Image = Icons.Disable.Ribbon();
            bbiRefreshSchedule.ImageOptions.Image = Icons.RefreshWeb.Ribbon();
            bbiCreateSchedule.ImageOptions.Image = Icons.Calendar.Ribbon();
            // The create-schedule entries use Small images under the Calendar-based Create button.
            // They are assigned to Image, not LargeImage.
            bbiCreateDiscoverySchedule.ImageOptions.Image = Icons.Scan.Small();
            bbiCreateHealthCheckSchedule.ImageOptions.Image = Icons.Document.Small();
            bbiCreateDocumentationSchedule.ImageOptions.Image = Icons.Documenter.Small();
            bbiCreateSnapshotSchedule.ImageOptions.Image = Icons.Snapshot.Small();
            bbiCreateComparisonSchedule.ImageOptions.Image = Icons.Compare.Small();

            //Settings
            bbiMask.ImageOptions.Image = Icons.Mask.Ribbon();
            bbiJob.ImageOptions.Image = Icons.SQLAgent.Ribbon();
            bbiCentralRepository.ImageOptions.LargeImage = Icons.Favorite.Ribbon();
            bbiEmail.ImageOptions.Image = Icons.Email.Ribbon();
            bbiOptions.ImageOptions.Image = Icons.Settings.Ribbon();
            bbiDefaults.ImageOptions.Image = Icons.Defaults.Ribbon();
            bbiCredentials.ImageOptions.Image = Icons.Note.Ribbon();

            //Status bar
            icStatusBarIcons.Clear();
            var uncheckedIcon = Icons.CheckBoxUnChecked.Small();
            // The collection's slot size is taken from the first Small icon before any image is
            // added, so every slot matches the Small variant's dimensions.
            icStatusBarIcons.ImageSize = new System.Drawing.Size(uncheckedIcon.Width, uncheckedIcon.Height);

            // Add order fixes the indexes: 0 is the unchecked box, 1 the checked box, 2 Action, 3
            // Report and 4 the Snapshot with a Right overlay. Inserting or reordering AddImage
            // calls shifts these positions and changes the icons shown by the items below.
            icStatusBarIcons.AddImage(uncheckedIcon);
            icStatusBarIcons.AddImage(Icons.CheckBoxChecked.Small());
            icStatusBarIcons.AddImage(Icons.Action.Small());
            icStatusBarIcons.AddImage(Icons.Report.Small());

            icStatusBarIcons.AddImage(Icons.Snapshot.Small(Overlays.Right, OverlayDock.BottomRight, OverlaySize.Size16));

            // Online takes index 0, which is the unchecked checkbox image added first above.
            bsiServerStatus.ImageIndex = 0;
            bsiServerStatus.Caption = "Online: ";

            // Unknown takes index 4, which is the overlaid Snapshot image, the last one added. It
            // is the only one of these three items that depends on all five AddImage calls having
            // run.
            bsiServerUnknownStatus.ImageIndex = 4;
            bsiServerUnknownStatus.Caption = "Unknown: ";

            // Offline takes index 1, which is the checked checkbox image added second.
            bsiServerOfflineStatus.ImageIndex = 1;
            bsiServerOfflineStatus.Caption = "Offline: ";
        }
    }
}
