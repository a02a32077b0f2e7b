using System;
using System.ServiceModel;
using SelsaRen.Manage.Communications;
using SelsaRen.Manage.Shared.Classes;
using SelsaRen.Manage.Shared.Enums;

namespace SelsaRen.Manage.UI.Classes.UIService
{
    /// <summary>
    /// The single service object the console hosts for the agent's callbacks, on the address and binding
    /// ServiceUtils gives the agent's UIClient; every call goes to the handler set by SetServiceHandler.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class UIServer : IUI
    {
        private IUI m_serviceHandler;

        public void SetServiceHandler(IUI serviceHandler)
        {
            m_serviceHandler = serviceHandler;
        }

        public static NetTcpBinding GetTcpBinding()
        {
            return ServiceUtils.GetTcpBinding();
        }

        public static string GetUri(string machineAddress)
        {
            return ServiceUtils.GetUIUri(machineAddress);
        }

        public bool Ping()
        {
            return m_serviceHandler.Ping();
        }

        public void UpdateJobStatus(int jobId, JobStatusEnum status)
        {
            m_serviceHandler.UpdateJobStatus(jobId, status);
        }

        public void NotifyCommandExecuted(Guid jobId, OperationStatus status)
        {
            m_serviceHandler.NotifyCommandExecuted(jobId, status);
        }
    }
}
