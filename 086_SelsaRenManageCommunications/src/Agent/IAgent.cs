using System;
using System.Collections.Generic;
using System.ServiceModel;
using SelsaRen.Common.CommonLib.Schedule;
using SelsaRen.Manage.Shared.Classes;
using SelsaRen.Manage.Shared.Enums;
using SelsaRen.Manage.Shared.Info;
using SelsaRen.Manage.Shared.ViewModels;

namespace SelsaRen.Manage.Communications.Agent
{
    /// <summary>
    /// The agent's service contract, as the agent implements it (AgentServiceHandler); the console's
    /// client contract (AgentServiceReference.IAgent) is the same contract on the wire. The command
    /// types travel as CommandInfo's known types.
    /// </summary>
    [ServiceContract(Namespace = "http://tempuri.org/", Name = "IAgent")]
    [ServiceKnownType(typeof(OneTimeSchedule))]
    [ServiceKnownType(typeof(RecurringSchedule))]
    [ServiceKnownType(typeof(DailySchedule))]
    [ServiceKnownType(typeof(WeeklySchedule))]
    [ServiceKnownType(typeof(MonthlySchedule))]
    public interface IAgent
    {
        [OperationContract]
        bool AddColumn(SqlInstanceAddressInfo instanceAddress, string database, string table, string column, string type);

        [OperationContract]
        bool CheckFilepath(SqlInstanceAddressInfo instanceAddress, string path);

        [OperationContract]
        void ExecuteCommand(Guid jobId, JobInfo job);

        [OperationContract]
        OperationStatus ExecuteCommandSync(JobInfo job);

        [OperationContract]
        bool GetLogFile(out byte[] data);

        [OperationContract]
        void Sync(SyncFlagsEnum flags);

        [OperationContract]
        List<CurrentJobInfo> GetProcessID(string dbName);

        [OperationContract]
        List<int> GetRunningJobs();

        [OperationContract]
        Version GetVersion();

        [OperationContract]
        bool IsAzure(SqlConnectionInfo sqlConnectionInfo);

        [OperationContract]
        bool IsServerRunning(SqlConnectionInfo connection);

        [OperationContract]
        void KillProcess(int id, string dbName);

        [OperationContract]
        bool Ping();

        [OperationContract]
        void RunJobNow(int jobId);

        [OperationContract]
        void SaveHealthServer(HealthCheckViewModel healthCheck);

        [OperationContract]
        bool StartAgentUpdater();

        [OperationContract]
        bool StopAgentUpdater();

        [OperationContract]
        void StoreAgentInfo(SqlConnectionInfo connection);

        [OperationContract]
        bool TestConnection(SqlConnectionInfo connection);

        [OperationContract]
        bool UpdateAgentUpdater(byte[] data);
    }
}
