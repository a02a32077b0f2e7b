/*
 * Holds one Tableau site's settings and loads its projects, users, groups, schedules,
 * subscriptions, data sources and workbooks through REST download requests. Several setters
 * reformat raw server values into display text as they are assigned. For each
 * TableauMetadataFilters flag, ReloadSubTree decides whether to download a collection or leave it
 * empty, and the loaders set the matching TableauLoadedObjects flag once a list is loaded. Data
 * sources, workbooks, users, groups, views and subscriptions also sit in static lists shared by
 * every Site instance. Project reads the data source and workbook lists, so those lists are only
 * meaningful after a site's ReloadSubTree. ReloadAllMetadata then walks the loaded children and
 * asks each one to reload its own metadata.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Common.TableauAPI.RESTHelpers;
using SelsaRen.Common.TableauAPI.RESTRequests;
using SelsaRen.Common.TableauAPI.ServerData;
using SelsaRen.Common.TableauLoader.AppLogic;
using SelsaRen.Common.TableauLoader.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.TableauLoader.DataModels
{
    public class Site
    {
        /// <summary>
        /// Backing fields for the properties whose setters reformat the incoming server text.
        /// </summary>
        private string m_adminMode;
        private string m_numUser;
        private string m_siteURL;
        private string m_storageQuota;
        private string m_usedStorage;

        #region Properties

        public string AdminMode
        {
            get
            {
                return m_adminMode;
            }
            set
            {
                // Inserts a space before every uppercase letter after the first, so
                // ContentAndUsers becomes Content And Users; a null value throws on value.Length.
                string returnVal = "";
                for (int i = 0; i < value.Length; i++)
                {
                    if (i > 0 && Char.IsUpper(value, i))
                        returnVal += " ";
                    returnVal += value[i].ToString();
                }
                m_adminMode = returnVal;
            }
        }

        public string ContentUrl { get; set; }

        /// <summary>
        /// Static, so the last site that loaded data sources replaces this list for every Site and
        /// for every Project that reads it.
        /// </summary>
        public static List<DatasourceMetadata> DataSources { get; set; }

        public string DisableSubscriptioins { get; set; }

        public string GroupCount { get; set; }

        public List<Group> Groups { get; set; }

        public string Id { get; set; }
        public string Name { get; set; }

        public string NumUsers
        {
            get
            {
                return m_numUser;
            }
            set
            {
                // The stored count is followed by the Resource.NOSERVERADMINISTRATOR text, and the
                // getter returns it that way.
                m_numUser = value + Resource.NOSERVERADMINISTRATOR;
            }
        }

        public string ProjectCount { get; set; }
        public List<Project> Projects { get; set; }
        public string RevisionHistoryEnabled { get; set; }

        public string RevisionLimit { get; set; }

        public List<Schedule> Schedules { get; set; }

        public string SiteUrl
        {
            get
            {
                return m_siteURL;
            }
            set
            {
                // Builds a browser link from TableauMetadataLoader.Url. An empty value gives Url +
                // "/#", and "sales" gives Url + "/#/site/sales".
                if (value == "")
                {
                    m_siteURL = TableauMetadataLoader.Url + "/#";
                }
                else
                {
                    m_siteURL = TableauMetadataLoader.Url + "/#/site/" + value;
                }
            }
        }

        public string State { get; set; }

        public static List<SiteGroup> StaticGroups { get; set; }
        public static List<Subscription> StaticSubscriptions { get; set; }
        public static List<SiteUser> StaticUsers { get; set; }

        public static List<View> StaticViews { get; set; }

        public string StorageQuota
        {
            get
            {
                return m_storageQuota;
            }
            set
            {
                // "Server Limit" is kept as is. Any other value must parse as an integer and is
                // divided by 1000 with integer division, so "2500" becomes "2 GB".
                if (value == "Server Limit")
                    m_storageQuota = value;
                else
                    m_storageQuota = (Convert.ToInt32(value) / 1000).ToString() + " GB";
            }
        }

        public List<Subscription> Subscriptions { get; set; }

        public string UsedStorage
        {
            get
            {
                return m_usedStorage;
            }
            set
            {
                // Uses double division, so "2500" becomes "2.5 GB", formatted in the current
                // culture.
                m_usedStorage = (Convert.ToDouble(value) / 1000).ToString() + " GB";
            }
        }

        public string UserCount { get; set; }
        public string UserQuota { get; set; }

        public List<User> Users { get; set; }

        public static List<SiteWorkbook> Workbooks { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Downloads the user list on first use when Users is null, then returns the first user
        /// with the given Id, or null.
        /// </summary>
        public User GetUserById(string id)
        {
            if (Users == null)
            {
                ReloadUsersList(TableauLoaderSignIn.URL, TableauLoaderSignIn.SIGNIN);
            }
            return Users?.FirstOrDefault(u => u.Id == id);
        }

        /// <summary>
        /// Runs ReloadSubTree only when users, projects or groups have never been set, so later
        /// calls reuse the existing lists and only refresh the children. Each child set is visited
        /// only when its filter is on and its list exists.
        /// </summary>
        public void ReloadAllMetadata()
        {
            if (Users == null || Projects == null || Groups == null)
            {
                ReloadSubTree();
            }

            if (TableauMetadataFilters.PROJECTS && Projects != null)
            {
                foreach (Project project in Projects)
                {
                    project.ReloadAllMetadata();
                }
            }
            if (TableauMetadataFilters.USERS && Users != null)
            {
                foreach (User user in Users)
                {
                    user.ReloadAllMetadata();
                }
            }
            if (TableauMetadataFilters.GROUPS && Groups != null)
            {
                foreach (Group group in Groups)
                {
                    group.ReloadAllMetadata();
                }
            }
            if (TableauMetadataFilters.SCHEDULES && Schedules != null)
            {
                foreach (Schedule schedule in Schedules)
                {
                    schedule.ReloadAllMetadata();
                }
            }
            if (TableauMetadataFilters.SUBSCRIPTIONS && Subscriptions != null)
            {
                foreach (Subscription subscription in Subscriptions)
                {
                    subscription.ReloadAllMetadata();
                }
            }
        }
        #endregion Methods

        #region ReloadSubTree

        /// <summary>
        /// Load order matters. Users load before subscriptions because the subscription loader
        /// reads StaticUsers when the users filter is on, and schedules load before subscriptions
        /// because each subscription copies its schedule's dates. Each collection that is filtered
        /// out becomes an empty list, and its count gets filter-off text from Resource instead of a
        /// number.
        /// </summary>
        public void ReloadSubTree()
        {
            // StaticViews is emptied on every reload; this class adds nothing to it.
            StaticViews = new List<View>();
            if (TableauMetadataFilters.PROJECTS)
            {
                ReloadProjectsList(TableauLoaderSignIn.URL, TableauLoaderSignIn.SIGNIN);
                ProjectCount = Projects.Count.ToString();
            }
            else
            {
                Projects = new List<Project>();
                ProjectCount = Resource.PROJECTFILTERFALSE;
            }

            if (TableauMetadataFilters.USERS)
            {
                ReloadUsersList(TableauLoaderSignIn.URL, TableauLoaderSignIn.SIGNIN);
                UserCount = Users.Count.ToString();
            }
            else
            {
                Users = new List<User>();
                UserCount = Resource.USERSFILTERFALSE;
            }

            if (TableauMetadataFilters.GROUPS)
            {
                ReloadGroupsList(TableauLoaderSignIn.URL, TableauLoaderSignIn.SIGNIN);
                GroupCount = Groups.Count.ToString();
            }
            else
            {
                Groups = new List<Group>();
                GroupCount = Resource.GROUPSFILTERFALSE;
            }

            // Schedules and subscriptions are requested only when the signed-in server version is
            // ServerVersion._2018_3; any other version gets empty lists.
            if (TableauMetadataFilters.SCHEDULES && TableauLoaderSignIn.VERSION == ServerVersion._2018_3)
            {
                ReloadScheduleList(TableauLoaderSignIn.URL, TableauLoaderSignIn.SIGNIN);
            }
            else
            {
                Schedules = new List<Schedule>();
            }

            if (TableauMetadataFilters.SUBSCRIPTIONS && TableauLoaderSignIn.VERSION == ServerVersion._2018_3)
            {
                ReloadSubscriptionList(TableauLoaderSignIn.URL, TableauLoaderSignIn.SIGNIN);
            }
            else
            {
                Subscriptions = new List<Subscription>();
            }

            // Data sources and workbooks are kept only as raw server records in the static lists;
            // Project later picks its own entries out of them.
            if (TableauMetadataFilters.DATASOURCES)
            {
                ReloadDataSourceList(TableauLoaderSignIn.URL, TableauLoaderSignIn.SIGNIN);
            }
            else
            {
                DataSources = new List<DatasourceMetadata>();
            }

            if (TableauMetadataFilters.WORKBOOKS)
            {
                ReloadWorkbookList(TableauLoaderSignIn.URL, TableauLoaderSignIn.SIGNIN);
            }
            else
            {
                Workbooks = new List<SiteWorkbook>();
            }
        }


        /// <summary>
        /// Makes two requests: the first lists the data sources, and the second fetches metadata
        /// for exactly that list. Only the metadata records are kept.
        /// </summary>
        private void ReloadDataSourceList(TableauServerUrls url, TableauServerSignIn signIn)
        {
            DownloadDatasourcesList downloadDatasourcesList = new DownloadDatasourcesList(url, signIn);
            downloadDatasourcesList.ExecuteRequest();

            DownloadDatasourcesMetadata downloadDatasourcesMetadata = new DownloadDatasourcesMetadata(url, signIn, downloadDatasourcesList.Datasources);
            downloadDatasourcesMetadata.ExecuteRequest();

            DataSources = new List<DatasourceMetadata>();
            foreach (DatasourceMetadata serverDS in downloadDatasourcesMetadata.DatasourcesMetadata)
            {
                DataSources.Add(serverDS);
                Logger.Info("Datasource loaded: " + serverDS.DatasourceName);
            }

            // The loaded-object flag is set once the list is loaded.
            TableauLoadedObjects.DataSources = true;
        }

        private void ReloadGroupsList(TableauServerUrls url, TableauServerSignIn signIn)
        {
            DownloadGroupsList downloadGroupsList = new DownloadGroupsList(url, signIn);
            downloadGroupsList.ExecuteRequest();

            // Groups holds the wrapped Group objects and StaticGroups the raw server records, in
            // the same order.
            Groups = new List<Group>();
            StaticGroups = new List<SiteGroup>();
            foreach (SiteGroup serverGroup in downloadGroupsList.Groups)
            {
                Group newGroup = new Group(this)
                {
                    Id = serverGroup.Id,
                    Name = serverGroup.Name,
                    Domain = serverGroup.Domain,
                    UserCapacity = serverGroup.UserCapacity.ToString(),
                    UserCount = serverGroup.Users.Count.ToString()
                };
                Groups.Add(newGroup);
                StaticGroups.Add(serverGroup);
                Logger.Info("Group loaded: " + newGroup.Name);
            }

            TableauLoadedObjects.Groups = true;
        }

        private void ReloadProjectsList(TableauServerUrls url, TableauServerSignIn signIn)
        {
            DownloadProjectsList downloadProjectsList = new DownloadProjectsList(url, signIn);
            downloadProjectsList.ExecuteRequest();

            Projects = new List<Project>();
            foreach (SiteProject serverProject in downloadProjectsList.Projects)
            {
                // The Description setter strips "Link": text as each project is created.
                Project newProject = new Project(this)
                {
                    Id = serverProject.Id,
                    Name = serverProject.Name,
                    Description = serverProject.Description
                };
                Projects.Add(newProject);
                Logger.Info("Project loaded: " + newProject.Name);
            }

            TableauLoadedObjects.Projects = true;
        }

        /// <summary>
        /// Fills Schedules with one Schedule per downloaded record, copying the fields one by one.
        /// </summary>
        private void ReloadScheduleList(TableauServerUrls url, TableauServerSignIn signIn)
        {
            DownloadScheduleList downloadScheduleList = new DownloadScheduleList(url, signIn);
            downloadScheduleList.ExecuteRequest();

            Schedules = new List<Schedule>();
            // A null schedule list leaves an empty list, and the loaded flag is not set.
            if (downloadScheduleList.Schedules != null)
            {
                foreach (SiteSchedule serverSchedule in downloadScheduleList.Schedules)
                {
                    Schedule newSchedule = new Schedule
                    {
                        Id = serverSchedule.Id,
                        Name = serverSchedule.Name,
                        State = serverSchedule.State,
                        Type = serverSchedule.Type,
                        Priority = serverSchedule.Priority,
                        Frequency = serverSchedule.Frequency,
                        CreatedAt = serverSchedule.CreatedAt,
                        UpdatedAt = serverSchedule.UpdatedAt,
                        NextRunAt = serverSchedule.NextRunAt
                    };
                    Schedules.Add(newSchedule);
                    Logger.Info("Schedule loaded: " + newSchedule.Name);
                }
                TableauLoadedObjects.Schedules = true;
            }
        }

        /// <summary>
        /// Builds Subscriptions from the downloaded subscription list, attaching schedule dates and
        /// the subscriber's full name. When the users filter is off, no user list has been loaded
        /// yet, so a separate user download supplies the names. Otherwise the StaticUsers list
        /// filled by ReloadUsersList is used.
        /// </summary>
        private void ReloadSubscriptionList(TableauServerUrls url, TableauServerSignIn signIn)
        {
            DownloadSubscriptionList downloadSubscriptionList = new DownloadSubscriptionList(url, signIn);
            downloadSubscriptionList.ExecuteRequest();

            if (!TableauMetadataFilters.USERS)
            {
                DownloadUSERList downloadUserList = new DownloadUSERList(url, signIn);
                downloadUserList.ExecuteRequest();
                // Only this branch resets StaticSubscriptions here; both branches end by pointing
                // it at Subscriptions.
                StaticSubscriptions = new List<Subscription>();
                Subscriptions = new List<Subscription>();
                if (downloadSubscriptionList.Subscriptions != null)
                {
                    foreach (SiteSubscription serverSubscription in downloadSubscriptionList.Subscriptions)
                    {
                        Subscription newSubscription = new Subscription()
                        {
                            Id = serverSubscription.Id,
                            Subject = serverSubscription.Subject,
                            ContentId = serverSubscription.ContentId,
                            ContentType = serverSubscription.ContentType,
                            ScheduleId = serverSubscription.ScheduleId,
                            ScheduleName = serverSubscription.ScheduleName,
                            UserId = serverSubscription.UserId,
                            UserName = serverSubscription.UserName
                        };

                        // Schedules was set by ReloadScheduleList earlier in ReloadSubTree. A
                        // subscription whose schedule Id is not found gets no schedule dates from
                        // this loop.
                        foreach (Schedule s in Schedules)
                        {
                            if (s.Id == serverSubscription.ScheduleId)
                            {
                                newSubscription.ScheduleLastUpdate = s.UpdatedAt;
                                // An enabled schedule gives its next run time; any other state
                                // shows the state text itself, so a schedule in state Suspended
                                // shows Suspended.
                                newSubscription.ScheduleNextUpdate = (s.State == "Enabled") ? s.NextRunAt : s.State;
                            }
                        }

                        // A subscription is added once for each user whose Id matches its UserId,
                        // so a subscription with no matching user is left out of the list.
                        foreach (SiteUser u in downloadUserList.Users)
                        {
                            if (u.Id == serverSubscription.UserId)
                            {
                                newSubscription.UserDisplayName = u.FullName;
                                Subscriptions.Add(newSubscription);
                                Logger.Info("Subscription loaded: " + newSubscription.Id);
                            }
                        }
                    }
                    // The flag is set whenever the server returned a subscription list, even if no
                    // subscription matched a user.
                    TableauLoadedObjects.Subscriptions = true;
                }
            }
            else
            {
                Subscriptions = new List<Subscription>();
                if (downloadSubscriptionList.Subscriptions != null)
                {
                    foreach (SiteSubscription serverSubscription in downloadSubscriptionList.Subscriptions)
                    {
                        Subscription newSubscription = new Subscription()
                        {
                            Id = serverSubscription.Id,
                            Subject = serverSubscription.Subject,
                            ContentId = serverSubscription.ContentId,
                            ContentType = serverSubscription.ContentType,
                            ScheduleId = serverSubscription.ScheduleId,
                            ScheduleName = serverSubscription.ScheduleName,
                            UserId = serverSubscription.UserId,
                            UserName = serverSubscription.UserName
                        };
                        foreach (Schedule s in Schedules)
                        {
                            if (s.Id == serverSubscription.ScheduleId)
                            {
                                newSubscription.ScheduleLastUpdate = s.UpdatedAt;
                                newSubscription.ScheduleNextUpdate = (s.State == "Enabled") ? s.NextRunAt : s.State;
                            }
                        }
                        // StaticUsers was filled by ReloadUsersList, since the users filter is on
                        // in this branch.
                        foreach (SiteUser u in StaticUsers)
                        {
                            if (u.Id == serverSubscription.UserId)
                            {
                                newSubscription.UserDisplayName = u.FullName;
                                Subscriptions.Add(newSubscription);
                                Logger.Info("Subscription loaded: " + newSubscription.Id);
                            }
                        }
                    }
                    TableauLoadedObjects.Subscriptions = true;
                }
            }
            // Both properties now refer to the same list object, so a later change to one is seen
            // through the other.
            StaticSubscriptions = Subscriptions;
        }

        #endregion ReloadSubTree

        #region Loading Methods

        /// <summary>
        /// Users holds wrapped User objects and StaticUsers the raw records, in the same order; the
        /// raw records later supply names to the subscription loader.
        /// </summary>
        private void ReloadUsersList(TableauServerUrls url, TableauServerSignIn signIn)
        {
            DownloadUSERList downloadUserList = new DownloadUSERList(url, signIn);
            downloadUserList.ExecuteRequest();

            Users = new List<User>();
            StaticUsers = new List<SiteUser>();
            foreach (SiteUser serverUser in downloadUserList.Users)
            {
                // The server's Name becomes Username and FullName becomes DisplayName, which
                // Project prefers when it picks an owner name.
                User nUser = new User(this)
                {
                    Id = serverUser.Id,
                    Username = serverUser.Name,
                    SiteRole = serverUser.SiteRole,
                    LastLogin = serverUser.LastLogin,
                    DisplayName = serverUser.FullName,
                    AuthSetting = serverUser.AuthSetting,
                    ExternalAuthUserId = serverUser.ExternalAuthUserId
                };
                Users.Add(nUser);
                StaticUsers.Add(serverUser);
            }

            TableauLoadedObjects.Users = true;
        }

        /// <summary>
        /// Keeps only the raw workbook records; Project.ReloadWorkbooks turns the ones for its
        /// project into Workbook objects.
        /// </summary>
        private void ReloadWorkbookList(TableauServerUrls url, TableauServerSignIn signIn)
        {
            DownloadWorkbooksList downloadWorkbooksList = new DownloadWorkbooksList(url, signIn);
            downloadWorkbooksList.ExecuteRequest();

            Workbooks = new List<SiteWorkbook>();

            foreach (SiteWorkbook serverWorkbook in downloadWorkbooksList.Workbooks)
            {
                Workbooks.Add(serverWorkbook);
                Logger.Info("Workbook loaded: " + serverWorkbook.Name);
            }

            TableauLoadedObjects.Workbooks = true;
        }
        #endregion Loading Methods
    }
}
