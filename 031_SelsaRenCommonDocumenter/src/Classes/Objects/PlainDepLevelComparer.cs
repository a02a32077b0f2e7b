/*
 * Orders pairs by their integer dependency level, ascending, and breaks ties by ordinal comparison
 * of ISqlObject.Key. For example, (1,"b") sorts before (2,"a"), and (1,"a") sorts before (1,"b").
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    internal class PlainDepLevelComparer : IComparer<KeyValuePair<int, ISqlObject>>
    {
        public int Compare(KeyValuePair<int, ISqlObject > x, KeyValuePair<int, ISqlObject> y)
        {
            if (x.Key == y.Key)
            {
                return string.Compare(x.Value.Key, y.Value.Key, StringComparison.Ordinal);
            }
            return x.Key.CompareTo(y.Key);
        }
    }
}
