/*
 * Describes one policy role: its id, name, description, type, XML, site admin and site auditor
 * flags, and the grant and deny permission masks.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration
{
    public class PolicyRole : AutoSerializingBaseItem
    {
        internal PolicyRole(object spObject) : base(spObject)
        {
        }

        /// <summary>
        /// Permissions this role withholds; paired with GrantRightsMask, which holds those it
        /// gives.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public BasePermissions DenyRightsMask
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public string Description
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public BasePermissions GrantRightsMask
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public Guid Id
        {
            get;
            internal set;
        }

        /// <summary>
        /// IsSiteAdmin and IsSiteAuditor are separate flags, so a role may have both, one or
        /// neither set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public bool IsSiteAdmin
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public bool IsSiteAuditor
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public string Name
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public PolicyRoleType Type
        {
            get;
            internal set;
        }

        /// <summary>
        /// Raw XML of the role, stored as a string and not parsed here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public string Xml
        {
            get;
            internal set;
        }
    }
}
