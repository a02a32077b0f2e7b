/*
 * Base for parsers that split a SQL script into batches, where subclasses supply Parse(TextReader)
 * and the character source Read, and Parse(string) just wraps the text in a StringReader. Parsing
 * state is shared through protected fields: m_sb buffers the current batch text, m_currentLine
 * counts lines, and m_canMatchSplitDelimiter tells subclasses whether a batch separator may be
 * recognized. ReadFragment consumes a bracketed, quoted or commented span into the buffer.
 * OnStatementParsed empties the buffer and raises BatchParsed, and scriptSplitter_BatchParsed can
 * serve as the handler that collects non-empty batches into m_statements.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SelsaRen.Common.Db
{
    /// <summary>
    /// Represents base Sql batch parser.
    /// </summary>
    public abstract class BaseSqlBatchParser
    {
        #region Fields
        protected readonly StringBuilder m_sb = new StringBuilder();
        protected bool m_canMatchSplitDelimiter;
        protected int m_currentLine;

        protected List<SqlStatement> m_statements = new List<SqlStatement>();

        /// <summary>
        /// Each entry pairs a context with its start and end tokens. ReadFragment uses only the end
        /// token, so a "--" comment runs up to and including its newline.
        /// </summary>
        protected static readonly LexicalState[] s_states =
        {
            new LexicalState(LexicalContext.Brackets, "[", "]"),
            new LexicalState(LexicalContext.DoubleQuotedString, "\"", "\""),
            new LexicalState(LexicalContext.MultilineComment, "/*", "*/"),
            new LexicalState(LexicalContext.SingleLineComment, "--", "\n"),
            new LexicalState(LexicalContext.SingleQuotedString, "'", "'")
        };
        #endregion Fields

        #region Events

        public event EventHandler<BaseBatchParsedEventArgs> BatchParsed;

        #endregion Events
        #region Methods
        public void Parse(string sqlScript)
        {
            Parse(new StringReader(sqlScript));
        }

        public abstract void Parse(TextReader reader);

        protected abstract int Read();

        protected virtual void Init()
        {
            m_currentLine = 1;
            m_sb.Length = 0;
            m_canMatchSplitDelimiter = true;
        }

        protected void OnStatementParsed(int line, string script)
        {
            m_sb.Length = 0;

            BatchParsed?.Invoke(
                this,
                new BaseBatchParsedEventArgs(
                    line,
                    script));
        }

        /// <summary>
        /// Reads until the end token of the given context is matched or input runs out. The start
        /// token is not read here, and a context with no entry reads nothing.
        /// </summary>
        protected void ReadFragment(LexicalContext context)
        {
            foreach (var state in s_states)
            {
                if (state.Context == context)
                {
                    int charsMatched = 0;

                    int n;
                    while ((n = Read()) > -1)
                    {
                        var c = (char)n;
                        m_sb.Append(c);

                        // Newlines inside strings and comments still advance the line count, so
                        // later batch line numbers stay correct.
                        if (c == '\n')
                            m_currentLine++;

                        if (c == state.EndToken[charsMatched])
                        {
                            charsMatched++;
                        }
                        else
                        {
                            charsMatched = state.EndToken[0] == c ? 1 : 0;
                        }

                        if (charsMatched == state.EndToken.Length)
                        {
                            // Only the end of a comment re-enables separator matching; closing a
                            // string or bracket leaves the flag unchanged.
                            if (
                                context == LexicalContext.MultilineComment ||
                                context == LexicalContext.SingleLineComment)
                            {
                                m_canMatchSplitDelimiter = true;
                            }

                            return;
                        }
                    }

                    // Input ended inside the fragment, so the buffer keeps the unterminated text.
                    return;
                }
            }
        }

        protected void scriptSplitter_BatchParsed(object sender, BaseBatchParsedEventArgs e)
        {
            // Null or empty batches are skipped, so only real text is stored with its starting
            // line.
            if (!string.IsNullOrEmpty(e.BatchText))
                m_statements.Add(new SqlStatement(e.Line, e.BatchText));
        }

        #endregion Methods
    }
}
