using SSASLoader.MetadataModels.Server.Database.Cube.CubeDimension;
using SSASLoader.MetadataEnums;
using SSASLoader.MetadataModels.Server;
using SSASLoader.MetadataModels.Server.Database;
using SSASLoader.MetadataModels.Server.Database.Dimension;
using SSASLoader.MetadataModels.Server.Database.Cube.Perspective.PerspectiveDimension.PerspectiveAttribute;
using SSASLoader.MetadataModels.Server.Database.Cube.Perspective.PerspectiveDimension.PerspectiveHierarchy;
using System;
using System.Collections.Generic;

namespace SSASLoader.MetadataModels.Server.Database.Cube.Perspective.PerspectiveDimension
{
    public class PerspectiveDimensionMetadata
    {
        public CubeDimensionMetadata CubeDimension { get; set; }

        /// <summary>The database dimension the perspective's cube dimension is based on.</summary>
        public DimensionMetadata Dimension => CubeDimension?.Dimension;

        public List<PerspectiveAttributeMetadata> Attributes { get; set; }

        public string CubeDimensionId { get; set; }

        public List<PerspectiveHierarchyMetadata> Hierarchies { get; set; }
    }
}
