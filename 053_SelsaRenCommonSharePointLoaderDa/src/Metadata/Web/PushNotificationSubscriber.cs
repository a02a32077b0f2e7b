using SelsaRen.Common.SharePointLoader.Data.Metadata.Security;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Web
{
    /// <summary>
    /// Wraps one push notification subscriber of a web; WebMetadata builds these.
    /// </summary>
    public class PushNotificationSubscriber : BaseMetadata
    {
        public PushNotificationSubscriber(object spObject) : base(spObject)
        {
        }
        /// <summary>The user that is subscribing to push notifications.</summary>
        /// <returns>The subscribing user.</returns>
        public User User { get; internal set; }
    }
}
