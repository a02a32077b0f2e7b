using System.Collections.Generic;
using System.Linq;
using System.Xml;
using SelsaRen.Common.TableauAPI.RESTHelpers;
using SelsaRen.Common.TableauAPI.ServerData;

namespace SelsaRen.Common.TableauAPI.RESTRequests
{
    /// <summary>
    /// A published data source as the server lists it.
    /// </summary>
    public class SiteDatasource
    {
        public string ContentUrl { get; set; }
        public string CreatedAt { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
        public string OwnerId { get; set; }
        public string ProjectId { get; set; }
        public string ProjectName { get; set; }
        public string TagSetText { get; set; }
        public string Type { get; set; }
        public string UpdatedAt { get; set; }
    }

    public class DownloadDatasourcesList : TableauServerRequestBase
    {
        private readonly TableauServerUrls m_urls;
        private readonly TableauServerSignIn m_signIn;

        public DownloadDatasourcesList(TableauServerUrls urls, TableauServerSignIn signIn)
        {
            m_urls = urls;
            m_signIn = signIn;
        }

        public List<SiteDatasource> Datasources { get; private set; }

        public void ExecuteRequest()
        {
            Datasources = new List<SiteDatasource>();
            foreach (XmlElement datasource in GetAllPages(page => m_urls.UrlDatasources(m_signIn.SiteId, page), m_signIn, "//iwsOnline:datasources/iwsOnline:datasource"))
            {
                XmlElement project = Child(datasource, "project");
                Datasources.Add(new SiteDatasource
                {
                    Id = Attribute(datasource, "id"),
                    Name = Attribute(datasource, "name"),
                    ContentUrl = Attribute(datasource, "contentUrl"),
                    Type = Attribute(datasource, "type"),
                    CreatedAt = Attribute(datasource, "createdAt"),
                    UpdatedAt = Attribute(datasource, "updatedAt"),
                    ProjectId = Attribute(project, "id"),
                    ProjectName = Attribute(project, "name"),
                    OwnerId = Attribute(Child(datasource, "owner"), "id"),
                    TagSetText = TagSetText(datasource)
                });
            }
        }

        internal static string TagSetText(XmlElement content)
        {
            XmlElement tags = Child(content, "tags");
            if (tags == null)
                return string.Empty;

            return string.Join(", ", tags.ChildNodes.OfType<XmlElement>().Select(tag => tag.GetAttribute("label")));
        }
    }

    public class DownloadWorkbooksList : TableauServerRequestBase
    {
        private readonly TableauServerUrls m_urls;
        private readonly TableauServerSignIn m_signIn;

        public DownloadWorkbooksList(TableauServerUrls urls, TableauServerSignIn signIn)
        {
            m_urls = urls;
            m_signIn = signIn;
        }

        public List<SiteWorkbook> Workbooks { get; private set; }

        public void ExecuteRequest()
        {
            Workbooks = new List<SiteWorkbook>();
            foreach (XmlElement workbook in GetAllPages(page => m_urls.UrlWorkbooks(m_signIn.SiteId, page), m_signIn, "//iwsOnline:workbooks/iwsOnline:workbook"))
            {
                XmlElement project = Child(workbook, "project");
                Workbooks.Add(new SiteWorkbook
                {
                    Id = Attribute(workbook, "id"),
                    Name = Attribute(workbook, "name"),
                    Description = Attribute(workbook, "description"),
                    ContentUrl = Attribute(workbook, "contentUrl"),
                    ShowTabs = Attribute(workbook, "showTabs") == "true",
                    CreatedAt = Attribute(workbook, "createdAt"),
                    UpdatedAt = Attribute(workbook, "updatedAt"),
                    ProjectId = Attribute(project, "id"),
                    ProjectName = Attribute(project, "name"),
                    OwnerId = Attribute(Child(workbook, "owner"), "id"),
                    TagSetText = DownloadDatasourcesList.TagSetText(workbook)
                });
            }
        }
    }

    public class DownloadViewsForWorkbookList : TableauServerRequestBase
    {
        private readonly string m_workbookId;
        private readonly TableauServerUrls m_urls;
        private readonly TableauServerSignIn m_signIn;

        public DownloadViewsForWorkbookList(string workbookId, TableauServerUrls urls, TableauServerSignIn signIn)
        {
            m_workbookId = workbookId;
            m_urls = urls;
            m_signIn = signIn;
        }

        public List<SiteView> Views { get; private set; }

        public void ExecuteRequest()
        {
            Views = new List<SiteView>();
            XmlDocument document = GetXml(m_urls.UrlViewsForWorkbook(m_signIn.SiteId, m_workbookId), m_signIn);
            foreach (XmlElement view in document.SelectNodes("//iwsOnline:views/iwsOnline:view", CreateNamespaceManager(document)))
            {
                Views.Add(new SiteView
                {
                    Id = Attribute(view, "id"),
                    Name = Attribute(view, "name"),
                    ContentUrl = Attribute(view, "contentUrl"),
                    TotalViewCount = Attribute(Child(view, "usage"), "totalViewCount")
                });
            }
        }
    }

