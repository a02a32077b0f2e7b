/*
 * Keeps ordering data for one SQL object: the object itself, two modification flags, an order
 * level that starts at -1, and a sorted set of the names it depends on. Each dependency name is
 * first normalised through RefactorHelper and its hash is reset. A name that FindItem already
 * locates is not added again. The lookup and the insert happen under a lock on the collection.
 * OrderItem pairs an OrderInfo with a level fixed at construction, and its hash code is that level
 * negated.
 */
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Refactoring.Types;
using System.Collections.Generic;
using ObjectName = SelsaRen.Common.Formatting.Refactoring.Types.ObjectName;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject
{
    internal class OrderInfo
    {
        private readonly SqlObject m_sqlObject;
        private bool m_isModified;
        private bool m_isOriginallyModified;
        /// <summary>
        /// -1 means no level has been assigned yet; the private constructor sets it to -1 again.
        /// </summary>
        private int m_orderLevel = -1;
        private readonly SortedCollection<ObjectName> m_dependencies;

        internal SqlObject SqlObject
        {
            get { return m_sqlObject; }
        }

        internal bool IsModified
        {
            get { return m_isModified; }
            set { m_isModified = value; }
        }

        internal bool IsOriginallyModified
        {
            get { return m_isOriginallyModified; }
            // Setting this also overwrites IsModified, so any later change to IsModified must come
            // after this setter or it is lost.
            set
            {
                m_isOriginallyModified = value;
                m_isModified = value;
            }
        }

        internal int OrderLevel
        {
            get { return m_orderLevel; }
            set { m_orderLevel = value; }
        }

        internal SortedCollection<ObjectName> Dependencies
        {
            get { return m_dependencies; }
        }

        /// <summary>
        /// Intended for constructor use.
        /// </summary>
        /// <param name="sqlObject">Sql object that must be ordered.</param>
        private OrderInfo(SqlObject sqlObject)
        {
            m_dependencies = new SortedCollection<ObjectName>();
            m_sqlObject = sqlObject;
            m_orderLevel = -1;
        }

        /// <param name="sqlObject">The sql object.</param>
        /// <param name="names">The needed names.</param>
        /// <param name="metadataHelper">MetadataHelper.</param>
        internal OrderInfo(SqlObject sqlObject, IEnumerable<ObjectName> names, MetadataHelper metadataHelper)
            : this(sqlObject)
        {
            AddDependencies(names, metadataHelper);
        }

        internal void AddDependency(ObjectName name, MetadataHelper metadataHelper)
        {
            // The name is normalised and its cached hash is cleared before the lookup, so FindItem
            // and the sorted insert both see the normalised form.
            RefactorHelper.InitializeObjectName(name, metadataHelper);
            name.ResetHash();

            // The lookup and the insert stay inside one lock, so two threads adding the same name
            // to one OrderInfo cannot both insert it.
            lock (m_dependencies)
            {
                if (m_dependencies.FindItem(name, metadataHelper) == null)
                {
                    m_dependencies.AddWithSort(name);
                }
            }
        }

        internal void AddDependencies(IEnumerable<ObjectName> names, MetadataHelper metadataHelper)
        {
            // A null sequence adds nothing instead of throwing.
            if (names == null)
            {
                return;
            }

            foreach (ObjectName name in names)
            {
                AddDependency(name, metadataHelper);
            }
        }
    }

    internal class OrderItem
    {
        internal readonly OrderInfo ObjectInfo;
        private readonly int m_orderLevel = -1;

        public OrderItem(OrderInfo objectInfo, int orderLevel)
        {
            ObjectInfo = objectInfo;
            m_orderLevel = orderLevel;
        }

        public override int GetHashCode()
        {
            // Example: level 3 hashes to -3, so items with the same level share a hash code.
            return -m_orderLevel;
        }
    }
}
