/*
 * Finds the target extended stored procedure to compare with a master one; BaseCollectionComparer
 * calls it as its name-matching step. When names ignore case, it builds a lower-cased key and
 * scans the target collection, storing each visited item in the caller-supplied cache so later
 * calls can skip the scan. Otherwise it asks the collection directly by name and schema.
 */
using SelsaRen.Common.Shared;
using SelsaRen.Common.ServerComparer;
using SelsaRen.Common.ServerLoader;
using System.Collections.Generic;

namespace SelsaRen.Common.ServerComparer
{
    public class ExtendedStoredProcedureCollectionComparer : BaseCollectionComparer<ExtendedStoredProcedure, ExtendedStoredProcedureCollection>
    {
        #region Override BaseCollectionComparer

        public override ExtendedStoredProcedure GetMappingObj(ExtendedStoredProcedureCollection target, string name, ComparisonOptions options, Dictionary<string, ExtendedStoredProcedure> cache, string schema = null)
        {
            // In case-insensitive mode the schema argument, when given, is part of the match, so
            // same-named objects in different schemas are kept apart.
            if (options.IgnoreTexCaseInName == true)
            {
                // Schema "dbo" with name "Xp_Test" yields "dbo.xp_test"; without a schema only
                // "xp_test" is used.
                var caseInsensitiveName = schema == null ? name.ToLower() : (schema + "." + name).ToLower();
                // search cache
                if (cache.ContainsKey(caseInsensitiveName) == true)
                {
                    return cache[caseInsensitiveName];
                }

                foreach (ExtendedStoredProcedure targetTable in target)
                {
                    string targetName = schema == null ? GetName(targetTable).ToLower() : (GetSchema(targetTable) + "." + GetName(targetTable)).ToLower();

                    // fill cache
                    if (cache.ContainsKey(targetName) == false)
                    {
                        // When two targets share a key, the first one scanned stays in the cache
                        // and later hits return it.
                        cache.Add(targetName, targetTable);
                    }

                    if (string.Compare(caseInsensitiveName, targetName, true) == 0)
                    {
                        return targetTable;
                    }
                }
                return null;
            }
            // Matching here is whatever the collection's Contains and indexer do with the exact
            // arguments given.
            if (target.Contains(name, schema) == true)
            {
                return target[name, schema];
            }
            return null;
        }

        public override string GetName(ExtendedStoredProcedure obj)
        {
            return obj.Name;
        }

        public override string GetSchema(ExtendedStoredProcedure obj)
        {
            return obj.Schema;
        }

        #endregion       
    }
}
