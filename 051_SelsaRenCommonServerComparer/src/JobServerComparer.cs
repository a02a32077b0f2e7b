/*
 * Compares two job servers; from here the comparison reaches the agent's other objects. The base
 * comparer sets the outcome, and the result is tagged as a job server. When that outcome is Equal,
 * the server's own settings are checked by name on the result. Each child kind not excluded by
 * options.IgnoreObjectType is then passed to a comparer from ComparerFactory, and its results are
 * appended to the shared options.Resultset. SysAdminOnly and Name are checked only after all
 * children, and the server's own result is returned rather than added to Resultset.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.ServerComparer;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    /// <summary>
    /// Provides comparison functionality between two JobServer instances
    /// </summary>
    public class JobServerComparer : BaseComparer<JobServer>
    {
        /// <summary>
		/// Compares the source JobServer against the target JobServer
        /// </summary>
        public override ComparedObject CompareObjects(JobServer master, JobServer target, ComparisonOptions options)
        {            
            // if both are null => no comparison needed
            if (null == master && null == target) return null;
            // The result is used without a null check, so the base must return an object whenever
            // at least one side is non-null; the both-null case is the only one that returns null
            // above.
            ComparedObject result = base.CompareObjects(master, target, options);
            result.Type = ObjectType.JOBSERVER;

            // None of the child collections below are compared unless both sides are present.
            if (result.Result == ComparisonResult.Equal)
            {
                // compare generic properties
                CompareString("AgentDomainGroup", result, options);
                // Enumeration settings such as this one go through CompareProps with their enum
                // type argument. Only the string settings also receive the options.
                CompareProps<AgentLogLevels>("AgentLogLevel", result);
                CompareProps<AgentMailType>("AgentMailType", result);
                CompareProps<Int32>("AgentShutdownWaitTime", result);
                CompareString("DatabaseMailProfile", result, options);
                CompareString("ErrorLogFile", result, options);
                CompareString("HostLoginName", result, options);
                CompareProps<Int32>("IdleCpuDuration", result);
                CompareProps<Int32>("IdleCpuPercentage", result);
                CompareProps<Boolean>("IsCpuPollingEnabled", result);
                CompareProps<JobServerType>("JobServerType", result);
                CompareString("LocalHostAlias", result, options);
                CompareProps<Int32>("LoginTimeout", result);
                CompareProps<Int32>("MaximumHistoryRows", result);
                CompareProps<Int32>("MaximumJobHistoryRows", result);
                CompareString("MsxAccountCredentialName", result, options);
                CompareString("MsxAccountName", result, options);
                CompareString("MsxServerName", result, options);
                CompareString("NetSendRecipient", result, options);
                CompareProps<Boolean>("ReplaceAlertTokensEnabled", result);
                CompareProps<Boolean>("SaveInSentFolder", result);
                CompareString("ServiceAccount", result, options);
                CompareProps<ServiceStartMode>("ServiceStartMode", result);
                CompareProps<Boolean>("SqlAgentAutoStart", result);
                CompareString("SqlAgentMailProfile", result, options);
                CompareProps<Boolean>("SqlAgentRestart", result);
                CompareProps<Boolean>("SqlServerRestart", result);
                CompareProps<Boolean>("WriteOemErrorLog", result);
                // compare the job categories
                if (false == options.IgnoreObjectType[ObjectType.JOBCATEGORY]) options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(JobCategoryCollection)).CompareObjects(master.JobCategories, target.JobCategories, options));
                // compare the operator categories
                if (false == options.IgnoreObjectType[ObjectType.OPERATORCATEGORY]) options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(OperatorCategoryCollection)).CompareObjects(master.OperatorCategories, target.OperatorCategories, options));
                // compare the alert categories
                if (false == options.IgnoreObjectType[ObjectType.ALERTCATEGORY]) options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(AlertCategoryCollection)).CompareObjects(master.AlertCategories, target.AlertCategories, options));
                // compare the alert system
                if (false == options.IgnoreObjectType[ObjectType.ALERTSYSTEM]) options.Resultset.Add(ComparerFactory.GetObjectComparer(typeof(AlertSystem)).CompareObjects(master.AlertSystem, target.AlertSystem, options));
                // compare the alerts
                if (false == options.IgnoreObjectType[ObjectType.ALERT]) options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(AlertCollection)).CompareObjects(master.Alerts, target.Alerts, options));
                // compare the operators
                if (false == options.IgnoreObjectType[ObjectType.OPERATOR]) options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(OperatorCollection)).CompareObjects(master.Operators, target.Operators, options));
                // compare the target servers
                if (false == options.IgnoreObjectType[ObjectType.TARGETSERVER]) options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(TargetServerCollection)).CompareObjects(master.TargetServers, target.TargetServers, options));
                // compare the target server groups
                if (false == options.IgnoreObjectType[ObjectType.TARGETSERVERGROUP]) options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(TargetServerGroupCollection)).CompareObjects(master.TargetServerGroups, target.TargetServerGroups, options));
                // compare the jobs
                if (false == options.IgnoreObjectType[ObjectType.JOB]) options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(JobCollection)).CompareObjects(master.Jobs, target.Jobs, options));
                // compare the shared schedules
                if (false == options.IgnoreObjectType[ObjectType.JOBSCHEDULE]) options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(JobScheduleCollection)).CompareObjects(master.SharedSchedules, target.SharedSchedules, options));
                // compare the proxy accounts
                if (false == options.IgnoreObjectType[ObjectType.PROXYACCOUNT]) options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(ProxyAccountCollection)).CompareObjects(master.ProxyAccounts, target.ProxyAccounts, options));
                // This check runs after every child comparison. By this point the child results
                // are already in options.Resultset, grouped in this order: job, operator and alert
                // categories, the alert system, alerts, operators, target servers, target server
                // groups, jobs, shared schedules and proxy accounts. The alert system is the only
                // child compared as a single object, through GetObjectComparer, and it is added
                // with Add rather than AddRange.
                CompareProps<Boolean>("SysAdminOnly", result);
                // The JOBSCHEDULE flag gates both the shared schedules here and the per-job
                // schedules in JobComparer. Excluding JOB means the job collection comparer is not
                // called from here, so this call produces no job steps or job schedules.
                CompareString("Name", result, options);
            } 
            // When the base outcome is not Equal, no child kind is compared, so this call returns
            // only the server's own result and adds nothing to Resultset.
            return result;
		}
    }
}
