/*
 * Compares two IPAddress values property by property. When both are null it returns null. When
 * only one is null, the base comparer's Master or Target result is kept. When both are present,
 * each mismatching property turns the result to Different and appends one PropertyDifference.
 */
using System;
using System.Net;

namespace SelsaRen.Common.ServerComparer
{
    /// <summary>
    /// IPAddress comparer
    /// </summary>
    public class IPAddressComparer : BaseComparer<IPAddress>
    {
        public override ComparedObject CompareObjects(IPAddress master, IPAddress target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }

            ComparedObject res = base.CompareObjects(master, target, options);

            // Only two present addresses start as Equal, so the property checks never read from a
            // missing address; any exception a getter raises goes to ExceptionHandler inside
            // CompareProps.
            if (res.Result == ComparisonResult.Equal)
            {
                BaseComparer<IPAddress>.CompareProps<Int64>("Address", res);
                BaseComparer<IPAddress>.CompareProps<System.Net.Sockets.AddressFamily>("AddressFamily", res);
                BaseComparer<IPAddress>.CompareProps<Int64>("ScopeId", res);
                BaseComparer<IPAddress>.CompareProps<bool>("IsIPv6Multicast", res);
                BaseComparer<IPAddress>.CompareProps<bool>("IsIPv6LinkLocal", res);
                BaseComparer<IPAddress>.CompareProps<bool>("IsIPv6SiteLocal", res);
                BaseComparer<IPAddress>.CompareProps<bool>("IsIPv6Teredo", res);
                BaseComparer<IPAddress>.CompareProps<bool>("IsIPv4MappedToIPv6", res);
            }

            return res;
        }
    }
}
