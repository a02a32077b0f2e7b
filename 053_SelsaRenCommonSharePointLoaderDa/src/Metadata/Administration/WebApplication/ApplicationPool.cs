using SelsaRen.Common.Logging;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Security;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Security.Principal;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.WebApplication
{
    /// <summary>
    /// Wrapper for SPApplicationPool
    /// </summary>
    public class ApplicationPool : PersistedBaseItem
    {
        // Internal constructor

        internal ApplicationPool(object spObject) : base(spObject)
        {
            
        }

        /// <summary>
        /// IdentityType of Managed exceptions
        /// </summary>
        [ExcludeFromCodeCoverage]
        public IdentityType CurrentIdentityType
        {
            get; internal set;

        }

        /// <summary>
        /// SID of the username
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SecurityIdentifier CurrentSecurityIdentifier
        {
            get; internal set;

        }


        /// <summary>
        /// Instructs Central Administration where to push updates to accounts (not supported)
        /// </summary>
        [ExcludeFromCodeCoverage]
        public bool IsCredentialDeploymentEnabled
        {
            get;
            internal set;
        }

        /// <summary>
        /// Specifies whether Central Administration will accept credentials to this application pool (not supported)
        /// </summary>
        [ExcludeFromCodeCoverage]
        public bool IsCredentialUpdateEnabled
        {
            get;
            internal set;
        }


        /// <summary>
        /// SPManagedAccount
        /// </summary>
        [ExcludeFromCodeCoverage]
        public ManagedAccountMetadata ManagedAccount
        {
            get;
            internal set;
        }

        /// <summary>
        /// Password of the SPManagedAccount
        /// </summary>
        [Ignore, ExcludeFromCodeCoverage]
        internal string Password { get; set; }

        /// <summary>
        /// SPProcessAccount
        /// </summary>
        [ExcludeFromCodeCoverage]
        public ProcessAccount ProcessAccount
        {
            get; 
            internal set;
        }

        /// <summary>
        /// SecureString Password of the SPManagedAccount
        /// </summary>
        [Ignore]
        [ExcludeFromCodeCoverage]
        internal SecureString SecurePassword { get; set; }

        /// <summary>
        /// .NET IdentityType username
        /// </summary>
        [ExcludeFromCodeCoverage]
        public string Username
        {
            get; internal set;
        }
    }
}
