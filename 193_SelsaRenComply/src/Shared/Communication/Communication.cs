using SelsaRen.Comply.Shared.Messages;
using System.ServiceModel;

namespace SelsaRen.Comply.Shared.Communication
{
    /// <summary>
    /// The callback contract lets the server push messages to each subscribed client over the same
    /// duplex channel.
    /// </summary>
    [ServiceContract(CallbackContract = typeof(IClientCallback))]
    internal interface IService 
    {
        /// <summary>
        /// Register single client 
        /// </summary>
        [OperationContract]
        ReplyMessage<CommMessageBase> SubscribeClient(IdMessage message);

        /// <summary>
        /// Send message to server from any client
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void ServerProcessMessage(CommMessageBase msg);

        /// <summary>
        /// One-way, so the caller gets no reply or fault and returns as soon as the message is
        /// sent.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void RecieveMessage(ReplyMessage<CommMessageBase> msg);
    }

    /// <summary>
    /// Callback
    /// </summary>
    internal interface IClientCallback 
    {
        /// <summary>
        /// Recieve one message for client 
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void ClientProcessMessage(CommMessageBase msg);
        
        /// <summary>
        /// Recieve one reply message 
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void RecieveMessage(ReplyMessage<CommMessageBase> msg);
    }




}
