/*
 * Tracks one report export request and the file it produces. Setters mark the inherited IsDirty
 * flag on change, and ExportingStatusId also raises PropertyChanged for StatusText so a bound view
 * can refresh its Pending or Done label. The output file name is built from ReportName or a fixed
 * custom-report base, then the RequestedDate in a colon-free format, then an extension looked up
 * from FileFormat in the static Extensions table, which also supplies the save-dialog filter. Icon
 * names come either from the FileFormat extension or from the extension of DocumentFilename, and
 * both are mapped through the static GetIconName.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using SelsaRen.Comply.Reports;

namespace SelsaRen.Comply.Shared.Types.Entities
{
    [Serializable]
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class ExportedReportEntity : BaseEntity<Guid>, INotifyPropertyChanged
    {
        #region Constants

        public new const string TABLE_NAME = "SelsaRen.ExportedReport";

        /// <summary>
        /// Hyphens replace colons between hour, minute and second, which keeps the timestamp valid
        /// inside Windows file names; HH is the 24-hour clock.
        /// </summary>
        public const string EXPORTED_FILE_DATE_FORMAT = "yyyy-MM-dd HH-mm-ss";
        /// <summary>
        /// Fills in as base name, underscore, timestamp, dot, extension; GetDocumentFilename
        /// supplies the three arguments in that order.
        /// </summary>
        public const string EXPORT_DOCUMENT_UNIQUE_INTERNAL_NAME_FORMAT = "{0}_{1}.{2}";

        #endregion

        #region Fields
        private byte[] m_documentData = default(byte[]);
        private string m_documentFilename = default(string);
        /// <summary>
        /// Nullable, so a record can exist with no export time. RequestedDate is not nullable and
        /// defaults to DateTime.MinValue when never assigned.
        /// </summary>
        private DateTime? m_exportedDate = default(DateTime?);
        private DateTime m_requestedDate = default(DateTime);
        private string m_userName = default(string);
        private bool m_isCustom = default(bool);
        private string m_fileFormat = default(string);
        private int m_reportType = default(int);
        private string m_reportName = default(string);
        /// <summary>
        /// Stored as a raw int with no enum attached here; this class reads only whether it is zero
        /// or not.
        /// </summary>
        private int m_exportingStatusId = default(int);
        #endregion

        #region Properties
        public byte[] DocumentData
        {
            get
            {
                return m_documentData;
            }
            set
            {
                // Compared by reference, so a fresh array with the same bytes still marks the
                // record dirty.
                if (m_documentData != value)
                    IsDirty = true;
                m_documentData = value;
            }
        }
        public string DocumentFilename
        {
            get
            {
                return m_documentFilename;
            }
            set
            {
                if (m_documentFilename != value)
                    IsDirty = true;
                m_documentFilename = value;
            }
        }
        public DateTime? ExportedDate
        {
            get
            {
                return m_exportedDate;
            }
            set
            {
                if (m_exportedDate != value)
                    IsDirty = true;
                m_exportedDate = value;
            }
        }
        public DateTime RequestedDate
        {
            get
            {
                return m_requestedDate;
            }
            set
            {
                if (m_requestedDate != value)
                    IsDirty = true;
                m_requestedDate = value;
            }
        }
        public override string TableName { get { return TABLE_NAME; } }
        public string UserName
        {
            get
            {
                return m_userName;
            }
            set
            {
                if (m_userName != value)
                    IsDirty = true;
                m_userName = value;
            }
        }
        public bool IsCustom
        {
            get
            {
                return m_isCustom;
            }
            set
            {
                if (m_isCustom != value)
                    IsDirty = true;
                m_isCustom = value;
            }
        }
        public string FileFormat
        {
            get
            {
                return m_fileFormat;
            }
            set
            {
                if (m_fileFormat != value)
                    IsDirty = true;
                m_fileFormat = value;
            }
        }

        public int ReportType
        {
            get
            {
                return m_reportType;
            }
            set
            {
                if (m_reportType != value)
                    IsDirty = true;
                m_reportType = value;
            }
        }

        public int ExportingStatusId
        {
            get
            {
                return m_exportingStatusId;
            }
            set
            {
                if (m_exportingStatusId != value)
                    IsDirty = true;
                m_exportingStatusId = value;

                // StatusText has no setter and is computed from this id, so its change notice has
                // to be raised here. The notice fires on every assignment, even when the value is
                // unchanged, and ExportingStatusId itself gets no notice.
                OnPropertyChanged(r => r.StatusText);
            }
        }
        #endregion

        #region BaseEntity overrides
        public override List<Security.ComplyValue> GetProperties()
        {
            return new List<Security.ComplyValue>()
            {
					new Security.ComplyValue("UserName", UserName),
                    new Security.ComplyValue("RequestedDate", RequestedDate),         
                    new Security.ComplyValue("ExportingStatusId", ExportingStatusId),         
                    new Security.ComplyValue("ExportedDate", ExportedDate),         
                    new Security.ComplyValue("IsCustom", IsCustom),  
                    new Security.ComplyValue("FileFormat", FileFormat),
                    new Security.ComplyValue("ReportName", ReportName),
                    new Security.ComplyValue("ReportType", ReportType),
					new Security.ComplyValue("DocumentFilename", DocumentFilename),
                    new Security.ComplyValue("DocumentData", DocumentData),
					new Security.ComplyValue("RowTime", RowTime)
            };
        }
        /// <summary>
        /// Same columns as GetProperties without DocumentData and RowTime, so short listings never
        /// carry the file bytes.
        /// </summary>
        public override List<Security.ComplyValue> GetShortListProperties()
        {
            return new List<Security.ComplyValue>()
            {
                    new Security.ComplyValue("UserName", UserName),
                    new Security.ComplyValue("RequestedDate", RequestedDate),         
                    new Security.ComplyValue("ExportingStatusId", ExportingStatusId),         
                    new Security.ComplyValue("ExportedDate", ExportedDate),         
                    new Security.ComplyValue("IsCustom", IsCustom),  
                    new Security.ComplyValue("FileFormat", FileFormat),
                    new Security.ComplyValue("ReportName", ReportName),
                    new Security.ComplyValue("ReportType", ReportType),
					new Security.ComplyValue("DocumentFilename", DocumentFilename)
            };
        }
        #endregion

        #region Methods
        
        /// <summary>
        /// For example, with IsCustom false, ReportName "Login Audit" and FileFormat "pdf", the
        /// base is each word passed through MiscFormatting.ToSentenceCase and joined without
        /// spaces. An underscore, the RequestedDate timestamp, a dot and the Extension of the
        /// matching Extensions entry follow. A FileFormat that is not a key in Extensions throws
        /// KeyNotFoundException.
        /// </summary>
        public string GetDocumentFilename()
        {
            return string.Format(EXPORT_DOCUMENT_UNIQUE_INTERNAL_NAME_FORMAT, GetBaseName(),  GetTimeForFileName(RequestedDate), Extension);
        }

        /// <summary>
        /// Custom reports ignore ReportName and always use the fixed base CustomReport. Non-custom
        /// reports need a non-null ReportName, or Split throws NullReferenceException.
        /// </summary>
        private string GetBaseName()
        {
            if (!IsCustom)
            {
                // Splits on single spaces, so a run of spaces yields empty pieces. Each piece goes
                // through MiscFormatting.ToSentenceCase, and the results are joined with no
                // separator.
                return string.Join("", ReportName.Split(" ".ToCharArray()).Select(s => MiscFormatting.ToSentenceCase(s)));
            }
            else
            {
                return "CustomReport";
            }
        }

        /// <summary>
        /// Static, so any date can be formatted exactly as it appears inside the generated file
        /// name.
        /// </summary>
        public static string GetTimeForFileName(DateTime date)
        {
            return date.ToString(EXPORTED_FILE_DATE_FORMAT);
        }
        #endregion

        public string ReportName
        {
            get
            {
                return m_reportName;
            }
            set
            {
                if (m_reportName != value)
                    IsDirty = true;
                m_reportName = value;
            }
        }

        public static string GetUsernameAsSubfolderName(string username)
        {
            return username.Replace("\\", ".");
        }

        public string StatusText
        {
            get
            {
                // Any nonzero status counts as Done; only 0, which is also the default, reads as
                // Pending.
                if (ExportingStatusId != 0)
                    return "Done";
                else
                    return "Pending";
            }
        }

        public string DocumentTypeIconResourcePath
        {
            // Uses the extension of the actual DocumentFilename, not FileFormat. Path.GetExtension
            // keeps the leading dot, which GetIconName trims. A name with no extension gives an
            // empty icon name, so the path ends at the folder. A null DocumentFilename makes
            // GetExtension return null, and the Trim call then throws.
            get { return @"Resources\Images\" + GetIconName(System.IO.Path.GetExtension(DocumentFilename)); }
        }

        /// <summary>
        /// Keys match case-insensitively under the invariant culture, so "pdf", "Pdf" and "PDF" all
        /// find the first entry. The second string of each entry uses the description|pattern form
        /// of a file-dialog filter. Any other FileFormat makes Extension and FileDialogFilter throw
        /// KeyNotFoundException, and a null FileFormat throws ArgumentNullException.
        /// </summary>
        public static Dictionary<string, ExportFormat> Extensions =
            new Dictionary<string, ExportFormat>(StringComparer.InvariantCultureIgnoreCase)
            {
                {"PDF", new ExportFormat("pdf", "Portable Document Format (PDF)|*.pdf")},
                {"WORD", new ExportFormat("doc", "Microsoft Word Document|*.doc")},
                {"Excel", new ExportFormat("xls", "Microsoft Excel document|*.xls")},
            };

        public string Extension
        {
            get { return Extensions[FileFormat].Extension; }
        }

        public string FileDialogFilter
        {
            get { return Extensions[FileFormat].FileDialogFilter; }
        }

        /// <summary>
        /// The icon is chosen from FileFormat, while DocumentTypeIconResourcePath derives it from
        /// the file name, so the two disagree if DocumentFilename carries a different extension.
        /// </summary>
        public string DocumentTypeIconName
        {
            get { return GetIconName(); }
        }

        public string GetIconName()
        {
            return GetIconName(Extension);
        }

        public static string GetIconName(string extension)
        {
            // Strips dots from both ends, so ".pdf" and "pdf" compare alike; the comparisons below
            // ignore case.
            extension = extension.Trim(".".ToCharArray());
            if (string.Compare(extension, "pdf", true) == 0)
                return "Pdf.png";
            else if (string.Compare(extension, "doc", true) == 0)
                return "Word.png";
            else if (string.Compare(extension, "xls", true) == 0)
                return "Excel.png";
            // Any extension other than the three known ones, including an empty one, maps to an
            // empty name instead of throwing.
            return string.Empty;
        }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate first means that a handler removed on another thread between
            // the null check and the call cannot cause a null invocation.
            var handler = PropertyChanged;
            if (null != handler)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Lets a caller name a property with a lambda such as r =&gt; r.StatusText; Meta.GetName
        /// turns it into the string that is passed on.
        /// </summary>
        protected void OnPropertyChanged(System.Linq.Expressions.Expression<Func<ExportedReportEntity, object>> expression)
        {
            OnPropertyChanged(Meta.GetName(expression));
        }
        #endregion
    }
}
