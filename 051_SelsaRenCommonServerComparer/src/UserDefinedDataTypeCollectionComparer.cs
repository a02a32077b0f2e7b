/*
 * Returns the target user-defined data type paired with a master one, as BaseCollectionComparer
 * needs. In case-insensitive mode it checks the caller-supplied cache under a lower-cased key,
 * schema-qualified when a schema is passed. It then walks the target collection, adding each item
 * to the cache until one matches. In case-sensitive mode it relies on the collection's Contains
 * and indexer.
 */
using SelsaRen.Common.Shared;
using SelsaRen.Common.ServerComparer;
using SelsaRen.Common.ServerLoader;
using System.Collections.Generic;

namespace SelsaRen.Common.ServerComparer
{
    public class UserDefinedDataTypeCollectionComparer : BaseCollectionComparer<UserDefinedDataType, UserDefinedDataTypeCollection>
    {
        #region Override BaseCollectionComparer

        public override UserDefinedDataType GetMappingObj(UserDefinedDataTypeCollection target, string name, ComparisonOptions options, Dictionary<string, UserDefinedDataType> cache, string schema = null)
        {
            // In case-insensitive mode the schema argument, when given, is part of the match, so
            // same-named objects in different schemas are kept apart.
            if (options.IgnoreTexCaseInName == true)
            {
                // With schema "dbo" and name "PhoneNo" the key is "dbo.phoneno"; with no schema it
                // is "phoneno".
                var caseInsensitiveName = schema == null ? name.ToLower() : (schema + "." + name).ToLower();
                // search cache
                if (cache.ContainsKey(caseInsensitiveName) == true)
                {
                    // A cache hit skips the scan entirely.
                    return cache[caseInsensitiveName];
                }

                foreach (UserDefinedDataType targetTable in target)
                {
                    string targetName = schema == null ? GetName(targetTable).ToLower() : (GetSchema(targetTable) + "." + GetName(targetTable)).ToLower();

                    // fill cache
                    if (cache.ContainsKey(targetName) == false)
                    {
                        cache.Add(targetName, targetTable);
                    }

                    // Both keys are already lower-case, so ignoring case here does not widen the
                    // match.
                    if (string.Compare(caseInsensitiveName, targetName, true) == 0)
                    {
                        return targetTable;
                    }
                }
                return null;
            }
            // The cache is untouched on this path.
            if (target.Contains(name, schema) == true)
            {
                return target[name, schema];
            }
            return null;
        }

        public override string GetName(UserDefinedDataType obj)
        {
            return obj.Name;
        }

        public override string GetSchema(UserDefinedDataType obj)
        {
            return obj.Schema;
        }

        #endregion       
    }
}
