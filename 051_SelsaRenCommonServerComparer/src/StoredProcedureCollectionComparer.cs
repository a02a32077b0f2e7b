using SelsaRen.Common.Shared;
using SelsaRen.Common.ServerComparer;
using SelsaRen.Common.ServerLoader;
using System.Collections.Generic;

namespace SelsaRen.Common.ServerComparer
{
    /// <summary>
    /// Matches stored procedures by name, optionally ignoring case, using a caller-supplied cache
    /// of lower-cased target names.
    /// </summary>
    public class StoredProcedureCollectionComparer : BaseCollectionComparer<StoredProcedure, StoredProcedureCollection>
    {
        #region Override BaseCollectionComparer

        public override StoredProcedure GetMappingObj(StoredProcedureCollection target, string name, ComparisonOptions options, Dictionary<string, StoredProcedure> cache, string schema = null)
        {
            // Schema is ignored in case-insensitive mode, so same-named procedures in different
            // schemas map to the first one cached.
            if (options.IgnoreTexCaseInName == true)
            {
                var caseInsensitiveName = name.ToLower();
                // search cache
                if (cache.ContainsKey(caseInsensitiveName) == true)
                {
                    return cache[caseInsensitiveName];
                }

                // Returns at the first match; the cache holds only the target names scanned up to
                // that point.
                foreach (StoredProcedure targetTable in target)
                {
                    string targetName = GetName(targetTable).ToLower();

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

        public override string GetName(StoredProcedure obj)
        {
            return ((SqlNamedObject<Microsoft.SqlServer.Management.Smo.StoredProcedure>)obj).Name;
        }

        public override string GetSchema(StoredProcedure obj)
        {
            return obj.Schema;
        }

        #endregion
    }
}
