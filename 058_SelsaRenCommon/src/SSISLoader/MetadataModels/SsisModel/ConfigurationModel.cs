/*
 * Maps a project Configuration element to its Name and Options child.
 */
using System.Xml.Serialization;

namespace SelsaRen.Common.SsisLoader.MetadataModels.SsisModel {
    public class ConfigurationModel {
        [XmlElement("Name")]
        public string Name { get; set; }

        [XmlElement("Options")]
        public OptionModel Options { get; set; }
    }
}
