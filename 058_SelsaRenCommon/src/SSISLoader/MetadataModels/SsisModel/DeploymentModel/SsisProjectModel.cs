/*
 * XML binding for a project manifest root, holding the package list, project properties and the
 * protection level attribute. The SSIS prefix declared in the constructor makes serialized output
 * use that prefix for the namespace.
 */
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace SelsaRen.Common.SsisLoader.MetadataModels.SsisModel.DeploymentModel
{
    public class SsisProjectModel
    {
        public SsisProjectModel()
        {
            // Runs for every new instance, so each serialized project declares the SSIS prefix.
            Xmlns.Add("SSIS", SsisNamespace);
        }

        public const string SsisNamespace = "www.microsoft.com/SqlServer/SSIS";

        /// <summary>
        /// XmlIgnore takes precedence, so ConnectionManagers and DeploymentInfo are neither read
        /// nor written by the serializer.
        /// </summary>
        [XmlElement("ConnectionManagers", Namespace = SsisNamespace)]
        [XmlIgnore]
        public string ConnectionManagers { get; set; }

        [XmlElement("DeploymentInfo", Namespace = SsisNamespace)]
        [XmlIgnore]
        public DeploymentInfoModel DeploymentInfo { get; set; }

        [XmlArray("Packages", Namespace = SsisNamespace)]
        [XmlArrayItem("Package", Namespace = SsisNamespace)]
        public List<SsisPackageModel> Packages { get; set; }

        [XmlArray("Properties", Namespace = SsisNamespace)]
        [XmlArrayItem("Property", Namespace = SsisNamespace)]
        public List<SsisPropertyModel> Properties { get; set; }

        /// <summary>
        /// Kept as raw text; PackageProtectionHelper turns names like "DontSaveSensitive" into enum
        /// values.
        /// </summary>
        [XmlAttribute("ProtectionLevel", Form = XmlSchemaForm.Qualified, Namespace = SsisNamespace)]
        public string ProtectionLevel { get; set; }

        [XmlNamespaceDeclarations]
        public XmlSerializerNamespaces Xmlns = new XmlSerializerNamespaces();
    }
}
