using System;
using System.Collections.Generic;

namespace SelsaRen.Common.AutocompleteUI
{
    /// <summary>
    /// Finds the kind of the last SQL statement started in a text, skipping quoted text, bracketed
    /// names and comments so that words inside them are not taken as keywords.
    /// </summary>
    internal class SimpleLexerHelper
    {
        /// <summary>
        /// Words that start a statement with no special completion. Each maps to
        /// StatementType.Other, which ends any CREATE, ALTER, DECLARE or SELECT context already
        /// begun.
        /// </summary>
        private static readonly string[] statementBeginWords =
            new[]
                {
                    "BACKUP", "BEGIN", "BREAK", "BULK" , "CASE", "CHECKPOINT", "CLOSE", "COMMIT", "CONTINUE",
                    "DBCC", "DEALLOCATE", "DELETE", "DENY", "DROP", "END", "FETCH", "GET", "GO", "GOTO",
                    "goto_label", "GRANT", "IF", "INSERT", "KILL", "MERGE", "MOVE", "OPEN", "PRINT",
                    "RAISERROR", "READTEXT", "RECEIVE", "RECONFIGURE", "RESTORE", "RETURN", "REVERT",
                    "REVOKE", "ROLLBACK", "SAVE", "SEND", "SET", "SETUSER", "SHUTDOWN", "TRUNCATE",
                    "UPDATE", "UPDATETEXT", "USE", "WAITFOR", "WHILE", "WITH", "WRITETEXT",
                    "FUNCTION", "SYNONYM", "TYPE", "VIEW"
                };

        private static Dictionary<string, StatementType> statements;

        private static Dictionary<string, StatementType> Statements
        {
            get
            {
                // Built on first use. Keys compare without regard to case, so "select" and
                // "SELECT" match the same entry.
                if (statements == null)
                {
                    statements = new Dictionary<string, StatementType>(StringComparer.OrdinalIgnoreCase)
                                     {
                                         {"EXEC", StatementType.Execute},
                                         {"EXECUTE", StatementType.Execute},
                                         {"CREATE", StatementType.Create},
                                         {"ALTER", StatementType.Alter},
                                         {"TABLE", StatementType.Table},
                                         {"PROCEDURE", StatementType.Procedure},
                                         {"PROC", StatementType.Procedure},
                                         {"DECLARE", StatementType.Declare},
                                         {"SELECT", StatementType.Select},
                                         {"TOP", StatementType.Top}
                                     };
                    
                    // Add throws on a duplicate key, so no word here may repeat another word in
                    // this list or a key added above.
                    foreach (string word in statementBeginWords)
                    {
                        statements.Add(word, StatementType.Other);
                    }
                }
                return statements;
            }
        }
        
        internal static StatementType GetLastStatementType(string data)
        {
            var reader = new CharReader(data);
            var lastStatementType = StatementType.None;
            while (!reader.IsEOF)
            {
                char peekChar = reader.PeekChar();
                switch (peekChar)
                {
                    // Single quotes delimit string literals and double quotes delimit quoted
                    // names. Both are skipped whole, so words inside them are never matched.
                    case '\'':
                        ProcessIdentifier(reader, '\'');
                        break;
                    case '"':
                        ProcessIdentifier(reader, '"');
                        break;
                    case '/':
                        ProcessMultiLineComment(reader);
                        break;
                    case '-':
                        ProcessLineComment(reader);
                        break;
                    case '[':
                        ProcessIdentifier(reader, ']');
                        break;
                    case '.':
                        break;
                    default:
                        // A word may start only with a letter, '_' or '#'. Digits, '@' and '$' are
                        // allowed only after the first character.
                        if ((peekChar >= 'a' && peekChar <= 'z') || (peekChar >= 'A' && peekChar <= 'Z') || (peekChar == '_' || peekChar == '#'))
                        {
                            StatementType statementType = ProcessKeyWord(reader, data);
                            if (statementType != StatementType.None)
                            {
                                lastStatementType = GetCurrentStatement(lastStatementType, statementType);
                            }
                        }
                        break;
                }

                // Every branch ends here, so the reader always moves forward and the loop ends
                // even on input that starts no construct.
                reader.SkipChar();
            }
            return lastStatementType;
        }

