using SSASLoader.MetadataEnums;
using SSASLoader.MetadataModels.Server;
using SSASLoader.MetadataModels.Server.Database;
using SSASLoader.MetadataModels.Server.Database.Cube.Perspective.PerspectiveMeasureGroup.PerspectiveMeasure;
using System;
using System.Collections.Generic;

namespace SSASLoader.MetadataModels.Server.Database.Cube.Perspective.PerspectiveMeasureGroup
{
    public class PerspectiveMeasureGroupMetadata
    {
        public string MeasureGroupId { get; set; }

        public List<PerspectiveMeasureMetadata> Measures { get; set; }
    }
}
