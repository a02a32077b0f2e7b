using SelsaRen.Common.Shared;
using SelsaRen.Common.ServerComparer;
using SelsaRen.Common.ServerLoader;
using System.Collections.Generic;

namespace SelsaRen.Common.ServerComparer
{
    /// <summary>
    /// Matches Service Broker queues by name, optionally ignoring case, with a caller-supplied
    /// cache of lower-cased target names.
    /// </summary>
    public class ServiceQueueCollectionComparer : BaseCollectionComparer<ServiceQueue, ServiceQueueCollection>
    {
        #region Override BaseCollectionComparer

        public override ServiceQueue GetMappingObj(ServiceQueueCollection target, string name, ComparisonOptions options, Dictionary<string, ServiceQueue> cache, string schema = null)
        {
            // Case-insensitive matching ignores schema, so queues with the same name in different
            // schemas resolve to the first one found.
            if (options.IgnoreTexCaseInName == true)
            {
                var caseInsensitiveName = name.ToLower();
                // search cache
                if (cache.ContainsKey(caseInsensitiveName) == true)
                {
                    return cache[caseInsensitiveName];
                }

                // The first queue with a given lower-cased name owns the cache slot; later
                // duplicates are unreachable through the cache.
                foreach (ServiceQueue targetTable in target)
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

        public override string GetName(ServiceQueue obj)
        {
            return ((SqlNamedObject<Microsoft.SqlServer.Management.Smo.Broker.ServiceQueue>)obj).Name;
        }

        public override string GetSchema(ServiceQueue obj)
        {
            return obj.Schema;
        }

        #endregion
    }
}
