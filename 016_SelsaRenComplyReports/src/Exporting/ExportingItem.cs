/*
 * Runs one report export request on a separate worker thread while the caller blocks until the
 * worker finishes, then turns the worker's result into a cancellation flag or a thrown exception.
 * The constructor creates the thread and an unsignaled event. Start launches the thread and waits
 * on that event, which ExportProcess sets in its finally block. The worker stores any failure in a
 * field that Start reads after the wait. CSV requests write one row per event from the report
 * model's reader; every other format is rendered through a WinForms LocalReport and written out as
 * bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using SelsaRen.Comply.Reports.Common;
using SelsaRen.Comply.Reports.Custom;
using SelsaRen.Comply.Reports.Shared;
using SelsaRen.Comply.Reports.Shared.Columns;
using SelsaRen.Comply.Shared.Messages;
using SelsaRen.Comply.Shared.Reports;
using SelsaRen.Comply.Shared.Types.Entities;

namespace SelsaRen.Comply.Reports.Exporting
{
	public class ExportingItem
	{
	    public CommReportExportStartMessage Message { get; private set; }
		private Thread Thread { get; set; }
		private ManualResetEvent Reset { get; set; }
		/// <summary>
		/// Written by the worker before it signals Reset and read by Start after the wait; holds
		/// the innermost exception, or null on success.
		/// </summary>
		private Exception ResultException { get; set; }
	    /// <summary>
	    /// Set by Abort; once it is true, Start returns without launching the thread.
	    /// </summary>
	    public bool IsAborted { get; private set; }
        public string CsvTempPath { get; set; }

	    public ExportingItem(CommReportExportStartMessage message, string tempFolder)
		{
		    Message = message;
		    // Built from the temp folder and the message id, e.g. folder T and id 42 give
		    // T\42.csv.
		    CsvTempPath = Path.Combine(tempFolder, Message.MessageId + ".csv");
			Thread = new Thread(ExportProcess);
            // Starts unsignaled, so Start's WaitOne blocks until the worker calls Set.
            Reset = new ManualResetEvent(false);
		}

	    public void Start()
	    {
	        if (IsAborted)
	        {
	            return;
	        }

	        Thread.Start();
            // Blocks the calling thread until the worker signals, whether the export finished,
            // failed or was aborted.
            Reset.WaitOne();

            // An abort reaches here as the ThreadAbortException recorded by the worker's catch, so
            // it is reported as a cancellation on the message instead of being thrown.
            if (ResultException is ThreadAbortException)
            {
                Message.IsCanceled = true;
                LogHelper.Log("User canceled exporting report", Message.MessageId);
            }
            else if (ResultException != null)
            {
                throw new Exception("Error exporting report", ResultException);
            }
	    }

	    public void Abort()
		{
			IsAborted = true;
			// Raises ThreadAbortException on the worker; it lands in ExportProcess's catch and
			// still reaches the finally that releases Start.
			Thread.Abort();
		}

		private void ExportProcess()
		{
			try
			{
                LogHelper.Debug("Starting export...");
			    WriteReportBytes();
			}
			catch (Exception e)
			{
			    // GetBaseException unwraps to the innermost exception; a ThreadAbortException has
			    // no inner exception, so it is stored as itself, which the type test in Start
			    // depends on.
			    ResultException = e.GetBaseException() ?? e;
		    }
			finally
			{
				// Must run on every path, or Start would wait forever.
				Reset.Set();
			}
		}

        private void WriteReportBytes()
        {
            LogHelper.Debug("Processing export request for {0} format", Message.StartExportReportRequest.FileFormat);

            // This comparison ignores case, so "CSV" and "csv" both take the CSV path; every other
            // format goes through report rendering.
            if (Message.StartExportReportRequest.FileFormat.ToLowerInvariant() != "csv")
            {
                var report = GetReportModel();
                Microsoft.Reporting.WinForms.LocalReport localReport = null;

                // The finally releases the report's sandbox AppDomain and closes the SQL
                // connection that GetReportModel opened, even when the row check or rendering
                // throws.
                try
                {
                    localReport = GetLocalReport(report);
                    GenerateReportBytes(localReport);
                }
                finally
                {
                    if (localReport != null)
                        localReport.ReleaseSandboxAppDomain();
                    report.CloseSqlConnection();
                }
            }
            else
            {
                GenerateCsvFile();
            }

            LogHelper.Debug("Finished exporting");
        }

        private IReportModelBase GetReportModel()
        {
            StartExportReportRequest request = Message.StartExportReportRequest;

            // The request carries the definition as XML. Custom and common definitions each build
            // their own model, and each initialises its DB manager before opening the connection.
            CliReportDefinition reportDefinition = request.ReportDefinitionXml.FromXmlString<CliReportDefinition>();

            if (reportDefinition.IsCustom)
            {
                CustomReportModel report = new CustomReportModel(reportDefinition.CustomDefinition, true, reportDefinition.UserOptions.GetManagerContextData(), request.UserName);
                report.InitializeDbManager(true);
                report.OpenSqlConnection();

                return report;
            }
            else
            {
                reportDefinition.CommonDefinition.VisibleOperationsList = reportDefinition.CommonDefinition.VisibleOperationsList;
                reportDefinition.CommonDefinition.SelectedOperationsList = reportDefinition.CommonDefinition.SelectedOperationsList;
                // If the common definition has an operation-type parameter, that parameter is
                // given the definition's selected operations before the model is built.
                var operationsTreeView = reportDefinition.CommonDefinition.Parameters.FirstOrDefault(p => p.ParameterType == SelsaRen.Comply.Reports.Common.Enums.ParameterType.Operation);
                if (operationsTreeView != null)
                {
                    operationsTreeView.SelectedOperations = reportDefinition.CommonDefinition.SelectedOperationsList;
                }

                CommonReportModel report = new CommonReportModel(reportDefinition.CommonDefinition, true, reportDefinition.UserOptions.GetManagerContextData(), request.UserName);
                report.InitializeDbManager(true);
                report.OpenSqlConnection();

                return report;
            }
        }

        private Microsoft.Reporting.WinForms.LocalReport GetLocalReport(IReportModelBase report)
	    {
            // Only the exact string "Excel" triggers this check; a report with 32763 or more rows
            // is refused with ApplicationException before any rendering.
            if (Message.StartExportReportRequest.FileFormat == "Excel" && report.GetTotalRows() > 32762)
                throw new ApplicationException(ReportStrings.CantExportMoreThan0EventsIntoAnExcelDocument.FormatAuto(32762));

            return report.GetWinFormsLocalReport();
	    }

	    private void GenerateReportBytes(Microsoft.Reporting.WinForms.LocalReport localReport)
	    {
            string mimeType, encoding, fileNameExtension;
            string[] streams;
            Microsoft.Reporting.WinForms.Warning[] warnings;

            // Renders with empty device info and an actual page count; the MIME type, encoding,
            // extension, stream and warning outputs are not used.
            var bytes = localReport.Render(Message.StartExportReportRequest.FileFormat, "", Microsoft.Reporting.WinForms.PageCountMode.Actual, out mimeType, out encoding, out fileNameExtension, out streams, out warnings);

            // WriteAllBytes replaces any file already at the requested path.
            File.WriteAllBytes(Message.StartExportReportRequest.FullFilename, bytes);
        }

        private void GenerateCsvFile()
        {
            StartExportReportRequest request = Message.StartExportReportRequest;

            using (var writer = new CsvFileWriter(request.FullFilename))
            {
                IEnumerable<string> displayColumnNames = null;
                IEnumerable<EventView> eventsRows = null;
                Func<EventView, object>[] displayColumnDelegates = null;

                IReportModelBase report = null;

                CliReportDefinition reportDefinition = request.ReportDefinitionXml.FromXmlString<CliReportDefinition>();

                try
                {
                if (reportDefinition.IsCustom)
                {
                    // Headers and value getters both come from the first display-column set, in
                    // the same order, so each row's cells line up under the header. Each
                    // FinalExpression is compiled once here rather than once per row.
                    displayColumnNames = reportDefinition.CustomDefinition.DisplayColumns[0].Select(c => c.Column.NameForReport);
                    displayColumnDelegates = reportDefinition.CustomDefinition.DisplayColumns[0].Select(c => c.Column.FinalExpression.Compile()).ToArray();

                    CustomReportModel customReport = new CustomReportModel(reportDefinition.CustomDefinition, true, reportDefinition.UserOptions.GetManagerContextData(), request.UserName);
                    customReport.InitializeDbManager(true);
                    customReport.OpenSqlConnection();
                    report = customReport;

                    // Filters and data are prepared before the reader is requested; the rows are
                    // then enumerated below, before the finally closes the connection.
                    customReport.PrepareFiltersAndData(true, false, customReport.Manager);
                    eventsRows = customReport.GetEventsReader();
                }
                else
                {
                    reportDefinition.CommonDefinition.VisibleOperationsList = reportDefinition.CommonDefinition.VisibleOperationsList;
                    reportDefinition.CommonDefinition.SelectedOperationsList = reportDefinition.CommonDefinition.SelectedOperationsList;
                    var operationsTreeView = reportDefinition.CommonDefinition.Parameters.FirstOrDefault(p => p.ParameterType == SelsaRen.Comply.Reports.Common.Enums.ParameterType.Operation);
                    if (operationsTreeView != null)
                    {
                        operationsTreeView.SelectedOperations = reportDefinition.CommonDefinition.SelectedOperationsList;
                    }

                    displayColumnNames = reportDefinition.CommonDefinition.DisplayColumns[0].Select(c => c.Column.NameForReport);
                    displayColumnDelegates = reportDefinition.CommonDefinition.DisplayColumns[0].Select(c => c.Column.FinalExpression.Compile()).ToArray();

                    CommonReportModel commonReport = new CommonReportModel(reportDefinition.CommonDefinition, true, reportDefinition.UserOptions.GetManagerContextData(), request.UserName);
                    commonReport.InitializeDbManager(true);
                    commonReport.OpenSqlConnection();
                    report = commonReport;

                    commonReport.PrepareFiltersAndData(true, false, commonReport.Manager);
                    eventsRows = commonReport.GetEventsReader();
                }
                writer.WriteRow(displayColumnNames);
                foreach (var eventRow in eventsRows)
                {
                    writer.WriteRow(displayColumnDelegates.Select(displayColumnDelegate => GetStringNotNull(displayColumnDelegate.Invoke(eventRow))));
                }
                }
                finally
                {
                    // Runs whether or not writing finishes, before the writer is disposed.
                    if (report != null)
                        report.CloseSqlConnection();
                }
            }
        }

        /// <summary>
        /// Turns a null cell value into an empty CSV field; any other value is written with
        /// ToString.
        /// </summary>
        private string GetStringNotNull(object p)
        {
            if (p != null)
            {
                return p.ToString();
            }
            return "";
        }
    }
}
