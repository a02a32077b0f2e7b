/*
 * Plain holders for a solution, with its name, path, configuration entries and projects, and for
 * each project's identifier, name, path and type, all kept as strings.
 */
using System.Collections.Generic;

namespace SelsaRen.Common.SsisLoader.MetadataModels
{
    public class SsisSolutionMetadata
    {
        /// <summary>
        /// Both lists start out empty rather than null, so callers can add entries or enumerate
        /// them without null checks.
        /// </summary>
        public SsisSolutionMetadata()
        {
            Configuration = new List<SsisSolutionConfigurationMetadata>();
            Projects = new List<SsisSolutionProjectMetadata>();
        }

        public List<SsisSolutionConfigurationMetadata> Configuration { get; set; }

        public string Name { get; set; }

        public string Path { get; set; }

        public List<SsisSolutionProjectMetadata> Projects { get; set; }
    }

    public class SsisSolutionProjectMetadata
    {
        public string Guid { get; set; }

        public string Name { get; set; }

        public string Path { get; set; }

        public string Type { get; set; }
    }
}
