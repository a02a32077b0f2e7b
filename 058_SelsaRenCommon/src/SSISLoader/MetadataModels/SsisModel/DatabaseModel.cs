/*
 * Maps a Name and FullPath pair, used for both Database and DataSourceViews.
 */
using System.Xml.Serialization;

namespace SelsaRen.Common.SsisLoader.MetadataModels.SsisModel {
    public class DatabaseModel {
        [XmlElement("Name")]
        public string Name { get; set; }

        [XmlElement("FullPath")]
        public string FullPath { get; set; }
    }
}
