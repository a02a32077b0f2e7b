using SSASLoader.MetadataEnums;
using SSASLoader.MetadataModels.Server;
using SSASLoader.MetadataModels.Server.Database;
using System;
using System.Collections.Generic;

namespace SSASLoader.MetadataModels.Server.Database.Cube.CubePermission
{
    public class CubePermissionMetadata : MetadataBase
    {
        public string Name { get; set; }

        public bool Process { get; set; }

        public ReadAccessMetadata Read { get; set; }

        public ReadDefinitionAccessMetadata ReadDefinition { get; set; }

        public ReadSourceDataAccessMetadata ReadSourceData { get; set; }

        public string RoleId { get; set; }

        public WriteAccessMetadata Write { get; set; }
    }
}
