using System;
using System.IO;
using System.Linq;
using System.Threading;
using SelsaRen.Comply.Reports.Common;
using SelsaRen.Comply.Reports.Custom;
using SelsaRen.Comply.Reports.Shared;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Messages;
using SelsaRen.Comply.Shared.Reports;
using SelsaRen.Comply.Shared.Types.Entities;

namespace SelsaRen.Comply.Reports.Exporting
{
    /// <summary>
    /// The central's export of a console request (011's ReportsActor): the request's CliReportDefinition is exported on
    /// its own thread into the file the request names; Start waits for it, Abort stops it.
    /// </summary>
    public partial class ExportingItem
    {
        public CommReportExportStartMessage Message { get; private set; }
        public bool IsAborted { get; private set; }
        private Thread m_thread;
        private Exception m_resultException;

        public ExportingItem()
        {
        }

        public ExportingItem(CommReportExportStartMessage message, string tempFolder)
        {
            Message = message;
            m_thread = new Thread(ExportProcess);
        }

        public void Start()
        {
            if (IsAborted)
            {
                return;
            }

            m_thread.Start();
            m_thread.Join();

            if (m_resultException is ThreadAbortException)
            {
                Message.IsCanceled = true;
                LogHelper.Log("User canceled exporting report", Message.StartExportReportRequest.ExportedReportId);
            }
            else if (m_resultException != null)
            {
                throw new Exception("Error exporting report", m_resultException);
            }
        }

        public void Abort()
        {
            IsAborted = true;
            m_thread.Abort();
        }

        private void ExportProcess()
        {
            try
            {
                var request = Message.StartExportReportRequest;
                var definition = Serialization.FromXmlString<CliReportDefinition>(request.ReportDefinitionXml);
                var context = SelsaRen.Comply.WebForms.Reports.Options.UserOptionsData.GetManagerContext(definition.UserOptions);

                if (definition.IsCustom)
                {
                    Export(new CustomReport(SqlSettings.CrdConnectionString, definition.CustomDefinition, true, context), request);
                }
                else
                {
                    var operations = definition.CommonDefinition.Parameters.FirstOrDefault(p => p.ParameterType == Common.Enums.ParameterType.Operation);
                    if (operations != null)
                    {
                        operations.SelectedOperations = definition.CommonDefinition.SelectedOperations;
                    }

                    Export(new CommonReportModel(SqlSettings.CrdConnectionString, definition.CommonDefinition, true, context), request);
                }
            }
            catch (Exception e)
            {
                m_resultException = e.GetBaseException();
            }
        }

        private static void Export<T>(ReportBase<T> report, StartExportReportRequest request) where T : ReportDefinition
        {
            if (request.FileFormat.ToLowerInvariant() != "csv")
            {
                File.WriteAllBytes(request.FullFilename, new ExportModel().GenerateReportBytes(report.GetLocalReportForExport(), request.FileFormat));
                return;
            }

            var columns = report.Definition.DisplayColumns[0];
            var values = columns.Select(c => (c.Column.ReportColumnExpression ?? c.Column.SourceExpression).Compile()).ToArray();
            var csv = new CsvStringBuilder();
            csv.WriteRow(columns.Select(c => c.Column.NameForReport));
            report.PrepareFiltersAndData(true, false);
            foreach (var eventRow in report.Manager.EventsView)
            {
                csv.WriteRow(values.Select(v => Convert.ToString(v(eventRow)) ?? ""));
            }

            File.WriteAllText(request.FullFilename, csv.ToString());
        }
    }
}
