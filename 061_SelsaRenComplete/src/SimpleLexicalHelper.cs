/*
 * Scans a T-SQL text and reports the kind of its last recognised statement as a StatementType.
 * GetLastStatementType walks the text once with a CharReader cursor. It hands comments, bracketed
 * names and quoted strings to helpers that move the cursor past them, and looks up each word in a
 * case-insensitive keyword table. GetCurrentStatement folds each known word into the running
 * result, merging pairs such as CREATE then TABLE into one type. Unknown words leave the result
 * untouched.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Complete
{
    internal class SimpleLexicalHelper
    {
        /// <summary>
        /// A forward-only cursor over the input string. One instance is shared by every helper, and
        /// each helper advances it in place.
        /// </summary>
        private class CharReader
        {
            private readonly string m_data;
            private readonly int m_dataLength;
            private int m_currentPosition;

            /// <summary>
            /// data must not be null, since its Length is read here.
            /// </summary>
            internal CharReader(string data)
            {
                this.m_data = data;
                this.m_dataLength = data.Length;
                this.m_currentPosition = 0;
            }

            /// <summary>
            /// Uses &gt;= rather than == because the main loop can step one past the end, for
            /// example after an unterminated quoted string that ran to the last character.
            /// </summary>
            internal bool IsEndOfFile => this.CurrentPosition >= this.m_dataLength;

            internal int CurrentPosition => this.m_currentPosition;

            internal void SkipChar()
            {
                this.m_currentPosition++;
            }

            /// <summary>
            /// Only the string indexer guards the position, so reading at the end throws
            /// IndexOutOfRangeException. Every caller tests IsEndOfFile first.
            /// </summary>
            internal char PeekChar()
            {
                return this.m_data[this.CurrentPosition];
            }
        }

        /// <summary>
        /// Each of these words maps to StatementType.Other. Because GetCurrentStatement returns the
        /// new type in that case, any of them replaces whatever type came before.
        /// </summary>
        private static readonly string[] s_statementBeginWords = new string[]
        {
            "BACKUP",
            "BEGIN",
            "BREAK",
            "BULK",
            "CASE",
            "CHECKPOINT",
            "CLOSE",
            "COMMIT",
            "CONTINUE",
            "DBCC",
            "DEALLOCATE",
            "DELETE",
            "DENY",
            "DROP",
            "END",
            "FETCH",
            "GET",
            "GO",
            "GOTO",
            "goto_label",
            "GRANT",
            "IF",
            "INSERT",
            "KILL",
            "MERGE",
            "MOVE",
            "OPEN",
            "PRINT",
            "RAISERROR",
            "READTEXT",
            "RECEIVE",
            "RECONFIGURE",
            "RESTORE",
            "RETURN",
            "REVERT",
            "ROLLBACK",
            "SAVE",
            "SEND",
            "SET",
            "SETUSER",
            "SHUTDOWN",
            "TRUNCATE",
            "UPDATE",
            "UPDATETEXT",
            "USE",
            "WAITFOR",
            "WHILE",
            "WITH",
            "WRITETEXT",
            "FUNCTION",
            "SYNONYM",
            "TYPE",
            "VIEW"
        };

        private static Dictionary<string, StatementType> s_statements;

        /// <summary>
        /// Built on first access and then cached in s_statements. Lookups ignore case, so select
        /// and SELECT match. Add throws ArgumentException on a duplicate key, so a word must not
        /// appear both here and in s_statementBeginWords, or twice in either.
        /// </summary>
        private static Dictionary<string, StatementType> Statements
        {
            get
            {
                if (s_statements == null)
                {
                    s_statements = new Dictionary<string, StatementType>(StringComparer.OrdinalIgnoreCase);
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

                    foreach (var statementBeginWord in s_statementBeginWords)
                    {
                        s_statements.Add(statementBeginWord, StatementType.Other);
                    }
                }

                return s_statements;
            }
        }

        internal static StatementType GetLastStatementType(string data)
        {
            CharReader reader = new CharReader(data);
            // None remains the result for empty input, or for input without any known keyword.
            StatementType lastStatementType = StatementType.None;

            while (!reader.IsEndOfFile)
            {
                char currentChar = reader.PeekChar();

                switch (currentChar)
                {
                    case '/':
                        ProcessMultilineComment(reader);
                        break;
                    case '-':
                        ProcessLineComment(reader);
                        break;
                    case '[':
                        ProcessIdentifier(reader, ']');
                        break;
                    case '\'':
                        ProcessIdentifier(reader, '\'');
                        break;
                    case '"':
                        ProcessIdentifier(reader, '\"');
                        break;
                    default:
                    {
                        // Only a letter, underscore or hash starts a word. A digit or '@' falls
                        // through and is skipped one character at a time, so in @t the '@' is
                        // dropped and t is then read as a word.
                        if ((currentChar >= 'a' && currentChar <= 'z') ||
                            (currentChar >= 'A' && currentChar <= 'Z') ||
                            currentChar == '_' || currentChar == '#')
                        {
                            StatementType currentStatementType = ProcessKeyWord(reader, data);
                            // Unknown words return None and are ignored, so an earlier keyword can
                            // still pair with a later one. In DECLARE @t TABLE, t is dropped and
                            // TABLE meets Declare, giving DeclareTable.
                            if (currentStatementType != StatementType.None)
                            {
                                lastStatementType = GetCurrentStatement(lastStatementType, currentStatementType);
                            }

                            // The reader already rests on the character after the word.
                            continue;
                        }

                        break;
                    }
                }

                // Every other pass advances at least this one character, and a word pass advances
                // past the word, so the loop always ends. The character after a closed token is
                // skipped as well.
                reader.SkipChar();
            }

            return lastStatementType;
        }

        /// <summary>
        /// Combines the previous keyword type with the new one. The listed pairs collapse to a
        /// compound type, a TABLE after any other type keeps the previous type, and every remaining
        /// case returns the new type. Example: CREATE PROC gives Create then Procedure, which
        /// becomes CreateProcedure, and a later SELECT replaces that with Select.
        /// </summary>
        private static StatementType GetCurrentStatement(StatementType lastStatementType,
            StatementType currentStatementType)
        {
            if (lastStatementType == StatementType.Create && currentStatementType == StatementType.Procedure)
            {
                return StatementType.CreateProcedure;
            }
            else if (lastStatementType == StatementType.Declare && currentStatementType == StatementType.Table)
            {
                return StatementType.DeclareTable;
            }
            else if (lastStatementType == StatementType.Select && currentStatementType == StatementType.Top)
            {
                return StatementType.SelectTop;
            }
            else if (lastStatementType == StatementType.Alter && currentStatementType == StatementType.Role)
            {
                return StatementType.AlterRole;
            }
            else if (lastStatementType == StatementType.AlterApplicationRole &&
                     currentStatementType == StatementType.Role)
            {
                return StatementType.AlterApplicationRole;
            }
            else if (lastStatementType == StatementType.Revoke && currentStatementType == StatementType.Execute)
            {
                return StatementType.Revoke;
            }
            else if (currentStatementType == StatementType.Table)
            {
                switch (lastStatementType)
                {
                    case StatementType.Create:
                        return StatementType.CreateTable;
                    case StatementType.Alter:
                        return StatementType.AlterTable;
                    // A TABLE after any type other than Create, Alter or Declare keeps the
                    // previous type. So DROP TABLE stays Other, and a TABLE with no earlier
                    // keyword stays None.
                    default:
                        if (currentStatementType == StatementType.Table)
                        {
                            return lastStatementType;
                        }
                        else
                        {
                            return currentStatementType;
                        }
                }
            }

            return currentStatementType;
        }

        private static void ProcessMultilineComment(CharReader reader)
        {
            var nesting = 0;
            while (!reader.IsEndOfFile)
            {
                char currentCharacter = reader.PeekChar();
                switch (currentCharacter)
                {
                    case '*':
                        reader.SkipChar();
                        if (!reader.IsEndOfFile && reader.PeekChar() == '/')
                        {
                            reader.SkipChar();
                            nesting--;
                            if (nesting == 0)
                            {
                                return;
                            }
                        }

                        break;
                    case '/':
                        reader.SkipChar();
                        if (!reader.IsEndOfFile && reader.PeekChar() == '*')
                        {
                            nesting++;
                            reader.SkipChar();
                        }
                        else if (nesting == 0)
                        {
                            return;
                        }

                        break;
                    default:
                        reader.SkipChar();
                        break;
                }
            }
        }

        /// <summary>
        /// Requires two dashes. It stops on the first CR or LF, which the main loop's skip consumes;
        /// for "\r\n" the '\n' is then ignored by the main loop.
        /// </summary>
        private static void ProcessLineComment(CharReader reader)
        {
            if (reader.IsEndOfFile)
            {
                return;
            }

            if (reader.PeekChar() != '-')
            {
                return;
            }

            reader.SkipChar();

            if (reader.IsEndOfFile)
            {
                return;
            }

            if (reader.PeekChar() != '-')
            {
                return;
            }

            reader.SkipChar();

            while (!reader.IsEndOfFile)
            {
                char c = reader.PeekChar();
                if (c == '\n' || c == '\r')
                {
                    break;
                }

                reader.SkipChar();
            }
        }

        /// <summary>
        /// Skips a token opened by the current character and closed by endCharacter. A doubled end
        /// character counts as an escape, so 'it''s' or [a]]b] is read as one token. It stops on
        /// the character after the closing one, or at the end of the text when the token is
        /// unterminated.
        /// </summary>
        private static void ProcessIdentifier(CharReader reader, char endCharacter)
        {
            if (reader.IsEndOfFile)
            {
                return;
            }

            reader.SkipChar();

            while (!reader.IsEndOfFile)
            {
                if (reader.PeekChar() == endCharacter)
                {
                    reader.SkipChar();
                    if (reader.IsEndOfFile)
                    {
                        break;
                    }
                    else
                    {
                        if (reader.PeekChar() == endCharacter)
                        {
                            reader.SkipChar();
                            continue;
                        }
                        else
                        {
                            break;
                        }
                    }
                }

                reader.SkipChar();
            }
        }

        /// <summary>
        /// Reads from the current position while characters are letters, digits, '_', '#', '@' or
        /// '$', so tbl_1 or #temp are taken whole. The resulting text is then looked up in
        /// Statements.
        /// </summary>
        private static StatementType ProcessKeyWord(CharReader reader, string data)
        {
            var startChar = reader.CurrentPosition;
            while (!reader.IsEndOfFile)
            {
                char c = reader.PeekChar();
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '_' ||
                    c == '#' || c == '@' || c == '$')
                {
                    reader.SkipChar();
                    continue;
                }

                break;
            }

            var statement = data.Substring(startChar, reader.CurrentPosition - startChar);

            if (!Statements.TryGetValue(statement, out var statementType))
            {
                statementType = StatementType.None;
            }

            return statementType;
        }
    }
}
