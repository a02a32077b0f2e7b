using SSASLoader.MetadataModels.Server.Database.Cube.CubeDimension;
using SSASLoader.MetadataEnums;
using SSASLoader.MetadataModels.Server;
using SSASLoader.MetadataModels.Server.Database;
using SSASLoader.MetadataModels.Server.Database.Cube.MeasureGroup.RegularMeasureGroupDimension.MeasureGroupAttribute;
using System;
using System.Collections.Generic;

namespace SSASLoader.MetadataModels.Server.Database.Cube.MeasureGroup.RegularMeasureGroupDimension
{
    public class RegularMeasureGroupDimensionMetadata
    {
        public CubeDimensionMetadata Dimension { get; set; }

        public List<MeasureGroupAttributeMetadata> Attributes { get; set; }

        public CardinalityMetadata Cardinality { get; set; }

        public string CubeDimensionId { get; set; }
    }
}
