/*
 * Compares the service master key of two servers. It returns null when both are absent; otherwise
 * it returns a SERVICEMASTERKEY entry whose only check, on an Equal result, is its Name through
 * CompareString.
 */
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class ServiceMasterKeyComparer : BaseComparer<ServiceMasterKey>
    {
        public override ComparedObject CompareObjects(ServiceMasterKey master, ServiceMasterKey target, ComparisonOptions options)
        {
            if (master == null &&
                target == null)
                return null;

            ComparedObject obj = base.CompareObjects(master, target, options);
            obj.Type = ObjectType.SERVICEMASTERKEY;

            if (obj.Result == ComparisonResult.Equal)
            {
                CompareString(nameof(ServiceMasterKey.Name), obj, options);
            }

            return obj;
        }
    }
}
