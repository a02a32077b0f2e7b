/*
 * Indexes parsed objects by reference, under the comparer passed in, together with every object
 * type seen for that reference. It then answers whether a reference resolves to exactly one type,
 * optionally limited by a type mask.
 */
using SelsaRen.Common.Scripting;
using System.Collections.Generic;

namespace SelsaRen.Common.Dependency.Internal
{
    internal class ObjectTypeCollector
    {
        private readonly Dictionary<ObjectRef, List<ItemClass>> data;

        internal ObjectTypeCollector(ParsedObjectCollection objects, IEqualityComparer<ObjectRef> comparer)
        {
            data = new Dictionary<ObjectRef, List<ItemClass>>(objects.Count, comparer);
            foreach (var o in objects)
            {
                // A reference parsed more than once collects each of its types in the same list.
                if (data.TryGetValue(o, out var types))
                {
                    data[o].Add(o.ObjectType);
                } 
                else
		        {
			        types = new List<ItemClass>(1) { o.ObjectType };
			        data.Add(o, types);
                }
            }
        }

        public bool DetectObjectType(ObjectRef name, ref ItemClass types)
        {
            if (data.TryGetValue(name, out var l))
            {
                if (types == ItemClass.None)
                {
                    if (l.Count == 1)
                    {
                        types = l[0];
                        return true;
                    }
                    return false;
                }
                // Here types is read as a bit mask and ends up holding the last matching entry.
                // Success needs exactly one match, so a list where two entries share bits with the
                // mask returns false.
                var mask = types;
                var count = 0;
                foreach (var itemClass in l)
                {
                    if ((itemClass & mask) > 0)
                    {
                        types = itemClass;
                        count++;
                    }
                }
                return count == 1;
            }

            return false;
        }
    }
}
