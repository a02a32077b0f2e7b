/*
 * Holds one workbook's metadata and, on reload, gathers its permissions, views, preview image,
 * connection count, revisions, size and subscriptions through the shared TableauLoaderSignIn
 * connection. The order inside ReloadSubTree matters. Permissions run first because they set
 * OwnerName, which is then copied into every view. Views run before subscriptions because
 * view-level subscriptions are matched against the loaded Views. Views are also added to the
 * site-wide Site.StaticViews. Revisions and subscriptions are read only on Enterprise servers.
 * Dates and the tab setting are converted into display text when they are assigned.
 */
using SelsaRen.Common.TableauAPI.RESTHelpers;
using SelsaRen.Common.TableauAPI.RESTRequests;
using SelsaRen.Common.TableauAPI.ServerData;
using SelsaRen.Common.TableauLoader.AppLogic;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;

namespace SelsaRen.Common.TableauLoader.DataModels
{
    public class Workbook
    {
        public Workbook(Site parentSite)
        {
            ParentSite = parentSite;
        }

        public int ConnectionCount { get; set; }

        public string ContentUrl { get; set; }

        private string m_createdAt;
        /// <summary>
        /// Unlike the data source version, null or empty input is stored exactly as given, so the
        /// getter can return null.
        /// </summary>
        public string CreatedAt
        {
            get
            {
                return m_createdAt;
            }
            set
            {
                if (value != null && value != "")
                {
                    var culture = new CultureInfo("en-US");
                    // The US culture is passed to parsing and formatting directly, so the
                    // thread culture stays as it is.
                    // ParseExact throws FormatException for any text not in exactly this shape,
                    // such as fractional seconds or an offset instead of Z.
                    var parsedTime =
                        DateTime.ParseExact(value, "yyyy-MM-ddTHH:mm:ssZ", culture);
                    m_createdAt = parsedTime.ToString("MMM dd, yyyy, h:mm tt", culture);
                }
                else
                {
                    m_createdAt = value;
                }
            }
        }

        public string Description { get; set; }

        public string Id { get; set; }

        public string Name { get; set; }

        public string OwnerId { get; set; }

        public string OwnerName { get; set; }

        public Site ParentSite { get; set; }

        public List<WorkbookPermission> Permissions { get; set; }

        public Bitmap PreviewImage { get; set; }

        public string ProjectId { get; set; }

        public string ProjectName { get; set; }

        public List<WorkbookRevision> Revisions { get; set; }

        private string m_showTabs;
        /// <summary>
        /// Only the exact, case-sensitive string "True" maps to the show-tabs resource text. Every
        /// other value, including null, maps to the hide-tabs text.
        /// </summary>
        public string ShowTabs
        {
            get
            {
                return m_showTabs;
            }
            set
            {
                m_showTabs = (value == "True")
                    ? Properties.Resource.WORKBOOKSHOWTABS
                    : Properties.Resource.WORKBOOKHIDETABS;
            }
        }

        /// <summary>
        /// Filled only by ReloadRevisions, from the revision marked current.
        /// </summary>
        public string Size { get; set; }

        public List<Subscription> Subscriptions { get; set; }

        public string Tags { get; set; }

        /// <summary>
        /// The sum of the TotalViewCount values of this workbook's views, set by ReloadViews.
        /// </summary>
        public string TotalViewCount { get; set; }

