/*
 * Keeps build results in an ordered list. Internal methods append parsed expressions with their
 * SQL, or raw script text wrapped around an UnknownExpression. Callers read the results by index,
 * by count or by enumeration, and InsertScriptAt lets them place raw text at a chosen position.
 */
using SelsaRen.Common.SyncScriptBuilder.Properties;
using SelsaRen.Common.SyncScriptBuilder.Sql.Dependencies;
using SelsaRen.Common.SyncScriptBuilder.Sql.Expressions;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;

namespace SelsaRen.Common.SyncScriptBuilder.Source
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public class BuildResutCollection : IEnumerable<BuildResult>
    {
        private readonly List<BuildResult> m_buildResults = new List<BuildResult>();

        public IEnumerator<BuildResult> GetEnumerator()
        {
            return m_buildResults.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// An index outside 0..Count-1 throws IndexOutOfRangeException before the list is touched,
        /// instead of the list's own exception.
        /// </summary>
        public BuildResult this[Int32 index]
        {
            get
            {
                if(index < 0 || index >= m_buildResults.Count)
                    throw new IndexOutOfRangeException(); 

                return m_buildResults[index];
            }
        }

        public Int32 Count
        {
            get { return m_buildResults.Count; }
        }

        /// <summary>
        /// Raw text gets a ParseResult over a new UnknownExpression with convertToAlter false, so
        /// its Name and statement type come from that expression.
        /// </summary>
        internal void AddScript(String content)
        {
            if (content == null)
                throw new ArgumentNullException("content", Resources.Content_can_not_be_null);

            m_buildResults.Add(new BuildResult(new ParseResult(new UnknownExpression(), false), content));
        }

        internal void AddExpression(ParseResult parseResult, String content)
        {
            if (parseResult == null)
                throw new ArgumentNullException("parseResult", Resources.Parse_result_can_not_be_null);

            if (content == null)
                throw new ArgumentNullException("content", Resources.Content_can_not_be_null);

            m_buildResults.Add(new BuildResult(parseResult, content));
        }

        /// <summary>
        /// Unlike the indexer, index may equal Count, which appends; e.g. with 3 items, index 3
        /// adds a fourth, while index 4 throws.
        /// </summary>
        public void InsertScriptAt(Int32 index, String content)
        {
            if(index < 0 || index > m_buildResults.Count)
                throw new IndexOutOfRangeException();
            if (content == null)
                throw new ArgumentNullException("content", Resources.Content_can_not_be_null);

            m_buildResults.Insert(index, new BuildResult(new ParseResult(new UnknownExpression(), false), content));
        }

        /// <summary>
        /// Removes the newest entry; on an empty collection it does nothing instead of throwing.
        /// </summary>
        internal void DropLast()
        {
            if (m_buildResults.Count == 0)
                return;

            m_buildResults.RemoveAt(m_buildResults.Count - 1);
        }
    }
}
