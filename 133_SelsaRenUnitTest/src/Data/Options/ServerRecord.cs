using System.Xml.Serialization;

namespace SelsaRen.UnitTest.Data.Options
{
    /// <summary>
    /// Server record.
    /// </summary>
    [XmlRoot(ElementName = "Server", IsNullable = false)]
    public class ServerRecord
    {
        /// <summary>
        /// Gets or sets server name.
        /// </summary>
        [XmlAttribute("Name")]
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets connection string.
        /// </summary>
        [XmlElement("ConnectionString")]
        public string ConnectionString { get; set; }
        /// <summary>
        /// Gets or sets database names.
        /// </summary>
        [XmlArray("Databases")]
        [XmlArrayItem("Database")]
        public string[] Databases { get; set; }
    }
}
