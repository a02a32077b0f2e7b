namespace SelsaRen.Common.Dependency.Helpers
{
    internal class SimpleLexerHerlper
    {
        private class CharReader
        {
            private readonly string data;
            private readonly int dataLength;

            internal CharReader(string data)
            {
                this.data = data;
                this.dataLength = data.Length;
                CurrentPosition = 0;
            }

            internal int CurrentPosition { get; private set; }

            internal bool IsEOF
            {
                get { return CurrentPosition >= dataLength; }
            }

            internal char PeekChar()
            {
                return data[CurrentPosition];
            }

            internal void SkipChar()
            {
                CurrentPosition++;
            }
        }

        private enum KeyWordType { keyword, create, sp_executesql }

        /// <summary>
        /// Returns the offset of the first CREATE keyword outside comments, strings and quoted
        /// identifiers, or -1. A string literal directly after sp_executesql is searched
        /// recursively, and a hit is mapped back to an offset in data.
        /// </summary>
        internal static int GetCreatePosition(string data)
        {
            CharReader reader = new CharReader(data);
            int beginString = -1;
            bool lastLexIsExecute = false;
            while (!reader.IsEOF)
            {
                char ch = reader.PeekChar();
                switch (ch)
                {
                    case '/':
                        ProcessMultyLineComment(reader);
                        break;
                    case '-':
                        ProcessLineComment(reader);
                        break;
                    case '[':
                        lastLexIsExecute = false;
                        ProcessIdentifier(reader, ']');
                        break;
                    case '\'':
                        beginString = reader.CurrentPosition;
                        ProcessIdentifier(reader, '\'');
                        int endString = reader.CurrentPosition;
                        if (lastLexIsExecute)
                        {
                            // The start is just after the opening quote and the length leaves out
                            // the closing quote. Doubled quotes stay doubled inside the searched
                            // text.
                            int pos = GetCreatePosition(data.Substring(beginString + 1, endString - (beginString + 1) - 1));
                            if (pos >= 0)
                            {
                                return pos + (beginString + 1);
                            }
                        }
                        lastLexIsExecute = false;
                        break;
                    case '"':
                        lastLexIsExecute = false;
                        ProcessIdentifier(reader, '"');
                        break;
                    case '_':
                    case '#':
                    default:
                        if ((ch >= 'a' && ch <= 'z')
                            || (ch >= 'A' && ch <= 'Z')
                            || ch == '_' || ch == '#')
                        {
                            lastLexIsExecute = false;
                            KeyWordType keywordType = ProcessKeyWord(reader, data);
                            if (keywordType == KeyWordType.create)
                            {
                                // The reader has just passed "create", so subtracting its 6
                                // letters gives the keyword start.
                                return reader.CurrentPosition - 6;
                            }
                            if (keywordType == KeyWordType.sp_executesql)
                            {
                                lastLexIsExecute = true;
                            }
                        }
                        break;
                }
                // Each process method leaves the reader on the char after its token, and this skip
                // moves one further. That char is never examined, so a token right after another
                // can be missed.
                reader.SkipChar();
            }
            return -1;
        }

        /// <summary>
        /// Skips from the opening char past the matching closing char. A doubled closing char is an
        /// escape and does not end the token.
        /// </summary>
        private static void ProcessIdentifier(CharReader reader, char endChar)
        {
            if (!reader.IsEOF)
            {
                reader.SkipChar();
                while (!reader.IsEOF)
                {
                    if (reader.PeekChar() == endChar)
                    {
                        reader.SkipChar();
                        if (!reader.IsEOF && reader.PeekChar() == endChar)
                        {
                            reader.SkipChar();
                        }
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        reader.SkipChar();
                    }
                }
            }
        }

        /// <summary>
        /// Reads a word of letters, digits, _, #, @ and $, and classifies it by case-insensitive
        /// compare.
        /// </summary>
        private static KeyWordType ProcessKeyWord(CharReader reader, string data)
        {
            int beginWord = reader.CurrentPosition;
            while (!reader.IsEOF)
            {
                char ch = reader.PeekChar();
                if ((ch < 'a' || ch > 'z')
                    && (ch < 'A' || ch > 'Z')
                    && (ch < '0' || ch > '9')
                    && ch != '_' && ch != '#' && ch != '@' && ch != '$')
                {
                    break;
                }
                reader.SkipChar();
            }
            string keyword = data.Substring(beginWord, reader.CurrentPosition - beginWord);
            if (StringHelper.CaseInsensitiveCompareString(keyword, "create") == 0)
            {
                return KeyWordType.create;
            }
            if (StringHelper.CaseInsensitiveCompareString(keyword, "sp_executesql") == 0)
            {
                return KeyWordType.sp_executesql;
            }
            return KeyWordType.keyword;
        }


        /// <summary>
        /// A single '-' is not a comment and consumes nothing.
        /// </summary>
        private static void ProcessLineComment(CharReader reader)
        {
            if (reader.IsEOF)
            {
                return;
            }
            if (reader.PeekChar() != '-')
            {
                return;
            }
            reader.SkipChar();
            if (reader.IsEOF)
            {
                return;
            }
            if (reader.PeekChar() != '-')
            {
                return;
            }
            reader.SkipChar();
            while (!reader.IsEOF)
            {
                char ch = reader.PeekChar();
                if (ch == '\n' || ch == '\r')
                {
                    reader.SkipChar();
                    return;
                }
                reader.SkipChar();
            }
        }

        private static void ProcessMultyLineComment(CharReader reader)
        {
            //we assume that this method isn't called on EOF and PeekChar is '/'
            int counter = 0;
            while (!reader.IsEOF)
            {
                char ch = reader.PeekChar();
                if (ch == '*')
                {
                    reader.SkipChar();
                    if (reader.PeekChar() != '/')
                    {
                        continue;
                    }
                    counter--;
                    reader.SkipChar();
                    if (counter == 0)
                    {
                        return;
                    }
                }
                else if (ch == '/')
                {
                    reader.SkipChar();
                    if (reader.PeekChar() != '*')
                    {
                        continue;
                    }
                    counter++;
                    reader.SkipChar();
                }
                else
                {
                    reader.SkipChar();
                }
            }
        }
    }
}
