/*
 * Duplex callback target that turns incoming calls into events. Requests pushed by the server
 * raise MessageReceived with the message. Replies to this side's own requests raise
 * InternalMessageReceived, with Message null and only ResponseMessage set.
 */
using System;

namespace SelsaRen.Audit.Shared.Communication
{
	internal class ClientCallback : SelsaRen.Audit.Shared.Communication.IClientCallback
	{
		public event EventHandler<SendMessageEventArgs> InternalMessageReceived;
		public event EventHandler<SendMessageEventArgs> MessageReceived;

		public void ClientProcessMessage(Messages.CommMessageBase msg)
		{
			var e = new SendMessageEventArgs(msg);
			if (this.MessageReceived != null)
				this.MessageReceived(this, e);
		}

		public void RecieveMessage(ReplyMessage<Messages.CommMessageBase> message)
		{
			var e = new SendMessageEventArgs(null);
			e.ResponseMessage = message;
			if (this.InternalMessageReceived != null)
				this.InternalMessageReceived(this, e);
		}
	}
}
