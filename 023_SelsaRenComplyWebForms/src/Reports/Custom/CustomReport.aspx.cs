/*
 * Builds and runs user-defined reports. The filter and the display columns travel as JSON in two
 * hidden fields owned by FilterEditor and DisplaySelector, and the sort comes from a drop-down and
 * a radio list. GetDefinition combines these into a ReportDefinition. Every report action builds a
 * new CustomReport from that definition and renders it into the wrapped viewer, or into a fresh
 * viewer for exports. Generate and Browse copy the JSON into session, and Page_LoadComplete writes
 * it back into the hidden fields on each request. Row counts reach the browser through an ASP.NET
 * client callback.
 */
namespace SelsaRen.Comply.WebForms.Reports.Custom
{
    using System;
    using System.IO;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Xml;
    using Common;
    using Helpers;
    using Options;
    using SelsaRen.Comply.Reports.Common.Resources;
    using SelsaRen.Comply.Shared.Helpers;
    using SelsaRen.Comply.Reports.Custom;
    using SelsaRen.Comply.Reports;
    using SelsaRen.Comply.Reports.Exporting;
    using SelsaRen.Comply.Reports.Shared.Columns;
    using SelsaRen.Comply.Shared.Types.Entities;
    using SelsaRen.Comply.WebForms.Resources;
    using System.Xml.Serialization;
    using SelsaRen.Comply.Reports.Shared;

    public partial class CustomReport : BasePage, ICallbackEventHandler
    {
        #region Events
        protected void Page_Init(object sender, EventArgs e)
        {
            // Handlers are attached in Init so they are in place before the viewer raises paging
            // or export events during postback handling; GetPageCount is handed over as a delegate
            // the viewer can call.
            reportViewer.PageChanged += reportViewer_PageChanged;
            reportViewer.PagerError += reportViewer_PagerError;
            reportViewer.ExportRequested += reportViewer_ExportRequested;
            reportViewer.GetPageCount = GetPageCount;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // First request only: the viewer stays hidden until LoadReport runs, and sorting
                // defaults to StartTime descending; later postbacks keep the user's choices
                // through view state.
                reportViewer.Visible = false;
                ddlOrderByColumn.DataTextField = "NameForReport";
                ddlOrderByColumn.DataValueField = "Name";
                // Each item shows NameForReport but posts Name, which GetOrderBy converts to a
                // ColumnType.
                ddlOrderByColumn.DataSource = Column.SortableColumns;
                ddlOrderByColumn.DataBind();
                ddlOrderByColumn.SelectedValue = Column.Columns[ColumnType.StartTime].Name;
                // Must be "true" or "false", because GetOrderBy passes it to bool.Parse.
                rblOrderByDescending.SelectedValue = "true";
            }

            lblDateInfo.Text = UserOptionsData.GetManagerContext(User.Identity.Name).GetDateTimeInfo();

            PageTitle = "Custom reports";
            // Messages from earlier requests are dropped, so ShowError output covers only the
            // current request.
            ServerSideErrors.Controls.Clear();
            RegisterRecordCountClientCallback();
        }

        /// <summary>
        /// Runs after all postback handlers, so the definition cached in session by Generate or Browse
        /// overwrites whatever the hidden fields posted.
        /// </summary>
        protected void Page_LoadComplete(object sender, EventArgs e)
        {
            // When both session keys are set, the hidden fields are overwritten and the page
            // display refreshed; otherwise the posted values stand.
            if (LoadDefinitionFromCache())
            {
                reportViewer.UpdateCurrentPageDisplay();
            }
        }

        protected void btnGenerate_Click(object sender, EventArgs e)
        {
            // The check is textual: an empty string or the literal "[]" counts as no columns, and
            // no report is built.
            if (string.IsNullOrEmpty(displaySelector.DisplayColumnsJson) || displaySelector.DisplayColumnsJson == "[]")
            {
                ShowError(Messages.PleaseSpecifyAtLeastOneColumnToDisplay);
                return;
            }

            // Cached before loading so that Page_LoadComplete, later in this request and on later
            // ones, restores this same definition.
            SaveDefinitionToCache();

            // A newly generated report always starts at page 1.
            reportViewer.GoToPage(1);
            LoadReport();
        }

