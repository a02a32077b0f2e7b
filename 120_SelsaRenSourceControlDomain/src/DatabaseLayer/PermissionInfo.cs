using System;
using SelsaRen.Common.MsSQL.Db;

namespace SelsaRen.SourceControl.Domain.DatabaseLayer
{
    /// <summary>
    /// What the current login may do for each development model: an empty message means the permissions are there.
    /// </summary>
    public class PermissionInfo
    {
        public string MissingPermissionsMessageSharedModel { get; set; }

        public string MissingPermissionsMessageDedicatedModel { get; set; }

        public Func<string, MsSQLConnectionInfo, bool> CanCreateFrameworkDatabase { get; set; }

        public Func<MsSQLConnectionInfo, string> GetFrameworkDatabaseName { get; set; }

        public bool HasPermissionsSharedModel => string.IsNullOrEmpty(MissingPermissionsMessageSharedModel);

        public bool HasPermissionsDedicatedModel => string.IsNullOrEmpty(MissingPermissionsMessageDedicatedModel);

        public bool HasPermissionsAnyModel => HasPermissionsSharedModel || HasPermissionsDedicatedModel;
    }
}
