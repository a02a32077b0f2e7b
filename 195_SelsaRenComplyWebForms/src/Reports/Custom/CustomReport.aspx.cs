/*
 * Drives the custom report page. The filter and the display columns live as JSON in two child
 * controls, and the sort column and direction come from separate controls. Generate and file loads
 * copy both JSON strings to Session, and Page_LoadComplete copies them back on each later request.
 * The viewer, the record-count callback, page counts, exports and XML saves therefore all rebuild
 * the definition from the same values, each through a new report object on the active data source
 * connection string.
 */
using System;
using System.IO;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;
using SelsaRen.Comply.Reports.Custom;
using SelsaRen.Comply.Reports.Exporting;
using SelsaRen.Comply.Reports.Shared;
using SelsaRen.Comply.Reports.Shared.Columns;
using SelsaRen.Comply.Reports.SRSAdapter;
using SelsaRen.Comply.WebForms.Reports;
using SelsaRen.Comply.WebForms.Reports.Custom.Page;
using SelsaRen.Comply.WebForms.Reports.Exported;
using Microsoft.Reporting.WebForms;
using ReportWebForms = Microsoft.Reporting.WebForms;
using SelsaRen.Comply.WebForms.Reports.Options;
using SelsaRen.Comply.WebForms.Resources;
using System.Xml.Serialization;
using SelsaRen.Comply.Reports;

namespace SelsaRen.Comply.WebForms.Reports.Custom
{
    public partial class CustomReport : BasePage, ICallbackEventHandler
    {

        #region events

        /// <summary>
        /// Handlers are attached during Init so that paging, pager errors and export requests reach
        /// this page. GetPageCount is passed as a delegate, and the viewer calls it whenever it
        /// needs the page total.
        /// </summary>
        protected void Page_Init(object sender, EventArgs e)
        {
            reportViewer.PageChanged += new EventHandler<EventArgs>(reportViewer_PageChanged);
            reportViewer.PagerError += new EventHandler<EventArgs>(reportViewer_PagerError);
            reportViewer.ExportRequested += new EventHandler<ExportRequestedEventArgs>(reportViewer_ExportRequested);
            reportViewer.GetPageCount = GetPageCount;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Defaults are set only on first load; on postbacks these controls keep what the user
            // posted.
            if (!IsPostBack)
            {
                chkCaseSensitive.Visible = UserOptionsData.Load().AllowCaseSensitiveSearch;
                chkCaseSensitive.Checked = false;

                reportViewer.Visible = false;
                // The list shows each sortable column's report name but posts its Name, which
                // GetOrderBy turns back into a ColumnType. The default sort is the server-name
                // column, descending.
                ddlOrderByColumn.DataTextField = "NameForReport";
                ddlOrderByColumn.DataValueField = "Name";
                ddlOrderByColumn.DataSource = Column.SortableColumns;
                ddlOrderByColumn.DataBind();
                ddlOrderByColumn.SelectedValue = Column.Columns[ColumnType.ServerName].Name;
                rblOrderByDescending.SelectedValue = "true";
            }
            // These steps run on every request: the date label is refreshed, errors from the
            // previous request are cleared before any handler adds new ones, and CallServer is
            // registered again.
            lblDateInfo.Text = UserOptionsData.GetManagerContext(false).GetDateTimeInfo();
            PageTitle = "Custom reports";
            ServerSideErrors.Controls.Clear();
            RegisterRecordCountClientCallback();
        }

        /// <summary>
        /// Runs after postback data is loaded, so definitions saved to Session by the last Generate
        /// or file load replace whatever the hidden fields posted back.
        /// </summary>
        protected void Page_LoadComplete(object sender, EventArgs e)
        {
            if (LoadDefinitionFromCache())
            {
                // The display is refreshed only when Session held both strings; otherwise the
                // posted values stand.
                reportViewer.UpdateCurrentPageDisplay();
            }
        }

        protected void btnGenerate_Click(object sender, EventArgs e)
        {
            // An empty field and the empty JSON array both mean no display column, so nothing is
            // saved or built.
            if (string.IsNullOrEmpty(displaySelector.DisplayColumnsJson) ||
                displaySelector.DisplayColumnsJson == "[]")
            {
                ShowError(Messages.PleaseSpecifyAtLeastOneColumnToDisplay);
                return;
            }
            // The definition is saved first so Page_LoadComplete restores these same values. The
            // viewer then goes back to page 1, so a new query never opens on an old page number.
            SaveDefinitionToCache();
            reportViewer.GoToPage(1);
            LoadReport();
        }

