/*
 * Abstract base for users and groups; it adds a login name, display name, owner and hidden flag to
 * Member.
 */
using SelsaRen.Common.SharePointLoader.Code.Core;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Web;
using Microsoft.SharePoint;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Security
{
    public abstract class Principal : Member
    {
        internal Principal(object spObject) : base(spObject) { }

        #region Properties
        /// <summary>
        /// Redeclares ID and hides Member.ID, so code holding the object as a Member reads a
        /// separate property from code holding it as a Principal.
        /// </summary>
        public int ID { get; internal set; }


        public virtual bool IsHiddenInUI { get; internal set; }


        public string LoginName { get; internal set; }


        public string Name { get; internal set; }

        [Topology]
        public User Owner { get; internal set; }

        [ExcludeFromCodeCoverage, Ignore]
        internal WebMetadata ParentWeb { get; set; }

        /// <summary>
        /// Marked Obsolete, so callers get a compiler warning.
        /// </summary>
        [ExcludeFromCodeCoverage, Ignore, Obsolete]
        public System.Collections.Generic.List<BaseMetadata> Roles { get; set; }

        #endregion


    }
}