        /// <summary>
        /// Joins a keyword with the one before it. For example, CREATE followed by PROC gives
        /// CreateProcedure. Any other keyword replaces the state.
        /// </summary>
        private static StatementType GetCurrentStatement(StatementType lastStatementType, StatementType currentStatementType)
        {
            if (lastStatementType == StatementType.Create && currentStatementType == StatementType.Procedure)
            {
                return StatementType.CreateProcedure;
            }
            
            if (lastStatementType == StatementType.Declare && currentStatementType == StatementType.Table)
            {
                return StatementType.DeclareTable;
            }
            
            if (lastStatementType == StatementType.Select && currentStatementType == StatementType.Top)
            {
                return StatementType.SelectTop;
            }

            if (currentStatementType == StatementType.Table)
            {
                switch (lastStatementType)
                {
                    case StatementType.Create:
                        return StatementType.CreateTable;
                    case StatementType.Alter:
                        return StatementType.AlterTable;
                }
            }

            return currentStatementType;
        }

        private static void ProcessMultiLineComment(CharReader reader)
        {
            int commentCount = 0;
            while (!reader.IsEOF)
            {
                char peekChar = reader.PeekChar();
                switch (peekChar)
                {
                    case '*':
                        reader.SkipChar();
                        if (!reader.IsEOF && reader.PeekChar() == '/')
                        {
                            reader.SkipChar();
                            commentCount--;
                            if (commentCount == 0)
                            {
                                return;
                            }
                        }
                        break;
                    case '/':
                        reader.SkipChar();
                        if (!reader.IsEOF && reader.PeekChar() == '*')
                        {
                            commentCount++;
                            reader.SkipChar();
                        }
                        break;
                    default:
                        reader.SkipChar();
                        break;
                }
            }
        }

        /// <summary>
        /// Needs two dashes to start a comment. A single '-' is left as an ordinary character. The
        /// comment ends at the first '\r' or '\n', which is consumed too.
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
                char peekChar = reader.PeekChar();
                if (peekChar == '\n' || peekChar == '\r')
                {
                    reader.SkipChar();
                    break;
                }
                reader.SkipChar();;
            }
        }

        /// <summary>
        /// Skips the opening delimiter, then reads up to endChar. A doubled endChar stands for one
        /// literal character and does not close the text. For example, 'it''s' is read as one
        /// literal. Unclosed text runs to the end of the input.
        /// </summary>
        private static void ProcessIdentifier(CharReader reader, char endChar)
        {
            if (reader.IsEOF)
            {
                return;
            }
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
                        return;
                    }
                }
                else
                {
                    reader.SkipChar();
                }
            }
        }

        /// <summary>
        /// Reads the longest run of word characters from the current position and returns its type,
        /// or None if the word is not in the table.
        /// </summary>
        private static StatementType ProcessKeyWord(CharReader reader, string data)
        {
            int startPos = reader.CurrentPosition;;
            while (!reader.IsEOF)
            {
                char c = reader.PeekChar();
                if ((c < 'a' || c > 'z') && (c < 'A' || c > 'Z') && (c < '0' || c > '9') && c != '_' && c != '#' && c != '@' && c != '$')
                {
                    break;
                }
                reader.SkipChar();
            }
            string keyWord = data.Substring(startPos, reader.CurrentPosition - startPos);
            StatementType result;
            if (!Statements.TryGetValue(keyWord, out result))
            {
                result = StatementType.None;
            }
            return result;
        }

        /// <summary>
        /// Forward-only cursor over the text. PeekChar must only be called when IsEOF is false.
        /// </summary>
        private class CharReader
        {
            private int currentPosition;
            private readonly string data;
            private readonly int dataLength;

            internal CharReader(string data)
            {
                this.data = data;
                this.dataLength = data.Length;
                this.currentPosition = 0;
            }

            internal bool IsEOF
            {
                get
                {
                    return CurrentPosition >= dataLength;
                }
            }

            internal int CurrentPosition
            {
                get
                {
                    return currentPosition;
                }
            }

            internal void SkipChar()
            {
                currentPosition++;
            }

            internal char PeekChar()
            {
                return data[CurrentPosition];
            }
        }
    }
}
