using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using SelsaRen.Common.Discovery.Enums;
using SelsaRen.Common.Discovery.Helpers;
using SelsaRen.Common.Discovery.Properties;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.Discovery.SSRP
{
    internal class SSRPCore
    {
        private static int m_SSRPPort = 1434;
        const int CLNT_BCAST_EX = 2;
        static bool s_isBroadcastMode;
        private static IPAddress s_localhost = new IPAddress(0x0100007F);

        const int SSRP_TIMEOUT = 10000;
        

        /// <summary>
        /// The method finds addresses based on the local IP and NIC mask addresses
        /// </summary>
        /// <returns>List of valid IP addresses</returns>
        internal static List<IPAddress> GetBroadcastAddressList()
        {
            List<IPAddress> addressList = new List<IPAddress>();

            foreach (NetworkInterface n in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (n.OperationalStatus == OperationalStatus.Up)
                {
                    IPInterfaceProperties ipProps = n.GetIPProperties();

                    if (n.Supports(NetworkInterfaceComponent.IPv4))
                    {
                        foreach (UnicastIPAddressInformation ip in ipProps.UnicastAddresses)
                        {
                            if (ip.Address.AddressFamily == AddressFamily.InterNetwork)
                            {
                                if (!ip.Address.Equals(s_localhost))
                                {
                                    byte[] ipBytes = ip.Address.GetAddressBytes();
                                    byte[] maskBytes = ip.IPv4Mask.GetAddressBytes();
                                    byte[] broadcastIPBytes = new byte[ipBytes.Length];

                                    if (maskBytes[maskBytes.Length - 1] == 255)
                                        maskBytes[maskBytes.Length - 1] = 0;

                                    for (int i = 0; i < broadcastIPBytes.Length; i++)
                                        broadcastIPBytes[i] = (byte)(ipBytes[i] | (maskBytes[i] ^ 255));

                                    IPAddress broadcastAddress = new IPAddress(broadcastIPBytes);
                                    if (!addressList.Contains(broadcastAddress))
                                        addressList.Add(broadcastAddress);
                                }
                            }
                        }
                    }
                }
            }

            return addressList;
        }

        /// <summary>
        /// Get a list of local SSRP service instances
        /// </summary>
        /// <param name="addresses">List of IP addresses</param>
        /// <returns>List of service instances found on the network</returns>
        internal static async Task<List<ServiceInstance>> GetSSRPList(List<IPAddress> addresses, CancellationToken cancel)
        {
            List<ServiceInstance> res = new List<ServiceInstance>();

            // This is a static flag shared by all calls, so concurrent scans overwrite each
            // other's mode.
            s_isBroadcastMode = false;

            // A null address list means broadcast mode: local broadcast addresses are used and the
            // per-address ping check is skipped.
            if (addresses == null)
            {
                addresses = GetBroadcastAddressList();

                cancel.ThrowIfCancellationRequested();
                await IpScanHelper.CheckIpAddressesAsync(addresses, cancel);

                s_isBroadcastMode = true;
            }

            cancel.ThrowIfCancellationRequested();
            await RunRequestsAsync(addresses, res, cancel);

            return res;
        }

        /// <summary>
        /// Parses a response from SSRP request
        /// </summary>
        /// <param name="buf">Data to parse</param>
        /// <param name="res">Results to be added to</param>
        /// <param name="from">IP address from which the response is received</param>
        internal static void ProcessResult(byte[] buf, List<ServiceInstance> res, IPEndPoint from)
        {
            List<ServiceInstance> items = new List<ServiceInstance>();
            // The response header is the first 3 bytes and is skipped. Instances are separated by
            // ";;" and fields inside each one by ';'.
            foreach (string strItem in Encoding.UTF8.GetString(buf, 3, buf.Length - 3).Split(new string[] { ";;" }, StringSplitOptions.None))
            {
                string[] info = strItem.Split(';');

                //Determines if itemized results were returned rather than a string containing a ';'
                if (info.Length > 2)
                {
                    ServiceInstance srv = new ServiceInstance();
                    srv.Type = InstanceType.SqlServer;
                    srv.MethodFlag |= DiscoveryMethod.SSRP;
                    srv.IpAddress = from.Address.ToString();

                    // Fields come as key;value pairs. A trailing odd element is ignored.
                    for (int i = 0; i < info.Length - 1; i += 2)
                    {
                        string strValue = info[i + 1];

                        switch (info[i])
                        {
                            case "np": //Named Pipe
                                continue;
                            case "ServerName":
                                srv.ComputerName = strValue;
                                continue;
                            case "InstanceName":
                                // The default instance name is left as an empty Name, which keeps
                                // ServerName as just the computer name.
                                if (string.Equals(strValue, "MSSQLSERVER"))
                                    continue;

                                srv.Name = strValue;
                                continue;
                            case "Version":
                                srv.Version = strValue;
                                continue;
                            case "tcp": //TCP Port
                                if (int.TryParse(strValue, out int port))
                                    srv.Port = port;
                                continue;
                            default: //Unrecognized element
                                continue;
                        }
                    }

                    var item = items.Any(ssisInst => string.Equals(ssisInst.ComputerName, srv.ComputerName));

                    // Many request tasks add to the same result list, so each add is done under
                    // its lock.
                    lock (res)
                    {
                        res.Add(srv);
                    }
                }
            }

            //adds additional IP addresses
            if (items.Count > 0)
                lock (res)
                {
                    foreach (var item in items)
                    {
                        res.Add(item);
                    }
                }
        }

        /// <summary>
        /// Sends UDP broadcast to the addresses in the list and process the response
        /// </summary>
        /// <param name="addresses">List of addresses to send requests to</param>
        /// <param name="res">Results to be added to</param>
        internal static async Task RunRequestsAsync(List<IPAddress> addresses, List<ServiceInstance> res, CancellationToken cancel)
        {
            List<Task> taskList = new List<Task>();
            foreach (IPAddress address in addresses)
            {
                taskList.Add(RunSingleRequestAsync(address, res, cancel));
            }

            await Task.WhenAll(taskList);
        }

        /// <summary>
        /// Sends a UDP broadcast to specific IP address and process the response
        /// </summary>
        /// <param name="ipAddress">IP address in string format</param>
        /// <param name="res">Results to be added to</param>
        private static Task RunSingleRequestAsync(IPAddress ipAddress, List<ServiceInstance> res, CancellationToken cancel)
        {
            return Task.Factory.StartNew(() =>
            {
                cancel.ThrowIfCancellationRequested();

                // Addresses not in AvailableIps are skipped without sending anything.
                if (!IpScanHelper.AvailableIps.ContainsKey(ipAddress)) return;
                
                if (!s_isBroadcastMode && !IpScanHelper.CheckPing(ipAddress))
                {
                    Logger.Info("SSRP: Ping failed for {0}", ipAddress.ToString());
                    return;
                }

                UdpClient udpClient = new UdpClient();
                IPEndPoint endPoint = new IPEndPoint(ipAddress, m_SSRPPort);
                // Receive blocks for up to 10 seconds. A timeout on the first reply throws, is
                // logged as a warning, and no results are added.
                udpClient.Client.ReceiveTimeout = SSRP_TIMEOUT;

                byte[] buf = new byte[] { CLNT_BCAST_EX };

                IPEndPoint remoteEndPoint = new IPEndPoint(0, 0);

                try
                {
                    cancel.ThrowIfCancellationRequested();

                    udpClient.Send(buf, buf.Length, endPoint);
                    // The first reply is read. In broadcast mode, further replies from other
                    // servers are read until the receive times out.
                    byte[] replyData = udpClient.Receive(ref remoteEndPoint);

                    while (true)
                    {
                        ProcessResult(replyData, res, remoteEndPoint);

                        Logger.Info("SSRP: From:{0} {1}", remoteEndPoint.ToString(), Encoding.UTF8.GetString(replyData));

                        if (!s_isBroadcastMode)
                            break;

                        try
                        {
                            replyData = udpClient.Receive(ref remoteEndPoint);
                        }
                        catch (SocketException timeout) when (timeout.SocketErrorCode == SocketError.TimedOut)
                        {
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Warning(Resources.WARN_SSRPSCAN_ERR, ex);
                }
                // Close runs after the catch, so the socket is released on both success and
                // failure.
                udpClient.Close();
            }, cancel);
        }
    }
}
