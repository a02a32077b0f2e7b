/*
 * Event data pairing an incoming message with a reply slot that handlers fill; for reply
 * callbacks, Message is null.
 */
using System;

namespace SelsaRen.Audit.Shared.Communication
{
	public class SendMessageEventArgs : EventArgs
	{
		public SendMessageEventArgs(Messages.CommMessageBase msg)
		{
			this.Message = msg;
		}

		public Messages.CommMessageBase Message { get; private set; }

		public ReplyMessage<Messages.CommMessageBase> ResponseMessage { get; set; }
	}
}
