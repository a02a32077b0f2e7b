/*
 * Finds the character index of the first AS keyword in T-SQL text, ignoring any AS inside
 * comments, bracketed or double-quoted identifiers and string literals. GetAsPosition walks the
 * text with a CharReader and hands each construct to a helper that moves the shared reader past
 * it. A word read as SpExecuteSql arms a flag. A string literal met while the flag is set is
 * scanned recursively, so an AS inside dynamic SQL is reported as a position in the outer text; -1
 * means none was found.
 */
namespace SelsaRen.Common.Documenter.Helpers
{
    internal class SimpleLexerHelper
    {
        /// <summary>
        /// Only AS and SpExecuteSql, compared without regard to case, get their own values; every
        /// other word is Keyword.
        /// </summary>
        private enum KeyWordType
        {
            Keyword,
            As,
            SpExecuteSql
        }

        /// <summary>
        /// PeekChar does no bounds check, so callers test IsEof before each peek.
        /// </summary>
        private class CharReader
        {
            private readonly string data;
            private readonly int dataLength;

            internal CharReader(string data)
            {
                this.data = data;
                dataLength = data.Length;
            }

            internal int CurrentPosition { get; private set; }

            internal bool IsEof => CurrentPosition >= dataLength;

            internal char PeekChar()
            {
                return data[CurrentPosition];
            }

            internal void SkipChar()
            {
                CurrentPosition++;
            }
        }

        /// <summary>
        /// The SpExecuteSql flag survives comments and characters that start no word, such as
        /// spaces; any identifier, word or string literal clears it.
        /// </summary>
        internal static int GetAsPosition(string data)
        {
            var reader = new CharReader(data);
            bool isSpExecuteSql = false;
            while (!reader.IsEof)
            {
                char c = reader.PeekChar();

                switch (c)
                {
                    case '/':
                        // Called for any '/', even one not followed by '*'. That helper moves past
                        // the lone '/' or the whole comment, so the loop continues from there.
                        ProcessMultyLineComment(reader);
                        continue;
                    case '-':
                        // The helper moves past a single '-' or the whole comment, so the loop
                        // continues from there.
                        ProcessLineComment(reader);
                        continue;
                    case '[':
                        isSpExecuteSql = false;
                        ProcessIdentifier(reader, ']');
                        break;
                    case '\'':
                        // begin is the opening quote, and end lands just past the closing one.
                        // Example: an 8-character literal at index 10 gives end 18, so its
                        // contents start at 11 and are 6 characters long.
                        int begin = reader.CurrentPosition;
                        ProcessIdentifier(reader, '\'');
                        int end = reader.CurrentPosition;
                        if (isSpExecuteSql)
                        {
                            int pos = GetAsPosition(data.Substring(begin + 1, end - begin - 2));
                            if (pos >= 0)
                            {
                                // The inner call returns an index into the literal's contents, so
                                // begin + 1 is added to map it back into the full text.
                                return pos + begin + 1;
                            }
                        }
                        isSpExecuteSql = false;
                        break;

                    case '"':
                        isSpExecuteSql = false;
                        ProcessIdentifier(reader, '"');
                        break;
                    default:
                        if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c == '_') || (c == '#'))
                        {
                            isSpExecuteSql = false;
                            switch (ProcessKeyWord(reader, data))
                            {
                                // Returns the index of the A. Example: in "CREATE VIEW v AS SELECT
                                // 1" the reader stops at 16, just after AS, and 16 - 2 gives 14.
                                case KeyWordType.As: return reader.CurrentPosition - 2;

                                case KeyWordType.SpExecuteSql: isSpExecuteSql = true; break;
                            }

                            // The reader already sits on the first character after the word;
                            // continue makes the loop examine that character, which may open a
                            // comment or a string, instead of skipping it.
                            continue;
                        }

                        break;
                }

                reader.SkipChar();
            }

            return -1;
        }

        /// <summary>
        /// Skips the opening delimiter and reads up to the closing one. A doubled delimiter, as in
        /// 'it''s', stands for the character itself and does not end the run. If no closing
        /// delimiter follows, the reader stops at end of text.
        /// </summary>
        private static void ProcessIdentifier(CharReader reader, char endChar)
        {
            if (reader.IsEof) return;
            reader.SkipChar();
            while (!reader.IsEof)
            {
                if (reader.PeekChar() == endChar)
                {
                    reader.SkipChar();
                    if (!reader.IsEof && reader.PeekChar() == endChar)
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

        /// <summary>
        /// Reads the longest run of letters, digits, _, #, @ and $ and compares the whole run, so a
        /// word such as ASSET is not taken for AS.
        /// </summary>
        private static KeyWordType ProcessKeyWord(CharReader reader, string data)
        {
            int pos = reader.CurrentPosition;
            while (!reader.IsEof)
            {
                char c = reader.PeekChar();
                if (!// skip to the first not az, AZ, 0 - 9, _, #, @, $
                    ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9')
                    || (c == '_' || c == '#' || c == '@' || c == '$')))
                {
                    break;
                }
                reader.SkipChar();
            }

            var keyWord = data.Substring(pos, reader.CurrentPosition - pos);
            if (StringHelper.CaseInsensitiveCompareString(keyWord, "as") == 0) return KeyWordType.As;
            if (StringHelper.CaseInsensitiveCompareString(keyWord, "SpExecuteSql") == 0) return KeyWordType.SpExecuteSql;

            return KeyWordType.Keyword;
        }

        /// <summary>
        /// A single '-' is consumed alone. After two dashes, the comment is consumed up to and
        /// including the first CR or LF; with CRLF, the LF is left for the caller's loop.
        /// </summary>
        private static void ProcessLineComment(CharReader reader)
        {
            if (reader.IsEof) return;
            if (reader.PeekChar() != '-') return;
            reader.SkipChar();
            if (reader.IsEof) return;
            if (reader.PeekChar() != '-') return;
            reader.SkipChar();
            while (!reader.IsEof)
            {
                char c = reader.PeekChar();
                if (c == '\n' || c == '\r')
                {
                    reader.SkipChar();
                    break;
                }
                reader.SkipChar();
            }
        }

        /// <summary>
        /// Process the multi line comment
        /// </summary>
        /// <param name="reader"></param>
        private static void ProcessMultyLineComment(CharReader reader)
        {
            int level = 0;
            while (!reader.IsEof)
            {
                char c = reader.PeekChar();
                switch (c)
                {
                    case '*':
                        {
                            reader.SkipChar();
                            // The end of text is checked before PeekChar is called.
                            if (!reader.IsEof && reader.PeekChar() == '/')
                            {
                                reader.SkipChar();
                                level--;
                                if (level == 0) return;
                            }
                            continue;
                        }

                    case '/':
                        {
                            reader.SkipChar();
                            if (!reader.IsEof && reader.PeekChar() == '*')
                            {
                                level++;
                                reader.SkipChar();
                            }
                            else if (level == 0)
                            {
                                // A '/' that starts no comment while none is open ends the call
                                // with only that character consumed.
                                return;
                            }
                            continue;
                        }
                }

                reader.SkipChar();
            }
        }
    }
}
