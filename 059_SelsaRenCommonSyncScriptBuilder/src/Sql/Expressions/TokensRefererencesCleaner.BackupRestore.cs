/*
 * Walks ScriptDom syntax trees for backup, restore, bulk insert, DBCC, asymmetric key, partition
 * function and scheme, remote service binding, CREATE TABLE and some ALTER DATABASE statements,
 * passing every node to a cleaning overload chosen by its static type. Each overload ignores null,
 * then either sends a base-typed node on to the overload for its runtime subtype, or cleans the
 * inherited part through the base overload and then each child node or list. The typeTest flag
 * carries this protocol: true lets a base overload dispatch on runtime type, and derived overloads
 * call their base with false so the base handles only the inherited members and does not send the
 * node back. CleanEnumerable overloads walk lists and call CleanType on each item with true. The
 * public Clean methods are the entry points for whole statements, and the rest here are private
 * recursion.
 */
namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    using System.Collections.Generic;
    using System.Reflection;
    using Microsoft.SqlServer.TransactSql.ScriptDom;

    /// <summary>
    /// Provides methods to clean sql statement of unnecessary elements
    /// </summary>
    public partial class TokensRefererencesCleaner
    {
        #region Backup / Restore . Common.SerializeStatement 

        /// <summary>
        /// Cleans an ALTER DATABASE MODIFY FILEGROUP node. typeTest is not read, because this
        /// overload has no subtype dispatch. The cast picks the AlterDatabaseStatement overload at
        /// compile time, and false asks it to clean only the inherited members. After that the file
        /// group, the new name and the termination clause are cleaned as separate child nodes.
        /// </summary>
        private static void CleanType(AlterDatabaseModifyFileGroupStatement statement,
                                      bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((AlterDatabaseStatement)statement, false);
            CleanType(statement.FileGroup, true);
            CleanType(statement.NewFileGroupName, true);
            CleanType(statement.Termination, true);
        }

        /// <summary>
        /// Cleans a termination clause: first the fragment-level part, then the RollbackAfter
        /// value. A statement without a termination clause passes null and returns here at once.
        /// </summary>
        private static void CleanType(AlterDatabaseTermination statement,
                                      bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((TSqlFragment)statement, false);
            CleanType(statement.RollbackAfter, true);
        }

        /// <summary>
        /// Same shape as the file-group overload: the inherited members go through the
        /// AlterDatabaseStatement overload with false, then the termination clause. Each SET option
        /// is then cleaned through the matching CleanEnumerable overload, which skips a null list.
        /// </summary>
        private static void CleanType(AlterDatabaseSetStatement statement,
                                      bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((AlterDatabaseStatement)statement, false);
            CleanType(statement.Termination, true);
            CleanEnumerable(statement.Options, true);
        }

        #region Create Table
        /// <summary>
        /// Entry point for CREATE TABLE trees. The statement-level part is cleaned first, then the
        /// name, the definition, the storage targets (file group or partition scheme, text/image
        /// and FILESTREAM locations), the federation scheme and the table options. Any of these may
        /// be null. typeTest is never read, so callers may pass either value.
        /// </summary>
        public static void Clean(CreateTableStatement statement,
                                      bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((TSqlStatement)statement, false);
            CleanType(statement.SchemaObjectName, true);
            CleanType(statement.Definition, true);
            CleanType(statement.OnFileGroupOrPartitionScheme, true);
            CleanType(statement.FederationScheme, true);
            CleanType(statement.TextImageOn, true);
            CleanEnumerable(statement.Options, true);
            CleanType(statement.FileStreamOn, true);
        }

        /// <summary>
        /// Cleans a federation scheme clause: the fragment part, then the distribution name and the
        /// column name it names.
        /// </summary>
        private static void CleanType(FederationScheme statement,
                                      bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((TSqlFragment)statement, false);
            CleanType(statement.DistributionName, true);
            CleanType(statement.ColumnName, true);
        }
        #endregion

        /// <summary>
        /// Shared handler for both backup statement kinds. With typeTest true, the runtime type
        /// decides: a BackupDatabaseStatement or a subclass goes to its own overload, and so does a
        /// BackupTransactionLogStatement. The method then returns so nothing is cleaned twice.
        /// Example: a BackupDatabaseStatement arrives with true and goes to the database overload,
        /// which calls back here with false. This time dispatch is skipped and the common members
        /// below are cleaned; control then returns there and Files is cleaned.
        /// </summary>
        private static void CleanType(BackupStatement statement,
                                      bool typeTest)
        {
            if (statement == null)
                return;

            if (typeTest)
            {
                // Matches the exact type or any type derived from it. The branches are tried in
                // order and the first match wins.
                if (statement.GetType() == typeof(BackupDatabaseStatement) ||
                    statement.GetType().IsSubclassOf(typeof(BackupDatabaseStatement)))
                {
                    CleanType((BackupDatabaseStatement)statement, true);
                    return;
                }
                else if (statement.GetType() == typeof(BackupTransactionLogStatement) ||
                         statement.GetType().IsSubclassOf(typeof(BackupTransactionLogStatement)))
                {
                    CleanType((BackupTransactionLogStatement)statement, true);
                    return;
                }
            }

            // Reached with false from a derived overload, or with true for a node of neither known
            // subtype. In both cases only the members declared on BackupStatement are cleaned:
            // database name, options, MIRROR TO clauses and devices.
            CleanType((TSqlStatement)statement, false);
            CleanType(statement.DatabaseName, true);
            CleanEnumerable(statement.Options, true);
            CleanEnumerable(statement.MirrorToClauses, true);
            CleanEnumerable(statement.Devices, true);
        }

        private static void CleanType(BackupDatabaseStatement statement,
                                      bool typeTest)
        {
            if (statement == null)
                return;

            // false is required here. With true, the BackupStatement overload would detect this
            // same runtime type and call this method again, recursing until the stack overflows.
            CleanType((BackupStatement)statement, false);
            CleanEnumerable(statement.Files, true);
        }

        /// <summary>
        /// Cleans one file or filegroup entry, a type used by both the BACKUP and RESTORE handlers
        /// here. Its Items list goes to whichever CleanEnumerable overload matches that list's
        /// declared type.
        /// </summary>
        private static void CleanType(BackupRestoreFileInfo statement,
                                      bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((TSqlFragment)statement, false);
            CleanEnumerable(statement.Items, true);
        }

        /// <summary>
        /// A null list returns at once and an empty list does nothing. Otherwise each entry is
        /// cleaned in list order.
        /// </summary>
        private static void CleanEnumerable(IList<BackupRestoreFileInfo> statement,
                                      bool typeTest)
        {
            if (statement == null)
                return;

            foreach (var item in statement)
                CleanType(item, true);
        }

        /// <summary>
        /// No members beyond those of BackupStatement are cleaned for a log backup, so this only
        /// forwards to the base overload. false stops the base from dispatching straight back to
        /// this method.
        /// </summary>
        private static void CleanType(BackupTransactionLogStatement statement,
                                      bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((BackupStatement)statement, false);
        }

        /// <summary>
        /// With typeTest true, a BackupEncryptionOption or a subclass goes to its own overload so
        /// its Encryptor is reached. Every other option, or any call with false, cleans the
        /// fragment part and the Value expression.
        /// </summary>
        private static void CleanType(BackupOption statement,
                                      bool typeTest)
        {
            if (statement == null)
                return;

            if (typeTest)
            {
                if (statement.GetType() == typeof(BackupEncryptionOption) ||
                    statement.GetType().IsSubclassOf(typeof(BackupEncryptionOption)))
                {
                    CleanType((BackupEncryptionOption)statement, true);
                    return;
                }
            }

            CleanType((TSqlFragment)statement, false);
            CleanType(statement.Value, true);
        }

        /// <summary>
        /// The Value expression is cleaned by the BackupOption overload, reached with false so it
        /// does not dispatch again; the Encryptor is cleaned afterwards.
        /// </summary>
        private static void CleanType(BackupEncryptionOption statement,
                                      bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((BackupOption)statement, false);
            CleanType(statement.Encryptor, true);
        }

        /// <summary>
        /// Items go in with true, so each encryption option reaches its own overload. With false
        /// the Encryptor child would be skipped.
        /// </summary>
        private static void CleanEnumerable(IList<BackupOption> statement,
                              bool typeTest)
        {
            if (statement == null)
                return;

            foreach (var item in statement)
                CleanType(item, true);
        }

        /// <summary>
        /// Each MIRROR TO clause holds its own device list, which is cleaned through the DeviceInfo
        /// list overload.
        /// </summary>
        private static void CleanType(MirrorToClause statement,
                                      bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((TSqlFragment)statement, false);
            CleanEnumerable(statement.Devices, true);
        }

        /// <summary>
        /// Both the logical and the physical device references are visited, so it does not matter
        /// which one a given device uses.
        /// </summary>
        private static void CleanType(DeviceInfo statement,
                                      bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((TSqlFragment)statement, false);
            CleanType(statement.LogicalDevice, true);
            CleanType(statement.PhysicalDevice, true);
        }

        /// <summary>
        /// Used for the devices of BACKUP, RESTORE and MIRROR TO clauses. A null list is skipped,
        /// and each device is cleaned in order.
        /// </summary>
        private static void CleanEnumerable(IList<DeviceInfo> statement,
                                            bool typeTest)
        {
            if (statement == null)
                return;

            foreach (var item in statement)
                CleanType(item, true);
        }

        /// <summary>
        /// A null list, as on a backup with no MIRROR TO clause, returns at once. Otherwise each
        /// clause is cleaned in order.
        /// </summary>
        private static void CleanEnumerable(IList<MirrorToClause> statement,
                                            bool typeTest)
        {
            if (statement == null)
                return;

            foreach (var item in statement)
                CleanType(item, true);
        }

        /// <summary>
        /// Unlike BackupStatement, RESTORE has no subtype dispatch here, so typeTest is ignored.
        /// The statement part is cleaned first, then the database name, devices, file list and
        /// options.
        /// </summary>
        private static void CleanType(RestoreStatement statement,
                                      bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((TSqlStatement)statement, false);
            CleanType(statement.DatabaseName, true);
            CleanEnumerable(statement.Devices, true);
            CleanEnumerable(statement.Files, true);
            CleanEnumerable(statement.Options, true);
        }

        /// <summary>
        /// With typeTest true, four subtypes are routed to their own overloads. The base type
        /// itself, an unlisted subtype, or any call with false cleans only the fragment part.
        /// Example: a MoveRestoreOption with true goes to the move overload, which calls back with
        /// false and gets only the fragment part cleaned, then cleans the logical and OS file
        /// names.
        /// </summary>
        private static void CleanType(RestoreOption statement,
                                      bool typeTest)
        {
            if (statement == null)
                return;

            if (typeTest)
            {
                if (statement.GetType() == typeof(ScalarExpressionRestoreOption) ||
                    statement.GetType().IsSubclassOf(typeof(ScalarExpressionRestoreOption)))
                {
                    CleanType((ScalarExpressionRestoreOption)statement, true);
                    return;
                }
                else if (statement.GetType() == typeof(MoveRestoreOption) ||
                         statement.GetType().IsSubclassOf(typeof(MoveRestoreOption)))
                {
                    CleanType((MoveRestoreOption)statement, true);
                    return;
                }
                else if (statement.GetType() == typeof(StopRestoreOption) ||
                         statement.GetType().IsSubclassOf(typeof(StopRestoreOption)))
                {
                    CleanType((StopRestoreOption)statement, true);
                    return;
                }
                else if (statement.GetType() == typeof(FileStreamRestoreOption) ||
                         statement.GetType().IsSubclassOf(typeof(FileStreamRestoreOption)))
                {
                    CleanType((FileStreamRestoreOption)statement, true);
                    return;
                }
            }

            CleanType((TSqlFragment)statement, false);
        }

        /// <summary>
        /// Cleans the option's Value expression after the base part; false keeps the base overload
        /// from routing back here.
        /// </summary>
        private static void CleanType(ScalarExpressionRestoreOption statement,
                                      bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((RestoreOption)statement, false);
            CleanType(statement.Value, true);
        }

        /// <summary>
        /// A MOVE option carries two children, the logical file name and the operating-system file
        /// name, and both are cleaned after the base part.
        /// </summary>
        private static void CleanType(MoveRestoreOption statement,
                                      bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((RestoreOption)statement, false);
            CleanType(statement.LogicalFileName, true);
            CleanType(statement.OSFileName, true);
        }

        /// <summary>
        /// Cleans the Mark and After children of a stop option once the base part is done.
        /// </summary>
        private static void CleanType(StopRestoreOption statement,
                                      bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((RestoreOption)statement, false);
            CleanType(statement.Mark, true);
            CleanType(statement.After, true);
        }

        /// <summary>
        /// Only the nested FileStreamOption is cleaned beyond the base part.
        /// </summary>
        private static void CleanType(FileStreamRestoreOption statement,
                                      bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((RestoreOption)statement, false);
            CleanType(statement.FileStreamOption, true);
        }

        /// <summary>
        /// Items go in with true so each option reaches its subtype overload. With false, every
        /// option would get only its fragment part cleaned.
        /// </summary>
        private static void CleanEnumerable(IList<RestoreOption> statement,
                                            bool typeTest)
        {
            if (statement == null)
                return;

            foreach (var item in statement)
                CleanType(item, true);
        }

        #endregion

        #region Bulk Insert

        /// <summary>
        /// Shared handler for BULK INSERT and INSERT BULK. With typeTest true, each of the two
        /// kinds is routed to its own overload, which calls back here with false. That call cleans
        /// the common target table (To) and the options. A node of neither kind gets only these
        /// common members cleaned.
        /// </summary>
        private static void CleanType(BulkInsertBase statement,
                                      bool typeTest)
        {
            if (statement == null)
                return;

            if (typeTest)
            {
                if (statement.GetType() == typeof(BulkInsertStatement) ||
                    statement.GetType().IsSubclassOf(typeof(BulkInsertStatement)))
                {
                    CleanType((BulkInsertStatement)statement, true);
                    return;
                }
                else if (statement.GetType() == typeof(InsertBulkStatement) ||
                         statement.GetType().IsSubclassOf(typeof(InsertBulkStatement)))
                {
                    CleanType((InsertBulkStatement)statement, true);
                    return;
                }
            }

            CleanType((TSqlStatement)statement, false);
            CleanType(statement.To, true);
            CleanEnumerable(statement.Options, true);
        }

        /// <summary>
        /// BULK INSERT adds a source (From) on top of the common target and options.
        /// </summary>
        private static void CleanType(BulkInsertStatement statement,
                                      bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((BulkInsertBase)statement, false);
            CleanType(statement.From, true);
        }

        /// <summary>
        /// INSERT BULK adds column definitions; the list overload cleans each of them.
        /// </summary>
        private static void CleanType(InsertBulkStatement statement,
                                      bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((BulkInsertBase)statement, false);
            CleanEnumerable(statement.ColumnDefinitions, true);
        }

        /// <summary>
        /// Cleans one bulk column definition by passing on its Column child after the fragment
        /// part.
        /// </summary>
        private static void CleanType(InsertBulkColumnDefinition statement,
                                      bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((TSqlFragment)statement, false);
            CleanType(statement.Column, true);
        }

        /// <summary>
        /// A null list returns at once; otherwise each column definition is cleaned in order.
        /// </summary>
        private static void CleanEnumerable(IList<InsertBulkColumnDefinition> statement,
                                            bool typeTest)
        {
            if (statement == null)
                return;

            foreach (var item in statement)
                CleanType(item, true);
        }

        #endregion

        #region DBCC
        /// <summary>
        /// DBCC has no subtype dispatch, so typeTest is ignored. The statement part is cleaned
        /// first, then the named literals and the options.
        /// </summary>
        private static void CleanType(DbccStatement statement,
                                      bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((TSqlStatement)statement, false);
            CleanEnumerable(statement.Literals, true);
            CleanEnumerable(statement.Options, true);
        }

        /// <summary>
        /// Cleans a named literal's Value after its fragment part.
        /// </summary>
        private static void CleanType(DbccNamedLiteral statement,
                                      bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((TSqlFragment)statement, false);
            CleanType(statement.Value, true);
        }

        /// <summary>
        /// A null list returns at once. Otherwise each literal is cleaned in order.
        /// </summary>
        private static void CleanEnumerable(IList<DbccNamedLiteral> statement,
                                            bool typeTest)
        {
            if (statement == null)
                return;

            foreach (var item in statement)
                CleanType(item, true);
        }

        /// <summary>
        /// A DBCC option has no child node cleaned here, so only its fragment part is handled.
        /// </summary>
        private static void CleanType(DbccOption statement,
                                      bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((TSqlFragment)statement, false);
        }

        /// <summary>
        /// A null list returns at once. Otherwise each option gets the fragment-level cleaning.
        /// </summary>
        private static void CleanEnumerable(IList<DbccOption> statement,
                                            bool typeTest)
        {
            if (statement == null)
                return;

            foreach (var item in statement)
                CleanType(item, true);
        }
        #endregion

        #region EncryptAssymetric
        /// <summary>
        /// Entry point for CREATE ASYMMETRIC KEY trees. The statement part is cleaned, then the
        /// name, the key source, the password and the owner, each of which may be null.
        /// </summary>
        public static void Clean(CreateAsymmetricKeyStatement statement,
                                      bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((TSqlStatement)statement, false);
            CleanType(statement.Name, true);
            CleanType(statement.KeySource, true);
            CleanType(statement.Password, true);
            CleanType(statement.Owner, true);
        }

        /// <summary>
        /// With typeTest true, an assembly, file or provider source goes to its own overload so its
        /// children are reached. Any other source, or any call with false, cleans only the fragment
        /// part.
        /// </summary>
        private static void CleanType(EncryptionSource statement,
                                      bool typeTest)
        {
            if (statement == null)
                return;

            if (typeTest)
            {
                if (statement.GetType() == typeof(AssemblyEncryptionSource) ||
                    statement.GetType().IsSubclassOf(typeof(AssemblyEncryptionSource)))
                {
                    CleanType((AssemblyEncryptionSource)statement, true);
                    return;
                }
                else if (statement.GetType() == typeof(FileEncryptionSource) ||
                    statement.GetType().IsSubclassOf(typeof(FileEncryptionSource)))
                {
                    CleanType((FileEncryptionSource)statement, true);
                    return;
                }
                else if (statement.GetType() == typeof(ProviderEncryptionSource) ||
                    statement.GetType().IsSubclassOf(typeof(ProviderEncryptionSource)))
                {
                    CleanType((ProviderEncryptionSource)statement, true);
                    return;
                }
            }

            CleanType((TSqlFragment)statement, false);
        }

        /// <summary>
        /// The assembly reference is cleaned after the base part, which is reached with false to
        /// avoid coming back here.
        /// </summary>
        private static void CleanType(AssemblyEncryptionSource statement,
                                      bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((EncryptionSource)statement, false);
            CleanType(statement.Assembly, true);
        }

        /// <summary>
        /// The File child is cleaned after the base part.
        /// </summary>
        private static void CleanType(FileEncryptionSource statement,
                                      bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((EncryptionSource)statement, false);
            CleanType(statement.File, true);
        }

        /// <summary>
        /// A provider source has a name and a list of key options. The list goes through the
        /// KeyOption list overload, which dispatches each option by runtime type.
        /// </summary>
        private static void CleanType(ProviderEncryptionSource statement,
                                      bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((EncryptionSource)statement, false);
            CleanType(statement.Name, true);
            CleanEnumerable(statement.KeyOptions, true);
        }

        /// <summary>
        /// Five subtypes are recognised. With typeTest true, a match is routed to its own overload,
        /// and that overload calls back with false to get the fragment part cleaned. An unlisted
        /// option type, or any call with false, gets only the fragment part.
        /// </summary>
        private static void CleanType(KeyOption statement,
                                      bool typeTest)
        {
            if (statement == null)
                return;

            if (typeTest)
            {
                if (statement.GetType() == typeof(KeySourceKeyOption) ||
                    statement.GetType().IsSubclassOf(typeof(KeySourceKeyOption)))
                {
                    CleanType((KeySourceKeyOption)statement, true);
                    return;
                }
                else if (statement.GetType() == typeof(AlgorithmKeyOption) ||
                    statement.GetType().IsSubclassOf(typeof(AlgorithmKeyOption)))
                {
                    CleanType((AlgorithmKeyOption)statement, true);
                    return;
                }
                else if (statement.GetType() == typeof(IdentityValueKeyOption) ||
    statement.GetType().IsSubclassOf(typeof(IdentityValueKeyOption)))
                {
                    CleanType((IdentityValueKeyOption)statement, true);
                    return;
                }
                else if (statement.GetType() == typeof(ProviderKeyNameKeyOption) ||
    statement.GetType().IsSubclassOf(typeof(ProviderKeyNameKeyOption)))
                {
                    CleanType((ProviderKeyNameKeyOption)statement, true);
                    return;
                }
                else if (statement.GetType() == typeof(CreationDispositionKeyOption) ||
    statement.GetType().IsSubclassOf(typeof(CreationDispositionKeyOption)))
                {
                    CleanType((CreationDispositionKeyOption)statement, true);
                    return;
                }
            }

            CleanType((TSqlFragment)statement, false);
        }

        /// <summary>
        /// The PassPhrase child is cleaned after the base part.
        /// </summary>
        private static void CleanType(KeySourceKeyOption statement,
                                      bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((KeyOption)statement, false);
            CleanType(statement.PassPhrase, true);
        }

        /// <summary>
        /// No child node of this option is cleaned. The overload gives the KeyOption dispatch a
        /// target and still cleans the fragment part through the base.
        /// </summary>
        private static void CleanType(AlgorithmKeyOption statement,
                                      bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((KeyOption)statement, false);
        }

        /// <summary>
        /// The IdentityPhrase child is cleaned after the base part.
        /// </summary>
        private static void CleanType(IdentityValueKeyOption statement,
                                      bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((KeyOption)statement, false);
            CleanType(statement.IdentityPhrase, true);
        }

        /// <summary>
        /// The KeyName child is cleaned after the base part.
        /// </summary>
        private static void CleanType(ProviderKeyNameKeyOption statement,
                                      bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((KeyOption)statement, false);
            CleanType(statement.KeyName, true);
        }

        /// <summary>
        /// Like the algorithm option, nothing beyond the base part is cleaned for this option.
        /// </summary>
        private static void CleanType(CreationDispositionKeyOption statement,
                                      bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((KeyOption)statement, false);
        }

        /// <summary>
        /// Items go in with true so that each key option reaches its subtype overload and its extra
        /// child is cleaned.
        /// </summary>
        private static void CleanEnumerable(IList<KeyOption> statement,
                                            bool typeTest)
        {
            if (statement == null)
                return;

            foreach (var item in statement)
                CleanType(item, true);
        }
        #endregion

        #region Create Partition Function
        /// <summary>
        /// Entry point for CREATE PARTITION FUNCTION trees. The statement part is cleaned, then the
        /// name, the parameter type and each boundary value in list order.
        /// </summary>
        public static void Clean(CreatePartitionFunctionStatement statement,
                                      bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((TSqlStatement)statement, false);
            CleanType(statement.Name, true);
            CleanType(statement.ParameterType, true);
            CleanEnumerable(statement.BoundaryValues, true);
        }

        /// <summary>
        /// Cleans the partition parameter's data type and collation after the fragment part. A null
        /// collation needs no special case, because the shown handlers return on null.
        /// </summary>
        private static void CleanType(PartitionParameterType statement,
                                      bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((TSqlFragment)statement, false);
            CleanType(statement.DataType, true);
            CleanType(statement.Collation, true);
        }
        #endregion

        #region Create Partition Scheme
        /// <summary>
        /// Entry point for CREATE PARTITION SCHEME trees. The statement part is cleaned, then the
        /// scheme name, the partition function it uses and the list of file groups.
        /// </summary>
        public static void Clean(CreatePartitionSchemeStatement statement,
                                      bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((TSqlStatement)statement, false);
            CleanType(statement.Name, true);
            CleanType(statement.PartitionFunction, true);
            CleanEnumerable(statement.FileGroups, true);
        }
        #endregion

        #region --- Remote Service ---
        /// <summary>
        /// With typeTest true, create and alter bindings are routed to their public Clean methods,
        /// which call back here with false. That call cleans the shared name and options. A binding
        /// of neither kind gets only these shared members cleaned.
        /// </summary>
        private static void CleanType(RemoteServiceBindingStatementBase statement,
                                      bool typeTest)
        {
            if (statement == null)
                return;

            if (typeTest)
            {
                if (statement.GetType() == typeof(CreateRemoteServiceBindingStatement) ||
                    statement.GetType().IsSubclassOf(typeof(CreateRemoteServiceBindingStatement)))
                {
                    Clean((CreateRemoteServiceBindingStatement)statement, true);
                    return;
                }
                else if (statement.GetType() == typeof(AlterRemoteServiceBindingStatement) ||
                         statement.GetType().IsSubclassOf(typeof(AlterRemoteServiceBindingStatement)))
                {
                    Clean((AlterRemoteServiceBindingStatement)statement, true);
                    return;
                }
            }

            CleanType((TSqlStatement)statement, false);
            CleanType(statement.Name, true);
            CleanEnumerable(statement.Options, true);
        }

        /// <summary>
        /// Public entry for CREATE REMOTE SERVICE BINDING. The shared members are cleaned through
        /// the base overload with false, so it does not dispatch back here; then the service and
        /// the owner are cleaned.
        /// </summary>
        public static void Clean(CreateRemoteServiceBindingStatement statement,
                                 bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((RemoteServiceBindingStatementBase)statement, false);
            CleanType(statement.Service, true);
            CleanType(statement.Owner, true);
        }

        /// <summary>
        /// ALTER REMOTE SERVICE BINDING has no child node cleaned beyond the shared ones, so this
        /// only forwards to the base overload with false.
        /// </summary>
        public static void Clean(AlterRemoteServiceBindingStatement statement,
                                      bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((RemoteServiceBindingStatementBase)statement, false);
        }

        /// <summary>
        /// With typeTest true, ON/OFF and user options are routed to their own overloads. Every
        /// other option, or any call with false, cleans only the fragment part.
        /// </summary>
        private static void CleanType(RemoteServiceBindingOption statement,
                                      bool typeTest)
        {
            if (statement == null)
                return;

            if (typeTest)
            {
                if (statement.GetType() == typeof(OnOffRemoteServiceBindingOption) ||
                    statement.GetType().IsSubclassOf(typeof(OnOffRemoteServiceBindingOption)))
                {
                    CleanType((OnOffRemoteServiceBindingOption)statement, true);
                    return;
                }
                else if (statement.GetType() == typeof(UserRemoteServiceBindingOption) ||
                         statement.GetType().IsSubclassOf(typeof(UserRemoteServiceBindingOption)))
                {
                    CleanType((UserRemoteServiceBindingOption)statement, true);
                    return;
                }
            }

            CleanType((TSqlFragment)statement, false);
        }

        /// <summary>
        /// Nothing beyond the base part is cleaned; false keeps the base from dispatching back
        /// here.
        /// </summary>
        private static void CleanType(OnOffRemoteServiceBindingOption statement,
                                      bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((RemoteServiceBindingOption)statement, false);
        }

        /// <summary>
        /// The User child is cleaned after the base part.
        /// </summary>
        private static void CleanType(UserRemoteServiceBindingOption statement,
                                      bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((RemoteServiceBindingOption)statement, false);
            CleanType(statement.User, true);
        }

        /// <summary>
        /// Items go in with true so that a user option reaches its overload and its User child is
        /// cleaned.
        /// </summary>
        private static void CleanEnumerable(IList<RemoteServiceBindingOption> statement,
                                            bool typeTest)
        {
            if (statement == null)
                return;

            foreach (var item in statement)
                CleanType(item, true);
        }

        #endregion
    }
}
