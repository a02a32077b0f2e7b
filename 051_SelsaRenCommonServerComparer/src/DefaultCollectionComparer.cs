/*
 * Finds the default in the target collection that a master default should be compared with,
 * serving as the name-matching hook of BaseCollectionComparer. With IgnoreTexCaseInName set, it
 * matches lower-cased keys and fills a cache supplied by the caller while it scans. Otherwise it
 * defers to the collection's own Contains and indexer.
 */
using SelsaRen.Common.Shared;
using SelsaRen.Common.ServerComparer;
using SelsaRen.Common.ServerLoader;
using System.Collections.Generic;

namespace SelsaRen.Common.ServerComparer
{
    public class DefaultCollectionComparer : BaseCollectionComparer<Default, DefaultCollection>
    {
        #region Override BaseCollectionComparer

        public override Default GetMappingObj(DefaultCollection target, string name, ComparisonOptions options, Dictionary<string, Default> cache, string schema = null)
        {
            // In case-insensitive mode the schema argument, when given, is part of the match, so
            // defaults with the same name in different schemas are kept apart.
            if (options.IgnoreTexCaseInName == true)
            {
                // With schema "dbo" and name "DF_Col" the key is "dbo.df_col". With no schema it
                // is "df_col" alone, so the key format depends on whether a schema was passed.
                var caseInsensitiveName = schema == null ? name.ToLower() : (schema + "." + name).ToLower();
                // search cache
                if (cache.ContainsKey(caseInsensitiveName) == true)
                {
                    return cache[caseInsensitiveName];
                }

                // A cache miss rescans from the first item. The scan stops at the first match, so
                // only items up to and including it are cached.
                foreach (Default targetTable in target)
                {
                    string targetName = schema == null ? GetName(targetTable).ToLower() : (GetSchema(targetTable) + "." + GetName(targetTable)).ToLower();

                    // fill cache
                    if (cache.ContainsKey(targetName) == false)
                    {
                        cache.Add(targetName, targetTable);
                    }

                    if (string.Compare(caseInsensitiveName, targetName, true) == 0)
                    {
                        return targetTable;
                    }
                }
                return null;
            }
            // On the case-sensitive path the cache is neither read nor written.
            if (target.Contains(name, schema) == true)
            {
                return target[name, schema];
            }
            return null;
        }

        public override string GetName(Default obj)
        {
            return obj.Name;
        }

        public override string GetSchema(Default obj)
        {
            return obj.Schema;
        }

        #endregion
    }
}