        private void reportViewer_PageChanged(object sender, EventArgs e)
        {
            LoadReport();
        }

        private void LoadReport()
        {
            var report = new SelsaRen.Comply.Reports.Custom.CustomReport(SqlSettings.GetActiveDataSourceConnectionString(),
                                                                        GetDefinition(),
                                                                        false, UserOptionsData.GetManagerContext(chkCaseSensitive.Checked));
            reportViewer.Visible = true;
            report.ShowInViewer(reportViewer.ReportViewer, reportViewer.GetPager(), false);
            // When the pager says navigation is needed, the wrapper moves to the pager's page
            // before its display is refreshed. A startup script then asks the client to update the
            // record count.
            if (report.Pager.NavigationRequired)
            {
                reportViewer.GoToPage(report.Pager.CurrentPage);
            }
            reportViewer.UpdateCurrentPageDisplay();
            ShowRecordCount();
        }

        private ReportDefinition GetDefinition()
        {
            // The sort order is not part of the JSON and is always taken from the sort controls,
            // as a single column.
            var serializer = new JsonSerializer();
            var definition = serializer.Deserialize(filterEditor.FilterExpressionJson,
                                                    displaySelector.DisplayColumnsJson);
            definition.OrderBy = GetOrderBy();
            return definition;
        }

        private OrderByColumn[] GetOrderBy()
        {
            return new [] 
            {
                new OrderByColumn()
                {
                    // bool.Parse needs the selected value to read true or false. For example, the
                    // default "true" gives a descending sort.
                    ColumnType = EnumHelper.ToEnum<ColumnType>(ddlOrderByColumn.SelectedValue),
                    Descending = bool.Parse(rblOrderByDescending.SelectedValue)
                }
            };
        }

        protected void reportViewer_ExportRequested(object sender, ExportRequestedEventArgs e)
        {
            var exportRequest = new ExportRequest
            {
                LocalReport = GetLocalReportForExport(),
                Identity = new ExportedReportIdentity
                {
                    Format = e.Format,
                    Username = User.Identity.Name,
                    RequestedOn = DateTime.Now,
                    IsCustom = true
                }
            };
            e.UniqueExportingKey = exportRequest.Identity.ToFilename();
            ExportProcessor.BeginExporting(exportRequest);
        }

        private LocalReport GetLocalReportForExport()
        {
            var report = new SelsaRen.Comply.Reports.Custom.CustomReport(SqlSettings.GetActiveDataSourceConnectionString(),
                                                                        GetDefinition(), 
                                                                        true, UserOptionsData.GetManagerContext(chkCaseSensitive.Checked));
            // A new, unattached ReportViewer hosts the export, and the third argument is true here
            // rather than false, so the on-page viewer is not used.
            return report.ShowInViewer(new Microsoft.Reporting.WebForms.ReportViewer(), reportViewer.GetPager(), true);
        }

        #endregion events
        public Stream GetUploadedFile()
        {
            return fuReportDefinition.FileContent;
        }
        #region buttons

        protected void btnSaveReportDefinitionToFile_Click(object sender, EventArgs e)
        {
            SaveDefinitionToFile();
        }

        protected void btnBrowse_Click(object sender, EventArgs e)
        {
            if (fuReportDefinition.HasFile)
            {
                // The match is exact and case-sensitive, so "def.xml" passes but "def.XML" gets
                // the extension error.
                if (Path.GetExtension(fuReportDefinition.FileName) == ".xml")
                {
                    try
                    {
                        LoadDefinitionFromFile();
                    }
                    catch (Exception ex)
                    {
                        ShowError(string.Format(Messages.ErrorLoadingReportDefinition0, ex.Message));
                        LogHelper.Log(ex, "Error loading report definition.");
                    }
                }
                else
                {
                    ShowError(Messages.IncorrectFileExtensionExpectedAnXmlFile);
                }
            }
            else
            {
                ShowError(Messages.NoFileSelected);
            }
            // The viewer is reset after every outcome, errors included.
            reportViewer.ReportViewer.Reset();
            reportViewer.ReportViewer.LocalReport.Refresh();
        }
        #endregion buttons
        private void SaveDefinitionToFile()
        {
            // The buffered output is cleared so that only the XML attachment is sent. Response.End
            // then stops the rest of the page from running and rendering.
            Response.Clear();
            Response.ClearHeaders();
            Response.ClearContent();
            Response.ContentType = "text/xml";
            Response.Cache.SetCacheability(HttpCacheability.NoCache);
            Response.AddHeader("Content-Disposition", "attachment; filename=report.xml");
            var serializer = new XmlSerializer(typeof(SelsaRen.Comply.Reports.Shared.ReportDefinition));
            serializer.Serialize(Response.Output, GetDefinition());
            Response.End();
        }

