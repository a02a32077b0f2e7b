/*
 * Serializes a one-file update manifest. CreateManifest fills a fresh instance with the trimmed
 * version, the download base URL and a single file entry whose local and remote names match. It
 * then writes the instance with XmlSerializer to the caller's writer, under a ManifestDetails
 * root.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace SelsaRen.Updater.Web.Classes
{
    [Serializable]
    [XmlRoot("ManifestDetails")]
    public class ManifestGenerator
    {
        #region Types

        [Serializable]
        public class ManifestFile
        {
            #region Constructor

            /// <summary>
            /// Both names start out equal, and the entry is written as a File element with Name and
            /// RemoteName attributes.
            /// </summary>
            public ManifestFile(string name)
            {
                Name = name;
                RemoteName = name;
            }

            private ManifestFile()
            {
            }

            #endregion Constructor

            #region Properties

            [XmlAttribute("Name")]
            public string Name { get; set; }

            [XmlAttribute("RemoteName")]
            public string RemoteName { get; set; }

            #endregion Properties
        }

        #endregion Types

        #region Properties

        [XmlArray("InstallerFiles")]
        [XmlArrayItem("File", typeof(ManifestFile))]
        public List<ManifestFile> InstallerFilesList { get; private set; } = new List<ManifestFile>();

        public string AvailableVersion { get; set; }

        public string FileDownLoadURL { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// The writer is neither flushed nor closed here, because the caller owns it. A null
        /// version throws at Trim before anything is written.
        /// </summary>
        public static void CreateManifest(TextWriter writer,string version, string baseUrl, string filename)
        {
            ManifestGenerator generator = new ManifestGenerator();
            generator.AvailableVersion = version.Trim();
            generator.FileDownLoadURL = baseUrl;
            generator.InstallerFilesList.Add(new ManifestFile(filename));
            XmlSerializer serializer = new XmlSerializer(typeof(ManifestGenerator));
            serializer.Serialize(writer, generator);
        }

        private ManifestGenerator()
        {
        }

        #endregion Methods
    }
}
