/*
 * Maps a manifest's SSIS-qualified Project child to the deployment project model.
 */
using System.Xml.Serialization;

namespace SelsaRen.Common.SsisLoader.MetadataModels.SsisModel.DeploymentModel {
    public class ManifestModel {
        [XmlElement("Project", Namespace = SsisProjectModel.SsisNamespace)]
        public SsisProjectModel Project { get; set; }
    }
}
