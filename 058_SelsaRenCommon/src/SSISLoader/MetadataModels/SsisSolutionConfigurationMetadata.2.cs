/*
 * Holds one solution configuration's name, full name and platform, as the solution loader reads
 * them.
 */
namespace SelsaRen.Common.SsisLoader.MetadataModels {
    public class SsisSolutionConfigurationMetadata {
        public string ConfigurationName { get; set; }
        public string FullName { get; set; }
        public string PlatformName { get; set; }
    }
}
