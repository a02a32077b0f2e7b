/*
 * Compares a master and a target service route and returns null when both are null, or a
 * ComparedObject tagged as a service route. When the base result is Equal, the address, broker
 * instance, expiration date, ID, mirror address, owner and remote service are checked by name.
 * Extended property results are appended to options.Resultset unless ignored, and the name is
 * checked last.
 */
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class ServiceRouteComparer : BaseComparer<ServiceRoute>
    {
        public override ComparedObject CompareObjects(ServiceRoute master, ServiceRoute target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }

            var compObj = base.CompareObjects(master, target, options);
            compObj.Type = ObjectType.SERVICEROUTE;

            // Property checks run only when both sides are present.
            if (compObj.Result == ComparisonResult.Equal)
            {
                CompareString("Address", compObj, options);
                CompareString("BrokerInstance", compObj, options);
                CompareProps<System.DateTime>("ExpirationDate", compObj);
                CompareProps<int>("ID", compObj);
                CompareString("MirrorAddress", compObj, options);
                CompareString("Owner", compObj, options);
                CompareString("RemoteService", compObj, options);

                if (!options.IgnoreObjectType[ObjectType.EXTENDEDPROPERTY])
                {
                    // compObj is not handed to this comparer, so its results become separate
                    // entries in Resultset.
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(ExtendedPropertyCollection)).CompareObjects(master.ExtendedProperties, target.ExtendedProperties, options));
                }

                CompareString("Name", compObj, options);
            }

            return compObj;
        }
    }
}
