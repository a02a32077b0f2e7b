/*
 * Identifies a node in a server, database, table and index hierarchy as an ordered list of ids.
 * The list is built from explicit ids, by walking a tree node up to its root, or from a policy
 * target, and can be turned back into a policy target. Typed accessors read the first four
 * positions. Equality compares the ids element by element, and prefix comparison decides ancestry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Defrag.Shared.Data;
using DevExpress.XtraTreeList.Nodes;

namespace SelsaRen.Defrag.UI.Controls
{
    public class SqlObjectPath : IEnumerable<object>, IEquatable<SqlObjectPath>, IEquatable<PolicyTarget>
    {
        private readonly List<object> m_sqlIdList;

        public SqlObjectPath(params object[] sqlIds)
        {
            // Stops at the first null, so ("srv", 5, null, 7) gives a two-id path and the id after
            // the gap is dropped.
            m_sqlIdList = sqlIds.TakeWhile(id => id != null).ToList();
        }

        public SqlObjectPath(TreeListNode node)
        {
            m_sqlIdList = new List<object>(4);
            while (node != null)
            {
                // Inserting at the front while climbing puts the root's id first; each node's Tag
                // must be a SqlObjectInfo or the cast throws.
                m_sqlIdList.Insert(0, ((SqlObjectInfo)node.Tag).SqlId);
                node = node.ParentNode;
            }
        }

        public SqlObjectPath(PolicyTarget policyTarget) : 
            this(policyTarget.ServerName, policyTarget.DatabaseSqlId, policyTarget.TableSqlId, policyTarget.IndexSqlId)
        {

        }

        /// <summary>
        /// The casts expect a string at position 0 and boxed ints after it; any other type throws
        /// InvalidCastException.
        /// </summary>
        public string ServerName => m_sqlIdList.Count <= 0 ? null : (string)m_sqlIdList[0];

        public int? DatabaseSqlId => m_sqlIdList.Count <= 1 ? (int?)null : (int)m_sqlIdList[1];

        public int? TableSqlId => m_sqlIdList.Count <= 2 ? (int?)null : (int)m_sqlIdList[2];

        public int? IndexSqlId => m_sqlIdList.Count <= 3 ? (int?)null : (int)m_sqlIdList[3];

        public SqlObjectInfo Info { get; set; }

        /// <summary>
        /// Only a path with exactly four ids counts as an index.
        /// </summary>
        public bool IsIndex => m_sqlIdList.Count == 4;

        public IEnumerator<object> GetEnumerator()
        {
            return m_sqlIdList.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable)m_sqlIdList).GetEnumerator();
        }

        /// <summary>
        /// True for any path that starts with these ids, including an equal path; an empty path is
        /// parent of every path.
        /// </summary>
        public bool IsParentOf(SqlObjectPath other)
        {
            if (m_sqlIdList.Count > other.m_sqlIdList.Count)
                return false;

            for (int i = 0; i < m_sqlIdList.Count; i++)
            {
                if (!Equals(m_sqlIdList[i], other.m_sqlIdList[i]))
                    return false;
            }

            return true;
        }

        public PolicyTarget ToPolicyTarget()
        {
            return new PolicyTarget
            {
                ServerName = ServerName,
                DatabaseSqlId = DatabaseSqlId,
                TableSqlId = TableSqlId,
                IndexSqlId = IndexSqlId
            };
        }

        public bool Equals(PolicyTarget other)
        {
            // Server names match case-insensitively here but exactly in path equality, so "SRV"
            // and "srv" paths differ, yet both equal a target named "srv".
            return string.Equals(ServerName, other.ServerName, StringComparison.OrdinalIgnoreCase) && Equals(DatabaseSqlId, other.DatabaseSqlId) &&
                   Equals(TableSqlId, other.TableSqlId) && Equals(IndexSqlId, other.IndexSqlId);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // The exact type check keeps a derived-type instance from equalling a base one.
            if (obj.GetType() != GetType())
                return false;

            return Equals((SqlObjectPath)obj);
        }

        public bool Equals(SqlObjectPath other)
        {
            if (ReferenceEquals(null, other))
                return false;

            if (ReferenceEquals(this, other))
                return true;

            if (m_sqlIdList.Count == other.m_sqlIdList.Count)
            {
                for (int i = 0; i < m_sqlIdList.Count; i++)
                {
                    if (!Equals(m_sqlIdList[i], other.m_sqlIdList[i]))
                        return false;
                }

                return true;
            }

            return false;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Starts at 17 and, for each id, multiplies by 31 and adds its hash (0 for null);
                // for one id x that is 527 plus hash(x). Overflow wraps instead of throwing.
                return m_sqlIdList?.Aggregate(17, (hash, id) => hash * 31 + (id?.GetHashCode() ?? 0)) ?? 0;
            }
        }
    }
}
