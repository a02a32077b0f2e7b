/*
 * Plain project summary holding deployment model, product version and schema version strings.
 */
namespace SelsaRen.Common.SsisLoader.MetadataModels {
    public class SsisProjectMetadata {
        public string DeploymentModel { get; set; }
        public string ProductVersion { get; set; }
        public string SchemaVersion { get; set; }
    }
}
