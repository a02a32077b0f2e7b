/*
 * Holds a mining model's folding settings: fold count, fold index, maximum cases and the target
 * attribute.
 */
namespace SSASLoader.MetadataModels.Server.Database.MiningStructure.MiningModel
{
    public class FoldingParametersMetadata
    {
        public int FoldCount { get; set; }

        public int FoldIndex { get; set; }

        public long FoldMaxCases { get; set; }

        public string FoldTargetAttribute { get; set; }
    }
}
