/*
 * Turns service callbacks into events: an incoming request raises MessageReceived, and a reply to
 * an earlier request raises InternalMessageReceived with only ResponseMessage set.
 */
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Messages;

namespace SelsaRen.Comply.Shared.Communication
{
	using System;

	/// <summary>
	/// Proxy object for servicemodel callbacks. Contains methods which are called from services.
	/// </summary>
	internal class ClientCallback : IClientCallback
	{
		/// <summary>
		/// Message recieved event
		/// </summary>
		public event EventHandler<SendMessageEventArgs> MessageReceived;
		public event EventHandler<SendMessageEventArgs> InternalMessageReceived;
		public void ClientProcessMessage(CommMessageBase msg)
		{
			// Copying the delegate first keeps an unsubscribe on another thread from nulling it
			// between the check and the call.
			var handler = MessageReceived;
            SendMessageEventArgs eventArg = new SendMessageEventArgs(msg);
			if (handler != null)
			{
				handler(this, eventArg);
			}
		}

		public void RecieveMessage(ReplyMessage<CommMessageBase> message)
		{
			var handler = InternalMessageReceived;
            // No request is attached here, because the handler matches the reply to its waiting
            // request by MessageId.
            SendMessageEventArgs eventArg = new SendMessageEventArgs(null);
            eventArg.ResponseMessage = message;
			if (handler != null)
			{
				handler(this, eventArg);
			}
		}
	}
}
