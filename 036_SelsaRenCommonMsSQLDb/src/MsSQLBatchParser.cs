/*
 * Splits T-SQL text into batches at GO lines and raises the base parser's statement event for each
 * batch. Parse pulls characters through ReadFragment, which appends each one to the shared buffer
 * m_sb and reports a GO match, end of input, a lexical state start or nothing. A GO match or end
 * of input goes to ReadSqlStatement, which reads out the rest of the line and emits the buffered
 * batch. State starts go to the ReadFragment(LexicalContext) overload. GO counts only after a
 * newline with nothing but whitespace before it on that line, which m_canMatchSplitDelimiter
 * tracks.
 */
using System;
using System.IO;
using SelsaRen.Common.Db;

namespace SelsaRen.Common.MsSQL.Db
{
    class MsSQLBatchParser : BaseSqlBatchParser
    {
        private TextReader m_reader;

        /// <summary>
        /// The finally block closes and drops the reader even when a SqlBatchParsingException
        /// escapes, so a caller's reader cannot be used after Parse.
        /// </summary>
        public override void Parse(TextReader reader)
        {
            m_reader = reader;
            try
            {
                LexicalContext context = LexicalContext.None;
                Init();
                while (context != LexicalContext.EndOfFile)
                {
                    context = ReadFragment();
                    switch (context)
                    {
                        case LexicalContext.Batch:
                            ReadSqlStatement(true);
                            break;

                        case LexicalContext.EndOfFile:
                            // The reader is already exhausted here, so this flushes the buffered
                            // tail as the last batch.
                            ReadSqlStatement(false);
                            break;

                        case LexicalContext.None: 
                            break;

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

        protected override int Read() => m_reader.Read();

        public static SqlStatement[] SplitScriptByGo(string script)
        {
            // A fresh parser per call means no buffer, line count or collected statements carry
            // over between scripts.
            var splitter = new MsSQLBatchParser();
            splitter.BatchParsed += splitter.scriptSplitter_BatchParsed;
            splitter.Parse(script);
            return splitter.m_statements.ToArray();
        }

        /// <summary>
        /// Called with the character ReadFragment has just appended. After a 'g' it consumes and
        /// appends a following 'o', so on success the buffer ends in the two letters that
        /// ReadSqlStatement strips. For "go\n" the peeked newline is neither a letter nor a digit,
        /// so the result is true and the newline is left unread. For "GOTO" the result is false and
        /// "GO" stays in the buffer as plain text.
        /// </summary>
        private bool HasGoAtPosition(char currentChar)
        {
            // look for g
            if (currentChar == 'g' || currentChar == 'G')
            {
                // read next character
                int ch = this.m_reader.Peek();
                if (ch < 0)
                    return false;
                char ch2 = (char)ch;

                // look for o
                if (ch2 == 'o' || ch2 == 'O')
                {
                    m_reader.Read(); // consume character
                    m_sb.Append(ch2);

                    ch = this.m_reader.Peek();
                    if (ch < 0) 
                        return true;

                    ch2 = (char)ch;
                    // if this is not a blank then we are probably not dealing with GO keyword
                    if (Char.IsLetter(ch2))
                        return false;

                    // Spaces are consumed without being appended, which keeps GO as the last two
                    // buffered characters; other whitespace such as a tab is left for
                    // ReadSqlStatement.
                    while (ch2 == ' ')
                    {
                        m_reader.Read(); // consume character
                        ch = this.m_reader.Peek();
                        if (ch < 0) 
                            return true;
                        ch2 = (char)ch;
                    }

                    ch = this.m_reader.Peek();
                    if (ch < 0) 
                        return true;

                    // a number after blanks is not treated as GO
                    if (!Char.IsDigit(ch2))
                        return true;
                }
            }

            return false;
        }

        private LexicalContext ReadFragment()
        {
            // get character
            int ichar = m_reader.Read();
            if (ichar < 0)
                return LexicalContext.EndOfFile;

            char currentChar = (char)ichar;

            m_sb.Append(currentChar);

            if (currentChar == '\n')
            {
                // if we encounter new line,
                // increment line-counter and get ready
                // to match each "split delimiter"
                m_currentLine++;
                m_canMatchSplitDelimiter = true;
            }
            else
            {
                // if we are ready for split
                // test this position against
                // current split delimiter matcher
                if (m_canMatchSplitDelimiter && HasGoAtPosition(currentChar))
                {
                    return LexicalContext.Batch;
                }
                else
                {
                    // if we are not ready to match
                    // split delimiter - do not perform
                    // matching
                    m_canMatchSplitDelimiter = m_canMatchSplitDelimiter 
                        && Char.IsWhiteSpace(currentChar);
                }

                // start matching state delimiters against
                // current position
                foreach (LexicalState state in s_states)
                {
                    // start match if we found state starter
                    if (state.StartToken[0] == currentChar)
                    {
                        // Later token characters are peeked and consumed one at a time and stay in
                        // the buffer. At the first mismatch the search over s_states ends and None
                        // is returned without trying the remaining states.
                        bool matched = true;
                        for (int i = 1; i < state.StartToken.Length; i++)
                        {
                            ichar = m_reader.Peek();
                            if (ichar > -1)
                            {
                                char ch = (char)ichar;
                                if (state.StartToken[i] != ch)
                                {
                                    matched = false;
                                    break;
                                }

                                // if matching succeded - add token
                                // characters to output
                                m_reader.Read();
                                m_sb.Append(ch);
                            }
                        }

                        if (!matched)
                            break;

                        // return if we actually matched context
                        return state.Context;
                    }
                }
            }
            return LexicalContext.None;
        }

        /// <summary>
        /// Reads out the rest of the GO line (nothing at end of input), then drops any trailing GO
        /// from the buffer and emits what is left.
        /// </summary>
        private void ReadSqlStatement(bool removeGoAtTheEnd)
        {
            // read current line to the end
            bool inComment = true;
            // inComment stays true until a "--" pair has been read, and while it is true any
            // non-whitespace character throws. So "GO -- done" passes, but "GO x" raises
            // SqlBatchParsingException with the current line.
            bool linereaded = false;
            // The zero start value keeps a lone first '-' from completing a pair.
            char previousChar = (char)0;
            int startIndex = m_sb.Length;
            while (!linereaded)
            {
                // get character
                int ichar = m_reader.Read();
                if (ichar < 0)
                    break;

                char currentChar = (char)ichar;
                m_sb.Append(currentChar);

                switch (currentChar)
                {
                    case '\n':
                        m_currentLine++;
                        m_canMatchSplitDelimiter = true;
                        linereaded = true;
                        break;

                    case '-':
                        if (inComment && previousChar == '-')
                        {
                            inComment = false;
                        }
                        break;

                    default:
                        if (!Char.IsWhiteSpace(currentChar))
                        {
                            if (inComment)
                            {
                                throw new SqlBatchParsingException(
                                    "Incorrect syntax was detected while parsing GO command.",
                                    m_currentLine);
                            }
                        }
                        break;
                }

                previousChar = currentChar;
            }

            // remove single-line comment or whitespace from sb
            if (m_sb.Length > startIndex)
            {
                m_sb.Length = startIndex;
            }

            // Example: the buffer "SELECT 1\ngo" becomes "SELECT 1\n"; the test ignores case and
            // looks only at the last two characters.
            if (removeGoAtTheEnd && m_sb.Length > 1)
            {
                char n2 = m_sb[m_sb.Length - 2];
                char n1 = m_sb[m_sb.Length - 1];
                if (n2 == 'g' || n2 == 'G')
                {
                    if (n1 == 'o' || n1 == 'O')
                    {
                        m_sb.Length -= 2;
                    }
                }
            }

            // output or leave batch
            if (m_sb.Length > 0)
            {
                // The line passed on is m_currentLine after the GO line's newline has already been
                // counted.
                base.OnStatementParsed(m_currentLine, m_sb.ToString());
            }
        }
    }
}