        private string m_updatedAt;
        /// <summary>
        /// Parses and formats as CreatedAt does, and like CreatedAt keeps null or empty input
        /// unchanged.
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
                    m_updatedAt = value;
                }
            }
        }

        public string ViewCount { get; set; }

        public List<View> Views { get; set; }

        /// <summary>
        /// Lazily loads permissions on the first call, then returns the first entry whose Id
        /// matches, or null. Group.LoadWorkbookPermissions calls this with a group's Id.
        /// </summary>
        public WorkbookPermission GetPermissionsById(string id)
        {
            if (Permissions == null)
                ReloadPermissions(TableauLoaderSignIn.URL, TableauLoaderSignIn.SIGNIN);

            return Permissions.FirstOrDefault(permission => permission.Id == id);
        }

        public void ReloadAllMetadata()
        {
            ReloadSubTree();
        }

        public void ReloadSubTree()
        {
            // With the filter off, OwnerName is cleared, so the views built below get an empty
            // owner name.
            if (TableauMetadataFilters.PERMISSIONS)
                ReloadPermissions(TableauLoaderSignIn.URL, TableauLoaderSignIn.SIGNIN);
            else
            {
                OwnerName = string.Empty;
                Permissions = new List<WorkbookPermission>();
            }

            if (TableauMetadataFilters.VIEWS)
            {
                ReloadViews(TableauLoaderSignIn.URL, TableauLoaderSignIn.SIGNIN);
                // Takes the first view when one exists; a workbook that returns no views gets no
                // preview image here.
                if (Views.Count > 0)
                    ReloadPreviewImage(Views[0]);
                // With the filter on, ViewCount is numeric text. With it off, it is a resource
                // message instead.
                ViewCount = Views.Count.ToString();
            }
            else
            {
                Views = new List<View>();
                ViewCount = Properties.Resource.VIEWSFILTERFALSE;
            }

            // These three steps run whatever the filters say. Subscriptions come last because they
            // read the Views list filled above.
            QueryConnectionCount(TableauLoaderSignIn.URL, TableauLoaderSignIn.SIGNIN);
            ReloadRevisions(TableauLoaderSignIn.URL, TableauLoaderSignIn.SIGNIN);
            QueryWorkbookSubscriptions(Id);
        }

        /// <summary>
        /// Makes no request. It searches the site-wide Site.Workbooks collection by this instance's
        /// Id and returns null when there is no match.
        /// </summary>
        private SiteWorkbook GetWorkbookById(TableauServerUrls url, TableauServerSignIn signIn, string id)
        {
            return Site.Workbooks.FirstOrDefault(workbook => workbook.Id == Id);
        }

        private void QueryConnectionCount(TableauServerUrls url, TableauServerSignIn signIn)
        {
            var connectionsRetriever = new DownloadWorkbookConnections(url, signIn, Id);
            connectionsRetriever.ExecuteRequest();
            ConnectionCount = connectionsRetriever.Connections.Count;
        }

        private void QueryWorkbookSubscriptions(string workbookId)
        {
            // A null id leaves Subscriptions untouched. Otherwise the list is rebuilt and stays
            // empty unless the subscriptions filter is on and the server is Enterprise.
            if (workbookId != null)
            {
                Subscriptions = new List<Subscription>();

                if (TableauMetadataFilters.SUBSCRIPTIONS && TableauLoaderSignIn.VERSION == ServerVersion.Enterprise)
                {
                    foreach (var subscription in Site.StaticSubscriptions)
                    {
                        // Workbook subscriptions match on the workbook id. View subscriptions
                        // match any view in Views, so with views filtered out none of them are
                        // added.
                        if (subscription.ContentType == "Workbook" && subscription.ContentId == workbookId)
                        {
                            Subscriptions.Add(subscription);
                        }
                        else if (subscription.ContentType == "View")
                        {
                            foreach (var view in Views)
                            {
                                if (subscription.ContentId == view.Id)
                                {
                                    Subscriptions.Add(subscription);
                                }
                            }
                        }
                    }
                }
            }
        }

        private void ReloadPermissions(TableauServerUrls url, TableauServerSignIn signIn)
        {
            Permissions = new List<WorkbookPermission>();
            var retriever = new DownloadWorkbookPermissionsInfo(url, signIn, Id);
            retriever.ExecuteRequest();

            // Unlike the data source version, OwnerName keeps its earlier value when the owner is
            // not found.
            var owner = ParentSite.GetUserById(retriever.OwnerId);
            if (owner != null)
                OwnerName = owner.DisplayName == null ? owner.Username : owner.DisplayName;

            foreach (var workbookPermissionInfo in retriever.PermissionInfo)
            {
                var permission = new WorkbookPermission(Name, workbookPermissionInfo);
                Permissions.Add(permission);
            }
        }

        /// <summary>
        /// An image already held by the first view is reused. Otherwise one is downloaded for the
        /// given view, at full resolution with argument 1 when HD images are enabled, or as a
        /// preview otherwise.
        /// </summary>
        private void ReloadPreviewImage(View view)
        {
            if (Views != null)
            {
                if (Views[0].PreviewImage != null)
                {
                    PreviewImage = Views[0].PreviewImage;
                }
                else
                {
                    try
                    {
                        var retriever = new DownloadView(TableauLoaderSignIn.URL, TableauLoaderSignIn.SIGNIN);
                        var imageSource = TableauMetadataFilters.HD_VIEW_IMAGES
                            ? retriever.GetFullImage(Id, view.Id, 1)
                            : retriever.GetPreviewImage(Id, view.Id);
                        var converter = new ImageConverter();
                        PreviewImage = (Bitmap)converter.ConvertFrom(imageSource);
                    }
                    catch
                    {
                        // Any failure to download or convert the image leaves a 1x1 white bitmap,
                        // so PreviewImage is never null after this step.
                        PreviewImage = new Bitmap(1, 1);
                        PreviewImage.SetPixel(0, 0, Color.White);
                    }
                }
            }
        }

        private void ReloadRevisions(TableauServerUrls url, TableauServerSignIn signIn)
        {
            Revisions = new List<WorkbookRevision>();
            // Any exception while loading revisions is logged and swallowed. Revisions may then be
            // partly filled, and Size may be unset.
            if (TableauLoaderSignIn.VERSION == ServerVersion.Enterprise)
                try
                {
                    var workbook = GetWorkbookById(url, signIn, Id);

                    var getWorkbookRevisions = new GetWorkbookRevisions(url, signIn, workbook);
                    getWorkbookRevisions.ExecuteRequest();
                    foreach (var workbookRevision in getWorkbookRevisions.WorkbookRevisions)
                    {
                        var revision = new WorkbookRevision
                        {
                            Username = workbookRevision?.Username,
                            UserId = workbookRevision?.UserId,
                            Current = workbookRevision?.Current,
                            Deleted = workbookRevision?.Deleted,
                            PublishedAt = workbookRevision?.PublishedAt,
                            RevisionNumber = workbookRevision?.RevisionNumber,
                            SizeInBytes = workbookRevision?.SizeInBytes
                        };

                        // Display names come from cached site users when the users filter is on.
                        // Otherwise the full user list is downloaded once per revision, and the
                        // last matching user wins.
                        if (TableauMetadataFilters.USERS)
                        {
                            foreach (var user in Site.StaticUsers)
                                if (user.Id == workbookRevision?.UserId)
                                    revision.DisplayName = user.FullName;
                        }
                        else
                        {
                            var downloadUsers = new DownloadUSERList(url, signIn);
                            downloadUsers.ExecuteRequest();
                            foreach (SiteUser user in downloadUsers.Users)
                                if (user.Id == workbookRevision?.UserId)
                                    revision.DisplayName = user.FullName;
                        }

                        Revisions.Add(revision);

                        // Size comes only from the revision whose Current is the string "true",
                        // using decimal units. Below 1000000 bytes it is shown in KB, so 523456
                        // becomes 523.456 and then "523.5 KB". Otherwise it is shown in MB, so
                        // 2345678 becomes "2.3 MB". A null size converts to 0 and gives "0.0 KB".
                        if (workbookRevision?.Current == "true")
                            if (Convert.ToInt32(workbookRevision?.SizeInBytes) < 1000000)
                                Size = Math.Round(Convert.ToDouble(workbookRevision?.SizeInBytes) / 1000, 1)
                                       .ToString("0.0") + " KB";
                            else
                                Size = Math
                                       .Round(Convert.ToDouble(workbookRevision?.SizeInBytes) / 1000000, 1)
                                       .ToString("0.0") + " MB";
                    }
                }
                catch (Exception ex)
                {
                    Common.Logging.Logger.Error($"Error while loading Revisions: {ex.Message}");
                }
        }

        /// <summary>
        /// The filter check repeats the caller's, so calling this directly with views disabled
        /// leaves Views unchanged.
        /// </summary>
        private void ReloadViews(TableauServerUrls url, TableauServerSignIn signIn)
        {
            if (TableauMetadataFilters.VIEWS)
            {
                var viewsDownloader = new DownloadViewsForWorkbookList(Id, url, signIn);
                viewsDownloader.ExecuteRequest();

                int totalCount = 0;
                Views = new List<View>();
                foreach (var workbookModel in viewsDownloader.Views)
                {
                    var view = new View
                    {
                        Id = workbookModel.Id,
                        Name = workbookModel.Name,
                        TotalViewCount = workbookModel.TotalViewCount
                    };
                    // Adds each view's count to the running total, so views reporting "12" and
                    // "30" give TotalViewCount "42".
                    totalCount += Convert.ToInt32(workbookModel.TotalViewCount);
                    view.ContentUrl = workbookModel.ContentUrl;
                    view.WorkbookId = Id;
                    view.WorkbookName = Name;
                    view.ProjectId = ProjectId;
                    view.ProjectName = ProjectName;
                    // These owner fields are copied from the workbook at this moment, which is why
                    // permissions load before views.
                    view.OwnerId = OwnerId;
                    view.OwnerName = OwnerName;
                    view.Tags = Tags;
                    // Each view loads its own metadata before it is added to both this workbook's
                    // list and the site-wide StaticViews collection.
                    view.ReloadAllMetadata();
                    Views.Add(view);
                    Site.StaticViews.Add(view);
                }

                TotalViewCount = totalCount.ToString();
            }
        }
    }
}
