/*
 * Data returned by web messaging: a short message, a link, content and a version number.
 */
using System;

namespace Quest.WebMessaging.Shared.Common
{
    public class WebMessagingResponse
    {
        public string ShortMessage { get; set; }

        public string PPLink { get; set; }

        public string Content { get; set; }

        public int Version { get; set; }
    }
}
