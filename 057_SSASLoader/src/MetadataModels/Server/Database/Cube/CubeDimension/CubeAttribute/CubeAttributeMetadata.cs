/*
 * Holds an attribute as it appears inside a cube dimension. It links to the underlying dimension
 * attribute and keeps back references to its cube dimension, cube and database.
 */
using SSASLoader.MetadataEnums;
using SSASLoader.MetadataModels.Server.Database.Dimension.DimensionAttribute;

namespace SSASLoader.MetadataModels.Server.Database.Cube.CubeDimension.CubeAttribute
{
    public class CubeAttributeMetadata
    {
        public AggregationUsageMetadata AggregationUsage { get; set; }
        public DimensionAttributeMetadata Attribute { get; set; }
        public bool AttributeHierarchyEnabled { get; set; }
        public OptimizationTypeMetadata AttributeHierarchyOptimizedState { get; set; }
        public bool AttributeHierarchyVisible { get; set; }
        /// <summary>
        /// In the TMSL mapping this is set to the tabular column name.
        /// </summary>
        public string AttributeId { get; set; }
        public CubeDimensionMetadata Parent { get; set; }
        public CubeMetadata ParentCube { get; set; }
        public DatabaseMetadata ParentDatabase { get; set; }
    }
}
