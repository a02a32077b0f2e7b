/*
 * Builds Statement values for one parsed statement token. The constructor computes two source
 * spans once, one for the first token and one for the whole statement, and every Build method
 * reuses them. The Build methods differ only in the type and display text they pass.
 * BuildCreateAlterDrop composes its text from the action name, an object-kind label from a static
 * table, and the object name.
 */
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.GrammarParser.Tokens;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.CodeStructureView
{
    /// <summary>
    /// Class for building Statement out of AST and source
    /// </summary>
    internal class StatementBuilder
    {
        private readonly BeginEndLocation m_firstTokenLocation;
        private readonly BeginEndLocation m_tokenLocation;

        public enum ActionType {
            Create,
            Alter,
            Drop
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public StatementBuilder(Token statementToken, Token firstToken = null)
        {
            // With no first token given, the leftmost terminal that is not a comment is used, so a
            // leading comment does not start the first-token span.
            if(firstToken == null)
            {
                firstToken = statementToken.AsNonterminal.LeftmostTerminalNonComment;
            }

            m_firstTokenLocation =
                new BeginEndLocation(
                    new Location(ParsedTreeHelper.GetBeginLocation(firstToken)),
                    new Location(ParsedTreeHelper.GetEndLocation(firstToken, false)));

            m_tokenLocation =
                new BeginEndLocation(
                    new Location(ParsedTreeHelper.GetBeginLocation(statementToken)),
                    new Location(ParsedTreeHelper.GetEndLocation(statementToken, true)));
        }

        /// <summary>
        /// Builds Create/Alter/Drop statement
        /// </summary>
        /// <param name="objectName">Object name shown in the code structure viewer</param>
        public Statement BuildCreateAlterDrop(StatementType statementType, ActionType actionType, string objectName)
        {
            // statementType must be a key in s_statementNames; Other has no entry, and passing it
            // makes the dictionary lookup throw KeyNotFoundException.
            return new Statement(statementType, GetDisplayText(statementType, actionType, objectName), m_firstTokenLocation, m_tokenLocation);
        }

        /// <summary>
        /// Builds backup/restore statement
        /// </summary>
        /// <param name="objectName">Displayed text in the code structure viewer</param>
        public Statement BuildBackup(StatementType statementType, string objectName)
        {
            // The text is shown exactly as given, with no action or kind prefix.
            return new Statement(statementType, objectName, m_firstTokenLocation, m_tokenLocation);
        }

        /// <summary>
        /// Builds other statement
        /// </summary>
        /// <param name="text">Statement's display text</param>
        public Statement BuildOther(string text)
        {
            // Other needs no label lookup, so any text is accepted.
            return new Statement(StatementType.Other, text, m_firstTokenLocation, m_tokenLocation);
        }

        /// <summary>
        /// Maps each StatementType used in Create/Alter/Drop text to its label. It has no entry for
        /// Other, which DropStatementGenerator filters out before building.
        /// </summary>
        private static Dictionary<StatementType, string> CreateStatementNames()
        {
            return
                new Dictionary<StatementType, string>
                    {
                        { StatementType.ApplicationRole , "APPLICATION ROLE"},
                        { StatementType.Assemblies , "ASSEMBLIES"},
                        { StatementType.AsymmetricKey , "ASYMMETRIC KEY"},
                        { StatementType.Certificate , "CERTIFICATE"},
                        { StatementType.Contract , "CONTRACT"},
                        { StatementType.Credential , "CREDENTIAL"},
                        { StatementType.Database , "DATABASE"},
                        { StatementType.Endpoint , "ENDPOINT"},
                        { StatementType.Function , "FUNCTION"},
                        { StatementType.FullTextCatalog , "FULLTEXT CATALOG"},
                        { StatementType.FullTextStopList , "FULLTEXT STOPLIST"},
                        { StatementType.MessageType , "MESSAGE TYPE"},
                        { StatementType.Login , "LOGIN"},
                        { StatementType.PartitionFunction , "PARTITION FUNCTION"},
                        { StatementType.PartitionSchema , "PARTITION SCHEMA"},
                        { StatementType.Procedure , "PROCEDURE"},
                        { StatementType.RemoteServiceBindings , "REMOTE SERVICE BINDINGS"},
                        { StatementType.Role , "ROLE"},
                        { StatementType.Route , "ROUTE"},
                        { StatementType.Table , "TABLE"},
                        { StatementType.Trigger , "TRIGGER"},
                        { StatementType.Schema , "SCHEMA"},
                        { StatementType.Synonym , "SYNONYM"},
                        { StatementType.SearchPropertyList , "SEARCH PROPERTY LIST"},
                        { StatementType.Sequance , "SEQUANCE"},
                        { StatementType.Service , "SERVICE"},
                        { StatementType.SymmetricKey , "SYMMETRIC KEY"},
                        { StatementType.User , "USER"},
                        { StatementType.View , "VIEW"},
                        { StatementType.XmlSchemaCollection , "XML SCHEMA COLLECTION"},
                    };
        }

        private static readonly Dictionary<StatementType, string> s_statementNames = CreateStatementNames();

        /// <summary>
        /// Formats with the invariant culture; for example, Drop, Table and "dbo.T" give "DROP
        /// TABLE dbo.T".
        /// </summary>
        private static string GetDisplayText(StatementType statementType, ActionType actionType, string text)
        {
            return System.String.Format(
                System.Globalization.CultureInfo.InvariantCulture,
                "{0} {1} {2}", 
                GetActionName(actionType),
                s_statementNames[statementType],
                text);
        }

        private static string GetActionName(ActionType actionType)
        {
            // Upper-cases the enum member name, so Create becomes "CREATE"; renaming a member
            // changes the displayed text.
            return actionType.ToString().ToUpperInvariant();
        }
    }
}
