/*
 * Matches a master user-defined function to its target counterpart for BaseCollectionComparer.
 * When case is ignored, lookup uses a lower-cased key, with a schema prefix only if a schema is
 * given. It checks the caller's cache first, then scans the target collection, which caches every
 * function it visits. When case matters, the collection itself resolves name and schema.
 */
using SelsaRen.Common.Shared;
using SelsaRen.Common.ServerComparer;
using SelsaRen.Common.ServerLoader;
using System.Collections.Generic;

namespace SelsaRen.Common.ServerComparer
{
    public class UserDefinedFunctionCollectionComparer : BaseCollectionComparer<UserDefinedFunction, UserDefinedFunctionCollection>
    {
        #region Override BaseCollectionComparer

        public override UserDefinedFunction GetMappingObj(UserDefinedFunctionCollection target, string name, ComparisonOptions options, Dictionary<string, UserDefinedFunction> cache, string schema = null)
        {
            // In case-insensitive mode the schema argument, when given, is part of the match, so
            // same-named objects in different schemas are kept apart.
            if (options.IgnoreTexCaseInName == true)
            {
                // Schema "Sales" with name "GetTotal" yields "sales.gettotal"; no schema yields
                // "gettotal".
                var caseInsensitiveName = schema == null ? name.ToLower() : (schema + "." + name).ToLower();
                // search cache
                if (cache.ContainsKey(caseInsensitiveName) == true)
                {
                    return cache[caseInsensitiveName];
                }

                // Each cache miss restarts this scan from the beginning, and it returns at the
                // first match.
                foreach (UserDefinedFunction targetTable in target)
                {
                    string targetName = schema == null ? GetName(targetTable).ToLower() : (GetSchema(targetTable) + "." + GetName(targetTable)).ToLower();

                    // fill cache
                    if (cache.ContainsKey(targetName) == false)
                    {
                        // A duplicate key keeps the first function seen.
                        cache.Add(targetName, targetTable);
                    }

                    if (string.Compare(caseInsensitiveName, targetName, true) == 0)
                    {
                        return targetTable;
                    }
                }
                return null;
            }
            // Neither the cache nor lower-casing is used here.
            if (target.Contains(name, schema) == true)
            {
                return target[name, schema];
            }
            return null;
        }

        public override string GetName(UserDefinedFunction obj)
        {
            return obj.Name;
        }

        public override string GetSchema(UserDefinedFunction obj)
        {
            return obj.Schema;
        }

        #endregion
    }
}
