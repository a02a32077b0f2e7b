/*
 * Builds search service instance metadata. Its constructor reads the source's public Components
 * property by reflection and wraps each element in a typed search component chosen by its runtime
 * type name. The wrapped list is assigned to Components even when reading fails partway.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.Instances
{
    public class SearchServiceInstance : ServiceInstanceMetadata
    {
        #region Properties

        public List<AdminComponent> AdminComponents { get; internal set; }
        [Ignore]
        public List<SearchComponent> Components { get; internal set; }
        public List<CrawlComponent> CrawlComponents { get; internal set; }

        [Ignore]
        [ExcludeFromCodeCoverage]
        [System.Obsolete]
        internal ServerMetadata DedicatedWebFrontEndServer { get; set; }

        [Ignore]
        [ExcludeFromCodeCoverage]
        [System.Obsolete]
        internal System.Collections.Hashtable IndexLocations { get; set; }
        public Role Role { get; internal set; }

        #endregion

        #region Constructor

        internal SearchServiceInstance(object spObject) : base(spObject)
        {
            // Wrappers collect in a local list that is assigned after the try, so Components is
            // never null. It holds every wrapper built before any failure, or is empty.
            List<SearchComponent> components = new List<SearchComponent>();
            try
            {
                PropertyInfo pSearchComponents = spObject.GetType().GetProperty("Components", BindingFlags.Public | BindingFlags.Instance);
                // A missing property skips the loop. A property whose value is null makes foreach
                // throw NullReferenceException, which the empty catch swallows.
                if (pSearchComponents != null)
                    foreach (var oSearchComponent in (System.Collections.IEnumerable)pSearchComponents.GetValue(spObject, null))
                    {
                        SearchComponent newSearchComponent = null;

                        // Matches only the short type name and ignores the namespace. A source
                        // class named QueryComponent becomes a QueryComponent wrapper, and any
                        // unmatched name falls to the generic SearchComponent.
                        if (oSearchComponent.GetType().Name == "CrawlComponent")
                        {
                            newSearchComponent = new CrawlComponent(oSearchComponent);
                        }
                        else if (oSearchComponent.GetType().Name == "QueryComponent")
                        {
                            newSearchComponent = new QueryComponent(oSearchComponent);
                        }
                        else if (oSearchComponent.GetType().Name == "AdminComponent")
                        {
                            newSearchComponent = new AdminComponent(oSearchComponent);
                        }
                        else
                        {
                            // If no type is recognized create a generic object
                            newSearchComponent = new SearchComponent(oSearchComponent);
                        }

                        components.Add(newSearchComponent);
                    }
            }
            catch { }
            this.Components = components;
        }

        #endregion
    }
}
