using System;
using System.ServiceModel;
using SelsaRen.Manage.Shared.Classes;
using SelsaRen.Manage.Shared.Enums;

namespace SelsaRen.Manage.Communications
{
    /// <summary>
    /// The console's callback contract as the console hosts it (UIServer); the agent's client contract
    /// (UIServiceReference.IUI) is the same contract on the wire.
    /// </summary>
    [ServiceContract(Namespace = "http://tempuri.org/", Name = "IUI")]
    public interface IUI
    {
        [OperationContract]
        bool Ping();

        [OperationContract]
        void UpdateJobStatus(int jobId, JobStatusEnum status);

        [OperationContract]
        void NotifyCommandExecuted(Guid jobId, OperationStatus status);
    }
}
