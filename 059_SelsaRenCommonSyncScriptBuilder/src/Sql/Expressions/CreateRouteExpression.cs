/*
 * Turns a parsed CREATE ROUTE statement into the ALTER ROUTE, ALTER AUTHORIZATION and DROP ROUTE
 * statements that bring a database route in line with it. Without an old route, every route option
 * is copied into one ALTER ROUTE. When comparing against an old route, the ALTER ROUTE holds only
 * the options that are new or whose literal differs, collected through RouteOptionsHandler, which
 * SelectChanges receives. Ownership is handled apart from options, so each alter array holds zero,
 * one or two statements.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;
using System.Linq;
using System.Collections.Generic;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    internal class CreateRouteExpression : BaseExpression
    {
        private readonly CreateRouteStatement m_statement;

        public CreateRouteExpression(CreateRouteStatement statement, DatabaseLevelName qualifiedName)
            : base(statement, qualifiedName, ObjectType.Route)
        {
            m_statement = statement;
        }

        /// <summary>
        /// Emits an ALTER ROUTE with all options when there is at least one, then an owner change
        /// when AUTHORIZATION was given. A route with neither yields an empty array.
        /// </summary>
        protected override TSqlFragment[] CreateAlterStatements(BuildOptions options)
        {
            List<TSqlFragment> statements = new List<TSqlFragment>();
            if (m_statement.RouteOptions.Count > 0)
            {
                AlterRouteStatement statement = CreateAlterStatement(m_statement.Name);
                AddToList(statement.RouteOptions, m_statement.RouteOptions);
                statements.Add(statement);
            }
            if (m_statement.Owner != null)
            {
                statements.Add(CreateAlterAuthorizationStatement(m_statement.Owner, SecurityObjectKind.Route, m_statement.Name));
            }

            return statements.ToArray();
        }

        protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, BaseExpression oldExpression, BuildOptions options)
        {
            // The old expression must wrap a CREATE ROUTE statement, or this cast throws an
            // InvalidCastException.
            CreateRouteStatement oldStatement = (CreateRouteStatement)oldExpression.OriginalStatement;
            AlterRouteStatement alterStatement = BuildAlterStatement(sqlGenerator, oldStatement, m_statement);

            List<TSqlFragment> statements = new List<TSqlFragment>();
            // An ALTER ROUTE with no options would say nothing, so it is only emitted when the
            // comparison put at least one option into it.
            if (alterStatement.RouteOptions.Count > 0)
            {
                statements.Add(alterStatement);
            }

            // A null result adds no owner statement.
            var alterAuthorizationStatement = TryCreateAlterAuthorizationStatement(SecurityObjectKind.Route, m_statement.Name, oldStatement.Owner, m_statement.Owner);
            if (alterAuthorizationStatement != null)
            {
                statements.Add(alterAuthorizationStatement);
            }

            return statements.ToArray();
        }

        protected override TSqlFragment[] CreateDropStatements(ISqlGenerator sqlGenerator, BuildOptions options)
        {
            DropRouteStatement statement = new DropRouteStatement { Name = m_statement.Name };
            return new[] { statement };
        }

        private static AlterRouteStatement CreateAlterStatement(Identifier name)
        {
            AlterRouteStatement statement = new AlterRouteStatement { Name = name };
            return statement;
        }

        /// <summary>
        /// The alter statement starts with no options. The handler fills its RouteOptions as
        /// SelectChanges works through the old and new option lists.
        /// </summary>
        internal static AlterRouteStatement BuildAlterStatement(ISqlGenerator sqlGenerator, RouteStatement oldStatement, RouteStatement statement)
        {
            var alterStatement = CreateAlterStatement(statement.Name);

            SelectChanges(oldStatement.RouteOptions, statement.RouteOptions, new RouteOptionsHandler(sqlGenerator, alterStatement));

            return alterStatement;
        }

        /// <summary>
        /// Options are keyed and matched by OptionKind. GetMatchingValue returns the first entry of
        /// the searched kind, or null when the list has none.
        /// </summary>
        private class RouteOptionsHandler : IValuesHandler<RouteOptionKind, RouteOption>
        {
            private readonly AlterRouteStatement m_alterStatement;
            private readonly ISqlGenerator m_sqlGenerator;

            public RouteOptionsHandler(ISqlGenerator sqlGenerator, AlterRouteStatement alterStatement)
            {
                m_alterStatement = alterStatement;
                m_sqlGenerator = sqlGenerator;
            }

            public RouteOptionKind GetKey(ValueEntry<RouteOption> value)
            {
                return value.Entry.OptionKind;
            }

            public RouteOption GetMatchingValue(IList<ValueEntry<RouteOption>> values, ValueEntry<RouteOption> searchedValue)
            {
                return
                    (from v in values
                     where (v.Entry.OptionKind == searchedValue.Entry.OptionKind)
                     select v.Entry).FirstOrDefault();
            }

            /// <summary>
            /// The kind already matched, so only the literal is compared. For example, LIFETIME 60
            /// against LIFETIME 120 counts as changed.
            /// </summary>
            public bool IsValueChanged(RouteOption oldValue, RouteOption newValue)
            {
                if (!ValuesEqual(m_sqlGenerator, oldValue.Literal, newValue.Literal))
                {
                    return true;
                }
                return false;
            }

            public void AddNewValue(RouteOption newValue)
            {
                m_alterStatement.RouteOptions.Add(newValue);
            }

            /// <summary>
            /// The new option replaces the old one just by being listed in the ALTER ROUTE, so the
            /// old value is not used.
            /// </summary>
            public void AddValueChange(RouteOption oldValue, RouteOption newValue)
            {
                m_alterStatement.RouteOptions.Add(newValue);
            }

            public void AddDropValues(RouteOption oldValue)
            {
            }
        }
    }
}
