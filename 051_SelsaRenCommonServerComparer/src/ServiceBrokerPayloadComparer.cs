/*
 * Compares the Service Broker payload of an endpoint on two servers and tags the result
 * SERVICEBROKERPAYLOAD. It returns null when both sides are missing or, with IgnoreSystemObjects
 * set, when either side is a system object. Otherwise, if the base comparison reports Equal, it
 * checks certificate, authentication, encryption and message forwarding settings against this
 * result.
 */
using System;
using SelsaRen.Common.Shared;
using SelsaRen.Common.ServerLoader;
namespace SelsaRen.Common.ServerComparer
{
    public class ServiceBrokerPayloadComparer : BaseComparer<ServiceBrokerPayload>
    {
        public override ComparedObject CompareObjects(ServiceBrokerPayload master, ServiceBrokerPayload target, ComparisonOptions options)
        {
            if (master == null && target == null) return null;
            if (options.IgnoreSystemObjects)
            {
                if ((master != null && master.IsSystemObject) || (target != null && target.IsSystemObject))
                    return null;
            }
            ComparedObject result = base.CompareObjects(master, target, options);
            result.Type = ObjectType.SERVICEBROKERPAYLOAD;
            if (result.Result == ComparisonResult.Equal)

            {
                CompareString("Certificate", result, options);
                CompareProps<EndpointAuthenticationOrder>("EndpointAuthenticationOrder", result);
                CompareProps<EndpointEncryption>("EndpointEncryption", result);
                CompareProps<EndpointEncryptionAlgorithm>("EndpointEncryptionAlgorithm", result);
                CompareProps<bool>("IsSystemObject", result);
                // Message forwarding is compared both as the on/off flag and as the
                // MessageForwardingSize integer.
                CompareProps<bool>("IsMessageForwardingEnabled", result);
                CompareProps<int>("MessageForwardingSize", result);
                CompareString("Name", result, options);
            }
            return result;
        }
    }
}
