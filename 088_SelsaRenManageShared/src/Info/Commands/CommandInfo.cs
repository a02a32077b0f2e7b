using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using SelsaRen.Manage.Shared.Enums;

namespace SelsaRen.Manage.Shared.Info.Commands
{
    /// <summary>
    /// Base of every job command the agent runs: discovery, health check, comparison, snapshot,
    /// documentation and T-SQL. The known types let a JobInfo carry any of them through the data
    /// contract serializer.
    /// </summary>
    [DataContract]
    [KnownType(nameof(GetKnownTypes))]
    public abstract class CommandInfo
    {
        private static IEnumerable<Type> GetKnownTypes()
        {
            return typeof(CommandInfo).Assembly.GetTypes().Where(t => !t.IsAbstract && typeof(CommandInfo).IsAssignableFrom(t));
        }

        public abstract string Action { get; }

        public abstract string CommandTargetInfo { get; set; }

        public abstract string Description { get; }

        public abstract string MaintainedServers { get; set; }

        public abstract string Message { get; set; }

        public abstract string ScheduleName { get; set; }

        public abstract List<SqlServerInfo> RefreshedServers { get; set; }

        public abstract void Cancel();

        public abstract JobResultEnum Execute(Action<int> progressChanged = null);
    }
}
