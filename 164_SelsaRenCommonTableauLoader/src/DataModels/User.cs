/*
 * Represents one user of a site and turns raw REST values into display text as they are assigned:
 * auth setting, last login time and site role. ReloadSubTree fills the user's group memberships
 * and permission lists according to TableauMetadataFilters, matching on Id, so Id must be set
 * before loading. Group membership is read from Site.StaticGroups. Permissions are collected from
 * ParentSite's projects, data sources and workbooks, and a project's children are loaded first if
 * they are still null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

using SelsaRen.Common.TableauLoader.AppLogic;
using SelsaRen.Common.TableauLoader.Properties;
using SelsaRen.Common.TableauAPI.RESTHelpers;
using SelsaRen.Common.TableauAPI.RESTRequests;
using SelsaRen.Common.TableauAPI.ServerData;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.TableauLoader.DataModels
{
    public class User
    {
        private string m_authSetting;
        private string m_siteRole;
        private string m_lastLogin;
        #region Properties
        public string AuthSetting
        {
            get => m_authSetting;
            set
            {
                // The protocol is read at assignment time, so TableauLoaderSignIn.PROTOCOL must be
                // set before users are filled; on Online every value is replaced by the fixed
                // notice.
                if (TableauLoaderSignIn.PROTOCOL == ServerProtocol.OnlineTableau)
                {
                    m_authSetting = "Available on \"Hosted by Tableau\" edition only.";
                }
                else if (value == "OpenID")
                {
                    m_authSetting = "Google";
                }
                else if (value == "ServerDefault")
                {
                    m_authSetting = "Tableau";
                }
                else
                {
                    m_authSetting = value;
                }
            }
        }

        public List<DataSourcePermission> DataSourcePermissions { get; set; }

        public string DisplayName { get; set; }

        public string ExternalAuthUserId { get; set; }

        public string GroupCount { get; set; }

        public string GroupId { get; set; }

        public List<Group> Groups { get; set; }

        public string Id { get; set; }

        public string LastLogin
        {
            get => m_lastLogin;

            set
            {
                // A null value throws here, and any other text not matching the exact pattern
                // below makes ParseExact throw FormatException.
                if (value.Equals("Never Logged In"))
                {
                    m_lastLogin = "Never";
                }
                else
                {
                    // The US culture is passed to parsing and formatting directly, so the
                    // thread culture stays as it is.
                    var newCulture = new CultureInfo("en-US");

                    var parsedDate = DateTime.ParseExact(value, "yyyy-MM-ddTHH:mm:ssZ", newCulture);

                    // Output uses a 12-hour clock after the abbreviated month, day and year, e.g.
                    // hour 14 and minute 07 become "2:07 PM".
                    m_lastLogin = parsedDate.ToString("MMM dd, yyyy, h:mm tt", newCulture);
                }
            }
        }

        public Site ParentSite { get; set; }

        public List<ProjectPermission> ProjectPermissions { get; set; }

        public string SiteRole
        {
            get => m_siteRole;
            set
            {
                string convertedString = "";
                // The two publish roles get fixed wording, and other roles are split at capitals,
                // e.g. "SiteAdministrator" becomes "Site Administrator"; an empty value stays
                // empty.
                if (value.Equals("ViewerWithPublish"))
                {
                    convertedString = "Viewer (can publish)";
                }
                else if (value.Equals("UnlicensedWithPublish"))
                {
                    convertedString = "Unlicensed (can publish)";
                }
                else
                {
                    for (int i = 0; i < value.Length; i++)
                    {
                        // Index 0 is skipped so a leading capital gets no space, while each later
                        // capital gets one, e.g. "ABc" becomes "A Bc".
                        if (i > 0 && char.IsUpper(value, i))
                        {
                            convertedString += " ";
                        }
                        convertedString += value[i];
                    }
                }
                m_siteRole = convertedString;
            }
        }

        public string Username { get; set; }

        public List<WorkbookPermission> WorkbookPermissions { get; set; }
        #endregion
        #region Constructors
        /// <summary>
        /// This constructor leaves ParentSite null, so ParentSite must be set before this user can
        /// load permissions.
        /// </summary>
        public User(string groupId)
        {
            GroupId = groupId;
        }

        public User(Site parentSite)
        {
            ParentSite = parentSite;
        }
        #endregion
        #region Metadata loads
        public void ReloadAllMetadata()
        {
            ReloadSubTree();
        }

        public void ReloadSubTree()
        {
            // When groups are filtered out, GroupId is also cleared and GroupCount holds the
            // resource message instead of a number.
            if (TableauMetadataFilters.GROUPS)
            {
                ReloadGroupList(TableauLoaderSignIn.URL, TableauLoaderSignIn.SIGNIN);

                GroupCount = Groups.Count.ToString();
            }
            else
            {
                Groups = new List<Group>();
                GroupId = string.Empty;
                GroupCount = Resource.GROUPSFILTERFALSE;
            }

            // Every permission list is non-null after this method: each is either loaded or set to
            // an empty list, depending on its own filter and on PERMISSIONS.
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
        /// Loads all datasource permissions of the user.
        /// </summary>
        private void LoadDatasourcePermissions(TableauServerUrls url, TableauServerSignIn signIn)
        {
            DataSourcePermissions = new List<DataSourcePermission>();

            // Projects whose data sources are still null are loaded on demand, so this may issue
            // further requests; only data sources that return a permission entry for this user's
            // Id are kept.
            foreach (Project proj in ParentSite.Projects)
            {
                if (proj.DataSources == null)
                {
                    proj.ReloadSubTree();
                }

                foreach (DataSource ds in proj.DataSources)
                {
                    var permissions = ds.GetPermissionsById(Id);
                    if (permissions != null)
                    {
                        DataSourcePermissions.Add(permissions);
                    }
                }
            }
        }

        /// <summary>
        /// Loads all project permissions of the user.
        /// </summary>
        private void LoadProjectPermissions(TableauServerUrls url, TableauServerSignIn signIn)
        {
            ProjectPermissions = new List<ProjectPermission>();

            foreach (Project proj in ParentSite.Projects)
            {
                // Null results are skipped, so the list holds at most one entry per project.
                var permissionsTemp = proj.GetPermissionsById(Id);
                if (permissionsTemp != null)
                {
                    ProjectPermissions.Add(permissionsTemp);
                }
            }
        }

        /// <summary>
        /// Loads all workbook permissions of the user.
        /// </summary>
        private void LoadWorkbookPermissions(TableauServerUrls url, TableauServerSignIn signIn)
        {
            WorkbookPermissions = new List<WorkbookPermission>();

            foreach (Project proj in ParentSite.Projects)
            {
                // Same lazy load as for data sources: a null Workbooks list triggers the project's
                // ReloadSubTree before the loop.
                if (proj.Workbooks == null)
                {
                    proj.ReloadSubTree();
                }

                foreach (Workbook wb in proj.Workbooks)
                {
                    var permissions = wb.GetPermissionsById(Id);
                    if (permissions != null)
                    {
                        WorkbookPermissions.Add(permissions);
                    }
                }
            }
        }

        /// <summary>
        /// Finds all the groups which this user is a part of.
        /// </summary>
        private void ReloadGroupList(TableauServerUrls url, TableauServerSignIn signIn)
        {
            Groups = new List<Group>();

            // StaticGroups is read from Site itself, not from ParentSite, and each group's member
            // list is scanned for this Id; each match adds a new Group carrying only Name and
            // Domain.
            foreach (SiteGroup sg in Site.StaticGroups)
            {
                foreach (SiteUser su in sg.Users)
                {
                    if (su.Id == this.Id)
                    {
                        var group = new Group(ParentSite)
                        {
                            Name = sg.Name,
                            Domain = sg.Domain
                        };

                        Groups.Add(group);
                    }
                }
            }
        }
        #endregion
    }
}
