/*
 * Handles a USE statement by registering a metadata check that the named database exists, and by
 * recording the statement's location together with the database name. The existence check is not
 * run here. It is handed to the highlighter with the change tracker's base location and a prepared
 * error, so any "database does not exist" error comes from that later check.
 */
using SelsaRen.Common.Formatting.Properties;
using System;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata;
using SelsaRen.Common.GrammarParser.Symbols;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ScriptObjects
{
    /// <summary>
    /// USE statement checker
    /// </summary>
    class UseStatementLoader : Checker
    {
        #region Methods

        /// <summary>
        /// Check checker
        /// </summary>
        /// <param name="token">Token</param>
        /// <param name="context">Checker context</param>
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

            // Without a highlighter there is nowhere to register the check or the USE entry, so
            // the token is skipped instead of throwing.
            if (context.Highlighter == null) { return; }

            NonterminalToken currentToken = token as NonterminalToken;

            // Only nonterminal tokens have children to search, so any other token is ignored.
            if (currentToken == null) { return; }

            Token databaseName = currentToken.FindTokenNonRecursive(SqlProductions.IDENTIFIERVARIABLE);
            ObjectName objectName = ObjectName.GetObjectName(databaseName);

            context.Highlighter.AddMetadataCheck(new ObjectNotExistCheck(new SyntaxError(Resource.ERRORNOTEXISTDATABASE, objectName.Name, databaseName), context.Highlighter.ChangesTracker.BaseLocation, objectName, SqlTypes.Database));
            // The same name that goes into the existence check is registered here, paired with the
            // statement's location.
            context.Highlighter.AddUseStatement(new Location(currentToken.Location), objectName.Name);
        }

        #endregion Methods
    }
}
