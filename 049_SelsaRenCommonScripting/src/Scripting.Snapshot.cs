using System;
using System.Globalization;
using System.IO;
using System.Xml;

namespace SelsaRen.Common.Scripting
{
    public partial class Scripting
    {
        /// <summary>
        /// Writes the model to a snapshot stream in its XML form.
        /// </summary>
        public void CreateSnapshot2(Stream stream)
        {
            AsXml.Save(stream);
        }

        /// <summary>
        /// Reads the model from a snapshot stream written by CreateSnapshot2.
        /// </summary>
        public bool LoadSnapshot(Stream stream)
        {
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            document.Load(stream);
            AsXml = document;
            return true;
        }

        /// <summary>
        /// Reads the model from a snapshot file written by CreateSnapshot2.
        /// </summary>
        public bool LoadSnapshot3(string fileName)
        {
            using (FileStream stream = File.OpenRead(fileName))
                return LoadSnapshot(stream);
        }

        /// <summary>
        /// Reads the server and database a snapshot file was made from (its database element) without loading its objects;
        /// the dates are the file's.
        /// </summary>
        public static SnapshotInfo GetSnapshotInfo(string fileName)
        {
            string serverName = null, databaseName = null;
            int serverVersion = 0, databaseVersion = 0;
            using (XmlReader reader = XmlReader.Create(fileName, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
            {
                if (reader.MoveToContent() != XmlNodeType.Element || reader.Name != "Scripting")
                    throw new FormatException("The document is not a scripting snapshot.");
                if (reader.ReadToDescendant("database"))
                {
                    serverName = reader.GetAttribute("servername");
                    databaseName = reader.GetAttribute("dbname");
                    int.TryParse(reader.GetAttribute("serverversion"), NumberStyles.Integer, CultureInfo.InvariantCulture, out serverVersion);
                    int.TryParse(reader.GetAttribute("dbversion"), NumberStyles.Integer, CultureInfo.InvariantCulture, out databaseVersion);
                }
            }
            return new SnapshotInfo(serverName, serverVersion, databaseName, databaseVersion,
                File.GetCreationTime(fileName), File.GetLastWriteTime(fileName));
        }
    }
}
