/*
 * Schedules an object-exists check for the object named in a create statement instead of reporting
 * anything at once. Check reads the direct 2398 name child and builds an ObjectExistCheck from a
 * prepared SyntaxError, the change tracker's base location, the parsed ObjectName and the type
 * mask from m_tokenTypes. The check is handed to the highlighter through AddMetadataCheck, and
 * symbol 2004 alone gets its own message and mask.
 */
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata;
using SelsaRen.Common.GrammarParser.Tokens;
using System;
using System.Collections.Generic;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.Properties;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.CreateAlterStatements
{
    /// <summary>
    /// Checker to check create statement tokens.
    /// </summary>
    internal class CreateStatementChecker : Checker
    {
        /// <summary>
        /// Maps statement symbol to the SqlTypes flags given to the metadata check; ten keys share
        /// one combined mask, and 2004 maps to User alone.
        /// </summary>
        private readonly Dictionary<int, SqlTypes> m_tokenTypes;
        /// <summary>
        /// Create statement checker constructor.
        /// </summary>
        public CreateStatementChecker()
        {
            m_tokenTypes = new Dictionary<int, SqlTypes>
            {
                {1957, SqlTypes.FunctionObject | SqlTypes.View | SqlTypes.Table | SqlTypes.Procedure | SqlTypes.Default | SqlTypes.Rule | SqlTypes.Synonym | SqlTypes.Queue | SqlTypes.Sequence | SqlTypes.Aggregate },
                {1921, SqlTypes.FunctionObject | SqlTypes.View | SqlTypes.Table | SqlTypes.Procedure | SqlTypes.Default | SqlTypes.Rule | SqlTypes.Synonym | SqlTypes.Queue | SqlTypes.Sequence | SqlTypes.Aggregate },
                {2002, SqlTypes.FunctionObject | SqlTypes.View | SqlTypes.Table | SqlTypes.Procedure | SqlTypes.Default | SqlTypes.Rule | SqlTypes.Synonym | SqlTypes.Queue | SqlTypes.Sequence | SqlTypes.Aggregate },
                {1974, SqlTypes.FunctionObject | SqlTypes.View | SqlTypes.Table | SqlTypes.Procedure | SqlTypes.Default | SqlTypes.Rule | SqlTypes.Synonym | SqlTypes.Queue | SqlTypes.Sequence | SqlTypes.Aggregate },
                {2005, SqlTypes.FunctionObject | SqlTypes.View | SqlTypes.Table | SqlTypes.Procedure | SqlTypes.Default | SqlTypes.Rule | SqlTypes.Synonym | SqlTypes.Queue | SqlTypes.Sequence | SqlTypes.Aggregate },
                {1941, SqlTypes.FunctionObject | SqlTypes.View | SqlTypes.Table | SqlTypes.Procedure | SqlTypes.Default | SqlTypes.Rule | SqlTypes.Synonym | SqlTypes.Queue | SqlTypes.Sequence | SqlTypes.Aggregate },
                {1975, SqlTypes.FunctionObject | SqlTypes.View | SqlTypes.Table | SqlTypes.Procedure | SqlTypes.Default | SqlTypes.Rule | SqlTypes.Synonym | SqlTypes.Queue | SqlTypes.Sequence | SqlTypes.Aggregate },
                {1982, SqlTypes.FunctionObject | SqlTypes.View | SqlTypes.Table | SqlTypes.Procedure | SqlTypes.Default | SqlTypes.Rule | SqlTypes.Synonym | SqlTypes.Queue | SqlTypes.Sequence | SqlTypes.Aggregate },
                {2001, SqlTypes.FunctionObject | SqlTypes.View | SqlTypes.Table | SqlTypes.Procedure | SqlTypes.Default | SqlTypes.Rule | SqlTypes.Synonym | SqlTypes.Queue | SqlTypes.Sequence | SqlTypes.Aggregate },
                {1989, SqlTypes.FunctionObject | SqlTypes.View | SqlTypes.Table | SqlTypes.Procedure | SqlTypes.Default | SqlTypes.Rule | SqlTypes.Synonym | SqlTypes.Queue | SqlTypes.Sequence | SqlTypes.Aggregate },
                {2004,SqlTypes.User}
            };
        }

        /// <summary>
        /// CreateStatement symbol index type dictionary.
        /// </summary>
        public Dictionary<int, SqlTypes> TokenTypes
        {
            get
            {
                // Returns the checker's own dictionary instance, so entries added or removed
                // through it change what later checks use.
                return m_tokenTypes;
            }
        }

        /// <summary>
        /// Checks the token.
        /// </summary>
        /// <param name="token">Token to check</param>
        /// <param name="context">Current context</param>
        protected override void Check(Token token, CheckerContext context)
        {
            if (token == null)
            {
                throw new ArgumentNullException("token");
            }

            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            // Without a direct 2398 child no check is scheduled.
            var objectName = token.AsNonterminal.FindTokenNonRecursive(2398);
            if (objectName == null)
            {
                return;
            }

            // The SyntaxError is created here with the name's text and the name token as its
            // location, then passed inside the check rather than added as an error.
            var checkObjectExists = new ObjectExistCheck(
                new SyntaxError(GetErrorMessageTokenIndex(token.Symbol.Index), ObjectName.GetObjectName(objectName).GetText(), objectName),
                context.Highlighter.ChangesTracker.BaseLocation,
                ObjectName.GetObjectName(objectName), GetTypeByTokenIndex(token.Symbol.Index));

            context.Highlighter.AddMetadataCheck(checkObjectExists);
        }

        private SqlTypes GetTypeByTokenIndex(int tokenIndex)
        {
            // Symbols without an entry get SqlTypes.None instead of a KeyNotFoundException from
            // the indexer.
            if (!m_tokenTypes.ContainsKey(tokenIndex))
            {
                return SqlTypes.None;
            }
            return m_tokenTypes[tokenIndex];
        }

        private static string GetErrorMessageTokenIndex(int tokenIndex)
        {
            // Only 2004 gets the user message; every other symbol, mapped or not, gets the generic
            // object message.
            if (tokenIndex == 2004)
            {
                return Resource.ERRORUSERALREADYEXISTS;
            }
            return Resource.ERROROBJECTALREADYEXISTS;
        }
    }
}
