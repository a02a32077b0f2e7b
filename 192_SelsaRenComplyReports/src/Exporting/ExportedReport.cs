/*
 * Display item for one export, pending or finished. StatusText turns the status into localized
 * text, and the filename serves as the item's unique name.
 */
using System;

namespace SelsaRen.Comply.Reports.Exporting
{
	public class ExportedReport
	{
		public DateTime RequestedOn { get; set; }
		public ExportingStatus Status { get; set; }
		public string DocumentTypeIconName { get; set; }
		public string ExportedReportFilename { get; set; }
		public string ReportName { get; set; }
		
		public string StatusText { get { return Status == ExportingStatus.Pending ? ReportStrings.Pending : ReportStrings.Done; } }

		public string GetReportNameUnique()
		{
			return ExportedReportFilename;
		}
	}
}
