/*
 * Holds one solution project's name, combined path, GUID and project type as strings.
 */
namespace SelsaRen.Common.SsisLoader.MetadataModels {
    public class SsisSolutionProjectMetadata {
        public string  Name { get; set; }
        public string  Path { get; set; }
        public string Guid { get; set; }
        public string Type { get; set; }
    }
}
