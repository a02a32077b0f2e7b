using SSASLoader.MetadataEnums;
using SSASLoader.MetadataModels.Server;
using SSASLoader.MetadataModels.Server.Database;
using System;
using System.Collections.Generic;

namespace SSASLoader.MetadataModels.Server.Database.Cube.Perspective.PerspectiveKpi
{
    public class PerspectiveKpiMetadata
    {
        public string KpiId { get; set; }
    }
}
