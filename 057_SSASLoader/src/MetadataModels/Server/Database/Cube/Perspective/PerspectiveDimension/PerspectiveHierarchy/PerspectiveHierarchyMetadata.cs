using SSASLoader.MetadataModels.Server.Other;
using SSASLoader.MetadataEnums;
using SSASLoader.MetadataModels.Server;
using SSASLoader.MetadataModels.Server.Database;
using System;
using System.Collections.Generic;

namespace SSASLoader.MetadataModels.Server.Database.Cube.Perspective.PerspectiveDimension.PerspectiveHierarchy
{
    public class PerspectiveHierarchyMetadata
    {
        public HierarchyMetadata Hierarchy { get; set; }

        public string HierarchyId { get; set; }
    }
}
