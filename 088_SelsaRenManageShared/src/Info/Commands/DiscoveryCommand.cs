using SelsaRen.Activation;
using SelsaRen.Common.Discovery;
using SelsaRen.Common.Logging;
using SelsaRen.Manage.Shared.Classes;
using SelsaRen.Manage.Shared.Classes.Helpers;
using SelsaRen.Manage.Shared.Discovery;
using SelsaRen.Manage.Shared.Enums;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace SelsaRen.Manage.Shared.Info.Commands
{
    /// <summary>
    /// Scan server local datatabases job
    /// </summary>
    [DataContract]
    public class DiscoveryCommand : CommandInfo
    {
        #region /// Class members ///

        /// <summary>
        /// Task Cancelation
        /// </summary>
        private CancellationTokenSource m_cts;

        /// <summary>
        /// Discovery manager
        /// </summary>
        [DataMember]
        public DiscoveryManager Manager { get; set; } = new DiscoveryManager();

        /// <summary>
        /// List of all instances 
        /// </summary>
        private List<ServiceInstance> m_foundInstances = new List<ServiceInstance>();

        #endregion /// Class members ///

        #region /// Properties ///
        /// <summary>
        /// Gets the string displayed as a job action in the audit
        /// </summary>
        public override string Action
        {
            // Reuses ToString so the audit and the job log show the same action text.
            get { return ToString(); }
        }

        /// <summary>
        /// Returns path for discovery audit
        /// </summary>
        private string DiscoveryAuditPath
        {
            get
            {
                // One file holds the audit lists of all discovery jobs; each entry is keyed by job
                // id.
                return Path.Combine(Classes.Utils.DiscoveryXMLFolder, "DiscoveryAuditServers.xml");
            }
        }

        /// <summary>
        /// Command Target
        /// </summary>
        /// <value>
        /// Target of the command
        /// </value>
        [DataMember(EmitDefaultValue = false)]
        public override string CommandTargetInfo { get; set; }

        /// <summary>
        /// Gets the description of the job
        /// </summary>
        public override string Description
        {
            get { return null; }
        }

        /// <summary>
        /// Server discovery command results
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string DiscoveryCommandResults { get; set; }

        /// <summary>
        /// Folder path for saving discovered services
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string DiscoverySchedulerFolder { get; set; }


        /// <summary>
        /// Custom display name for return parameter
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string DisplayName { get; set; }

        /// <summary>
        /// Domain login
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string DomainLogin { get; set; }

        /// <summary>
        /// Domain name for server discoevry
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string DomainName { get; set; }

        /// <summary>
        /// Domain password
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string DomainPassword { get; set; }

        /// <summary>
        /// Flag for DSE
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool DomainScanEnabled { get; set; }

        /// <summary>
        /// Start value for IP range
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string IpRangeFrom { get; set; }

        /// <summary>
        /// End Value for IP Range
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string IpRangeTo { get; set; }

        /// <summary>
        /// Flag fpr IP scan
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool IpScanEnabled { get; set; }

        /// <summary>
        /// Scan is done
        /// </summary>
        public bool IsScanned { get; set; }

        /// <summary>
        /// Servers under maintenance
        /// </summary>
        public override string MaintainedServers { get; set; }

        /// <summary>
        /// Result of command
        /// </summary>
        public override string Message { get; set; }

        /// <summary>
        /// Start value in port range
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public int PortRangeFrom { get; set; }

        /// <summary>
        /// End value in port range
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public int PortRangeTo { get; set; }

        /// <summary>
        /// Flag for PSE
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool PortScanEnabled { get; set; }

        /// <summary>
        /// Custom name of return parameter
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string ReturnName
        {
            // Alias of ScheduleName; both are data members, so the same value is written twice.
            get { return ScheduleName; }
            set { ScheduleName = value; }
        }

        /// <summary>
        /// Name of file
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public override string ScheduleName { get; set; }

        /// <summary>
        /// Save Results
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool SchedulerSaveResults { get; set; }

        /// <summary>
        /// Flag for SMCSE
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool ScmScanEnabled { get; set; }

        /// <summary>
        /// Flag for SBE
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool SQLScanEnabled { get; set; }

        /// <summary>
        /// Flag for SASE
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool SSASScanEnabled { get; set; }

        /// <summary>
        /// Flag for SISE
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool SSISScanEnabled { get; set; }

        /// <summary>
        /// Flag for SRE
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool SsrpScanEnabled { get; set; }

        /// <summary>
        /// Flag For SSRSE
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool SSRSScanEnabled { get; set; }

        /// <summary>
        /// Flag for WSE
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool WmiScanEnabled { get; set; }

        /// <summary>
        /// Catpured servers on command execute
        /// </summary>
        public override List<SqlServerInfo> RefreshedServers { get; set; }

        #endregion /// Properties ///

        #region /// Public methods ///

        public override void Cancel() { }

        /// <summary>
        /// Check number of license
        /// </summary>
        /// <param name="servers">Number of registered servers</param>
        /// <returns>Return true if licenser is not exceeded</returns>
        public bool CheckLicence(int servers)
        {
            // The check fails when the already registered servers use up the licences, or when the
            // discovered instances exceed what is left. With 10 licences and 7 registered servers,
            // 3 discovered instances pass (3 > 3 is false) and 4 fail.
            int instanceCount = servers;
            ActivationManager am = ActivationManager.Instance(null);
            int licenceApp = am.NumberOfLicenses;
            // In this state the limit becomes Int32.MaxValue, so in practice only the instance
            // count can fail the check.
            if (ActivationManager.Instance(null).State == ActivationState.NoLicenceNeededForConnectionsLessThanMax)
            {
                licenceApp = Int32.MaxValue;
            }

            if (instanceCount >= licenceApp)
            {
                return false;
            }

            if (Manager.AllInstances.Count > licenceApp - instanceCount)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Create HTML message
        /// </summary>
        /// <param name="list"> List of discovered instances </param>
        /// <returns> HTML string </returns>
        public string CreateMessage(List<ServerInstance> list)
        {
            // The builder is shared with CreateMessageAudit and cleared on each call, so take the
            // returned string before calling either method again.
            if (m_stringBuilder == null)
            {
                m_stringBuilder = new StringBuilder();
            }

            m_stringBuilder.Clear();

            m_stringBuilder.AppendLine("<p></p>");
            m_stringBuilder.AppendLine("<table>");
            m_stringBuilder.AppendLine("<tr>");
            m_stringBuilder.AppendLine("<th>Server</th>");
            m_stringBuilder.AppendLine("<th>Type</th>");
            m_stringBuilder.AppendLine("<th>Version number</th>");
            m_stringBuilder.AppendLine("</tr>");

            foreach (ServerInstance item in list)
            {
                m_stringBuilder.AppendLine("<tr>");
                m_stringBuilder.AppendLine("<td>" + item.ServerName + "</td>");
                m_stringBuilder.AppendLine("<td>" + item.Type + "</td>");
                m_stringBuilder.AppendLine("<td>" + item.Version + "</td>");
                m_stringBuilder.AppendLine("</tr>");
            }

            m_stringBuilder.AppendLine("</table>");
            return m_stringBuilder.ToString();
        }

        /// <summary>
        /// Create HTML message for saving audit results
        /// </summary>
        /// <param name="servers"> List of discovered servers </param>
        /// <returns> HTML string </returns>
        public string CreateMessageAudit(List<string> servers)
        {
            if (m_stringBuilder == null)
            {
                m_stringBuilder = new StringBuilder();
            }

            m_stringBuilder.Clear();

            m_stringBuilder.AppendLine("<p></p>");
            m_stringBuilder.AppendLine("<table>");
            m_stringBuilder.AppendLine("<tr>");
            m_stringBuilder.AppendLine("<th>Server</th>");
            m_stringBuilder.AppendLine("</tr>");

            foreach (string item in servers)
            {
                m_stringBuilder.AppendLine("<tr>");
                m_stringBuilder.AppendLine("<td>" + item + "</td>");
                m_stringBuilder.AppendLine("</tr>");
            }

            m_stringBuilder.AppendLine("</table>");
            return m_stringBuilder.ToString();
        }

        /// <summary>
        /// Execute server discovery command
        /// </summary>
        /// <param name="progressChanged"> Progress bar </param>
        /// <returns> Success value </returns>
        public override JobResultEnum Execute(System.Action<int> progressChanged)
        {
            try
            {
                CommandTargetInfo = "Scan action";

                // Runs the async scan on the thread pool and blocks, so Execute stays synchronous.
                // A failure in Scan arrives wrapped in an AggregateException and is handled below.
                Task task = Task.Run(async () => { await Scan(); });
                task.Wait();
                // Taken only after the scan has finished, so the list is complete.
                m_foundInstances = Manager.AllInstances;
                Message = FormatMessage();
                // Reports success whatever the number of instances found, including zero.
                return JobResultEnum.Success;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                Message = ex.Message;
                return JobResultEnum.Fail;
            }
        }

        /// <summary>
        /// Creates a list of all registered servers.
        /// </summary>
        /// <param name="jobID"> The job id of the command that we display in job details grid </param>
        /// <returns>A list of all servers discovered with specified command ID</returns>
        public List<string> GetAllAuditServers(int jobID)
        {
            // Returns the servers of the first entry with this job id. Returns an empty list when
            // the file or the entry is missing. A deserialization error is not caught here and
            // reaches the caller.
            XMLDiscoveryAudit xmlDiscoveryAudit = new XMLDiscoveryAudit();
            if (File.Exists(DiscoveryAuditPath))
            {
                List<XMLDiscoveryAudit> xmlDiscoveryAuditDeserialize = new List<XMLDiscoveryAudit>();
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(List<XMLDiscoveryAudit>));
                StreamReader streamReader = new StreamReader(DiscoveryAuditPath);
                xmlDiscoveryAuditDeserialize = (List<XMLDiscoveryAudit>)xmlSerializer.Deserialize(streamReader);

                streamReader.Close();

                var xmlDiscoveryAuditLinq = xmlDiscoveryAuditDeserialize.Where(i => i.JobId == jobID);
                if (xmlDiscoveryAuditLinq.FirstOrDefault() != null)
                {
                    return xmlDiscoveryAuditLinq.FirstOrDefault().Servers;
                }
            }

            return new List<string>();
        }

        /// <summary>
        /// Return discovered instances to view
        /// </summary>
        /// <param name="servers"> List of registered servers </param>
        /// <param name="folder"> Set the folder path for the discovered servers </param>
        /// <returns> List of discovered instances </returns>
        [SuppressMessage("Resharper", "ReplaceWithStringIsNullOrEmpty")]
        public List<ServerInstance> GetResults(List<SqlServerInfo> servers, string folder)
        {
            // Only instances not already in the registered servers end up in the result.
            List<ServerInstance> foundInstances = new List<ServerInstance>();

            foreach (ServiceInstance item in Manager.AllInstances)
            {
                ServerInstance instance = new ServerInstance(item);
                SqlInstanceAddressInfo sqlInstanceAddressInfo =
                new SqlInstanceAddressInfo(instance.Server, instance.Instance);
                SqlServerInfo server =
                    new SqlServerInfo(sqlInstanceAddressInfo)
                    {
                        DiscoveryParams = new DiscoveryParams(instance),
                        Folder = folder != string.Empty ? new FolderInfo(folder) : new FolderInfo(instance.Folder)
                    };
                // Server and instance are compared with exact, case-sensitive Equals.
                IEnumerable<SqlServerInfo> foundServers = servers.Where(i =>
                        i.DiscoveryParams.ServerInstance.Server.Equals(server.DiscoveryParams.ServerInstance.Server) &&
                        i.DiscoveryParams.ServerInstance.Instance.Equals(server.DiscoveryParams.ServerInstance.Instance));
                if (foundServers.Count() == 0)
                {
                    foundInstances.Add(instance);
                }
            }
            // The HTML report lists only the new instances, not every instance found.
            DiscoveryCommandResults = CreateMessage(foundInstances);
            return foundInstances;
        }

        /// <summary>
        /// Return discovered servers to view
        /// </summary>
        /// <param name="jobID"> The job id of the command that we display in job details grid</param>
        /// <returns> List of discovered instances </returns>
        public List<string> GetResultsAudit(int jobID)
        {
            List<string> newDiscoveryAuditServers = new List<string>();
            // Stored entries for this job serve as the baseline for what counts as new.
            List<string> discoveryAdditServersFromXML = GetAllAuditServers(jobID);

            foreach (ServiceInstance item in Manager.AllInstances)
            {
                ServerInstance instance = new ServerInstance(item);
                // Builds the key "server\instance", which must match the strings stored in the
                // audit file.
                string server = string.Format("{0}\\{1}", instance.Server, instance.Instance);
                IEnumerable<string> foundServers = discoveryAdditServersFromXML.Where(i => i.Equals(server));
                if (foundServers.Count() == 0)
                {
                    newDiscoveryAuditServers.Add(server);
                }
            }

            // The report shows only the servers not seen before for this job.
            DiscoveryCommandResults = CreateMessageAudit(newDiscoveryAuditServers);
            // Union drops duplicates, keeping the stored servers first and the new ones after
            // them.
            return discoveryAdditServersFromXML.Union(newDiscoveryAuditServers).ToList();
        }

        /// <summary>
        /// Method for saving results
        /// </summary>
        /// <param name="serverInstance">  List of discovered servers  </param>
        /// <param name="jobID">           The job id of the command   </param>
        public void SaveDiscoveryAuditResultsToXML(List<string> serverInstance, int jobID)
        {
            // Replaces the server list of an existing entry for this job, or adds a new entry. The
            // whole file is rewritten each time.
            XMLDiscoveryAudit xmlDiscoveryAudit = new XMLDiscoveryAudit();
            xmlDiscoveryAudit.JobId = jobID;
            xmlDiscoveryAudit.Servers = serverInstance;

            if (File.Exists(DiscoveryAuditPath))
            {
                try
                {
                    List<XMLDiscoveryAudit> xmlDiscoveryAuditDeserialize = new List<XMLDiscoveryAudit>();
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(List<XMLDiscoveryAudit>));
                    StreamReader streamReader = new StreamReader(DiscoveryAuditPath);
                    xmlDiscoveryAuditDeserialize = (List<XMLDiscoveryAudit>)xmlSerializer.Deserialize(streamReader);
                    streamReader.Close();

                    var xmlDiscoveryAuditLinq = xmlDiscoveryAuditDeserialize.Where(i => i.JobId == xmlDiscoveryAudit.JobId);
                    if (xmlDiscoveryAuditLinq.FirstOrDefault() != null)
                    {
                        xmlDiscoveryAuditLinq.FirstOrDefault().Servers = xmlDiscoveryAudit.Servers;
                    }
                    else
                    {
                        xmlDiscoveryAuditDeserialize.Add(xmlDiscoveryAudit);
                    }

                    xmlSerializer = new XmlSerializer(typeof(List<XMLDiscoveryAudit>));
                    // File.Create truncates the file, so the full list is written back, not only
                    // this job's entry.
                    FileStream fileStream = File.Create(DiscoveryAuditPath);
                    xmlSerializer.Serialize(fileStream, xmlDiscoveryAuditDeserialize);
                    fileStream.Close();
                }
                catch (Exception ex)
                {
                    // Errors while updating an existing file are only logged. Errors in the else
                    // branch, where the file is first created, reach the caller.
                    Logger.Exception(ex);
                }
            }
            else
            {
                List<XMLDiscoveryAudit> xmlDiscoveryAudits = new List<XMLDiscoveryAudit>();
                xmlDiscoveryAudits.Add(xmlDiscoveryAudit);
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(List<XMLDiscoveryAudit>));
                FileStream fileStream = File.Create(DiscoveryAuditPath);
                xmlSerializer.Serialize(fileStream, xmlDiscoveryAudits);
                fileStream.Close();
            }
        }

        /// <summary>
        /// Scan discovery
        /// </summary>
        /// <returns> Returns task for awaiting scan </returns>
        public async Task Scan(bool isScheduledScan = false)
        {
            // A new token source is made for every scan. Cancel is empty, so none of the shown
            // code cancels the token.
            CreateNewCancellationToken();
            // AutoLogin is turned off before the scan starts.
            Manager.AutoLogin = false;
            await Manager.Scan(m_cts.Token, isScheduledScan);
            // Set only after the scan completes without an exception.
            IsScanned = true;
        }

        /// <summary>
        /// Creates the named to display in the job log
        /// </summary>
        /// <returns>The display name to use in the job log</returns>
        public override string ToString()
        {
            return "Server discovery";
        }

        #endregion /// Public methods ///

        #region /// Privates ///

        /// <summary>
        /// Create new Token
        /// </summary>
        private void CreateNewCancellationToken()
        {
            m_cts = new CancellationTokenSource();
        }

        /// <summary>
        /// String builder for message
        /// </summary>
        private StringBuilder m_stringBuilder = new StringBuilder();

        /// <summary>
        /// Format a message string
        /// </summary>
        /// <returns> Message string </returns>
        private string FormatMessage()
        {
            string method = "";

            // Domain scan takes precedence over the IP range. The flags are read from Manager, not
            // from this command's own properties.
            if (Manager.DomainScanEnabled)
            {
                method = "On Domain " + Manager.DomainName;
            }
            else
            {
                if (Manager.IpRangeScanEnabled)
                {
                    method = "Using IP range scan from " + Manager.IpRangeStart + " to " + Manager.IpRangeEnd;
                }
                else
                {
                    // Any other setting is reported as the remaining methods.
                    method = "Using other methods (WMI, SCM, SSRP, registry)";
                }
            }

            return Properties.Resources.Discovery_Message + method;
        }
        #endregion /// Privates ///
    }
}
