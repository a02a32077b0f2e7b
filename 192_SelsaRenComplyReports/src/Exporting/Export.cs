/*
 * Renders a report, stores the bytes as an exported-report row and lists a user's exports for
 * display. ExportReport passes the rendered bytes to SaveToDatabase, and both methods catch and
 * log every exception, so a caller never sees a failure. The listings turn stored rows into items
 * marked Done. The all-reports listing also puts exports still waiting in the export processor
 * ahead of them. ConnectionString is static and shared, so it must be set before any method opens
 * a database manager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Reports.Common.Resources;
using SelsaRen.Comply.Shared.Types.Entities;
using Microsoft.Reporting.WebForms;
using SelsaRen.Comply.Reports.Common.Enums;

namespace SelsaRen.Comply.Reports.Exporting
{
	public class Export
	{
		public static string ConnectionString { get; set; }

		public static void ExportReport(LocalReport localReport, ExportedReportIdentity identity)
		{
			try
			{
				// Render the report
				string mimeType, encoding, fileNameExtension;
				string[] streamids;
				Warning[] warnings;

				// The identity's Format names the renderer, for example "PDF". The empty
				// device-info string leaves the renderer's defaults in place, and
				// PageCountMode.Actual asks for the real page count. Only the bytes are kept; the
				// mime type, extension and warnings are dropped.
				var bytes = localReport.Render(identity.Format, "",
					PageCountMode.Actual,
					out mimeType, out encoding, out fileNameExtension,
					out streamids, out warnings);

				SaveToDatabase(identity, bytes);
			}
			catch (Exception ex)
			{
				LogHelper.Log(ex, "Error rendering report:");
			}
		}
		private static void SaveToDatabase(ExportedReportIdentity identity, byte[] bytes)
		{
			try
			{
				var manager = new ComplyDbManager(ConnectionString);

				// The stored filename is the identity's unique key. GetExportedReportItem later
				// reads the icon from that key's extension, and ExportedReport uses the key as its
				// unique name.
				var exportedReport = new ExportedReportEntity
				{
					UserName = identity.Username,
					RequestedDate = identity.RequestedOn,
					ExportedDate = DateTime.Now,
					IsCustom = identity.IsCustom,
					ReportType = (int)identity.ReportType,
					DocumentFilename = identity.ToString(),
					DocumentData = bytes
				};
				manager.ExportedReports.Add(exportedReport);
				manager.Save();
			}
			catch (Exception ex)
			{
				LogHelper.Log(ex, "Error saving report:");
			}
		}
		internal static ExportedReport GetExportedReportItemPending(ExportedReportIdentity identity)
		{
			return new ExportedReport()
			{
				ExportedReportFilename = identity.ToString(),
				ReportName = identity.ReportName,
				RequestedOn = identity.RequestedOn,
				DocumentTypeIconName = identity.GetIconName(),
				Status = ExportingStatus.Pending
			};
		}
		/// <summary>
		/// If any step throws, the stored filename becomes the report name, and fields set before
		/// the failure keep their values, so the row is still listed.
		/// </summary>
		internal static ExportedReport GetExportedReportItem(ExportedReportEntity exportedReport)
		{
			var result = new ExportedReport();
			try
			{
				result.ExportedReportFilename = exportedReport.DocumentFilename;
				if (exportedReport.IsCustom)
				{
					result.ReportName = Titles.Custom;
				}
				else
				{
					var report = (ReportType) exportedReport.ReportType;
					// ResourceManager.GetString returns null when no title resource is named after
					// the report type.
					result.ReportName = (Titles.ResourceManager.GetString(report.ToString()));
				}
				result.RequestedOn = exportedReport.RequestedDate;
				// For example, a stored name ending ".pdf" gives "Pdf.png", and an extension not
				// in the icon table gives an empty name.
				result.DocumentTypeIconName = ExportedReportIdentity.GetIconName(Path.GetExtension(exportedReport.DocumentFilename));
				result.Status = ExportingStatus.Done;
			}
			catch (Exception ex)
			{
				LogHelper.Log(ex, "Couldn't extract report name from exported report document.\n");
				result.ReportName = exportedReport.DocumentFilename;
			}
			return result;
		}

		/// <summary>
		/// Pending items come first, then stored ones, and each group is ordered newest first by
		/// request time; Union keeps that order, the first sequence followed by the second.
		/// </summary>
		public static List<ExportedReport> GetExportedReportsForUser(string username)
		{
			var manager = new ComplyDbManager(ConnectionString);
			manager.ExportedReports.AppendFilter(er => er.UserName, EntitySetFilterConstants.Equal, username);

			var exportedReports = manager.ExportedReports.Select(f => GetExportedReportItem(f)).OrderByDescending(f => f.RequestedOn);
			var pendingReports = ExportProcessor.GetPending(username).Select(uniqueInternalName => GetExportedReportItemPending(uniqueInternalName)).OrderByDescending(item => item.RequestedOn);
			var result = pendingReports.Union(exportedReports).ToList();
			return result;
		}

		/// <summary>
		/// Narrows the rows to one user and to either custom or non-custom reports. reportType is
		/// applied only to non-custom reports. Pending exports are not included in this listing.
		/// </summary>
		public static List<ExportedReport> GetExportedReportsForUser(string username, bool isCustom, int reportType)
		{
			var manager = new ComplyDbManager(ConnectionString);
			manager.ExportedReports.AppendFilter(er => er.UserName, EntitySetFilterConstants.Equal, username);
			manager.ExportedReports.AppendFilter(er => er.IsCustom, EntitySetFilterConstants.Equal, isCustom);
			if (!isCustom)
			{
				manager.ExportedReports.AppendFilter(er => er.ReportType, EntitySetFilterConstants.Equal, reportType);
			}
			var result = manager.ExportedReports.Select(f => GetExportedReportItem(f)).OrderByDescending(f => f.RequestedOn);
			return result.ToList();
		}
	}
}
