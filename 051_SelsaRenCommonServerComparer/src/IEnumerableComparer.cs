/*
 * Looks up a target collection item by name through a name cache that is built the first time it
 * is needed.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Shared;

namespace SelsaRen.Common.ServerComparer
{
    public abstract class IEnumerableComparer<Src, Col>: BaseIEnumerableComparer<Src, Col> where Col: System.Collections.IEnumerable, IEnumerable<Src>
    {
        public override Src GetMappingObj(Col target, string name, ComparisonOptions options, Dictionary<string, Src> cache, string schema = null) 
        {
            // The cache is filled only while it is empty. Under IgnoreTexCaseInName, the keys and
            // the searched name are both lowercased, so target items named "Sales" and "sales"
            // collide and Dictionary.Add throws on the second one.
            if (cache.Count == 0)
                foreach (Src db in target)
                {
                    string temp= GetName(db);
                    if (options.IgnoreTexCaseInName)
                        temp = temp.ToLower();
                    cache.Add(temp, db);
                }
            if (options.IgnoreTexCaseInName)
                name = name.ToLower ();
            if (cache.ContainsKey(name))
                return cache[name];
            // When no key matches, the result is default(Src), which is null for reference types.
            return default(Src);
        }
    }


}
