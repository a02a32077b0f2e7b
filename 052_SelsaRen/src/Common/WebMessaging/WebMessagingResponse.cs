/*
 * Holds the fields decoded from the messaging service's JSON reply, which are passed to
 * OnMessageReceived handlers.
 */
namespace SelsaRen.Common.WebMessaging
{
    public class WebMessagingResponse
    {
        public string Content { get; set; }
        public bool Dismissible { get; set; }
        public string Id { get; set; }
        public string PPLink { get; set; }
        public string ShortMessage { get; set; }

        public WebMessagingResponse()
        {
        }
    }
}
