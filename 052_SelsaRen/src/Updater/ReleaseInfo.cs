using System;
using System.Xml.Serialization;

namespace SelsaRen.Updater
{
    #region Class
    /// <summary>
    /// Class contains release info
    /// </summary>
    public class ReleaseInfo
    {
        public string DownloadSizeInMb { get; set; }

        public string DownloadURL { get; set; }

        public string ProductName { get; set; }

        public DateTime PublishDate { get; set; }

        public string ReadmeURL { get; set; }

        public string ServerMessage { get; set; }

        /// <summary>
        /// Excluded from XML serialization and rebuilt from Version on every read. A null or blank
        /// Version gives null; any other text is parsed, so text that does not parse throws here.
        /// </summary>
        [XmlIgnore]
        public Version SystemVersion
        {
            get
            {
                //there are situations where no version is given
                //so avoid the error
                if (string.IsNullOrWhiteSpace(Version))
                    return null;
                else
                    return new Version(Version);
            }
        }

        public string Version { get; set; }
    }
    #endregion Class
}
