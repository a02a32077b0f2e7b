/*
 * Maps a project XML document whose root is Project onto objects that XmlSerializer can read and
 * write. SsisProjectMetadata holds the top-level elements. Its Configurations list holds
 * ConfigurationModel entries, and each entry's Options carry an OptionModel with a list of
 * ConfigurationSettingModel items. DeploymentModelSpecificContent leads through a Manifest to a
 * Project element in a separate XML namespace. Most leaf elements are plain strings.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SelsaRen.Common.SsisLoader.MetadataModels.SsisModel
{
    /// <summary>
    /// Shares its name with SelsaRen.Common.SsisLoader.MetadataModels.SsisProjectMetadata, and only
    /// the SsisModel namespace keeps the two apart, so using directives decide which class a file
    /// gets.
    /// </summary>
    [XmlRoot("Project")]
    public class SsisProjectMetadata
    {
        public const string Xsd = "http://www.w3.org/2001/XMLSchema";

        public const string Xsi = "http://www.w3.org/2001/XMLSchema-instance";
        /// <summary>
        /// The constructor fills this with xsi and xsd prefixes, and the serializer writes them as
        /// namespace declarations on the Project root element when it serializes.
        /// </summary>
        [XmlNamespaceDeclarations]
        public XmlSerializerNamespaces Xmlns = new XmlSerializerNamespaces();

        public SsisProjectMetadata()
        {
            Xmlns.Add("xsi", Xsi);
            Xmlns.Add("xsd", Xsd);
        }

        /// <summary>
        /// XmlArray together with XmlArrayItem maps a Configurations wrapper element whose child
        /// elements are each named Configuration.
        /// </summary>
        [XmlArray("Configurations")]
        [XmlArrayItem("Configuration")]
        public List<ConfigurationModel> Configurations { get; set; }

        [XmlElement("SchemaVersion")]
        public string SchemaVersion { get; set; }

        [XmlElement("State")]
        public string State { get; set; }

        [XmlElement("Database")]
        public DatabaseModel Database { get; set; }

        [XmlElement("DataSources")]
        public string DataSources { get; set; }

        [XmlElement("DataSourceViews")]
        public DatabaseModel DataSourceViews { get; set; }

        [XmlElement("DeploymentModel")]
        public string DeploymentModel { get; set; }

        [XmlElement("DeploymentModelSpecificContent")]
        public DeploymentModel.DeploymentModelSpecificContent DeploymentModelSpecificContent { get; set; }

        [XmlElement("ExecutableTemplates")]
        public string ExecutableTemplates { get; set; }

        /// <summary>
        /// XmlIgnore makes the serializer skip this property in both directions, so Miscellaneous
        /// is neither read nor written despite its XmlElement name.
        /// </summary>
        [XmlElement("Miscellaneous")]
        [XmlIgnore]
        public string Miscellaneous { get; set; }

        /// <summary>
        /// Even without attributes, these public read/write properties still serialize, as elements
        /// named Name and Path.
        /// </summary>
        public string Name { get; set; }
        public string Path { get; set; }

        [XmlElement("ProductVersion")]
        public string ProductVersion { get; set; }
    }

    public class ConfigurationModel
    {
        [XmlElement("Name")]
        public string Name { get; set; }

        [XmlElement("Options")]
        public OptionModel Options { get; set; }
    }

    public class ConfigurationSettingModel
    {
        /// <summary>
        /// Declares the xsi and xsd prefixes so that the xsi:type attribute, which the serializer
        /// writes for the object-typed Value, uses those prefixes.
        /// </summary>
        [XmlNamespaceDeclarations]
        public XmlSerializerNamespaces Xmlns = new XmlSerializerNamespaces();

        public ConfigurationSettingModel()
        {
            Xmlns.Add("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            Xmlns.Add("xsd", "http://www.w3.org/2001/XMLSchema");
        }

        [XmlElement("Id")]
        public string Id { get; set; }

        [XmlElement("Name")]
        public string Name { get; set; }

        [XmlElement("Value")]
        public object Value { get; set; }
    }

    public class DatabaseModel
    {
        [XmlElement("Name")]
        public string Name { get; set; }

        [XmlElement("FullPath")]
        public string FullPath { get; set; }
    }

    public class OptionModel
    {
        /// <summary>
        /// Read from a ParameterConfigurationValues wrapper element, and each of its
        /// ConfigurationSetting children becomes one list item.
        /// </summary>
        [XmlArray("ParameterConfigurationValues")]
        [XmlArrayItem("ConfigurationSetting")]
        public List<ConfigurationSettingModel> ConfigurationSettings { get; set; }

        [XmlElement("OutputPath")]
        public string OutputPath { get; set; }

        [XmlElement("ConnectionMappings")]
        public string ConnectionMappings { get; set; }

        [XmlElement("ConnectionProviderMappings")]
        public string ConnectionProviderMappings { get; set; }

        [XmlElement("ConnectionSecurityMappings")]
        public string ConnectionSecurityMappings { get; set; }

        [XmlElement("DatabaseStorageLocations")]
        public string DatabaseStorageLocations { get; set; }
    }
}

namespace SelsaRen.Common.SsisLoader.MetadataModels.SsisModel.DeploymentModel
{
    public class ManifestModel
    {
        /// <summary>
        /// The Namespace string must match the element's namespace exactly. If it does not, the
        /// serializer does not bind the element and Project stays null.
        /// </summary>
        [XmlElement("Project", Namespace = "www.microsoft.com/SqlServer/SSIS")]
        public SsisProjectModel Project { get; set; }
    }

    public class PackageInfoModel
    {
        [XmlElement("PackageMetaData", Namespace = "www.microsoft.com/SqlServer/SSIS")]
        public PackageMetaDataModel PackageMetaData { get; set; }
    }

    /// <summary>
    /// Reached from SsisProjectMetadata.DeploymentModelSpecificContent. Its Manifest element has no
    /// namespace of its own here, while the Project element inside it does.
    /// </summary>
    public class DeploymentModelSpecificContent
    {
        [XmlElement("Manifest")]
        public ManifestModel Manifest { get; set; }
    }

    public class DeploymentInfoModel
    {
        /// <summary>
        /// Kept as a string, so only the text of this element is captured.
        /// </summary>
        [XmlElement("ProjectConnectionParameters", Namespace = "www.microsoft.com/SqlServer/SSIS")]
        public string ProjectConnectionParameters { get; set; }

        [XmlElement("PackageInfo", Namespace = "www.microsoft.com/SqlServer/SSIS")]
        public PackageInfoModel PackageInfo { get; set; }
    }
}
