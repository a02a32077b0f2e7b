/*
 * Compares the payload of an endpoint on two servers and tags the result PAYLOAD. The payload has
 * no properties of its own compared here. Once the base comparison reports Equal, it only forwards
 * the database mirroring, service broker and SOAP parts to their own comparers, each gated by
 * IgnoreObjectType. The results of those comparers are added to options.Resultset.
 */
using System;
using SelsaRen.Common.Shared;
using SelsaRen.Common.ServerLoader;
namespace SelsaRen.Common.ServerComparer
{
    public class PayloadComparer : BaseComparer<Payload>
    {
        public override ComparedObject CompareObjects(Payload master, Payload target, ComparisonOptions options)
        {
            if (master == null && target == null) return null;
            ComparedObject result = base.CompareObjects(master, target, options);
            result.Type = ObjectType.PAYLOAD;
            if (result.Result == ComparisonResult.Equal)

            {
                // A child comparer may return null, for example when both sides lack that part,
                // and that null is added to the result set as it is.
                if (!options.IgnoreObjectType[ObjectType.DATABASEMIRRORINGPAYLOAD])
                    options.Resultset.Add(ComparerFactory.GetObjectComparer(typeof(DatabaseMirroringPayload)).CompareObjects(master.DatabaseMirroring, target.DatabaseMirroring, options));
                if (!options.IgnoreObjectType[ObjectType.SERVICEBROKERPAYLOAD])
                    options.Resultset.Add(ComparerFactory.GetObjectComparer(typeof(ServiceBrokerPayload)).CompareObjects(master.ServiceBroker, target.ServiceBroker, options));
                if (!options.IgnoreObjectType[ObjectType.SOAPPAYLOAD])
                    options.Resultset.Add(ComparerFactory.GetObjectComparer(typeof(SoapPayload)).CompareObjects(master.Soap, target.Soap, options));
            }
            return result;
        }
    }
}
