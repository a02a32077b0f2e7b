using System.Collections.Generic;
using System.Globalization;
using System.Text;
using SelsaRen.Common.GrammarParser.Tokens;
using Location = SelsaRen.Common.Formatting.SyntaxHighlighting.Location;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
    /// <summary>
    /// Part of a GO block: the terminals of one statement (or clause) and the SQL template that
    /// makes its text parseable on its own
    /// </summary>
    internal class Statement
    {
        private readonly List<TerminalToken> m_terminals = new List<TerminalToken>();

        private readonly SplitByGoResult m_splitByGoResult;

        private readonly bool m_isStatement;

        private bool m_childsInitialized;

        internal Statement(SplitByGoResult splitByGoResult, Location beginLocation, string sqlTemplate, bool isStatement)
        {
            m_splitByGoResult = splitByGoResult;
            BeginLocation = beginLocation;
            SqlTemplate = sqlTemplate;
            m_isStatement = isStatement;
        }

        internal Statement(SplitByGoResult splitByGoResult, Location beginLocation, string sqlTemplate)
            : this(splitByGoResult, beginLocation, sqlTemplate, false)
        {
        }

        internal Statement(SplitByGoResult splitByGoResult, Location beginLocation)
            : this(splitByGoResult, beginLocation, "{0}")
        {
        }

        internal Statement(SplitByGoResult splitByGoResult, GrammarParser.Location beginLocation, string sqlTemplate, bool isStatement)
            : this(splitByGoResult, new Location(beginLocation), sqlTemplate, isStatement)
        {
        }

        internal Statement(SplitByGoResult splitByGoResult, GrammarParser.Location beginLocation, string sqlTemplate)
            : this(splitByGoResult, new Location(beginLocation), sqlTemplate)
        {
        }

        internal Statement(SplitByGoResult splitByGoResult, GrammarParser.Location beginLocation)
            : this(splitByGoResult, new Location(beginLocation))
        {
        }

        internal Statement(SplitByGoResult splitByGoResult, string sqlTemplate)
            : this(splitByGoResult, new Location(splitByGoResult.ActualLocation), sqlTemplate)
        {
        }

        internal Statement(SplitByGoResult splitByGoResult, bool isStatement)
            : this(splitByGoResult, new Location(splitByGoResult.ActualLocation), "{0}", isStatement)
        {
        }

        /// <summary>
        /// Takes the place of a plain statement: same block, location, template and terminals
        /// </summary>
        internal Statement(Statement statement, bool isStatement)
            : this(statement.SplitByGoResult, statement.BeginLocation, statement.SqlTemplate, isStatement)
        {
            IsErrorStatement = statement.IsErrorStatement;
            m_terminals.AddRange(statement.Terminals);
        }

        public SplitByGoResult SplitByGoResult => m_splitByGoResult;

        public List<TerminalToken> Terminals => m_terminals;

        public Location BeginLocation { get; set; }

        public string SqlTemplate { get; set; }

        public bool IsErrorStatement { get; set; }

        public virtual bool IsStatement => m_isStatement;

        public virtual IEnumerable<Statement> GetChilds()
        {
            return new Statement[0];
        }

        public void InitializeChilds()
        {
            if (!m_childsInitialized)
            {
                m_childsInitialized = true;
                InternalInitializeChilds();
            }
        }

        protected virtual void InternalInitializeChilds()
        {
        }

        public TerminalToken GetFirstTerminal()
        {
            return m_terminals.Count > 0 ? m_terminals[0] : null;
        }

        public List<TerminalToken> GetFirstTerminals(int count)
        {
            return m_terminals.GetRange(0, System.Math.Min(count, m_terminals.Count));
        }

        public bool FirstTerminalsAre(params int[] symbolIndexes)
        {
            if (m_terminals.Count < symbolIndexes.Length)
            {
                return false;
            }

            for (int i = 0; i < symbolIndexes.Length; i++)
            {
                if (m_terminals[i].Symbol.Index != symbolIndexes[i])
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Location right after the last terminal
        /// </summary>
        public Location GetEndLocation()
        {
            if (m_terminals.Count == 0)
            {
                return new Location(BeginLocation);
            }

            TerminalToken last = m_terminals[m_terminals.Count - 1];
            Location end = new Location(last.Location);
            end.Position += last.Text.Length;
            end.Column += last.Text.Length;
            return end;
        }

        /// <summary>
        /// Text of the terminals from the first one on, the gaps between them kept as blanks and
        /// line breaks so that positions in the text match the script's
        /// </summary>
        public string GenerateScript()
        {
            return GenerateText(null);
        }

        /// <summary>
        /// Text of the terminals that begin before the end location, without the template
        /// </summary>
        public string GenerateScript(Location endLocation)
        {
            return GenerateText(endLocation);
        }

        /// <summary>
        /// The template filled with the text of the terminals that begin before the end location
        /// </summary>
        public string GenerateSqlString(Location endLocation)
        {
            return string.Format(CultureInfo.InvariantCulture, SqlTemplate, GenerateText(endLocation));
        }

        private string GenerateText(Location endLocation)
        {
            StringBuilder text = new StringBuilder();
            TerminalToken previous = null;
            foreach (TerminalToken terminal in m_terminals)
            {
                if (endLocation != null && terminal.Location.Position >= endLocation.Position)
                {
                    break;
                }

                if (previous != null)
                {
                    int gap = terminal.Location.Position - (previous.Location.Position + previous.Text.Length);
                    int lines = terminal.Location.Line - previous.Location.Line;
                    for (int i = 0; i < lines && gap > 0; i++, gap--)
                    {
                        text.Append('\n');
                    }

                    text.Append(' ', gap > 0 ? gap : (lines > 0 ? 0 : 1));
                }

                text.Append(terminal.Text);
                previous = terminal;
            }

            return text.ToString();
        }
    }
}
