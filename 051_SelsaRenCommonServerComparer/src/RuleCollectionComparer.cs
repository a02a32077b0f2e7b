/*
 * Maps a master rule to its counterpart in the target collection for BaseCollectionComparer. With
 * IgnoreTexCaseInName on, it looks up a lower-cased key in the caller's cache and, on a miss,
 * scans the collection, caching items as it goes. With it off, the collection's own Contains and
 * indexer decide by name and schema.
 */
using SelsaRen.Common.Shared;
using SelsaRen.Common.ServerComparer;
using SelsaRen.Common.ServerLoader;
using System.Collections.Generic;

namespace SelsaRen.Common.ServerComparer
{
    public class RuleCollectionComparer : BaseCollectionComparer<Rule, RuleCollection>
    {
        #region Override BaseCollectionComparer

        public override Rule GetMappingObj(RuleCollection target, string name, ComparisonOptions options, Dictionary<string, Rule> cache, string schema = null)
        {
            // In case-insensitive mode the schema argument, when given, is part of the match, so
            // same-named objects in different schemas are kept apart.
            if (options.IgnoreTexCaseInName == true)
            {
                // For schema "Sales" and name "CheckRule" the key is "sales.checkrule"; a key
                // built with a schema never equals one built without.
                var caseInsensitiveName = schema == null ? name.ToLower() : (schema + "." + name).ToLower();
                // search cache
                if (cache.ContainsKey(caseInsensitiveName) == true)
                {
                    return cache[caseInsensitiveName];
                }

                // The scan restarts at the first item on every cache miss and ends at the first
                // match, so items after the match are cached only by a later call.
                foreach (Rule targetTable in target)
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
            if (target.Contains(name, schema) == true)
            {
                return target[name, schema];
            }
            return null;
        }

        public override string GetName(Rule obj)
        {
            return obj.Name;
        }

        public override string GetSchema(Rule obj)
        {
            return obj.Schema;
        }

        #endregion
    }
}
