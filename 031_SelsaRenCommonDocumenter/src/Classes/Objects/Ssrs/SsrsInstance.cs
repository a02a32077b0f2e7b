/*
 * Base for every SSRS source: it keeps the list of items added to it and a selection map rebuilt
 * from that list. Items are created from file paths by extension, or as native or server folders.
 * Each new item gets this instance as its parent. Page names are taken from the shared container,
 * so numbering is common to all instances.
 */
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Enums;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.SsrsItems;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.SsrsItems.Base;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.SsrsItems.SsrsNative;
using System.Collections.Generic;
using System.IO;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssrs
{
    public abstract class SsrsInstance
    {
        protected SsrsInstance()
        {
            SsrsItems = new List<SsrsItem>();
            ItemSelection = new DatabaseSelection<SsrsItem>();
        }

        public string InstanceName { get; set; }

        public DatabaseSelection<SsrsItem> ItemSelection { get; set; }

        public MetadataOrigin MetadataOrigin { get; protected set; }

        public List<SsrsItem> SsrsItems { get; set; }

        /// <summary>
        /// Picks the item type from the path's extension. The match is exact and case-sensitive, so
        /// ".RDL" or an unknown extension returns null and nothing is added. A path with no
        /// extension, such as "C:\Reports\Sales", becomes a folder.
        /// </summary>
        public SsrsItem AddItemByPath(string path)
        {
            var extension = Path.GetExtension(path);
            SsrsItem toReturn = null;
            switch (extension)
            {
                case ".rdl":
                    toReturn = new SsrsReport(path,this);
                    break;
                case ".rds":
                    toReturn = new SsrsDataSource(path,this);
                    break;
                case ".rsd":
                    toReturn = new SsrsDataSet(path,this);
                    break;
                case ".rptproj":
                    toReturn = new SsrsProject(path,this);
                    break;
                case "":
                    toReturn = new SsrsFolder(path,this);
                    break;
            }
            
            if (toReturn != null)
                SsrsItems.Add(toReturn);
           
            return toReturn;
        }
        public SsrsItem AddNativeFolder(string server, string folder)
        {
            SsrsItem reportItem = null;
            reportItem = new SsrsNativeFolder(server, folder, this);
            SsrsItems.Add(reportItem);

            return reportItem;
        }
        public SsrsItem AddServerItem(string server,
                                    string folder,
                                    string password,
                                    string username)
        {
            SsrsItem reportItem = null;
            reportItem = new SsrsServerFolder(server, folder, username, password, this);
            SsrsItems.Add(reportItem);

            return reportItem;
        }
        /// <summary>
        /// Goes to the single shared container, so page numbers never depend on which instance
        /// asks.
        /// </summary>
        public string GetObjectPageName(string key, string name)
        {
            return SsrsInstanceContainer.Instance.GetObjectPageName(key, name);
        }
        /// <summary>
        /// Rebuilds the selection map from SsrsItems, keyed by each item's ItemUri. Clearing it
        /// first drops entries for items no longer in the list.
        /// </summary>
        public void ReloadItemsNamesList()
        {
            ItemSelection.AllDatabases.Clear();

            foreach (SsrsItem loader in SsrsItems)
            {
               
                ItemSelection.AllDatabases.Add(loader.ItemUri, loader);
            }
        }
    }
}
