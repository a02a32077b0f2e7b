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
    }
}
