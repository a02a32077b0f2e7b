using System;
using SelsaRen.Comply.Shared.Messages;

namespace SelsaRen.Comply.Shared.Communication
{
	public class SendMessageEventArgs : EventArgs
	{
		public SendMessageEventArgs(CommMessageBase msg)
		{
			this.Message = msg;
		}

		public CommMessageBase Message { get; private set; }

		public ReplyMessage<CommMessageBase> ResponseMessage { get; set; }
	}
}
