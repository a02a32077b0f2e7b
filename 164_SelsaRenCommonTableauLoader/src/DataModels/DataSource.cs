/*
 * Holds one data source's metadata and fills in its related data on demand using the shared
 * connection and sign-in from TableauLoaderSignIn. ReloadSubTree loads permissions, tables and
 * revisions in turn, and each step is gated by a TableauMetadataFilters flag. Permissions come
 * from a server request, and the owner's name is resolved through ParentSite. Tables are copied
 * out of the site-wide Site.DataSources collection by matching this Id. Revisions are requested
 * only on Enterprise servers. Id, Name, ProjectId and ProjectName must be set before any reload,
 * because the requests and the copied tables read them.
 */
using SelsaRen.Common.TableauAPI.RESTHelpers;
using SelsaRen.Common.TableauAPI.RESTRequests;
using SelsaRen.Common.TableauLoader.AppLogic;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;

namespace SelsaRen.Common.TableauLoader.DataModels
{
    public class DataSource
    {
        public DataSource(Site parentSite)
        {
            ParentSite = parentSite;
        }

        public string ContentUrl { get; set; }

        private string m_createdAt;
        /// <summary>
        /// Stores the creation time already formatted for display. A value in the exact pattern
        /// yyyy-MM-ddTHH:mm:ssZ is rewritten as abbreviated month, day, year and 12-hour time, so a
        /// time part of 14:05:00 shows as 2:05 PM. Null or empty input stores string.Empty, and
        /// text in any other shape makes the setter throw FormatException.
        /// </summary>
        public string CreatedAt
        {
            get
            {
                return m_createdAt;
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    var culture = new CultureInfo("en-US");
                    // The US culture is passed to parsing and formatting directly, so the
                    // thread culture stays as it is.
                    var parsedTime =
                        DateTime.ParseExact(value, "yyyy-MM-ddTHH:mm:ssZ", culture);
                    m_createdAt = parsedTime.ToString("MMM dd, yyyy, h:mm tt", culture);
                }
                else
                {
                    m_createdAt = string.Empty;
                }
            }
        }

        public string Id { get; set; }

        public string Name { get; set; }

        public string OwnerId { get; set; }

        public string OwnerName { get; set; }

        public Site ParentSite { get; set; }

        public List<DataSourcePermission> Permissions { get; set; }

        public string ProjectId { get; set; }

        public string ProjectName { get; set; }

        public List<string> RelationsList { get; set; }

        public List<DataSourceRevision> Revisions { get; set; }

        /// <summary>
        /// Holds text, not a number: the table count as a string, or a resource message when the
        /// tables filter is off.
        /// </summary>
        public string TableCount { get; set; }

        public List<Table> Tables { get; set; }

        public string Tags { get; set; }

        public string Type { get; set; }

