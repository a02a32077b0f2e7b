using System.Collections.Generic;
using System.Xml;
using SelsaRen.Common.TableauAPI.RESTHelpers;
using SelsaRen.Common.TableauAPI.ServerData;

namespace SelsaRen.Common.TableauAPI.RESTRequests
{
    /// <summary>
    /// Lists the sites of the server.
    /// </summary>
    public class DownloadSitesInfo : TableauServerRequestBase
    {
        private readonly TableauServerUrls m_urls;
        private readonly TableauServerSignIn m_signIn;

        public DownloadSitesInfo(TableauServerUrls urls, TableauServerSignIn signIn)
        {
            m_urls = urls;
            m_signIn = signIn;
        }

        public List<SiteInfoSite> SiteInfoSiteList { get; private set; }

        public void ExecuteRequest()
        {
            SiteInfoSiteList = new List<SiteInfoSite>();
            foreach (XmlElement site in GetAllPages(page => m_urls.UrlSites(page), m_signIn, "//iwsOnline:sites/iwsOnline:site"))
            {
                SiteInfoSiteList.Add(DownloadSiteInfo.ReadSite(site));
            }
        }
    }

    /// <summary>
    /// Reads the site signed in to, with its usage.
    /// </summary>
    public class DownloadSiteInfo : TableauServerRequestBase
    {
        private readonly TableauServerUrls m_urls;
        private readonly TableauServerSignIn m_signIn;

        public DownloadSiteInfo(TableauServerUrls urls, TableauServerSignIn signIn)
        {
            m_urls = urls;
            m_signIn = signIn;
        }

        public SiteInfoSite SiteInfoSite { get; private set; }

        public void ExecuteRequest()
        {
            XmlDocument document = GetXml(m_urls.UrlSite(m_signIn.SiteId), m_signIn);
            SiteInfoSite = ReadSite((XmlElement)document.SelectSingleNode("//iwsOnline:site", CreateNamespaceManager(document)));
        }

        internal static SiteInfoSite ReadSite(XmlElement site)
        {
            XmlElement usage = Child(site, "usage");
            return new SiteInfoSite
            {
                Id = Attribute(site, "id"),
                Name = Attribute(site, "name"),
                ContentUrl = Attribute(site, "contentUrl") ?? string.Empty,
                AdminMode = Attribute(site, "adminMode") ?? string.Empty,
                State = Attribute(site, "state"),
                UserQuota = Attribute(site, "userQuota"),
                StorageQuota = Attribute(site, "storageQuota") ?? "Server Limit",
                DisableSubscriptioins = Attribute(site, "disableSubscriptions"),
                RevisionHistoryEnabled = Attribute(site, "revisionHistoryEnabled"),
                RevisionLimit = Attribute(site, "revisionLimit"),
                NumUsers = Attribute(usage, "numUsers") ?? "0",
                Storage = Attribute(usage, "storage") ?? "0"
            };
        }
    }

    public class DownloadProjectsList : TableauServerRequestBase
    {
        private readonly TableauServerUrls m_urls;
        private readonly TableauServerSignIn m_signIn;

        public DownloadProjectsList(TableauServerUrls urls, TableauServerSignIn signIn)
        {
            m_urls = urls;
            m_signIn = signIn;
        }

        public List<SiteProject> Projects { get; private set; }

        public void ExecuteRequest()
        {
            Projects = new List<SiteProject>();
            foreach (XmlElement project in GetAllPages(page => m_urls.UrlProjects(m_signIn.SiteId, page), m_signIn, "//iwsOnline:projects/iwsOnline:project"))
            {
                Projects.Add(new SiteProject
                {
                    Id = Attribute(project, "id"),
                    Name = Attribute(project, "name"),
                    Description = Attribute(project, "description")
                });
            }
        }
    }

    public class DownloadUSERList : TableauServerRequestBase
    {
        private readonly TableauServerUrls m_urls;
        private readonly TableauServerSignIn m_signIn;

        public DownloadUSERList(TableauServerUrls urls, TableauServerSignIn signIn)
        {
            m_urls = urls;
            m_signIn = signIn;
        }

        public List<SiteUser> Users { get; private set; }

        public void ExecuteRequest()
        {
            Users = ReadUsers(GetAllPages(page => m_urls.UrlUsers(m_signIn.SiteId, page), m_signIn, "//iwsOnline:users/iwsOnline:user"));
        }

        internal static List<SiteUser> ReadUsers(List<XmlElement> users)
        {
            var result = new List<SiteUser>();
            foreach (XmlElement user in users)
            {
                result.Add(new SiteUser
                {
                    Id = Attribute(user, "id"),
                    Name = Attribute(user, "name"),
                    FullName = Attribute(user, "fullName"),
                    SiteRole = Attribute(user, "siteRole"),
                    LastLogin = Attribute(user, "lastLogin"),
                    AuthSetting = Attribute(user, "authSetting"),
                    ExternalAuthUserId = Attribute(user, "externalAuthUserId")
                });
            }

            return result;
        }
    }