    /// <summary>
    /// Reads the picture of a view, as a preview thumbnail or as a full image.
    /// </summary>
    public class DownloadView : TableauServerRequestBase
    {
        private readonly TableauServerUrls m_urls;
        private readonly TableauServerSignIn m_signIn;

        public DownloadView(TableauServerUrls urls, TableauServerSignIn signIn)
        {
            m_urls = urls;
            m_signIn = signIn;
        }

        public byte[] GetFullImage(string workbookId, string viewId, int resolution)
        {
            return GetBytes(m_urls.UrlViewImage(m_signIn.SiteId, viewId, resolution), m_signIn);
        }

        public byte[] GetPreviewImage(string workbookId, string viewId)
        {
            return GetBytes(m_urls.UrlViewPreviewImage(m_signIn.SiteId, workbookId, viewId), m_signIn);
        }
    }

    public class DownloadWorkbookConnections : TableauServerRequestBase
    {
        private readonly TableauServerUrls m_urls;
        private readonly TableauServerSignIn m_signIn;
        private readonly string m_workbookId;

        public DownloadWorkbookConnections(TableauServerUrls urls, TableauServerSignIn signIn, string workbookId)
        {
            m_urls = urls;
            m_signIn = signIn;
            m_workbookId = workbookId;
        }

        public List<SiteConnection> Connections { get; private set; }

        public void ExecuteRequest()
        {
            Connections = new List<SiteConnection>();
            XmlDocument document = GetXml(m_urls.UrlWorkbookConnections(m_signIn.SiteId, m_workbookId), m_signIn);
            foreach (XmlElement connection in document.SelectNodes("//iwsOnline:connections/iwsOnline:connection", CreateNamespaceManager(document)))
            {
                Connections.Add(new SiteConnection
                {
                    Id = Attribute(connection, "id"),
                    Type = Attribute(connection, "type"),
                    ServerAddress = Attribute(connection, "serverAddress")
                });
            }
        }
    }

    /// <summary>
    /// Reads the owner and the grantee capabilities of a project, data source or workbook.
    /// </summary>
    public abstract class DownloadPermissionsInfo<T> : TableauServerRequestBase where T : PermissionInfo, new()
    {
        private readonly TableauServerUrls m_urls;
        private readonly TableauServerSignIn m_signIn;
        private readonly string m_contentKind;
        private readonly string m_contentId;

        protected DownloadPermissionsInfo(TableauServerUrls urls, TableauServerSignIn signIn, string contentKind, string contentId)
        {
            m_urls = urls;
            m_signIn = signIn;
            m_contentKind = contentKind;
            m_contentId = contentId;
        }

        protected string Owner { get; private set; }

        protected List<T> Grantees { get; private set; }

        public void ExecuteRequest()
        {
            Grantees = new List<T>();
            XmlDocument document = GetXml(m_urls.UrlPermissions(m_signIn.SiteId, m_contentKind, m_contentId), m_signIn);
            XmlNamespaceManager manager = CreateNamespaceManager(document);
            Owner = Attribute((XmlElement)document.SelectSingleNode("//iwsOnline:permissions/*/iwsOnline:owner", manager), "id");
            foreach (XmlElement grantee in document.SelectNodes("//iwsOnline:granteeCapabilities", manager))
            {
                var info = new T { Id = Attribute(Child(grantee, "user") ?? Child(grantee, "group"), "id") };
                XmlElement capabilities = Child(grantee, "capabilities");
                if (capabilities != null)
                {
                    foreach (XmlElement capability in capabilities.ChildNodes.OfType<XmlElement>())
                    {
                        info.Permissions.Add(new PermissionCapability { Name = capability.GetAttribute("name"), Mode = capability.GetAttribute("mode") });
                    }
                }

                Grantees.Add(info);
            }
        }
    }

    public class DownloadProjectPermissionsInfo : DownloadPermissionsInfo<ProjectPermissionInfo>
    {
        public DownloadProjectPermissionsInfo(TableauServerUrls urls, TableauServerSignIn signIn, string projectId)
            : base(urls, signIn, "projects", projectId)
        {
        }

        public string ownerId => Owner;

        public List<ProjectPermissionInfo> permissionInfo => Grantees;
    }

    public class DownloadDataSourcePermissionsInfo : DownloadPermissionsInfo<DataSourcePermissionInfo>
    {
        public DownloadDataSourcePermissionsInfo(TableauServerUrls urls, TableauServerSignIn signIn, string datasourceId)
            : base(urls, signIn, "datasources", datasourceId)
        {
        }

        public string ownerId => Owner;

        public List<DataSourcePermissionInfo> PermissionInfo => Grantees;
    }

    public class DownloadWorkbookPermissionsInfo : DownloadPermissionsInfo<WorkbookPermissionInfo>
    {
        public DownloadWorkbookPermissionsInfo(TableauServerUrls urls, TableauServerSignIn signIn, string workbookId)
            : base(urls, signIn, "workbooks", workbookId)
        {
        }

        public string OwnerId => Owner;

        public List<WorkbookPermissionInfo> PermissionInfo => Grantees;
    }
}
