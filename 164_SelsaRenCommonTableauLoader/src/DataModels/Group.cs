/*
 * Holds one group's metadata, and on reload fills in its members and the permissions the group
 * holds across the parent site. Member ids come from a group-membership request and are kept only
 * when found in the cached Site.StaticUsers. The member count then drives UserCapacity.
 * Permissions are gathered by walking every project of ParentSite and asking the project, its data
 * sources and its workbooks for the entry matching this group's Id. When a project's data source
 * or workbook list is still null, that project's subtree is reloaded first, which can issue many
 * server requests. Each step is gated by TableauMetadataFilters, and a disabled step yields an
 * empty list or a resource message.
 */
using SelsaRen.Common.TableauAPI.RESTHelpers;
using SelsaRen.Common.TableauAPI.RESTRequests;
using SelsaRen.Common.TableauAPI.ServerData;
using System;
using System.Collections.Generic;
using SelsaRen.Common.TableauLoader.AppLogic;

namespace SelsaRen.Common.TableauLoader.DataModels
{
    public class Group
    {
        public Group(Site site)
        {
            ParentSite = site;
        }

        public List<DataSourcePermission> DataSourcePermissions { get; set; }

        public string Domain { get; set; }
        public string Id { get; set; }

        public string Name { get; set; }

        public Site ParentSite { get; set; }

        public List<ProjectPermission> ProjectPermissions { get; set; }

        public string UserCapacity { get; set; }

        /// <summary>
        /// Holds text: the member count, or a resource message when the users filter is off.
        /// </summary>
        public string UserCount { get; set; }

        public List<User> Users { get; set; }

        public List<WorkbookPermission> WorkbookPermissions { get; set; }

        public void ReloadAllMetadata()
        {
            ReloadSubTree();
        }

        /// <summary>
        /// UserCount must be set before QueryUserCapacityInGroup runs, because that method parses
        /// it as an integer. This is safe here, since UserCount was just made from Users.Count.
        /// </summary>
        public void ReloadSubTree()
        {
            if (TableauMetadataFilters.USERS)
            {
                ReloadUsers(TableauLoaderSignIn.URL, TableauLoaderSignIn.SIGNIN);
                UserCount = Users.Count.ToString();
                QueryUserCapacityInGroup(UserCount);
            }
            else
            {
                Users = new List<User>();
                UserCount = Properties.Resource.USERSFILTERFALSE;
                UserCapacity = Properties.Resource.USERSFILTERFALSE;
            }

            // Data source and workbook permissions also require their own content filters, because
            // collecting them may force each project to load that content.
            if (TableauMetadataFilters.PERMISSIONS)
            {
                if (TableauMetadataFilters.PROJECTS)
                {
                    LoadProjectPermissions(TableauLoaderSignIn.URL, TableauLoaderSignIn.SIGNIN);
                }
                else
                {
                    ProjectPermissions = new List<ProjectPermission>();
                }
                if (TableauMetadataFilters.DATASOURCES)
                {
                    LoadDatasourcePermissions(TableauLoaderSignIn.URL, TableauLoaderSignIn.SIGNIN);
                }
                else
                {
                    DataSourcePermissions = new List<DataSourcePermission>();
                }
                if (TableauMetadataFilters.WORKBOOKS)
                {
                    LoadWorkbookPermissions(TableauLoaderSignIn.URL, TableauLoaderSignIn.SIGNIN);
                }
                else
                {
                    WorkbookPermissions = new List<WorkbookPermission>();
                }
            }
            else
            {
                ProjectPermissions = new List<ProjectPermission>();
                DataSourcePermissions = new List<DataSourcePermission>();
                WorkbookPermissions = new List<WorkbookPermission>();
            }
        }

        /// <summary>
        /// Projects whose DataSources list is still null are reloaded here. Each data source then
        /// loads its permissions lazily through GetPermissionsById. Data sources with no entry for
        /// this group are skipped.
        /// </summary>
        private void LoadDatasourcePermissions(TableauServerUrls url, TableauServerSignIn signIn)
        {
            DataSourcePermissions = new List<DataSourcePermission>();
            foreach (var project in ParentSite.Projects)
            {
                if (project.DataSources == null)
                    project.ReloadSubTree();
                foreach (var datasource in project.DataSources)
                {
                    var permission = datasource.GetPermissionsById(Id);
                    if (permission != null)
                    {
                        DataSourcePermissions.Add(permission);
                    }
                }
            }
        }

        private void LoadProjectPermissions(TableauServerUrls url, TableauServerSignIn signIn)
        {
            ProjectPermissions = new List<ProjectPermission>();
            foreach (var project in ParentSite.Projects)
            {
                var permission = project.GetPermissionsById(Id);
                if (permission != null)
                {
                    ProjectPermissions.Add(permission);
                }
            }
        }

        /// <summary>
        /// Mirrors the data source walk for workbooks. It forces a project reload when Workbooks is
        /// null, and adds only the workbooks that return a permission for this group's Id.
        /// </summary>
        private void LoadWorkbookPermissions(TableauServerUrls url, TableauServerSignIn signIn)
        {
            WorkbookPermissions = new List<WorkbookPermission>();
            foreach (var project in ParentSite.Projects)
            {
                if (project.Workbooks == null)
                    project.ReloadSubTree();
                foreach (var workbook in project.Workbooks)
                {
                    var permission = workbook.GetPermissionsById(Id);
                    if (permission != null)
                    {
                        WorkbookPermissions.Add(permission);
                    }
                }
            }
        }

        /// <summary>
        /// Finds the smallest value of 4 doubled zero or more times that is at least the count. For
        /// 9 the loop goes 4 to 8 to 16, giving "16". For 3 or 4 it gives "4", and for 0 it gives
        /// "0". The result is both returned and stored in UserCapacity.
        /// </summary>
        private string QueryUserCapacityInGroup(string userCount)
        {
            int count = Convert.ToInt32(userCount);
            int capacity = 4;
            int noCapacity = 0;
            if (count > 0)
            {
                while (count > capacity)
                    capacity = capacity * 2;
                return UserCapacity = capacity.ToString();
            }
            else
            {
                return UserCapacity = noCapacity.ToString();
            }
        }

        private void ReloadUsers(TableauServerUrls url, TableauServerSignIn signIn)
        {
            var usersRetriever = new DownloadUsersListInGroup(url, signIn, Id);
            usersRetriever.ExecuteRequest();
            Users = new List<User>();
            // Each member id is compared against every cached site user. Members missing from
            // Site.StaticUsers are left out, so Users can be shorter than the membership list.
            foreach (var userGroupModel in usersRetriever.Users)
            {
                foreach (SiteUser user in Site.StaticUsers)
                {
                    if (userGroupModel.Id == user.Id)
                    {
                        // The group's Id goes to the constructor, and the remaining fields are
                        // copied from the cached site user, with FullName becoming DisplayName.
                        User newUser = new User(Id)
                        {
                            Id = user.Id,
                            Username = user.Name,
                            SiteRole = user.SiteRole,
                            LastLogin = user.LastLogin,
                            DisplayName = user.FullName,
                            ExternalAuthUserId = user.ExternalAuthUserId
                        };
                        Users.Add(newUser);
                    }
                }
            }
        }
    }
}
