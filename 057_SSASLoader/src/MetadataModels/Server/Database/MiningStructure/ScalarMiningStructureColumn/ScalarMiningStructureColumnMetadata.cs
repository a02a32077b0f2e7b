/*
 * Extends the base mining structure column with scalar settings: content, data type, key flag,
 * discretization method and bucket count, distribution and description. It also holds the data
 * item used as the name column and a link to the owning database.
 */
using SSASLoader.MetadataModels.Server.Database.MiningStructure;
using SSASLoader.MetadataModels.Server.Database.Cube.MeasureGroup.RegularMeasureGroupDimension.MeasureGroupAttribute.DataItem;

namespace SSASLoader.MetadataModels.Server.Database.MiningStructure.ScalarMiningStructureColumn
{
    public class ScalarMiningStructureColumnMetadata : MiningStructureColumnMetadata
    {
        public string Content { get; set; }

        public string Description { get; set; }

        public int DiscretizationBucketCount { get; set; }

        public string DiscretizationMethod { get; set; }

        public string Distribution { get; set; }

        public bool IsKey { get; set; }

        public DataItemMetadata NameColumn { get; set; }
        
        public DatabaseMetadata ParentDatabase { get; set; }

        public string Type { get; set; }
    }
}
