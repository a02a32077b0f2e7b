using System;
using System.Xml.Serialization;

namespace SelsaRen.Search
{

    /// <summary>
    /// Public search options persisted as XML.
    /// </summary>
    [Serializable]
    [XmlRootAttribute(ElementName = "SearchOptionsPublic", IsNullable = false)]
    public class SearchOptionsPublic
    {
        /// <summary>
        /// Without a stored value, updates are checked at startup.
        /// </summary>
        private bool m_checkForUpdatesAtStartup = true;

        public bool CheckForUpdatesAtStartup
        {
            get { return m_checkForUpdatesAtStartup; }
            set { m_checkForUpdatesAtStartup = value; }
        }

        /// <summary>
        /// Whether the SSMS add-in names new query windows after their first statement (no screen sets it; off until
        /// the options file says otherwise).
        /// </summary>
        public bool AutomaticRenameEnabled { get; set; }

        public SearchOptionsPublic()
        {
        }
    }
}
