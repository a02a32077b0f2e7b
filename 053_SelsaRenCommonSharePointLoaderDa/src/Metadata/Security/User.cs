/*
 * Represents a SharePoint user as a Principal and adds alerts, group memberships, owned groups,
 * language and regional settings, identity information and a token. The constructor records the
 * ids of the site and web the SPUser came from.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.SharePointLoader.Code.Core;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Alerts;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Web;
using SelsaRen.Common.SharePointLoader.Data.Settings.Language;
using Microsoft.SharePoint;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Security
{
    public sealed class User : Principal
    {
        internal User(object spObject) : base(spObject)
        {
            SPUser user = spObject as SPUser;
            if (user != null)
            {
                // A spObject that is not an SPUser, such as a non-user principal that
                // RoleAssignment wraps as a User, leaves both ids at Guid.Empty.
                SiteId = user.ParentWeb.Site.ID;
                WebId = user.ParentWeb.ID;
            }
        }

        #region Properties

        [Topology]
        public List<Alert> Alerts { get; internal set; }

        [Topology]
        public List<Group> Groups { get; internal set; }


        public LanguageSettings LanguageSettings { get; internal set; }


        /// <summary>
        /// LoginName and Name hide the Principal properties of the same names, so values set here
        /// are not seen through a Principal reference.
        /// </summary>
        public String LoginName { get; internal set; }


        public String Name { get; internal set; }

        [Topology]
        public List<Group> OwnedGroups { get; internal set; }


        public List<Byte> RawSid { get; internal set; }


        public RegionalSettings RegionalSettings { get; internal set; }


        internal Guid SiteId { get; set; }


        public UserIdInfo UserId { get; internal set; }


        public UserToken UserToken { get; internal set; }


        internal Guid WebId { get; set; }

        #endregion


    }
}
