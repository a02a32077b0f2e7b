/*
 * Describes one permission level: base permissions, name, description, hidden flag, id, order,
 * role type and XML. It also keeps an internal link, marked Ignore, to the web it came from.
 */
using SelsaRen.Common.SharePointLoader.Code.Core;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Web;
using Microsoft.SharePoint;
using System;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Security
{
    public class RoleDefinition : BaseMetadata
    {
        internal RoleDefinition(Object spObject) : base(spObject) { }

        #region Properties
        public BasePermissions BasePermissions { get; internal set; }


        public string Description { get; internal set; }


        public bool Hidden { get; internal set; }


        public int Id { get; internal set; }


        public string Name { get; internal set; }


        /// <summary>
        /// Stored as given; this class does no sorting or validation.
        /// </summary>
        public int Order { get; internal set; }

        [ExcludeFromCodeCoverage, Ignore]
        internal WebMetadata ParentWeb { get; set; }


        public RoleType Type { get; internal set; }


        /// <summary>
        /// Kept as raw text; nothing here parses it.
        /// </summary>
        public string Xml { get; internal set; }
        #endregion


    }
}
