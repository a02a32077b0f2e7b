/*
 * Describes one user custom action: localized resources for its title, description and command UI
 * extension, plus its registration type, required rights, scope and version.
 */
using SelsaRen.Common.SharePointLoader.Code.Core;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using Microsoft.SharePoint;
using System;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Site
{
    public class UserCustomAction : BaseMetadata
    {
        internal UserCustomAction(object spObject) : base(spObject) { }

        #region Properties
        /// <summary>
        /// Most properties are virtual, so a derived class can override them; Scope and
        /// VersionOfUserCustomAction are not.
        /// </summary>
        public virtual UserResource CommandUIExtensionResource { get; internal set; }


        public virtual UserResource DescriptionResource { get; internal set; }


        public virtual UserCustomActionRegistrationType RegistrationType { get; internal set; }


        public virtual BasePermissions Rights { get; internal set; }


        public UserCustomActionScope Scope { get; internal set; }


        public virtual UserResource TitleResource { get; internal set; }


        public Version VersionOfUserCustomAction { get; internal set; }
        #endregion


    }
}
