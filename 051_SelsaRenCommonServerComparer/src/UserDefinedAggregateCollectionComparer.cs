/*
 * Finds the user-defined aggregate in the target collection that matches a master aggregate, for
 * BaseCollectionComparer when it pairs items. With IgnoreTexCaseInName, a lower-cased key,
 * schema-qualified when a schema is given, is checked against the caller's cache. On a miss the
 * collection is scanned and each visited aggregate is cached. Without that option, the
 * collection's Contains and indexer decide.
 */
using SelsaRen.Common.Shared;
using SelsaRen.Common.ServerComparer;
using SelsaRen.Common.ServerLoader;
using System.Collections.Generic;

namespace SelsaRen.Common.ServerComparer
{
    public class UserDefinedAggregateCollectionComparer : BaseCollectionComparer<UserDefinedAggregate, UserDefinedAggregateCollection>
    {
        #region Override BaseCollectionComparer

        public override UserDefinedAggregate GetMappingObj(UserDefinedAggregateCollection target, string name, ComparisonOptions options, Dictionary<string, UserDefinedAggregate> cache, string schema = null)
        {
            // In case-insensitive mode the schema argument, when given, is part of the match, so
            // same-named objects in different schemas are kept apart.
            if (options.IgnoreTexCaseInName == true)
            {
                // Schema "dbo" and name "Concat" give "dbo.concat"; a null schema leaves just
                // "concat".
                var caseInsensitiveName = schema == null ? name.ToLower() : (schema + "." + name).ToLower();
                // search cache
                if (cache.ContainsKey(caseInsensitiveName) == true)
                {
                    return cache[caseInsensitiveName];
                }

                foreach (UserDefinedAggregate targetTable in target)
                {
                    string targetName = schema == null ? GetName(targetTable).ToLower() : (GetSchema(targetTable) + "." + GetName(targetTable)).ToLower();

                    // fill cache
                    if (cache.ContainsKey(targetName) == false)
                    {
                        // On a duplicate key, the first aggregate seen keeps its cache slot.
                        cache.Add(targetName, targetTable);
                    }

                    if (string.Compare(caseInsensitiveName, targetName, true) == 0)
                    {
                        return targetTable;
                    }
                }
                // No match was found after a full scan. Every target key is now cached, but a
                // later miss still rescans the whole collection.
                return null;
            }
            if (target.Contains(name, schema) == true)
            {
                return target[name, schema];
            }
            return null;
        }

        public override string GetName(UserDefinedAggregate obj)
        {
            return obj.Name;
        }

        public override string GetSchema(UserDefinedAggregate obj)
        {
            return obj.Schema;
        }

        #endregion 
    }
}
