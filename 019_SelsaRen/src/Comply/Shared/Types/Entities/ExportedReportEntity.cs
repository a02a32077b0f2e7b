/*
 * Holds one exported report's request and result for the "SelsaRen.ExportedReport" table. Every
 * setter flags the entity dirty when the value differs, and GetProperties and
 * GetShortListProperties turn the fields into name/value pairs for the base entity. The
 * ExportingStatusId setter also raises PropertyChanged so a bound view refreshes StatusText. The
 * shared Extensions table maps a FileFormat name to a file extension and a dialog filter, and
 * GetIconName maps an extension to an icon image name.
 */
namespace SelsaRen.Comply.Shared.Types.Entities
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Reflection;
    using Reports;
    using Security;
    using SQL;

    /// <summary>
    /// Definition of SQL exported report entity
    /// </summary>
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class ExportedReportEntity : BaseEntity<Guid>, INotifyPropertyChanged
    {
        /// <summary>
        /// The table name.
        /// </summary>
        public const string TABLE_NAME = "SelsaRen.ExportedReport";
        /// <summary>
        /// Takes three placeholders separated by an underscore and a dot, so string.Format with
        /// "a", "b" and "pdf" yields "a_b.pdf".
        /// </summary>
        public const string EXPORT_DOCUMENT_UNIQUE_INTERNAL_NAME_FORMAT = "{0}_{1}.{2}";

        /// <summary>
        /// The m_document data.
        /// </summary>
        private byte[] m_documentData;

        /// <summary>
        /// The m_document file name.
        /// </summary>
        private string m_documentFilename;

        /// <summary>
        /// The m_exported date.
        /// </summary>
        private DateTime? m_exportedDate;

        /// <summary>
        /// The m_requested date.
        /// </summary>
        private DateTime m_requestedDate;

        /// <summary>
        /// The m_user name.
        /// </summary>
        private string m_userName;

        private bool m_isCustom;
        private string m_fileFormat;
        private int m_reportType;
        private string m_reportName;
        /// <summary>
        /// Read by StatusText, where 0 means pending and any other value means done.
        /// </summary>
        private int m_exportingStatusId;

        public byte[] DocumentData
        {
            get { return this.m_documentData; }
            set
            {
                // Arrays compare by reference here, so assigning a new array with identical bytes
                // still marks the entity dirty.
                if (this.m_documentData != value)
                {
                    // Dirty is only ever set to true by these setters; assigning an equal value
                    // leaves the current flag as it was.
                    this.IsDirty = true;
                }

                this.m_documentData = value;
            }
        }

        public string DocumentFilename
        {
            get { return this.m_documentFilename; }
            set
            {
                if (this.m_documentFilename != value)
                {
                    this.IsDirty = true;
                }

                this.m_documentFilename = value;
            }
        }

        public DateTime? ExportedDate
        {
            get { return this.m_exportedDate; }
            set
            {
                // Lifted nullable comparison: null against a date counts as a change, and null
                // against null does not.
                if (this.m_exportedDate != value)
                {
                    this.IsDirty = true;
                }

                this.m_exportedDate = value;
            }
        }

        public DateTime RequestedDate
        {
            get { return this.m_requestedDate; }
            set
            {
                if (this.m_requestedDate != value)
                {
                    this.IsDirty = true;
                }

                this.m_requestedDate = value;
            }
        }

        public override string TableName
        {
            get { return TABLE_NAME; }
        }

        public string UserName
        {
            get { return this.m_userName; }
            set
            {
                if (this.m_userName != value)
                {
                    this.IsDirty = true;
                }

                this.m_userName = value;
            }
        }

        public bool IsCustom
        {
            get
            {
                return this.m_isCustom;
            }

            set
            {
                if (this.m_isCustom != value)
                {
                    this.IsDirty = true;
                }

                this.m_isCustom = value;
            }
        }

        public string FileFormat
        {
            get
            {
                return this.m_fileFormat;
            }

            set
            {
                if (this.m_fileFormat != value)
                {
                    this.IsDirty = true;
                }

                this.m_fileFormat = value;
            }
        }

        public int ReportType
        {
            get
            {
                return this.m_reportType;
            }

            set
            {
                if (this.m_reportType != value)
                {
                    this.IsDirty = true;
                }

                this.m_reportType = value;
            }
        }

        public int ExportingStatusId
        {
            get
            {
                return this.m_exportingStatusId;
            }

            set
            {
                if (this.m_exportingStatusId != value)
                {
                    this.IsDirty = true;
                }
                this.m_exportingStatusId = value;
                // Raised on every assignment, even when the value is unchanged, and only for
                // StatusText; no event names ExportingStatusId itself.
                this.OnPropertyChanged(r => r.StatusText);
            }
        }

        /// <summary>
        /// Covers all columns. DocumentData's bytes appear under both "DefinitionData" and
        /// "DocumentData", and the list ends with the RowTime value.
        /// </summary>
        public override List<ComplyValue> GetProperties()
        {
            return new List<ComplyValue>
                   {
                       new ComplyValue("UserName", this.UserName),
                       new ComplyValue("RequestedDate", this.RequestedDate),
                       new ComplyValue("ExportingStatusId", this.ExportingStatusId),
                       new ComplyValue("ExportedDate", this.ExportedDate),
                       new ComplyValue("IsCustom", this.IsCustom),
                       new ComplyValue("FileFormat", this.FileFormat),
                       new ComplyValue("ReportName", this.ReportName),
                       new ComplyValue("ReportType", this.ReportType),
                       new ComplyValue("DefinitionData", this.DocumentData),
                       new ComplyValue("DocumentFilename", this.DocumentFilename),
                       new ComplyValue("DocumentData", this.DocumentData),
                       new ComplyValue("RowTime", this.RowTime)
                   };
        }

        /// <summary>
        /// Same pairs as GetProperties, in the same order, but without the "DocumentData" and
        /// "RowTime" entries.
        /// </summary>
        public override List<ComplyValue> GetShortListProperties()
        {
            return new List<ComplyValue>
                   {
                       new ComplyValue("UserName", this.UserName),
                       new ComplyValue("RequestedDate", this.RequestedDate),
                       new ComplyValue("ExportingStatusId", this.ExportingStatusId),
                       new ComplyValue("ExportedDate", this.ExportedDate),
                       new ComplyValue("IsCustom", this.IsCustom),
                       new ComplyValue("FileFormat", this.FileFormat),
                       new ComplyValue("ReportName", this.ReportName),
                       new ComplyValue("ReportType", this.ReportType),
                       new ComplyValue("DefinitionData", this.DocumentData),
                       new ComplyValue("DocumentFilename", this.DocumentFilename)
                   };
        }

        /// <summary>
        /// Custom reports always share the one base name; other names are built from ReportName,
        /// which must not be null here.
        /// </summary>
        public string GetBaseName()
        {
            if (IsCustom)
                return "CustomReport";

            // Splits on single spaces and joins with no separator, so "Audit Summary" becomes the
            // ToSentenceCase results of "Audit" and "Summary" run together. Double spaces give
            // empty parts that are passed on too.
            return string.Join("",
                ReportName.Split(" ".ToCharArray()).Select(s => s.ToSentenceCase()));
        }

        public string ReportName
        {
            get { return this.m_reportName; }
            set
            {
                if (this.m_reportName != value)
                {
                    this.IsDirty = true;
                }

                this.m_reportName = value;
            }
        }

        public static string GetUsernameAsSubfolderName(string username)
        {
            return username.Replace(@"\", ".");
        }

        public string StatusText
        {
            // Only status 0 reads "Pending"; every other value, negatives included, reads "Done".
            get { return ExportingStatusId == 0 ? "Pending" : "Done"; }
        }

        public string DocumentTypeIconResourcePath
        {
            // Uses the extension of DocumentFilename, not FileFormat. Path.GetExtension keeps the
            // dot, which GetIconName trims, so "report.pdf" gives "Resources\Images\Pdf.png". A
            // null filename yields a null extension and then throws in GetIconName.
            get { return @"Resources\Images\" +
                GetIconName(System.IO.Path.GetExtension(DocumentFilename)); }
        }

        public string Extension
        {
            // Throws KeyNotFoundException when FileFormat is not a key of Extensions, and
            // ArgumentNullException when it is null; FileDialogFilter below behaves the same way.
            get { return Extensions[FileFormat].Extension; }
        }

        public string FileDialogFilter
        {
            get { return Extensions[FileFormat].FileDialogFilter; }
        }

        public string DocumentTypeIconName
        {
            get { return GetIconName(); }
        }

        public string GetIconName()
        {
            return GetIconName(this.Extension);
        }

        /// <summary>
        /// Matching ignores case, so "PDF", ".pdf" and "pdf" all give "Pdf.png".
        /// </summary>
        public static string GetIconName(string extension)
        {
            // Trims dots from both ends so a leading dot from Path.GetExtension does not block the
            // comparisons.
            extension = extension.Trim(".".ToCharArray());
            if (string.Compare(extension, "pdf", true) == 0)
                return "Pdf.png";

            if (string.Compare(extension, "doc", true) == 0)
                return "Word.png";

            if (string.Compare(extension, "xls", true) == 0)
                return "Excel.png";

            if (string.Compare(extension, "csv", true) == 0)
                return "Csv.png";

            // Any other extension, including "docx" or "xlsx", gets an empty icon name rather than
            // an error.
            return string.Empty;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Call the property changed event for a specified property
        /// </summary>
        /// <param name="propertyName">Property name that has changed</param>
        protected void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the event is simply skipped.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Call the property changed event for the specified expression
        /// </summary>
        /// <param name="expression">Property given as an expression</param>
        protected void OnPropertyChanged(Expression<Func<ExportedReportEntity, object>> expression)
        {
            // Lets callers name a property with a lambda such as r => r.StatusText; the string
            // raised is whatever Meta.GetName returns for that expression.
            OnPropertyChanged(Meta.GetName(expression));
        }

        /// <summary>
        /// Plain auto-property: setting it does not mark the entity dirty and it is in neither
        /// property list.
        /// </summary>
        public Stream DocumentDataStream { get; set; }

        public ExportedReportEntity()
        {
        }

        /// <summary>
        /// Keys are matched ignoring case with the invariant culture, so a FileFormat of "pdf" or
        /// "excel" finds its entry. Each value pairs the extension without a dot with a filter
        /// string in "description|pattern" form.
        /// </summary>
        public static Dictionary<string, ExportFormat> Extensions = new Dictionary<string, ExportFormat>(StringComparer.InvariantCultureIgnoreCase)
        {
            {"PDF",   new ExportFormat("pdf",  "Portable Document Format (PDF)|*.pdf")},
            {"WORD",  new ExportFormat("doc",  "Microsoft Word Document|*.doc")},
            {"Excel", new ExportFormat("xls",  "Microsoft Excel document|*.xls")},
            {"CSV",   new ExportFormat("csv",  "CSV (Comma delimited)|*.csv")}
        };
    }
}
