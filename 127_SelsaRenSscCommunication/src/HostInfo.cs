/*
 * Describes a host by its name and IPv4 address strings, in a form that can travel as a data
 * contract. The name constructor resolves addresses through DNS. The equality checks compare names
 * and addresses without regard to case. GetAccessibleAddress pings the name and then each address
 * to find one that answers. Names may carry a port after a comma, which RemovePort strips before
 * DNS lookups and pings.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.Serialization;
using System.Net;
using System.Net.Sockets;
using SelsaRen.Common.Logging;

namespace SelsaRen.Ssc.Communication
{
    [DataContract]
    public class HostInfo
    {
        public HostInfo()
        {
        }

        /// <summary>
        /// Copies the address list item by item; newInfo and its HostAddresses must not be null.
        /// </summary>
        public HostInfo(HostInfo newInfo)
        {
            HostName = newInfo.HostName;
            HostAddresses = new List<string>();
            foreach (var address in newInfo.HostAddresses)
            {
                HostAddresses.Add(address);
            }
        }

        /// <summary>
        /// HostName keeps the name as given, port included, while DNS gets only the part before the
        /// comma. Only IPv4 addresses are kept. If the lookup fails, the exception is logged and
        /// the address list is left empty instead of throwing.
        /// </summary>
        public HostInfo(string name)
        {
            try
            {
                var entry = Dns.GetHostEntry(RemovePort(name));

                HostName = name;
                HostAddresses = new List<string>();

                foreach (var address in entry.AddressList)
                {
                    if (false == address.IsIPv6LinkLocal && address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        Logger.Info(string.Format("Picked up address: {0}", address));
                        HostAddresses.Add(address.ToString());
                    }
                }
            }
            catch (System.Exception  ex)
            {
                Logger.Exception(ex);
                HostName = name;
                HostAddresses = new List<string>();
            }
        }

        [DataMember(EmitDefaultValue = false)]
        public List<string> HostAddresses { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string HostName { get; set; }

        /// <summary>
        /// Compares the name, then each stored address, as plain strings. Only then does it fall
        /// back to a DNS lookup of name and compare the two hosts.
        /// </summary>
        public bool Equal(string name)
        {
            if (0 == string.Compare(HostName, name, true))
            {
                return true;
            }

            foreach (var address in HostAddresses)
            {
                if (0 == string.Compare(address, name, true))
                {
                    return true;
                }
            }

            return Equal(new HostInfo(name));
        }

        public bool Equal(HostInfo hostInfo)
        {
            if (0 == string.Compare(HostName, hostInfo.HostName, true))
            {
                return true;
            }

            foreach (var address in HostAddresses)
            {
                foreach (var address2 in hostInfo.HostAddresses)
                {
                    if (0 == string.Compare(address, address2, true))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Each ping waits up to 3000 ms. A host with two addresses where nothing answers takes
        /// about nine seconds before HostName is returned anyway.
        /// </summary>
        public string GetAccessibleAddress()
        {
            if (TestAddress(HostName))
            {
                return HostName;
            }

            foreach (var address in HostAddresses)
            {
                if (TestAddress(address))
                {
                    return address;
                }
            }

            return HostName;
        }

        /// <summary>
        /// For example, "dbhost,1433" gives "dbhost", and a name without a comma is returned whole.
        /// Throws on null.
        /// </summary>
        public static string RemovePort(string hostName)
        {
            var hostInfo = hostName.Split(',').First();

            return hostInfo;
        }
        
        private bool TestAddress(string address)
        {
            try
            {
                using (var ping = new Ping())
                {
                    var response = ping.Send(RemovePort(address), 3000);
                    return response.Status == IPStatus.Success;
                }
            }
            catch
            {
                return false;
            }
        }
    }
}
