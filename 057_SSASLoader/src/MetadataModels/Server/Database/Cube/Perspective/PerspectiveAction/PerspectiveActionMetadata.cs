using SSASLoader.MetadataEnums;
using SSASLoader.MetadataModels.Server;
using SSASLoader.MetadataModels.Server.Database;
using SSASLoader.MetadataModels.Server.Database.Cube;
using SSASLoader.MetadataModels.Server.Database.Cube.StandardAction;
using System;
using System.Collections.Generic;

namespace SSASLoader.MetadataModels.Server.Database.Cube.Perspective.PerspectiveAction
{
    public class PerspectiveActionMetadata
    {
        public ActionMetadata Action { get; set; }

        public string ActionId { get; set; }

        public PerspectiveMetadata Parent { get; set; }

        public CubeMetadata ParentCube { get; set; }

        public DatabaseMetadata ParentDatabase { get; set; }
    }
}
