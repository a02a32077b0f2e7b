using SelsaRen.Comply.Shared.Messages;
using System;

namespace SelsaRen.Comply.Shared.Communication
{
    internal class ClientCallback : IClientCallback
    {
        public event EventHandler<SendMessageEventArgs> MessageReceived;
        public event EventHandler<SendMessageEventArgs> InternalMessageReceived;

        /// <summary>
        /// Invoked by Manager when some messages should be passed to Central or by Central when some messages should be passed to Manager.
        /// </summary>
        /// <param name="msg"></param>
        public void ClientProcessMessage(CommMessageBase msg)
        {
            SendMessageEventArgs args = new SendMessageEventArgs(msg);

            if (MessageReceived != null)
            {
                MessageReceived(this, args);
            }
        }

        /// <summary>
        /// Respond by Client (Central) to the messages send by Central (Client)
        /// </summary>
        /// <param name="message"></param>
        public void RecieveMessage(ReplyMessage<CommMessageBase> message)
        {
            SendMessageEventArgs args = new SendMessageEventArgs(null);
            args.ResponseMessage = message;

            if (InternalMessageReceived != null)
            {
                InternalMessageReceived(this, args);
            }
        }
    }
}
