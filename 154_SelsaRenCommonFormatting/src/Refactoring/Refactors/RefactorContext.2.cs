/*
 * Holds per-run refactor state and an index of refactors keyed by grammar symbol. RefactorContext
 * carries the current schema, statement number, metadata helper, object-body flag and the data
 * sources registered inside a body. RefactorEntry pairs one symbol index with one refactor.
 * RefactorEntryList groups refactors by symbol index and runs those registered for a token's
 * Symbol.Index, in the order they were added.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Refactors;
using SelsaRen.Common.Formatting.Refactoring.Types;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors
{
    internal class RefactorContext
    {
        /// <summary>
        /// Set only by the constructor that takes a handler. It stays null when the parameterless
        /// constructor is used.
        /// </summary>
        private readonly ScriptObjectsHandler m_scriptObjectsHandler;
        /// <summary>
        /// The list instance is never replaced. Clear empties it in place, so a reference taken
        /// through BodyDataSources stays in use.
        /// </summary>
        private readonly List<DataSource> m_bodyDataSources = new List<DataSource>();

        internal RefactorContext()
        {
            // InObjectBody is still false here, so Clear only sets CurrentSchema to empty.
            Clear();
        }

        internal RefactorContext(ScriptObjectsHandler scriptObjectsHandler)
            : this()
        {
            m_scriptObjectsHandler = scriptObjectsHandler;
        }

        internal string CurrentSchema { get; set; }
        internal List<DataSource> BodyDataSources => m_bodyDataSources;
        /// <summary>
        /// Only EnterInBody sets this to true, and only Clear sets it back to false.
        /// </summary>
        internal bool InObjectBody { get; private set; }
        internal int StatementNumber { get; set; }
        internal ScriptObjectsHandler ScriptObjectsHandler => m_scriptObjectsHandler;

        internal MetadataHelper MetadataHelper { get; set; }

        internal void EnterInBody()
        {
            InObjectBody = true;
        }

        /// <summary>
        /// Fills a missing schema from CurrentSchema. For example, "Orders" with CurrentSchema
        /// "sales" gives sales.Orders, while "dbo.Orders" keeps dbo. After Clear, CurrentSchema is
        /// empty, so an unqualified name stays unqualified.
        /// </summary>
        internal ObjectName CreateObjectName(Token token)
        {
            var objectName = ObjectName.GetObjectName(token);
            if (string.IsNullOrEmpty(objectName.SchemaName))
            {
                objectName.SchemaName = CurrentSchema;
            }
            return objectName;
        }

        /// <summary>
        /// Body data sources are dropped only when a body was entered. Outside a body the list is
        /// left untouched, and CurrentSchema is always reset.
        /// </summary>
        internal void Clear()
        {
            CurrentSchema = string.Empty;
            if (InObjectBody)
            {
                m_bodyDataSources.Clear();
                InObjectBody = false;
            }
        }
    }

    /// <summary>
    /// Immutable once built. Its values are read by RefactorEntryList.Add.
    /// </summary>
    internal class RefactorEntry
    {
        private readonly int m_tokenIndex;
        private readonly Refactor m_refactor;

        internal RefactorEntry(int tokenIndex, Refactor refactor)
        {
            m_tokenIndex = tokenIndex;
            m_refactor = refactor;
        }

        internal int TokenIndex
        {
            get { return m_tokenIndex; }
        }

        internal Refactor Refactor
        {
            get { return m_refactor; }
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "[{0}] applied to token [{1}]", m_refactor, m_tokenIndex);
        }
    }

    internal class RefactorEntryList
    {
        /// <summary>
        /// The sorted keys make ToString and AddRange walk the symbol indices in ascending order.
        /// Under each key, refactors keep the order in which they were added.
        /// </summary>
        private readonly SortedDictionary<int, List<Refactor>> m_data = new SortedDictionary<int, List<Refactor>>();

        internal void Clear()
        {
            m_data.Clear();
        }

        /// <summary>
        /// Duplicates are not filtered, so a refactor added twice for one index also runs twice.
        /// </summary>
        internal void Add(RefactorEntry entry)
        {
            List<Refactor> list;
            if (m_data.TryGetValue(entry.TokenIndex, out list))
            {
                list.Add(entry.Refactor);
            }
            else
            {
                list = new List<Refactor> {entry.Refactor};
                m_data.Add(entry.TokenIndex, list);
            }
        }

        /// <summary>
        /// Entries are copied one by one into this list's own lists, so no list object is shared
        /// with entryList.
        /// </summary>
        internal void AddRange(RefactorEntryList entryList)
        {
            foreach (KeyValuePair<int, List<Refactor>> pair in entryList.m_data)
            {
                foreach (Refactor refactor in pair.Value)
                {
                    Add(new RefactorEntry(pair.Key, refactor));
                }
            }
        }

        /// <summary>
        /// Runs every refactor registered for the token's symbol, in the order added. A symbol with
        /// no entry does nothing.
        /// </summary>
        internal void RunRefactors(Token token, RefactorContext context, SelsaRen.Common.Refactoring.Refactors.GlobalRefactorContext globalRefactorContext)
        {
            List<Refactor> refactors;
            if (m_data.TryGetValue(token.Symbol.Index, out refactors))
            {
                foreach (Refactor refactor in refactors)
                {
                    refactor.RunFormat(token, context, globalRefactorContext);
                }
            }
        }

        internal List<Refactor> GetRefactors(Token token)
        {
            List<Refactor> refactors;
            // When the symbol is known, the stored list itself is returned, so changes to it alter
            // this index. Otherwise a new empty list is returned.
            return m_data.TryGetValue(token.Symbol.Index, out refactors) ? refactors : new List<Refactor>();
        }

        public override string ToString()
        {
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            if (m_data.Count == 0)
            {
                stringBuilder.Append("Empty");
            }
            else
            {
                foreach (KeyValuePair<int, List<Refactor>> pair in m_data)
                {
                    stringBuilder.AppendFormat("Token [{0}]:", pair.Key);
                    stringBuilder.Append(System.Environment.NewLine);

                    foreach (Refactor refactor in pair.Value)
                    {
                        stringBuilder.AppendFormat("\t[{0}]\r\n", refactor);
                    }
                }
            }

            return stringBuilder.ToString();
        }

        internal bool IsEmpty
        {
            get { return m_data.Count == 0; }
        }
    }
}
