using SSASLoader.MetadataModels.Server.Role;
using SSASLoader.MetadataEnums;
using SSASLoader.MetadataModels.Server;
using SSASLoader.MetadataModels.Server.Database;
using System;
using System.Collections.Generic;

namespace SSASLoader.MetadataModels.Server.Database.DatabasePermission
{
    public class DatabasePermissionMetadata : MetadataBase
    {
        public ServerMetadata ParentServer { get; set; }

        public ServerRoleMetadata ServerRole { get; set; }

        public bool Administer { get; set; }

        public string Name { get; set; }

        public bool Process { get; set; }

        public ReadAccessMetadata Read { get; set; }

        public ReadDefinitionAccessMetadata ReadDefinition { get; set; }

        public string RoleId { get; set; }

        public WriteAccessMetadata Write { get; set; }
    }
}
