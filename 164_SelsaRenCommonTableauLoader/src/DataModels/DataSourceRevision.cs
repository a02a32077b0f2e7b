using System;

namespace SelsaRen.Common.TableauLoader.DataModels
{
    /// <summary>
    /// DataSource Revision data model
    /// </summary>
    public class DataSourceRevision
    {
        private string m_publishedAt;

        /// <summary>
        /// Get or set is datasource revision current ("true"/"false")
        /// </summary>
        public string Current { get; set; }

        /// <summary>
        /// Get or set is datasource revision deleted ("true"/"false")
        /// </summary>
        public string Deleted { get; set; }

        /// <summary>
        /// Get or set Revision display name
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Get or set DataSource revision publication date
        /// </summary>
        public string PublishedAt
        {
            get
            {
                return m_publishedAt;
            }
            // The setter both parses and reformats, so reading the property back never returns the
            // original server string.
            set
            {
                // The US culture is passed to parsing and formatting directly, so the
                // thread culture stays as it is.
                System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("en-US");
                // The format must match exactly; null or other layouts throw, and the trailing "Z"
                // is matched literally with no UTC conversion.
                DateTime date = DateTime.ParseExact(value, "yyyy-MM-ddTHH:mm:ssZ", ci);
                // Example: "2020-11-30T00:15:00Z" is stored as "Nov 30, 2020, 12:15 AM".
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
