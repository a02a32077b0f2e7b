/*
 * Role model holding members, a name, role permission text and back-references to its server and
 * database. Database permissions are not mapped; on first read they are taken from the parent
 * database's permission list, keeping only the entries whose RoleId equals this role's Id.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using SSASLoader.MetadataModels.Server.Database;
using SSASLoader.MetadataModels.Server.Database.DatabasePermission;
using SSASLoader.MetadataModels.Server.Other;
using SSASLoader.MetadataModels.Server.Role.RoleMember;

namespace SSASLoader.MetadataModels.Server.Role
{
    public class ServerRoleMetadata : MetadataBase
    {
        private List<DatabasePermissionMetadata> m_databasePermissions;
        public List<RoleMemberMetadata> Members { get; set; }
        public string Name { get; set; }
        public DatabaseMetadata ParentDatabase { get; set; }
        public ServerMetadata ParentServer { get; set; }
        /// <summary>
        /// Returns null, and checks again on each read, while ParentDatabase is null or its
        /// ScriptingLanguage is "TMSL". Once filled, the list is cached, so later changes to the
        /// database's permissions are not seen. Example: a role with Id R1 keeps only the
        /// permissions whose RoleId is R1.
        /// </summary>
        [IgnoreMap] public List<DatabasePermissionMetadata> Permissions
        {
            get
            {
                if (ParentDatabase != null && m_databasePermissions == null &&
                    ParentDatabase.ScriptingLanguage != "TMSL")
                {
                    m_databasePermissions = ParentDatabase.DatabasePermissions
                        .Where((x) => { return x.RoleId == Id; }).ToList();
                }

                return m_databasePermissions;
            }
        }
        public string RolePermissions { get; set; }
        /// <summary>
        /// AutoMapper leaves this unset, so it stays null unless it is assigned directly.
        /// </summary>
        [IgnoreMap] public List<TablePermissionMetadata> TablePermissions { get; set; }
    }
}
