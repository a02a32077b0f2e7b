/*
 * Keeps a table of SQL objects keyed by name, each with the names it depends on and modified
 * flags, and orders them so that objects come after their dependencies. Callers register objects
 * with AddParent, may attach more dependencies or change flags, and then call
 * GetObjectsForCompare. That call runs a depth-first pass assigning each entry a level one above
 * its deepest modified dependency. Every access to the table is done under a lock on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Refactoring.Types;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using ObjectName = SelsaRen.Common.Formatting.Refactoring.Types.ObjectName;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject
{
    class OrderHelper
    {
        /// <summary>
        /// Keys are compared through the metadata helper passed to the constructor, so names must
        /// be initialized the same way before every lookup.
        /// </summary>
        private readonly Dictionary<ObjectName, OrderInfo> m_items;
        private readonly MetadataHelper m_metadataHelper;
        internal OrderHelper(MetadataHelper metadataHelper)
        {
            m_metadataHelper = metadataHelper;
            m_items = new Dictionary<ObjectName, OrderInfo>(metadataHelper);
        }

        internal void AddDependency(ObjectName parent, ObjectName dependency)
        {
            // Initializing the name and then resetting its hash makes it match keys stored by
            // AddParent; otherwise lookups could miss.
            RefactorHelper.InitializeObjectName(parent, m_metadataHelper);
            parent.ResetHash();
            lock (m_items)
            {
                OrderInfo orderInfo;
                // A dependency for a parent that was never registered is dropped silently.
                if (m_items.TryGetValue(parent, out orderInfo))
                {
                    orderInfo.AddDependency(dependency, m_metadataHelper);
                }
            }
        }

        internal void AddParent(ObjectName name, SqlObject sqlObject)
        {
            AddParent(name, sqlObject, new ObjectName[0]);
        }

        internal void AddParent(ObjectName name, SqlObject sqlObject, IEnumerable<ObjectName> dependencies)
        {
            AddParent(name, sqlObject, false, dependencies);
        }

        /// <summary>
        /// A name already present keeps its first SqlObject and only gains the new dependencies.
        /// </summary>
        internal void AddParent(ObjectName name, SqlObject sqlObject, bool isModified, IEnumerable<ObjectName> dependencies)
        {
            RefactorHelper.InitializeObjectName(name, m_metadataHelper);
            name.ResetHash();
            OrderInfo orderInfo;
            lock (m_items)
            {
                if (!m_items.TryGetValue(name, out orderInfo))
                {
                    orderInfo = new OrderInfo(sqlObject, dependencies, m_metadataHelper);
                    lock (m_items)
                    {
                        m_items.Add(name, orderInfo);
                    }
                }
                else
                {
                    orderInfo.AddDependencies(dependencies, m_metadataHelper);
                }
            }

            // The flag is OR-ed, so once true it stays true through later AddParent calls; only
            // SetModified can clear it.
            orderInfo.IsOriginallyModified |= isModified;
        }

        /// <summary>
        /// Only entries flagged IsModified after sorting appear, ordered by level, with related
        /// tables appended after them.
        /// </summary>
        internal List<ISqlObject> GetObjectsForCompare()
        {
            SortedCollection<OrderItem> sorted = Sort();
            List<ISqlObject> rVal = new List<ISqlObject>();
            foreach (OrderItem item in sorted)
            {
                rVal.Add(item.ObjectInfo.SqlObject);
            }

            // The loop reads Count on each pass, so tables appended here are also scanned for
            // their own references. Each is added only once because of the IndexOf check.
            for (int i = 0; i < rVal.Count; i++)
            {
                SqlTable table = rVal[i] as SqlTable;
                if (table != null)
                {
                    foreach (SqlReference foreignKey in table.References)
                    {
                        if (rVal.IndexOf(foreignKey.FKTable) < 0)
                        {
                            rVal.Add(foreignKey.FKTable);
                        }
                    }
                }
            }

            return rVal;
        }

        internal List<ISqlObject> GetOriginallyModifiedObjects()
        {
            List<ISqlObject> rVal = new List<ISqlObject>();
            lock (m_items)
            {
                var enumerator = m_items.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    OrderInfo item = enumerator.Current.Value;
                    if (item.IsOriginallyModified)
                    {
                        rVal.Add(item.SqlObject);
                    }
                }
            }

            return rVal;
        }

        internal void SetModified(ObjectName name, bool isModified)
        {
            RefactorHelper.InitializeObjectName(name, m_metadataHelper);
            name.ResetHash();
            lock (m_items)
            {
                OrderInfo orderInfo;
                if (m_items.TryGetValue(name, out orderInfo))
                {
                    orderInfo.IsOriginallyModified = isModified;
                }
            }
        }

        private OrderInfo GetParentInfo(ObjectName name)
        {
            lock (m_items)
            {
                OrderInfo rVal;
                if (m_items.TryGetValue(name, out rVal))
                {
                    return rVal;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns whether the entry counts as modified. An entry becomes modified when any
        /// dependency is modified, and its level is one more than the highest such dependency
        /// level. For example, if A depends on B, B depends on C, and C is modified with no
        /// dependencies, then C gets 0, B gets 1 and A gets 2.
        /// </summary>
        private bool RecursiveSort(OrderInfo orderInfo)
        {
            int maxOrderLevel = 0;
            if (orderInfo.OrderLevel < 0)
            {
                // Setting the level to 0 before recursing marks the entry as visited, so a
                // dependency cycle ends instead of recursing without limit.
                orderInfo.OrderLevel = 0;
                foreach (ObjectName parentName in orderInfo.Dependencies)
                {
                    OrderInfo parentInfo = GetParentInfo(parentName);
                    // Self-dependencies and names not in the table are skipped. Unmodified
                    // dependencies add nothing to the level.
                    if (!ReferenceEquals(orderInfo, parentInfo) && parentInfo != null && RecursiveSort(parentInfo))
                    {
                        orderInfo.IsModified = true;
                        maxOrderLevel = Math.Max(maxOrderLevel, (parentInfo.OrderLevel + 1));
                    }
                }

                orderInfo.OrderLevel = maxOrderLevel;
            }

            return orderInfo.IsModified;
        }

        /// <summary>
        /// Levels are reset to -1 (unvisited) first, so each call recomputes them from the current
        /// dependencies. IsModified is not reset here.
        /// </summary>
        private SortedCollection<OrderItem> Sort()
        {
            lock (m_items)
            {
                foreach (KeyValuePair<ObjectName, OrderInfo> kvp in m_items)
                {
                    kvp.Value.OrderLevel = -1;
                }

                SortedCollection<OrderItem> itemsLevel = new SortedCollection<OrderItem>();
                foreach (KeyValuePair<ObjectName, OrderInfo> kvp in m_items)
                {
                    RecursiveSort(kvp.Value);
                    if (kvp.Value.IsModified)
                    {
                        itemsLevel.AddWithSort(new OrderItem(kvp.Value, kvp.Value.OrderLevel));
                    }
                }

                return itemsLevel;
            }
        }
    }
}
