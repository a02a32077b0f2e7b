/*
 * Holds the fields deserialized from the service's JSON reply, which are handed to
 * OnMessageReceived handlers.
 */
namespace SelsaRen.Common.WebMessaging
{
	public class WebMessagingResponse
	{
		public string Content
		{
			get;
			set;
		}


		public bool Dismissible
		{
			get;
			set;
		}


		public string Id
		{
			get;
			set;
		}


		public string PPLink
		{
			get;
			set;
		}


		public string ShortMessage
		{
			get;
			set;
		}
	}
}
