/*
 * Compares a server role on two servers. It returns null when both are absent; otherwise it
 * returns a SERVERROLE entry. On an Equal result, the member logins are compared as a linked
 * collection, and the role's permissions are compared through the ServerPermissionCollection
 * comparer unless SERVERPERMISSION is ignored. After that, the dates, ID, IsFixedRole, Owner and
 * Name are checked.
 */
using System.Collections.Generic;

using SelsaRen.Common.ServerLoader;
using SelsaRen.Common.ServerLoader.Exceptions;

namespace SelsaRen.Common.ServerComparer
{
    public class ServerRoleComparer : BaseComparer<ServerRole>
    {
        public override ComparedObject CompareObjects(ServerRole master, ServerRole target, ComparisonOptions options)
        {
            if (master == null &&
                target == null)
                return null;

            ComparedObject obj = base.CompareObjects(master, target, options);
            obj.Type = ObjectType.SERVERROLE;

            if (obj.Result == ComparisonResult.Equal)
            {
                CompareSqlObjectLinksCollection<Login, LoginCollection>(nameof(ServerRole.Members), obj, options);

                // The results go straight to options.Resultset as separate entries, not into this
                // role's Differences.
                if (!options.IgnoreObjectType[ObjectType.SERVERPERMISSION])
                {
                    // Both Permissions collections are read without null checks, which holds
                    // because this branch runs only when both roles are present.
                    options.Resultset.AddRange(
                        ComparerFactory.GetObjectCollectionComparer(typeof(ServerPermissionCollection)).CompareObjects(
                            master.Permissions, target.Permissions, options));
                }

                CompareProps(nameof(ServerRole.DateCreated), obj);
                CompareProps(nameof(ServerRole.DateModified), obj);
                CompareProps(nameof(ServerRole.ID), obj);
                CompareProps(nameof(ServerRole.IsFixedRole), obj);
                CompareString(nameof(ServerRole.Owner), obj, options);
                CompareString(nameof(ServerRole.Name), obj, options);
            }
            return obj;
        }
    }
}
