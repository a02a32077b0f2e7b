/*
 * Describes a user policy entry: display name, user name, zone name, a system-user flag and the
 * list of role bindings. FriendlyUserName derives a readable name from UserName through the local
 * claim provider manager each time it is read, logging and falling back to the raw value when that
 * lookup throws.
 */
using SelsaRen.Common.Logging;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Administration.Claims;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration
{
    public class Policy : AutoSerializingBaseItem
    {
        internal Policy(object spObject) : base(spObject)
        {
        }

        [ExcludeFromCodeCoverage]
        public string DisplayName
        {
            get;
            internal set;
        }

        public string FriendlyUserName
        {
            get
            {
                // Null and empty names skip the claim lookup and are returned as they are.
                if (string.IsNullOrEmpty(UserName))
                {
                    return UserName;
                }

                try
                {
                    SPClaimProviderManager provider = SPClaimProviderManager.Local;
                    // Only an encoded claim is converted, for example a claims-encoded Windows
                    // login becomes its plain account identifier; a plain name, or a missing
                    // manager, falls through to the final return.
                    if (provider != null && SPClaimProviderManager.IsEncodedClaim(UserName))
                    {
                        return provider.ConvertClaimToIdentifier(UserName);
                    }
                }
                catch(Exception ex)
                {
                    Logger.Info("An exception occured in the GetUsernameFromClaim() method");
                    Logger.Exception(ex);
                    return UserName;
                }

                return UserName;
            }
        }

        [ExcludeFromCodeCoverage]
        public bool IsSystemUser
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public List<PolicyRole> PolicyRoleBindings
        {
            get; internal set;
        }

        [ExcludeFromCodeCoverage]
        public string UserName
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public string ZoneName
        {
            get;
            internal set;
        }
    }
}
