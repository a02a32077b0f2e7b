using System.Collections.Generic;

namespace SelsaRen.Common.TableauAPI.ServerData
{
    /// <summary>
    /// One capability of a grantee, such as Read, with its mode (Allow or Deny).
    /// </summary>
    public class PermissionCapability
    {
        public string Mode { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// The capabilities granted to one user or group.
    /// </summary>
    public class PermissionInfo
    {
        public string Id { get; set; }
        public List<PermissionCapability> Permissions { get; set; } = new List<PermissionCapability>();
    }

    public class ProjectPermissionInfo : PermissionInfo
    {
    }

    public class DataSourcePermissionInfo : PermissionInfo
    {
    }

    public class WorkbookPermissionInfo : PermissionInfo
    {
    }
}
