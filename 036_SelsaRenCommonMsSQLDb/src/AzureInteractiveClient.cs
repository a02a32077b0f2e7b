/*
 * Holds one server's Azure interactive sign-in settings; the strings start empty and UseProvider
 * starts true.
 */
namespace SelsaRen.Common.MsSQL.Db
{
    public class AzureInteractiveClient
    {
        public string ClientId { get; set; } = "";
        public string Login { get; set; } = "";
        public string RedirectUrl { get; set; } = "";
        public string ServerName { get; set; } = "";
        public bool UseProvider { get; set; } = true;
    }
}
