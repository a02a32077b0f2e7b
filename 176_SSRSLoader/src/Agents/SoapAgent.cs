/*
 * Finds catalog items in one folder for SOAP data origins. The requested path is lower-cased,
 * moved to the SOAP separator, stripped of leading and trailing separators and given one trailing
 * separator. An item matches when its lower-cased path, minus its first character, equals that
 * folder plus the item's lower-cased name.
 */
using SSRSLoader.Agents.Base;
using SSRSLoader.Enums;
using SSRSLoader.Extensions;
using SSRSLoader.Factories;
using SSRSLoader.Helpers;
using SSRSLoader.Interfaces;
using System;
using System.Linq;

namespace SSRSLoader.Agents
{
    public class SoapAgent : AgentBase
    {
        public SoapAgent(AgentConfiguration config) : base(config)
        {
        }

        public override ICatalogItemSet GetCatalogItemsByPath(string path)
        {
            var ret = AllCatalogItems;
            // A null, empty or whitespace path returns every item rather than none.
            if (path.IsNullOrWhiteSpace()) { return ret; }

            // Maps the local separator to the SOAP one, so callers may write the path in either
            // form.
            path = path.ToLower().Replace(CatalogItemLocalPathHelper.SEPARATOR.ToString(), CatalogItemSoapPathHelper.SEPARATOR.ToString());
            if (path.StartsWith(CatalogItemSoapPathHelper.SEPARATOR.ToString()))
            {
                path = path.Substring(1);
            }

            if (path.EndsWith(CatalogItemSoapPathHelper.SEPARATOR.ToString()))
            {
                path = path.Substring(0, path.Length - 1);
            }

            path += CatalogItemSoapPathHelper.SEPARATOR.ToString();
            return new CatalogItemSet(ret.Where(i =>
            {
                // Matching is exact after the first character is dropped, so only direct children
                // of the folder match; items in deeper subfolders do not.
                return i.Path.ToLower().Substring(1) == path + i.Name.ToLower();
            }));
        }
    }
}
