namespace SelsaRen.Common.UI
{
    /// <summary>
    /// Only controls extra messages; the default welcome message is outside this flag.
    /// </summary>
    public interface IWebMessagingOptions
    {
        /// <summary>
        /// Indicates if application will show messages in addition to default welcome message
        /// </summary>
        bool ShowWebMessaging { get; set; }
    }
}
