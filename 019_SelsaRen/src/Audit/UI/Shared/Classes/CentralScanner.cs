using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Discovery;

namespace SelsaRen.Audit.UI.Shared.Classes
{
    /// <summary>
    /// Scan result data.
    /// </summary>
    public class ScanResult
    {
        /// <summary>
        /// Create a new instance of <see cref="ScanResult" /> class.
        /// </summary>
        /// <param name="hostName">SelsaRen Audit host name.</param>
        /// <param name="port">SelsaRen Audit port.</param>
        public ScanResult(string hostName, int port)
        {
            this.HostName = hostName;
            this.Port = port;
        }

        /// <summary>
        /// SelsaRen Audit host name.
        /// </summary>
        public string HostName
        {
            get; private set;
        }

        /// <summary>
        /// SelsaRen Audit port.
        /// </summary>
        public int Port
        {
            get; private set;
        }
    }


    /// <summary>
    /// Scanner for SelsaRen Audit services.
    /// </summary>
    public class CentralScanner
    {
        /// <summary>
        /// This is a number of seconds, used as the discovery duration.
        /// </summary>
        private const int SCAN_TIMEOUT = 5;

        /// <summary>
        /// Scans the network for central installations and returns the services found.
        /// </summary>
        public static List<ScanResult> FindCentralServices()
        {
            List<ScanResult> result = new List<ScanResult>();
            try
            {
                // UDP discovery only sees services that answer a multicast probe on the local
                // subnet.
                DiscoveryClient discoveryClient = new DiscoveryClient(new UdpDiscoveryEndpoint());
                FindCriteria searchCriteria = new FindCriteria(typeof(SelsaRen.Audit.Shared.Communication.IService));
                // Find blocks for the whole duration and then returns whatever endpoints answered
                // in that time.
                searchCriteria.Duration = new TimeSpan(0, 0, SCAN_TIMEOUT);

                FindResponse results = discoveryClient.Find(searchCriteria);
                foreach (EndpointDiscoveryMetadata item in results.Endpoints)
                {
                    // Only the host and port are kept. The rest of the endpoint address and its
                    // metadata are dropped.
                    result.Add(new ScanResult(item.Address.Uri.Host, item.Address.Uri.Port));
                }
            }
            catch (Exception ex)
            {
                // A discovery failure is logged, and the endpoints found so far come back instead
                // of an exception; the list is empty if none were added.
                SelsaRen.Common.Logging.Logger.Exception(ex);
            }

            return result;
        }
    }
}
