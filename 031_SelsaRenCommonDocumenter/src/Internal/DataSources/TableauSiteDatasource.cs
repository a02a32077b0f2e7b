using System;
using System.Collections.Generic;
using SelsaRen.Common.TableauLoader.DataModels;

namespace SelsaRen.Common.Documenter.Internal.DataSources
{
    /// <summary>
    /// One site of a Tableau server as the site generators read it: the site's
    /// properties and its projects, users, groups, schedules and subscriptions, as 164's loader read them.
    /// </summary>
    internal class TableauSiteDatasource : IDisposable
    {
        private Site m_site;

        public TableauSiteDatasource(Site site)
        {
            m_site = site;
        }

        public string Name => m_site.Name;

        public string AdminMode => m_site.AdminMode;

        public string SiteId => m_site.Id;

        public string State => m_site.State;

        public string UserQuota => m_site.UserQuota;

        public string StorageQuota => m_site.StorageQuota;

        public string DisableSubscription => m_site.DisableSubscriptioins;

        public string RevisionHistory => m_site.RevisionHistoryEnabled;

        public string RevisionLimit => m_site.RevisionLimit;

        public string NumberOfUsers => m_site.NumUsers;

        public string UsedStorage => m_site.UsedStorage;

        public List<Project> Projects => m_site.Projects;

        public List<User> Users => m_site.Users;

        public List<Group> Groups => m_site.Groups;

        public List<Schedule> Schedules => m_site.Schedules;

        public List<Subscription> Subscriptions => m_site.Subscriptions;

        public void Dispose()
        {
            m_site = null;
        }
    }
}
