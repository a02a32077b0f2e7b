/*
 * Compares one endpoint on master and target servers and tags the result ENDPOINT. When the base
 * comparison reports Equal, the endpoint's Protocol and Payload go to their own comparers from
 * ComparerFactory. Their results are added straight to options.Resultset rather than to this
 * result. The endpoint's own scalar and string properties are checked after that.
 */
using System;
using SelsaRen.Common.Shared;
using SelsaRen.Common.ServerLoader;
namespace SelsaRen.Common.ServerComparer
{
    public class EndpointComparer : BaseComparer<Endpoint>
    {
        public override ComparedObject CompareObjects(Endpoint master, Endpoint target, ComparisonOptions options)
        {
            if (master == null && target == null) return null;
            // Under IgnoreSystemObjects, a system object on either side is enough to drop the
            // whole pair, even when the other side is not one.
            if (options.IgnoreSystemObjects)
            {
                if ((master != null && master.IsSystemObject) || (target != null && target.IsSystemObject))
                    return null;
            }
            ComparedObject result = base.CompareObjects(master, target, options);
            result.Type = ObjectType.ENDPOINT;
            if (result.Result == ComparisonResult.Equal)

            {
                // Each child comparison is gated by its own IgnoreObjectType entry, and whatever
                // the child comparer returns, null included, is added to the shared result set.
                if (!options.IgnoreObjectType[ObjectType.PROTOCOL])
                    options.Resultset.Add(ComparerFactory.GetObjectComparer(typeof(Protocol)).CompareObjects(master.Protocol, target.Protocol, options));
                if (!options.IgnoreObjectType[ObjectType.PAYLOAD])
                    options.Resultset.Add(ComparerFactory.GetObjectComparer(typeof(Payload)).CompareObjects(master.Payload, target.Payload, options));
                CompareProps<EndpointState>("EndpointState", result);
                CompareProps<EndpointType>("EndpointType", result);
                CompareProps<int>("ID", result);
                CompareProps<bool>("IsAdminEndpoint", result);
                CompareProps<bool>("IsSystemObject", result);
                CompareString("Owner", result, options);
                CompareProps<ProtocolType>("ProtocolType", result);
                CompareString("Name", result, options);
            }
            return result;
        }
    }
}
