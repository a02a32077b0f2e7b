using System;
using System.Collections.Generic;
using System.ServiceModel;
using SelsaRen.Manage.Shared.Classes;
using SelsaRen.Manage.Shared.Enums;
using SelsaRen.Manage.Shared.Info;
using SelsaRen.Manage.Shared.ViewModels;

namespace SelsaRen.Manage.Communications.Agent
{
    /// <summary>
    /// The single service object the agent hosts: every call goes to the handler set by SetServiceHandler.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class AgentServer : IAgent
    {
        private IAgent m_serviceHandler;

        public void SetServiceHandler(IAgent serviceHandler)
        {
            m_serviceHandler = serviceHandler;
        }

        public static NetTcpBinding GetTcpBinding()
        {
            return ServiceUtils.GetTcpBinding();
        }

        public static string GetUri(string machineAddress)
        {
            return ServiceUtils.GetAgentUri(machineAddress);
        }

        public bool AddColumn(SqlInstanceAddressInfo instanceAddress, string database, string table, string column, string type)
        {
            return m_serviceHandler.AddColumn(instanceAddress, database, table, column, type);
        }

        public bool CheckFilepath(SqlInstanceAddressInfo instanceAddress, string path)
        {
            return m_serviceHandler.CheckFilepath(instanceAddress, path);
        }

        public void ExecuteCommand(Guid jobId, JobInfo job)
        {
            m_serviceHandler.ExecuteCommand(jobId, job);
        }

        public OperationStatus ExecuteCommandSync(JobInfo job)
        {
            return m_serviceHandler.ExecuteCommandSync(job);
        }

        public bool GetLogFile(out byte[] data)
        {
            return m_serviceHandler.GetLogFile(out data);
        }

        public void Sync(SyncFlagsEnum flags)
        {
            m_serviceHandler.Sync(flags);
        }

        public List<CurrentJobInfo> GetProcessID(string dbName)
        {
            return m_serviceHandler.GetProcessID(dbName);
        }

        public List<int> GetRunningJobs()
        {
            return m_serviceHandler.GetRunningJobs();
        }

        public Version GetVersion()
        {
            return m_serviceHandler.GetVersion();
        }

        public bool IsAzure(SqlConnectionInfo sqlConnectionInfo)
        {
            return m_serviceHandler.IsAzure(sqlConnectionInfo);
        }

        public bool IsServerRunning(SqlConnectionInfo connection)
        {
            return m_serviceHandler.IsServerRunning(connection);
        }

        public void KillProcess(int id, string dbName)
        {
            m_serviceHandler.KillProcess(id, dbName);
        }

        public bool Ping()
        {
            return m_serviceHandler.Ping();
        }

        public void RunJobNow(int jobId)
        {
            m_serviceHandler.RunJobNow(jobId);
        }

        public void SaveHealthServer(HealthCheckViewModel healthCheck)
        {
            m_serviceHandler.SaveHealthServer(healthCheck);
        }

        public bool StartAgentUpdater()
        {
            return m_serviceHandler.StartAgentUpdater();
        }

        public bool StopAgentUpdater()
        {
            return m_serviceHandler.StopAgentUpdater();
        }

        public void StoreAgentInfo(SqlConnectionInfo connection)
        {
            m_serviceHandler.StoreAgentInfo(connection);
        }

        public bool TestConnection(SqlConnectionInfo connection)
        {
            return m_serviceHandler.TestConnection(connection);
        }

        public bool UpdateAgentUpdater(byte[] data)
        {
            return m_serviceHandler.UpdateAgentUpdater(data);
        }
    }
}
