/*
 * Plain holder for one solution configuration entry: its configuration name, platform name and
 * full name, each kept as text.
 */
namespace SelsaRen.Common.SsisLoader.MetadataModels
{
    public class SsisSolutionConfigurationMetadata
    {
        public string ConfigurationName
        {
            get;
            set;
        }

        public string FullName
        {
            get;
            set;
        }

        public string PlatformName
        {
            get;
            set;
        }
    }
}