        private string m_updatedAt;
        /// <summary>
        /// Uses the same conversion as CreatedAt, so the getter returns display text rather than
        /// the server's timestamp.
        /// </summary>
        public string UpdatedAt
        {
            get
            {
                return m_updatedAt;
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    var culture = new CultureInfo("en-US");
                    var parsedTime =
                        DateTime.ParseExact(value, "yyyy-MM-ddTHH:mm:ssZ", culture);
                    m_updatedAt = parsedTime.ToString("MMM dd, yyyy, h:mm tt", culture);
                }
                else
                {
                    m_updatedAt = string.Empty;
                }
            }
        }

        /// <summary>
        /// Lazily loads permissions on the first call, then returns the first entry whose Id
        /// matches, or null when none does. Group.LoadDatasourcePermissions calls this with a
        /// group's Id for every data source in every project.
        /// </summary>
        public DataSourcePermission GetPermissionsById(string id)
        {
            if (Permissions == null)
                ReloadPermissions(TableauLoaderSignIn.URL, TableauLoaderSignIn.SIGNIN);

            return Permissions?.FirstOrDefault(permission => permission.Id == id);
        }

        /// <summary>
        /// ReloadSubTree must run first because it builds the Tables list that is walked below.
        /// Each table then loads its own metadata.
        /// </summary>
        public void ReloadAllMetadata()
        {
            ReloadSubTree();
            if (TableauMetadataFilters.TABLES)
                foreach (var table in Tables)
                    table.ReloadAllMetadata();
        }

        /// <summary>
        /// When a filter is off, the matching list is set to empty rather than left null, so
        /// callers can iterate it without a null check. TableCount then carries a resource message
        /// instead of a count.
        /// </summary>
        public void ReloadSubTree()
        {
            if (TableauMetadataFilters.PERMISSIONS)
            {
                ReloadPermissions(TableauLoaderSignIn.URL, TableauLoaderSignIn.SIGNIN);
            }
            else
            {
                Permissions = new List<DataSourcePermission>();
            }

            if (TableauMetadataFilters.TABLES)
            {
                ReloadTables(TableauLoaderSignIn.URL, TableauLoaderSignIn.SIGNIN);
                TableCount = Tables.Count.ToString();
            }
            else
            {
                Tables = new List<Table>();
                TableCount = Properties.Resource.TABLESFILTERFALSE;
            }

            // Revisions are reloaded whatever the filters say. ReloadRevisions itself returns an
            // empty list on servers that are not Enterprise.
            ReloadRevisions(TableauLoaderSignIn.URL, TableauLoaderSignIn.SIGNIN);
        }

        /// <summary>
        /// Downloads the full data source list on every call, with no caching, and returns the
        /// entry whose Id equals this instance's Id. It returns null when no entry matches.
        /// </summary>
        private SiteDatasource GetDataSourceById(TableauServerUrls url, TableauServerSignIn signIn, string id)
        {
            var datasourceDownloader = new DownloadDatasourcesList(url, signIn);
            datasourceDownloader.ExecuteRequest();
            return datasourceDownloader.Datasources.FirstOrDefault(datasource => datasource.Id == Id);
        }

        private void ReloadPermissions(TableauServerUrls url, TableauServerSignIn signIn)
        {
            // The list is replaced before the request runs. If ExecuteRequest throws, Permissions
            // is left as an empty list, so GetPermissionsById will not retry the load.
            Permissions = new List<DataSourcePermission>();
            var retriever = new DownloadDataSourcePermissionsInfo(url, signIn, Id);
            retriever.ExecuteRequest();

            var owner = ParentSite.GetUserById(retriever.ownerId);
            // The display name is preferred and the username is the fallback when the display name
            // is null. When the owner is not found among the site's users, OwnerName becomes
            // empty.
            if (owner != null)
                OwnerName = owner.DisplayName == null ? owner.Username : owner.DisplayName;
            else
                OwnerName = string.Empty;

            foreach (var datasourcePermissionInfo in retriever.PermissionInfo)
            {
                // Each permission entry is wrapped together with this data source's Name.
                var permission = new DataSourcePermission(Name, datasourcePermissionInfo);
                Permissions.Add(permission);
            }
        }

        private void ReloadRevisions(TableauServerUrls url, TableauServerSignIn signIn)
        {
            Revisions = new List<DataSourceRevision>();
            // Revisions is already an empty list here, so callers on non-Enterprise servers get an
            // empty list, not null.
            if (TableauLoaderSignIn.VERSION != ServerVersion.Enterprise) return;

            var datasource = GetDataSourceById(url, signIn, Id);
            var getDatasourceRevisions = new GetDataSourceRevisions(url, signIn, datasource);
            getDatasourceRevisions.ExecuteRequest();
            foreach (var datasourceRevision in getDatasourceRevisions.DataSourceRevisions)
            {
                var revision = new DataSourceRevision
                {
                    Username = datasourceRevision?.Username,
                    UserId = datasourceRevision?.UserId,
                    Current = datasourceRevision?.Current,
                    Deleted = datasourceRevision?.Deleted,
                    PublishedAt = datasourceRevision?.PublishedAt,
                    RevisionNumber = datasourceRevision?.RevisionNumber,
                    SizeInBytes = datasourceRevision?.SizeInBytes
                };

                // With the users filter on, names come from the cached Site.StaticUsers. Otherwise
                // the full user list is downloaded again for every revision. The loop does not
                // stop at a match, so if several users share the Id, the last one's FullName wins.
                if (TableauMetadataFilters.USERS)
                {
                    foreach (var user in Site.StaticUsers)
                        if (datasourceRevision != null && user.Id == datasourceRevision.UserId)
                            revision.DisplayName = user.FullName;
                }
                else
                {
                    var downloadUsers = new DownloadUSERList(url, signIn);
                    downloadUsers.ExecuteRequest();
                    foreach (var user in downloadUsers.Users)
                        if (datasourceRevision != null && user.Id == datasourceRevision.UserId)
                            revision.DisplayName = user.FullName;
                }

                Revisions.Add(revision);
            }
        }

        private void ReloadTables(TableauServerUrls url, TableauServerSignIn signIn)
        {
            Tables = new List<Table>();
            // Scans every table of every site-level data source entry and keeps only those whose
            // DatasourceId equals this Id. Each kept entry becomes a Table that carries this data
            // source's and project's names and ids, with ColumnCount turned into text.
            foreach (var datasource in Site.DataSources)
                foreach (var t in datasource.Tables)
                    if (datasource.DatasourceId == Id)
                    {
                        var table = new Table();
                        table.Name = t.TableName;
                        table.SchemaName = t.SchemaName;
                        table.ColumnCount = t.ColumnCount.ToString();
                        table.DataSourceId = Id;
                        table.DataSourceName = Name;
                        table.ProjectId = ProjectId;
                        table.ProjectName = ProjectName;
                        table.RelationsList = t.RelationList;
                        Tables.Add(table);
                    }
        }
    }
}
