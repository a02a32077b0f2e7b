using System;

namespace SelsaRen.Common.TableauAPI.RESTHelpers
{
    /// <summary>
    /// Builds the REST API addresses of one server and site.
    /// </summary>
    public class TableauServerUrls
    {
        public TableauServerUrls(ServerProtocol protocol, string serverUrl, string siteUrlSegment, int pageSize, ServerVersion version)
        {
            Protocol = protocol;
            SiteUrlSegement = siteUrlSegment ?? string.Empty;
            PageSize = pageSize;
            Version = version;

            string server = (serverUrl ?? string.Empty).Trim().TrimEnd('/');
            if (!server.StartsWith("http://", StringComparison.OrdinalIgnoreCase) && !server.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                server = (protocol == ServerProtocol.Http ? "http://" : "https://") + server;
            }

            ServerUrl = server;
        }

        public int PageSize { get; }

        public ServerProtocol Protocol { get; }

        public string ServerUrl { get; }

        public string SiteUrlSegement { get; }

        public ServerVersion Version { get; }

        public string ApiVersion
        {
            get
            {
                switch (Version)
                {
                    case ServerVersion.V9:
                        return "2.0";
                    case ServerVersion.V10:
                        return "2.3";
                    default:
                        return "3.1";
                }
            }
        }

        /// <summary>
        /// A sign-in address of the first REST API version that servers from version 10 on answer.
        /// </summary>
        public string UrlCheckVersion => ServerUrl + "/api/2.3/auth/signin";

        public string UrlLogin => Api("auth/signin");

        public string UrlSites(int page) => Paged(Api("sites"), page);

        public string UrlSite(string siteId) => Api("sites/" + siteId + "?includeUsageStatistics=true");

        public string UrlSchedules(int page) => Paged(Api("schedules"), page);

        public string UrlProjects(string siteId, int page) => Paged(Site(siteId, "projects"), page);

        public string UrlUsers(string siteId, int page) => Paged(Site(siteId, "users"), page);

        public string UrlGroups(string siteId, int page) => Paged(Site(siteId, "groups"), page);

        public string UrlUsersInGroup(string siteId, string groupId, int page) => Paged(Site(siteId, "groups/" + groupId + "/users"), page);

        public string UrlSubscriptions(string siteId, int page) => Paged(Site(siteId, "subscriptions"), page);

        public string UrlDatasources(string siteId, int page) => Paged(Site(siteId, "datasources"), page);

        public string UrlDatasourceContent(string siteId, string datasourceId) => Site(siteId, "datasources/" + datasourceId + "/content?includeExtract=False");

        public string UrlWorkbooks(string siteId, int page) => Paged(Site(siteId, "workbooks"), page);

        public string UrlViewsForWorkbook(string siteId, string workbookId) => Site(siteId, "workbooks/" + workbookId + "/views?includeUsageStatistics=true");

        public string UrlWorkbookConnections(string siteId, string workbookId) => Site(siteId, "workbooks/" + workbookId + "/connections");

        public string UrlViewPreviewImage(string siteId, string workbookId, string viewId) => Site(siteId, "workbooks/" + workbookId + "/views/" + viewId + "/previewImage");

        public string UrlViewImage(string siteId, string viewId, int resolution) => Site(siteId, "views/" + viewId + "/image" + (resolution > 1 ? "?resolution=high" : string.Empty));

        public string UrlPermissions(string siteId, string contentKind, string contentId) => Site(siteId, contentKind + "/" + contentId + "/permissions");

        public string UrlRevisions(string siteId, string contentKind, string contentId, int page) => Paged(Site(siteId, contentKind + "/" + contentId + "/revisions"), page);

        private string Api(string path) => ServerUrl + "/api/" + ApiVersion + "/" + path;

        private string Site(string siteId, string path) => Api("sites/" + siteId + "/" + path);

        private string Paged(string url, int page) => url + (url.Contains("?") ? "&" : "?") + "pageSize=" + PageSize + "&pageNumber=" + page;
    }
}
