using SelsaRen.Common.Shared;
using SelsaRen.Common.ServerComparer;
using SelsaRen.Common.ServerLoader;
using System.Collections.Generic;

namespace SelsaRen.Common.ServerComparer
{
    /// <summary>
    /// Matches sequences by name, optionally ignoring case, with a caller-supplied cache of
    /// lower-cased schema-qualified target names.
    /// </summary>
    public class SequenceCollectionComparer : BaseCollectionComparer<Sequence, SequenceCollection>
    {
        #region Override BaseCollectionComparer

        public override Sequence GetMappingObj(SequenceCollection target, string name, ComparisonOptions options, Dictionary<string, Sequence> cache, string schema = null)
        {
            // With case ignored, schema is compared case-insensitively when one is given.
            if (options.IgnoreTexCaseInName == true)
            {
                var caseInsensitiveName = name.ToLower();
                var cacheKey = schema == null ? null : schema.ToLower() + "." + caseInsensitiveName;
                // search cache
                if (cacheKey != null && cache.ContainsKey(cacheKey) == true)
                {
                    return cache[cacheKey];
                }

                // Stops on the first match; target names after it are cached only by a later
                // lookup that misses the cache.
                foreach (Sequence targetTable in target)
                {
                    string targetName = GetName(targetTable).ToLower();
                    string targetKey = GetSchema(targetTable).ToLower() + "." + targetName;

                    // fill cache
                    if (cache.ContainsKey(targetKey) == false)
                    {
                        cache.Add(targetKey, targetTable);
                    }

                    if (string.Compare(caseInsensitiveName, targetName, true) == 0
                        && (schema == null || string.Compare(schema, GetSchema(targetTable), true) == 0))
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

        public override string GetName(Sequence obj)
        {
            return obj.Name;
        }

        public override string GetSchema(Sequence obj)
        {
            return obj.Schema;
        }

        #endregion
    }
}