        private void reportViewer_PageChanged(object sender, EventArgs e)
        {
            LoadReport();
        }
      
        private void LoadReport()
        {
            var customReport = new SelsaRen.Comply.Reports.Custom.CustomReport(SqlSettings.GetActiveDataSourceConnectionString(), GetDefinition(), false, UserOptionsData.GetManagerContext(User.Identity.Name));
            reportViewer.Visible = true;          
            customReport.ShowInViewer(reportViewer.ReportViewer, reportViewer.GetPager(), false);
            
            // When the pager reports NavigationRequired, the viewer is moved to the pager's
            // CurrentPage so both agree on the page shown.
            if (customReport.Pager.NavigationRequired)
            {
                reportViewer.GoToPage(customReport.Pager.CurrentPage);
            }

            reportViewer.UpdateCurrentPageDisplay();
            // Only registers a client startup call to UpdateRecordCount; the total is computed in
            // the callback path, not here.
            ShowRecordCount();
        }

        private ReportDefinition GetDefinition()
        {
            var jsonSerializer = new JsonSerializer();
            // Takes the filter JSON first and the column JSON second; any OrderBy it produces is
            // replaced by the single sort column built from the controls.
            var definition = jsonSerializer.Deserialize(filterEditor.FilterExpressionJson, displaySelector.DisplayColumnsJson);
            definition.OrderBy = GetOrderBy();
            return definition;
        }

        private OrderByColumn[] GetOrderBy()
        {
            // Exactly one sort column, e.g. the StartTime entry with "true" gives StartTime
            // descending.
            return new[]
            {
                new OrderByColumn
                {
                     ColumnType = EnumHelper.ToEnum<ColumnType>(ddlOrderByColumn.SelectedValue),
                     Descending = bool.Parse(rblOrderByDescending.SelectedValue)
                }
            };
        }

        protected void reportViewer_ExportRequested(object sender, SelsaRen.Comply.WebForms.Reports.Exported.ExportRequestedEventArgs e)
        {
            var exportRequest = new ExportRequest
            {
                Identity = new ExportedReportIdentity
                {
                    Format = e.Format,
                    Username = User.Identity.Name,
                    RequestedOn = DateTime.Now,
                    IsCustom = true
                }
            };

            // The identity's string form is passed back to the viewer through the event args as
            // the export key.
            e.UniqueExportingKey = exportRequest.Identity.ToString();

            // The third argument is true here and false for on-screen viewing.
            var customReport = new SelsaRen.Comply.Reports.Custom.CustomReport(SqlSettings.GetActiveDataSourceConnectionString(), GetDefinition(), true, UserOptionsData.GetManagerContext(User.Identity.Name));
            // A new ReportViewer is used so the visible viewer is left untouched; the LocalReport
            // it returns goes to the export processor with the request.
            exportRequest.LocalReport = customReport.ShowInViewer(new Microsoft.Reporting.WebForms.ReportViewer(), reportViewer.GetPager(), true);
            ExportProcessor.BeginExporting(exportRequest);
        }

        public Stream GetUploadedFile()
        {
            return fuReportDefinition.FileContent;
        }
        #endregion

        #region SaveReport/LoadReport
        protected void btnSaveReportDefinitionToFile_Click(object sender, EventArgs e)
        {
            SaveDefinitionToFile();
        }