        private void LoadDefinitionFromFile()
        {
            var serializer = new XmlSerializer(typeof(SelsaRen.Comply.Reports.Shared.ReportDefinition));
            // The reader rejects DTDs and resolves no external resources while it parses the
            // upload.
            using (var stream = new StreamReader(GetUploadedFile()))
            using (var reader = XmlReader.Create(stream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
            {
                var definition = (SelsaRen.Comply.Reports.Shared.ReportDefinition)serializer.Deserialize(reader);
                // The filter's parents are updated before it becomes JSON. Both fields are then
                // cached, so Page_LoadComplete keeps the loaded definition instead of the posted
                // one.
                definition.Filter.UpdateParents();
                var serializer2 = new JsonSerializer();
                filterEditor.FilterExpressionJson = serializer2.GetFilterAsJson(definition);
                displaySelector.DisplayColumnsJson = serializer2.GetDisplayColumnsAsJson(definition);
                SaveDefinitionToCache();
            }
        }

        private void SaveDefinitionToCache()
        {
            Session["FilterExpressionJson"] = filterEditor.FilterExpressionJson;
            Session["DisplayColumnsJson"] = displaySelector.DisplayColumnsJson;
        }

        private bool LoadDefinitionFromCache()
        {
            // Both keys must be present, or nothing is restored.
            if (Session["FilterExpressionJson"] != null && Session["DisplayColumnsJson"] != null)
            {
                filterEditor.FilterExpressionJson = Session["FilterExpressionJson"].ToString();
                displaySelector.DisplayColumnsJson = Session["DisplayColumnsJson"].ToString();
                return true;
            }
            return false;
        }

        internal void RegisterRecordCountClientCallback()
        {
            var cm = this.Page.ClientScript;
            // Builds CallServer(arg, context), which sends a callback to this page and passes the
            // string result to the client function ReceiveServerData.
            string cbReference =
                cm.GetCallbackEventReference(this,
                    "arg", "ReceiveServerData", "");
            string callbackScript; callbackScript = "function CallServer(arg, context) {" +
                cbReference + "; }";

            // add the CallServer() client function to the page
            ScriptManager.RegisterClientScriptBlock(this.Page,
                                    this.GetType(), "CallServer",
                                    callbackScript, true);
        }

        internal void ShowRecordCount()
        {
            // The fixed key registers the UpdateRecordCount() call at most once per response.
            ScriptManager.RegisterStartupScript(this.Page,
                                                    this.GetType(),
                                                    "UpdateRecordCount",
                                                    "UpdateRecordCount();", true);
        }


        // This method is called by ASP.NET client script.
        void ICallbackEventHandler.RaiseCallbackEvent(String eventArgument)
        {
        }

        // Return the results of the callback (the message)
        string ICallbackEventHandler.GetCallbackResult()
        {
            // The callback argument is never read; the count is computed here.
            return GetCount().ToString();
        }

        private long GetCount()
        {
            return GetPagerWithTotalRows().TotalRows;
        }

        private int GetPageCount()
        {
            return GetPagerWithTotalRows().PageCount;
        }

        private Pager GetPagerWithTotalRows()
        {
            // Each call builds a new report from the current definition and case setting. GetCount
            // and GetPageCount each trigger this separately.
            var report = new SelsaRen.Comply.Reports.Custom.CustomReport(SqlSettings.GetActiveDataSourceConnectionString(),
                                                                      GetDefinition(),
                                                                      false, UserOptionsData.GetManagerContext(chkCaseSensitive.Checked));
            report.UpdateTotalRows(reportViewer.GetPager());
            return report.Pager;
        }

        private void reportViewer_PagerError(object sender, EventArgs e)
        {
            // The message joins the error container, which Page_Load empties on every request.
            ShowError(Messages.IncorrectPageNumber);
        }

        private void ShowError(string msg)
        {
            var errorMessage = new LiteralControl("div");
            errorMessage.Text = msg;
            ServerSideErrors.Controls.Add(errorMessage);
        }

    }
}
