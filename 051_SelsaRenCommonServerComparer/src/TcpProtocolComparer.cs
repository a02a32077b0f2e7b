/*
 * Compares the TCP protocol settings of an endpoint on two servers and tags the result
 * TCPPROTOCOL. It returns null for a pair missing on both sides, or for a system object on either
 * side under IgnoreSystemObjects. After an Equal base comparison it checks the port settings and
 * the listener address.
 */
using System;
using System.Net;
using SelsaRen.Common.Shared;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class TcpProtocolComparer : BaseComparer<TcpProtocol>
    {
        public override ComparedObject CompareObjects(TcpProtocol master, TcpProtocol target, ComparisonOptions options)
        {
            if (master == null && target == null) return null;
            if (options.IgnoreSystemObjects)
            {
                if ((master != null && master.IsSystemObject) || (target != null && target.IsSystemObject))
                    return null;
            }
            ComparedObject result = base.CompareObjects(master, target, options);
            result.Type = ObjectType.TCPPROTOCOL;
            if (result.Result == ComparisonResult.Equal)

            {
                CompareProps<bool>("IsDynamicPort", result);
                CompareProps<bool>("IsSystemObject", result);
                // The listener address is compared by the comparer registered for
                // System.Net.IPAddress, and its result is added to options.Resultset without any
                // IgnoreObjectType check.
                options.Resultset.Add(ComparerFactory.GetObjectComparer(typeof(IPAddress)).CompareObjects(master.ListenerIPAddress, target.ListenerIPAddress, options));
                CompareString("Name", result, options);
                CompareProps<int>("ListenerPort", result);
            }
            return result;
        }
    }
}
