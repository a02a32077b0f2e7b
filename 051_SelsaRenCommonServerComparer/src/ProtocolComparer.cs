/*
 * Compares an endpoint protocol on two servers and tags the result PROTOCOL. When the base
 * comparison reports Equal, it passes the HTTP and TCP parts to their comparers, each unless its
 * type is ignored in IgnoreObjectType. Their results are added to options.Resultset, and no
 * property of the protocol itself is compared here.
 */
using System;
using SelsaRen.Common.Shared;
using SelsaRen.Common.ServerLoader;
namespace SelsaRen.Common.ServerComparer
{
    public class ProtocolComparer : BaseComparer<Protocol>
    {
        public override ComparedObject CompareObjects(Protocol master, Protocol target, ComparisonOptions options)
        {
            if (master == null && target == null) return null;
            ComparedObject result = base.CompareObjects(master, target, options);
            result.Type = ObjectType.PROTOCOL;
            if (result.Result == ComparisonResult.Equal)
            {
                if (!options.IgnoreObjectType[ObjectType.HTTPPROTOCOL])
                    options.Resultset.Add(ComparerFactory.GetObjectComparer(typeof(HttpProtocol)).CompareObjects(master.Http, target.Http, options));
                if (!options.IgnoreObjectType[ObjectType.TCPPROTOCOL])
                    options.Resultset.Add(ComparerFactory.GetObjectComparer(typeof(TcpProtocol)).CompareObjects(master.Tcp, target.Tcp, options));
            }

            return result;
        }
    }
}
