// Stand-in for DevExpress.Utils (not served): the collection extension the suite calls.
using System;
using System.Collections.Generic;

namespace DevExpress.Utils.Extensions
{
    public static class CollectionExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (T item in source)
            {
                action(item);
            }
        }
    }
}
