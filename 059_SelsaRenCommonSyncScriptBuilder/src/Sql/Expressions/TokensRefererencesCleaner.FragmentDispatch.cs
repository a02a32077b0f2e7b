/*
 * Routes a parsed T-SQL fragment from the ScriptDom parser to the Clean overload written for its
 * concrete statement class. The entry point takes the fragment as the base TSqlFragment. It finds
 * the first listed Alter, Create or Execute statement class that the fragment is, or derives from,
 * casts it, and calls the matching overload with the flag set to true. The method holds no state
 * and returns nothing, so any effect comes from the overload it reaches. Fragments of any other
 * class pass through without effect.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    public partial class TokensRefererencesCleaner
    {

        #region Methods
        /// <summary>
        /// Takes any fragment as its base type so callers need not know its class. The cast in each
        /// branch makes the compiler bind to the overload for that exact statement class rather
        /// than back to this method, so dispatch ends after one hop. The second argument gates all
        /// work: only a true value lets dispatch happen, and the value forwarded onward is the
        /// literal true rather than the caller's variable.
        /// </summary>
        public static void Clean(TSqlFragment statement, bool typeTest)
        {
            // A null fragment ends the call at once with no exception, so callers may pass
            // optional child fragments without checking them first.
            if (statement == null)
                return;

            // With the flag false the method does nothing at all, even for a listed statement
            // class, since every branch sits inside this block.
            if (typeTest)
            {
                // Each test is true when the runtime class equals the listed class or inherits
                // from it, which for these classes gives the same answer as an is check. The
                // branches are tried from top to bottom and the first hit wins, so if a class
                // derived from two listed classes, the one listed earlier would pick the overload;
                // reordering branches can change which overload runs. For example, a parsed ALTER
                // PROCEDURE yields an AlterProcedureStatement, fails every test above its own,
                // matches there, and is passed on after the cast. A class derived from
                // CreateTableStatement reaches the final branch through the subclass test. A
                // fragment that is not a statement, such as an expression, matches no branch and
                // falls out silently.
                if (statement.GetType() == typeof(AlterApplicationRoleStatement) || statement.GetType().IsSubclassOf(typeof(AlterApplicationRoleStatement)))
                    Clean((AlterApplicationRoleStatement)statement, true);
                else if (statement.GetType() == typeof(AlterAssemblyStatement) || statement.GetType().IsSubclassOf(typeof(AlterAssemblyStatement)))
                    Clean((AlterAssemblyStatement)statement, true);
                else if (statement.GetType() == typeof(AlterAsymmetricKeyStatement) || statement.GetType().IsSubclassOf(typeof(AlterAsymmetricKeyStatement)))
                    Clean((AlterAsymmetricKeyStatement)statement, true);
                else if (statement.GetType() == typeof(AlterCertificateStatement) || statement.GetType().IsSubclassOf(typeof(AlterCertificateStatement)))
                    Clean((AlterCertificateStatement)statement, true);
                else if (statement.GetType() == typeof(AlterCredentialStatement) || statement.GetType().IsSubclassOf(typeof(AlterCredentialStatement)))
                    Clean((AlterCredentialStatement)statement, true);
                else if (statement.GetType() == typeof(AlterEndpointStatement) || statement.GetType().IsSubclassOf(typeof(AlterEndpointStatement)))
                    Clean((AlterEndpointStatement)statement, true);
                else if (statement.GetType() == typeof(AlterFullTextCatalogStatement) || statement.GetType().IsSubclassOf(typeof(AlterFullTextCatalogStatement)))
                    Clean((AlterFullTextCatalogStatement)statement, true);
                else if (statement.GetType() == typeof(AlterFullTextIndexStatement) || statement.GetType().IsSubclassOf(typeof(AlterFullTextIndexStatement)))
                    Clean((AlterFullTextIndexStatement)statement, true);
                else if (statement.GetType() == typeof(AlterFullTextStopListStatement) || statement.GetType().IsSubclassOf(typeof(AlterFullTextStopListStatement)))
                    Clean((AlterFullTextStopListStatement)statement, true);
                else if (statement.GetType() == typeof(AlterFunctionStatement) || statement.GetType().IsSubclassOf(typeof(AlterFunctionStatement)))
                    Clean((AlterFunctionStatement)statement, true);
                else if (statement.GetType() == typeof(AlterIndexStatement) || statement.GetType().IsSubclassOf(typeof(AlterIndexStatement)))
                    Clean((AlterIndexStatement)statement, true);
                else if (statement.GetType() == typeof(AlterLoginStatement) || statement.GetType().IsSubclassOf(typeof(AlterLoginStatement)))
                    Clean((AlterLoginStatement)statement, true);
                else if (statement.GetType() == typeof(AlterMessageTypeStatement) || statement.GetType().IsSubclassOf(typeof(AlterMessageTypeStatement)))
                    Clean((AlterMessageTypeStatement)statement, true);
                else if (statement.GetType() == typeof(AlterPartitionFunctionStatement) || statement.GetType().IsSubclassOf(typeof(AlterPartitionFunctionStatement)))
                    Clean((AlterPartitionFunctionStatement)statement, true);
                else if (statement.GetType() == typeof(AlterProcedureStatement) || statement.GetType().IsSubclassOf(typeof(AlterProcedureStatement)))
                    Clean((AlterProcedureStatement)statement, true);
                else if (statement.GetType() == typeof(AlterQueueStatement) || statement.GetType().IsSubclassOf(typeof(AlterQueueStatement)))
                    Clean((AlterQueueStatement)statement, true);
                else if (statement.GetType() == typeof(AlterRemoteServiceBindingStatement) || statement.GetType().IsSubclassOf(typeof(AlterRemoteServiceBindingStatement)))
                    Clean((AlterRemoteServiceBindingStatement)statement, true);
                else if (statement.GetType() == typeof(AlterRouteStatement) || statement.GetType().IsSubclassOf(typeof(AlterRouteStatement)))
                    Clean((AlterRouteStatement)statement, true);
                else if (statement.GetType() == typeof(AlterSearchPropertyListStatement) || statement.GetType().IsSubclassOf(typeof(AlterSearchPropertyListStatement)))
                    Clean((AlterSearchPropertyListStatement)statement, true);
                else if (statement.GetType() == typeof(AlterSequenceStatement) || statement.GetType().IsSubclassOf(typeof(AlterSequenceStatement)))
                    Clean((AlterSequenceStatement)statement, true);
                else if (statement.GetType() == typeof(AlterServiceStatement) || statement.GetType().IsSubclassOf(typeof(AlterServiceStatement)))
                    Clean((AlterServiceStatement)statement, true);
                else if (statement.GetType() == typeof(AlterSymmetricKeyStatement) || statement.GetType().IsSubclassOf(typeof(AlterSymmetricKeyStatement)))
                    Clean((AlterSymmetricKeyStatement)statement, true);
                else if (statement.GetType() == typeof(AlterTableStatement) || statement.GetType().IsSubclassOf(typeof(AlterTableStatement)))
                    Clean((AlterTableStatement)statement, true);
                else if (statement.GetType() == typeof(AlterTriggerStatement) || statement.GetType().IsSubclassOf(typeof(AlterTriggerStatement)))
                    Clean((AlterTriggerStatement)statement, true);
                else if (statement.GetType() == typeof(AlterUserStatement) || statement.GetType().IsSubclassOf(typeof(AlterUserStatement)))
                    Clean((AlterUserStatement)statement, true);
                else if (statement.GetType() == typeof(AlterViewStatement) || statement.GetType().IsSubclassOf(typeof(AlterViewStatement)))
                    Clean((AlterViewStatement)statement, true);
                else if (statement.GetType() == typeof(ExecuteStatement) || statement.GetType().IsSubclassOf(typeof(ExecuteStatement)))
                    Clean((ExecuteStatement)statement, true);
                else if (statement.GetType() == typeof(CreateDatabaseStatement) || statement.GetType().IsSubclassOf(typeof(CreateDatabaseStatement)))
                    Clean((CreateDatabaseStatement)statement, true);
                else if (statement.GetType() == typeof(CreateTypeStatement) || statement.GetType().IsSubclassOf(typeof(CreateTypeStatement)))
                    Clean((CreateTypeStatement)statement, true);
                else if (statement.GetType() == typeof(CreateTriggerStatement) || statement.GetType().IsSubclassOf(typeof(CreateTriggerStatement)))
                    Clean((CreateTriggerStatement)statement, true);
                else if (statement.GetType() == typeof(CreateSynonymStatement) || statement.GetType().IsSubclassOf(typeof(CreateSynonymStatement)))
                    Clean((CreateSynonymStatement)statement, true);
                else if (statement.GetType() == typeof(CreateSymmetricKeyStatement) || statement.GetType().IsSubclassOf(typeof(CreateSymmetricKeyStatement)))
                    Clean((CreateSymmetricKeyStatement)statement, true);
                else if (statement.GetType() == typeof(CreateRouteStatement) || statement.GetType().IsSubclassOf(typeof(CreateRouteStatement)))
                    Clean((CreateRouteStatement)statement, true);
                else if (statement.GetType() == typeof(CreateRuleStatement) || statement.GetType().IsSubclassOf(typeof(CreateRuleStatement)))
                    Clean((CreateRuleStatement)statement, true);
                else if (statement.GetType() == typeof(CreateServiceStatement) || statement.GetType().IsSubclassOf(typeof(CreateServiceStatement)))
                    Clean((CreateServiceStatement)statement, true);
                else if (statement.GetType() == typeof(CreateXmlSchemaCollectionStatement) || statement.GetType().IsSubclassOf(typeof(CreateXmlSchemaCollectionStatement)))
                    Clean((CreateXmlSchemaCollectionStatement)statement, true);
                else if (statement.GetType() == typeof(CreateSequenceStatement) || statement.GetType().IsSubclassOf(typeof(CreateSequenceStatement)))
                    Clean((CreateSequenceStatement)statement, true);
                else if (statement.GetType() == typeof(CreateUserStatement) || statement.GetType().IsSubclassOf(typeof(CreateUserStatement)))
                    Clean((CreateUserStatement)statement, true);
                else if (statement.GetType() == typeof(CreateSearchPropertyListStatement) || statement.GetType().IsSubclassOf(typeof(CreateSearchPropertyListStatement)))
                    Clean((CreateSearchPropertyListStatement)statement, true);
                else if (statement.GetType() == typeof(CreateRemoteServiceBindingStatement) || statement.GetType().IsSubclassOf(typeof(CreateRemoteServiceBindingStatement)))
                    Clean((CreateRemoteServiceBindingStatement)statement, true);
                else if (statement.GetType() == typeof(CreateQueueStatement) || statement.GetType().IsSubclassOf(typeof(CreateQueueStatement)))
                    Clean((CreateQueueStatement)statement, true);
                else if (statement.GetType() == typeof(CreateProcedureStatement) || statement.GetType().IsSubclassOf(typeof(CreateProcedureStatement)))
                    Clean((CreateProcedureStatement)statement, true);
                else if (statement.GetType() == typeof(CreatePartitionSchemeStatement) || statement.GetType().IsSubclassOf(typeof(CreatePartitionSchemeStatement)))
                    Clean((CreatePartitionSchemeStatement)statement, true);
                else if (statement.GetType() == typeof(CreatePartitionFunctionStatement) || statement.GetType().IsSubclassOf(typeof(CreatePartitionFunctionStatement)))
                    Clean((CreatePartitionFunctionStatement)statement, true);
                else if (statement.GetType() == typeof(CreateMessageTypeStatement) || statement.GetType().IsSubclassOf(typeof(CreateMessageTypeStatement)))
                    Clean((CreateMessageTypeStatement)statement, true);
                else if (statement.GetType() == typeof(CreateSchemaStatement) || statement.GetType().IsSubclassOf(typeof(CreateSchemaStatement)))
                    Clean((CreateSchemaStatement)statement, true);
                else if (statement.GetType() == typeof(CreateLoginStatement) || statement.GetType().IsSubclassOf(typeof(CreateLoginStatement)))
                    Clean((CreateLoginStatement)statement, true);
                else if (statement.GetType() == typeof(CreateIndexStatement) || statement.GetType().IsSubclassOf(typeof(CreateIndexStatement)))
                    Clean((CreateIndexStatement)statement, true);
                else if (statement.GetType() == typeof(CreateFunctionStatement) || statement.GetType().IsSubclassOf(typeof(CreateFunctionStatement)))
                    Clean((CreateFunctionStatement)statement, true);
                else if (statement.GetType() == typeof(CreateFullTextStopListStatement) || statement.GetType().IsSubclassOf(typeof(CreateFullTextStopListStatement)))
                    Clean((CreateFullTextStopListStatement)statement, true);
                else if (statement.GetType() == typeof(CreateFullTextIndexStatement) || statement.GetType().IsSubclassOf(typeof(CreateFullTextIndexStatement)))
                    Clean((CreateFullTextIndexStatement)statement, true);
                else if (statement.GetType() == typeof(CreateFullTextCatalogStatement) || statement.GetType().IsSubclassOf(typeof(CreateFullTextCatalogStatement)))
                    Clean((CreateFullTextCatalogStatement)statement, true);
                else if (statement.GetType() == typeof(CreateViewStatement) || statement.GetType().IsSubclassOf(typeof(CreateViewStatement)))
                    Clean((CreateViewStatement)statement, true);
                else if (statement.GetType() == typeof(CreateEventNotificationStatement) || statement.GetType().IsSubclassOf(typeof(CreateEventNotificationStatement)))
                    Clean((CreateEventNotificationStatement)statement, true);
                else if (statement.GetType() == typeof(CreateEndpointStatement) || statement.GetType().IsSubclassOf(typeof(CreateEndpointStatement)))
                    Clean((CreateEndpointStatement)statement, true);
                else if (statement.GetType() == typeof(CreateDefaultStatement) || statement.GetType().IsSubclassOf(typeof(CreateDefaultStatement)))
                    Clean((CreateDefaultStatement)statement, true);
                else if (statement.GetType() == typeof(CreateRoleStatement) || statement.GetType().IsSubclassOf(typeof(CreateRoleStatement)))
                    Clean((CreateRoleStatement)statement, true);
                else if (statement.GetType() == typeof(CreateCredentialStatement) || statement.GetType().IsSubclassOf(typeof(CreateCredentialStatement)))
                    Clean((CreateCredentialStatement)statement, true);
                else if (statement.GetType() == typeof(CreateContractStatement) || statement.GetType().IsSubclassOf(typeof(CreateContractStatement)))
                    Clean((CreateContractStatement)statement, true);
                else if (statement.GetType() == typeof(CreateColumnStoreIndexStatement) || statement.GetType().IsSubclassOf(typeof(CreateColumnStoreIndexStatement)))
                    Clean((CreateColumnStoreIndexStatement)statement, true);
                else if (statement.GetType() == typeof(CreateCertificateStatement) || statement.GetType().IsSubclassOf(typeof(CreateCertificateStatement)))
                    Clean((CreateCertificateStatement)statement, true);
                else if (statement.GetType() == typeof(CreateAsymmetricKeyStatement) || statement.GetType().IsSubclassOf(typeof(CreateAsymmetricKeyStatement)))
                    Clean((CreateAsymmetricKeyStatement)statement, true);
                else if (statement.GetType() == typeof(CreateAssemblyStatement) || statement.GetType().IsSubclassOf(typeof(CreateAssemblyStatement)))
                    Clean((CreateAssemblyStatement)statement, true);
                else if (statement.GetType() == typeof(CreateApplicationRoleStatement) || statement.GetType().IsSubclassOf(typeof(CreateApplicationRoleStatement)))
                    Clean((CreateApplicationRoleStatement)statement, true);
                else if (statement.GetType() == typeof(CreateAggregateStatement) || statement.GetType().IsSubclassOf(typeof(CreateAggregateStatement)))
                    Clean((CreateAggregateStatement)statement, true);
                else if (statement.GetType() == typeof(CreateTableStatement) || statement.GetType().IsSubclassOf(typeof(CreateTableStatement)))
                    Clean((CreateTableStatement)statement, true);
            }
        }

        #endregion
    }
}
