/*
 * Wraps web application IIS settings and turns them into display-ready values. The constructor
 * collects trusted identity provider names from the claims providers of an SPIisSettings object,
 * and the other raw properties are set from inside this assembly. A group of read-only string
 * properties builds labels from those values: most return "N/A" when AuthenticationMode is
 * Windows, and otherwise read the forms or trusted provider flags or the redirection URL. Bindings
 * and SSL read the SecureBindings and ServerBindings lists, so both lists must be assigned before
 * those getters run.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Security;
using Microsoft.SharePoint.Administration;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;

namespace SelsaRen.Common.SharePointLoader.Data.Settings
{
    public class IISSettings : AutoSerializingBaseItem
    {
        #region Constructor

        internal IISSettings(object spObject) : base(spObject)
        {
            // The list is created before the type check, so it ends up empty rather than null when
            // spObject is not an SPIisSettings or has no claims providers.
            this.TrustedIdentityProviders = new List<string>();

            SPIisSettings spSettings = spObject as SPIisSettings;

            if (spSettings != null &&
                spSettings.ClaimsAuthenticationProviders != null)
            {
                foreach (SPAuthenticationProvider provider in spSettings.ClaimsAuthenticationProviders)
                {
                    // Providers of any other type fail the as cast and are skipped; duplicate
                    // login names are all kept.
                    SPTrustedAuthenticationProvider trustedProvider = provider as SPTrustedAuthenticationProvider;

                    if (trustedProvider != null)
                    {
                        this.TrustedIdentityProviders.Add(trustedProvider.LoginProviderName);
                    }
                }

            }
        }

        #endregion

        #region Properties

        public bool AllowAnonymous { get; internal set; }

        /// <summary>
        /// Returns "N/A" in Windows mode; otherwise returns the forms provider's
        /// MembershipProvider, or an empty string when no forms provider is assigned.
        /// </summary>
        public string ASPNetMembershipProvider
        {
            get
            {
                if (this.AuthenticationMode == AuthenticationMode.Windows)
                    return "N/A";

                return this.FormsClaimsAuthenticationProvider == null ? "" : this.FormsClaimsAuthenticationProvider.MembershipProvider;
            }
        }

        /// <summary>
        /// Follows the same rule as ASPNetMembershipProvider but reads RoleProvider.
        /// </summary>
        public string ASPNetRoleProvider
        {
            get
            {
                if (this.AuthenticationMode == AuthenticationMode.Windows)
                    return "N/A";

                return this.FormsClaimsAuthenticationProvider == null ? "" : this.FormsClaimsAuthenticationProvider.RoleProvider;
            }
        }

        public AuthenticationMode AuthenticationMode { get; internal set; }

        /// <summary>
        /// Classic maps to the label "Claims Based Authentication"; any other mode prints its enum
        /// name, so Windows gives "Windows".
        /// </summary>
        public string AuthenticationModeName
        {
            get
            {
                return this.AuthenticationMode == AuthenticationMode.Classic ? "Claims Based Authentication" : this.AuthenticationMode.ToString();
            }
        }

        /// <summary>
        /// Collects the Port value of each secure binding, then of each server binding, and joins
        /// them with ", ": secure port 443 and server port 80 give "443, 80". Each binding needs a
        /// BaseProperty named Port with a non-null Value, and both lists must be non-null.
        /// </summary>
        public string Bindings
        {
            get
            {
                List<string> bindings = new List<string>();
                
                foreach (AutoSerializingBaseItem binding in this.SecureBindings)
                {
                    BaseProperty prop = binding.BaseProperties.FirstOrDefault(x => x.Name == "Port");
                    bindings.Add(prop.Value.ToString());
                }

                foreach (AutoSerializingBaseItem binding in this.ServerBindings)
                {
                    BaseProperty prop = binding.BaseProperties.FirstOrDefault(x => x.Name == "Port");
                    bindings.Add(prop.Value.ToString());
                }
                
                return string.Join(", ", bindings.ToArray());
            }
        }

        public List<AuthenticationProvider> ClaimsAuthenticationProviders { get; internal set; }

        public Uri ClaimsAuthenticationRedirectionUrl { get; internal set; }

        public List<string> ClaimsProviders { get; internal set; }

        public bool ClientObjectModelRequiresUseRemoteAPIsPermission { get; internal set; }

        /// <summary>
        /// Returns "N/A" in Windows mode; otherwise returns the redirection URL as text, or an
        /// empty string when none is set.
        /// </summary>
        public string CustomSignInPageUrl
        {
            get
            {
                if (this.AuthenticationMode == AuthenticationMode.Windows)
                    return "N/A";

                return this.ClaimsAuthenticationRedirectionUrl == null ? string.Empty : this.ClaimsAuthenticationRedirectionUrl.ToString();
            }
        }

        public bool DisableKerberos { get; internal set; }

        public bool EnableClientIntegration { get; internal set; }

        /// <summary>
        /// Returns "N/A" in Windows mode; otherwise returns "Enabled" or "Disabled" according to
        /// UseFormsClaimsAuthenticationProvider.
        /// </summary>
        public string FormsBasedAuthentication
        {
            get
            {
                if (this.AuthenticationMode == AuthenticationMode.Windows)
                    return "N/A";

                return this.UseFormsClaimsAuthenticationProvider ? "Enabled" : "Disabled";
            }
        }

        public AuthenticationProvider FormsClaimsAuthenticationProvider { get; internal set; }

        /// <summary>
        /// Depends only on DisableKerberos, not on AuthenticationMode: true gives "NTLM" and false
        /// gives "Negotiate (Kerberos)".
        /// </summary>
        public string IntegratedWindowsAuthenticationType
        {
            get
            {
                return this.DisableKerberos ? "NTLM" : "Negotiate (Kerberos)";
            }
        }

        public string MembershipProvider { get; internal set; }

        public bool OnlyUseWindowsClaimsAuthenticationProvider { get; internal set; }

        public DirectoryInfo Path { get; internal set; }

        public int PreferredInstanceId { get; internal set; }

        public string RoleManager { get; internal set; }

        public List<AutoSerializingBaseItem> SecureBindings { get; internal set; }

        public List<AutoSerializingBaseItem> ServerBindings { get; internal set; }

        public string ServerComment { get; internal set; }

        /// <summary>
        /// Returns "N/A" in Windows mode; otherwise returns "Default" when
        /// ClaimsAuthenticationRedirectionUrl is null and "Custom" when it is set, which matches
        /// what CustomSignInPageUrl shows.
        /// </summary>
        public string SingInPageUrlType
        {
            get
            {
                if (this.AuthenticationMode == AuthenticationMode.Windows)
                    return "N/A";

                return this.ClaimsAuthenticationRedirectionUrl == null ? "Default" : "Custom";
            }
        }

        /// <summary>
        /// True when at least one secure binding exists; SecureBindings must be assigned first.
        /// </summary>
        public bool SSL
        {
            get
            {
                return this.SecureBindings.Count > 0;
            }
        }

        /// <summary>
        /// Filled by the constructor; the internal setter could still replace the list.
        /// </summary>
        public List<string> TrustedIdentityProviders { get; internal set; }

        public bool UseBasicAuthentication { get; internal set; }

        public bool UseClaimsAuthentication { get; internal set; }

        public bool UseFormsClaimsAuthenticationProvider { get; internal set; }

        public bool UseTrustedClaimsAuthenticationProvider { get; internal set; }


        /// <summary>
        /// Returns "N/A" in Windows mode; otherwise returns "Enabled" or "Disabled" according to
        /// UseTrustedClaimsAuthenticationProvider.
        /// </summary>
        public string UseTrustedIdentityProvider
        {
            get
            {
                if (this.AuthenticationMode == AuthenticationMode.Windows)
                    return "N/A";

                return this.UseTrustedClaimsAuthenticationProvider ? "Enabled" : "Disabled";
            }
        }

        public bool UseWindowsClaimsAuthenticationProvider { get; internal set; }

        public bool UseWindowsIntegratedAuthentication { get; internal set; }

        /// <summary>
        /// Always true in Windows mode; in any other mode it follows
        /// UseWindowsClaimsAuthenticationProvider.
        /// </summary>
        public bool WindowsAuthenticationEnabled
        {
            get
            {
                return this.AuthenticationMode == AuthenticationMode.Windows ? true : this.UseWindowsClaimsAuthenticationProvider;
            }
        }

        public AuthenticationProvider WindowsClaimsAuthenticationProvider { get; internal set; }

        #endregion
    }
}
