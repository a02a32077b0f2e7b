/*
 * Maps a DeploymentInfo element in the SSIS namespace: project connection parameters kept as a
 * string, plus one PackageInfo child.
 */
using System.Xml.Serialization;

namespace SelsaRen.Common.SsisLoader.MetadataModels.SsisModel.DeploymentModel {
    public class DeploymentInfoModel {
        [XmlElement("ProjectConnectionParameters", Namespace = SsisProjectModel.SsisNamespace)]
        public string ProjectConnectionParameters { get; set; }

        [XmlElement("PackageInfo", Namespace = SsisProjectModel.SsisNamespace)]
        public PackageInfoModel PackageInfo { get; set; }
    }
}
