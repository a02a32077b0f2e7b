/*
 * Declares the WCF callback contract through which the service pushes one-way messages and replies
 * to a client.
 */
using System.ServiceModel;
using SelsaRen.Audit.Shared.Messages;

namespace SelsaRen.Audit.Shared.Communication
{
    internal interface IClientCallback
    {
        [OperationContract(IsOneWay = true)]
        void ClientProcessMessage(CommMessageBase msg);

        [OperationContract(IsOneWay = true)]
        void RecieveMessage(ReplyMessage<CommMessageBase> msg);
    }
}