        protected void btnBrowse_Click(object sender, EventArgs e)
        {
            // Three outcomes: no file, an extension that is not exactly ".xml" (the == comparison
            // is case-sensitive, so ".XML" is rejected), or a load attempt.
            if(fuReportDefinition.HasFile)
            {
                if (Path.GetExtension(fuReportDefinition.FileName) == ".xml")
                {
                    try
                    {
                        LoadDefinitionFromFile();
                        // Cached only after a successful load, so a failed file leaves the earlier
                        // session definition in place.
                        SaveDefinitionToCache();
                    }
                    catch (Exception ex)
                    {
                        // Any exception from reading or converting is shown with its message and
                        // logged instead of propagating.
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
            // Runs on every branch, clearing the viewer whatever the upload outcome.
            reportViewer.ReportViewer.Reset();
            reportViewer.ReportViewer.LocalReport.Refresh();
        }

        private void SaveDefinitionToFile()
        {
            // Buffered page output and headers are discarded so the response carries only the XML
            // attachment.
            Response.Clear();
            Response.ClearHeaders();
            Response.ClearContent();
            Response.ContentType = "text/xml";
            Response.Cache.SetCacheability(HttpCacheability.NoCache);
            Response.AddHeader("Content-Disposition", "attachment; filename=report.xml");

            var serializer = new XmlSerializer(typeof(ReportDefinition));
            serializer.Serialize(Response.Output, GetDefinition());
            // Ends the request here, so no page markup follows the XML.
            Response.End();
        }

        private void LoadDefinitionFromFile()
        {
            var serializer = new XmlSerializer(typeof(ReportDefinition));

            using (var sr = new StreamReader(GetUploadedFile()))
            using (var xmlReader = XmlReader.Create(sr, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
            {
                var definition = (ReportDefinition)serializer.Deserialize(xmlReader);
                definition.Filter.UpdateParents();
                var jsonSerializer = new JsonSerializer();
                // The loaded definition is applied by writing JSON back into the hidden fields,
                // the same form GetDefinition reads.
                filterEditor.FilterExpressionJson = jsonSerializer.GetFilterAsJson(definition);
                displaySelector.DisplayColumnsJson = jsonSerializer.GetDisplayColumnsAsJson(definition);                
            }          
        }

        private void SaveDefinitionToCache()
        {
            Session["FilterExpressionJson"] = filterEditor.FilterExpressionJson;
            Session["DisplayColumnsJson"] = displaySelector.DisplayColumnsJson;
        }

        private bool LoadDefinitionFromCache()
        {
            // Both keys must be present; one alone is ignored and the posted values are kept.
            if (Session["FilterExpressionJson"] != null && Session["DisplayColumnsJson"] != null)
            {
                filterEditor.FilterExpressionJson = Session["FilterExpressionJson"].ToString();
                displaySelector.DisplayColumnsJson = Session["DisplayColumnsJson"].ToString();
                return true;
            }
            return false;
        }
        #endregion

        #region Record count

        internal void RegisterRecordCountClientCallback()
        {
            var cm = this.Page.ClientScript;
            // The generated script sends arg to this page and passes the string from
            // GetCallbackResult to the client function ReceiveServerData, with an empty context.
            var ccbReference = cm.GetCallbackEventReference(this, "arg", "ReceiveServerData", "");
            var callbackScript = "function CallServer(arg, context) {" + ccbReference + "; }";
            // Registered through ScriptManager under a fixed key on every load, postbacks
            // included.
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "CallServer", callbackScript, true);           
        }

        internal void ShowRecordCount()
        {
            ScriptManager.RegisterStartupScript(this, this.GetType(), "UpdateRecordCount", "UpdateRecordCount();", true);
        }

        /// <summary>
        /// The argument is ignored; the result depends only on the current definition.
        /// </summary>
        void ICallbackEventHandler.RaiseCallbackEvent(string eventArgument)
        {

        }

        string ICallbackEventHandler.GetCallbackResult()
        {
            // Returned as the decimal string of the total row count.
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

        /// <summary>
        /// Each call builds a new report and runs UpdateTotalRows with the viewer's pager, so
        /// GetCount and GetPageCount repeat that work separately.
        /// </summary>
        private Pager GetPagerWithTotalRows() 
        {
            var customReport = new SelsaRen.Comply.Reports.Custom.CustomReport(SqlSettings.GetActiveDataSourceConnectionString(), GetDefinition(), false, UserOptionsData.GetManagerContext(User.Identity.Name));
            customReport.UpdateTotalRows(reportViewer.GetPager());
            return customReport.Pager;
        }

        private void reportViewer_PagerError(object sender, EventArgs e)
        {
            ShowError(Messages.IncorrectPageNumber);
        }

        private void ShowError(string msg)
        {
            // Each message becomes its own control appended to ServerSideErrors, so several errors
            // in one request all show.
            var er = new LiteralControl("div");
            er.Text = msg;
            ServerSideErrors.Controls.Add(er);
        }
        #endregion
    }
}
