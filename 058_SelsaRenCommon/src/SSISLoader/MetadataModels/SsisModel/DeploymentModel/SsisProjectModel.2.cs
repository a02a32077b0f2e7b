/*
 * Maps the manifest's Project element in the SSIS namespace, with a ProtectionLevel attribute and
 * lists of Property and Package elements. When the object is serialized, the constructor's
 * declaration writes the SSIS prefix for that namespace.
 */
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace SelsaRen.Common.SsisLoader.MetadataModels.SsisModel.DeploymentModel {
    public class SsisProjectModel {
        /// <summary>
        /// Every SSIS-qualified element and attribute in the deployment models refers to this
        /// constant, so it must match the namespace in the files being read.
        /// </summary>
        public const string SsisNamespace = "www.microsoft.com/SqlServer/SSIS";

        public SsisProjectModel() {
            Xmlns.Add("SSIS", SsisNamespace);
        }

        [XmlAttribute("ProtectionLevel", Form = XmlSchemaForm.Qualified, Namespace = SsisProjectModel.SsisNamespace)]
        public string ProtectionLevel { get; set; }

        [XmlArray("Properties", Namespace = SsisProjectModel.SsisNamespace)]
        [XmlArrayItem("Property", Namespace = SsisProjectModel.SsisNamespace)]
        public List<SsisPropertyModel> Properties { get; set; }

        [XmlArray("Packages", Namespace = SsisProjectModel.SsisNamespace)]
        [XmlArrayItem("Package", Namespace = SsisProjectModel.SsisNamespace)]
        public List<SsisPackageModel> Packages { get; set; }

        /// <summary>
        /// XmlIgnore overrides the XmlElement mapping, so ConnectionManagers and DeploymentInfo are
        /// neither read nor written by the serializer.
        /// </summary>
        [XmlElement("ConnectionManagers", Namespace = SsisProjectModel.SsisNamespace)]
        [XmlIgnore]
        public string ConnectionManagers { get; set; }

        [XmlElement("DeploymentInfo", Namespace = SsisProjectModel.SsisNamespace)]
        [XmlIgnore]
        public DeploymentInfoModel DeploymentInfo { get; set; }

        /// <summary>
        /// Carries the SSIS prefix added in the constructor onto the serialized element.
        /// </summary>
        [XmlNamespaceDeclarations]
        public XmlSerializerNamespaces Xmlns = new XmlSerializerNamespaces();
    }
}
