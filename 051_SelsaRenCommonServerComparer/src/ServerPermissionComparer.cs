/*
 * Compares one server permission. It returns null when both sides are absent; otherwise it returns
 * a SERVERPERMISSION entry. On an Equal result, Name, Type, State and StateDescription are all
 * compared through CompareString with the options, and CompareProps is never used.
 */
using SelsaRen.Common.ServerLoader;
using SelsaRen.Common.ServerLoader.Exceptions;

namespace SelsaRen.Common.ServerComparer
{
    public class ServerPermissionComparer : BaseComparer<ServerPermission>
    {
        public override ComparedObject CompareObjects(ServerPermission master, ServerPermission target, ComparisonOptions options)
        {
            // Both sides being null yields null, so no entry is made for a permission neither
            // server has.
            if (master == null &&
                target == null)
                return null;

            ComparedObject obj = base.CompareObjects(master, target, options);
            obj.Type = ObjectType.SERVERPERMISSION;

            if (obj.Result == ComparisonResult.Equal)
            {
                CompareString(nameof(ServerPermission.Name), obj, options);
                CompareString(nameof(ServerPermission.Type), obj, options);
                CompareString(nameof(ServerPermission.State), obj, options);
                CompareString(nameof(ServerPermission.StateDescription), obj, options);
            }

            return obj;
        }
    }
}
