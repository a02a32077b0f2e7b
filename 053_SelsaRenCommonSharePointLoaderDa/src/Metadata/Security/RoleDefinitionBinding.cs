/*
 * Records a role definition binding by its base permissions and role type.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using SelsaRen.Common.SharePointLoader.Code.Core;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using Microsoft.SharePoint;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Security
{
    public class RoleDefinitionBinding : BaseMetadata
    {
        #region Constructor
        public RoleDefinitionBinding(Object spObject) : base(spObject) { }
        #endregion



        #region Properties
        public BasePermissions BasePermissions { get; internal set; }

        /// <summary>
        /// Unlike RoleDefinition.ParentWeb, this link is an untyped object; it carries Ignore and
        /// is excluded from coverage.
        /// </summary>
        [ExcludeFromCodeCoverage, Ignore]
        internal object ParentWeb { get; set; }


        public RoleType Type { get; internal set; }
        #endregion
    }
}
