/*
 * Describes a requested report export and turns its FileFormat key into an extension, a
 * file-dialog filter and an output file name. Extensions maps format keys case-insensitively to
 * ExportFormat entries, and ExportFormatMapping translates ExportFormatType values into those
 * keys.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using SelsaRen.Comply.Reports;

namespace SelsaRen.Comply.Shared.Reports
{
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class StartExportReportRequest
    {
        #region Constants
        public const string EXPORTED_FILE_DATE_FORMAT = "yyyy-MM-dd HH-mm-ss";
        public const string EXPORTED_FILE_DATE_FORMAT_WITHOUT_SPACE = "yyyy-MM-dd_HH-mm-ss";
        /// <summary>
        /// Lookups ignore case, so "excel" and "EXCEL" both find the xls entry.
        /// </summary>
        public static Dictionary<string, ExportFormat> Extensions = new Dictionary<string, ExportFormat>(StringComparer.InvariantCultureIgnoreCase)
                                                                        {
                                                                            {"PDF", new ExportFormat("pdf", "Portable Document Format (PDF)|*.pdf")},
                                                                            {"WORD", new ExportFormat("doc", "Microsoft Word Document|*.doc")},
                                                                            {"Excel", new ExportFormat("xls", "Microsoft Excel document|*.xls")},
                                                                            {"CSV", new ExportFormat("csv", "CSV (Comma delimited)|*.csv")}
                                                                        };
        /// <summary>
        /// Each value must be a key of Extensions so an enum value can reach its ExportFormat; for
        /// example DOC gives "WORD", which gives doc.
        /// </summary>
        public static Dictionary<ExportFormatType, string> ExportFormatMapping =
            new Dictionary<ExportFormatType, string>
                {
                    {ExportFormatType.PDF, "PDF"},
                    {ExportFormatType.DOC, "WORD"},
                    {ExportFormatType.XLS, "Excel"},
                    {ExportFormatType.CSV, "CSV"}
                };
        public const String EXPORT_DOCUMENT_UNIQUE_INTERNAL_NAME_FORMAT = "{0}_{1}.{2}";     
        #endregion

        #region Properties
        public Guid ExportedReportId { get; set; }
        public string UserName { get; set; }
        public string FileFormat { get; set; }
        /// <summary>
        /// Throws KeyNotFoundException when FileFormat is not a key of Extensions, and
        /// ArgumentNullException when it is null.
        /// </summary>
        public string Extension { get { return Extensions[FileFormat].Extension; } }
        public string FileDialogFilter { get { return Extensions[FileFormat].FileDialogFilter; } }
        public DateTime RequestedDate { get; set; }
        public string FullFilename { get; set; }
        public string ReportDefinitionXml { get; set; }
        #endregion

        #region Methods
        public string GetDocumentFilename(string baseName)
        {
            // For baseName "Audit" and FileFormat "PDF", the name is Audit_, then the request time
            // as yyyy-MM-dd HH-mm-ss, then .pdf; the space stays in the name.
            return string.Format(EXPORT_DOCUMENT_UNIQUE_INTERNAL_NAME_FORMAT, baseName, GetTimeForFileName(RequestedDate), Extension);
        }

        public static string GetDocumentFilenameStatic(string baseName, DateTime requestedDate, string extension)
        {
            return string.Format(EXPORT_DOCUMENT_UNIQUE_INTERNAL_NAME_FORMAT, baseName, GetTimeForFileName(requestedDate), extension);
        }

        public static string GetTimeForFileName(DateTime date)
        {
            return date.ToString(EXPORTED_FILE_DATE_FORMAT);
        }

        /// <summary>
        /// Gives the same timestamp with an underscore in place of the space.
        /// </summary>
        public static string GetTimeForFileNameWithoutSpace(DateTime date)
        {
            return date.ToString(EXPORTED_FILE_DATE_FORMAT_WITHOUT_SPACE);
        }
        #endregion
    }
}
