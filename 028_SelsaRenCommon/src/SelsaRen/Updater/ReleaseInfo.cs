using System;
using System.Xml.Serialization;

namespace SelsaRen.Updater
{
    public class ReleaseInfo
    {
        #region "PROPERTIES"

        /// <summary>
        ///     Size of release file to be downloaded in Megabytes
        /// </summary>
        public string DownloadSizeInMb { get; set; }

        /// <summary>
        ///     Url to download release file
        /// </summary>
        public string DownloadURL { get; set; }

        /// <summary>
        ///     Release product name
        /// </summary>
        public string ProductName { get; set; }

        /// <summary>
        ///     Date when release was published
        /// </summary>
        public DateTime PublishDate { get; set; }

        /// <summary>
        ///     Url to release readme file
        /// </summary>
        public string ReadmeURL { get; set; }

        /// <summary>
        ///     A message that could be sent from the update server
        /// </summary>
        public string ServerMessage { get; set; }

        /// <summary>
        ///     Release version as System.Version object
        /// </summary>
        [XmlIgnore]
        public Version SystemVersion
        {
            get
            {
                if (string.IsNullOrEmpty(Version)
                    || Version == "")
                    return null;
                return new Version(Version);
            }
        }

        /// <summary>
        ///     Release version
        /// </summary>
        public string Version { get; set; }

        #endregion

        #region "CONSTRUCTOR"

        public ReleaseInfo()
        {
        }

        #endregion
    }
}
