/*
 * Exposes report operations over HTTP under the api/reports prefix: listing reports, servers,
 * devices, databases, metrics and schedules, generating, exporting and emailing reports, and
 * managing custom reports and report schedules. Each action passes its route value or request body
 * straight to the injected reports manager and hands the manager's result to the inherited
 * CreateResponse. PDF export is the exception: it builds its own response so the file bytes go out
 * as raw content.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Http;
using SelsaRen.BusinessLayer.IManagers;
using SelsaRen.Monitor.Web.Model.PresentationModel.Reports;
using SelsaRen.Monitor.Web.Model.PresentationModel.Reports.CustomReportModels;
using CustomReportModel = SelsaRen.Monitor.Web.Model.PresentationModel.Reports.CustomReportModels.CustomReportModel;
using SelsaRen.Monitor.Shared;

namespace SelsaRen.Api.api
{
    /// <summary>
    /// Authorize on the class covers every action here, so an unauthenticated request is refused
    /// before any manager call is made.
    /// </summary>
    [Authorize]
    [RoutePrefix("api/reports")]
    public class ReportsController : BaseApiController
    {
        /// <summary>
        /// Assigned once in the constructor; every action delegates its work to this manager and
        /// keeps no state of its own.
        /// </summary>
        private readonly IReportsManager _reportsManager;

        /// <summary>
        /// There is no parameterless constructor, so Web API needs a dependency resolver able to
        /// supply an IReportsManager.
        /// </summary>
        public ReportsController(IReportsManager reportsManager)
        {
            _reportsManager = reportsManager;
        }

        [HttpGet]
        [Route("getAllReports")]
        public HttpResponseMessage GetAllReports()
        {
            var reports = _reportsManager.GetAllReports();

            return CreateResponse(reports);
        }

        [HttpGet]
        [Route("getAllServers/{userId}")]
        public HttpResponseMessage GetAllServers(Guid userId)
        {
            var servers = _reportsManager.GetAllServers(userId);

            return CreateResponse(servers);
        }

        [HttpGet]
        [Route("getAllDevices/{serverId}")]
        public HttpResponseMessage GetAllDevices(Guid serverId)
        {
            var devices = _reportsManager.GetAllDevices(serverId);

            return CreateResponse(devices);
        }

        [HttpGet]
        [Route("getAllDatabasesFromCustomReport/{reportId}")]
        public HttpResponseMessage GetAllDatabasesFromCsutomReport(Guid reportId)
        {
            var databases = _reportsManager.GetAllDatabasesFromCustomReport(reportId);

            return CreateResponse(databases);
        }

        [HttpPost]
        [Route("generateReport")]
        public HttpResponseMessage GenerateReport(ReportOptionsModel param)
        {
            var report = _reportsManager.GenerateReport(param);

            return CreateResponse(report);
        }

        [HttpPost]
        [Route("exportReportToPdf")]
        public HttpResponseMessage ExportReport(ReportOptionsModel param)
        {
            var exportedReport = _reportsManager.ExportReportToPdf(param);

            // A null export result goes through CreateResponse like any other result, so no file
            // is sent and the later FileBytes and TypeHeaderValue reads are never reached with a
            // null.
            if (exportedReport == null) return CreateResponse(exportedReport);

            // The response is built by hand so the bytes are sent as-is instead of being passed
            // through CreateResponse.
            var result = new HttpResponseMessage(HttpStatusCode.OK);

            result.Content = new ByteArrayContent(exportedReport.FileBytes);
            // The media type is whatever the export result carries; an empty or malformed value
            // makes the MediaTypeHeaderValue constructor throw.
            result.Content.Headers.ContentType = new MediaTypeHeaderValue(exportedReport.TypeHeaderValue);

            return result;
        }

        [HttpPost]
        [Route("emailReport")]
        public HttpResponseMessage EmailReport(SendReportModel model)
        {
            var hubResult = _reportsManager.EmailReport(model);

            return CreateResponse(hubResult);
        }

        [HttpPost]
        [Route("customReports")]
        public HttpResponseMessage AddCustomReport(CustomReportModel param)
        {
            var customReport = _reportsManager.AddCustomReport(param);
            return CreateResponse(customReport);
        }

        [HttpDelete]
        [Route("customReports/{reportId}")]
        public HttpResponseMessage DeleteCustomReport(Guid reportId)
        {
            var deleteCustomReport = _reportsManager.DeleteCustomReport(reportId);
            return CreateResponse(deleteCustomReport);
        }

        [HttpGet]
        [Route("checkIfReportIsInSchedule/{reportId}")]
        public HttpResponseMessage CheckIfReportIsInSchedule(Guid reportId)
        {
            var reportSchedules = _reportsManager.CheckIfReportIsInSchedule(reportId);

            return CreateResponse(reportSchedules);
        }

        [HttpGet]
        [Route("getDatabasesFromServer/{serverId}")]
        public HttpResponseMessage GetDatabasesFromServer(Guid serverId)
        {
            var databases = _reportsManager.GetDatabasesFromServer(serverId);

            return CreateResponse(databases);
        }

        [HttpGet]
        [Route("getCustomReportForEdit/{reportId}")]
        public HttpResponseMessage GetItemsForCustomReport(Guid reportId)
        {
            var customReportModel = _reportsManager.GetCustomReportForEdit(reportId);

            return CreateResponse(customReportModel);
        }

        [HttpGet]
        [Route("getAllMetrics")]
        public HttpResponseMessage GetAllResources()
        {
            var resources = _reportsManager.GetAllResources();

            return CreateResponse(resources);
        }

        [HttpGet]
        [Route("getAllAdditionalOptions")]
        public HttpResponseMessage GetAllAdditionalOptions()
        {
            var additionalOptions = _reportsManager.GetAllAdditionalOptions();

            return CreateResponse(additionalOptions);
        }

        [HttpGet]
        [Route("getReportScheduleViewModel")]
        public HttpResponseMessage GetReportScheduleViewModel()
        {
            var reportViewModel = _reportsManager.GetReportScheduleViewModel();

            return CreateResponse(reportViewModel);
        }

        [HttpGet]
        [Route("getAllReportSchedules")]
        public HttpResponseMessage GetAllReportSchedules()
        {
            var schedules = _reportsManager.GetAllReportSchedules();

            return CreateResponse(schedules);
        }

        [HttpPost]
        [Route("createOrUpdateReportSchedule")]
        public HttpResponseMessage CreateOrUpdateReportSchedule(ScheduleReportsModel model)
        {
            var hubResult = _reportsManager.CreateOrUpdateReportSchedule(model);

            return CreateResponse(hubResult);
        }

        [HttpDelete]
        [Route("deleteReportSchedule/{id}")]
        public HttpResponseMessage DeleteReportSchedule(Guid id)
        {
            // The schedule id comes from the URL, and the manager's result is returned as-is.
            var hubResult = _reportsManager.DeleteReportSchedule(id);

            return CreateResponse(hubResult);
        }
    }
}