    public class DownloadUsersListInGroup : TableauServerRequestBase
    {
        private readonly TableauServerUrls m_urls;
        private readonly TableauServerSignIn m_signIn;
        private readonly string m_groupId;

        public DownloadUsersListInGroup(TableauServerUrls urls, TableauServerSignIn signIn, string groupId)
        {
            m_urls = urls;
            m_signIn = signIn;
            m_groupId = groupId;
        }

        public List<SiteUser> Users { get; private set; }

        public void ExecuteRequest()
        {
            Users = DownloadUSERList.ReadUsers(GetAllPages(page => m_urls.UrlUsersInGroup(m_signIn.SiteId, m_groupId, page), m_signIn, "//iwsOnline:users/iwsOnline:user"));
        }
    }

    /// <summary>
    /// Lists the groups of the site, each with its members.
    /// </summary>
    public class DownloadGroupsList : TableauServerRequestBase
    {
        private readonly TableauServerUrls m_urls;
        private readonly TableauServerSignIn m_signIn;

        public DownloadGroupsList(TableauServerUrls urls, TableauServerSignIn signIn)
        {
            m_urls = urls;
            m_signIn = signIn;
        }

        public List<SiteGroup> Groups { get; private set; }

        public void ExecuteRequest()
        {
            Groups = new List<SiteGroup>();
            foreach (XmlElement group in GetAllPages(page => m_urls.UrlGroups(m_signIn.SiteId, page), m_signIn, "//iwsOnline:groups/iwsOnline:group"))
            {
                int capacity;
                var siteGroup = new SiteGroup
                {
                    Id = Attribute(group, "id"),
                    Name = Attribute(group, "name"),
                    Domain = Attribute(Child(group, "domain"), "name"),
                    UserCapacity = int.TryParse(Attribute(group, "userCapacity"), out capacity) ? capacity : 0
                };
                var members = new DownloadUsersListInGroup(m_urls, m_signIn, siteGroup.Id);
                members.ExecuteRequest();
                siteGroup.Users = members.Users;
                Groups.Add(siteGroup);
            }
        }
    }

    public class DownloadScheduleList : TableauServerRequestBase
    {
        private readonly TableauServerUrls m_urls;
        private readonly TableauServerSignIn m_signIn;

        public DownloadScheduleList(TableauServerUrls urls, TableauServerSignIn signIn)
        {
            m_urls = urls;
            m_signIn = signIn;
        }

        public List<SiteSchedule> Schedules { get; private set; }

        public void ExecuteRequest()
        {
            Schedules = new List<SiteSchedule>();
            foreach (XmlElement schedule in GetAllPages(page => m_urls.UrlSchedules(page), m_signIn, "//iwsOnline:schedules/iwsOnline:schedule"))
            {
                Schedules.Add(new SiteSchedule
                {
                    Id = Attribute(schedule, "id"),
                    Name = Attribute(schedule, "name"),
                    State = Attribute(schedule, "state"),
                    Type = Attribute(schedule, "type"),
                    Priority = Attribute(schedule, "priority"),
                    Frequency = Attribute(schedule, "frequency"),
                    CreatedAt = Attribute(schedule, "createdAt"),
                    UpdatedAt = Attribute(schedule, "updatedAt"),
                    NextRunAt = Attribute(schedule, "nextRunAt")
                });
            }
        }
    }

    public class DownloadSubscriptionList : TableauServerRequestBase
    {
        private readonly TableauServerUrls m_urls;
        private readonly TableauServerSignIn m_signIn;

        public DownloadSubscriptionList(TableauServerUrls urls, TableauServerSignIn signIn)
        {
            m_urls = urls;
            m_signIn = signIn;
        }

        public List<SiteSubscription> Subscriptions { get; private set; }

        public void ExecuteRequest()
        {
            Subscriptions = new List<SiteSubscription>();
            foreach (XmlElement subscription in GetAllPages(page => m_urls.UrlSubscriptions(m_signIn.SiteId, page), m_signIn, "//iwsOnline:subscriptions/iwsOnline:subscription"))
            {
                XmlElement content = Child(subscription, "content");
                XmlElement schedule = Child(subscription, "schedule");
                XmlElement user = Child(subscription, "user");
                string contentType = Attribute(content, "type");
                Subscriptions.Add(new SiteSubscription
                {
                    Id = Attribute(subscription, "id"),
                    Subject = Attribute(subscription, "subject"),
                    ContentId = Attribute(content, "id"),
                    ContentType = string.IsNullOrEmpty(contentType) ? contentType : char.ToUpperInvariant(contentType[0]) + contentType.Substring(1),
                    ScheduleId = Attribute(schedule, "id"),
                    ScheduleName = Attribute(schedule, "name"),
                    UserId = Attribute(user, "id"),
                    UserName = Attribute(user, "name")
                });
            }
        }
    }
}
