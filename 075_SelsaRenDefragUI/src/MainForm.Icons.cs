/*
 * Assigns images to the form's ribbon buttons, filter check items and status bar image collection.
 * Each image comes from an Icons value passed through a sizing extension method: Ribbon,
 * RibbonMenu, RibbonSmall, Small, Large or Status. The Large and Small calls can also add an
 * overlay badge. SetIcons reads the designer-created fields directly, so it must run after those
 * controls exist. The status images are added in a fixed order, and the two count items on the
 * status bar pick their icons by position in that list.
 */
using System.Drawing;
using SelsaRen.Common.UI;
// ReSharper disable LocalizableElement

namespace SelsaRen.Defrag.UI
{
    /// <summary>
    /// MainForm
    /// </summary>
    public partial class MainForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        #region Methods

        /// <summary>
        /// Sets the icons for all the UI elements from the common set of icons associated with the UI controls
        /// </summary>
        /// <remarks>It uses the <i>Icons</i> enum and the <i>IconsExtensions</i> class</remarks>
        private void SetIcons()
        {
            // Server management buttons use the standard Ribbon size.
            btnAddServer.ImageOptions.Image = Icons.SERVER_ADD.Ribbon();
            btnEditServer.ImageOptions.Image = Icons.SERVER_EDIT.Ribbon();
            btnRemoveServer.ImageOptions.Image = Icons.SERVER_REMOVE.Ribbon();
            btnRefreshServersHome.ImageOptions.Image = Icons.FILTER.Ribbon();

            // The analyze entry uses the RibbonMenu variant, while the fast and deep analyze
            // buttons that follow use Ribbon.
            btnAnalyze.ImageOptions.Image = Icons.DEFRAG_ANALYZE.RibbonMenu();
            btnFastAnalyze.ImageOptions.Image = Icons.DEFRAG_ANALYZE.Ribbon();
            btnDeepAnalyze.ImageOptions.Image = Icons.CHECK.Ribbon();
            btnReorganize.ImageOptions.Image = Icons.DEFRAG_REORGANIZE.Ribbon();
            btnRebuild.ImageOptions.Image = Icons.COMPARE.Ribbon();
            // Large with Overlays.Online docked at TopRight draws the same COMPARE icon as
            // btnRebuild plus an online badge, so the two rebuild buttons differ only by that
            // badge.
            btnRebuildOnline.ImageOptions.Image = Icons.COMPARE.Large(Overlays.Online, OverlayDock.TopRight);
            btnDeleteDuplicate.ImageOptions.Image = Icons.DUPLICATE.Ribbon();
            btnRefreshFragmentation.ImageOptions.Image = Icons.REFRESH.Ribbon();
            btnFillFactor.ImageOptions.Image = Icons.FILTER_ADD.Ribbon();

            // Policy buttons follow the same pattern as the analyze group: the create entry uses
            // RibbonMenu and the rest use Ribbon.
            btnCreatePolicy.ImageOptions.Image = Icons.SESSIONGROUP_ADDFILE.RibbonMenu();
            btnEditPolicy.ImageOptions.Image = Icons.EDIT.Ribbon();
            btnDeletePolicy.ImageOptions.Image = Icons.DELETE.Ribbon();
            btnEditPolicy.ImageOptions.Image = Icons.EDIT.Ribbon();
            btnEnablePolicy.ImageOptions.Image = Icons.ENABLE.Ribbon();
            btnDisablePolicy.ImageOptions.Image = Icons.DISABLE.Ribbon();
            btnRunPolicy.ImageOptions.Image = Icons.RUN.Ribbon();
            btnRefreshPolicies.ImageOptions.Image = Icons.REFRESH.Ribbon();

            btn_PolicyTemplates.ImageOptions.Image = Icons.TEMPLATES.Ribbon();

            btnClearActivities.ImageOptions.Image = Icons.CLEAR.Ribbon();

            // The CSV, XML and HTML export buttons below reuse the TAGS, XSL and HTML icons, and
            // the alert and report export groups reuse them the same way.
            btnExport.ImageOptions.Image = Icons.SAVE.RibbonMenu();
            btnExportToCsv.ImageOptions.Image = Icons.TAGS.Ribbon();
            btnExportToXml.ImageOptions.Image = Icons.XSL.Ribbon();
            btnExportToHtml.ImageOptions.Image = Icons.HTML.Ribbon();

            btnResumeActivities.ImageOptions.Image = Icons.DRIVE_16.Ribbon();
            btnPauseActivities.ImageOptions.Image = Icons.DELETE_ALL.Ribbon();
            btnCancelActivities.ImageOptions.Image = Icons.CANCEL.Ribbon();
            btnRefreshActivities.ImageOptions.Image = Icons.REFRESH.Ribbon();

            // Activity filter check items use the RibbonSmall size rather than Ribbon.
            chk_SuccessActivity.ImageOptions.Image = Icons.OK.RibbonSmall();
            chk_WarningActivity.ImageOptions.Image = Icons.WARNING.RibbonSmall();
            chk_FailedActivity.ImageOptions.Image = Icons.FATAL.RibbonSmall();
            chk_AnalyzeActivity.ImageOptions.Image = Icons.DEFRAG_ANALYZE.RibbonSmall();
            chk_ReorganizeActivity.ImageOptions.Image = Icons.DEFRAG_REORGANIZE.RibbonSmall();
            chk_RebuildActivity.ImageOptions.Image = Icons.FIND_NEXT.RibbonSmall();
            // Small with an overlay mirrors the rebuild pair above: online rebuild activity is
            // FIND_NEXT plus the Online badge at TopRight.
            chk_RebuildOnlineActivity.ImageOptions.Image = Icons.FIND_NEXT.Small(Overlays.Online, OverlayDock.TopRight);
            chk_PolicyActivityInit.ImageOptions.Image = Icons.POLICIES.RibbonSmall();
            chk_ManualActivityInit.ImageOptions.Image = Icons.WINDOW_TOUCH.RibbonSmall();

            btnDeleteAlert.ImageOptions.Image = Icons.ADD.Ribbon();
            btnExportAlert.ImageOptions.Image = Icons.SAVE.RibbonMenu();
            btnExportCSVAlert.ImageOptions.Image = Icons.TAGS.Ribbon();
            btnExportXMLAlert.ImageOptions.Image = Icons.XSL.Ribbon();
            btnExportTXTAlert.ImageOptions.Image = Icons.HTML.Ribbon();
            btnRefreshAlert.ImageOptions.Image = Icons.REFRESH.Ribbon();

            // Alert severity filters also use RibbonSmall, one icon per alert state.
            chkAlertInfo.ImageOptions.Image = Icons.INFORMATION.RibbonSmall();
            chkAlertWarning.ImageOptions.Image = Icons.ALERT_WARNING.RibbonSmall();
            chkAlertError.ImageOptions.Image = Icons.ERROR.RibbonSmall();
            chkAlertFatal.ImageOptions.Image = Icons.FATAL.RibbonSmall();
            chkAlertCancel.ImageOptions.Image = Icons.CANCEL_CIRCLE.RibbonSmall();
            chkAlertExpired.ImageOptions.Image = Icons.CIRCLE_X.RibbonSmall();

            btnExportReport.ImageOptions.Image = Icons.SAVE.RibbonMenu();
            btnExportReportPDF.ImageOptions.Image = Icons.PDF.Ribbon();
            btnExportReportIMG.ImageOptions.Image = Icons.IMG.Ribbon();
            btnExportReportHTML.ImageOptions.Image = Icons.HTML.Ribbon();
            btnExportReportXML.ImageOptions.Image = Icons.XSL.Ribbon();
            btnExportReportCSV.ImageOptions.Image = Icons.TAGS.Ribbon();
            btnExportOptions.ImageOptions.Image = Icons.OPTIONS.Ribbon();
            btnRefreshReport.ImageOptions.Image = Icons.REFRESH.Ribbon();

            btnTotal.ImageOptions.Image = Icons.REVERSE.Ribbon();
            btnServerReport.ImageOptions.Image = Icons.SERVER.Ribbon();
            btnStatistics.ImageOptions.Image = Icons.BLACK.Ribbon();
            btnTop10.ImageOptions.Image = Icons.EXPORT_CHART.Ribbon();

            btnAllRegisteredObjects.ImageOptions.Image = Icons.SETTINGS.Ribbon();
            btnCentralRepository.ImageOptions.Image = Icons.DATABASE.Ribbon();
            btnEmailConfiguration.ImageOptions.Image = Icons.EMAIL.Ribbon();
            btnOptions.ImageOptions.Image = Icons.PROPERTIES.Ribbon();

            // This item is given the plain Small size with no overlay.
            barButtonItem3.ImageOptions.Image = Icons.SERVER_ADD.Small();


            // Clearing first means a second call rebuilds the list from index 0 instead of
            // appending, which would shift every index used below.
            statusImageCollection.Clear();
            var importBitmap = Icons.IMPORT.Status();
            // The collection's ImageSize is taken from the first Status bitmap and set before any
            // image is added.
            statusImageCollection.ImageSize = new Size(importBitmap.Width, importBitmap.Height);
            // The add order fixes the indices: 0 IMPORT, 1 FATAL, 2 WARNING, 3 DATABASE, 4 FATAL,
            // 5 WARNING, 6 SERVER, 7 BIT.
            statusImageCollection.AddImage(importBitmap);
            statusImageCollection.AddImage(Icons.FATAL.Small());
            statusImageCollection.AddImage(Icons.WARNING.Small());
            statusImageCollection.AddImage(Icons.DATABASE.Status());
            statusImageCollection.AddImage(Icons.FATAL.Small());
            statusImageCollection.AddImage(Icons.WARNING.Small());
            statusImageCollection.AddImage(Icons.SERVER.Status());
            statusImageCollection.AddImage(Icons.BIT.Status());
            // Index 6 resolves to SERVER.Status and index 7 to BIT.Status. Inserting, removing or
            // reordering any AddImage call above changes which image these items show.
            barServerCount.ImageIndex = 6;
            barDatabaseCount.ImageIndex = 7;
        }
        #endregion
    }
}
