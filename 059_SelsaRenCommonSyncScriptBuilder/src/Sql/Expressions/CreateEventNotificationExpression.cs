/*
 * Wraps a parsed CREATE EVENT NOTIFICATION statement as an expression of kind EventNotification.
 * When asked for drop statements, it builds a single DROP EVENT NOTIFICATION that reuses the
 * original statement's scope and name.
 */
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    internal class CreateEventNotificationExpression 
        : BaseExpression
    {
        private readonly CreateEventNotificationStatement m_statement;
        
        public CreateEventNotificationExpression(CreateEventNotificationStatement statement, IObjectName qualifiedName)
            : base(statement, qualifiedName, ObjectType.EventNotification)
        {
            m_statement = statement;
        }
        
        protected override TSqlFragment[] CreateDropStatements(ISqlGenerator sqlGenerator, BuildOptions options)
        {
            DropEventNotificationStatement statement = new DropEventNotificationStatement()
            {
                Scope = m_statement.Scope,
            };
            // The drop names only the one notification this statement created, so the
            // Notifications list holds exactly one entry.
            statement.Notifications.Add(m_statement.Name);

            return new [] { statement };
        }
    }
}
