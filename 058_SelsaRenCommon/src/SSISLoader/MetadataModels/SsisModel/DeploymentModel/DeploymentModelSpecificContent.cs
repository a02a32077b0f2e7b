/*
 * Wraps the unqualified Manifest element under a project's DeploymentModelSpecificContent.
 */
using System.Xml.Serialization;

namespace SelsaRen.Common.SsisLoader.MetadataModels.SsisModel.DeploymentModel {
    public class DeploymentModelSpecificContent {
        [XmlElement("Manifest")]
        public ManifestModel Manifest { get; set; }
    }
}
