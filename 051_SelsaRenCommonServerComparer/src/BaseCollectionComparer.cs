/*
 * Pairs an item with its counterpart in a named SQL object collection by name, for the enumerable
 * comparer's matching loops. It looks up either case-insensitively through a caller-supplied
 * cache, or exactly through the collection's own Contains and indexer.
 */
using SelsaRen.Common.ServerLoader;
using System;
using System.Collections;
using System.Collections.Generic;

namespace SelsaRen.Common.ServerComparer
{
    public abstract class BaseCollectionComparer<Src, Col> : BaseIEnumerableComparer<Src, Col>
		where Col : ISqlObjectCollection, ISqlObjectCollection<Src>, IEnumerable, IEnumerable<Src>
    {
        public override Src GetMappingObj(Col target, string name, ComparisonOptions options, Dictionary<string, Src> cache, string schema = null)
        {
            // Case-insensitive path: the cache maps lowercased names to items, and a scan adds
            // every item it passes, stopping at the first match. Example: target holds "Alpha" and
            // "beta"; looking up "BETA" caches "alpha" and "beta" and returns the second item; a
            // later lookup of "ALPHA" is answered from the cache.
            if (options.IgnoreTexCaseInName)
            {
                string sName = name.ToLower();
                if (cache.ContainsKey(sName))
                {
                    return cache[sName];
                }

                foreach (Src obj in target)
                {
                    string n = GetName(obj).ToLower();
                    // If two items share a lowercased name, the first one scanned stays in the
                    // cache.
                    if (!cache.ContainsKey(n)) { cache.Add(n, obj); }
                    if (String.Compare(sName, n, true) == 0)
                    {
                        return obj;
                    }
                }
                // A miss returns default(Src), which the enumerable comparer treats as an object
                // present on one side only.
                return default(Src);
            }

            // Exact path: the name must match the collection's own key lookup, and the cache is
            // not used.
            if (target.Contains(name))
            {
                return target[name];
            }
            else
            {
                return default(Src);
            }
        }
    }
}
