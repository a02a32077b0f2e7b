namespace SelsaRen.Common.UI
{
    ///<summary>Supports receiving product news</summary>
    public interface IWebMessagingOptions
    {
        /// <summary>Gets or sets the WebMessaging</summary>
        bool ShowWebMessaging { get; set; }
    }
}
