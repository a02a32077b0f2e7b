using System;
using System.Collections.Generic;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Web.Model.PresentationModel.Reports;
using SelsaRen.Monitor.Web.Model.PresentationModel.Reports.CustomReportModels;
using CustomReportModel = SelsaRen.Monitor.Web.Model.PresentationModel.Reports.CustomReportModels.CustomReportModel;
using SelsaRen.Monitor.Web.Model.PresentationModel.Sidebar;

namespace SelsaRen.BusinessLayer.IManagers
{
    /// <summary>
    /// Methods that generate/ retrieves model that retrieves, updates and deletes the model for reports.
    /// </summary>
    public interface IReportsManager

    {
        /// <summary>
        /// Gets all reports.
        /// </summary>
        /// <returns>Returns collection of reports.</returns>
        List<ReportsItem> GetAllReports();
        /// <summary>
        /// Gets all Server from a group.
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        List<ReportViewItem> GetAllServers(Guid userId);

        /// <summary>
        /// Gets all devices from a server.
        /// </summary>
        /// <param name="serverId"></param>
        /// <returns></returns>
        List<ReportViewItem> GetAllDevices(Guid serverId);

        /// <summary>
        /// Gets all the databases from a custom report.
        /// </summary>
        /// <param name="reportId"></param>
        /// <returns>Returns the database list.</returns>
        List<ReportViewItem> GetAllDatabasesFromCustomReport(Guid reportId);

        /// <summary>
        /// Gets all the databases from a server.
        /// </summary>
        /// <param name="serverId"></param>
        /// <returns>Returns the database list.</returns>
        List<ReportViewItem> GetDatabasesFromServer(Guid serverId);

        
        /// <summary>
        /// Method that generates a report (export in html).
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        string GenerateReport(ReportOptionsModel param);

        /// <summary>
        /// Method that exports a report to pdf.
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        HtmlReportModel ExportReportToPdf(ReportOptionsModel param);

        /// <summary>
        /// Sends the report as an attachment via email.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns></returns>
        HubActionResult EmailReport(SendReportModel model);
        /// <summary>
        /// Adds a custom report.
        /// </summary>
        /// <param name="param">The param.</param>
        /// <returns></returns>
        HubActionResult AddCustomReport(CustomReportModel param);

        /// <summary>
        /// Deletes the custom report.
        /// </summary>
        /// <param name="reportId">The report identifier.</param>
        /// <returns></returns>
        HubActionResult DeleteCustomReport(Guid reportId);

        /// <summary>
        /// Gets the custom report for edit.
        /// </summary>
        /// <param name="reportId">The report identifier.</param>
        /// <returns></returns>
        CustomReportModel GetCustomReportForEdit(Guid reportId);

        /// <summary>
        /// Gets the report schedule view model.
        /// </summary>
        /// <returns></returns>
        ScheduleReportsViewModel GetReportScheduleViewModel();
        
        /// <summary>
        /// Gets all report schedules.
        /// </summary>
        /// <returns></returns>
        List<ScheduleReportsModel> GetAllReportSchedules();

        /// <summary>
        /// Checks if report is in schedule.
        /// </summary>
        /// <param name="reportId">The identifier.</param>
        /// <returns></returns>
        List<ScheduleReportsModel> CheckIfReportIsInSchedule(Guid reportId);

        /// <summary>
        /// Creates the or update.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns></returns>
        HubActionResult CreateOrUpdateReportSchedule(ScheduleReportsModel model);

        /// <summary>
        /// Deletes the report schedule.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns></returns>
        HubActionResult DeleteReportSchedule(Guid id);

        /// <summary>
        /// Gets the resources from the custom report.
        /// </summary>
        /// <returns></returns>
        ViewListForResources GetAllResources();

        /// <summary>
        /// Gets all additional options.
        /// </summary>
        /// <returns></returns>
        AdditionalOptionsViewModel GetAllAdditionalOptions();
        
    }
}
