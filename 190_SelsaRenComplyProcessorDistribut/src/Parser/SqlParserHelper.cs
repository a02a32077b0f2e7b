/*
 * Classifies a T-SQL command text into an OperationType and can also pull out the database, schema
 * and table names the command touches. Both entry points first pass the text through
 * SqlMiniParser.PreParseSqlCommand, hand it to one MSSQL-dialect parser held by the instance, and
 * look only at the first parsed statement. That statement's type is translated through the static
 * MappedCategories table; when parsing fails, a short list of leading-text patterns is tried
 * instead. GetParsedObject goes further, walking the statement tree through CollectMetadata and
 * CollectAccessList and splitting each table prefix into database and schema with
 * GetObjectParentNames. Every call overwrites the shared parser's text and reads back its
 * statement list, so calls on one instance must not overlap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using gudusoft.gsqlparser;
using SelsaRen.Comply.Shared;

namespace SelsaRen.Comply.Processor.Distributed.Parser
{
    /// <summary>
    /// Holds one parser per instance and reuses it for every call; the lookup table is static and
    /// shared by all instances.
    /// </summary>
    internal sealed class SqlParserHelper
    {
        /// <summary>
        /// Created once with the MSSQL vendor setting and reused: each public method replaces
        /// SqlText.Text and then reads SqlStatements, so the statement list always reflects the
        /// most recent call on this instance.
        /// </summary>
        private readonly TGSqlParser m_parser = new TGSqlParser(TDbVendor.DbVMssql);

        /// <summary>
        /// Translation from the parser's statement kinds to the OperationType categories. A kind
        /// with no entry gets Unknown from the private GetOperation overload, so the many explicit
        /// Unknown entries produce the same result as leaving them out. Several kinds collapse into
        /// one category, e.g. every backup variant becomes Backup, Commit and Rollback both become
        /// EndTransaction, and sstInvalid becomes Other rather than Unknown. The collection
        /// initializer calls Add, so a duplicated key would throw while the class is being
        /// initialized. The field is public, static and mutable, so any change to it affects every
        /// instance.
        /// </summary>
        public static SortedDictionary<TSqlStatementType, OperationType> MappedCategories = new SortedDictionary
            <TSqlStatementType, OperationType>
            {
                { TSqlStatementType.sstSqlPlusCmd, OperationType.Unknown},
                { TSqlStatementType.sstMssqlBreak, OperationType.Unknown},
                { TSqlStatementType.sstMssqlContinue, OperationType.Unknown},
                { TSqlStatementType.sstMssqlLabel, OperationType.Unknown},
                { TSqlStatementType.sstMssqlPrint, OperationType.Unknown},
                { TSqlStatementType.sstMssqlGoto, OperationType.Unknown},
                { TSqlStatementType.sstMssqlCreateEventSession, OperationType.Unknown},
                { TSqlStatementType.sstMssqlAlterEventSession, OperationType.Unknown},
                { TSqlStatementType.sstMssqlAddSignature, OperationType.Unknown},
                { TSqlStatementType.sstMssqlAddCounterSignature, OperationType.Unknown},
                { TSqlStatementType.sstMssqlSetRowCount, OperationType.Unknown},
                { TSqlStatementType.sstMssqlWaitFor, OperationType.Unknown},
                { TSqlStatementType.sstMssqlWriteText, OperationType.Unknown},
                { TSqlStatementType.sstMssqlTry, OperationType.Unknown},
                { TSqlStatementType.sstMssqlCatch, OperationType.Unknown},
                { TSqlStatementType.sstMssqlShutdown, OperationType.Unknown},
                { TSqlStatementType.sstMssqlSetTransaction, OperationType.Unknown},
                { TSqlStatementType.sstMssqlSetStatistics, OperationType.Unknown},
                { TSqlStatementType.sstMssqlSetDateFormat, OperationType.Unknown},
                { TSqlStatementType.sstMssqlSetLanguage, OperationType.Unknown},
                { TSqlStatementType.sstMssqlSetNoCount, OperationType.Unknown},
                { TSqlStatementType.sstMssqlFetch, OperationType.Unknown},
                { TSqlStatementType.sstMssqlGetConversationGroup, OperationType.Unknown},
                { TSqlStatementType.sstMssqlKill, OperationType.Unknown},
                { TSqlStatementType.sstMssqlKillQuery, OperationType.Unknown},
                { TSqlStatementType.sstMssqlKillStats, OperationType.Unknown},
                { TSqlStatementType.sstMssqlMoveConversation, OperationType.Unknown},
                { TSqlStatementType.sstMssqlOpenCursor, OperationType.Unknown},
                { TSqlStatementType.sstMssqlReadText, OperationType.Unknown},
                { TSqlStatementType.sstMssqlRevert, OperationType.Unknown},
                { TSqlStatementType.sstMssqlRename, OperationType.Unknown},
                { TSqlStatementType.sstMssqlSend, OperationType.Unknown},
                { TSqlStatementType.sstMssqlBeginConversationTimer, OperationType.Unknown},
                { TSqlStatementType.sstMssqlBeginDialog, OperationType.Unknown},
                { TSqlStatementType.sstMssqlBeginEnd, OperationType.Unknown},
                { TSqlStatementType.sstMssqlCloseCursor, OperationType.Unknown},
                { TSqlStatementType.sstMssqlCreateAggregate, OperationType.Unknown},
                { TSqlStatementType.sstMssqlDeallocate, OperationType.Unknown},
                { TSqlStatementType.sstMssqlDeclareCursor, OperationType.Unknown},
                { TSqlStatementType.sstMssqlEndConversation, OperationType.Unknown},
                { TSqlStatementType.sstMssqlGo, OperationType.Unknown},
                { TSqlStatementType.sstMssqlDeclare, OperationType.Unknown},
                { TSqlStatementType.sstMssqlUpdateStatistics, OperationType.Unknown},
                { TSqlStatementType.sstMssqlSetXactAbort, OperationType.Unknown},
                { TSqlStatementType.sstMssqlSetUser, OperationType.Unknown},
                { TSqlStatementType.sstMssqlBeginDistributed, OperationType.Unknown},
                { TSqlStatementType.sstMssqlBeginTryCatch, OperationType.Unknown},
                { TSqlStatementType.sstMssqlIf, OperationType.Unknown},
                { TSqlStatementType.sstMssqlWhile, OperationType.Unknown},
                { TSqlStatementType.sstMssqlBlock, OperationType.Unknown},
                { TSqlStatementType.sstMssqlReturn, OperationType.Unknown},

                { TSqlStatementType.sstMssqlRestore, OperationType.Restore},
                { TSqlStatementType.sstMssqlBackup, OperationType.Backup},
                { TSqlStatementType.sstMssqlBackupCertificate, OperationType.Backup},
                { TSqlStatementType.sstMssqlBackupDatabase, OperationType.Backup},
                { TSqlStatementType.sstMssqlBackupLog, OperationType.Backup},
                { TSqlStatementType.sstMssqlBackupMasterKey, OperationType.Backup},
                { TSqlStatementType.sstMssqlBackupServiceMasterKey, OperationType.Backup},
                { TSqlStatementType.sstMssqlRestoreDatabase, OperationType.Restore},
                { TSqlStatementType.sstMssqlRestoreFilelistOnly, OperationType.Restore},
                { TSqlStatementType.sstMssqlRestoreHeaderOnly, OperationType.Restore},
                { TSqlStatementType.sstMssqlRestoreLabelOnly, OperationType.Restore},
                { TSqlStatementType.sstMssqlRestoreLog, OperationType.Restore},
                { TSqlStatementType.sstMssqlRestoreRewindOnly, OperationType.Restore},
                { TSqlStatementType.sstMssqlRestoreServiceMasterKey, OperationType.Restore},
                { TSqlStatementType.sstMssqlRestoreVerifyOnly, OperationType.Restore},
                { TSqlStatementType.sstMssqlRestoreCertificate, OperationType.Restore},

                { TSqlStatementType.sstSelect, OperationType.Select},
                { TSqlStatementType.sstMssqlSelectInto, OperationType.Select},

                { TSqlStatementType.sstInvalid, OperationType.Other},
                { TSqlStatementType.sstMssqlLineno, OperationType.Other},
                { TSqlStatementType.sstMssqlExternal, OperationType.Other},
                { TSqlStatementType.sstMssqlReceive, OperationType.Other},

                { TSqlStatementType.sstMssqlRevoke, OperationType.Permissions},
                { TSqlStatementType.sstMssqlDeny, OperationType.Permissions},
                { TSqlStatementType.sstMssqlGrant, OperationType.Permissions},

                { TSqlStatementType.sstDelete, OperationType.Delete},
                { TSqlStatementType.sstUpdate, OperationType.Update},
                { TSqlStatementType.sstInsert, OperationType.Insert},
                { TSqlStatementType.sstMssqlExec, OperationType.Exec},
                { TSqlStatementType.sstMssqlBulkInsert, OperationType.BulkInsert},
                { TSqlStatementType.sstMssqlUpdateText, OperationType.Update},
                { TSqlStatementType.sstMssqlUse, OperationType.Use},
                { TSqlStatementType.sstMssqlTruncateTable, OperationType.TruncateTable},
                { TSqlStatementType.sstMssqlSaveTran, OperationType.SaveTransaction},
                { TSqlStatementType.sstMssqlRaiserror, OperationType.RaiseError},
                { TSqlStatementType.sstMssqlThrow, OperationType.RaiseError},
                { TSqlStatementType.sstMssqlDbcc, OperationType.Dbcc},
                { TSqlStatementType.sstMssqlCheckpoint, OperationType.Checkpoint},
                { TSqlStatementType.sstMssqlCreateMasterKey, OperationType.CreateMasterKey},
                { TSqlStatementType.sstMssqlAlterMasterKey, OperationType.AlterMasterKey},
                { TSqlStatementType.sstMssqlDropMasterKey, OperationType.DropMasterKey},
                { TSqlStatementType.sstMssqlCloseMasterKey, OperationType.CloseMasterKey},
                { TSqlStatementType.sstMssqlCloseSymmetricKey, OperationType.CloseSymmetricKey},
                { TSqlStatementType.sstMssqlOpenMasterKey, OperationType.OpenMasterKey},
                { TSqlStatementType.sstMssqlOpenSymmetricKey, OperationType.OpenSymmetricKey},
                { TSqlStatementType.sstMssqlRestoreMasterKey, OperationType.RestoreMasterKey},
                { TSqlStatementType.sstMssqlBeginTran, OperationType.BeginTransaction},
                { TSqlStatementType.sstMssqlCommit, OperationType.EndTransaction},
                { TSqlStatementType.sstMssqlRollback, OperationType.EndTransaction},
                { TSqlStatementType.sstMssqlReconfigure, OperationType.Reconfigure},
                { TSqlStatementType.sstMssqlDisableTrigger, OperationType.DisableTrigger},
                { TSqlStatementType.sstMssqlEnableTrigger, OperationType.EnableTrigger},

                { TSqlStatementType.sstMssqlCreateTable, OperationType.CreateTable},
                { TSqlStatementType.sstCreateIndex, OperationType.CreateIndex},
                { TSqlStatementType.sstCreateTable, OperationType.CreateTable},
                { TSqlStatementType.sstCreateView, OperationType.CreateView},
                { TSqlStatementType.sstCreateSequence, OperationType.CreateSequence},
                { TSqlStatementType.sstMssqlSet, OperationType.SetOption},
                { TSqlStatementType.sstMssqlCreateProcedure, OperationType.CreateProcedure},
                { TSqlStatementType.sstMssqlCreateTrigger, OperationType.CreateTrigger},
                { TSqlStatementType.sstMssqlCreateFunction, OperationType.CreateFunction},
                { TSqlStatementType.sstMssqlCreateApplicationRole, OperationType.CreateApplicationRole},
                { TSqlStatementType.sstMssqlCreateAssembly, OperationType.CreateAssembly},
                { TSqlStatementType.sstMssqlCreateAsymmetricKey, OperationType.CreateAsymmetricKey},
                { TSqlStatementType.sstMssqlCreateBrokerPriority, OperationType.CreateBrokerPriority},
                { TSqlStatementType.sstMssqlCreateCertificate, OperationType.CreateCertificate},
                { TSqlStatementType.sstMssqlCreateContract, OperationType.CreateContract},
                { TSqlStatementType.sstMssqlCreateCredential, OperationType.CreateCredential},
                { TSqlStatementType.sstMssqlCreateDatabase, OperationType.CreateDatabase},
                { TSqlStatementType.sstMssqlCreateDefault, OperationType.CreateDefault},
                { TSqlStatementType.sstMssqlCreateEndpoint, OperationType.CreateEndpoint},
                { TSqlStatementType.sstMssqlCreateEventNotification, OperationType.CreateEventNotification},
                { TSqlStatementType.sstMssqlCreateFulltextCatalog, OperationType.CreateFullTextCatalog},
                { TSqlStatementType.sstMssqlCreateLogin, OperationType.CreateLogin},
                { TSqlStatementType.sstMssqlCreateMessageType, OperationType.CreateMessageType},
                { TSqlStatementType.sstMssqlCreatePartitionFunction, OperationType.CreatePartitionFunction},
                { TSqlStatementType.sstMssqlCreatePartitionScheme, OperationType.CreatePartitionScheme},
                { TSqlStatementType.sstMssqlCreateQueue, OperationType.CreateQueue},
                { TSqlStatementType.sstMssqlCreateRemoteServiceBinding, OperationType.CreateRemoteServiceBinding},
                { TSqlStatementType.sstMssqlCreateRole, OperationType.CreateRole},
                { TSqlStatementType.sstMssqlCreateRoute, OperationType.CreateRoute},
                { TSqlStatementType.sstMssqlCreateRule, OperationType.CreateRule},
                { TSqlStatementType.sstMssqlCreateSchema, OperationType.CreateSchema},
                { TSqlStatementType.sstMssqlCreateService, OperationType.CreateService},
                { TSqlStatementType.sstMssqlCreateStatistics, OperationType.CreateStatistics},
                { TSqlStatementType.sstMssqlCreateSymmetricKey, OperationType.CreateSymmetricKey},
                { TSqlStatementType.sstMssqlCreateSynonym, OperationType.CreateSynonym},
                { TSqlStatementType.sstMssqlCreateUser, OperationType.CreateUser},
                { TSqlStatementType.sstMssqlCreateType, OperationType.CreateType},
                { TSqlStatementType.sstMssqlCreateXmlSchemaCollection, OperationType.CreateXmlSchemaCollection},

                { TSqlStatementType.sstAlterTable, OperationType.AlterTable},
                { TSqlStatementType.sstMssqlAlterProcedure, OperationType.AlterProcedure},
                { TSqlStatementType.sstMssqlAlterTrigger, OperationType.AlterTrigger},
                { TSqlStatementType.sstMssqlAlterFunction, OperationType.AlterFunction},
                { TSqlStatementType.sstMssqlAlterApplicationRole, OperationType.AlterApplicationRole},
                { TSqlStatementType.sstMssqlAlterAssembly, OperationType.AlterAssembly},
                { TSqlStatementType.sstMssqlAlterAsymmetricKey, OperationType.AlterAsymmetricKey},
                { TSqlStatementType.sstMssqlAlterAuthorization, OperationType.AlterAuthorization},
                { TSqlStatementType.sstMssqlAlterBrokerPriority, OperationType.AlterBrokerPriority},
                { TSqlStatementType.sstMssqlAlterCertificate, OperationType.AlterCertificate},
                { TSqlStatementType.sstMssqlAlterCredential, OperationType.AlterCredential},
                { TSqlStatementType.sstMssqlAlterDatabase, OperationType.AlterDatabase},
                { TSqlStatementType.sstMssqlAlterEndpoint, OperationType.AlterEndpoint},
                { TSqlStatementType.sstMssqlAlterFulltextCatalog, OperationType.AlterFullTextCatalog},
                { TSqlStatementType.sstMssqlAlterFulltextIndex, OperationType.AlterFullTextIndex},
                { TSqlStatementType.sstMssqlAlterLogin, OperationType.AlterLogin},
                { TSqlStatementType.sstMssqlAlterMessageType, OperationType.AlterMessageType},
                { TSqlStatementType.sstMssqlAlterPartitionFunction, OperationType.AlterPartitionFunction},
                { TSqlStatementType.sstMssqlAlterPartitionScheme, OperationType.AlterPartitionScheme},
                { TSqlStatementType.sstMssqlAlterQueue, OperationType.AlterQueue},
                { TSqlStatementType.sstMssqlAlterRemoteServiceBinding, OperationType.AlterRemoteServiceBinding},
                { TSqlStatementType.sstMssqlAlterRole, OperationType.AlterRole},
                { TSqlStatementType.sstMssqlAlterRoute, OperationType.AlterRoute},
                { TSqlStatementType.sstMssqlAlterSchema, OperationType.AlterSchema},
                { TSqlStatementType.sstMssqlAlterService, OperationType.AlterService},
                { TSqlStatementType.sstMssqlAlterServiceMasterKey, OperationType.AlterServiceMasterKey},
                { TSqlStatementType.sstMssqlAlterSymmetricKey, OperationType.AlterSymmetricKey},
                { TSqlStatementType.sstMssqlAlterUser, OperationType.AlterUser},
                { TSqlStatementType.sstMssqlAlterView, OperationType.AlterView},
                { TSqlStatementType.sstMssqlAlterXmlSchemaCollection, OperationType.AlterXmlSchemaCollection},

                { TSqlStatementType.sstDropSequence, OperationType.DropSequence},
                { TSqlStatementType.sstDropType, OperationType.DropType},
                { TSqlStatementType.sstDropIndex, OperationType.DropIndex},
                { TSqlStatementType.sstDropView, OperationType.DropView},
                { TSqlStatementType.sstDropTable, OperationType.DropTable},
                { TSqlStatementType.sstMssqlDropAggregate, OperationType.DropAggregate},
                { TSqlStatementType.sstMssqlDropApplicationRole, OperationType.DropApplicationRole},
                { TSqlStatementType.sstMssqlDropAssembly, OperationType.DropAssembly},
                { TSqlStatementType.sstMssqlDropAsymmetricKey, OperationType.DropAsymmetricKey},
                { TSqlStatementType.sstMssqlDropBrokerPriority, OperationType.DropBrokerPriority},
                { TSqlStatementType.sstMssqlDropCertificate, OperationType.DropCertificate},
                { TSqlStatementType.sstMssqlDropContract, OperationType.DropContract},
                { TSqlStatementType.sstMssqlDropCredential, OperationType.DropCredential},
                { TSqlStatementType.sstMssqlDropDatabase, OperationType.DropDatabase},
                { TSqlStatementType.sstMssqlDropDefault, OperationType.DropDefault},
                { TSqlStatementType.sstMssqlDropEndpoint, OperationType.DropEndpoint},
                { TSqlStatementType.sstMssqlDropEventNotification, OperationType.DropEventNotification},
                { TSqlStatementType.sstMssqlDropFulltextCatalog, OperationType.DropFulltextCatalog},
                { TSqlStatementType.sstMssqlDropFunction, OperationType.DropFunction},
                { TSqlStatementType.sstMssqlDropIndex, OperationType.DropIndex},
                { TSqlStatementType.sstMssqlDropLogin, OperationType.DropLogin},
                { TSqlStatementType.sstMssqlDropMessageType, OperationType.DropMessageType},
                { TSqlStatementType.sstMssqlDropPartitionFunction, OperationType.DropPartitionFunction},
                { TSqlStatementType.sstMssqlDropPartitionScheme, OperationType.DropPartitionScheme},
                { TSqlStatementType.sstMssqlDropProcedure, OperationType.DropProcedure},
                { TSqlStatementType.sstMssqlDropQueue, OperationType.DropQueue},
                { TSqlStatementType.sstMssqlDropRemoteServiceBinding, OperationType.DropRemoteServiceBinding},
                { TSqlStatementType.sstMssqlDropRole, OperationType.DropRole},
                { TSqlStatementType.sstMssqlDropRoute, OperationType.DropRoute},
                { TSqlStatementType.sstMssqlDropRule, OperationType.DropRule},
                { TSqlStatementType.sstMssqlDropSchema, OperationType.DropSchema},
                { TSqlStatementType.sstMssqlDropService, OperationType.DropService},
                { TSqlStatementType.sstMssqlDropSignature, OperationType.DropSignature},
                { TSqlStatementType.sstMssqlDropStatistics, OperationType.DropStatistics},
                { TSqlStatementType.sstMssqlDropSymmetricKey, OperationType.DropSymmetricKey},
                { TSqlStatementType.sstMssqlDropSynonym, OperationType.DropSynonym},
                { TSqlStatementType.sstMssqlDropTable, OperationType.DropTable},
                { TSqlStatementType.sstMssqlDropTrigger, OperationType.DropTrigger},
                { TSqlStatementType.sstMssqlDropType, OperationType.DropType},
                { TSqlStatementType.sstMssqlDropUser, OperationType.DropUser},
                { TSqlStatementType.sstMssqlDropView, OperationType.DropView},
                { TSqlStatementType.sstMssqlDropXmlSchemaCollection, OperationType.DropXmlSchemaCollection}
            };

        /// <summary>
        /// Returns only the category of the first statement in the text. Unknown comes from an
        /// unmapped statement kind or any exception; Undetermined comes from a failed parse whose
        /// text matches none of the special prefixes.
        /// </summary>
        internal OperationType GetOperation(string sql)
        {
            // The catch below has no filter, so exceptions from pre-parsing, parsing or the lookup
            // all end as Unknown and never reach the caller.
            try
            {
                // sql is passed by reference, so any rewrite done here is what the parser and
                // HandleSpecialCases see, not the caller's original text.
                SqlMiniParser.PreParseSqlCommand(ref sql);

                // Replacing the text is what resets the shared parser for this call; Parse then
                // rebuilds SqlStatements from it.
                m_parser.SqlText.Text = sql;
                var ret = m_parser.Parse();

                // A zero return with at least one statement is the only case treated as a usable
                // parse. A nonzero return, or an empty statement list, goes to the prefix checks.
                if (ret == 0 && m_parser.SqlStatements.Count() > 0)
                {
                    // Later statements are ignored: for "SELECT * FROM a; DELETE FROM b" the parse
                    // yields two statements and the result is Select, from sstSelect.
                    return GetOperation(m_parser.SqlStatements[0].SqlStatementType);
                }

                // Reached when parsing failed or produced no statements.
                return HandleSpecialCases(sql);
            }
            catch
            {
                // The exception itself is discarded; GetParsedObject is the path that keeps the
                // message.
                return OperationType.Unknown;
            }
        }

        /// <summary>
        /// Same first-statement classification as GetOperation, but returns a SqlParsedObject that
        /// can also carry database, schema, object name, the list of tables read or written, and an
        /// error text. A thrown exception yields Undetermined here, while the string overload of
        /// GetOperation returns Unknown for the same failure.
        /// </summary>
        internal SqlParsedObject GetParsedObject(string sql)
        {
            // Covers exceptions from CollectMetadata as well, including a failed cast or a null
            // table prefix, which all end in the catch block below.
            try
            {
                // Created before parsing so that CollectMetadata can fill it in place and the
                // fallback branch can set its fields directly.
                var operation = new SqlParsedObject();

                // As in GetOperation, the pre-parse step may rewrite sql, and the rewritten text
                // is what both the parser and the fallback see.
                SqlMiniParser.PreParseSqlCommand(ref sql);

                m_parser.SqlText.Text = sql;
                var ret = m_parser.Parse();

                if (ret == 0 && m_parser.SqlStatements.Count() > 0)
                {
                    // Only the first statement is inspected, so names from later statements in the
                    // same batch are never collected.
                    CollectMetadata(m_parser.SqlStatements[0], operation);
                }
                else
                {
                    // On the fallback path the object gets a category but no database, schema or
                    // access list.
                    operation.Operation = HandleSpecialCases(sql);
                    // Set whenever the fallback runs, even when a prefix matched and a concrete
                    // category was returned, so a non-empty message here means the parser failed,
                    // not that the category is missing.
                    operation.ParsingErrorMessage = "HandleSpecialCases failed parsing sql";
                }

                return operation;
            }
            catch (Exception ex)
            {
                // The exception message is kept for the caller and the category is Undetermined,
                // the same value an unmatched fallback produces.
                return new SqlParsedObject { Operation = OperationType.Undetermined, ParsingErrorMessage = ex.Message };
            }
        }

        /// <summary>
        /// Recognizes a few command texts by their start: six begin with a SQL line comment ("-- ")
        /// followed by the statement keywords, and one begins with the INSERT BULK form. Matching
        /// uses the current culture and ignores case, so "-- create login x" returns CreateLogin.
        /// None of the prefixes is a prefix of another, so the order of the checks does not change
        /// the result.
        /// </summary>
        private OperationType HandleSpecialCases(string sql)
        {
            // StartsWith looks only at the very first characters; leading whitespace before "--"
            // makes the check fail.
            if (sql.StartsWith("-- CREATE MASTER KEY", StringComparison.CurrentCultureIgnoreCase))
            {
                return OperationType.CreateMasterKey;
            }
            if (sql.StartsWith("-- OPEN MASTER KEY", StringComparison.CurrentCultureIgnoreCase))
            {
                return OperationType.OpenMasterKey;
            }
            if (sql.StartsWith("-- CREATE CREDENTIAL", StringComparison.CurrentCultureIgnoreCase))
            {
                return OperationType.CreateCredential;
            }
            if (sql.StartsWith("-- CREATE LOGIN", StringComparison.CurrentCultureIgnoreCase))
            {
                return OperationType.CreateLogin;
            }
            // Maps to the general Backup category, matching how MappedCategories treats
            // sstMssqlBackupMasterKey.
            if (sql.StartsWith("-- BACKUP MASTER KEY", StringComparison.CurrentCultureIgnoreCase))
            {
                return OperationType.Backup;
            }
            if (sql.StartsWith("-- DROP MASTER KEY", StringComparison.CurrentCultureIgnoreCase))
            {
                return OperationType.DropMasterKey;
            }
            // Unlike the others, this pattern has no comment marker and is matched against the
            // statement text itself.
            if (sql.StartsWith("INSERT BULK", StringComparison.CurrentCultureIgnoreCase))
            {
                return OperationType.BulkInsert;
            }

            // Undetermined, not Unknown, marks text the parser rejected and no prefix recognized.
            return OperationType.Undetermined;
        }

        /// <summary>
        /// Fills parsingObject from one parsed statement: the category first, then names that
        /// depend on it. Drop, alter and create table take database and schema from the target
        /// table's prefix. Insert, update and delete do the same and also gather every table
        /// involved, while select takes its names from the first table found.
        /// </summary>
        private void CollectMetadata(TCustomSqlStatement sqlstmt, SqlParsedObject parsingObject)
        {
            // Every later branch tests this value, so a statement kind missing from
            // MappedCategories gets Unknown and no names at all.
            parsingObject.Operation = GetOperation(sqlstmt.SqlStatementType);

            if (parsingObject.Operation  == OperationType.DropTable)
            {
                // This branch assumes the statement object is a TMssqlDropTable and reads the
                // prefix from its ndTable node; if the cast or the read throws, GetParsedObject
                // reports Undetermined with the exception message.
                var objNamesTuple = GetObjectParentNames(((TMssqlDropTable)sqlstmt).ndTable.Prefix);

                parsingObject.DatabaseName = objNamesTuple.Item1;
                parsingObject.SchemaName = objNamesTuple.Item2; 
            }

            // A separate if, not part of the chain below; the categories are mutually exclusive,
            // so at most one branch runs.
            if (parsingObject.Operation == OperationType.AlterTable)
            {
                var objNamesTuple = GetObjectParentNames(sqlstmt.Table.TablePrefix);

                parsingObject.DatabaseName = objNamesTuple.Item1;
                parsingObject.SchemaName = objNamesTuple.Item2;
            }

            // This if starts the chain that continues with the insert/update/delete and select
            // branches, so only one of those three can run.
            if (parsingObject.Operation == OperationType.CreateTable)
            {
                var objNamesTuple = GetObjectParentNames(sqlstmt.Table.TablePrefix);

                parsingObject.DatabaseName = objNamesTuple.Item1;
                parsingObject.SchemaName = objNamesTuple.Item2;
            }

            else if (parsingObject.Operation == OperationType.Insert || parsingObject.Operation == OperationType.Update || parsingObject.Operation == OperationType.Delete)
            {
                // For these statements sqlstmt.Table is taken as the target table, and its prefix
                // supplies the database and schema.
                var objNamesTuple = GetObjectParentNames(sqlstmt.Table.TablePrefix);

                parsingObject.DatabaseName = objNamesTuple.Item1;
                parsingObject.SchemaName = objNamesTuple.Item2;

                // Adds the target and any other referenced tables, e.g. the source tables of an
                // INSERT ... SELECT.
                CollectAccessList(sqlstmt, parsingObject);

                // A single entry is cleared, so the list stays non-empty only when at least two
                // distinct names were collected; a plain "UPDATE dbo.t SET x = 1" ends with an
                // empty list and only DatabaseName and SchemaName set.
                if (parsingObject.AccessList.Count == 1)
                {
                    parsingObject.AccessList.Clear();
                }
            }
            else if (parsingObject.Operation == OperationType.Select)
            {
                // A select has no single target, so the tables are gathered first and the first
                // one found stands in for the object.
                CollectAccessList(sqlstmt, parsingObject);

                // FirstOrDefault gives null when no table or subquery entry was collected, e.g.
                // "SELECT 1", leaving the database, schema and object name unset.
                var objFirstSqlName = parsingObject.AccessList.FirstOrDefault();

                if (objFirstSqlName != null)
                {
                    // Unlike the branches above, these values went through
                    // SqlHelper.UnquoteSqlName in CollectAccessList, so bracket or quote handling
                    // follows that helper.
                    parsingObject.DatabaseName = objFirstSqlName.DatabaseName;
                    parsingObject.SchemaName = objFirstSqlName.Schema;
                    parsingObject.ObjectName = objFirstSqlName.Name;

                    CollectAccessList(sqlstmt, parsingObject);
                }
            }
        }

        /// <summary>
        /// Adds a SqlObjectName for each table or subquery entry of sqlstmt to
        /// parsingObject.AccessList, then descends into child statements so that nested queries add
        /// their tables too. Entries are appended in the order found, which is what makes the first
        /// entry meaningful for the select branch in CollectMetadata.
        /// </summary>
        private void CollectAccessList(TCustomSqlStatement sqlstmt, SqlParsedObject parsingObject)
        {
            // Child statements are visited inside this loop, so a statement with no entries in
            // Tables does not descend into its children.
            foreach (TLzTable table in sqlstmt.Tables)
            {
                // Only these two table kinds are recorded; all other kinds are skipped but still
                // lead to the child walk below.
                if (table.TableType == TLzTableType.lttTable || table.TableType == TLzTableType.lttQuery)
                {
                    var sqlName = new SqlObjectName();

                    // The split runs on the raw prefix; each part is unquoted afterwards, one part
                    // at a time.
                    var objNamesTuple = GetObjectParentNames(table.TablePrefix);

                    // With a one-part prefix Item1 is null, so what lands in DatabaseName depends
                    // on how UnquoteSqlName handles null.
                    sqlName.DatabaseName = SqlHelper.UnquoteSqlName(objNamesTuple.Item1);
                    sqlName.Schema = SqlHelper.UnquoteSqlName(objNamesTuple.Item2);
                    sqlName.Name = SqlHelper.UnquoteSqlName(table.TableName);

                    // Contains uses the equality of SqlObjectName, so whether two references to
                    // the same table are merged depends on how that type compares.
                    if (!parsingObject.AccessList.Contains(sqlName))
                    {
                        parsingObject.AccessList.Add(sqlName);
                    }
                }

                // The child node list is read again on every pass, and each child that is itself a
                // statement is walked with the same rules, sharing the one AccessList.
                for (var i = 0; i < sqlstmt.ChildNodes.Count(); i++)
                {
                    var childStatement = sqlstmt.ChildNodes[i] as TCustomSqlStatement;

                    if (childStatement != null)
                    {
                        CollectAccessList(childStatement, parsingObject);
                    }
                }
            }
        }

        /// <summary>
        /// Splits a table prefix at dots into database and schema. "sales.dbo" gives ("sales",
        /// "dbo"); "dbo" gives (null, "dbo"); an empty prefix gives (null, ""); "srv.sales.dbo"
        /// gives ("srv", "sales"), so any third part is dropped. A null prefix throws at Split.
        /// </summary>
        private static Tuple<string, string> GetObjectParentNames(string tablePrefix)
        {
            var parts = tablePrefix.Split('.');

            // Two or more parts are read as database then schema, counted from the left.
            if (parts.Length > 1)
            {
                return Tuple.Create(parts[0], parts[1]);
            }

            // With no dot the whole prefix is treated as the schema, and there is no database
            // part.
            return Tuple.Create((string)null, tablePrefix);
        }

        /// <summary>
        /// Looks up a parser statement kind in MappedCategories with a single TryGetValue, so the
        /// shared table is only read, never changed, here.
        /// </summary>
        private static OperationType GetOperation(TSqlStatementType operation)
        {
            OperationType mappedOperation;

            if (MappedCategories.TryGetValue(operation, out mappedOperation))
            {
                return mappedOperation;
            }

            // Kinds absent from the table fall back to Unknown, the same value many kinds are
            // given explicitly.
            return OperationType.Unknown;
        }
    }
}
