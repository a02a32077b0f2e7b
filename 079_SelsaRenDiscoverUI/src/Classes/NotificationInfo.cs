/*
 * Holds the notification email addresses and the events to notify on. The list starts empty rather
 * than null.
 */
using System.Collections.Generic;

namespace SelsaRen.Discover.UI.Classes
{
    public class NotificationInfo
    {
        public List<string> EmailAddresses { get; set; } = new List<string>();
        public Enums.NotificationEvent NotifyEvents { get; set; }

        public NotificationInfo()
        {

        }
    }
}
