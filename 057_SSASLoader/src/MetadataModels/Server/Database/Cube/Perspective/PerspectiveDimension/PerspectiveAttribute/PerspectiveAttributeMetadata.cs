using SSASLoader.MetadataModels.Server.Database.Dimension.DimensionAttribute;
using SSASLoader.MetadataEnums;
using SSASLoader.MetadataModels.Server;
using SSASLoader.MetadataModels.Server.Database;
using System;
using System.Collections.Generic;

namespace SSASLoader.MetadataModels.Server.Database.Cube.Perspective.PerspectiveDimension.PerspectiveAttribute
{
    public class PerspectiveAttributeMetadata
    {
        public DimensionAttributeMetadata Attribute { get; set; }

        public string AttributeId { get; set; }

        public bool AttributeHierarchyVisible { get; set; }

        public string DefaultMember { get; set; }
    }
}
