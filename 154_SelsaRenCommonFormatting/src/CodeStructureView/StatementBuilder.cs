/*
 * Captures, once per parsed statement token, the span of the whole statement and of its first
 * token. It then produces Statement objects that share those two spans but differ in type and
 * display text. Create, alter and drop statements get a text joined from the action name, a fixed
 * keyword phrase for the StatementType and the object name. Backup and other statements take the
 * caller's text as it is.
 */
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.GrammarParser.Tokens;
using System.Collections.Generic;
using System.Globalization;

namespace SelsaRen.Common.Formatting.CodeStructureView
{
    internal class StatementBuilder
    {
        private readonly BeginEndLocation m_firstTokenLocation;
        private readonly BeginEndLocation m_tokenLocation;

        /// <summary>
        /// When firstToken is omitted, the leftmost non-comment terminal of statementToken is used,
        /// so statementToken must be a nonterminal in that case. Every statement built by one
        /// builder shares these two BeginEndLocation objects rather than getting copies.
        /// </summary>
        public StatementBuilder(Token statementToken, Token firstToken = null)
        {
            if (firstToken == null)
                firstToken = statementToken.AsNonterminal.LeftmostTerminalNonComment;

            m_firstTokenLocation = new BeginEndLocation(new Location(ParsedTreeHelper.GetBeginLocation(firstToken)),
                new Location(ParsedTreeHelper.GetEndLocation(firstToken, false)));
            m_tokenLocation = new BeginEndLocation(new Location(ParsedTreeHelper.GetBeginLocation(statementToken)),
                new Location(ParsedTreeHelper.GetEndLocation(statementToken, true)));
        }

        /// <summary>
        /// The object name is used directly as the display text.
        /// </summary>
        public Statement BuildBackup(StatementType statementType, string objectName)
        {
            return new Statement(statementType, objectName, m_firstTokenLocation, m_tokenLocation);
        }

        public Statement BuildCreateAlterDrop(StatementType statementType, ActionType actionType, string objectName)
        {
            return new Statement(statementType, GetDisplayText(statementType, actionType, objectName),
                m_firstTokenLocation, m_tokenLocation);
        }

        public Statement BuildOther(string text)
        {
            return new Statement(StatementType.Other, text, m_firstTokenLocation, m_tokenLocation);
        }

        /// <summary>
        /// Keyword phrase for each type used in display text. GetDisplayText looks types up with
        /// the indexer, so a StatementType missing here, such as Other, throws
        /// KeyNotFoundException.
        /// </summary>
        private static Dictionary<StatementType, string> CreateStatementNames()
        {
            return new Dictionary<StatementType, string>
            {
                {StatementType.ApplicationRole, "APPLICATION ROLE"},
                {StatementType.Assemblies, "ASSEMBLIES"},
                {StatementType.AsymmetricKey, "ASYMMETRIC KEY"},
                {StatementType.Certificate, "CERTIFICATE"},
                {StatementType.Contract, "CONTRACT"},
                {StatementType.Credential, "CREDENTIAL"},
                {StatementType.Database, "DATABASE"},
                {StatementType.Endpoint, "ENDPOINT"},
                {StatementType.Function, "FUNCTION"},
                {StatementType.FullTextCatalog, "FULLTEXT CATALOG"},
                {StatementType.FullTextStopList, "FULLTEXT STOPLIST"},
                {StatementType.MessageType, "MESSAGE TYPE"},
                {StatementType.Login, "LOGIN"},
                {StatementType.PartitionFunction, "PARTITION FUNCTION"},
                {StatementType.PartitionSchema, "PARTITION SCHEMA"},
                {StatementType.Procedure, "PROCEDURE"},
                {StatementType.RemoteServiceBindings, "REMOTE SERVICE BINDINGS"},
                {StatementType.Role, "ROLE"},
                {StatementType.Route, "ROUTE"},
                {StatementType.Table, "TABLE"},
                {StatementType.Trigger, "TRIGGER"},
                {StatementType.Schema, "SCHEMA"},
                {StatementType.Synonym, "SYNONYM"},
                {StatementType.SearchPropertyList, "SEARCH PROPERTY LIST"},
                {StatementType.Sequance, "SEQUANCE"},
                {StatementType.Service, "SERVICE"},
                {StatementType.SymmetricKey, "SYMMETRIC KEY"},
                {StatementType.User, "USER"},
                {StatementType.View, "VIEW"},
                {StatementType.XmlSchemaCollection, "XML SCHEMA COLLECTION"}
            };
        }

        /// <summary>
        /// Uses the enum member's name in upper case, so Create becomes "CREATE".
        /// </summary>
        private static string GetActionName(ActionType actionType)
        {
            return actionType.ToString().ToUpperInvariant();
        }

        /// <summary>
        /// Example: Create, Procedure and "dbo.p" give "CREATE PROCEDURE dbo.p".
        /// </summary>
        private static string GetDisplayText(StatementType statementType, ActionType actionType, string text)
        {
            return string.Format(CultureInfo.InvariantCulture,
                "{0} {1} {2}", GetActionName(actionType), s_statementNames[statementType], text);
        }

        /// <summary>
        /// The static initializer fills this before any static method of the type first runs, even
        /// though the field is declared after them.
        /// </summary>
        private static readonly Dictionary<StatementType, string> s_statementNames = CreateStatementNames();

        public enum ActionType
        {
            Create,
            Alter,
            Drop
        }
    }
}
