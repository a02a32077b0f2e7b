/*
 * Holds a trusted location record built on PersistedBaseItem. It records where the location lives
 * (URLs and site, site collection and list IDs), which file type it trusts and what kind of
 * repository it is. RepositoryLocationTypeDisplayName adds a readable label for that repository
 * kind.
 */
using System;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.BIMonitoring
{
    public class TrustedLocation : PersistedBaseItem
    {
        #region Properties

        public string Description { get; internal set; }
        public string DisplayUrl { get; internal set; }
        public TrustedFileType FileType { get; internal set; }
        public Guid ListID { get; internal set; }
        public RepositoryLocationType RepositoryLocationType { get; internal set; }

        public string RepositoryLocationTypeDisplayName
        {
            get
            {
                // Three known repository kinds get spaced labels. Any other value falls back to
                // ToString, which gives the member name, or the number for an undefined value, so
                // the result is never null.
                switch (this.RepositoryLocationType)
                {
                    case RepositoryLocationType.Site:
                        return "Site";

                    case RepositoryLocationType.SiteCollection:
                        return "Site Collection";

                    case RepositoryLocationType.DocumentLibrary:
                        return "Document Library";

                    default:
                        return this.RepositoryLocationType.ToString();
                }
            }
        }

        public Guid SiteCollectionGuid { get; internal set; }
        public Guid SiteID { get; internal set; }
        public string Url { get; internal set; }
        public string UrlPath { get; internal set; }

        #endregion

        #region Constructor

        public TrustedLocation(object spObject) : base(spObject)
        {
        }

        #endregion
    }
}
