/*
 * Holds one role assignment: its member, wrapped as a Group or a User, and its list of role
 * definition bindings.
 */
using SelsaRen.Common.SharePointLoader.Code.Core;
using Microsoft.SharePoint;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Security
{
    public class RoleAssignment : BaseMetadata
    {
        #region Constructor
        public RoleAssignment(object spObject) : base(spObject)
        {
            SPRoleAssignment assmt = spObject as SPRoleAssignment;
            if (assmt != null)
            {
                // An SPGroup member becomes a Group; every other principal type becomes a User. If
                // spObject is not an SPRoleAssignment, Member stays null.
                if (assmt.Member is SPGroup)
                    Member = new Group(assmt.Member);
                else
                    Member = new User(assmt.Member);
            }
        }
        #endregion



        #region Properties
        [Ignore]
        public Principal Member { get; internal set; }

        [ExcludeFromCodeCoverage, Ignore]
        internal object ParentSecurableObject { get; set; }


        public System.Collections.Generic.List<RoleDefinitionBinding> RoleDefinitionBindings { get; internal set; }
        #endregion

    }
}
