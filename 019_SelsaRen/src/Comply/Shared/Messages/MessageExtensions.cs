/*
 * Extension that wraps any message in a ReplyMessage of its own type.
 */
namespace SelsaRen.Comply.Shared.Messages
{
	public static class MessageExtensions
	{
		public static ReplyMessage<T> AsReply<T>(this T message) where T : CommMessageBase
		{
			return new ReplyMessage<T>(message);
		}
	}
}
