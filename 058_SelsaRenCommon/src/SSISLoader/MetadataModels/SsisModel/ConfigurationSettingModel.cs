/*
 * Maps one ConfigurationSetting element holding an Id, a Name and a Value typed as object, and
 * declares the xsi and xsd prefixes for serialization.
 */
using System.Xml.Serialization;

namespace SelsaRen.Common.SsisLoader.MetadataModels.SsisModel {
    public class ConfigurationSettingModel {
        public ConfigurationSettingModel() {
            Xmlns.Add("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            Xmlns.Add("xsd", "http://www.w3.org/2001/XMLSchema");
        }

        [XmlElement("Id")]
        public string Id { get; set; }

        [XmlElement("Name")]
        public string Name { get; set; }

        [XmlElement("Value")]
        public object Value { get; set; }

        /// <summary>
        /// Prefixes added in the constructor are written on this element when it is serialized.
        /// </summary>
        [XmlNamespaceDeclarations]
        public XmlSerializerNamespaces Xmlns = new XmlSerializerNamespaces();
    }
}
