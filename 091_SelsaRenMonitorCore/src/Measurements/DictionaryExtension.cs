using System;
using System.Collections.Generic;

namespace SelsaRen.Monitor.Core.Measurements
{
    public static class DictionaryExtension
    {
        /// <summary>
        /// Get the value stored under a key, or create, store and return a new one
        /// </summary>
        public static Val FindOrCreate<Key, Val>(this Dictionary<Key, Val> dic, Key key, Func<Val> def = null) where Val : class, new()
        {
            if (dic == null)
                throw new ArgumentNullException("Dictionary cant be null");

            if (!dic.TryGetValue(key, out Val value))
            {
                value = def == null ? new Val() : def();
                dic.Add(key, value);
            }

            return value;
        }
    }
}
