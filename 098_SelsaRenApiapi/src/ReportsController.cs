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
    [Authorize]
    [RoutePrefix("api/reports")]
    public class ReportsController : BaseApiController
    {
        private readonly IReportsManager _reportsManager;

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
            var reports = _reportsManager.GetAllServers(userId);

            return CreateResponse(reports);
        }

        [HttpGet]
        [Route("getAllDevices/{serverId}")]
        public HttpResponseMessage GetAllDevices(Guid serverId)
        {
            var reports = _reportsManager.GetAllDevices(serverId);

            return CreateResponse(reports);
        }

        [HttpGet]
        [Route("getAllDatabasesFromCustomReport/{reportId}")]
        public HttpResponseMessage GetAllDatabasesFromCsutomReport(Guid reportId)
        {
            var reports = _reportsManager.GetAllDatabasesFromCustomReport(reportId);

            return CreateResponse(reports);
        }

        [HttpPost]
        [Route("generateReport")]
        public HttpResponseMessage GenerateReport(ReportOptionsModel param)
        {
            var reports = _reportsManager.GenerateReport(param);

            return CreateResponse(reports);
        }

        [HttpPost]
        [Route("exportReportToPdf")]
        public HttpResponseMessage ExportReport(ReportOptionsModel param)
        {
            var reports = _reportsManager.ExportReportToPdf(param);

            if (reports == null) return CreateResponse(reports);

            var result = new HttpResponseMessage(HttpStatusCode.OK);

            result.Content = new ByteArrayContent(reports.FileBytes);
            result.Content.Headers.ContentType = new MediaTypeHeaderValue(reports.TypeHeaderValue);

            return result;
        }

        [HttpPost]
        [Route("emailReport")]
        public HttpResponseMessage EmailReport(SendReportModel model)
        {
            var reports = _reportsManager.EmailReport(model);

            return CreateResponse(reports);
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
            var isScheduled = _reportsManager.CheckIfReportIsInSchedule(reportId);

            return CreateResponse(isScheduled);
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
            var resources = _reportsManager.GetAllAdditionalOptions();

            return CreateResponse(resources);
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
            var reports = _reportsManager.GetAllReportSchedules();

            return CreateResponse(reports);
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
            var reports = _reportsManager.DeleteReportSchedule(id);

            return CreateResponse(reports);
        }
    }
}
