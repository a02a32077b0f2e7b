using System;
using System.Globalization;

namespace SelsaRen.Common.TableauLoader.DataModels
{
    /// <summary>
    /// Workbook Revision data model
    /// </summary>
    public class WorkbookRevision
    {
        private string m_publishedAt;

        /// <summary>
        /// Get or set is workbook revision current ("true"/"false")
        /// </summary>
        public string Current { get; set; }

        /// <summary>
        /// Get or set is workbook revision deleted ("true"/"false")
        /// </summary>
        public string Deleted { get; set; }

        /// <summary>
        /// Get or set Revision display name
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Get or set Workbook revision publication date
        /// </summary>
        public string PublishedAt
        {
            // Holds the already formatted text, not the raw server timestamp.
            get
            {
                return m_publishedAt;
            }
            set
            {
                // The US culture is passed to parsing and formatting directly, so the
                // thread culture stays as it is.
                CultureInfo ci = new CultureInfo("en-US");
                // Throws FormatException on input that does not match exactly, and
                // ArgumentNullException on null; "Z" is literal, so the time is not converted.
                DateTime date = DateTime.ParseExact(value, "yyyy-MM-ddTHH:mm:ssZ", ci);
                // Example: "2019-03-05T14:07:00Z" becomes "Mar 05, 2019, 2:07 PM".
                this.m_publishedAt = date.ToString("MMM dd, yyyy, h:mm tt", ci);
            }
        }

        /// <summary>
        /// Get or set Revision number
        /// </summary>
        public string RevisionNumber { get; set; }

        /// <summary>
        /// Get or set Revision file size in bytes
        /// </summary>
        public string SizeInBytes { get; set; }

        /// <summary>
        /// Get or set Revision User Id
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// Get or set Revision User name
        /// </summary>
        public string Username { get; set; }
    }
}
