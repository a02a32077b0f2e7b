/*
 * Maps a master table to the target table it is compared against, for BaseCollectionComparer. When
 * case is ignored, it consults the caller's cache by lower-cased key and otherwise scans the
 * target tables, caching each one it passes. When case is respected, it asks the collection by
 * name and schema.
 */
using SelsaRen.Common.Shared;
using SelsaRen.Common.ServerComparer;
using SelsaRen.Common.ServerLoader;
using System.Collections.Generic;

namespace SelsaRen.Common.ServerComparer
{
    public class TableCollectionComparer : BaseCollectionComparer<Table, TableCollection>
    {
        #region Override BaseCollectionComparer

        public override Table GetMappingObj(TableCollection target, string name, ComparisonOptions options, Dictionary<string, Table> cache, string schema = null)
        {
            // In case-insensitive mode the schema argument, when given, is part of the match, so
            // same-named objects in different schemas are kept apart.
            if (options.IgnoreTexCaseInName == true)
            {
                // For schema "Sales" and name "Orders" the key is "sales.orders"; without a schema
                // it is just "orders".
                var caseInsensitiveName = schema == null ? name.ToLower() : (schema + "." + name).ToLower();
                // search cache
                if (cache.ContainsKey(caseInsensitiveName) == true)
                {
                    return cache[caseInsensitiveName];
                }

                foreach (Table targetTable in target)
                {
                    // Each target's key is built the same way as the search key, with or without
                    // the schema prefix, so the two are comparable.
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
            // The cache plays no part when case is significant.
            if (target.Contains(name, schema) == true)
            {
                return target[name, schema];
            }
            return null;
        }

        public override string GetName(Table obj)
        {
            return obj.Name;
        }

        public override string GetSchema(Table obj)
        {
            return obj.Schema;
        }

        #endregion
    }
}
