/*
 * Reads SQL declarations token by token from a BaseTerminalEnumerator to build autocomplete
 * variable models. TryParseVariableType returns one of two things: a Variable with a type string,
 * or a TableVariable whose columns come from TryReadTableType and TryReadColumnDefinition.
 * TryReadSqlType builds each type string from a name (TryReadSqlTypeName, which falls back to
 * TryReadObjectName) plus an optional bracketed suffix. Each method that reads ahead opens a
 * recovery point and closes it with exactly one commit or rollback; a rollback returns the
 * enumerator to where that point was opened. SkipWhiteSpacesAndComments is the shared step that
 * moves past whitespace and comment tokens before each test.
 */
using System;
using System.Globalization;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using Location = SelsaRen.Common.Formatting.SyntaxHighlighting.Location;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers
{
    internal static class ScriptAnalyzeHelper
    {
        #region Fields

        /// <summary>
        /// Cached set behind FirstKeywordIntoStatement; it stays null until the property is first
        /// read.
        /// </summary>
        private static BitSet s_firstKeywordIntoStatement;

        #endregion

        #region Properties

        /// <summary>
        /// Set of symbol indices at which TryReadTableType stops scanning a table definition. It is
        /// filled on the first read, and later reads return the same instance.
        /// </summary>
        public static BitSet FirstKeywordIntoStatement
        {
            get
            {
                if (s_firstKeywordIntoStatement == null)
                {
                    s_firstKeywordIntoStatement = new BitSet();
                    s_firstKeywordIntoStatement.SetBit(792);
                    s_firstKeywordIntoStatement.SetBit(464);
                    s_firstKeywordIntoStatement.SetBit(1549);
                    s_firstKeywordIntoStatement.SetBit(1368);
                    s_firstKeywordIntoStatement.SetBit(1372);
                    s_firstKeywordIntoStatement.SetBit(1233);
                    s_firstKeywordIntoStatement.SetBit(1387);
                    s_firstKeywordIntoStatement.SetBit(894);
                    s_firstKeywordIntoStatement.SetBit(1224);
                    s_firstKeywordIntoStatement.SetBit(1603);
                    s_firstKeywordIntoStatement.SetBit(1545);
                    s_firstKeywordIntoStatement.SetBit(543);
                    s_firstKeywordIntoStatement.SetBit(1167);
                    s_firstKeywordIntoStatement.SetBit(796);
                    s_firstKeywordIntoStatement.SetBit(1284);
                    s_firstKeywordIntoStatement.SetBit(560);
                    s_firstKeywordIntoStatement.SetBit(234);
                    s_firstKeywordIntoStatement.SetBit(1316);
                    s_firstKeywordIntoStatement.SetBit(1292);
                    s_firstKeywordIntoStatement.SetBit(316);
                    s_firstKeywordIntoStatement.SetBit(1094);
                    s_firstKeywordIntoStatement.SetBit(303);
                    s_firstKeywordIntoStatement.SetBit(542);
                    s_firstKeywordIntoStatement.SetBit(722);
                    s_firstKeywordIntoStatement.SetBit(293);
                    s_firstKeywordIntoStatement.SetBit(222);
                    s_firstKeywordIntoStatement.SetBit(1273);
                    s_firstKeywordIntoStatement.SetBit(693);
                    s_firstKeywordIntoStatement.SetBit(695);
                    s_firstKeywordIntoStatement.SetBit(1283);
                    s_firstKeywordIntoStatement.SetBit(257);
                    s_firstKeywordIntoStatement.SetBit(861);
                    s_firstKeywordIntoStatement.SetBit(1543);
                    s_firstKeywordIntoStatement.SetBit(557);
                    s_firstKeywordIntoStatement.SetBit(986);
                    s_firstKeywordIntoStatement.SetBit(1594);
                    s_firstKeywordIntoStatement.SetBit(794);
                    s_firstKeywordIntoStatement.SetBit(793);
                    s_firstKeywordIntoStatement.SetBit(247);
                    s_firstKeywordIntoStatement.SetBit(338);
                    s_firstKeywordIntoStatement.SetBit(1204);
                    s_firstKeywordIntoStatement.SetBit(1281);
                    s_firstKeywordIntoStatement.SetBit(834);
                    s_firstKeywordIntoStatement.SetBit(1592);
                    s_firstKeywordIntoStatement.SetBit(265);
                    s_firstKeywordIntoStatement.SetBit(353);
                    s_firstKeywordIntoStatement.SetBit(82);
                    s_firstKeywordIntoStatement.SetBit(1094);
                    s_firstKeywordIntoStatement.SetBit(303);
                    s_firstKeywordIntoStatement.SetBit(669);
                    s_firstKeywordIntoStatement.SetBit(577);
                    s_firstKeywordIntoStatement.SetBit(1344);

                    s_firstKeywordIntoStatement.SetBit(1231);
                    s_firstKeywordIntoStatement.SetBit(789);
                    s_firstKeywordIntoStatement.SetBit(1013);
                    s_firstKeywordIntoStatement.SetBit(677);
                    s_firstKeywordIntoStatement.SetBit(1583);
                    s_firstKeywordIntoStatement.SetBit(1514);
                    s_firstKeywordIntoStatement.SetBit(51);
                    s_firstKeywordIntoStatement.SetBit(588);
                    s_firstKeywordIntoStatement.SetBit(1341);
                }

                return s_firstKeywordIntoStatement;
            }
        }

        #endregion

        #region  Methods

        /// <summary>
        /// The token that is current on entry is stepped over unread, and then whitespace and
        /// comments are skipped. Token 1470 (commented TABLE) yields a TableVariable filled from
        /// the bracketed column list. Anything else yields a Variable whose Type is the SQL type
        /// that was read, or the unknown-type resource text when none can be read. The recovery
        /// point is committed on both paths, so the enumerator stays after whatever was consumed.
        /// </summary>
        internal static Types.Variable TryParseVariableType(string variable,
            Location location, BaseTerminalEnumerator terminalEnumerator)
        {
            terminalEnumerator.AddRecoveryPoint();

            terminalEnumerator.MoveNext();
            SkipWhiteSpacesAndComments(terminalEnumerator);

            // The optional AS token is consumed here, so declarations with and without it reach
            // the same TABLE and type checks.
            if (terminalEnumerator.Current.Symbol.Index == 156) // AS
            {
                terminalEnumerator.MoveNext();
                SkipWhiteSpacesAndComments(terminalEnumerator);
            }

            if (terminalEnumerator.Current.Symbol.Index == 1470) // TABLE
            {
                terminalEnumerator.MoveNext();
                SkipWhiteSpacesAndComments(terminalEnumerator);

                var tableVariable = new TableVariable(variable, location);
                // On return the enumerator sits past the table's closing bracket or the stopping
                // token. The enclosing point is committed however many columns were read.
                TryReadTableType(tableVariable, terminalEnumerator);
                terminalEnumerator.CommitToRecoveryPoint();
                return tableVariable;
            }

            var variableItem = new Variable(variable, location);
            var sqlType = TryReadSqlType(terminalEnumerator);
            if (sqlType != null)
            {
                variableItem.Type = sqlType;
            }
            else
            {
                variableItem.Type = AutocompleteResource.COLUMN_UNKNOWN_TYPE;
            }

            terminalEnumerator.CommitToRecoveryPoint();
            return variableItem;
        }

        /// <summary>
        /// Walks a bracketed column list that starts at an open bracket (token 16), counting
        /// bracket depth. A column definition is read right after the opening bracket and after
        /// each comma at depth 1. Scanning ends in any of four cases: the depth returns to 0, a
        /// token in FirstKeywordIntoStatement is met, token index 0 is reached, or MoveNext fails.
        /// If Current is not an open bracket, nothing is consumed.
        /// </summary>
        private static void TryReadTableType(TableVariable tableVariable,
            BaseTerminalEnumerator terminalEnumerator)
        {
            terminalEnumerator.AddRecoveryPoint();

            if (terminalEnumerator.Current.Symbol.Index == 16) // TK_OPENBRACKET
            {
                terminalEnumerator.MoveNext();

                // Starts at 1 to count the open bracket that was just stepped over.
                int brackets = 1;
                bool readColumns = true;
                bool turnOfLoop = true;
                string lastAddedColumn = string.Empty;
                while (terminalEnumerator.Current.Symbol.Index != 0 && turnOfLoop)
                {
                    if (readColumns)
                    {
                        // After this call Current is the first token the definition reader did not
                        // consume, and the switch below classifies that token before the next
                        // MoveNext.
                        TryReadColumnDefinition(tableVariable, terminalEnumerator,
                            out lastAddedColumn);
                        readColumns = false;
                    }

                    switch (terminalEnumerator.Current.Symbol.Index)
                    {
                        case 16: // TK_OPENBRACKET
                            brackets++;
                            break;
                        case 17: // TK_CLOSEBRACKET
                            brackets--;
                            // The MoveNext at the bottom still runs after this, so the loop ends
                            // with the enumerator just past the closing bracket.
                            if (brackets == 0)
                            {
                                turnOfLoop = false;
                            }
                            break;
                        case 830: // TK_Identity
                            // Marks the most recently read column. If the last definition added no
                            // column, lastAddedColumn is empty, Find returns null and nothing is marked.
                            var identityColumn = tableVariable.Columns.Find(x => x.Name == lastAddedColumn);
                            if (identityColumn != null)
                            {
                                identityColumn.IsIdentity = true;
                            }
                            break;
                        case 20: // TK_COMMA
                            // Only a comma at the outermost depth separates columns; a comma
                            // inside a nested bracket pair is at depth 2 or more and is ignored.
                            if (brackets == 1)
                            {
                                readColumns = true;
                            }
                            break;
                        // Indices 18 and 19 get no handling of their own and go through the same
                        // stop-set test as every other token.
                        case 18:
                        case 19:
                        default:
                            // Set intersection test for into statement
                            if (FirstKeywordIntoStatement.GetBit(terminalEnumerator.Current.Symbol.Index))
                            {
                                turnOfLoop = false;
                            }
                            break;
                    }
                    // Running out of tokens ends the scan even if the depth never returned to 0;
                    // the recovery point is still committed below.
                    if (!terminalEnumerator.MoveNext())
                    {
                        break;
                    }
                }
            }

            terminalEnumerator.CommitToRecoveryPoint();
        }

        /// <summary>
        /// Reads one column definition as an identifier followed by an optional SQL type and
        /// appends it to tableVariable.Columns. lastAddedCol receives the name as soon as the
        /// identifier is read. It stays empty when token 283 (commented CONSTRAINT), 1165 or 1535
        /// starts the entry, or when no identifier is found. In those cases the rollback restores
        /// the position from before the skipped whitespace, and TryReadTableType's loop walks that
        /// entry's tokens itself.
        /// </summary>
        private static void TryReadColumnDefinition(TableVariable tableVariable,
            BaseTerminalEnumerator terminalEnumerator, out string lastAddedCol)
        {
            terminalEnumerator.AddRecoveryPoint();

            bool parsingErrors = false;
            lastAddedCol = string.Empty;

            SkipWhiteSpacesAndComments(terminalEnumerator);
            switch (terminalEnumerator.Current.Symbol.Index)
            {
                case 283: // TK_CONSTRAINT
                case 1165:
                case 1535:
                    break;
                default:
                    string columnName = TryReadIdentifier(terminalEnumerator);
                    if (columnName != null)
                    {
                        lastAddedCol = columnName;
                        string columnType =
                            TryReadSqlType(terminalEnumerator) ?? AutocompleteResource.COLUMN_UNKNOWN_TYPE;
                        tableVariable.Columns.Add(new TableVariableColumn(columnName, columnType));
                        // Setting parsingErrors to true here is what makes the method commit. It
                        // stays false, and the enumerator rolls back, whenever no column was
                        // added.
                        parsingErrors = true;
                    }
                    break;
            }

            if (parsingErrors)
            {
                terminalEnumerator.CommitToRecoveryPoint();
            }
            else
            {
                terminalEnumerator.RollbackToRecoveryPoint();
            }
        }

        /// <summary>
        /// Returns the type name followed by any bracketed suffix, or null when no name can be
        /// read; the suffix is only tried after a name. If the name reads as "decimal" and the
        /// suffix as "(10, 2)", the result is "decimal(10, 2)", with the whitespace between them
        /// dropped.
        /// </summary>
        internal static string TryReadSqlType(BaseTerminalEnumerator terminalEnumerator)
        {
            string buffer = TryReadSqlTypeName(terminalEnumerator);

            if (buffer != null)
            {
                string typePrecision = TryReadSqlTypePrecision(terminalEnumerator);
                if (typePrecision != null)
                {
                    buffer += typePrecision;
                }
            }

            return buffer;
        }

        /// <summary>
        /// Reads an optional bracketed suffix and returns it rebuilt as text; when no open bracket
        /// follows the skipped whitespace, it rolls back to its start and returns the empty string.
        /// Inside the bracket three forms are handled: index 335 or 586 with an optional object
        /// name, one or two index-863 numbers, and the word max in any letter case. Once an open
        /// bracket is found the outer point is committed even if no form matches; the bracket then
        /// stays consumed and the empty string is returned.
        /// </summary>
        private static string TryReadSqlTypePrecision(BaseTerminalEnumerator terminalEnumerator)
        {
            string buffer = string.Empty;

            terminalEnumerator.AddRecoveryPoint();
            SkipWhiteSpacesAndComments(terminalEnumerator);

            if (terminalEnumerator.Current.Symbol.Index == 16) // TK_OPENBRACKET
            {
                terminalEnumerator.MoveNext();
                SkipWhiteSpacesAndComments(terminalEnumerator);

                switch (terminalEnumerator.Current.Symbol.Index)
                {
                    case 335:
                    case 586:
                        // The grammar symbol's name is used rather than the token text, so the
                        // result is upper case however the word was typed.
                        buffer = string.Format(CultureInfo.InvariantCulture, "({0}", terminalEnumerator.Current.Symbol.Name.ToUpperInvariant());

                        terminalEnumerator.MoveNext();
                        string secondBuffer = TryReadObjectName(terminalEnumerator);
                        if (secondBuffer != null)
                        {
                            // With a following name the suffix becomes "(NAME name)" with one
                            // space between them; without one the bracket is closed directly.
                            buffer = string.Format(CultureInfo.InvariantCulture, "{0} {1})", buffer, secondBuffer);
                        }
                        else
                        {
                            buffer += ")";
                        }

                        // The closing bracket is consumed only if it is present; the suffix text
                        // already ends with ")" either way.
                        ProcessCloseBracket(terminalEnumerator);
                        break;
                    case 863: // TK_REALNUM
                        // Trace for (10, 2): buffer becomes "(10", then "(10," at the comma, then
                        // "(10, 2)" from the format below, and ProcessCloseBracket consumes the
                        // closing bracket.
                        buffer = "(" + terminalEnumerator.Current.Text;

                        terminalEnumerator.MoveNext();
                        // This inner point lets the lookahead after the first number be undone
                        // without losing the number already consumed.
                        terminalEnumerator.AddRecoveryPoint();

                        SkipWhiteSpacesAndComments(terminalEnumerator);
                        switch (terminalEnumerator.Current.Symbol.Index)
                        {
                            case 17:// TK_CLOSEBRACKET
                                buffer += ")";

                                terminalEnumerator.MoveNext();
                                terminalEnumerator.CommitToRecoveryPoint();
                                break;
                            case 20: // TK_COMMA
                                buffer += ",";
                                // The comma is committed before the second number is tried, so a
                                // missing number rolls back only to just after the comma.
                                terminalEnumerator.CommitToRecoveryPoint();

                                terminalEnumerator.MoveNext();
                                terminalEnumerator.AddRecoveryPoint();
                                SkipWhiteSpacesAndComments(terminalEnumerator);
                                if (terminalEnumerator.Current.Symbol.Index == 863) // TK_REALNUM
                                {
                                    buffer = string.Format(CultureInfo.InvariantCulture, "{0} {1})", buffer,
                                        terminalEnumerator.Current.Text);

                                    terminalEnumerator.MoveNext();

                                    ProcessCloseBracket(terminalEnumerator);
                                    terminalEnumerator.CommitToRecoveryPoint();
                                }
                                else
                                {
                                    terminalEnumerator.RollbackToRecoveryPoint();
                                }
                                break;
                            default:
                                // Any other token after the number still yields a closed "(n)"
                                // suffix, but the enumerator returns to just after the number,
                                // leaving that token for the caller.
                                buffer += ")";
                                terminalEnumerator.RollbackToRecoveryPoint();
                                break;
                        }
                        break;
                    default:
                        // The text is kept as written, so MAX and max produce "(MAX)" and "(max)".
                        if (string.Equals(terminalEnumerator.Current.Text, "max", 
                            StringComparison.OrdinalIgnoreCase))
                        {
                            buffer = string.Format(CultureInfo.InvariantCulture,"({0})", 
                                terminalEnumerator.Current.Text);
                            terminalEnumerator.MoveNext();
                            ProcessCloseBracket(terminalEnumerator);
                        }
                        break;
                }

                terminalEnumerator.CommitToRecoveryPoint();
                return buffer;
            }

            terminalEnumerator.RollbackToRecoveryPoint();

            return buffer;
        }

        /// <summary>
        /// Consumes one closing bracket after optional whitespace. If anything else follows, the
        /// position is left exactly as on entry, including any whitespace.
        /// </summary>
        private static void ProcessCloseBracket(BaseTerminalEnumerator terminalEnumerator)
        {
            terminalEnumerator.AddRecoveryPoint();

            SkipWhiteSpacesAndComments(terminalEnumerator);
            if (terminalEnumerator.Current.Symbol.Index == 17) // TK_CLOSEBRACKET
            {
                terminalEnumerator.MoveNext();

                terminalEnumerator.CommitToRecoveryPoint();
            }
            else
            {
                terminalEnumerator.RollbackToRecoveryPoint();
            }

        }

        /// <summary>
        /// Reads a type name and folds multi-word forms into one word. BINARY VARYING gives
        /// "varbinary", CHAR or CHARACTER VARYING gives "varchar", and DOUBLE gives "double",
        /// swallowing a following PRECISION. NATIONAL gives "nvarchar" or "nchar" before CHAR
        /// forms, "ntext" before TEXT, and "national" otherwise (labels as commented in the code).
        /// Image and text tokens return their text as typed, and anything else is read as a
        /// possibly qualified object name. An empty result rolls back to the start and returns
        /// null.
        /// </summary>
        private static string TryReadSqlTypeName(BaseTerminalEnumerator terminalEnumerator)
        {
            string buffer = string.Empty;

            terminalEnumerator.AddRecoveryPoint();
            SkipWhiteSpacesAndComments(terminalEnumerator);

            switch (terminalEnumerator.Current.Symbol.Index)
            {
                case 237: // TK_Binary
                    terminalEnumerator.MoveNext();

                    // The inner point undoes the whitespace skip when VARYING does not follow, so
                    // the enumerator stays right after BINARY.
                    terminalEnumerator.AddRecoveryPoint();
                    SkipWhiteSpacesAndComments(terminalEnumerator);

                    if (terminalEnumerator.Current.Symbol.Index == 1571)  // TK_Varying
                    {
                        terminalEnumerator.CommitToRecoveryPoint();
                        buffer = "varbinary";
                        terminalEnumerator.MoveNext();
                    }
                    else
                    {
                        terminalEnumerator.RollbackToRecoveryPoint();
                        buffer = "binary";
                    }
                    break;
                case 280: // TK_CHARACTER
                case 281: // TK_CHAR
                    terminalEnumerator.MoveNext();
                    
                    terminalEnumerator.AddRecoveryPoint();
                    SkipWhiteSpacesAndComments(terminalEnumerator);

                    if (terminalEnumerator.Current.Symbol.Index == 1571)  // TK_Varying
                    {
                        terminalEnumerator.CommitToRecoveryPoint();
                        buffer = "varchar";
                        terminalEnumerator.MoveNext();
                    }
                    else
                    {
                        terminalEnumerator.RollbackToRecoveryPoint();
                        buffer = "char";
                    }
                    break;
                case 587: // TK_DOUBLE
                    buffer = "double";
                    terminalEnumerator.MoveNext();

                    terminalEnumerator.AddRecoveryPoint();
                    SkipWhiteSpacesAndComments(terminalEnumerator);

                    if (terminalEnumerator.Current.Symbol.Index == 1162) // TK_Precision
                    {
                        terminalEnumerator.CommitToRecoveryPoint();
                        terminalEnumerator.MoveNext();
                    }
                    else
                    {
                        terminalEnumerator.RollbackToRecoveryPoint();
                    }
					break;
                case 1022: // TK_NATIONAL
                    terminalEnumerator.MoveNext();

                    terminalEnumerator.AddRecoveryPoint();
                    SkipWhiteSpacesAndComments(terminalEnumerator);

                    switch (terminalEnumerator.Current.Symbol.Index)
                    {
                        case 280: // TK_CHARACTER				
                        case 281: // TK_CHAR
                            terminalEnumerator.CommitToRecoveryPoint();

                            terminalEnumerator.MoveNext();

                            terminalEnumerator.AddRecoveryPoint();
                            SkipWhiteSpacesAndComments(terminalEnumerator);

                            if (terminalEnumerator.Current.Symbol.Index == 1571)  // TK_Varying
                            {
                                buffer = "nvarchar";
                                terminalEnumerator.CommitToRecoveryPoint();
                                terminalEnumerator.MoveNext();
                            }
                            else
                            {
                                terminalEnumerator.RollbackToRecoveryPoint();
                                buffer = "nchar";
                            }
                            break;
                        case 1482: // TK_TEXT
                            buffer = "ntext";
                            terminalEnumerator.CommitToRecoveryPoint();
                            terminalEnumerator.MoveNext();
                            break;
                        default:
                            terminalEnumerator.RollbackToRecoveryPoint();
                            buffer = "national";
                            // After rolling back to just past NATIONAL, this MoveNext steps over
                            // exactly one token: the whitespace if any followed, otherwise the
                            // next word.
                            terminalEnumerator.MoveNext();
                            break;
                    }
                    break;
                case 420: // TK_Image
                case 1482: // TK_TEXT
                    // Text is returned as typed, so its case is preserved, unlike the fixed
                    // lowercase names above.
                    buffer = terminalEnumerator.Current.Text;
                    terminalEnumerator.MoveNext();
                    break;
                default:
                    buffer = TryReadObjectName(terminalEnumerator);
                    break;
            }

            if (string.IsNullOrEmpty(buffer))
            {
                terminalEnumerator.RollbackToRecoveryPoint();
                return null;
            }

            terminalEnumerator.CommitToRecoveryPoint();
            return buffer;
        }


        /// <summary>
        /// Concatenates consecutive name parts into one unquoted string. A token is taken when it
        /// is an identifier or has index 21, with two exceptions. An identifier is refused after a
        /// non-empty buffer unless the buffer ends with ".". Index 792 is refused right after a
        /// skipped line comment or multi-line block comment. After each accepted token the point is
        /// committed and reopened, so the final rollback only undoes whitespace skipped after the
        /// last part. Returns null when nothing was taken.
        /// </summary>
        private static string TryReadObjectName(BaseTerminalEnumerator terminalEnumerator)
        {
            string buffer = string.Empty;
            terminalEnumerator.AddRecoveryPoint();

            bool onNewLine = SkipWhiteSpacesAndComments(terminalEnumerator);
            while (terminalEnumerator.Current != null)
            {
                int currentTerminalIndex = terminalEnumerator.Current.Symbol.Index;
                bool isIdentifierToken = TerminalsHelper.IsIdentifierToken(terminalEnumerator.Current);

                // Example: identifiers a and b separated only by whitespace stop after a, because
                // the buffer "a" does not end with ".".
                if (!(!isIdentifierToken && currentTerminalIndex != 21 ||
                      (isIdentifierToken && !string.IsNullOrEmpty(buffer) &&
                       !buffer.EndsWith(".", StringComparison.Ordinal))) &&
                      !(currentTerminalIndex == 792 & onNewLine))
                {
                    // UnquoteObjectName is applied to each part separately before the parts are
                    // joined.
                    buffer += terminalEnumerator.Current.Text
                        .UnquoteObjectName();

                    terminalEnumerator.MoveNext();

                    terminalEnumerator.CommitToRecoveryPoint();
                    terminalEnumerator.AddRecoveryPoint();

                    onNewLine = SkipWhiteSpacesAndComments(terminalEnumerator);
                }
                else
                {
                    break;
                }
            }
            
            terminalEnumerator.RollbackToRecoveryPoint();

            if (!string.IsNullOrEmpty(buffer))
            {
                return buffer;
            }
            return null;
        }



        /// <summary>
        /// Advances past tokens with index 2, 4 or 5 (commented block comment, line comment and
        /// whitespace). It stops on the first other token, when MoveNext fails, or when the new
        /// token has index 0. Returns true if a skipped line comment, or a skipped block comment
        /// containing CR or LF, was seen; whitespace tokens never set it, whatever they contain. A
        /// null Current is stepped over, and a non-skippable token on entry returns false without
        /// moving.
        /// </summary>
        internal static bool SkipWhiteSpacesAndComments(BaseTerminalEnumerator terminalEnumerator)
        {
            bool onNewLine = false;

            do
            {
                TerminalToken current = terminalEnumerator.Current;
                if (current != null)
                {
                    int symbolIndex = current.Symbol.Index;
                    if (symbolIndex != 4 && // ESLSL_COMMENT
                        symbolIndex != 5 && // WS
                        symbolIndex != 2) // ECOMM
                    {
                        break;
                    }

                    if (symbolIndex == 4 ||
                        (symbolIndex == 2 &&
                         current.Text.IndexOfAny(new[] { '\r', '\n' }) >= 0))
                    {
                        onNewLine = true;
                    }
                }
            }
            while (terminalEnumerator.MoveNext() &&
                   (terminalEnumerator.Current == null || terminalEnumerator.Current.Symbol.Index != 0));

            return onNewLine;
        }

        /// <summary>
        /// Skips whitespace and comment tokens, then examines exactly one other token. If it is an
        /// identifier, its unquoted text is returned and the enumerator moves past it. Otherwise
        /// null is returned and the position, whitespace included, is restored. Current must be
        /// non-null on entry, since its symbol is read before any check.
        /// </summary>
        internal static string TryReadIdentifier(BaseTerminalEnumerator terminalEnumerator)
        {
            string returnValue = null;

            terminalEnumerator.AddRecoveryPoint();
            
            bool identLoaded = false;
            while (terminalEnumerator.Current.Symbol.Index != 0)
            {
                switch (terminalEnumerator.Current.Symbol.Index)
                {
                    case 2: // ECOMM
                    case 4: // ESLSL_COMMENT
                    case 5: // WS
                        break;
                    default:
                        identLoaded = true;
                        if (TerminalsHelper.IsIdentifierToken(terminalEnumerator.Current))
                        {
                            returnValue = terminalEnumerator.Current.Text.UnquoteObjectName();
                        }
                        break;
                }

                // identLoaded means a non-trivia token has been examined, whether identifier or
                // not, so the loop never looks beyond the first one.
                if (identLoaded || !terminalEnumerator.MoveNext())
                {
                    break;
                }
            }

            if (returnValue != null)
            {
                terminalEnumerator.CommitToRecoveryPoint();
                terminalEnumerator.MoveNext();
            }
            else
            {
                terminalEnumerator.RollbackToRecoveryPoint();
            }

            return returnValue;
        }

        #endregion
    }
}
