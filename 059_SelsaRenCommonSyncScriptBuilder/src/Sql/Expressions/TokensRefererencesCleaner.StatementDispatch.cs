/*
 * Routes a parsed T-SQL statement to the cleaning routine written for its particular kind, and
 * sends anything it cannot place to a generic fragment cleaner. The method tests the statement's
 * runtime type against a fixed list of ScriptDom statement classes, from top to bottom, and the
 * first class that equals the runtime type or is one of its ancestors wins. The matching branch
 * casts the statement so that C# overload resolution picks the CleanType or Clean overload
 * declared for that static type. It then passes true and returns at once. No field or shared state
 * is read or written here; the only inputs are the statement and the flag.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;
namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    public partial class TokensRefererencesCleaner
    {
        /// <summary>
        /// Takes a statement that may be null and a flag that switches the type tests on or off.
        /// With the flag set, the runtime type is compared against each listed class in turn.
        /// Without it, or when no listed class matches, the statement goes to the TSqlFragment
        /// overload with the flag cleared. Nothing is returned, and every effect comes from
        /// whichever overload receives the call. For a non-null statement exactly one such call is
        /// made, because every matching branch returns right after its call and the fallback comes
        /// last.
        /// </summary>
        private static void CleanType(TSqlStatement statement, bool typeTest)
        {
            // A null statement ends the call before any GetType() call, which would otherwise
            // throw NullReferenceException. It also ends before the fallback, so no overload is
            // ever reached from this method with a null argument.
            if (statement == null) { return; }
            // When typeTest is false the whole chain is skipped and control drops straight to the
            // TSqlFragment fallback at the end. For example, an IfStatement passed with false
            // never reaches the IfStatement overload. It goes to the generic fragment cleaner with
            // false, exactly as a statement of an unlisted class would.
            if(typeTest)
            {
                // Each test pairs an exact-type comparison with IsSubclassOf, because IsSubclassOf
                // returns false when both types are the same. Together they accept the listed
                // class or anything derived from it. ExecuteStatement is tested first, so any
                // class deriving from it is handled here, whatever later entries it might also
                // match.
                if (statement.GetType() == typeof(ExecuteStatement) || statement.GetType().IsSubclassOf(typeof(ExecuteStatement)))
                {
                    // The explicit cast is what selects the overload, because C# binds by the
                    // argument's static type. For the CleanType branches, dropping the cast would
                    // leave the static type as TSqlStatement, so the call would bind to this same
                    // method and recurse without end. This branch and some others call a method
                    // named Clean instead. The cast only chooses among overloads of the name
                    // actually written, so the name must match the method that declares the
                    // ExecuteStatement parameter. The return keeps the statement away from every
                    // later test and from the fallback.
                    Clean((ExecuteStatement)statement, true);
                    return;
                }

                // Any class derived from ViewStatementBody lands here, since the test accepts
                // subclasses. The cast is a reference conversion, so the overload receives the
                // very node object the caller passed in, not a copy.
                if (statement.GetType() == typeof(ViewStatementBody) || statement.GetType().IsSubclassOf(typeof(ViewStatementBody)))
                {
                CleanType((ViewStatementBody)statement, true);
                return;
                }

                // The overload receives the statement typed as TriggerStatementBody, which exposes
                // members that TSqlStatement does not declare. Matching on type before the call is
                // what makes that typed access possible without further casts inside the overload.
                if (statement.GetType() == typeof(TriggerStatementBody) || statement.GetType().IsSubclassOf(typeof(TriggerStatementBody)))
                {
                CleanType((TriggerStatementBody)statement, true);
                return;
                }

                // Testing a base class such as ProcedureStatementBodyBase gathers every class
                // derived from it into this one branch. A class deriving from it is routed here
                // without a dedicated entry, while a class unrelated to every listed type falls
                // through to the generic fallback.
                if (statement.GetType() == typeof(ProcedureStatementBodyBase) || statement.GetType().IsSubclassOf(typeof(ProcedureStatementBodyBase)))
                {
                CleanType((ProcedureStatementBodyBase)statement, true);
                return;
                }

                if (statement.GetType() == typeof(DeclareTableVariableStatement) || statement.GetType().IsSubclassOf(typeof(DeclareTableVariableStatement)))
                {
                CleanType((DeclareTableVariableStatement)statement, true);
                return;
                }

                // StatementWithCtesAndXmlNamespaces is a broad base class tested early, so every
                // class derived from it stops here. A branch for one of those derived classes
                // placed further down would never run. A more specific branch must sit above the
                // branch for its base class to take effect.
                if (statement.GetType() == typeof(StatementWithCtesAndXmlNamespaces) || statement.GetType().IsSubclassOf(typeof(StatementWithCtesAndXmlNamespaces)))
                {
                CleanType((StatementWithCtesAndXmlNamespaces)statement, true);
                return;
                }

                // A BEGIN ... END block is handed to its overload as a single node. This method
                // makes only this one call for the block and then returns, so whatever happens to
                // the statements inside depends entirely on that overload.
                if (statement.GetType() == typeof(BeginEndBlockStatement) || statement.GetType().IsSubclassOf(typeof(BeginEndBlockStatement)))
                {
                CleanType((BeginEndBlockStatement)statement, true);
                return;
                }

                // Transaction statements are matched through the shared base TransactionStatement.
                // Every class derived from it therefore goes to one overload, which receives it
                // typed as that base.
                if (statement.GetType() == typeof(TransactionStatement) || statement.GetType().IsSubclassOf(typeof(TransactionStatement)))
                {
                CleanType((TransactionStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(BreakStatement) || statement.GetType().IsSubclassOf(typeof(BreakStatement)))
                {
                CleanType((BreakStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(ContinueStatement) || statement.GetType().IsSubclassOf(typeof(ContinueStatement)))
                {
                CleanType((ContinueStatement)statement, true);
                return;
                }
                
                // CREATE DEFAULT is sent to a Clean overload while most neighbouring branches call
                // CleanType. The cast chooses among overloads of the name written here only, so
                // this call must name the method that declares a CreateDefaultStatement parameter.
                if (statement.GetType() == typeof(CreateDefaultStatement) || statement.GetType().IsSubclassOf(typeof(CreateDefaultStatement)))
                {
                    Clean((CreateDefaultStatement)statement, true);
                    return;
                }
                
                if (statement.GetType() == typeof(CreateRuleStatement) || statement.GetType().IsSubclassOf(typeof(CreateRuleStatement)))
                {
                    Clean((CreateRuleStatement)statement, true);
                    return;
                }

                // The order among these entries decides where a class goes if its ancestors
                // include more than one listed type. Such a class takes the earliest branch it
                // matches, which is why entries should not be reordered without checking the class
                // hierarchy.
                if (statement.GetType() == typeof(DeclareVariableStatement) || statement.GetType().IsSubclassOf(typeof(DeclareVariableStatement)))
                {
                CleanType((DeclareVariableStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(GoToStatement) || statement.GetType().IsSubclassOf(typeof(GoToStatement)))
                {
                CleanType((GoToStatement)statement, true);
                return;
                }

                // Tracing a statement whose runtime type is IfStatement with typeTest true: every
                // earlier condition fails on both its halves. This equality succeeds, the cast
                // yields an IfStatement reference, and CleanType(IfStatement, true) runs. The
                // return then skips every test below as well as the fallback.
                if (statement.GetType() == typeof(IfStatement) || statement.GetType().IsSubclassOf(typeof(IfStatement)))
                {
                CleanType((IfStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(LabelStatement) || statement.GetType().IsSubclassOf(typeof(LabelStatement)))
                {
                CleanType((LabelStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(WhileStatement) || statement.GetType().IsSubclassOf(typeof(WhileStatement)))
                {
                CleanType((WhileStatement)statement, true);
                return;
                }
                
                // CREATE SCHEMA also goes to a Clean overload, while the DropSchemaStatement and
                // AlterSchemaStatement branches further down use CleanType. Each call binds only
                // within the method name written at that call.
                if (statement.GetType() == typeof(CreateSchemaStatement) || statement.GetType().IsSubclassOf(typeof(CreateSchemaStatement)))
                {
                    Clean((CreateSchemaStatement)statement, true);
                    return;
                }

                // WaitForStatement is tested here and WaitForSupportedStatement much later, each
                // with its own branch. A class matching both entries takes this earlier one.
                if (statement.GetType() == typeof(WaitForStatement) || statement.GetType().IsSubclassOf(typeof(WaitForStatement)))
                {
                CleanType((WaitForStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(ReadTextStatement) || statement.GetType().IsSubclassOf(typeof(ReadTextStatement)))
                {
                CleanType((ReadTextStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(TextModificationStatement) || statement.GetType().IsSubclassOf(typeof(TextModificationStatement)))
                {
                CleanType((TextModificationStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(LineNoStatement) || statement.GetType().IsSubclassOf(typeof(LineNoStatement)))
                {
                CleanType((LineNoStatement)statement, true);
                return;
                }

                // SecurityStatement and SecurityStatementBody80 are separate entries, and each
                // accepts its own subclasses. A class deriving from both would be taken here,
                // because this test runs first.
                if (statement.GetType() == typeof(SecurityStatement) || statement.GetType().IsSubclassOf(typeof(SecurityStatement)))
                {
                CleanType((SecurityStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(AlterAuthorizationStatement) || statement.GetType().IsSubclassOf(typeof(AlterAuthorizationStatement)))
                {
                CleanType((AlterAuthorizationStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(SecurityStatementBody80) || statement.GetType().IsSubclassOf(typeof(SecurityStatementBody80)))
                {
                CleanType((SecurityStatementBody80)statement, true);
                return;
                }

                if (statement.GetType() == typeof(PrintStatement) || statement.GetType().IsSubclassOf(typeof(PrintStatement)))
                {
                CleanType((PrintStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(SequenceStatement) || statement.GetType().IsSubclassOf(typeof(SequenceStatement)))
                {
                CleanType((SequenceStatement)statement, true);
                return;
                }

                // DropObjectsStatement is tested well before the other drop branches. Those later
                // drop branches are reached only by classes that do not derive from
                // DropObjectsStatement, because any class that does is taken here first.
                if (statement.GetType() == typeof(DropObjectsStatement) || statement.GetType().IsSubclassOf(typeof(DropObjectsStatement)))
                {
                CleanType((DropObjectsStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(AssemblyStatement) || statement.GetType().IsSubclassOf(typeof(AssemblyStatement)))
                {
                CleanType((AssemblyStatement)statement, true);
                return;
                }

                // CREATE XML SCHEMA COLLECTION is sent to a Clean overload, while the ALTER and
                // DROP forms just below go to CleanType overloads. Each call binds to the method
                // of the name written at that call that declares the matching parameter type.
                if (statement.GetType() == typeof(CreateXmlSchemaCollectionStatement) || statement.GetType().IsSubclassOf(typeof(CreateXmlSchemaCollectionStatement)))
                {
                    Clean((CreateXmlSchemaCollectionStatement)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(AlterXmlSchemaCollectionStatement) || statement.GetType().IsSubclassOf(typeof(AlterXmlSchemaCollectionStatement)))
                {
                CleanType((AlterXmlSchemaCollectionStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(DropXmlSchemaCollectionStatement) || statement.GetType().IsSubclassOf(typeof(DropXmlSchemaCollectionStatement)))
                {
                CleanType((DropXmlSchemaCollectionStatement)statement, true);
                return;
                }
                
                // ALTER TABLE goes to a Clean overload. Only the return after it stops an
                // AlterTableStatement from being tested against every remaining entry and then
                // handed to the generic fallback as well.
                if (statement.GetType() == typeof(AlterTableStatement) || statement.GetType().IsSubclassOf(typeof(AlterTableStatement)))
                {
                    Clean((AlterTableStatement)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(EnableDisableTriggerStatement) || statement.GetType().IsSubclassOf(typeof(EnableDisableTriggerStatement)))
                {
                CleanType((EnableDisableTriggerStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(TryCatchStatement) || statement.GetType().IsSubclassOf(typeof(TryCatchStatement)))
                {
                CleanType((TryCatchStatement)statement, true);
                return;
                }
                
                if (statement.GetType() == typeof(CreateTypeStatement) || statement.GetType().IsSubclassOf(typeof(CreateTypeStatement)))
                {
                    Clean((CreateTypeStatement)statement, true);
                    return;
                }
                
                if (statement.GetType() == typeof(CreateSynonymStatement) || statement.GetType().IsSubclassOf(typeof(CreateSynonymStatement)))
                {
                    Clean((CreateSynonymStatement)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(RouteStatement) || statement.GetType().IsSubclassOf(typeof(RouteStatement)))
                {
                CleanType((RouteStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(QueueStatement) || statement.GetType().IsSubclassOf(typeof(QueueStatement)))
                {
                CleanType((QueueStatement)statement, true);
                return;
                }

                // IndexDefinition and IndexStatement are tested in that order. The index-related
                // entries further down, for full-text, spatial and columnstore indexes, are
                // reached only by classes that do not derive from IndexStatement. Any class that
                // does derive from it is taken by that earlier branch.
                if (statement.GetType() == typeof(IndexDefinition) || statement.GetType().IsSubclassOf(typeof(IndexDefinition)))
                {
                CleanType((IndexDefinition)statement, true);
                return;
                }

                if (statement.GetType() == typeof(IndexStatement) || statement.GetType().IsSubclassOf(typeof(IndexStatement)))
                {
                CleanType((IndexStatement)statement, true);
                return;
                }
                
                if (statement.GetType() == typeof(CreateFullTextIndexStatement) || statement.GetType().IsSubclassOf(typeof(CreateFullTextIndexStatement)))
                {
                    Clean((CreateFullTextIndexStatement)statement, true);
                    return;
                }
                
                if (statement.GetType() == typeof(CreateEventNotificationStatement) || statement.GetType().IsSubclassOf(typeof(CreateEventNotificationStatement)))
                {
                    Clean((CreateEventNotificationStatement)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(MasterKeyStatement) || statement.GetType().IsSubclassOf(typeof(MasterKeyStatement)))
                {
                CleanType((MasterKeyStatement)statement, true);
                return;
                }

                // ApplicationRoleStatement is tested before RoleStatement. If a class derives from
                // both, the application-role branch takes it; swapping the two entries would send
                // it to the broader role overload instead.
                if (statement.GetType() == typeof(ApplicationRoleStatement) || statement.GetType().IsSubclassOf(typeof(ApplicationRoleStatement)))
                {
                CleanType((ApplicationRoleStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(RoleStatement) || statement.GetType().IsSubclassOf(typeof(RoleStatement)))
                {
                CleanType((RoleStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(DropUnownedObjectStatement) || statement.GetType().IsSubclassOf(typeof(DropUnownedObjectStatement)))
                {
                CleanType((DropUnownedObjectStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(UserStatement) || statement.GetType().IsSubclassOf(typeof(UserStatement)))
                {
                CleanType((UserStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(CreateStatisticsStatement) || statement.GetType().IsSubclassOf(typeof(CreateStatisticsStatement)))
                {
                CleanType((CreateStatisticsStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(UpdateStatisticsStatement) || statement.GetType().IsSubclassOf(typeof(UpdateStatisticsStatement)))
                {
                CleanType((UpdateStatisticsStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(ReturnStatement) || statement.GetType().IsSubclassOf(typeof(ReturnStatement)))
                {
                CleanType((ReturnStatement)statement, true);
                return;
                }

                // DeclareCursorStatement precedes CursorStatement. A class that derives from both
                // therefore reaches its dedicated declare-cursor overload. If the order were
                // reversed, the broader branch would catch it first.
                if (statement.GetType() == typeof(DeclareCursorStatement) || statement.GetType().IsSubclassOf(typeof(DeclareCursorStatement)))
                {
                CleanType((DeclareCursorStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(SetVariableStatement) || statement.GetType().IsSubclassOf(typeof(SetVariableStatement)))
                {
                CleanType((SetVariableStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(CursorStatement) || statement.GetType().IsSubclassOf(typeof(CursorStatement)))
                {
                CleanType((CursorStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(OpenSymmetricKeyStatement) || statement.GetType().IsSubclassOf(typeof(OpenSymmetricKeyStatement)))
                {
                CleanType((OpenSymmetricKeyStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(CloseSymmetricKeyStatement) || statement.GetType().IsSubclassOf(typeof(CloseSymmetricKeyStatement)))
                {
                CleanType((CloseSymmetricKeyStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(OpenMasterKeyStatement) || statement.GetType().IsSubclassOf(typeof(OpenMasterKeyStatement)))
                {
                CleanType((OpenMasterKeyStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(CloseMasterKeyStatement) || statement.GetType().IsSubclassOf(typeof(CloseMasterKeyStatement)))
                {
                CleanType((CloseMasterKeyStatement)statement, true);
                return;
                }

                // The drop branches here run only for classes that failed the DropObjectsStatement
                // test near the top. Adding a new drop branch below that entry has no effect for
                // any class derived from DropObjectsStatement.
                if (statement.GetType() == typeof(DropDatabaseStatement) || statement.GetType().IsSubclassOf(typeof(DropDatabaseStatement)))
                {
                CleanType((DropDatabaseStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(DropChildObjectsStatement) || statement.GetType().IsSubclassOf(typeof(DropChildObjectsStatement)))
                {
                CleanType((DropChildObjectsStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(DropIndexStatement) || statement.GetType().IsSubclassOf(typeof(DropIndexStatement)))
                {
                CleanType((DropIndexStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(DropSchemaStatement) || statement.GetType().IsSubclassOf(typeof(DropSchemaStatement)))
                {
                CleanType((DropSchemaStatement)statement, true);
                return;
                }

                // RaiseErrorLegacyStatement, RaiseErrorStatement and ThrowStatement each have
                // their own branch. Each receives its statement typed as its own class, so the
                // three forms are cleaned by three separate overloads.
                if (statement.GetType() == typeof(RaiseErrorLegacyStatement) || statement.GetType().IsSubclassOf(typeof(RaiseErrorLegacyStatement)))
                {
                CleanType((RaiseErrorLegacyStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(RaiseErrorStatement) || statement.GetType().IsSubclassOf(typeof(RaiseErrorStatement)))
                {
                CleanType((RaiseErrorStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(ThrowStatement) || statement.GetType().IsSubclassOf(typeof(ThrowStatement)))
                {
                CleanType((ThrowStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(UseStatement) || statement.GetType().IsSubclassOf(typeof(UseStatement)))
                {
                CleanType((UseStatement)statement, true);
                return;
                }

                // KillStatement is tested before KillQueryNotificationSubscriptionStatement and
                // KillStatsJobStatement. Those two branches take effect only for classes that do
                // not also derive from KillStatement.
                if (statement.GetType() == typeof(KillStatement) || statement.GetType().IsSubclassOf(typeof(KillStatement)))
                {
                CleanType((KillStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(KillQueryNotificationSubscriptionStatement) || statement.GetType().IsSubclassOf(typeof(KillQueryNotificationSubscriptionStatement)))
                {
                CleanType((KillQueryNotificationSubscriptionStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(KillStatsJobStatement) || statement.GetType().IsSubclassOf(typeof(KillStatsJobStatement)))
                {
                CleanType((KillStatsJobStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(CheckpointStatement) || statement.GetType().IsSubclassOf(typeof(CheckpointStatement)))
                {
                CleanType((CheckpointStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(ReconfigureStatement) || statement.GetType().IsSubclassOf(typeof(ReconfigureStatement)))
                {
                CleanType((ReconfigureStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(ShutdownStatement) || statement.GetType().IsSubclassOf(typeof(ShutdownStatement)))
                {
                CleanType((ShutdownStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(SetUserStatement) || statement.GetType().IsSubclassOf(typeof(SetUserStatement)))
                {
                CleanType((SetUserStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(TruncateTableStatement) || statement.GetType().IsSubclassOf(typeof(TruncateTableStatement)))
                {
                CleanType((TruncateTableStatement)statement, true);
                return;
                }

                // The SET statements are split across several classes, each with its own entry. A
                // SET statement whose class matches none of these entries, nor any other listed
                // class, falls through to the generic fallback.
                if (statement.GetType() == typeof(SetOnOffStatement) || statement.GetType().IsSubclassOf(typeof(SetOnOffStatement)))
                {
                CleanType((SetOnOffStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(SetRowCountStatement) || statement.GetType().IsSubclassOf(typeof(SetRowCountStatement)))
                {
                CleanType((SetRowCountStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(SetCommandStatement) || statement.GetType().IsSubclassOf(typeof(SetCommandStatement)))
                {
                CleanType((SetCommandStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(SetTransactionIsolationLevelStatement) || statement.GetType().IsSubclassOf(typeof(SetTransactionIsolationLevelStatement)))
                {
                CleanType((SetTransactionIsolationLevelStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(SetTextSizeStatement) || statement.GetType().IsSubclassOf(typeof(SetTextSizeStatement)))
                {
                CleanType((SetTextSizeStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(SetErrorLevelStatement) || statement.GetType().IsSubclassOf(typeof(SetErrorLevelStatement)))
                {
                CleanType((SetErrorLevelStatement)statement, true);
                return;
                }
                
                // CREATE DATABASE goes to a Clean overload while ALTER DATABASE, just below, goes
                // to CleanType. The pair follows the same pattern as the other create/alter pairs
                // here, where the method name differs per entry.
                if (statement.GetType() == typeof(CreateDatabaseStatement) || statement.GetType().IsSubclassOf(typeof(CreateDatabaseStatement)))
                {
                    Clean((CreateDatabaseStatement)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(AlterDatabaseStatement) || statement.GetType().IsSubclassOf(typeof(AlterDatabaseStatement)))
                {
                CleanType((AlterDatabaseStatement)statement, true);
                return;
                }
                
                // CREATE TABLE goes to a Clean overload. It is tested after many unrelated
                // entries, so it is reached only once all of those tests have failed.
                if (statement.GetType() == typeof(CreateTableStatement) || statement.GetType().IsSubclassOf(typeof(CreateTableStatement)))
                {
                    Clean((CreateTableStatement)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(BackupStatement) || statement.GetType().IsSubclassOf(typeof(BackupStatement)))
                {
                CleanType((BackupStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(RestoreStatement) || statement.GetType().IsSubclassOf(typeof(RestoreStatement)))
                {
                CleanType((RestoreStatement)statement, true);
                return;
                }

                // BulkInsertBase is a base-class entry, so every class derived from it reaches one
                // overload typed as the base. A subclass needing separate treatment would need its
                // own entry above this one.
                if (statement.GetType() == typeof(BulkInsertBase) || statement.GetType().IsSubclassOf(typeof(BulkInsertBase)))
                {
                CleanType((BulkInsertBase)statement, true);
                return;
                }

                if (statement.GetType() == typeof(DbccStatement) || statement.GetType().IsSubclassOf(typeof(DbccStatement)))
                {
                CleanType((DbccStatement)statement, true);
                return;
                }
                
                if (statement.GetType() == typeof(CreateAsymmetricKeyStatement) || statement.GetType().IsSubclassOf(typeof(CreateAsymmetricKeyStatement)))
                {
                    Clean((CreateAsymmetricKeyStatement)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(CreatePartitionFunctionStatement) || statement.GetType().IsSubclassOf(typeof(CreatePartitionFunctionStatement)))
                {
                    Clean((CreatePartitionFunctionStatement)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(CreatePartitionSchemeStatement) || statement.GetType().IsSubclassOf(typeof(CreatePartitionSchemeStatement)))
                {
                    Clean((CreatePartitionSchemeStatement)statement, true);
                    return;
                }

                // RemoteServiceBindingStatementBase and CertificateStatementBase, just below, are
                // base-class entries. Each gathers all of its derived statement classes into a
                // single overload.
                if (statement.GetType() == typeof(RemoteServiceBindingStatementBase) || statement.GetType().IsSubclassOf(typeof(RemoteServiceBindingStatementBase)))
                {
                CleanType((RemoteServiceBindingStatementBase)statement, true);
                return;
                }
                
                if (statement.GetType() == typeof(CertificateStatementBase) || statement.GetType().IsSubclassOf(typeof(CertificateStatementBase)))
                {
                    CleanType((CertificateStatementBase)statement, true);
                    return;
                }
                
                if (statement.GetType() == typeof(CreateContractStatement) || statement.GetType().IsSubclassOf(typeof(CreateContractStatement)))
                {
                    Clean((CreateContractStatement)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(CredentialStatement) || statement.GetType().IsSubclassOf(typeof(CredentialStatement)))
                {
                CleanType((CredentialStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(MessageTypeStatementBase) || statement.GetType().IsSubclassOf(typeof(MessageTypeStatementBase)))
                {
                CleanType((MessageTypeStatementBase)statement, true);
                return;
                }
                
                if (statement.GetType() == typeof(CreateAggregateStatement) || statement.GetType().IsSubclassOf(typeof(CreateAggregateStatement)))
                {
                    Clean((CreateAggregateStatement)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(AlterCreateEndpointStatementBase) || statement.GetType().IsSubclassOf(typeof(AlterCreateEndpointStatementBase)))
                {
                CleanType((AlterCreateEndpointStatementBase)statement, true);
                return;
                }

                if (statement.GetType() == typeof(SymmetricKeyStatement) || statement.GetType().IsSubclassOf(typeof(SymmetricKeyStatement)))
                {
                CleanType((SymmetricKeyStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(FullTextCatalogStatement) || statement.GetType().IsSubclassOf(typeof(FullTextCatalogStatement)))
                {
                CleanType((FullTextCatalogStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(AlterCreateServiceStatementBase) || statement.GetType().IsSubclassOf(typeof(AlterCreateServiceStatementBase)))
                {
                CleanType((AlterCreateServiceStatementBase)statement, true);
                return;
                }

                if (statement.GetType() == typeof(DropFullTextIndexStatement) || statement.GetType().IsSubclassOf(typeof(DropFullTextIndexStatement)))
                {
                CleanType((DropFullTextIndexStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(DropTypeStatement) || statement.GetType().IsSubclassOf(typeof(DropTypeStatement)))
                {
                CleanType((DropTypeStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(DropMasterKeyStatement) || statement.GetType().IsSubclassOf(typeof(DropMasterKeyStatement)))
                {
                CleanType((DropMasterKeyStatement)statement, true);
                return;
                }
                
                // ALTER PARTITION FUNCTION goes to a Clean overload while ALTER PARTITION SCHEME,
                // just below, goes to CleanType. The cast selects the parameter type, but the
                // method name written at each call has to be the one that declares it.
                if (statement.GetType() == typeof(AlterPartitionFunctionStatement) || statement.GetType().IsSubclassOf(typeof(AlterPartitionFunctionStatement)))
                {
                    Clean((AlterPartitionFunctionStatement)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(AlterPartitionSchemeStatement) || statement.GetType().IsSubclassOf(typeof(AlterPartitionSchemeStatement)))
                {
                CleanType((AlterPartitionSchemeStatement)statement, true);
                return;
                }
                
                if (statement.GetType() == typeof(AlterFullTextIndexStatement) || statement.GetType().IsSubclassOf(typeof(AlterFullTextIndexStatement)))
                {
                    Clean((AlterFullTextIndexStatement)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(CreateSearchPropertyListStatement) || statement.GetType().IsSubclassOf(typeof(CreateSearchPropertyListStatement)))
                {
                    Clean((CreateSearchPropertyListStatement)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(AlterSearchPropertyListStatement) || statement.GetType().IsSubclassOf(typeof(AlterSearchPropertyListStatement)))
                {
                    Clean((AlterSearchPropertyListStatement)statement, true);
                    return;
                }

                // CREATE LOGIN and ALTER LOGIN both go to Clean overloads, one per statement
                // class. Each is chosen by the static type the cast produces.
                if (statement.GetType() == typeof(CreateLoginStatement) || statement.GetType().IsSubclassOf(typeof(CreateLoginStatement)))
                {
                    Clean((CreateLoginStatement)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(AlterLoginStatement) || statement.GetType().IsSubclassOf(typeof(AlterLoginStatement)))
                {
                    Clean((AlterLoginStatement)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(RevertStatement) || statement.GetType().IsSubclassOf(typeof(RevertStatement)))
                {
                CleanType((RevertStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(DropQueueStatement) || statement.GetType().IsSubclassOf(typeof(DropQueueStatement)))
                {
                CleanType((DropQueueStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(SignatureStatementBase) || statement.GetType().IsSubclassOf(typeof(SignatureStatementBase)))
                {
                CleanType((SignatureStatementBase)statement, true);
                return;
                }

                if (statement.GetType() == typeof(DropEventNotificationStatement) || statement.GetType().IsSubclassOf(typeof(DropEventNotificationStatement)))
                {
                CleanType((DropEventNotificationStatement)statement, true);
                return;
                }

                // ExecuteAsStatement has its own entry far below ExecuteStatement. This branch
                // runs only for classes that do not derive from ExecuteStatement; any class that
                // does was already taken by the first test.
                if (statement.GetType() == typeof(ExecuteAsStatement) || statement.GetType().IsSubclassOf(typeof(ExecuteAsStatement)))
                {
                CleanType((ExecuteAsStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(EndConversationStatement) || statement.GetType().IsSubclassOf(typeof(EndConversationStatement)))
                {
                CleanType((EndConversationStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(MoveConversationStatement) || statement.GetType().IsSubclassOf(typeof(MoveConversationStatement)))
                {
                CleanType((MoveConversationStatement)statement, true);
                return;
                }

                // WaitForSupportedStatement is reached only for classes that failed the earlier
                // WaitForStatement test. A class matching both never gets here.
                if (statement.GetType() == typeof(WaitForSupportedStatement) || statement.GetType().IsSubclassOf(typeof(WaitForSupportedStatement)))
                {
                CleanType((WaitForSupportedStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(SendStatement) || statement.GetType().IsSubclassOf(typeof(SendStatement)))
                {
                CleanType((SendStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(AlterSchemaStatement) || statement.GetType().IsSubclassOf(typeof(AlterSchemaStatement)))
                {
                CleanType((AlterSchemaStatement)statement, true);
                return;
                }
                
                if (statement.GetType() == typeof(AlterAsymmetricKeyStatement) || statement.GetType().IsSubclassOf(typeof(AlterAsymmetricKeyStatement)))
                {
                    Clean((AlterAsymmetricKeyStatement)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(AlterServiceMasterKeyStatement) || statement.GetType().IsSubclassOf(typeof(AlterServiceMasterKeyStatement)))
                {
                CleanType((AlterServiceMasterKeyStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(BeginConversationTimerStatement) || statement.GetType().IsSubclassOf(typeof(BeginConversationTimerStatement)))
                {
                CleanType((BeginConversationTimerStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(BeginDialogStatement) || statement.GetType().IsSubclassOf(typeof(BeginDialogStatement)))
                {
                CleanType((BeginDialogStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(BackupRestoreMasterKeyStatementBase) || statement.GetType().IsSubclassOf(typeof(BackupRestoreMasterKeyStatementBase)))
                {
                CleanType((BackupRestoreMasterKeyStatementBase)statement, true);
                return;
                }

                // TSqlStatementSnippet is matched like any other statement class. It reaches its
                // own overload rather than the generic fallback, as long as it does not also
                // derive from an earlier entry.
                if (statement.GetType() == typeof(TSqlStatementSnippet) || statement.GetType().IsSubclassOf(typeof(TSqlStatementSnippet)))
                {
                CleanType((TSqlStatementSnippet)statement, true);
                return;
                }

                if (statement.GetType() == typeof(AuditSpecificationStatement) || statement.GetType().IsSubclassOf(typeof(AuditSpecificationStatement)))
                {
                CleanType((AuditSpecificationStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(ServerAuditStatement) || statement.GetType().IsSubclassOf(typeof(ServerAuditStatement)))
                {
                CleanType((ServerAuditStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(DatabaseEncryptionKeyStatement) || statement.GetType().IsSubclassOf(typeof(DatabaseEncryptionKeyStatement)))
                {
                CleanType((DatabaseEncryptionKeyStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(DropDatabaseEncryptionKeyStatement) || statement.GetType().IsSubclassOf(typeof(DropDatabaseEncryptionKeyStatement)))
                {
                CleanType((DropDatabaseEncryptionKeyStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(ResourcePoolStatement) || statement.GetType().IsSubclassOf(typeof(ResourcePoolStatement)))
                {
                CleanType((ResourcePoolStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(WorkloadGroupStatement) || statement.GetType().IsSubclassOf(typeof(WorkloadGroupStatement)))
                {
                CleanType((WorkloadGroupStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(BrokerPriorityStatement) || statement.GetType().IsSubclassOf(typeof(BrokerPriorityStatement)))
                {
                CleanType((BrokerPriorityStatement)statement, true);
                return;
                }
                
                if (statement.GetType() == typeof(CreateFullTextStopListStatement) || statement.GetType().IsSubclassOf(typeof(CreateFullTextStopListStatement)))
                {
                    Clean((CreateFullTextStopListStatement)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(AlterFullTextStopListStatement) || statement.GetType().IsSubclassOf(typeof(AlterFullTextStopListStatement)))
                {
                    Clean((AlterFullTextStopListStatement)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(CreateCryptographicProviderStatement) || statement.GetType().IsSubclassOf(typeof(CreateCryptographicProviderStatement)))
                {
                CleanType((CreateCryptographicProviderStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(AlterCryptographicProviderStatement) || statement.GetType().IsSubclassOf(typeof(AlterCryptographicProviderStatement)))
                {
                CleanType((AlterCryptographicProviderStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(EventSessionStatement) || statement.GetType().IsSubclassOf(typeof(EventSessionStatement)))
                {
                CleanType((EventSessionStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(AlterResourceGovernorStatement) || statement.GetType().IsSubclassOf(typeof(AlterResourceGovernorStatement)))
                {
                CleanType((AlterResourceGovernorStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(CreateSpatialIndexStatement) || statement.GetType().IsSubclassOf(typeof(CreateSpatialIndexStatement)))
                {
                CleanType((CreateSpatialIndexStatement)statement, true);
                return;
                }

                // AlterServerConfigurationStatement is tested before the four
                // AlterServerConfigurationSet entries that follow. Those later branches take
                // effect only for classes that do not derive from it.
                if (statement.GetType() == typeof(AlterServerConfigurationStatement) || statement.GetType().IsSubclassOf(typeof(AlterServerConfigurationStatement)))
                {
                CleanType((AlterServerConfigurationStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(AlterServerConfigurationSetBufferPoolExtensionStatement) || statement.GetType().IsSubclassOf(typeof(AlterServerConfigurationSetBufferPoolExtensionStatement)))
                {
                CleanType((AlterServerConfigurationSetBufferPoolExtensionStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(AlterServerConfigurationSetDiagnosticsLogStatement) || statement.GetType().IsSubclassOf(typeof(AlterServerConfigurationSetDiagnosticsLogStatement)))
                {
                CleanType((AlterServerConfigurationSetDiagnosticsLogStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(AlterServerConfigurationSetFailoverClusterPropertyStatement) || statement.GetType().IsSubclassOf(typeof(AlterServerConfigurationSetFailoverClusterPropertyStatement)))
                {
                CleanType((AlterServerConfigurationSetFailoverClusterPropertyStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(AlterServerConfigurationSetHadrClusterStatement) || statement.GetType().IsSubclassOf(typeof(AlterServerConfigurationSetHadrClusterStatement)))
                {
                CleanType((AlterServerConfigurationSetHadrClusterStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(AvailabilityGroupStatement) || statement.GetType().IsSubclassOf(typeof(AvailabilityGroupStatement)))
                {
                CleanType((AvailabilityGroupStatement)statement, true);
                return;
                }

                // Federation statements (create, alter, use) each have a separate entry. Each is
                // routed to its own typed overload.
                if (statement.GetType() == typeof(CreateFederationStatement) || statement.GetType().IsSubclassOf(typeof(CreateFederationStatement)))
                {
                CleanType((CreateFederationStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(AlterFederationStatement) || statement.GetType().IsSubclassOf(typeof(AlterFederationStatement)))
                {
                CleanType((AlterFederationStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(UseFederationStatement) || statement.GetType().IsSubclassOf(typeof(UseFederationStatement)))
                {
                CleanType((UseFederationStatement)statement, true);
                return;
                }

                if (statement.GetType() == typeof(DiskStatement) || statement.GetType().IsSubclassOf(typeof(DiskStatement)))
                {
                CleanType((DiskStatement)statement, true);
                return;
                }

                // Being the last entry, this branch runs only after every test above has failed.
                // Each of those failed tests evaluates both halves of its condition, because ||
                // skips the IsSubclassOf half only when the equality is true.
                if (statement.GetType() == typeof(CreateColumnStoreIndexStatement) || statement.GetType().IsSubclassOf(typeof(CreateColumnStoreIndexStatement)))
                {
                    Clean((CreateColumnStoreIndexStatement)statement, true);
                    return;
                }
            }
            // Reached when typeTest is false or when no listed class matched. The cast to
            // TSqlFragment is required, because TSqlFragment has no implicit conversion to
            // TSqlStatement, so this method stops being a candidate and the call binds to the
            // fragment overload. Without the cast, the call would land back in this method with
            // false. That would skip the chain, arrive here again, and recurse until the stack
            // overflows.
            CleanType((TSqlFragment)statement, false);

        }
    }
}
