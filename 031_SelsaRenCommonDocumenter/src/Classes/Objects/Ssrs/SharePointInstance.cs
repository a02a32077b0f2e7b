/*
 * Holds the settings for an SSRS instance read from SharePoint: site address, folder and
 * credentials, stored as plain settable properties.
 */
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Enums;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssrs
{
    /// <inheritdoc />
    public class SharePointInstance : SsrsInstance
    {
        /// <inheritdoc />
        public SharePointInstance(string url, string folder, string user, string pass)
        {
            // This constructor does not set InstanceName, so it stays null; only the parameterless
            // constructor gives the fixed display name.
            MetadataOrigin = MetadataOrigin.SharePoint;
            Url = url;
            Folder = folder;
            User = user;
            Password = pass;
        }
        /// <inheritdoc />
        public SharePointInstance() 
        {
            MetadataOrigin = MetadataOrigin.SharePoint;
            InstanceName = "Sharepoint server";
        }

        public string Folder { get; set; }
        public string Password { get; set; }
        public string Url { get; set; }
        public string User { get; set; }
    }
}
