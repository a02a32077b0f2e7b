/*
 * A set of Dependency2 nodes built on a dictionary that keeps an int value with each node;
 * uniqueness follows the comparer given at construction. Adds never overwrite, so a node already
 * present keeps its value.
 */
namespace SelsaRen.Common.Dependency
{
    using SelsaRen.Common.Dependency.Comparers;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Text;

    [Serializable]
    public class Dependency2Array : Dictionary<Dependency2, int>
    {
        internal Dependency2Array(IEqualityComparer<Dependency2> comparer) : base(comparer)
        {
        }

        public void Add(Dependency2 item)
        {
            // New entries get value 0; an existing key is left unchanged.
            if (!base.ContainsKey(item))
            {
                base.Add(item, 0);
            }
        }

        public void AddRange(IEnumerable<Dependency2> items)
        {
            if (items == null)
            {
                // A null sequence throws, while the Dependency2Array overload below treats null as
                // nothing to add.
                throw new ArgumentNullException("items");
            }
            foreach (Dependency2 item in items)
            {
                this.Add(item);
            }
        }

        public void AddRange(Dependency2Array items)
        {
            if (items != null)
            {
                foreach (KeyValuePair<Dependency2, int> pair in items)
                {
                    // Values come along from the source array, but an existing key keeps its own.
                    if (!base.ContainsKey(pair.Key))
                    {
                        base.Add(pair.Key, pair.Value);
                    }
                }
            }
        }

        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            foreach (Dependency2 dependency in base.Keys)
            {
                builder.AppendLine(dependency.ToInternalString());
            }
            return builder.ToString();
        }

        internal Dependency2Array Clone()
        {
            // Same comparer and same node instances; only the dictionary is new.
            Dependency2Array array = new Dependency2Array(base.Comparer);
            foreach (KeyValuePair<Dependency2, int> pair in this)
            {
                array.Add(pair.Key, pair.Value);
            }
            return array;
        }
    }
}
