using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SelsaRen.Common.Logging;
using SelsaRen.Common.ServerLoader;
using SelsaRen.Manage.Shared.Comparison;
using SelsaRen.Manage.Shared.Enums;

namespace SelsaRen.Manage.Shared.Info.Commands
{
    /// <summary>
    /// Scheduled snapshot job: saves one snapshot file per connection string, of the object types
    /// in Filters, named from TemplateName.
    /// </summary>
    [DataContract]
    public class SnapshotCommand : CommandInfo
    {
        public override string Action => "Snapshot";

        [DataMember(EmitDefaultValue = false)]
        public override string CommandTargetInfo { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public List<string> ConnectionStrings { get; set; }

        public override string Description => "Snapshot of " + CommandTargetInfo;

        [DataMember(EmitDefaultValue = false)]
        public List<string> FilterList { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public SnapObjectType[] Filters { get; set; }

        public override string MaintainedServers { get; set; }

        public override string Message { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string ReturnName { get => ScheduleName; set => ScheduleName = value; }

        [DataMember(EmitDefaultValue = false)]
        public override string ScheduleName { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public SqlServerInfo SqlServerInfo { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string TemplateName { get; set; }

        public override List<SqlServerInfo> RefreshedServers { get; set; }

        public override void Cancel()
        {
        }

        public override JobResultEnum Execute(Action<int> progressChanged)
        {
            try
            {
                if (!string.IsNullOrEmpty(MaintainedServers) && SqlServerInfo?.DiscoveryParams != null)
                {
                    foreach (var maintainedServer in MaintainedServers.Split('|'))
                    {
                        if (maintainedServer == SqlServerInfo.DiscoveryParams.ServerInstance.ServerName)
                        {
                            Message = "Snapshot skipped: the server is under maintenance.";
                            return JobResultEnum.Skipped;
                        }
                    }
                }

                ComparisonUtils.Instance.CreateSnapshot(Filters, ConnectionStrings, TemplateName);
                Message = Description;
                return JobResultEnum.Success;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                Message = ex.Message;
                return JobResultEnum.Fail;
            }
        }

        public override string ToString()
        {
            return Description;
        }
    }
}
