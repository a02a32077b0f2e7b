using SSRSLoader.Agents.Base;
using SSRSLoader.Extensions;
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
            path = path.ToLower().Replace('/'.ToString(), '\\'.ToString());
            if (path.StartsWith('\\'.ToString()))
            {
                path = path.Substring(1);
            }

            if (path.EndsWith('\\'.ToString()))
            {
                path = path.Substring(0, path.Length - 1);
            }

            path += '\\'.ToString();
            return new CatalogItemSet(ret.Where((Interfaces.CatalogItems.Base.ICatalogItem i) =>
            {
                // This is a suffix match against folder + name + extension, so the folder path is
                // relative. The trailing separator added before it stops "q1" from matching "aq1".
                return i.Path.ToLower().EndsWith(path + i.Name.ToLower() + i.FileExtension);
            }));
        }
    }
}
