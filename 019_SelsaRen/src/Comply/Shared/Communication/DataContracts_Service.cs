using System.Linq;
using System.ServiceModel;
using SelsaRen.Comply.Shared.Messages;
using SelsaRen.Comply.Shared.Settings;

namespace SelsaRen.Comply.Shared.Communication
{   
    /// <summary>
    /// A service contract between client and server
    /// </summary>
    [ServiceContract(CallbackContract = typeof(IClientCallback))]
    interface IService
    {
        /// <summary>
        /// Subscribe client to service
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        [OperationContract()]
        ReplyMessage<CommMessageBase> SubscribeClient(IdMessage message);

        /// <summary>
        /// Ping service
        /// </summary>
        /// <param name="communincationId"></param>
        /// <returns></returns>
        [OperationContract(IsOneWay = false)]
        bool Ping(CommunicationId communincationId);

        /// <summary>
        /// Message from client to server
        /// </summary>
        /// <param name="msg"></param>
        [OperationContract(IsOneWay = true)]
        void ServerProcessMessage(CommMessageBase msg);

        /// <summary>
        /// Reply message from server to client
        /// </summary>
        /// <param name="msg"></param>
        [OperationContract(IsOneWay = true)]
        void RecieveMessage(ReplyMessage<CommMessageBase> msg);
    }   

    /// <summary>
    /// The server calls this on the client over the duplex channel set up by SubscribeClient.
    /// </summary>
    interface IClientCallback
    {
        /// <summary>
        /// Request from server to client
        /// </summary>
        /// <param name="msg"></param>
        [OperationContract(IsOneWay = true)]
        void ClientProcessMessage(CommMessageBase msg);

        /// <summary>
        /// Reply message from client to server
        /// </summary>
        /// <param name="msg"></param>
        [OperationContract(IsOneWay = true)]
        void RecieveMessage(ReplyMessage<CommMessageBase> msg);
    }
}
