/*
 * Holds the ScriptObjects built while reading a script and finds the one an action targets. Lookup
 * first narrows candidates by a case-insensitive hash of the name, then checks type, database,
 * schema and name exactly. ResetHistory and RevertHistory pass a position down to each object's
 * history. ResetHistory also removes objects whose Location is after that position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Refactoring.Types;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects
{
    internal class ScriptObjectCollection : IEnumerable<BaseScriptObject>
    {
        private readonly SortedCollection<Item> m_data = new SortedCollection<Item>();

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerator<BaseScriptObject> GetEnumerator()
        {
            // Enumerates a copy, so changing the collection during a caller's loop does not
            // disturb that loop.
            var result = new List<BaseScriptObject>();
            foreach (var item in m_data)
            {
                result.Add(item.ScriptObject);
            }
            return result.GetEnumerator();
        }

        internal void Add(ScriptObject scriptObject)
        {
            m_data.AddWithSort(new Item(scriptObject));
        }

        internal void Clear()
        {
            m_data.Clear();
        }

        internal ScriptObject GetObject(ScriptAction action, DbDescription actionDbDescription)
        {
            // ItemEqualityComparer treats items as equal whenever their name hashes match. This
            // therefore yields every object whose name hashes like the action's, possibly
            // including other names, and the loop below does the exact match.
            var items = m_data.FindAll(new Item(action), new ItemEqualityComparer());
            Item item = null;
            // Schema and name follow the database's case sensitivity, while the database name is
            // always compared ignoring case.
            var stringComparer = actionDbDescription.IsCaseInsensitive ? StringComparer.OrdinalIgnoreCase : StringComparer.Ordinal;
            var database = action.Database;

            // An action without a database targets the database of the given description.
            if (string.IsNullOrEmpty(database))
            {
                database = actionDbDescription.Name;
            }

            foreach (var checkItem in items)
            {
                if (checkItem.ScriptObject.SqlType == action.ObjectType && 
                    StringComparer.OrdinalIgnoreCase.Equals(database, checkItem.ScriptObject.DatabaseName) &&
                    stringComparer.Equals(action.Schema, checkItem.ScriptObject.SchemaName) &&
                    stringComparer.Equals(action.Name, checkItem.ScriptObject.Name))
                {
                    item = checkItem;
                    break;
                }
            }
            return item == null ? null : item.ScriptObject;
        }

        internal void ResetHistory(Location location)
        {
            for (var i = 0; i < m_data.Count;)
            {
                // Objects located after the position are removed outright. An object exactly at
                // the position is kept, and only its later snapshots are dropped.
                if (m_data[i].ScriptObject.Location.CompareTo(location) > 0)
                {
                    m_data.RemoveAt(i);
                }
                else
                {
                    m_data[i].ScriptObject.ResetHistory(location);
                    ++i;
                }
            }
        }

        internal void RevertHistory(Location location)
        {
            foreach (var item in m_data)
            {
                item.ScriptObject.RevertHistoryTo(location);
            }
        }

        private class Item
        {
            private readonly int m_hash;

            internal Item(ScriptObject scriptObject)
            {
                ScriptObject = scriptObject;
                // OrdinalIgnoreCase hashing gives names that differ only in case the same hash, so
                // such names are always candidates for each other.
                m_hash = StringComparer.OrdinalIgnoreCase.GetHashCode(scriptObject.Name);
            }

            internal Item(ScriptAction action)
            {
                // Probe item used only for lookup; it holds the action's name hash and no
                // ScriptObject.
                m_hash = StringComparer.OrdinalIgnoreCase.GetHashCode(action.Name);
            }

            internal ScriptObject ScriptObject { get; }

            public override int GetHashCode()
            {
                return m_hash;
            }
        }

        private class ItemEqualityComparer : IEqualityComparer<Item>
        {
            public bool Equals(Item x, Item y)
            {
                if (x == null)
                {
                    throw new ArgumentNullException(nameof(x));
                }
                if (y == null)
                {
                    throw new ArgumentNullException(nameof(y));
                }
                // Equality here is hash equality only; the caller compares the real fields
                // afterwards.
                return x.GetHashCode() == y.GetHashCode();
            }

            public int GetHashCode(Item obj)
            {
                if (obj == null)
                {
                    throw new ArgumentNullException(nameof(obj));
                }
                return obj.GetHashCode();
            }
        }
    }
}
