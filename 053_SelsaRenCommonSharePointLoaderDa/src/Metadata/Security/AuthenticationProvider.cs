/*
 * Captures the settings of one authentication provider on top of AutoSerializingBaseItem:
 * anonymous access, redirection URL, claim provider, Kerberos and basic-auth switches, membership
 * and role provider names, and Windows integrated authentication.
 */
using System.Security.Principal;
using SelsaRen.Common.SharePointLoader.Code.Core;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Administration.Claims;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Security
{
    public class AuthenticationProvider : AutoSerializingBaseItem
    {
        public AuthenticationProvider(object spObject) : base(spObject) { }

        #region Properties
        public bool AllowAnonymous { get; internal set; }


        /// <summary>
        /// A System.Uri, so it is null when unset rather than an empty string.
        /// </summary>
        public System.Uri AuthenticationRedirectionUrl { get; internal set; }


        public string ClaimProviderName { get; internal set; }


        public bool DisableKerberos { get; internal set; }


        public string DisplayName { get; internal set; }


        public string MembershipProvider { get; internal set; }


        public string RoleProvider { get; internal set; }


        public bool UseBasicAuthentication { get; internal set; }


        public bool UseWindowsIntegratedAuthentication { get; internal set; }
        #endregion


    }
}
