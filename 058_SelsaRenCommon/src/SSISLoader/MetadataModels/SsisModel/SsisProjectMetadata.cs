/*
 * Root model for a project file whose root element is Project; the project loader fills it with
 * XmlSerializer. Most members map to unqualified child elements. Deployment content and
 * Configurations are nested through the other models, and the constructor declares the xsi and xsd
 * prefixes.
 */
using SelsaRen.Common.SsisLoader.MetadataModels.SsisModel.DeploymentModel;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SelsaRen.Common.SsisLoader.MetadataModels.SsisModel {
    [XmlRoot("Project")]
    public class SsisProjectMetadata {
        /// <summary>
        /// Namespace URIs bound to the xsi and xsd prefixes in the constructor.
        /// </summary>
        public const string Xsi = "http://www.w3.org/2001/XMLSchema-instance";
        public const string Xsd = "http://www.w3.org/2001/XMLSchema";

        public SsisProjectMetadata() {
            Xmlns.Add("xsi", Xsi);
            Xmlns.Add("xsd", Xsd);
        }

        [XmlElement("DeploymentModel")]
        public string DeploymentModel { get; set; }

        [XmlElement("ProductVersion")]
        public string ProductVersion { get; set; }

        [XmlElement("SchemaVersion")]
        public string SchemaVersion { get; set; }

        [XmlElement("State")]
        public string State { get; set; }

        [XmlElement("Database")]
        public DatabaseModel Database { get; set; }

        [XmlElement("DataSources")]
        public string DataSources { get; set; }

        /// <summary>
        /// Reuses DatabaseModel, so only the Name and FullPath children of DataSourceViews are
        /// read.
        /// </summary>
        [XmlElement("DataSourceViews")]
        public DatabaseModel DataSourceViews { get; set; }

        [XmlElement("DeploymentModelSpecificContent")]
        public DeploymentModelSpecificContent DeploymentModelSpecificContent { get; set; }

        [XmlElement("ExecutableTemplates")]
        public string ExecutableTemplates { get; set; }

        /// <summary>
        /// XmlIgnore overrides the element mapping, so Miscellaneous is skipped when reading and
        /// writing.
        /// </summary>
        [XmlElement("Miscellaneous")]
        [XmlIgnore]
        public string Miscellaneous { get; set; }

        [XmlArray("Configurations")]
        [XmlArrayItem("Configuration")]
        public List<ConfigurationModel> Configurations { get; set; }

        /// <summary>
        /// Carries the xsi and xsd prefixes onto the serialized root element.
        /// </summary>
        [XmlNamespaceDeclarations]
        public XmlSerializerNamespaces Xmlns = new XmlSerializerNamespaces();

        /// <summary>
        /// Path and Name have no attributes, so they map by default to Path and Name elements;
        /// after deserializing, the loader overwrites both with the file path and file name.
        /// </summary>
        public string Path { get; set; }
        public string Name { get; set; }
    }
}
