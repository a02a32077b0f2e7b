/*
 * Produces a short text summary for statements that the create/alter and drop generators do not
 * handle. TokenIndexes is built lazily from the grammar's symbol table as every symbol whose name
 * ends in "_statement", minus an ignored set. Check tries specialised extractors in a fixed order,
 * and the first that returns true ends the chain; if none does, the leftmost terminal's text is
 * used. Most extractors call ReturnTextBeforeToken, which keeps the children before a key child
 * plus that child's text.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using SelsaRen.Common.Formatting.GrammarStatistics;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.GrammarParser.Tokens.Nonterminals;

namespace SelsaRen.Common.Formatting.CodeStructureView
{
    /// <summary>
    /// Static helpers only; the class keeps no instance state, so one instance can serve every
    /// matching token.
    /// </summary>
    internal class OtherStatementGenerator : Generator
    {
        /// <summary>
        /// Grammar symbol indexes compared with Symbol.Index or passed to the child-search helpers;
        /// the last group is used only to build the ignored list.
        /// </summary>
        private const int PivotUnpivotClause = 2271;
        private const int PivotKeyword = 247;
        private const int UnpivotKeyword = 338;
        private const int ExecuteScriptStatement = 2203;
        private const int ExecuteSpStatement = 2205;
        private const int ExecuteKeyword = 2206;
        private const int SetCommand = 2595;
        private const int InsertStatement = 2330;
        private const int UpdateStatement = 2713;
        private const int DeleteStatement = 2131;
        private const int IdentityInsertClause = 2328;
        private const int InnerStatement = 1655;
        private const int DeclareIdentifier = 2126;
        private const int DataIdentifier = 1650;
        private const int PrintOrRaiseErrorStatement = 2460;
        private const int BackupClause = 1779;
        private const int ObjectName = 2398;
        private const int SimpleIdentifier = 2399;
        private const int ColumnUse = 2400;
        private const int DottedObjectName = 2402;
        private const int StarSymbol = 2403;
        private const int SchemaNameClause = 2562;
        private const int AlternativeObjectName = 2047;
        private const int VariableKeyword = 1570;
        private const int SelectIntoable = 2253;
        private const int SelectKeyword = 1341;
        private const int OpenXmlSource = 2569;
        private const int SelectExpression = 2674;
        private const int ConversionExpression = 2431;
        private const int CastExpression = 1893;
        private const int PrimaryFunction = 2242;
        private const int ScalarExpression = 2429;
        private const int CheckpointStatement = 2278;
        private const int EmptyStatement = 1647;
        private const int DropAllTriggers = 2155;
        private const int DropSchemaStatement = 2139;
        private const int DropProcStatement = 2140;
        private const int DeallocateStatement = 2145;
        private const int CloseStatement = 2146;
        private const int OpenStatement = 2152;
        private const int DropContractStatement = 2154;

        /// <summary>
        /// Null until TokenIndexes is first read; the grammar has to be loaded by then because
        /// InitializeTokenIndexes reads GrammarLoader.Grammar.
        /// </summary>
        private static List<int> s_tokenIndexes;

        public static List<int> TokenIndexes
        {
            // Builds the list on first access and caches it, so later reads return the same list
            // without rescanning the symbol table.
            get { return s_tokenIndexes ?? (s_tokenIndexes = InitializeTokenIndexes()); }
        }

        protected override void Check(Token token, GeneratorContext context)
        {
            if (token == null) throw new ArgumentNullException("token");
            if (context == null) throw new ArgumentNullException("context");

            // A pivot/unpivot clause with neither keyword child returns without setting
            // context.Statement, so the context keeps whatever it held.
            if (token.Symbol.Index == PivotUnpivotClause &&
                token.AsNonterminal.FindTokenNonRecursive(PivotKeyword, UnpivotKeyword) == null)
            {
                return;
            }

            // Each of these guarded helpers runs only for its own symbol index; if it returns
            // false, checking continues with the general helpers below.
            if (token.Symbol.Index == ExecuteScriptStatement && ProcessExecuteStatement(token, context))
            {
                return;
            }

            // ProcessSetStatement always returns true, so a SetCommand token always ends here.
            if (token.Symbol.Index == SetCommand && ProcessSetStatement(token, context))
{
                return;
            }

            if (token.Symbol.Index == InsertStatement ||
                token.Symbol.Index == UpdateStatement ||
                token.Symbol.Index == DeleteStatement)
            {
                if (ProcessInsertDeleteUpdateStatements(token, context))
                {
                    return;
                }
            }

            // From here on the helpers run for any symbol in the order shown.
            // ProcessPrintStatements returns true once it finds a data identifier, so it ends the
            // chain even when it writes no statement.
            if (ProcessIfStatements(token, context))
            {
                return;
            }

            if (ProcessPrintStatements(token, context))
            {
                return;
            }
            if (ProcessDeclareStatements(token, context))
            {
                return;
            }

            if (ProcessSelectStatements(token, context))
            {
                return;
            }

            if (ProcessRestOfStatements(token, context))
            {
                return;
            }

            // Fallback when no helper claimed the token.
            context.Statement = CreateStatement(token);
        }

        /// <summary>
        /// Labels the statement with its first non-comment terminal. When that terminal is "(", the
        /// whole token's text is used instead, so a parenthesised statement is not reduced to a
        /// bare bracket.
        /// </summary>
        private static Statement CreateStatement(Token token)
        {
            StatementBuilder builder = new StatementBuilder(token);
            String tokenText = String.Equals(((Token)token.AsNonterminal.LeftmostTerminalNonComment).Text, "(") ?
                ((Token)token.AsNonterminal).Text :
                ((Token)token.AsNonterminal.LeftmostTerminalNonComment).Text;

            return builder.BuildOther(tokenText);
        }
        /// <summary>
        /// Starts from statements owned by the other generators plus the few listed here. It then
        /// keeps every grammar symbol whose name ends in "_statement" (ordinal, case-sensitive
        /// comparison) and is not in that ignored set.
        /// </summary>
        private static List<int> InitializeTokenIndexes()
        {
            List<int> ignoredStatements = new List<int>
                                            {
                                                CheckpointStatement,
                                                EmptyStatement,
                                                DropAllTriggers,
                                                DropSchemaStatement,
                                                CloseStatement,
                                                DeallocateStatement,
                                                DropProcStatement,
                                                DropContractStatement,
                                                OpenStatement
                                            };
            ignoredStatements.AddRange(DropStatementGenerator.TokenIndexes);
            ignoredStatements.AddRange(CreateAlterStatementGenerator.TokenIndexes);
            // BinarySearch below needs a sorted list; without this sort lookups could miss entries
            // and let ignored statements into the result.
            ignoredStatements.Sort();
            List<int> indexes = new List<int>();
            foreach (Symbol symbol in GrammarLoader.Grammar.GetSymbolTable())
            {
                if (symbol.Name.EndsWith("_statement", StringComparison.Ordinal) && ignoredStatements.BinarySearch(symbol.Index) < 0)
                {
                    indexes.Add(symbol.Index);
                }
            }
            return indexes;
        }

        /// <summary>
        /// Summary is the children before the DeclareIdentifier child followed by that child's own
        /// text.
        /// </summary>
        private static bool ProcessDeclareStatements(Token token, GeneratorContext context)
        {
            Token declareIdentifierToken = token.AsNonterminal.FindTokenNonRecursive(DeclareIdentifier);
            if (declareIdentifierToken == null)
            {
                return false;
            }
            StatementBuilder builder = new StatementBuilder(token);
            context.Statement = builder.BuildOther(
                ReturnTextBeforeToken(token, declareIdentifierToken).ToString());
            return true;

        }

        /// <summary>
        /// Looks inside the ExecuteSpStatement child. When that child is missing, the ?. chain
        /// leaves both lookups null and the method returns false. With a keyword child the result
        /// is the keyword text, a space, then the name, for example "EXEC dbo.p"; without one it is
        /// just the name.
        /// </summary>
        private static bool ProcessExecuteStatement(Token token, GeneratorContext context)
        {
            Token execToken = token.AsNonterminal.FindTokenNonRecursive(ExecuteSpStatement);
            Token nameTokenIsExec = execToken?.AsNonterminal.FindTokenNonRecursive(ExecuteKeyword);
            Token nameToken = execToken?.AsNonterminal.FindTokenNonRecursive(ObjectName, VariableKeyword);
            if (nameToken == null)
            {
                return false;
            }
            StatementBuilder builder = new StatementBuilder(token);
            context.Statement = nameTokenIsExec != null 
                ? builder.BuildOther(((Token)nameTokenIsExec.AsNonterminal).Text + " " + nameToken.Text) 
                : builder.BuildOther(nameToken.Text);
            return true;
        }

        /// <summary>
        /// Any token with an InnerStatement child is claimed: the summary keeps the text up to and
        /// including that child.
        /// </summary>
        private static bool ProcessIfStatements(Token token, GeneratorContext context)
        {
            Token innerStatementToken = token.AsNonterminal.FindTokenNonRecursive(InnerStatement);
            if (innerStatementToken == null)
            {
                return false;
            }
            StatementBuilder builder = new StatementBuilder(token);
            context.Statement = builder.BuildOther(
                ReturnTextBeforeToken(token, innerStatementToken).ToString());
            return true;
        }

        /// <summary>
        /// Only claims insert, update or delete tokens that contain an IdentityInsertClause child;
        /// others fall through to the general helpers.
        /// </summary>
        private static bool ProcessInsertDeleteUpdateStatements(Token token, GeneratorContext context)
        {
            Token mainToken = token.AsNonterminal.FindTokenNonRecursive(IdentityInsertClause);
            if (mainToken == null)
            {
                return false;
            }
            StatementBuilder builder = new StatementBuilder(token);
            context.Statement = builder.BuildOther(
                ReturnTextBeforeToken(token, mainToken).ToString());
            return true;
        }
        /// <summary>
        /// Returns true whenever a DataIdentifier child exists, but writes a statement only when
        /// the token's rule produces PrintOrRaiseErrorStatement. For other rules context.Statement
        /// is left as it was, and Check stops here.
        /// </summary>
        private static bool ProcessPrintStatements(Token token, GeneratorContext context)
        {
            Token dataIdentifierToken = token.AsNonterminal.FindTokenNonRecursive(DataIdentifier);
            if (dataIdentifierToken == null)
            {
                return false;
            }
            StatementBuilder builder = new StatementBuilder(token);
            if (token.AsNonterminal.Rule.Nonterminal.Index == PrintOrRaiseErrorStatement)
                
            {
                context.Statement = builder.BuildOther(
                    ReturnTextBeforeToken(token, dataIdentifierToken).ToString());
            }
            return true;
        }

        /// <summary>
        /// Last general helper: takes the first direct child of any name-like kind. Tokens whose
        /// rule produces BackupClause go through BuildBackup with StatementType.Database; all
        /// others go through BuildOther.
        /// </summary>
        private static bool ProcessRestOfStatements(Token token, GeneratorContext context)
        {
            Token subtoken = token.AsNonterminal.FindTokenNonRecursive(ObjectName,
                                                                       SimpleIdentifier,
                                                                       DottedObjectName,
                                                                       ColumnUse,
                                                                       SchemaNameClause,
                                                                       AlternativeObjectName,
                                                                       StarSymbol);
            if (subtoken == null)
            {
                return false;
            }

            StatementBuilder builder = new StatementBuilder(token);
            if (token.AsNonterminal.Rule.Nonterminal.Index == BackupClause)
            {
                context.Statement = builder.BuildBackup(StatementType.Database, ReturnTextBeforeToken(token, subtoken).ToString());
                return true;

            }
            context.Statement = builder.BuildOther(
                ReturnTextBeforeToken(token, subtoken).ToString());
            return true;
        }
        /// <summary>
        /// Uses the SelectIntoable token when it exists and is non-empty, otherwise an
        /// OpenXmlSource token. Both paths prefix the summary with the SelectKeyword token's text,
        /// so that token is expected whenever either path is taken.
        /// </summary>
        private static bool ProcessSelectStatements(Token token, GeneratorContext context)
        {
            Token selectToken = token.AsNonterminal.FindToken(SelectIntoable);
            // Holds the SelectKeyword token; its text becomes the leading part of the summary.
            Token update = token.AsNonterminal.FindToken(SelectKeyword);

            // Direct children that, when non-empty, make the summary end with "..." to show more
            // follows.
            List<Token> optionalTokens = token.AsNonterminal.FindTokensNonRecursive(ConversionExpression, CastExpression,
                                                                      PrimaryFunction,
                                                                      ScalarExpression);

            if (selectToken == null || selectToken.AsNonterminal.Empty)
            {
                Token nonSelectValue = token.AsNonterminal.FindToken(OpenXmlSource);
                if (nonSelectValue != null)
                {
                    StatementBuilder builderOpenXml = new StatementBuilder(token);
                    context.Statement = builderOpenXml.BuildOther(
                        ReturnTextBeforeTokenForSelectStatement(update, nonSelectValue, optionalTokens).ToString());
                    return true;
                }
                return false;
            }
            StatementBuilder builder = new StatementBuilder(token);
            context.Statement = builder.BuildOther(
                ReturnTextBeforeTokenForSelectStatement(update, selectToken, optionalTokens).ToString());
            return true;
        }

        /// <summary>
        /// Joins every non-comment direct child's text with single spaces and removes the last
        /// space, so children SET, NOCOUNT and ON give "SET NOCOUNT ON". Needs at least one
        /// non-comment child, since otherwise Remove would receive -1.
        /// </summary>
        private static bool ProcessSetStatement(Token token, GeneratorContext context)
        {
            StatementBuilder builder = new StatementBuilder(token);
            StringBuilder strBuilder = new StringBuilder();

            for (int i = 0; i < token.AsNonterminal.Tokens.Length; i++)
            {

                if (!token.AsNonterminal.Tokens[i].IsComment)
                {
                    strBuilder.Append(token.AsNonterminal.Tokens[i].Text + " ");
                }

            }
            string output = strBuilder.ToString();
            output = output.Remove(output.Length - 1);
            context.Statement = builder.BuildOther(output);
            return true;
        }

        /// <summary>
        /// Walks direct children until it reaches targetToken by reference (the object casts bypass
        /// any overloaded ==), skipping comments and empty nonterminals and joining the rest with
        /// spaces. The trailing space is dropped and the target's TextWithGarbageNonComment is
        /// appended directly, so any separating whitespace comes from that text. If targetToken is
        /// not a direct child, every child is written before it.
        /// </summary>
        private static StringBuilder ReturnTextBeforeToken(Token wholeToken, Token targetToken)
        {
            StringBuilder strBuilder = new StringBuilder();
            
            for (int i = 0; i < wholeToken.AsNonterminal.Tokens.Length; i++)
            {
                if ((object)wholeToken.AsNonterminal.Tokens[i] == (object)targetToken)
                {
                    break;
                }
                bool empty = false;
                if (wholeToken.AsNonterminal.Tokens[i].AsNonterminal != null)
                {
                    empty = wholeToken.AsNonterminal.Tokens[i].AsNonterminal.Empty;
                }
                if (!wholeToken.AsNonterminal.Tokens[i].IsComment && !empty)
                {
                    strBuilder.Append(wholeToken.AsNonterminal.Tokens[i].Text + " ");
                }
            }

            if (strBuilder.ToString().EndsWith(" "))
            {
                strBuilder.Remove(strBuilder.ToString().Length - 1,1);
            }
            return strBuilder.Append(targetToken.TextWithGarbageNonComment);
        }

        /// <summary>
        /// Descends through nested SelectExpression tokens to the innermost one, since each pass
        /// searches inside the previous result. With no non-empty optional tokens the result is
        /// wholeToken.Text + "... FROM" + the inner text; with any, "..." is appended. If
        /// targetToken contains no SelectExpression, the empty builder is returned.
        /// </summary>
        private static StringBuilder ReturnTextBeforeTokenForSelectStatement(Token wholeToken, Token targetToken, ICollection optionalTokens)
        {
            StringBuilder strBuilder = new StringBuilder();
            Token aux = targetToken.AsNonterminal.FindToken(SelectExpression);
            targetToken = aux;
            while (aux != null)
            {
                targetToken = aux;
                aux = targetToken.AsNonterminal.FindToken(SelectExpression);
                if (aux == null)
                {
                    break;
                }
            }

            ICollection<Token> nonempty = new List<Token>();
            foreach (Token token in optionalTokens)
            {
                // Terminals have a null AsNonterminal and count as empty through the ?? true
                // default, so only non-empty nonterminals are kept.
                if (!(token.AsNonterminal?.Empty ?? true))
                {
                    nonempty.Add(token);
                }
            }

            if (targetToken == null)
            {
                return strBuilder;
            }

            if (nonempty.Count == 0)
            {
                strBuilder.Append(wholeToken.Text + "... FROM" + targetToken.TextWithGarbageNonComment);
            }
            else
            {
                strBuilder.Append(wholeToken.Text + "... FROM" + targetToken.TextWithGarbageNonComment + "...");
            }
            return strBuilder;
        }
    }
}
