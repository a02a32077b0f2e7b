/*
 * Rewrites the CREATE script of a SQL module (procedure, function, trigger, view, rule or default)
 * by replacing its object name and, for triggers, the parent table name, adding a WITH ENCRYPTION
 * or ENCRYPTION option, and optionally removing an EXECUTE AS clause. The script is parsed once
 * into a token tree, and the offsets of the name parts, the encryption insertion point and the
 * EXECUTE AS range are stored in a HandleObjectNamePositions relative to a base offset, and cached
 * per object. When no CREATE statement is found directly, the first sp_executesql call whose @stmt
 * literal parses into one is used, and offsets inside that literal are mapped back to the outer
 * script by counting doubled quotes. ProcessHandleObjectNames then applies all edits to a
 * StringBuilder from the end of the script toward its start, so offsets taken from the original
 * text stay valid.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using SelsaRen.Common.Dependency.Helpers;
using SelsaRen.Common.Dependency.Internal;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Scripting;
using StringHelper = SelsaRen.Common.Dependency.Helpers.StringHelper;
using ParserError = SelsaRen.Common.GrammarParser.ParserError;
using Token = SelsaRen.Common.GrammarParser.Tokens.Token;

namespace SelsaRen.Common.Dependency
{
    /// <summary>
    /// Class which contain exported script methods
    /// </summary>
    public class ScriptTools
    {
        #region Fields

        /// <summary>
        /// Сontains information about the position of the name of an object.
        /// </summary>
        private readonly HandleObjectNamePositionCollector m_positionCollector = new HandleObjectNamePositionCollector();

        /// <summary>
        /// Encasulated handler of parse errors.
        /// </summary>
        private ServerParser.ParseError m_onParseError = ServerParser.DefaultParseErrorHandler;

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the encapsulated handler of parse errors.
        /// </summary>
        /// <value>
        /// Encapsulated handler of parse errors.
        /// </value>
        public ServerParser.ParseError OnParseError
        {
            get { return m_onParseError; }
            // A null value restores the default handler, so m_onParseError is never null and
            // GetExpressionTree can call it without a check.
            set { m_onParseError = value != null ? value : ServerParser.DefaultParseErrorHandler; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructors
        /// </summary>
        internal ScriptTools()
        {
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Gets the expression tree from the specified expression.
        /// </summary>
        /// <param name="expression">The expression.</param>
        /// <returns>the expression tree</returns>
        public ExpressionNode GetExpressionTree(string expression)
        {
            // Both parser exception types are routed to the current error handler instead of
            // propagating; whatever else CreateExpressionTree throws is not caught here.
            try
            {
                return ExpressionTreeHelper.CreateExpressionTree(expression);
            }
            catch (ParserException ex)
            {
                m_onParseError(ex);
            }
            catch (ParsingException ex)
            {
                m_onParseError(ex);
            }

            // Reached only after a parse error was passed to a handler that returned normally, so
            // callers must expect null.
            return null;
        }
        
		/// <summary>
		/// Manage the with encryption clause.
		/// </summary>
		/// <param name="obj">sql-object</param>
		/// <param name="parameters">Object name handling parameters.</param>
		/// <param name="addWithEncryption">
		/// true if with encryption clause should be added;
		/// false if with encryption clause should be removed.
		/// </param>
		/// <returns>A script with modified with encryption clause.</returns>
		public string HandleObjectNames(ISqlObject obj, ObjectNameHandlingParameters parameters, bool addWithEncryption)
		{
			// Uses DoNnothing for the parent table name and keeps any EXECUTE AS clause.
			return HandleObjectNames(obj, parameters, ObjectNameHandlingParameters.DoNnothing, addWithEncryption, true);
		}

		/// <summary>
		/// Manage the with encryption clause.
		/// </summary>
		/// <param name="obj">sql-object</param>
		/// <param name="parameters">Object name handling parameters.</param>
		/// <param name="addWithEncryption">
		/// true if with encryption clause should be added;
		/// false if with encryption clause should be removed.
		/// </param>
		/// <param name="includeExecuteAsClause">
		/// true, if an `Execute as` clause must be presented;
		/// false, otherwise.
		/// </param>
		/// <returns>A script with modified with encryption clause.</returns>
		public string HandleObjectNames(ISqlObject obj, ObjectNameHandlingParameters parameters, bool addWithEncryption, bool includeExecuteAsClause)
		{
			// Same as the overload above, but lets the caller drop the EXECUTE AS clause.
			return HandleObjectNames(obj, parameters, ObjectNameHandlingParameters.DoNnothing, addWithEncryption, includeExecuteAsClause);
		}

		/// <summary>
		/// Manage the with encryption clause.
		/// </summary>
		/// <param name="obj">sql-object</param>
		/// <param name="parameters">Object name handling parameters.</param>
		/// <param name="parentTableNameParameters">Parent table name handling parameters.</param>
		/// <param name="addWithEncryption">
		/// true if with encryption clause should be added;
		/// false if with encryption clause should be removed.
		/// </param>
		/// <param name="includeExecuteAsClause">
		/// true, if an `Execute as` clause must be presented;
		/// false, otherwise.
		/// </param>
		/// <returns>A script with modified with encryption clause.</returns>
		public string HandleObjectNames(ISqlObject obj, ObjectNameHandlingParameters parameters, ObjectNameHandlingParameters parentTableNameParameters, bool addWithEncryption, bool includeExecuteAsClause)
        {
            if (obj == null)
            {
                // Checked first because ScriptCreate is called on obj right below.
                throw new ArgumentNullException("obj");
            }

            string script;
            // The object scripts its own CREATE text; all offsets computed or cached for it are
            // applied to this text.
            obj.ScriptCreate(out script);
            // A cached result skips both parses below; entries are added by SavePositionStatement
            // whenever it is given a non-null object.
            HandleObjectNamePositions handleObjectNamePositions = m_positionCollector.GetPosition(obj);
            if (handleObjectNamePositions == null)
            {
                // Parse without error output: a CREATE statement is searched for first, and only
                // if none is found are EXEC statements tried.
                NonterminalToken root = ParserList.Instance.Parse(script);
                int basePosition = 0;
                // basePosition receives the offset of the CREATE keyword, which
                // SavePositionStatement subtracts so the cached offsets are relative to that
                // keyword.
                handleObjectNamePositions = GetPositionsForCreateStatement(obj, handleObjectNamePositions, root, ref basePosition);
                if (handleObjectNamePositions == null)
                {
                    // Name comparisons in sp_executesql detection default to case-insensitive; a
                    // SqlObject attached to a database takes that database's setting instead.
                    bool ignoreCase = true;
                    SqlObject sqlObject = obj as SqlObject;
                    if (obj is SqlObject && sqlObject.Db != null)
                    {
                        ignoreCase = sqlObject.Db.IsCaseInsensitive;
                    }

                    int execBasePosition = 0;
                    // Fallback for scripts that wrap the CREATE statement in an sp_executesql
                    // literal; the first EXEC that yields positions wins and those positions are
                    // cached for obj too.
                    handleObjectNamePositions = GetPositionsForExecuteStatements(obj, handleObjectNamePositions, root, ignoreCase, ref execBasePosition);
                }
            }

            // The lexer's CREATE offset is the base added to every stored offset during the edits,
            // whichever path produced the positions and whether or not they came from the cache.
            int createPosition = SimpleLexerHerlper.GetCreatePosition(script);
            if (createPosition < 0)
            {
                // Without a CREATE keyword there is no base offset, so the script is returned
                // unchanged.
                return script;
            }

            // A null positions object also returns the script unchanged inside
            // ProcessHandleObjectNames.
            return ProcessHandleObjectNames(script, handleObjectNamePositions, parameters, parentTableNameParameters, addWithEncryption, includeExecuteAsClause, createPosition);
        }

		/// <summary>
		/// Manage the with encryption clause.
		/// </summary>
		/// <param name="script">A script with object for which is with encryption clause changed.</param>
		/// <param name="parameters">Object name handling parameters.</param>
		/// <param name="addWithEncryption">
		/// true if with encryption clause should be added;
		/// false if with encryption clause should be removed.
		/// </param>
		/// <returns>A script with modified with encryption clause.</returns>
		public string HandleObjectNames(string script, ObjectNameHandlingParameters parameters, bool addWithEncryption)
		{
			// Uses DoNnothing for the parent table name and keeps any EXECUTE AS clause.
			return HandleObjectNames(script, parameters, ObjectNameHandlingParameters.DoNnothing, addWithEncryption, true);
		}

		/// <summary>
		/// Manage the with encryption clause.
		/// </summary>
		/// <param name="script">A script with object for which is with encryption clause changed.</param>
		/// <param name="parameters">Object name handling parameters.</param>
		/// <param name="addWithEncryption">
		/// true if with encryption clause should be added;
		/// false if with encryption clause should be removed.
		/// </param>
		/// <param name="includeExecuteAsClause">
		/// true, if an `Execute as` clause must be presented;
		/// false, otherwise.
		/// </param>
		/// <returns>A script with modified with encryption clause.</returns>
		public string HandleObjectNames(string script, ObjectNameHandlingParameters parameters, bool addWithEncryption, bool includeExecuteAsClause)
		{
			// Same as the overload above, but lets the caller drop the EXECUTE AS clause.
			return HandleObjectNames(script, parameters, ObjectNameHandlingParameters.DoNnothing, addWithEncryption, includeExecuteAsClause);
		}

		/// <summary>
		/// Manage the with encryption clause.
		/// </summary>
		/// <param name="script">A script with object for which is with encryption clause changed.</param>
		/// <param name="parameters">Object name handling parameters.</param>
		/// <param name="parametersParentTableName">Object name handling parameters.</param>
		/// <param name="addWithEncryption">
		/// true if with encryption clause should be added;
		/// false if with encryption clause should be removed.
		/// </param>
		/// <param name="includeExecuteAsClause">
		/// true, if an `Execute as` clause must be presented;
		/// false, otherwise.
		/// </param>
		/// <returns>A script with modified with encryption clause.</returns>
		public string HandleObjectNames(
			string script,
		    ObjectNameHandlingParameters parameters,
			ObjectNameHandlingParameters parametersParentTableName,
			bool addWithEncryption,
			bool includeExecuteAsClause)
		{
			// Unlike the ISqlObject overloads, nothing is read from or written to the position
			// cache here, and the script is always parsed.
			HandleObjectNamePositions handleObjectNamePositions = null;
			NonterminalToken root = ParserList.Instance.Parse(script);
			// Same statement kinds as GetPositionsForCreateStatement, with the trigger symbols
			// passed as the second set.
			Token token = root.FindToken(
				new[]
					{
						Symbols.createProcedureStatement,
						Symbols.createFunctionStatement,
						Symbols.createDdlTriggerStatement,
						Symbols.createTriggerStatement,
						Symbols.createLogonTriggerStatement,
						Symbols.createViewStatement,
						Symbols.createRuleStatement,
						Symbols.createDefaultStatement
					},
				new[] { Symbols.ddlTrigger, Symbols.logonTrigger, Symbols.dmlTrigger });
			if (token != null)
			{
				// Base 0 keeps every offset absolute in the script; a null object means the result
				// is not cached.
				handleObjectNamePositions = SavePositionStatement(token.AsNonterminal, 0, null);
			}

			int execBasePosition = 0;
			if (handleObjectNamePositions == null)
			{
				// Name comparisons here are always case-insensitive; on success execBasePosition
				// becomes the absolute offset of the CREATE keyword inside the @stmt literal,
				// corrected for doubled quotes.
				handleObjectNamePositions = GetPositionsForExecuteStatements(null, handleObjectNamePositions, root, true, ref execBasePosition);
			}

			// execBasePosition is still 0 when the CREATE statement was found directly, matching
			// the absolute offsets stored above.
			return ProcessHandleObjectNames(script, handleObjectNamePositions, parameters, parametersParentTableName, addWithEncryption, includeExecuteAsClause, execBasePosition);
		}
        #endregion

        #region Internal methods

        /// <summary>
        /// Fill information about positions of `execute as` part
        /// </summary>
        /// <param name="root">A nonterminal which should be a `create` statement.</param>
        /// <param name="handleObjectNamePositions">What it stores</param>
        internal static void FillExecuteAsClauseInformation(NonterminalToken root, HandleObjectNamePositions handleObjectNamePositions)
        {
            // The search covers the whole subtree of root; offsets set here are absolute and are
            // made relative by SavePositionStatement afterwards.
            NonterminalToken executeAsClaueseToken = root.FindToken(new[] { Symbols.executeAsStatement }) as NonterminalToken;
            if (executeAsClaueseToken != null)
            {
                handleObjectNamePositions.ExecuteAsBeginPosition = GetCurrentPosition(executeAsClaueseToken);
                // The end offset is just past the clause's last terminal, so begin to end covers
                // the EXECUTE AS text itself.
                handleObjectNamePositions.ExecuteAsEndPosition = GetNextPosition(executeAsClaueseToken);

                // Only direct children are searched, so a principal nested deeper in the clause is
                // not recorded and the user offsets keep their previous values.
                TerminalToken executeAsUserToken =
                    executeAsClaueseToken.FindTokenNonRecursive(
                        new[] { Symbols.__USER, Symbols.__CALLER, Symbols.__SELF, Symbols.__STRING })
                    as TerminalToken;
                if (executeAsUserToken != null)
                {
                    handleObjectNamePositions.ExecuteAsUserBeginPosition = GetCurrentPosition(executeAsUserToken);
                    handleObjectNamePositions.ExecuteAsUserEndPosition = GetNextPosition(executeAsUserToken);
                }

                // Collects the option nodes of the WITH clause; root is added by hand when it is
                // itself a procedureWithClause, since it is the node being searched from.
                List<Token> executeAsCandidats = root.FindTokens(new BitSet(new[] { Symbols.commonDDL, Symbols.functionWithOption, Symbols.procedureWithClause }));
                if (root.Symbol.Index == Symbols.procedureWithClause)
                {
                    executeAsCandidats.Add(root);
                }

                // With exactly one option node the clause is treated as holding only EXECUTE AS,
                // so the removal range is widened to start at the clause's first keyword, which
                // lets the whole WITH clause be removed or swapped for WITH ENCRYPTION.
                if (executeAsCandidats.Count == 1)
                {
                    TerminalToken terminal = root.LeftmostTerminal;
                    if (root.Symbol.Index == Symbols.procedureWithClause)
                    {
                        // For a procedureWithClause the range starts one non-comment terminal
                        // before its leftmost terminal.
                        terminal = terminal.PreviousTerminalNonComment;
                    }

                    handleObjectNamePositions.ExecuteAsBeginPosition = GetCurrentPosition(terminal);
                    // The garbage start also covers the whitespace and comments before the
                    // keyword; it is used when EXECUTE AS is removed without adding encryption, so
                    // no blank gap is left.
                    handleObjectNamePositions.ExecuteAsGarbageBeginPosition = handleObjectNamePositions.ExecuteAsBeginPosition - terminal.PrecedingGarbage.Text.Length;
                    handleObjectNamePositions.OnlyExecuteAsOptionExist = true;
                }
            }
        }

        /// <summary>
        /// Find the position of the name of an object.
        /// </summary>
        /// <param name="statement">A create sql-statement token.</param>
        /// <param name="baseLocation">Position from which the statement shoold be begun.</param>
        /// <param name="obj">sql-object</param>
        /// <returns>An instance of the HandleObjectNamePositions class.</returns>
        internal HandleObjectNamePositions SavePositionStatement(NonterminalToken statement, int baseLocation, ISqlObject obj)
        {
            // A negative base means no CREATE offset was found, so no positions are produced.
            if (baseLocation < 0)
            {
                return null;
            }

            bool isTriggerUsed = false;
            Int32 index = statement.Symbol.Index;
            // Only DML trigger statements carry a second object name, the table after ON; the
            // other trigger kinds take the single-name path below.
            if (index == Symbols.createOrAlterTriggerStatement || index == Symbols.createTriggerStatement)
            {
                isTriggerUsed = true;
            }

            NonterminalToken objectName = null;
            NonterminalToken parentObjectName = null;
            if (isTriggerUsed)
            {
                // The first objectName is the trigger's own name and the second, if present, is
                // the parent table; a missing name leaves the matching positions untouched.
                List<Token> objectNames = statement.FindTokens(new int[] { Symbols.objectName }, false);
                if (objectNames.Count >= 1)
                {
                    objectName = objectNames[0] as NonterminalToken;
                }

                if (objectNames.Count >= 2)
                {
                    parentObjectName = objectNames[1] as NonterminalToken;
                }
            }
            else
            {
                // For other statements only a direct objectName child is taken, so names inside
                // the body are never picked up.
                objectName = statement.FindTokenNonRecursive(new[] { Symbols.objectName }) as NonterminalToken;
            }

            HandleObjectNamePositions result = new HandleObjectNamePositions();
            // Name offsets are made relative to baseLocation inside ParseObjectName, while the
            // encryption and EXECUTE AS offsets set by the handlers below are absolute and are
            // rebased after the switch.
            ParseObjectName(objectName, result.ObjectNamePosition, baseLocation);
            if (parentObjectName != null)
            {
                ParseObjectName(parentObjectName, result.ParentTableNamePosition, baseLocation);
            }

            index = statement.Symbol.Index;
            // Rule and default statements match no case, so only their names are recorded and no
            // encryption or EXECUTE AS offsets are set.
            switch (index)
            {
                case Symbols.createOrAlterViewStatement:
                case Symbols.createViewStatement:
                    ProcessCreateViewStatement(statement, result);
                    break;

			    case Symbols.createOrAlterDdlTriggerStatement:
				case Symbols.createOrAlterTriggerStatement:
			    case Symbols.createOrAlterLogonTriggerStatement:
			    case Symbols.createDdlTriggerStatement:
			    case Symbols.createTriggerStatement:
			    case Symbols.createLogonTriggerStatement:
					ProcessCreateTriggerStatement(statement, result);
					break;

                case Symbols.createOrAlterProcedureStatement:
			    case Symbols.createProcedureStatement:
					ProcessCreateProcedureStatement(statement, result);
					break;

                case Symbols.createOrAlterFunctionStatement:
			    case Symbols.createFunctionStatement:
					ProcessCreateFunctionStatement(statement, result);
					break;
            }

            if (result.EncryptionTextType != EncryptionTextType.None)
            {
                // The encryption position is still absolute here; the name positions were
                // already made relative in ParseObjectName.
                result.EncryptionPosition -= baseLocation;
            }

            // Both ends must be known before rebasing; the garbage start is rebased only when the
            // only-EXECUTE-AS flag says it was filled.
            if (result.ExecuteAsBeginPosition >= 0 && result.ExecuteAsEndPosition >= 0)
            {
                result.ExecuteAsBeginPosition -= baseLocation;
                result.ExecuteAsEndPosition -= baseLocation;
                if (result.OnlyExecuteAsOptionExist)
                {
                    result.ExecuteAsGarbageBeginPosition -= baseLocation;
                }

                if (result.ExecuteAsUserBeginPosition >= 0 && result.ExecuteAsUserEndPosition >= 0)
                {
                    result.ExecuteAsUserBeginPosition -= baseLocation;
                    result.ExecuteAsUserEndPosition -= baseLocation;
                }
            }

            if (obj != null)
            {
                // Cached under the object so later HandleObjectNames calls for it skip parsing;
                // the stored offsets are relative to the CREATE keyword.
                m_positionCollector.AddPosition(obj, result);
            }

            return result;
        }
        #endregion

        #region Private static methods

        /// <summary>
        /// Maps an offset in unescaped literal text to the escaped text, where each quote is
        /// doubled: every quote at or before the offset adds one. With quotes at 3 and 10, offset
        /// 12 becomes 14 and offset 5 becomes 6; negative offsets pass through unchanged.
        /// </summary>
        private static int CorrectPosition(IEnumerable<int> quotePositions, int position)
        {
            int countQuotePosition = 0;
            if (position >= 0)
            {
                foreach (int quotePosition in quotePositions)
                {
                    if (quotePosition <= position)
                    {
                        countQuotePosition++;
                    }
                }
            }

            return position + countQuotePosition;            
        }

        /// <summary>
        /// Converts offsets stored relative to the CREATE keyword of an unescaped sp_executesql
        /// string into offsets relative to the same keyword in the escaped literal, and returns
        /// that keyword's escaped offset.
        /// </summary>
        private static int CorrectPositions(string sql, HandleObjectNamePositions position, int basePosition)
        {
            IEnumerable<int> quotePositions = GetQuotePositions(sql);
            // basePosition is the CREATE offset in the unescaped string; its corrected value is
            // the new origin for every field below.
            int originBasePosition = CorrectPosition(quotePositions, basePosition);
            if (position.ObjectNamePosition.BeginObjectName >= 0)
            {
                // Each field is made absolute, corrected, then made relative again. With CREATE at
                // 4, one quote at 2 and a name at relative 7: origin is 5, absolute 11 becomes 12,
                // and the new relative value is 12 - 5 = 7.
                position.ObjectNamePosition.BeginObjectName = CorrectPosition(quotePositions, position.ObjectNamePosition.BeginObjectName + basePosition) - originBasePosition;
            }

            if (position.ObjectNamePosition.BeginObjectSchema >= 0)
            {
                position.ObjectNamePosition.BeginObjectSchema = CorrectPosition(quotePositions, position.ObjectNamePosition.BeginObjectSchema + basePosition) - originBasePosition;
            }

            if (position.ObjectNamePosition.DotSchemaDelimeter >= 0)
            {
                position.ObjectNamePosition.DotSchemaDelimeter = CorrectPosition(quotePositions, position.ObjectNamePosition.DotSchemaDelimeter + basePosition) - originBasePosition;                
            }

            if (position.ObjectNamePosition.EndObjectName >= 0)
            {
                position.ObjectNamePosition.EndObjectName = CorrectPosition(quotePositions, position.ObjectNamePosition.EndObjectName + basePosition) - originBasePosition;
            }

            if (position.ObjectNamePosition.EndObjectSchema >= 0)
            {
                position.ObjectNamePosition.EndObjectSchema = CorrectPosition(quotePositions, position.ObjectNamePosition.EndObjectSchema + basePosition) - originBasePosition;
            }

            if (position.ParentTableNamePosition.BeginObjectName >= 0)
            {
                position.ParentTableNamePosition.BeginObjectName = CorrectPosition(quotePositions, position.ParentTableNamePosition.BeginObjectName + basePosition) - originBasePosition;
            }

            if (position.ParentTableNamePosition.BeginObjectSchema >= 0)
            {
                position.ParentTableNamePosition.BeginObjectSchema = CorrectPosition(quotePositions, position.ParentTableNamePosition.BeginObjectSchema + basePosition) - originBasePosition;
            }

            if (position.ParentTableNamePosition.DotSchemaDelimeter >= 0)
            {
                position.ParentTableNamePosition.DotSchemaDelimeter = CorrectPosition(quotePositions, position.ParentTableNamePosition.DotSchemaDelimeter + basePosition) - originBasePosition;
            }

            if (position.ParentTableNamePosition.EndObjectName >= 0)
            {
                position.ParentTableNamePosition.EndObjectName = CorrectPosition(quotePositions, position.ParentTableNamePosition.EndObjectName + basePosition) - originBasePosition;
            }

            if (position.ParentTableNamePosition.EndObjectSchema >= 0)
            {
                position.ParentTableNamePosition.EndObjectSchema = CorrectPosition(quotePositions, position.ParentTableNamePosition.EndObjectSchema + basePosition) - originBasePosition;
            }

            if (position.EncryptionPosition >= 0)
            {
                position.EncryptionPosition = CorrectPosition(quotePositions, position.EncryptionPosition + basePosition) - originBasePosition;
            }

            if (position.ExecuteAsBeginPosition >= 0)
            {
                position.ExecuteAsBeginPosition = CorrectPosition(quotePositions, position.ExecuteAsBeginPosition + basePosition) - originBasePosition;
            }

            if (position.ExecuteAsEndPosition >= 0)
            {
                position.ExecuteAsEndPosition = CorrectPosition(quotePositions, position.ExecuteAsEndPosition + basePosition) - originBasePosition;
            }

            if (position.ExecuteAsUserBeginPosition >= 0)
            {
                position.ExecuteAsUserBeginPosition = CorrectPosition(quotePositions, position.ExecuteAsUserBeginPosition + basePosition) - originBasePosition;
            }

            if (position.ExecuteAsUserEndPosition >= 0)
            {
                position.ExecuteAsUserEndPosition = CorrectPosition(quotePositions, position.ExecuteAsUserEndPosition + basePosition) - originBasePosition;
            }

            // Callers add the literal's start offset to this to get the CREATE offset in the outer
            // script.
            return originBasePosition;
        }

        /// <summary>
        /// Returns the absolute offset of the first non-comment terminal at or after token, or -1
        /// when only comments remain before the end of the parent.
        /// </summary>
        private static int GetCurrentPosition(Token token)
        {
            // The parent's last terminal bounds the comment skip so the walk does not leave the
            // parent node.
            TerminalToken rightmostTerminal = token.Parent.RightmostTerminal;
            TerminalToken tokenForChecking;
            if (token is TerminalToken)
            {
                tokenForChecking = token.AsTerminal;
            }
            else
            {
                // find first non empty terminal in token and recursivly in its next tokens
                while (true)
                {
                    // Empty nonterminals have no leftmost terminal, so the walk moves on to the
                    // following siblings until one has text.
                    tokenForChecking = token.AsNonterminal.LeftmostTerminal;
                    if (tokenForChecking != null)
                    {
                        break;
                    }

                    token = token.Next;
                }
            }

            // Comment terminals are skipped so inserted text lands before real code rather than
            // before a leading comment.
            while (tokenForChecking is CommentToken)
            {
                if (tokenForChecking == rightmostTerminal)
                {
                    return -1;
                }

                tokenForChecking = tokenForChecking.NextTerminal;
            }

            return tokenForChecking.Location.Position;
        }

        /// <summary>
        /// Returns the absolute offset just past the token's text, or -1 for null; for example a
        /// terminal at 20 with text EXECUTE gives 27.
        /// </summary>
        private static int GetNextPosition(Token token)
        {
            if (token == null)
            {
                return -1;
            }

            if (token is TerminalToken)
            {
                return token.Location.Position + token.Text.Length;
            }
            else
            {
                TerminalToken rightmostTerminal = token.AsNonterminal.RightmostTerminal;
                if (rightmostTerminal != null)
                {
                    return GetNextPosition(rightmostTerminal);
                }
                else
                {
                    // An empty nonterminal has no text of its own, so the end of the preceding
                    // token is used instead.
                    return GetNextPosition(token.Previous);
                }
            }
        }

        /// <summary>
        /// Resolves an EXEC argument by name first, then by position, returning its
        /// primitiveExpression node or null.
        /// </summary>
        private static Token GetParameterByNameOrIndex(IList<Token> parameters, string name, int index, bool ignoreCase)
        {
            Token result = null;
            foreach (NonterminalToken parameter in parameters)
            {
                Token argumentName = ParsedTreeHelper.FindToken(parameter, Symbols.parameterName, false);
                // Names are whitespace-trimmed and compared using ignoreCase, so a named @stmt is
                // found wherever it appears in the list.
                if (argumentName != null && StringHelper.CompareString(StringHelper.TrimWhiteSpace(argumentName.Text), name, ignoreCase) == 0)
                {
                    result = ParsedTreeHelper.FindToken(parameter, Symbols.primitiveExpression, false);
                    break;
                }
            }

            // try to get value for parameter by index
            if (result == null && parameters.Count > index)
            {
                // The positional fallback reads the argument at index; for sp_executesql index 0
                // matches a call such as EXEC sp_executesql N'...'.
                NonterminalToken parameter = parameters[index] as NonterminalToken;
                result = ParsedTreeHelper.FindToken(parameter, Symbols.primitiveExpression, false);
                // A named argument at that position belongs to some other parameter, so it is
                // rejected.
                if (ParsedTreeHelper.FindToken(parameter, Symbols.parameterName, false) != null)
                {
                    result = null;
                }
            }

            return result;
        }

        private HandleObjectNamePositions GetPositionForExecuteStatement(ISqlObject obj, HandleObjectNamePositions positions, NonterminalToken execToken, bool ignoreCase, ref int basePosition)
        {
            List<Token> schemedName = execToken.FindTokens(new [] { Symbols.objectName }, new int[] { }, null);
            if (schemedName.Count > 0)
            {
                // The first objectName in the EXEC statement is taken as the called procedure.
                ObjectRef objectRef = DatabaseInfo.CreateInnerObjectRef(ParsedTreeHelper.GetTextWithoutCommentAndGarbage(schemedName[0]));
                // Accepted only with no schema, or with schema dbo or sys, compared using
                // ignoreCase.
                if (!objectRef.IsParsedSchemaName
                    || StringHelper.CompareString(objectRef.InternalSchemaName, "dbo", ignoreCase) == 0
                    || StringHelper.CompareString(objectRef.InternalSchemaName, "sys", ignoreCase) == 0)
                {
                    string internalObjectName = objectRef.ObjectName;
                    if (!ignoreCase)
                    {
                        // On case-sensitive databases the name is upper-cased before the
                        // case-sensitive compare, so sp_executesql in any letter case still
                        // matches.
                        internalObjectName = internalObjectName.ToUpperInvariant();
                    }

                    if (StringHelper.CompareString(internalObjectName, "SP_EXECUTESQL", ignoreCase) == 0)
                    {
                        // The argument search stops at nested executeStatement and internalDDL
                        // nodes so their arguments are not mixed in.
                        Token paramToken = GetParameterByNameOrIndex(execToken.FindTokens(new[] { Symbols.executeArgument }, new[] { Symbols.executeStatement, Symbols.internalDDL }, null), "@stmt", 0, ignoreCase);

                        if (paramToken != null)
                        {
                            string exprString = DependenciesFinder.GetStringFromExpression((NonterminalToken)paramToken);
                            bool isUnicodePrefixUsed = false;
                            // An N prefix adds one character before the opening quote, which the
                            // base offset has to skip below.
                            if (exprString.StartsWith("n", StringComparison.OrdinalIgnoreCase))
                            {
                                isUnicodePrefixUsed = true;
                            }

                            // Removes the surrounding quotes; an empty or null result skips the
                            // call.
                            exprString = StringHelper.ExtractQuoteString(exprString);

                            if (!string.IsNullOrEmpty(exprString))
                            {
                                IList<ParserError> errorList;
                                // Any parse error in the inner string discards it, leaving
                                // positions unchanged.
                                NonterminalToken expreStringRoot = ParserList.Instance.Parse(exprString, out errorList);
                                if (errorList.Count == 0)
                                {
                                    // Offsets returned here are relative to the CREATE keyword
                                    // inside the unescaped string, whose offset is written into
                                    // basePosition.
                                    positions = GetPositionsForCreateStatement(obj, positions, expreStringRoot, ref basePosition);
                                    if (positions != null)
                                    {
                                        // Turns basePosition into the CREATE offset inside the
                                        // escaped literal and adjusts all stored offsets to match.
                                        basePosition = CorrectPositions(exprString, positions, basePosition);
                                        if (basePosition >= 0)
                                        {
                                            // Adds the literal's start offset plus one for the
                                            // opening quote. For N'CREATE ...' starting at 20 with
                                            // CREATE at 0 inside, the result is 0 + 20 + 1 + 1 =
                                            // 22.
                                            basePosition = basePosition + ParsedTreeHelper.GetLocation(paramToken).Position + 1;
                                            if (isUnicodePrefixUsed)
                                            {
                                                basePosition = basePosition + 1;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return positions;
        }

        /// <summary>
        /// Finds the first CREATE statement of a supported kind under root and records its
        /// positions relative to the CREATE keyword; createPosition and positions are left as
        /// passed in when none is found.
        /// </summary>
        private HandleObjectNamePositions GetPositionsForCreateStatement(ISqlObject obj, HandleObjectNamePositions positions, NonterminalToken root, ref int createPosition)
        {
            Token createStatementToken = root.FindToken(new[] { Symbols.createProcedureStatement, Symbols.createFunctionStatement, Symbols.createDdlTriggerStatement, Symbols.createTriggerStatement, Symbols.createLogonTriggerStatement, Symbols.createViewStatement, Symbols.createRuleStatement, Symbols.createDefaultStatement }, new[] { Symbols.ddlTrigger, Symbols.logonTrigger, Symbols.dmlTrigger });
            if (createStatementToken != null)
            {
                // The CREATE terminal is looked up among the statement's direct children; its
                // offset becomes the base passed to SavePositionStatement.
                createPosition = createStatementToken.AsNonterminal.FindTokenNonRecursive(new[] { Symbols.__CREATE }).Location.Position;
                positions = SavePositionStatement(createStatementToken.AsNonterminal, createPosition, obj);
            }

            return positions;
        }

        private HandleObjectNamePositions GetPositionsForExecuteStatements(ISqlObject obj, HandleObjectNamePositions positions, NonterminalToken root, bool ignoreCase, ref int baseLocation)
        {
            // EXEC statements are searched with trigger, function and procedure definitions and
            // EXECUTE-string statements passed as the second symbol set.
            foreach (NonterminalToken execToken in root.FindTokens(new[] { Symbols.executeStatement }, new[] { Symbols.ddlTrigger, Symbols.logonTrigger, Symbols.dmlTrigger, Symbols.functionDefinition, Symbols.procedureDefinition, Symbols.triggerDefinition, Symbols.executeStringStatement }))
            {
                positions = GetPositionForExecuteStatement(obj, positions, execToken, ignoreCase, ref baseLocation);
                if (positions != null)
                {
                    // Stops at the first EXEC that yields positions; since positions start out
                    // null here, each earlier failure returns null and the loop continues.
                    break;
                }
            }

            return positions;
        }

        /// <summary>
        /// Returns every single-quote offset in ascending order, the input that CorrectPosition
        /// counts against.
        /// </summary>
        private static IEnumerable<int> GetQuotePositions(string sql)
        {
            List<int> results = new List<int>();
            Regex quoteRegexp = new Regex("'");
            foreach (Match match in quoteRegexp.Matches(sql))
            {
                results.Add(match.Index);
            }

            return results;
        }

        /// <summary>
        /// Records the name and schema offsets of an objectName relative to baseLocation, reading
        /// parts right to left. For dbo.T at 10 with base 0: T gives name 14..15, the dot gives 13,
        /// and dbo gives schema 10..13.
        /// </summary>
        private void ParseObjectName(NonterminalToken objectName, HandleObjectNamePositions.InnerObjectNamePositions position, int baseLocation)
        {
            if (objectName != null)
            {
                List<Token> identifierCandidates = objectName.FindTokens(new[] { Symbols.identifier, Symbols.__DOT  }, new[] { Symbols.objectName }, null);
                // Reversed so the last part is met first: parts before the first dot seen form the
                // name, between the first and second dots the schema, and anything further left is
                // ignored.
                identifierCandidates.Reverse();
                int count = 0;
                foreach (Token identifierCandidate in identifierCandidates)
                {
                    Int32 index = identifierCandidate.Symbol.Index;
                    if (index == Symbols.__DOT)
                    {
                        count++;
                        if (count == 1)
                        {
                            // Schema begin and end are first set to the dot itself, giving an
                            // empty schema range until a schema identifier overwrites them.
                            position.BeginObjectSchema = identifierCandidate.Location.Position - baseLocation;
                            position.EndObjectSchema = identifierCandidate.Location.Position - baseLocation;
                            position.DotSchemaDelimeter = identifierCandidate.Location.Position - baseLocation;
                        }
                        
                        continue;
                    }
                    
                    if (index == Symbols.identifier)
                    {
                        TerminalToken tokenForChecking = identifierCandidate.AsNonterminal.LeftmostTerminalNonComment;
                        switch (count)
                        {
                            case 0:
                                // The end is the begin plus the text length of the first
                                // non-comment terminal, so a bracketed name includes its brackets.
                                position.BeginObjectName = tokenForChecking.Location.Position - baseLocation;
                                position.EndObjectName = position.BeginObjectName + tokenForChecking.Text.Length;
                                break;
                            
                            case 1:
                                position.BeginObjectSchema = tokenForChecking.Location.Position - baseLocation;
                                position.EndObjectSchema = position.BeginObjectSchema + tokenForChecking.Text.Length;
                                break;
                            // Database and server parts are skipped.
                            default:
                                continue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the encryption insertion point for a function and records any EXECUTE AS clause;
        /// functions whose returns part contains an objectName get neither.
        /// </summary>
        private static void ProcessCreateFunctionStatement(NonterminalToken root, HandleObjectNamePositions result)
        {
            Token createOrAlterFunctionReturns = ParsedTreeHelper.FindToken(root, Symbols.createOrAlterFunctionReturns, false);
            if (createOrAlterFunctionReturns != null)
            {
                createOrAlterFunctionReturns = ParsedTreeHelper.FindToken((NonterminalToken)createOrAlterFunctionReturns, Symbols.objectName, false);
                if (createOrAlterFunctionReturns != null)
                {
                    return;
                }
            }
            
			// Stays true until a WITH clause is seen, so reaching the body first means the
			// function has no WITH clause.
			bool firstIteration = true;
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                Token token = root.Tokens[i];
                Int32 index = token.Symbol.Index;
                switch (index)
                {
                    case Symbols.createOrAlterFunctionBody:
                        if (firstIteration)
                        {
                            // WITH ENCRYPTION is inserted at the body's first real terminal.
                            result.EncryptionTextType = EncryptionTextType.WithEncryption;
                            result.EncryptionPosition = GetCurrentPosition(token);
                            return;
                        }

                        break;

                    case Symbols.sqlAndExecuteAsClause:
						firstIteration = false;
				        // The clause is scanned for EXECUTE AS before the encryption check so
				        // removal works even when encryption is already present.
				        FillExecuteAsClauseInformation((NonterminalToken)token, result);

				        if (!AddWithEncryptionHelper.AlreadyExistEncryptionOption((NonterminalToken)token))
				        {
					        result.EncryptionTextType = EncryptionTextType.Encryption;
					        // ", ENCRYPTION" is appended right after the clause; if encryption
					        // already exists the loop continues and no encryption type is set.
					        result.EncryptionPosition = GetNextPosition(token);
					        return;
				        }

                        break;
                }
            }
        }

        /// <summary>
        /// Same scheme as functions: a FOR terminal or non-empty options node before any WITH
        /// clause gets WITH ENCRYPTION in front of it, and an existing WITH clause without
        /// encryption gets ", ENCRYPTION" after it.
        /// </summary>
        private static void ProcessCreateProcedureStatement(NonterminalToken root, HandleObjectNamePositions result)
        {
            bool firstIteration = true;
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                Token token = root.Tokens[i];
                NonterminalToken nonterminalToken = token as NonterminalToken;
                Int32 index = token.Symbol.Index;
                switch (index)
                {
                    case Symbols.__FOR:
                    case Symbols.createOrAlterProcedureOptions:
                        // An empty options node has no text to insert before, so it is skipped
                        // unless it is the FOR terminal itself.
                        if ((token is TerminalToken || nonterminalToken.Tokens.Length != 0) && firstIteration)
                        {
                            result.EncryptionTextType = EncryptionTextType.WithEncryption;
                            result.EncryptionPosition = GetCurrentPosition(token);

                            return;
                        }
                       
                        break;
                    
                    // The clause turns off the WITH ENCRYPTION case for any later FOR or options
                    // token.
                    case Symbols.procedureWithClause:
						firstIteration = false;
				        FillExecuteAsClauseInformation((NonterminalToken)token, result);

				        if (!AddWithEncryptionHelper.AlreadyExistEncryptionOption(nonterminalToken))
				        {
					        result.EncryptionTextType = EncryptionTextType.Encryption;
					        result.EncryptionPosition = GetNextPosition(token);
					        return;
				        }

                        break;
                }
            }
        }

        /// <summary>
        /// For triggers with a withDmlTriggerClause child: an empty one means no WITH clause, so
        /// WITH ENCRYPTION goes before the next token; a non-empty one is scanned for EXECUTE AS
        /// and gets ", ENCRYPTION" after it if missing. Without that child nothing is set.
        /// </summary>
        private static void ProcessCreateTriggerStatement(NonterminalToken root, HandleObjectNamePositions result)
        {
            Token triggerWithClause = root.FindTokenNonRecursive(new[] { Symbols.withDmlTriggerClause});
            NonterminalToken triggerWithClauseToken = (NonterminalToken)triggerWithClause;
            if (triggerWithClauseToken != null)
            {
                if (triggerWithClauseToken.Tokens.Length == 0)
                {
                    result.EncryptionTextType = EncryptionTextType.WithEncryption;
                    result.EncryptionPosition = GetCurrentPosition(triggerWithClause.Next);
                    return;
                }

                FillExecuteAsClauseInformation(triggerWithClause.AsNonterminal, result);
                if (!AddWithEncryptionHelper.AlreadyExistEncryptionOption(triggerWithClauseToken))
                {
                    result.EncryptionTextType = EncryptionTextType.Encryption;
                    result.EncryptionPosition = GetNextPosition(triggerWithClause);
                }
            }
        }

        /// <summary>
        /// For views, the first viewAttribute child decides: with text and no encryption, ",
        /// ENCRYPTION" and a line break go before the next token; empty, WITH ENCRYPTION goes there
        /// instead.
        /// </summary>
        private static void ProcessCreateViewStatement(NonterminalToken root, HandleObjectNamePositions result)
        {
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                Token token = root.Tokens[i];

                if (token.Symbol.Index == Symbols.viewAttribute)
                {
                    TerminalToken tokenForChecking = token.AsNonterminal.LeftmostTerminalNonComment;
                    
                    if (tokenForChecking != null)
                    {
                        if (!AddWithEncryptionHelper.AlreadyExistEncryptionOption((NonterminalToken)token))
                        {
                            result.EncryptionTextType = EncryptionTextType.EncryptionNewLine;
                            result.EncryptionPosition = GetCurrentPosition(token.Next);
                            return;
                        }
                    }
                    else
                    {
                        result.EncryptionTextType = EncryptionTextType.WithEncryption;
                        result.EncryptionPosition = GetCurrentPosition(token.Next);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Applies every edit to a copy of script, from right to left: EXECUTE AS removal,
        /// encryption insertion, parent table name, then object name, so offsets read from the
        /// unedited script stay valid for each later edit.
        /// </summary>
        private static string ProcessHandleObjectNames(string script, HandleObjectNamePositions positions, ObjectNameHandlingParameters parameters, ObjectNameHandlingParameters parentTableNameParameters, bool addWithEncryption, bool includeExecuteAs, int basePosition)
        {
            if (positions == null)
            {
                // Without positions, neither names nor options are changed.
                return script;
            }

            StringBuilder builder = new StringBuilder(script);
            EncryptionTextType encryptionType = positions.EncryptionTextType;
            int encryptionPosition = positions.EncryptionPosition;

            bool includeComma = true;
            // Removal only happens when the caller excludes EXECUTE AS and its range is known.
            if (!includeExecuteAs && positions.ExecuteAsBeginPosition >= 0 && positions.ExecuteAsEndPosition >= 0)
            {
                // When encryption is added the removal starts at the keyword and keeps the
                // preceding whitespace for the new text; otherwise that whitespace goes too. With
                // only WITH EXECUTE AS OWNER present, the range holds just that clause, and WITH
                // ENCRYPTION later takes its place.
                int stopRemovePosition = addWithEncryption ? positions.ExecuteAsBeginPosition : positions.ExecuteAsGarbageBeginPosition;
                builder.Remove(stopRemovePosition + basePosition, positions.ExecuteAsEndPosition - stopRemovePosition);
                if (positions.OnlyExecuteAsOptionExist)
                {
                    // With the whole WITH clause gone, the encryption type switches to a full WITH
                    // ENCRYPTION at the removal start, and includeComma false selects the variant
                    // without a trailing line break.
                    encryptionType = EncryptionTextType.WithEncryption;
                    encryptionPosition = stopRemovePosition;
                    includeComma = false;
                }
            }

            if (addWithEncryption)
            {
                switch (encryptionType)
                {
                    case EncryptionTextType.Encryption:
                        // Offsets from the positions object are relative to basePosition, which is
                        // added to every edit.
                        builder.Insert(encryptionPosition + basePosition, ", ENCRYPTION");
                        break;

                    case EncryptionTextType.EncryptionNewLine:
                        builder.Insert(encryptionPosition + basePosition, ", ENCRYPTION\r\n");
                        break;

                    case EncryptionTextType.WithEncryption:
                        builder.Insert(encryptionPosition + basePosition, includeComma ? "WITH ENCRYPTION\r\n" : "WITH ENCRYPTION");
                        break;
                }
            }
            
            // The parent table name lies to the right of the trigger name, so it is replaced
            // first; an empty parameter set leaves it untouched.
            if (!parentTableNameParameters.IsEmpty)
            {
                ReplaceObjectName(script, builder, basePosition, positions.ParentTableNamePosition, parentTableNameParameters);
            }

            ReplaceObjectName(script, builder, basePosition, positions.ObjectNamePosition, parameters);
            return builder.ToString();
        }

        /// <summary>
        /// Rebuilds schema.name from the original script text, applies the handling parameters
        /// through ObjectRef, and writes the result back, editing the name before the schema
        /// because it lies further right.
        /// </summary>
        private static void ReplaceObjectName(string script, StringBuilder builder, int basePosition, HandleObjectNamePositions.InnerObjectNamePositions positions, ObjectNameHandlingParameters parameters)
        {
            // Reads from script rather than builder, so the text seen is the original even after
            // earlier edits.
            string fullName = script.Substring(positions.BeginObjectName + basePosition, positions.EndObjectName - positions.BeginObjectName);
            if (positions.BeginObjectSchema >= 0 && positions.EndObjectSchema >= 0)
            {
                string schemaName = script.Substring(positions.BeginObjectSchema + basePosition, positions.EndObjectSchema - positions.BeginObjectSchema);
                fullName = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", schemaName, fullName);
            }

            ObjectRef objectRef = DatabaseInfo.CreateInnerObjectRef(fullName);
            // The helper may change the name or schema, or clear the schema; only the quoted forms
            // are written back.
            HandlingObjectNameHelper.ProcessObjectRef(ref objectRef, parameters);

            // The name is replaced first so the schema offsets to its left are still valid for the
            // steps below.
            builder.Remove(positions.BeginObjectName + basePosition, positions.EndObjectName - positions.BeginObjectName);
            builder.Insert(positions.BeginObjectName + basePosition, objectRef.QuotedObjectName);

            if (positions.BeginObjectSchema >= 0)
            {
                if (!string.IsNullOrEmpty(objectRef.SchemaName))
                {
                    // A schema in both script and result is replaced in place.
                    builder.Remove(positions.BeginObjectSchema + basePosition, positions.EndObjectSchema - positions.BeginObjectSchema);
                    builder.Insert(positions.BeginObjectSchema + basePosition, objectRef.QuotedSchemaName);
                }
                else if (parameters.Including == IncludingType.Exclude)
                {
                    // The dot is removed before the schema because it sits to the schema's right,
                    // so the schema offsets stay correct.
                    builder.Remove(positions.DotSchemaDelimeter + basePosition, 1);
                    builder.Remove(positions.BeginObjectSchema + basePosition, positions.EndObjectSchema - positions.BeginObjectSchema);
                }
            }
            else if (!string.IsNullOrEmpty(objectRef.SchemaName))
            {
                // Both inserts use the name's start, so the schema ends up in front of the dot:
                // for name v and schema dbo the text becomes ".v" and then "dbo.v".
                builder.Insert(positions.BeginObjectName + basePosition, ".");
                builder.Insert(positions.BeginObjectName + basePosition, objectRef.QuotedSchemaName);
            }
        }
        #endregion
    }
}
