/*
 * Scans a piece of T-SQL text from left to right and reports the kind of statement set by the last
 * keyword it recognizes. GetLastStatementType moves a CharReader cursor along the text. It hands
 * off to helpers that step over comments, quoted or bracketed names and words, and each helper
 * moves the shared reader position before the main loop advances one more character. Words found
 * in the case-insensitive Statements table are merged into the running result by
 * GetCurrentStatement, so two-word forms such as CREATE TABLE become one value. Text inside
 * comments, quotes and brackets never reaches the keyword table.
 */
using System.Collections.Generic;

namespace SelsaRen.Common.AutocompleteUI
{
    // ReSharper disable UnusedMember.Local

    internal class SimpleLexicalHelper
    {
        /// <summary>
        /// Determine type of last statement in the specified document part.
        /// </summary>
        internal static StatementType GetLastStatementType(string data)
        {
            CharReader reader = new CharReader(data);
            StatementType type = StatementType.None;

            // Empty input never enters the loop, so the result is None.
            while (!reader.IsEndOfFile)
            {
                // PeekChar indexes the string without a bounds check, so it is only called while
                // IsEndOfFile is false.
                char c = reader.PeekChar();
                switch (c)
                {
                    // A '/' that is not followed by '*' makes the comment handler consume just
                    // that '/'.
                    case '/':
                        ProcessMultilineComment(reader);
                        break;

                    case '-':
                        ProcessLineComment(reader);
                        break;

                    case '\'':
                        ProcessIdentifier(reader, '\'');
                        break;

                    case '"':
                        ProcessIdentifier(reader, '"');
                        break;

                    // An identifier opened by '[' closes at ']', so that character is passed as
                    // the closer.
                    case '[':
                        ProcessIdentifier(reader, ']');
                        break;

                    case '.':
                    default:
                        // Only a letter, '_' or '#' can start a word, so '.', digits and '@' fall
                        // through to the single-character skip below.
                        if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c == '_') || (c == '#'))
                        {
                            // Unknown words return None and leave the type alone. In "DECLARE @t
                            // TABLE" the word "t" does not break the pair, and TABLE turns Declare
                            // into DeclareTable.
                            StatementType keywordStatementType = ProcessKeyWord(reader, data);
                            if (keywordStatementType != StatementType.None)
                                type = GetCurrentStatement(type, keywordStatementType);
                            // ProcessKeyWord has already stopped on the first non-word character,
                            // so skipping here would lose that character.
                            continue;
                        }
                        break;
                }

                // This always advances one character after a helper, so the character right after
                // a closing quote or comment end is never examined; a keyword continues above at
                // the character after it.
                reader.SkipChar();
            }

