using System;
using System.Xml.Serialization;

namespace SelsaRen.SourceControl.Domain.Options.ConvertOldOptions.OldOptions
{
    /// <summary>
    /// Type for pairing database object type and FileName template, used instead of Dictionary to ensure easier work with XML
    /// </summary>
    [Serializable]
    public class DbTypeToFileNameMapItem
    {
        [XmlAttribute]
        public string FileName { get; set; } = "{schema}.{object name}";

        [XmlAttribute]
        public string Folder { get; set; }

        [XmlAttribute]
        public bool IsIncluded { get; set; } = true;

        [XmlAttribute]
        public string Type { get; set; }

        internal void CopyTo(DbTypeToFileNameMapItem anotherItem)
        {
            if (!anotherItem.Type.Equals(Type))
                throw new ArgumentException();

            anotherItem.FileName = FileName;
            anotherItem.Folder = Folder;
            anotherItem.IsIncluded = IsIncluded;
        }
    }
}
