/*
 * Collection comparer for server permissions; its GetName returns each permission's Name
 * unchanged.
 */
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class ServerPermissionCollectionComparer : BaseCollectionComparer<ServerPermission, ServerPermissionCollection>
    {
        public override string GetName(ServerPermission obj)
        {
            return obj.Name;
        }
    }
}
