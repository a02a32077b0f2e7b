using SelsaRen.Common.Logging;
using SelsaRen.Common.SharePointLoader.Code;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Security;
using Microsoft.SharePoint.Administration;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Security.Principal;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration
{
    /// <summary>
    /// Wrapper for SPProcessIdentity
    /// </summary>
    public class ProcessIdentity : PersistedBaseItem
    {
        /// <summary>
        /// Unlike most wrappers, this constructor is public.
        /// </summary>
        public ProcessIdentity(object spObject) : base(spObject)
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
        [Ignore][ExcludeFromCodeCoverage]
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
        [Obsolete]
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