            return type;
        }

        /// <summary>
        /// Merges the type found so far with the type of the newest keyword. For "ALTER APPLICATION
        /// ROLE" the steps are Alter, then AlterApplicationRole from APPLICATION, and ROLE keeps
        /// AlterApplicationRole through the rule below. A plain "ALTER ROLE" gives AlterRole.
        /// </summary>
        private static StatementType GetCurrentStatement(StatementType lastStatementType, StatementType currentStatementType)
        {
            if (lastStatementType == StatementType.Create && currentStatementType == StatementType.Procedure)
                return StatementType.CreateProcedure;

            if (lastStatementType == StatementType.Declare && currentStatementType == StatementType.Table)
                return StatementType.DeclareTable;

            if (lastStatementType == StatementType.Select && currentStatementType == StatementType.Top)
                return StatementType.SelectTop;

            if (lastStatementType == StatementType.Alter && currentStatementType == StatementType.Role)
                return StatementType.AlterRole;

            if (lastStatementType == StatementType.AlterApplicationRole && currentStatementType == StatementType.Role)
                return StatementType.AlterApplicationRole;

            // REVOKE EXECUTE stays Revoke instead of being replaced by Execute.
            if (lastStatementType == StatementType.Revoke && currentStatementType == StatementType.Execute)
                return StatementType.Revoke;

            // TABLE after CREATE or ALTER makes the combined type. After anything else, for
            // example Other from "TRUNCATE TABLE" or None, the earlier type is kept.
            if (currentStatementType == StatementType.Table)
            {
                switch (lastStatementType)
                {
                    case StatementType.Create:
                        return StatementType.CreateTable;

                    case StatementType.Alter:
                        return StatementType.AlterTable;

                    default:
                        if (currentStatementType == StatementType.Table)
                            return lastStatementType;
                        else
                            return currentStatementType;
                }
            }

            // In every other case the newest keyword wins, so "CREATE ... SELECT" ends as Select.
            return currentStatementType;
        }

        private static void ProcessMultilineComment(CharReader reader)
        {
            int depthCounter = 0;
            while (!reader.IsEndOfFile)
            {
                char c = reader.PeekChar();
                switch (c)
                {
                    // A '*' that is not followed by '/' is consumed as ordinary comment text.
                    case '*':
                        reader.SkipChar();
                        if (!reader.IsEndOfFile && reader.PeekChar() == '/')
                        {
                            reader.SkipChar();
                            depthCounter--;
                            if (depthCounter == 0)
                                return;
                        }
                        break;

                    // A '/' without '*' ends the scan only at depth zero, which can only happen on
                    // the first character.
                    case '/':
                        reader.SkipChar();
                        if (!reader.IsEndOfFile && reader.PeekChar() == '*')
                        {
                            depthCounter++;
                            reader.SkipChar();
                        }
                        else if (depthCounter == 0)
                            return;
                        break;

                    default:
                        reader.SkipChar();
                        break;
                }
            }
        }

        /// <summary>
        /// Entered with the reader on a '-'. Only "--" starts a comment that runs to the end of the
        /// line; a single '-' is consumed and the method returns.
        /// </summary>
        private static void ProcessLineComment(CharReader reader)
        {
            if (reader.IsEndOfFile)
                return;

            if (reader.PeekChar() != '-')
                return;

            reader.SkipChar();

            if (reader.IsEndOfFile)
                return;

            if (reader.PeekChar() != '-')
                return;

            reader.SkipChar();

            while (!reader.IsEndOfFile)
            {
                char c = reader.PeekChar();
                if (c == '\n' || c == '\r')
                {
                    // The newline is left for the caller's SkipChar; for "\r\n" the '\n' is then
                    // ignored by the main loop.
                    return;
                }

                reader.SkipChar();
            }
        }

        /// <summary>
        /// Entered with the reader on the opening quote or '['. A doubled closer counts as an
        /// escaped character, so in 'it''s' the inner '' is skipped and the scan stops just past
        /// the final quote. Unterminated text runs to the end of input.
        /// </summary>
        private static void ProcessIdentifier(CharReader reader, char endCharacter)
        {
            if (reader.IsEndOfFile)
                return;

            reader.SkipChar();
            while (!reader.IsEndOfFile)
            {
                if (reader.PeekChar() == endCharacter)
                {
                    reader.SkipChar();
                    if (!reader.IsEndOfFile && reader.PeekChar() == endCharacter)
                        reader.SkipChar();
                    else
                        return;
                }
                else
                    reader.SkipChar();
            }
        }

        /// <summary>
        /// Reads from the current word-start character through all following letters, digits, '_',
        /// '#', '@' and '$'. The word is looked up ignoring case, so "select" gives Select, while
        /// "select1" is unknown and gives None.
        /// </summary>
        private static StatementType ProcessKeyWord(CharReader reader, string data)
        {
            int start = reader.CurrentPosition;
            while (!reader.IsEndOfFile)
            {
                char c = reader.PeekChar();
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') ||
                    (c == '_') || c == '#' || c == '@' || c == '$')
                    reader.SkipChar();
                else
                    break;
            }

            // The length is the number of characters consumed. It is at least one, because the
            // caller only calls this on a word-start character.
            string keyword = data.Substring(start, reader.CurrentPosition - start);
            StatementType result;
            if (!Statements.TryGetValue(keyword, out result))
                result = StatementType.None;

            return result;
        }


        /// <summary>
        /// A forward-only cursor over the string. Each SkipChar moves it by exactly one character.
        /// </summary>
        private class CharReader
        {
            private readonly string m_data;
            private readonly int m_dataLength;
            private int m_currentPosition;

            internal CharReader(string data)
            {
                this.m_data = data;
                // A null string throws here when Length is read.
                this.m_dataLength = data.Length;
                this.m_currentPosition = 0;
            }

            internal bool IsEndOfFile
            {
                get
                {
                    return this.CurrentPosition >= this.m_dataLength;
                }
            }

            internal int CurrentPosition
            {
                get
                {
                    return this.m_currentPosition;
                }
            }

            internal void SkipChar()
            {
                this.m_currentPosition++;
            }

            internal char PeekChar()
            {
                return this.m_data[this.CurrentPosition];
            }
        }

        /// <summary>
        /// Built on the first read of Statements and reused on every later read.
        /// </summary>
        private static Dictionary<string, StatementType> s_statements;
        private static Dictionary<string, StatementType> Statements
        {
            get
            {
                if (s_statements == null)
                {
                    // OrdinalIgnoreCase lets any casing match. Add throws for a word that is
                    // already present, even one that differs only in case, so a new word must not
                    // repeat one in this list or in s_statementBeginWords.
                    s_statements = new Dictionary<string, StatementType>(System.StringComparer.OrdinalIgnoreCase);
                    s_statements.Add("EXEC", StatementType.Execute);
                    s_statements.Add("EXECUTE", StatementType.Execute);
                    s_statements.Add("CREATE", StatementType.Create);
                    s_statements.Add("ALTER", StatementType.Alter);
                    s_statements.Add("APPLICATION", StatementType.AlterApplicationRole);
                    s_statements.Add("TABLE", StatementType.Table);
                    s_statements.Add("PROCEDURE", StatementType.Procedure);
                    s_statements.Add("PROC", StatementType.Procedure);
                    s_statements.Add("ROLE", StatementType.Role);
                    s_statements.Add("DECLARE", StatementType.Declare);
                    s_statements.Add("SELECT", StatementType.Select);
                    s_statements.Add("TOP", StatementType.Top);
                    s_statements.Add("SEARCH", StatementType.CreateSearchPropertyList);
                    s_statements.Add("REVOKE", StatementType.Revoke);

                    // Each begin word maps to Other, which replaces any earlier type when it is
                    // read as the newest keyword.
                    foreach (string word in s_statementBeginWords)
                        s_statements.Add(word, StatementType.Other);
                }

                return s_statements;
            }
        }

        /// <summary>
        /// As a static readonly field, this is set when the class is initialized, before the
        /// Statements getter can run, so the loop that reads it sees the full list.
        /// </summary>
        private static readonly string[] s_statementBeginWords = 
            new string[] {"BACKUP", "BEGIN", "BREAK", "BULK",  "CASE", "CHECKPOINT", "CLOSE", "COMMIT", "CONTINUE", "DBCC", "DEALLOCATE",  "DELETE", "DENY", "DROP",
                          "END", "FETCH", "GET", "GO", "GOTO", "goto_label", "GRANT", "IF", "INSERT", "KILL", "MERGE", "MOVE", "OPEN", "PRINT", "RAISERROR", "READTEXT",
                          "RECEIVE", "RECONFIGURE", "RESTORE", "RETURN", "REVERT", "ROLLBACK", "SAVE", "SEND", "SET", "SETUSER", "SHUTDOWN", "TRUNCATE", "UPDATE", "UPDATETEXT", "USE", "WAITFOR", "WHILE", "WITH", "WRITETEXT", "FUNCTION", "SYNONYM", "TYPE", "VIEW" };
    }
}
