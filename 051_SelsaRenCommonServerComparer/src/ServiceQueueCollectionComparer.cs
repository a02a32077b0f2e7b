/*
 * Picks the target service queue that pairs with a given master queue, as BaseCollectionComparer
 * requires. Case-insensitive matching compares lower-cased name keys, schema-qualified when a
 * schema is given, and records target queues in the caller-owned cache during the scan.
 * Case-sensitive matching is delegated to the collection.
 */
using SelsaRen.Common.Shared;
using SelsaRen.Common.ServerComparer;
using SelsaRen.Common.ServerLoader;
using System.Collections.Generic;

namespace SelsaRen.Common.ServerComparer
{
    public class ServiceQueueCollectionComparer : BaseCollectionComparer<ServiceQueue, ServiceQueueCollection>
    {
        #region Override BaseCollectionComparer

        public override ServiceQueue GetMappingObj(ServiceQueueCollection target, string name, ComparisonOptions options, Dictionary<string, ServiceQueue> cache, string schema = null)
        {
            // In case-insensitive mode the schema argument, when given, is part of the match, so
            // same-named objects in different schemas are kept apart.
            if (options.IgnoreTexCaseInName == true)
            {
                // Name "OrderQueue" with schema "dbo" becomes "dbo.orderqueue"; with a null schema
                // it becomes "orderqueue".
                var caseInsensitiveName = schema == null ? name.ToLower() : (schema + "." + name).ToLower();
                // search cache
                if (cache.ContainsKey(caseInsensitiveName) == true)
                {
                    // A hit returns a queue cached by an earlier scan under the same key format.
                    return cache[caseInsensitiveName];
                }

                foreach (ServiceQueue targetTable in target)
                {
                    string targetName = schema == null ? GetName(targetTable).ToLower() : (GetSchema(targetTable) + "." + GetName(targetTable)).ToLower();

                    // fill cache
                    if (cache.ContainsKey(targetName) == false)
                    {
                        cache.Add(targetName, targetTable);
                    }

                    // Both keys are already lower-case, so this ignore-case comparison behaves as
                    // an equality test.
                    if (string.Compare(caseInsensitiveName, targetName, true) == 0)
                    {
                        return targetTable;
                    }
                }
                return null;
            }
            // The cache is neither read nor filled when case is significant.
            if (target.Contains(name, schema) == true)
            {
                return target[name, schema];
            }
            return null;
        }

        public override string GetName(ServiceQueue obj)
        {
            return obj.Name;
        }

        public override string GetSchema(ServiceQueue obj)
        {
            return obj.Schema;
        }

        #endregion
    }
}
