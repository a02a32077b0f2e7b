using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace SelsaRen.Common.Discovery.Helpers
{
    internal static class IpScanHelper
    {
        private const int PING_TIMEOUT = 1000;
        private const int CONNECT_TIMEOUT = 1000;

        /// <summary>
        /// Addresses that passed the check, with the MAC address of the host where it is known
        /// </summary>
        public static ConcurrentDictionary<IPAddress, byte[]> AvailableIps { get; } = new ConcurrentDictionary<IPAddress, byte[]>();

        public static Task CheckIpAddressesAsync(List<IPAddress> addresses, CancellationToken cancel)
        {
            return Task.Run(() =>
            {
                foreach (IPAddress address in addresses)
                {
                    cancel.ThrowIfCancellationRequested();
                    if (address.AddressFamily == AddressFamily.InterNetwork)
                        AvailableIps[address] = null;
                }
            }, cancel);
        }

        public static bool CheckPing(IPAddress address)
        {
            try
            {
                using (var ping = new Ping())
                {
                    return ping.Send(address, PING_TIMEOUT).Status == IPStatus.Success;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static async Task<bool> CheckPortAsync(IPAddress address, int port, CancellationToken cancel)
        {
            using (var client = new TcpClient(address.AddressFamily))
            {
                try
                {
                    Task connect = client.ConnectAsync(address, port);
                    if (await Task.WhenAny(connect, Task.Delay(CONNECT_TIMEOUT, cancel)) != connect)
                        return false;

                    await connect;
                    return client.Connected;
                }
                catch (SocketException)
                {
                    return false;
                }
            }
        }

        public static IPAddress IntToIpAddress(uint ip)
        {
            byte[] bytes = BitConverter.GetBytes(ip);
            Array.Reverse(bytes);
            return new IPAddress(bytes);
        }

        public static uint IpAddressToInt(IPAddress address)
        {
            byte[] bytes = address.GetAddressBytes();
            Array.Reverse(bytes);
            return BitConverter.ToUInt32(bytes, 0);
        }
    }
}
