using SSRSLoader.Agents.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Helpers;
using SSRSLoader.Interfaces;
using System;
using System.Linq;

namespace SSRSLoader.Agents
{
    /// <summary>
    /// LocalAgent serves catalog items read from local folders, so the paths it compares use
    /// backslashes and include file extensions.
    /// </summary>
    public class LocalAgent : AgentBase
    {
        public LocalAgent(AgentConfiguration config) : base(config)
        {
        }

        public override ICatalogItemSet GetCatalogItemsByPath(string path)
        {
            var ret = AllCatalogItems;
            if (path.IsNullOrWhiteSpace()) { return ret; }

            // Lookup ignores case, and forward slashes become backslashes. For example,
            // "/Sales/Q1/" becomes "sales\q1\".
            path = path.ToLower().Replace(CatalogItemSoapPathHelper.SEPARATOR.ToString(), CatalogItemLocalPathHelper.SEPARATOR.ToString());
            if (path.StartsWith(CatalogItemLocalPathHelper.SEPARATOR.ToString()))
            {
                path = path.Substring(1);
            }

            if (path.EndsWith(CatalogItemLocalPathHelper.SEPARATOR.ToString()))
            {
                path = path.Substring(0, path.Length - 1);
            }

            path += CatalogItemLocalPathHelper.SEPARATOR.ToString();
            return new CatalogItemSet(ret.Where(i =>
            {
                // This is a suffix match against folder + name + extension, so the folder path is
                // relative. The suffix must start the item path or follow a separator, so "q1" does not match "aq1".
                var itemPath = i.Path.ToLower();
                var suffix = path + i.Name.ToLower() + i.FileExtension;
                return itemPath.EndsWith(suffix) && (path == CatalogItemLocalPathHelper.SEPARATOR.ToString() || itemPath.Length == suffix.Length || itemPath[itemPath.Length - suffix.Length - 1] == CatalogItemLocalPathHelper.SEPARATOR);
            }));
        }
    }
}
