/*
 * Compares the database mirroring payload of an endpoint on two servers and returns one
 * ComparedObject tagged DATABASEMIRRORINGPAYLOAD. It returns null when both sides are missing or,
 * while IgnoreSystemObjects is set, when either side is a system object. The property checks run
 * only when the base comparison reports Equal.
 */
using System;
using SelsaRen.Common.Shared;
using SelsaRen.Common.ServerLoader;
namespace SelsaRen.Common.ServerComparer
{
    public class DatabaseMirroringPayloadComparer : BaseComparer<DatabaseMirroringPayload>
    {
        public override ComparedObject CompareObjects(DatabaseMirroringPayload master, DatabaseMirroringPayload target, ComparisonOptions options)
        {
            if (master == null && target == null) return null;
            if (options.IgnoreSystemObjects)
            {
                if ((master != null && master.IsSystemObject) || (target != null && target.IsSystemObject))
                    return null;
            }
            ComparedObject result = base.CompareObjects(master, target, options);
            result.Type = ObjectType.DATABASEMIRRORINGPAYLOAD;
            // Property checks run only after the base comparison judged the pair Equal; any other
            // result is returned as the base left it.
            if (result.Result == ComparisonResult.Equal)

            {
                CompareString("Certificate", result, options);
                CompareProps<EndpointAuthenticationOrder>("EndpointAuthenticationOrder", result);
                CompareProps<EndpointEncryption>("EndpointEncryption", result);
                CompareProps<EndpointEncryptionAlgorithm>("EndpointEncryptionAlgorithm", result);
                CompareProps<bool>("IsSystemObject", result);
                CompareProps<ServerMirroringRole>("ServerMirroringRole", result);
                CompareString("Name", result, options);
            }
            return result;
        }
    }
}
