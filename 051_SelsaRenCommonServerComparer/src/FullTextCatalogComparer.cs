/*
 * Compares two full-text catalogs. When both are null it returns null. Otherwise the base comparer
 * decides, and only on Equal are the catalog's sizes, counts, flags, owner, population timing and
 * status, root path and name checked against each other on the same result. It has no child
 * collections, so nothing is added to options.Resultset here.
 */
using System;

using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class FullTextCatalogComparer : BaseComparer<FullTextCatalog>
    {
        public override ComparedObject CompareObjects(FullTextCatalog master, FullTextCatalog target, ComparisonOptions options)
        {
            if(master == null && target == null)
                return null;

            ComparedObject result = base.CompareObjects(master, target,options);
            result.Type = ObjectType.FULLTEXTCATALOG;

            if (result.Result == ComparisonResult.Equal)
            {
                CompareProps<int>("ErrorLogSize", result);
                CompareString("FileGroup", result, options);
                CompareProps<int>("FullTextIndexSize", result);
                CompareProps<bool>("HasFullTextIndexedTables", result);
                CompareProps<int>("ID", result);
                CompareProps<bool>("IsAccentSensitive", result);
                CompareProps<bool>("IsDefault", result);
                CompareProps<int>("ItemCount", result);
                CompareString("Owner", result, options);
                // The population age is compared as a TimeSpan and the completion time as a
                // DateTime, both through the typed check, which does not get the options.
                CompareProps<TimeSpan>("PopulationCompletionAge", result);
                CompareProps<DateTime>("PopulationCompletionDate", result);
                CompareProps<CatalogPopulationStatus>("PopulationStatus", result);
                CompareString("RootPath", result, options);
                CompareProps<int>("UniqueKeyCount", result);
                CompareString("Name", result, options);
            }

            return result;
        }
    }
}
