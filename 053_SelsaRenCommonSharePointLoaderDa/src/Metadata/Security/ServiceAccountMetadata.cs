/*
 * Plain holder that pairs a service's category and title with the account name and identity type
 * it runs under.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using System;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Security
{
    public class ServiceAccountMetadata
    {
        internal ServiceAccountMetadata() { }

        #region Properties

        /// <summary>
        /// Category Search and title Crawler give "Search - Crawler". A null or empty category
        /// returns the title alone, which may itself be null.
        /// </summary>
        public string CombinedSeviceCategoryAndTitle
        {
            get
            {
                if (!String.IsNullOrEmpty(this.ServiceCategory))
                {
                    return String.Format("{0} - {1}", this.ServiceCategory, this.ServiceTitle);
                }
                return this.ServiceTitle;
            }
        }


        public IdentityType CurrentIdentityType { get; internal set; }


        public string ServiceCategory { get; internal set; }


        public string ServiceTitle { get; internal set; }


        public string Username { get; internal set; }

        #endregion
    }
}
