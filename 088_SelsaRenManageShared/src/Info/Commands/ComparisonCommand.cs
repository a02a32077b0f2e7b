using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SelsaRen.Common.Logging;
using SelsaRen.Common.ServerComparer;
using SelsaRen.Manage.Shared.Comparison;
using SelsaRen.Manage.Shared.Enums;

namespace SelsaRen.Manage.Shared.Info.Commands
{
    /// <summary>
    /// Scheduled job that compares Source and Destination. Only DataMember members persist with a
    /// schedule, so ComparisonResults, Message and MaintainedServers are rebuilt or set at run
    /// time.
    /// </summary>
    [DataContract]
    public class ComparisonCommand : CommandInfo
    {
        /// <summary>
        /// Action type
        /// </summary>
        public override string Action => "Comparison";

        /// <summary>
        /// Comparison target description
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public override string CommandTargetInfo { get; set; }

        /// <summary>
        /// List of the connection strings 
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public List<string> ConnectionStrings { get; set; }

        /// <summary>
        /// Explanation of action to be executed
        /// </summary>
        public override string Description
        {
            // Shows whatever CommandTargetInfo holds. After a successful Execute that is the
            // result text, not the original target description.
            get { return string.Format(Properties.Resources.ComparisonOn, CommandTargetInfo); }
        }

        /// <summary>
        /// Information about destination sql server instance
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public SqlServerInfo Destination { get; set; }

        /// <summary>
        /// Filters
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public List<string> FilterList { get; set; }

        /// <summary>
        /// Object type filter
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public ObjectType[] Filters { get; set; }

        /// <summary>
        /// Comparison result
        /// </summary>
        public List<ComparedObjectViewModel> ComparisonResults;

        /// <summary>
        /// Server that will have compare operation skipped
        /// </summary>
        public override string MaintainedServers { get; set; }

        /// <summary>
        /// Contains information about the result
        /// </summary>
        public override string Message { get; set; }

        /// <summary>
        /// Name of compare file
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string ReturnName { get => ScheduleName; set => ScheduleName = value; }

        /// <summary>
        /// Name of Schedule
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public override string ScheduleName { get; set; }

        /// <summary>
        /// Information about source sql server instance
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public SqlServerInfo Source { get; set; }

        /// <summary>
        /// Template Name
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string TemplateName { get; set; }

        /// <summary>
        /// List of servers for refresh
        /// </summary>
        public override List<SqlServerInfo> RefreshedServers { get; set; }

        /// <summary>
        /// Cancel command
        /// </summary>
        public override void Cancel()
        {
        }

        /// <summary>
        /// Run comparison command
        /// </summary>
        /// <param name="progressChanged">Method provided for progress update</param>
        /// <returns>Execution result (success, fail)</returns>
        public override JobResultEnum Execute(Action<int> progressChanged)
        {
            try
            {
                // MaintainedServers is a '|'-separated list. Matching is exact and case-sensitive
                // against ServerName. A match on either side skips the job before any connection
                // is made.
                if (!string.IsNullOrEmpty(MaintainedServers))
                {
                    foreach (var maintainedServer in MaintainedServers.Split('|'))
                    {
                        if (maintainedServer == Source.DiscoveryParams.ServerInstance.ServerName ||
                            maintainedServer == Destination.DiscoveryParams.ServerInstance.ServerName)
                        {
                            Message = Shared.Properties.Resources.ComparisonOperationSkipped;
                            return JobResultEnum.Skipped;
                        }
                    }
                }

                // A null final argument is passed to Compare. Results are kept only in memory on
                // this instance.
                ComparisonResults = ComparisonUtils.Instance.Compare(Source, Destination, Filters, null);
                // Updated only on success, so a failed or skipped run keeps the previous
                // description.
                CommandTargetInfo = Shared.Properties.Resources.Comparison_Message + Source + " & " + Destination;
                Message = CommandTargetInfo;
                return JobResultEnum.Success;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                // On failure the exception text becomes Message and the job reports Fail without
                // rethrowing.
                Message = ex.Message;
                return JobResultEnum.Fail;
            }
        }

        /// <summary>
        /// ToString method override for this class
        /// </summary>
        /// <returns>Describes current object</returns>
        public override string ToString()
        {
            return string.Format(Properties.Resources.ComparisonOn, CommandTargetInfo);
        }
    }
}
