/*
 * Extension helpers: removing from a concurrent dictionary with or without failing on a missing
 * key, draining a concurrent queue, and dictionary lookups that either report the hit in a tuple
 * or insert a value on a miss.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace SelsaRen.Comply
{
    public static class Helper
    {
        public static bool TryRemove<TKey, TValue>(this ConcurrentDictionary<TKey, TValue> dic, TKey key)
        {
            TValue value = default(TValue);
            return dic.TryRemove(key, out value);
        }

        public static void Remove<TKey, TValue>(this ConcurrentDictionary<TKey, TValue> dic, TKey key)
        {
            TValue value = default(TValue);
            // On a miss TryRemove leaves the out value at default(TValue), so the exception
            // message shows that default as the item.
            if (!dic.TryRemove(key, out value))
                throw new ArgumentException(MiscFormatting.FormatWith("Failed removing the item from dictonary. Key: {0}, Item: {1}", key, value));
        }

        public static void Clear<T>(this ConcurrentQueue<T> queue)
        {
            // Keeps dequeuing until Count reads zero, so items enqueued by other threads during
            // the loop are also removed.
            while (queue.Count > 0)
            {
                T result;
                queue.TryDequeue(out result);
            }
        }

        public static Tuple<bool, TValue> TryGetValueEx<TKey, TValue>(this Dictionary<TKey, TValue> dic, TKey key)
            where TValue : new()
        {

            TValue result;
            if (dic.TryGetValue(key, out result))
            {
                return Tuple.Create(true, result);
            }
            return Tuple.Create(false, default(TValue));
        }

        public static TValue GetOrCreate<TKey, TValue>(this Dictionary<TKey, TValue> dic, TKey key)
            where TValue : new()
        {
            TValue result;
            if (dic.TryGetValue(key, out result))
            {
                return result;
            }
            // For value types default(TValue) is non-null, so an int stores 0; only reference
            // types get a fresh new TValue(). The value is stored under the key, so later calls
            // return that same instance.
            result = default(TValue) != null ? default(TValue) : new TValue();
            dic[key] = result;
            return result;
        }
    }
}
