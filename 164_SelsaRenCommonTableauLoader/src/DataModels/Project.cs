/*
 * Models one project of a Tableau site and fills in its permissions, owner, data sources and
 * workbooks on demand. Site creates each Project with itself as parent and sets Id, Name and
 * Description. ReloadSubTree then builds the child lists. For each metadata filter it either loads
 * the list or leaves it empty and puts filter-off text from Resource in the count. Data sources
 * and workbooks are not downloaded here but picked out of the static Site.DataSources and
 * Site.Workbooks lists, so a site's ReloadSubTree must have run first. Permissions come from a
 * REST request for this project, and the owner name is resolved through the parent site's user
 * list.
 */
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
    public class Project
    {
        /// <summary>
        /// Backing field for Description; it holds the value after the setter has removed any
        /// "Link": text.
        /// </summary>
        private string m_description;

        #region Contructors

        public Project(Site site)
        {
            ParentSite = site;
        }

        #endregion Contructors

        #region Properties

        /// <summary>
        /// Counts are strings so they can hold either a number or the filter-off text from
        /// Resource.
        /// </summary>
        public string DataSourceCount { get; set; }
        public List<DataSource> DataSources { get; set; }

        public string Description
        {
            get
            {
                return m_description;
            }
            set
            {
                m_description = value;
                // A null value throws here, since Contains is called on it. Replace removes every
                // occurrence, so {"Link":"x"} becomes {"x"}.
                if (m_description.Contains("\"Link\":"))
                {
                    m_description = m_description.Replace("\"Link\":", "");
                }
            }
        }

        public string Id { get; set; }
        public string Name { get; set; }
        public string Owner { get; set; }
        public Site ParentSite { get; set; }
        public List<ProjectPermission> Permissions { get; set; }
        public string WorkbookCount { get; set; }
        public List<Workbook> Workbooks { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Loads permissions on first use when the list is still null, then returns the first entry
        /// whose Id equals id, or null when none matches.
        /// </summary>
        public ProjectPermission GetPermissionsById(string id)
        {
            if (Permissions == null)
            {
                ReloadPermissions(TableauLoaderSignIn.URL, TableauLoaderSignIn.SIGNIN);
            }
            return Permissions.FirstOrDefault(permission => permission.Id == id);
        }

        /// <summary>
        /// ReloadSubTree runs first so DataSources and Workbooks are fresh, non-null lists before
        /// each child is reloaded; children are visited only for the filters that are on.
        /// </summary>
        public void ReloadAllMetadata()
        {
            ReloadSubTree();
            if (TableauMetadataFilters.DATASOURCES)
            {
                foreach (var item in DataSources)
                {
                    item.ReloadAllMetadata();
                }
            }
            if (TableauMetadataFilters.WORKBOOKS)
            {
                foreach (var item in Workbooks)
                {
                    item.ReloadAllMetadata();
                }
            }
        }

        public void ReloadSubTree()
        {
            if (TableauMetadataFilters.PERMISSIONS)
            {
                // Owner is cleared before loading, so a project whose owner is not found among the
                // site users ends with an empty owner rather than the previous one.
                Owner = "";
                ReloadPermissions(TableauLoaderSignIn.URL, TableauLoaderSignIn.SIGNIN);
            }
            else
            {
                // With permissions filtered out, an empty list is kept; because it is not null,
                // GetPermissionsById will not trigger a download.
                Permissions = new List<ProjectPermission>();
                Owner = "";
            }

            if (TableauMetadataFilters.DATASOURCES)
            {
                ReloadDataSources();
                DataSourceCount = DataSources.Count.ToString();
            }
            else
            {
                DataSources = new List<DataSource>();
                DataSourceCount = Resource.DATASOURCESFILTERFALSE;
            }

            if (TableauMetadataFilters.WORKBOOKS)
            {
                ReloadWorkbooks();
                WorkbookCount = Workbooks.Count.ToString();
            }
            else
            {
                Workbooks = new List<Workbook>();
                WorkbookCount = Resource.WORKBOOKSFILTERFALSE;
            }
        }

        #endregion Methods

        #region Loading Methods

        /// <summary>
        /// Matches by project Id against the static site-wide list, so Site.DataSources must
        /// already be non-null, which Site.ReloadSubTree ensures.
        /// </summary>
        private void ReloadDataSources()
        {
            DataSources = new List<DataSource>();
            foreach (DatasourceMetadata dataSource in Site.DataSources)
            {
                if (dataSource.ProjectId.Equals(Id))
                {
                    DataSource navSourceItem = new DataSource(ParentSite)
                    {
                        Id = dataSource.DatasourceId,
                        Name = dataSource.DatasourceName,
                        ProjectId = dataSource.ProjectId,
                        ProjectName = dataSource.ProjectName,
                        OwnerId = dataSource.OwnerId,
                        Type = dataSource.DatasourceType,
                        Tags = dataSource.TagSetText,
                        ContentUrl = dataSource.ContentUrl,
                        RelationsList = dataSource.RelationList,
                        UpdatedAt = dataSource.UpdatedAt,
                        CreatedAt = dataSource.CreatedAt
                    };
                    DataSources.Add(navSourceItem);
                }
            }
        }

        /// <summary>
        /// Replaces Permissions with a fresh list from one REST request for this project's Id. It
        /// then looks up the owner id through the parent site, which first downloads its users if
        /// it has none.
        /// </summary>
        private void ReloadPermissions(TableauServerUrls url, TableauServerSignIn signIn)
        {
            Permissions = new List<ProjectPermission>();
            DownloadProjectPermissionsInfo downloadPermissions = new DownloadProjectPermissionsInfo(url, signIn, Id);
            downloadPermissions.ExecuteRequest();

            User user = ParentSite.GetUserById(downloadPermissions.ownerId);
            if (user != null)
            {
                // DisplayName is preferred; Username is used only when DisplayName is null.
                Owner = user.DisplayName ?? user.Username;
            }

            foreach (ProjectPermissionInfo info in downloadPermissions.permissionInfo)
            {
                // Each entry carries this project's Name along with the downloaded info.
                ProjectPermission newPermi = new ProjectPermission(Name, info);
                Permissions.Add(newPermi);
            }
        }

        /// <summary>
        /// Workbooks are matched to this project by project Name rather than by Id. Each Workbook
        /// built takes this project's Id and Name.
        /// </summary>
        private void ReloadWorkbooks()
        {
            Workbooks = new List<Workbook>();
            foreach (SiteWorkbook serverWorkbook in Site.Workbooks)
            {
                if (serverWorkbook.ProjectName.Equals(Name))
                {
                    Workbook workbook = new Workbook(ParentSite)
                    {
                        Id = serverWorkbook.Id,
                        Name = serverWorkbook.Name,
                        Description = serverWorkbook.Description,
                        ProjectId = Id,
                        ProjectName = Name,
                        OwnerId = serverWorkbook.OwnerId,
                        ShowTabs = serverWorkbook.ShowTabs.ToString(),
                        ContentUrl = serverWorkbook.ContentUrl,
                        Tags = serverWorkbook.TagSetText,
                        CreatedAt = serverWorkbook.CreatedAt,
                        UpdatedAt = serverWorkbook.UpdatedAt
                    };
                    Workbooks.Add(workbook);
                }
            }
        }

        #endregion Loading Methods
    }
}
