/*
 * Drives loading of server metadata into a list of Site objects. Credentials and the server URL
 * live in static fields, so constructing any instance sets them for every other reader, including
 * sign-in and the version check. ReloadSubTree signs in and builds the Sites list: either every
 * site on the server or only the signed-in one. ReloadAllMetadata then signs in again under each
 * site's content URL before asking that site to load its own contents. Both paths restore
 * TableauLoaderSignIn.CONTENTURL afterwards, because it is shared process-wide.
 */
using System.Collections.Generic;
using SelsaRen.Common.TableauLoader.DataModels;
using SelsaRen.Common.TableauLoader.Properties;
using SelsaRen.Common.TableauAPI.RESTRequests;
using SelsaRen.Common.TableauAPI.RESTHelpers;
using SelsaRen.Common.TableauAPI.ServerData;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.TableauLoader.AppLogic
{
    public class TableauMetadataLoader
    {
        private static string m_password;
        private static string m_url;
        private static string m_username;

        /// <summary>
        /// Writes the static properties, so a later instance replaces the credentials used by all
        /// code; null arguments leave the previous values in place.
        /// </summary>
        public TableauMetadataLoader(string _username, string _password, string _url)
        {
            Username = _username;
            Password = _password;
            Url = _url;
        }

        #region Properties

        /// <summary>
        /// A null assignment is ignored and the earlier value stays; before any non-null assignment
        /// the value is null.
        /// </summary>
        public static string Password
        {
            get => m_password;

            set
            {
                if (value != null)
                {
                    m_password = value;
                }
            }
        }

        /// <summary>
        /// The number of sites, stored as a property to eliminate redundant count() calls
        /// </summary>
        public string SiteCount { get; set; }

        /// <summary>
        /// Replaced rather than appended to by each ReloadSubTree call; empty when the SITES filter
        /// is off.
        /// </summary>
        public List<Site> Sites { get; set; }

        public static string Url
        {
            get => m_url;

            set
            {
                if (value != null)
                {
                    m_url = value;
                }
            }
        }

        public static string Username
        {
            get => m_username;

            set
            {
                if (value != null)
                {
                    m_username = value;
                }
            }
        }
        #endregion

        #region Metadata Loading
        /// <summary>
        /// Loads all information for the entire server.
        /// </summary>
        public void ReloadAllMetadata()
        {
            // Kept so the loop below can switch sites and still leave the caller's site selection
            // as it was.
            var originalContentUrl = TableauLoaderSignIn.CONTENTURL;
            ReloadSubTree();

            foreach (var site in Sites)
            {
                // SignIn rebuilds the shared URL and SIGNIN for this site's content URL before the
                // site loads its own data.
                TableauLoaderSignIn.CONTENTURL = site.ContentUrl;
                TableauLoaderSignIn.SignIn();

                // The loaded-object flag is set once a site is loaded.
                TableauLoadedObjects.Sites = true;
                site.ReloadAllMetadata();
            }

            TableauLoaderSignIn.CONTENTURL = originalContentUrl;
        }

        /// <summary>
        /// Reloads everything below the sites object.
        /// </summary>
        public void ReloadSubTree()
        {
            // Signs in with the current CONTENTURL, whose value chooses the branch below: unset
            // means the server-wide site list, set means only that one site.
            TableauLoaderSignIn.SignIn();
            if (TableauLoaderSignIn.CONTENTURL == string.Empty)
            {
                if (TableauMetadataFilters.SITES == true)
                {
                    ReloadAllSites(TableauLoaderSignIn.URL, TableauLoaderSignIn.SIGNIN);

                    // SiteCount is text so it can hold a number, "1" for a single site, or the
                    // resource message used when sites are filtered out.
                    SiteCount = Sites.Count.ToString();
                }
                else
                {
                    Sites = new List<Site>();

                    SiteCount = Resource.SITESFILTERFALSE;
                }
            }
            else
            {
                if (TableauMetadataFilters.SITES == true)
                {
                    ReloadSiteHostedByTableau(TableauLoaderSignIn.URL, TableauLoaderSignIn.SIGNIN);

                    SiteCount = "1";
                }
                else
                {
                    Sites = new List<Site>();

                    SiteCount = Resource.SITESFILTERFALSE;
                }
            }
        }

        /// <summary>
        /// Loads a list of sites.
        /// </summary>
        private void ReloadAllSites(TableauServerUrls url, TableauServerSignIn signIn)
        {
            var originalContentUrl = TableauLoaderSignIn.CONTENTURL;
            // The list request uses the caller's session and yields the sites whose details are
            // then read one at a time.
            DownloadSitesInfo sitesRequest = new DownloadSitesInfo(url, signIn);
            sitesRequest.ExecuteRequest();

            Sites = new List<Site>();
            foreach (var apiSite in sitesRequest.SiteInfoSiteList)
            {
                // Signs in per site because site details are read under that site's session;
                // afterwards CONTENTURL is set back to its value before the loop.
                TableauLoaderSignIn.CONTENTURL = apiSite.ContentUrl;
                TableauLoaderSignIn.SignIn();

                DownloadSiteInfo siteRequest = new DownloadSiteInfo(
                    TableauLoaderSignIn.URL, TableauLoaderSignIn.SIGNIN);
                siteRequest.ExecuteRequest();

                // SiteUrl also takes the content URL, so both properties hold the same value.
                var site = new Site()
                {
                    Id = siteRequest.SiteInfoSite.Id,
                    Name = siteRequest.SiteInfoSite.Name,
                    ContentUrl = siteRequest.SiteInfoSite.ContentUrl,
                    SiteUrl = siteRequest.SiteInfoSite.ContentUrl,
                    AdminMode = siteRequest.SiteInfoSite.AdminMode,
                    State = siteRequest.SiteInfoSite.State,
                    UserQuota = siteRequest.SiteInfoSite.UserQuota,
                    StorageQuota = siteRequest.SiteInfoSite.StorageQuota,
                    DisableSubscriptioins = siteRequest.SiteInfoSite.DisableSubscriptioins,
                    RevisionHistoryEnabled = siteRequest.SiteInfoSite.RevisionHistoryEnabled,
                    RevisionLimit = siteRequest.SiteInfoSite.RevisionLimit,
                    NumUsers = siteRequest.SiteInfoSite.NumUsers,
                    UsedStorage = siteRequest.SiteInfoSite.Storage
                };

                Sites.Add(site);
                Logger.Info("Site loaded: " + site.Name); 
            }

            // Only CONTENTURL is restored here; URL and SIGNIN keep the session of the last site
            // in the list until the next SignIn.
            TableauLoaderSignIn.CONTENTURL = originalContentUrl;
        }

        /// <summary>
        /// Loads the one site on Tableau Online.
        /// </summary>
        private void ReloadSiteHostedByTableau(TableauServerUrls uRL, TableauServerSignIn sIGNIN)
        {
            // Uses TableauLoaderSignIn.URL and SIGNIN from the sign-in just done in ReloadSubTree,
            // so the result is the site that session belongs to; Sites ends with exactly one entry
            // unless the request throws.
            Sites = new List<Site>();

            DownloadSiteInfo siteRequest = new DownloadSiteInfo(TableauLoaderSignIn.URL, TableauLoaderSignIn.SIGNIN);
            siteRequest.ExecuteRequest();

            var site = new Site()
            {
                Id = siteRequest.SiteInfoSite.Id,
                Name = siteRequest.SiteInfoSite.Name,
                ContentUrl = siteRequest.SiteInfoSite.ContentUrl,
                SiteUrl = siteRequest.SiteInfoSite.ContentUrl,
                AdminMode = siteRequest.SiteInfoSite.AdminMode,
                State = siteRequest.SiteInfoSite.State,
                UserQuota = siteRequest.SiteInfoSite.UserQuota,
                StorageQuota = siteRequest.SiteInfoSite.StorageQuota,
                DisableSubscriptioins = siteRequest.SiteInfoSite.DisableSubscriptioins,
                RevisionHistoryEnabled = siteRequest.SiteInfoSite.RevisionHistoryEnabled,
                RevisionLimit = siteRequest.SiteInfoSite.RevisionLimit,
                NumUsers = siteRequest.SiteInfoSite.NumUsers,
                UsedStorage = siteRequest.SiteInfoSite.Storage
            };

            Logger.Info("Site loaded: " + site.Name);
            Sites.Add(site);
        }

        #endregion
    }
}
