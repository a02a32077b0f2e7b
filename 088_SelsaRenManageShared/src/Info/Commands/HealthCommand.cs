/*
 * Runs a chosen set of health-check rules against a list of servers and reports the outcome as
 * HTML. Execute loads the health-check rule project into the Controller, then walks ServerList.
 * Servers named in MaintainedServers or missing from RefreshedServers are listed as skipped; each
 * remaining server gets a master-database connection keyed by its Id. The rules whose IDs appear
 * in ListRules run over those connections through RunRulesUtils. CreateMassage renders the results
 * into HealthCommandResults, and Description also reads that output because the two share
 * m_stringBuilder.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Enforce.Engine.Model;
using SelsaRen.Manage.Shared.Classes.Helpers;
using SelsaRen.Manage.Shared.Enums;
using SelsaRen.Manage.Shared.Properties;
using SelsaRen.Manage.Shared.RunRules;
using SelsaRen.Manage.Shared.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace SelsaRen.Manage.Shared.Info.Commands
{
    /// <summary>
    /// Health check command 
    /// </summary>
    [DataContract]
    public class HealthCommand : CommandInfo
    {
        /// <summary>
        /// String builder for message
        /// </summary>
        private StringBuilder m_stringBuilder = new StringBuilder();

        public override string Action => Resources.Healthcheck_Action;
        /// <summary>
        /// Target for command
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public override string CommandTargetInfo { get; set; }

        /// <summary>
        /// Each read returns Controller.Instance, so every call in Execute works on that same
        /// object.
        /// </summary>
        public Controller dc => Controller.Instance;

        /// <summary>
        /// Returns the HTML table from the most recent CreateMassage call, or an empty string
        /// before any table has been built.
        /// </summary>
        public override string Description => m_stringBuilder?.ToString() ?? string.Empty;

        /// <summary>
        /// Health command results
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string HealthCommandResults { get; set; }

        /// <summary>
        /// Rule list
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public List<string> ListRules { get; set; }

        public override string MaintainedServers { get; set; }

        /// <summary>
        /// Message for executing JOB
        /// </summary>
        public override string Message { get; set; }

        /// <summary>
        /// Custom name of return parameter
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string ReturnName
        {
            get { return ScheduleName; }
            set { ScheduleName = value; }
        }

        /// <summary>
        /// Name of file
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public override string ScheduleName { get; set; }

        /// <summary>
        /// Server List
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public List<SqlServerInfo> ServerList { get; set; }

        /// <summary>
        /// Results from run rules
        /// </summary>
        public List<HealthCheckViewModel> Results { get; private set; } = new List<HealthCheckViewModel>();
        
        /// <summary>
        /// Catpured servers on command execute
        /// </summary>
        public override List<SqlServerInfo> RefreshedServers { get; set; }

        /// <summary>
        /// Cancel execute of health check command 
        /// </summary>
        public override void Cancel() { }

        /// <summary>
        /// Create message in HTLM for health check
        /// <param name="listHealth"> List of health check </param>
        /// </summary>
        public string CreateMassage(List<HealthCheckViewModel> listHealth)
        {
            // One builder is reused and cleared, so only the latest table survives, and
            // Description shows that table.
            if (m_stringBuilder == null)
            {
                m_stringBuilder = new StringBuilder();
            }

            m_stringBuilder.Clear();

            m_stringBuilder.AppendLine("<table>");
            m_stringBuilder.AppendLine("<tr></tr>");
            m_stringBuilder.AppendLine("<tr>");
            m_stringBuilder.AppendLine("<th>Server</th>");
            m_stringBuilder.AppendLine("<th>Result</th>");
            m_stringBuilder.AppendLine("<th>Rule</th>");
            m_stringBuilder.AppendLine("</tr>");
            foreach (var item in listHealth)
            {
                m_stringBuilder.AppendLine("<tr>");
                // The server cell takes the first result's OwnerView up to its first comma; for
                // example, OwnerView "SRV1,master" gives "SRV1".
                m_stringBuilder.AppendLine("<td>" + item.ResultSet.FirstOrDefault().OwnerView.Split(',').FirstOrDefault() + "</td>" + "<td></td>" + "<td></td>");
                m_stringBuilder.AppendLine("</tr>");
                // Each rule result gets its own row under the server row, with the server cell
                // left empty.
                foreach (var results in item.ResultSet)
                {
                    m_stringBuilder.AppendLine("<tr>");
                    m_stringBuilder.AppendLine("<td></td>" + "<td>" + results.Result + "</td>" + "<td>" + results.RuleName + "</td>");
                    m_stringBuilder.AppendLine("</tr>");
                }
            }

            m_stringBuilder.AppendLine("</table>");
            return m_stringBuilder.ToString();
        }

        /// <summary>
        /// Execute health check
        /// </summary>
        /// <param name="progressChanged"> Progress bar </param>
        /// <returns> Success value </returns>
        public override JobResultEnum Execute(Action<int> progressChanged)
        {
            try
            {
                StringBuilder stringBuilder = new StringBuilder();
                StringBuilder connectedServers = new StringBuilder();
                List<string> notRegistredServers = new List<string>();
                StringBuilder notRegistredServerResult = new StringBuilder();
                CommandTargetInfo = "Health check";
                // dc.Rules is looked up further down, so LoadProject must run before the ListRules
                // loop.
                dc.Initialize();
                dc.Application = Controller.EngineApplication.SelsaRenManage;
                //Load project
                string rulePath = RunRulesUtils.Instance.GetAllHealthCheckRulesFilePath();
                dc.LoadProject(rulePath);
                //Populate all conenctions
                Dictionary<int, SelsaRen.Common.MsSQL.Db.MsSQLConnectionInfo> connections = new Dictionary<int, SelsaRen.Common.MsSQL.Db.MsSQLConnectionInfo>();
                StringBuilder maintenenceServer = new StringBuilder();
                foreach (var ser in ServerList)
                {
                    bool foundServer = false;
                    bool isConnected = true;
                    // A null MaintainedServers means no server is treated as under maintenance.
                    // Otherwise the '|'-separated names are compared exactly with ServerName; for
                    // example, "A|B" marks the servers named A and B.
                    if (MaintainedServers != null)
                    {
                        foreach (var serMaint in MaintainedServers.Split('|'))
                        {
                            if (ser.DiscoveryParams.ServerInstance.ServerName == serMaint)
                            {
                                foundServer = true;
                                maintenenceServer.Append(serMaint);
                                maintenenceServer.AppendLine("<br/>");
                            }
                        }
                    }

                    // RefreshedServers is read without a null check, so it must be set before
                    // Execute. A server whose name is missing from it is reported as not
                    // registered and gets no connection.
                    if (!RefreshedServers.Any(x => x.DiscoveryParams.ServerInstance.ServerName.Equals(ser.DiscoveryParams.ServerInstance.ServerName)))
                    {
                        notRegistredServers.Add(ser.DiscoveryParams.ServerInstance.ServerName);
                        notRegistredServerResult.AppendLine(ser.DiscoveryParams.ServerInstance.ServerName);
                        notRegistredServerResult.AppendLine("<br/>");
                        isConnected = false;
                    }

                    stringBuilder.AppendLine(ser.DiscoveryParams.ServerInstance.ServerName);
                    // Only servers that are neither under maintenance nor missing from
                    // RefreshedServers get a connection. Each one is also listed in the message,
                    // prefixed with a line break.
                    if (!foundServer & isConnected)
                    {
                        connectedServers.AppendLine("<br/>");
                        connectedServers.AppendLine(ser.DiscoveryParams.ServerInstance.ServerName);
                        // The SqlConnection is only constructed, never opened, and serves to read
                        // DataSource from the built connection string.
                        System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection(ConnectionHelper.GetSqlConnectionString(ser.DiscoveryParams.ServerInstance));
                        // The key is ser.Id.Value, so Id must have a value. Two servers with the
                        // same Id make Add throw, and the catch turns that into Fail.
                        connections.Add(ser.Id.Value, new SelsaRen.Common.MsSQL.Db.MsSQLConnectionInfo(sqlConnection.DataSource, "master", ser.DiscoveryParams.ServerInstance.ServiceInstance.IsTrustedConnection, ser.DiscoveryParams.ServerInstance.ServiceInstance.Login, ser.DiscoveryParams.ServerInstance.ServiceInstance.Password, Microsoft.Data.SqlClient.SqlAuthenticationMethod.NotSpecified, false, true));
                    }
                }

                List<EnforceRulePrincipal> rules = new List<EnforceRulePrincipal>();
                // Each entry is matched against the text form of a rule's ID, and the rules are
                // run in the order they appear in ListRules.
                foreach (var row in ListRules)
                {
                    EnforceRulePrincipal rulePrincipal = dc.Rules.FirstOrDefault(x => x.ID.ToString().Equals(row));
                    rules.Add(rulePrincipal);
                }

                // Results is replaced on every run, so it holds only this execution's output.
                Results = RunRulesUtils.Instance.RunRules(dc, connections, rules);

                HealthCommandResults = CreateMassage(Results);

                // The base message lists only the servers the rules actually connected to.
                Message = Resources.Health_Message + connectedServers.ToString();

                // Only when some server was skipped are the results table and the skip lists
                // appended, and the job then returns Skipped rather than Success even though the
                // rules ran for the connected servers.
                if (maintenenceServer.Length > 0 || notRegistredServerResult.Length > 0)
                {
                    Message += "<br/><br/>" + HealthCommandResults;
                    if (maintenenceServer.Length > 0)
                    {
                        Message += "<br/><br/>" + Resources.ScheduledServersUnderMaintenance + Environment.NewLine + "<br/>" + maintenenceServer;
                    }
                    if (notRegistredServerResult.Length > 0)
                    {
                        Message += "<br/><br/>" + Resources.NotRegistredServers + "<br/>" + notRegistredServerResult;
                    }
                    return JobResultEnum.Skipped;
                } 
       
                return JobResultEnum.Success;
            }
            catch (Exception ex)
            {
                // Any failure while loading the project, building connections or running rules
                // ends here, logged, with its text in Message.
                Common.Logging.Logger.Exception(ex);
                Message = ex.Message;
                return JobResultEnum.Fail;
            }
        }

        /// <summary>
        /// Creates the named to display in the job log
        /// </summary>
        /// <returns>The display name to use in the job log</returns>
        public override string ToString()
        {
            return "Health check";
        }
    }
}
