/*
 * Maps a PackageInfo element to its single PackageMetaData child in the SSIS namespace.
 */
using System.Xml.Serialization;

namespace SelsaRen.Common.SsisLoader.MetadataModels.SsisModel.DeploymentModel {
    public class PackageInfoModel {
        [XmlElement("PackageMetaData", Namespace = SsisProjectModel.SsisNamespace)]
        public PackageMetaDataModel PackageMetaData { get; set; }

    }
}
