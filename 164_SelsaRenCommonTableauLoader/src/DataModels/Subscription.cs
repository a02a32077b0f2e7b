using SelsaRen.Common.TableauAPI.RESTRequests;
using SelsaRen.Common.TableauAPI.RESTHelpers;
using SelsaRen.Common.TableauLoader.AppLogic;

namespace SelsaRen.Common.TableauLoader.DataModels
{
    /// <summary>
    /// Schedule Subscription data model
    /// </summary>
    public class Subscription
    {
        /// <summary>
        /// Get or set view/workbook Id
        /// </summary>
        public string ContentId { get; set; }

        /// <summary>
        /// Get or set view/workbook name
        /// </summary>
        public string ContentName { get; set; }

        /// <summary>
        /// Get or set subscription type
        /// </summary>
        public string ContentType { get; set; }

        /// <summary>
        /// Get or set subscription ID
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Get or set schedule ID
        /// </summary>
        public string ScheduleId { get; set; }

        /// <summary>
        /// Get or set schedule last update
        /// </summary>
        public string ScheduleLastUpdate { get; set; }

        /// <summary>
        /// Get or set schedule name
        /// </summary>
        public string ScheduleName { get; set; }

        /// <summary>
        /// Get or set schedule next update
        /// </summary>
        public string ScheduleNextUpdate { get; set; }

        /// <summary>
        /// Get or set subscription subject
        /// </summary>
        public string Subject { get; set; }

        /// <summary>
        /// Get or set user display name
        /// </summary>
        public string UserDisplayName { get; set; }

        /// <summary>
        /// Get or set user Id
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// Get or set user login name
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// Relaods all metadata related to subscription (contentName)
        /// </summary>
        public void ReloadAllMetadata()
        {
            // When workbooks were loaded, the cached Site lists are searched; otherwise every
            // lookup goes to the server.
            if (TableauLoader.AppLogic.TableauMetadataFilters.WORKBOOKS)
            {
                foreach (var elem in Site.Workbooks)
                {
                    switch (ContentType)
                    {

                        // A later match overwrites ContentName, so if ids repeat, the last
                        // workbook or view seen wins.
                        case "Workbook":
                            if (ContentId == elem.Id)
                                this.ContentName = elem.Name;
                            break;

                        // This case runs once per workbook, so with cached views the whole
                        // StaticViews list is scanned again for every workbook.
                        case "View":
                            if (TableauLoader.AppLogic.TableauMetadataFilters.VIEWS)
                            {
                                foreach (var v in Site.StaticViews)
                                {
                                    if (ContentId == v.Id)
                                        this.ContentName = v.Name;
                                }
                            }
                            else
                            {
                                // Without cached views, this issues one server request per
                                // workbook for every "View" subscription.
                                DownloadViewsForWorkbookList workbookViews = new DownloadViewsForWorkbookList(elem.Id, TableauLoaderSignIn.URL, TableauLoaderSignIn.SIGNIN);
                                workbookViews.ExecuteRequest();

                                foreach (var v in workbookViews.Views)
                                {
                                    if (ContentId == v.Id)
                                        this.ContentName = v.Name;
                                }
                            }
                            break;
                    }
                }
            }
            else
            {
                // The workbook list is downloaded anew on every call; nothing here caches it
                // between subscriptions.
                DownloadWorkbooksList results = new DownloadWorkbooksList(TableauLoaderSignIn.URL, TableauLoaderSignIn.SIGNIN);
                results.ExecuteRequest();
                foreach (var elem in results.Workbooks)
                {
                    switch (ContentType)
                    {

                        // Any ContentType other than "Workbook" or "View" matches no case, so
                        // ContentName keeps its prior value, which may be null.
                        case "Workbook":
                            if (ContentId == elem.Id)
                                this.ContentName = elem.Name;
                            break;

                        case "View":
                            // One views request per workbook is made even after the match is
                            // found, because the loop never exits early.
                            DownloadViewsForWorkbookList workbookViews = new DownloadViewsForWorkbookList(elem.Id, TableauLoaderSignIn.URL, TableauLoaderSignIn.SIGNIN);
                            workbookViews.ExecuteRequest();

                            foreach (var v in workbookViews.Views)
                            {
                                if (ContentId == v.Id)
                                    this.ContentName = v.Name;
                            }
                            break;
                    }
                }
            }
        }

    }
}
