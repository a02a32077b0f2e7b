using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace SelsaRen.Common.Discovery.Helpers
{
    public class IpRangeHelper
    {
        /// <summary>
        /// Returns the range of IP Addresses in the provided IP Address range, represented as a list of IP Addresses.
        /// E.g. using [10.0.0.2, 10.0.0.6] the function returns [10.0.0.2, 10.0.0.3, 10.0.0.4, 10.0.0.5, 10.0.0.6]
        /// </summary>
        /// <param name="from">Scan range beginning</param>
        /// <param name="to">Scan range end</param>
        /// <returns>IP address range represented as a list of IPs</returns>
        public static List<IPAddress> GetRange(string from, string to)
        {
            var ipres = new List<IPAddress>();

            uint first = _ipToLong(from);
            uint last = _ipToLong(to);

            for (uint i = first; i <= last; i++)
            {
                // BitConverter uses the machine's byte order, which is little-endian on common
                // platforms. The reverse puts the first octet first again, so 167772162 gives
                // 10.0.0.2.
                var bytes = BitConverter.GetBytes(i);
                Array.Reverse(bytes);
                ipres.Add(new IPAddress(bytes));
            }
            return ipres;
        }

        /// <summary>
        /// Returns whether an IP Address is within the provided IP Address range
        /// </summary>
        /// <param name="addressString">IP Address being checked</param>
        /// <returns>true if the IP address is within range, false if the IP address is outside of the set range</returns>
        public static bool IsInRange(string addressString)
        {
            if (!IPAddress.TryParse(addressString, out var address))
            {
                return false;
            }

            // Only the lower bound's family is stored, so an IPv6 address is rejected against an
            // IPv4 range.
            if (address.AddressFamily != s_addressFamily)
            {
                return false;
            }

            byte[] addressBytes = address.GetAddressBytes();

            bool lowerBoundary = true, upperBoundary = true;

            // Bytes are compared from the most significant one down. A flag stays true only while
            // every earlier byte has equalled that bound. Once both flags drop, the address is
            // strictly between the bounds, so the loop ends early.
            for (int i = 0; (i < s_lowerBytes.Length) && (lowerBoundary || upperBoundary); i++)
            {
                if ((lowerBoundary && addressBytes[i] < s_lowerBytes[i]) ||
                    (upperBoundary && addressBytes[i] > s_upperBytes[i]))
                {
                    return false;
                }

                lowerBoundary &= (addressBytes[i] == s_lowerBytes[i]);
                upperBoundary &= (addressBytes[i] == s_upperBytes[i]);
            }

            return true;
        }

        /// <summary>
        /// Returns whether an IP Address is within the provided IP Address range
        /// </summary>
        /// <param name="address">IP Address being checked</param>
        /// <returns>true if the IP address is within range, false if the IP address is outside of the set range</returns>
        public static bool IsInRange(IPAddress address)
        {
            if (address.AddressFamily != s_addressFamily)
            {
                return false;
            }

            byte[] addressBytes = address.GetAddressBytes();

            bool lowerBoundary = true, upperBoundary = true;

            for (int i = 0; (i < s_lowerBytes.Length) && (lowerBoundary || upperBoundary); i++)
            {
                if ((lowerBoundary && addressBytes[i] < s_lowerBytes[i]) ||
                    (upperBoundary && addressBytes[i] > s_upperBytes[i]))
                {
                    return false;
                }

                lowerBoundary &= (addressBytes[i] == s_lowerBytes[i]);
                upperBoundary &= (addressBytes[i] == s_upperBytes[i]);
            }

            return true;
        }

        /// <summary>
        /// Sets the IP Address range to compare against
        /// </summary>
        /// <param name="from">Scan range beginning</param>
        /// <param name="to">Scan range end</param>
        public static void SetRange(string from, string to)
        {
            // Both bounds are parsed to their network-order bytes, which IsInRange then compares
            // one byte at a time.
            IPAddress lowerAddress = IPAddress.Parse(from);
            IPAddress upperAddress = IPAddress.Parse(to);

            s_lowerBytes = lowerAddress.GetAddressBytes();
            s_upperBytes = upperAddress.GetAddressBytes();

            s_addressFamily = lowerAddress.AddressFamily;
        }

        private static uint _ipToLong(string ip)
        {
            var bytes = ip.Split('.').Select(s => byte.Parse(s)).ToArray();
            Array.Reverse(bytes);
            return BitConverter.ToUInt32(bytes, 0);
        }

        private static byte[] s_lowerBytes;
        private static byte[] s_upperBytes;

        private static AddressFamily s_addressFamily = AddressFamily.InterNetwork;
    }
}
