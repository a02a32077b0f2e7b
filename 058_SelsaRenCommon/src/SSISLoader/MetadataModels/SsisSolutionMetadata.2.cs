/*
 * Holds a parsed solution's name, path, configurations and projects. The constructor creates both
 * lists empty, so the solution loader can add to them directly.
 */
using System.Collections.Generic;

namespace SelsaRen.Common.SsisLoader.MetadataModels {
    public class SsisSolutionMetadata {
        public string Name { get; set; }
        public string Path { get; set; }
        public List<SsisSolutionConfigurationMetadata> Configuration { get; set; }
        public List<SsisSolutionProjectMetadata> Projects { get; set; }

        public SsisSolutionMetadata() {
            Configuration = new List<SsisSolutionConfigurationMetadata>();
            Projects = new List<SsisSolutionProjectMetadata>();
        }
    }
}
