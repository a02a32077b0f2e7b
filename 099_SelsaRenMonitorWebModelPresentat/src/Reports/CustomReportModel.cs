using System;
using System.Collections.Generic;
using SelsaRen.Monitor.Shared.Classes;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Reports
{
    /// <summary>
    /// ClientView Model which represents custom report
    /// </summary>
    public class CustomReportModel
    {
        /// <summary>
        /// Id of custom report
        /// </summary>
        public Guid Id { get; set; }
        /// <summary>
        /// Title of custom report
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Model that represetns type of telerik report - by default it is 1
        /// </summary>
        public string ReportType { get; set; }
        /// <summary>
        /// Model that represents filter - 0-server, 1 - machine, 2 - Database
        /// </summary>
        public string Selection { get; set; }
        /// <summary>
        /// Title header of custom report
        /// </summary>
        public string TitleHeader { get; set; }
        /// <summary>
        /// List of metrics that will be included in report
        /// </summary>
        public List<ContentForCustomeReport> ListContent { get; set; }
        /// <summary>
        /// Last update date of report
        /// </summary>
        public Nullable<DateTime> Date { get; set; }
    }
    /// <summary>
    /// Model that represents content that will be saved in custom report
    /// </summary>
    public class ContentForCustomeReport
    {
        /// <summary>
        /// Show as instance or databases
        /// </summary>
        public ReportShowAsType ShowAs { get; set; }
        /// <summary>
        /// Model that represetns type of telerik report - by default it is 1
        /// </summary>
        public int ReportType { get; set; }

        /// <summary>
        /// Id of selected datasource
        /// </summary>
        public Guid DataSource { get; set; }
        /// <summary>
        /// List of metrics that will be included for specified datasource
        /// </summary>
        public List<Guid> Metrics { get; set; }
    }

    /// <summary>
    /// Model representing a telerik report
    /// </summary>
    public class TelerikReportModel
    {
        /// <summary>
        /// Report in bytes
        /// </summary>
        public byte[] FileBytes { get; set; }
        /// <summary>
        /// File name
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// Content type
        /// </summary>
        public string TypeHeaderValue { get; set; }
    }

    /// <summary>
    /// ClientView Model which represents custom report - for view
    /// </summary>
    public class ViewCustomReport
    {
        /// <summary>
        /// Id of custom report
        /// </summary>
        public Guid Id { get; set; }
        /// <summary>
        /// Title of custom report
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Model that represents filter - 0-server, 1 - machine, 2 - Database
        /// </summary>
        public int FilterOptions { get; set; }
    }
    /// <summary>
    /// Model that represents view data for report with graph model
    /// </summary>
    public class ReportViewData
    {
        /// <summary>
        /// Items for server select control
        /// </summary>
        public ViewForSelectElement ServersItems { get; set; }
        /// <summary>
        /// Items for machine select control
        /// </summary>
        public ViewForSelectElement MachinesItems { get; set; }
        /// <summary>
        /// Items for databse select control
        /// </summary>
        public ViewForSelectElement DataBasesItems { get; set; }

        /// <summary>
        /// main constructor
        /// </summary>
        /// <param name="_servers"></param>
        /// <param name="_machines"></param>
        /// <param name="_dataBases"></param>
        public ReportViewData(ViewForSelectElement _servers, ViewForSelectElement _machines, ViewForSelectElement _dataBases)
        {
            // All three select lists are stored as passed with no null check, so a caller that
            // leaves one out gets null in that property and the view has to cope with it.
            this.ServersItems = _servers;
            // Machines sit between servers and databases, matching the filter order 0 server, 1
            // machine, 2 database that CustomReportModel.Selection and
            // ViewCustomReport.FilterOptions use.
            this.MachinesItems = _machines;
            // Parameters are positional and all of one type, so swapping two arguments still
            // compiles but puts the wrong items in the wrong select control.
            this.DataBasesItems = _dataBases;
        }
    }
    /// <summary>
    /// Model that represent basic information for telerik report service
    /// </summary>
    public class TelerikViewModel
    {
        /// <summary>
        /// Id of custom report
        /// </summary>
        public Guid reportId { get; set; }
        /// <summary>
        /// Start data and time for filter
        /// </summary>
        public DateTimeOffset StartDate { get; set; }
        /// <summary>
        /// End data and time for filter
        /// </summary>
        public DateTimeOffset EndDate { get; set; }
        /// <summary>
        /// Items for server_dbs select control
        /// </summary>
        public ReportViewData ReportItems { get; set; }
    }
}
