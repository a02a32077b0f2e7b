/*
 * Pairs an integer position with a value of any type, both fixed once built.
 */
using System;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    internal class ValueEntry<V>
    {
        public int Index { get; private set; }
        public V Entry { get; private set; }

        public ValueEntry(int index, V entry)
        {
            Index = index;
            Entry = entry;
        }
    }
}
