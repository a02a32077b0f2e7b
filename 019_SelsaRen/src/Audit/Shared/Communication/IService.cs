/*
 * Defines the WCF duplex service contract clients call; the service pushes messages back through
 * IClientCallback.
 */
using System.ServiceModel;
using SelsaRen.Audit.Shared.Messages;

namespace SelsaRen.Audit.Shared.Communication
{
    [ServiceContract(CallbackContract = typeof(IClientCallback))]
    internal interface IService
    {
        [OperationContract(IsOneWay = false)]
        bool Ping(CommunicationId communincationId);

        [OperationContract(IsOneWay = true)]
        void RecieveMessage(ReplyMessage<CommMessageBase> msg);

        [OperationContract(IsOneWay = true)]
        void ServerProcessMessage(CommMessageBase msg);

        /// <summary>
        /// Default IsOneWay is false, so the caller waits for the returned reply.
        /// </summary>
        [OperationContract]
        ReplyMessage<IdMessage> SubscribeClient(IdMessage message);
    }
}
