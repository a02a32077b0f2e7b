/*
 * Groups refactors by token index so they can be looked up and run when the formatter reaches a
 * token. A SortedDictionary keeps the indexes in ascending order for ToString and AddRange. Each
 * index's list keeps insertion order, which is the order RunRefactors applies them in.
 */
using System.Collections.Generic;
using System.Text;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors
{
    internal class RefactorEntryList
    {
        /// <summary>
        /// The key is the token index. A key exists only with at least one refactor, so IsEmpty
        /// tells whether any refactor was added.
        /// </summary>
        private readonly SortedDictionary<int, List<Refactor>> m_data = new SortedDictionary<int, List<Refactor>>();
        internal bool IsEmpty
        {
            get
            {
                return m_data.Count == 0;
            }
        }
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            if (m_data.Count == 0) //Empty
            {
                sb.Append("Empty");
            }
            else
            {
                foreach (KeyValuePair<int, List<Refactor>> item in m_data)
                {
                    sb.AppendFormat("Token [{0}]:", item.Key);
                    sb.Append(System.Environment.NewLine);
                    foreach (Refactor refactor in item.Value)
                    {
                        sb.AppendFormat("\t[{0}]\r\n", refactor);
                    }
                }
            }
            return sb.ToString();
        }

        internal void Add(RefactorEntry entry)
        {
            List<Refactor> refactors;

            // Duplicates are not filtered: adding the same refactor twice for one index makes it
            // run twice.
            if (m_data.TryGetValue(entry.TokenIndex, out refactors))
            {
                refactors.Add(entry.Refactor);
            }
            else
            {
                refactors = new List<Refactor> { entry.Refactor };
                m_data.Add(entry.TokenIndex, refactors);
            }
        }

        internal void AddRange(RefactorEntryList entryList)
        {
            // Each refactor is re-added through Add, so for an index already present the incoming
            // refactors follow the existing ones.
            foreach (KeyValuePair<int, List<Refactor>> item in entryList.m_data)
            {

                foreach (Refactor refactor in item.Value)
                {
                    Add(new RefactorEntry(item.Key, refactor));
                }

            }
        }

        internal void Clear()
        {
            m_data.Clear();
        }

        internal List<Refactor> GetRefactors(Token token)
        {
            List<Refactor> refactors;
            // Lookups use token.Symbol.Index, so an entry only matches when it was added with that
            // same index. With no entry, a fresh empty list is returned and changes to it are not
            // stored; otherwise the stored list itself is returned.
            if (!m_data.TryGetValue(token.Symbol.Index, out refactors))
            {
                return new List<Refactor>();
            }
            return refactors;
        }

        /// <summary>
        /// Does nothing for a token with no entry.
        /// </summary>
        internal void RunRefactors(Token token, RefactorContext context, Common.Refactoring.Refactors.GlobalRefactorContext globalRefactorContext)
        {
            List<Refactor> refactors;
            if (m_data.TryGetValue(token.Symbol.Index, out refactors))
            {
                foreach (Refactor entry in refactors)
                {
                    entry.RunFormat(token, context, globalRefactorContext);
                }
            }
        }
    }
}
