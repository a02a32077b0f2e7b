using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace SelsaRen.Common.Db
{
    class SqlBatchParsedEventArgs : EventArgs
    {
        readonly string m_batchText;
        readonly int m_line;
        internal SqlBatchParsedEventArgs(int line, string s)
        {
            m_line = line;
            m_batchText = s;
        }
        public string BatchText
        {
            get { return m_batchText; }
        }
        public int Line
        {
            get { return m_line; }
        }

    }
    class SqlBatchParser
    {
        readonly StringBuilder m_sb = new StringBuilder();
        List<SqlStatement> m_statements = new List<SqlStatement>();

        struct LexicalState
        {
            public readonly LexicalContext Context;
            public readonly string EndToken;            
            public readonly string StartToken;
            
            public LexicalState(LexicalContext c, string start, string end)
            {
                Context = c;
                StartToken = start;
                EndToken = end;
                
            }
        }
        enum LexicalContext
        {
            None,
            SingleLineComment,
            MultilineComment,
            GoCommand,
            DoubleQuotedString,
            SingleQuotedString,
            Brackets,
            EndOfDocument
        }

        int m_currentLine;
        bool m_canMatchGo;

        static readonly LexicalState[] states = new LexicalState[] {
            new LexicalState(LexicalContext.Brackets, "[", "]"),
            new LexicalState(LexicalContext.DoubleQuotedString, "\"", "\""),
            new LexicalState(LexicalContext.MultilineComment, "/*", "*/"),
            new LexicalState(LexicalContext.SingleLineComment, "--", "\n"),
            new LexicalState(LexicalContext.SingleQuotedString, "\'", "\'"),
        };

        TextReader m_reader;

        public event EventHandler<SqlBatchParsedEventArgs> BatchParsed;

        public static SqlStatement[] SplitScriptByGo(string script)
        {
            SqlBatchParser splitter = new SqlBatchParser();
            splitter.BatchParsed += splitter.scriptSplitter_BatchParsed;
            splitter.Parse(script);
            return splitter.m_statements.ToArray();
        }

        /// <summary>
        /// Empty batches, such as two consecutive GO lines, produce no statement.
        /// </summary>
        void scriptSplitter_BatchParsed(object sender, SqlBatchParsedEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.BatchText))
            {
                m_statements.Add(new SqlStatement(e.Line, e.BatchText));
            }
        }

        public void Parse(string sqlScript)
        {
            Parse(new StringReader(sqlScript));
        }
        public void Parse(TextReader reader)
        {
            m_reader = reader;

            // The finally block closes the reader on success and on a parsing exception, including
            // a reader the caller passed in. The field is then cleared so a later call cannot
            // reuse it.
            try
            {
                LexicalContext context = LexicalContext.None;

                Init();
                while (context != LexicalContext.EndOfDocument)
                {
                    context = ReadFragment();

                    switch (context)
                    {
                        case LexicalContext.GoCommand:
                            ReadSqlStatement(true);
                            break;
                        // At the end of input, ReadSqlStatement reads nothing more. It only
                        // flushes whatever text is still buffered as the last batch, without
                        // stripping a trailing GO.
                        case LexicalContext.EndOfDocument:
                            ReadSqlStatement(false);
                            break;
                        // An ordinary character is already in the buffer, so the loop just moves
                        // on.
                        case LexicalContext.None:
                            continue;
                        default:
                            ReadFragment(context);
                            break;
                    }
                }

            }
            finally
            {
                m_reader.Close();
                m_reader = null;
            }
        }

        /// <summary>
        /// Called after 'g' has been read and buffered. An 'o' that follows is consumed and
        /// buffered as well. The match fails if a letter follows (as in "GOTO"), or if spaces and
        /// then a digit follow (as in "GO 5"). In both cases the 'o' stays consumed and part of the
        /// batch text. Spaces after GO are read but not buffered.
        /// </summary>
        bool HasGoAtPosition(char currentChar)
        {
            if (currentChar == 'g' || currentChar == 'G')
            {
                int i = m_reader.Peek();
                if (i < 0)
                {
                    return false;
                }
                char c = (char)i;
                if (c == 'o' || c == 'O')
                {
                    m_reader.Read();
                    m_sb.Append(c);
                    i = m_reader.Peek();
                    if (i < 0)
                    {
                        return true; // matched. at the end of document
                    }
                    c = (char)i;
                    if (char.IsLetter(c))
                    {
                        return false; // not matched
                    }
                    // skip any empty characters
                    while (c == ' ')
                    {
                        m_reader.Read();
                        i = m_reader.Peek();
                        if (i < 0)
                        {
                            return true; // matched. at the end of document
                        }
                        c = (char)i;
                    }
                    i = m_reader.Peek();
                    if (i < 0)
                    {
                        return true; // matched. at the end of document.
                    }
                    // A digit after GO and spaces is treated as not a batch separator.
                    if (!char.IsDigit(c))
                    {
                        return true; // matched
                    }
                }

            }
            return false;
        }

        /// <summary>
        /// Resets the state so the same instance can parse another script.
        /// </summary>
        void Init()
        {
            m_currentLine = 1;
            m_canMatchGo = true;
            m_sb.Length = 0;
        }

        void OnStatementParsed(int line, string script)
        {
            // The buffer is cleared before handlers run, so the next batch starts empty whether or
            // not anyone is subscribed.
            m_sb.Length = 0;
            if (BatchParsed != null)
            {
                SqlBatchParsedEventArgs e = new SqlBatchParsedEventArgs(line, script);
                BatchParsed(this, e);
            }
        }

        LexicalContext ReadFragment()
        {
            int i = m_reader.Read();
            if (i < 0)
            {
                return LexicalContext.EndOfDocument;
            }
            char c = (char)i;
            m_sb.Append(c);
            if (c == '\n')
            {
                m_currentLine++;
                m_canMatchGo = true;
            }
            else    // not new line
            {
                // GO is recognised only when nothing but whitespace precedes it on the line, or
                // right after a comment closes.
                if (m_canMatchGo)
                {
                    if (HasGoAtPosition(c))
                    {
                        return LexicalContext.GoCommand;
                    }
                }
                m_canMatchGo = m_canMatchGo && char.IsWhiteSpace(c);
                // The first state whose start character matches decides. The loop breaks even when
                // the longer token fails, so "-x" or "/x" stays plain text. The start characters
                // in the states table must therefore stay distinct.
                foreach (LexicalState s in states)
                {
                    if (s.StartToken[0] == c)
                    {
                        bool matched = true;
                        for (int pos = 1; pos < s.StartToken.Length; pos++)
                        {
                            i = m_reader.Peek();
                            if (i <= -1) continue;
                            char nextChar = (char)i;
                            if (s.StartToken[pos] != nextChar)
                            {
                                matched = false;
                                break;
                            }
                            m_reader.Read();
                            m_sb.Append(nextChar);
                        }
                        if (matched)
                        {
                            return s.Context;
                        }
                        break;
                    }
                }
            }
            return LexicalContext.None;
        }

        /// <summary>
        /// Consumes text up to and including the end token of the given context. Quotes, brackets
        /// and comments are therefore copied into the batch verbatim, and a "GO" inside them never
        /// splits. Unterminated input simply runs to the end of the document.
        /// </summary>
        void ReadFragment(LexicalContext context)
        {
            foreach (LexicalState s in states)
            {
                if (s.Context == context)
                {
                    int p = 0;
                    int i;
                    while ((i = m_reader.Read()) > -1)
                    {
                        char c = (char)i;
                        m_sb.Append(c);
                        if (c == '\n')
                        {
                            m_currentLine++;
                        }
                        if (c == s.EndToken[p])
                        {
                            p++;
                        }
                        else
                        {
                            p = s.EndToken[0] == c ? 1 : 0;
                        }
                        if (p == s.EndToken.Length)
                        {
                            if (context == LexicalContext.MultilineComment || context == LexicalContext.SingleLineComment)
                            {
                                m_canMatchGo = true;
                            }
                            return;
                        }

                    }
                    return;

                }
            }
        }

        /// <summary>
        /// Reads the rest of the GO line. Only whitespace or a "--" comment may follow GO; anything
        /// else raises a parsing exception with the current line.
        /// </summary>
        void ReadSqlStatement(bool removeGoAtTheEnd)
        {
            bool firstToken = true;
            bool done = false;
            char prevChar = '\0';
            int initialPosition = m_sb.Length;

            while (!done)
            {
                int i = m_reader.Read();
                if (i < 0) break;
                char c = (char)i;
                m_sb.Append(c);

                switch (c)
                {
                    case '\n':
                        m_currentLine++;
                        m_canMatchGo = true;
                        done = true;
                        break;
                    case '-':
                        // Two dashes start a comment, after which any text on the line is
                        // accepted.
                        if (firstToken && prevChar == '-')
                        {
                            firstToken = false;
                        }
                        break;
                    default:
                        if (!char.IsWhiteSpace(c))
                        {
                            if (firstToken)
                            {
                                throw new SqlBatchParsingException("Incorrect syntax was detected while parsing GO command.",
                                  m_currentLine);
                            }

                        }
                        break;
                }
                prevChar = c;
            }
            // trim possible unneeded whitespace
            if (m_sb.Length > initialPosition)
            {
                m_sb.Length = initialPosition;
            }
            // Removes the "go" that ReadFragment and HasGoAtPosition appended. The length check
            // guards the two-character lookback.
            if (removeGoAtTheEnd && m_sb.Length > 1)
            {
                char c2 = m_sb[m_sb.Length - 2];
                char c1 = m_sb[m_sb.Length - 1];
                if (c2 == 'g' || c2 == 'G')
                {
                    if (c1 == 'o' || c1 == 'O')
                    {
                        m_sb.Length = m_sb.Length - 2;
                    }
                }
            }
            if (m_sb.Length > 0)
            {
                // The line is counted after the newline ending the GO line has been read. So for
                // "SELECT 1\nGO\n" the batch is reported with line 3.
                OnStatementParsed(m_currentLine, m_sb.ToString());
            }
        }
    }
    public class SqlBatchParsingException : Exception
    {
        private int m_lineNumber;

        public SqlBatchParsingException(string msg, int lineNumber)
            : base(msg)
        {
            m_lineNumber = lineNumber;
        }

        public int LineNumber
        {
            get { return m_lineNumber; }
        }
    }
}
