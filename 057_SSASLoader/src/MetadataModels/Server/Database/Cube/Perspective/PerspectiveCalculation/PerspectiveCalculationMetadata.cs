using SSASLoader.MetadataEnums;
using SSASLoader.MetadataModels.Server;
using SSASLoader.MetadataModels.Server.Database;
using System;
using System.Collections.Generic;

namespace SSASLoader.MetadataModels.Server.Database.Cube.Perspective.PerspectiveCalculation
{
    public class PerspectiveCalculationMetadata
    {
        public string Name { get; set; }

        public PerspectiveCalculationTypeMetadata Type { get; set; }
    }
}
