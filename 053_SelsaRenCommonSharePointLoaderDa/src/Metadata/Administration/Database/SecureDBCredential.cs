using Microsoft.SharePoint.Administration;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Database
{
    public class SecureDBCredential : PersistedBaseItem
    {
        /// <summary>
        /// The constructor is private, so no code outside this class can create an instance.
        /// </summary>
        private SecureDBCredential(object spObject) : base(spObject)
        {
        }

        //
        // Summary:
        //     Gets the Database password.
        //
        // Returns:
        //     System.String
        public string Password { get; internal set; }

        //
        // Summary:
        //     Gets the DB Username for this Object.
        //
        // Returns:
        //     System.String
        public string Username { get; internal set; }
    }
}
