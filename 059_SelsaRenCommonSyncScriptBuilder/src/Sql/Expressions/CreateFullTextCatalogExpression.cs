/*
 * Wraps a parsed CREATE FULLTEXT CATALOG statement and turns it into ALTER, ALTER AUTHORIZATION
 * and DROP statements. With no earlier version, it emits the default-catalog switch, the
 * accent-sensitivity rebuild and the owner change that the statement asks for. With an earlier
 * version, it emits only what differs between the old and new statements. The static accent
 * helpers are internal so that other full-text catalog statements can share the same comparison.
 */
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    internal class CreateFullTextCatalogExpression : BaseExpression
    {
        private readonly CreateFullTextCatalogStatement m_statement;
        /// <summary>
        /// Reports that these statements are not to be run inside a transaction.
        /// </summary>
        public override bool AllowsTransaction
        {
            get
            {
                return false;
            }
        }
        public CreateFullTextCatalogExpression(CreateFullTextCatalogStatement statement, DatabaseLevelName qualifiedName)
            : base(statement, qualifiedName, ObjectType.FullTextCatalog)
        {
            m_statement = statement;
        }
        
        /// <summary>
        /// Replays the catalog's settings as separate ALTER statements, in a fixed order: default,
        /// accent rebuild, then owner.
        /// </summary>
        protected override TSqlFragment[] CreateAlterStatements(BuildOptions options)
        {
            var list = new List<TSqlFragment>();
            
            if (m_statement.IsDefault)
            {
                var alterFTCat = AlterFullTextCatalogExpression.CreateAlterStatement(m_statement.Name);
                alterFTCat.Action = AlterFullTextCatalogAction.AsDefault;
                list.Add(alterFTCat);
            }

            // An accent option is added only when the CREATE statement names one; a catalog with
            // no ACCENT_SENSITIVITY option gets no rebuild.
            OnOffFullTextCatalogOption option = GetAccentSensitivity(m_statement);
            if (option != null)
            {
                var alterFTCat = AlterFullTextCatalogExpression.CreateAlterStatement(m_statement.Name);
                alterFTCat.Action = AlterFullTextCatalogAction.Rebuild;
                alterFTCat.Options.Add(option);
                list.Add(alterFTCat);
            }

            if(m_statement.Owner != null)
            {
                list.Add(CreateAlterAuthorizationStatement(m_statement.Owner, SecurityObjectKind.FullTextCatalog, m_statement.Name));
            }

            // Returns null rather than an empty array when there is nothing to alter.
            return list.Count == 0 ? null : list.ToArray();
        }
        protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, BaseExpression oldExpression, BuildOptions options)
        {
            var existingStatement = (CreateFullTextCatalogStatement)oldExpression.OriginalStatement;
            var list = new List<TSqlFragment>();

            // The AS DEFAULT statement is emitted only when the catalog changes from non-default
            // to default.
            if (m_statement.IsDefault && !existingStatement.IsDefault)
            {
                var alterFTCat = AlterFullTextCatalogExpression.CreateAlterStatement(m_statement.Name);
                alterFTCat.Action = AlterFullTextCatalogAction.AsDefault;
                list.Add(alterFTCat);
            }

            var accentSensitivity = TryAlterAccentSensitivity(existingStatement, m_statement);
            if (accentSensitivity != null)
                list.Add(accentSensitivity);

            // Compares the old and new owners; a null result means no ownership statement is
            // needed.
            var owner = TryCreateAlterAuthorizationStatement(SecurityObjectKind.FullTextCatalog, m_statement.Name, existingStatement.Owner, m_statement.Owner);

            if (owner != null) 
                list.Add(owner);

            return list.Count == 0 ? null : list.ToArray();
        }
        
        /// <summary>
        /// The drop statement identifies the catalog by the CREATE statement's name alone.
        /// </summary>
        protected override TSqlFragment[] CreateDropStatements(ISqlGenerator sqlGenerator, BuildOptions options)
        {
            var statement1 = new DropFullTextCatalogStatement
            {
                Name = m_statement.Name
            };
            DropFullTextCatalogStatement statement = statement1;
            return new [] { statement };
        }

        /// <summary>
        /// Builds a REBUILD statement carrying the new accent option only when that option differs
        /// from the old one and is present. For example, old ON and new OFF gives a REBUILD with
        /// OFF. Old ON with no new option gives null, so leaving the option out never produces a
        /// rebuild.
        /// </summary>
        internal static AlterFullTextCatalogStatement TryAlterAccentSensitivity(FullTextCatalogStatement oldStatement, FullTextCatalogStatement newStatement)
        {
            var oldOption = GetAccentSensitivity(oldStatement);
            var newOption = GetAccentSensitivity(newStatement);

            AlterFullTextCatalogStatement result = null;

            if (!ValuesEqual(oldOption, newOption) 
                && newOption != null)
            {
                result = AlterFullTextCatalogExpression.CreateAlterStatement(newStatement.Name);
                result.Action = AlterFullTextCatalogAction.Rebuild;
                result.Options.Add(newOption);
            }
            
            return result;
        }
        private static OnOffFullTextCatalogOption GetAccentSensitivity(FullTextCatalogStatement statement)
        {
            // Takes the first option of kind AccentSensitivity, cast to its on/off form; null when
            // there is none.
            return statement.Options.Where(o => o.OptionKind == FullTextCatalogOptionKind.AccentSensitivity)
                .Select(o => (OnOffFullTextCatalogOption)o)
                .FirstOrDefault();
        }
        private static bool ValuesEqual(OnOffFullTextCatalogOption value1, OnOffFullTextCatalogOption value2)
        {
            // When either value is null, the values are equal only if both are null. So absent and
            // absent counts as equal, and absent and OFF does not.
            if (value1 == null || value2 == null)
                return value1 == value2;
            // When both values are present, only their ON/OFF state is compared.
            return (value1.OptionState == value2.OptionState);
        }
    }
}
