/*
 * Turns a parsed CREATE DATABASE statement into the ALTER DATABASE statements that give an
 * existing database its collation, file groups, files, containment and options, plus a DROP
 * DATABASE statement. With no earlier statement, the first CreateAlterStatements overload scripts
 * every setting the statement carries. With one, the second overload scripts only the differences
 * between the two. File group differences go through FileGroupsHandler, which uses a
 * FileDeclarationsHandler for the files in each group. Option differences go through
 * OptionsHandler, which adds the changed options to a shared ALTER DATABASE SET statement.
 */
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.SyncScriptBuilder.Sql.Expressions.ValuesHandlers;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    /// <summary>
    /// Create CreateDatabaseStatement representation which understands how to produce build to transform given CreateDatabaseStatement to another CreateDatabaseStatement
    /// </summary>
    internal class CreateDatabaseExpression : BaseExpression
    {
        /// <summary>
        /// Used when the new statement has no CONTAINMENT but the old one did, so the database is
        /// set back to CONTAINMENT = NONE.
        /// </summary>
        private const ContainmentOptionKind DEFAULT_CONTAINMENT_VALUE = ContainmentOptionKind.None;
        /// <summary>
        /// The desired CREATE DATABASE statement; every generated statement takes its DatabaseName
        /// from it.
        /// </summary>
        private readonly CreateDatabaseStatement m_statement;

        /// <summary>
        /// Always false, since SQL Server doesn't allow CREATE, ALTER or DROP DATABASE inside a
        /// user transaction.
        /// </summary>
        public override bool AllowsTransaction
        {
            get { return false; }
        }

        public CreateDatabaseExpression(CreateDatabaseStatement statement, ServerLevelName qualifiedName)
            : base(statement, qualifiedName, ObjectType.Database)
        {
            m_statement = statement;
        }

        /// <summary>
        /// Scripts the statement's settings without comparing against anything, in this order:
        /// collation, file group defaults and files, containment, then options.
        /// </summary>
        protected override TSqlFragment[] CreateAlterStatements(BuildOptions options)
        {
            var alterStatements = new List<TSqlFragment>();

            if (m_statement.Collation != null)
            {
                var alterCollationStatement = CreateAlterCollateStatement(m_statement);
                alterStatements.Add(alterCollationStatement);
            }

            if (m_statement.FileGroups.Count > 0)
            {
                foreach (FileGroupDefinition definition in m_statement.FileGroups)
                {
                    // A file group is only scripted as MODIFY FILEGROUP DEFAULT when it is named
                    // and marked default; groups that aren't default add no such statement.
                    if (definition.Name != null && definition.IsDefault)
                    {
                        var alterStatement = CreateModifyFileGroupStatement(m_statement.DatabaseName, definition);
                        alterStatements.Add(alterStatement);
                    }
                    // Each file in the group is emitted as its own MODIFY FILE statement that
                    // carries the whole declaration, so its settings apply to a file that already
                    // exists.
                    alterStatements.AddRange((from userDataDefinition in definition.FileDeclarations
                                              select CreateAlterModifyFileStatement(m_statement.DatabaseName, userDataDefinition)));
                }
            }

            // Containment gets a separate SET statement rather than joining the other options.
            if (m_statement.Containment != null)
            {
                var setStatement = CreateAlterSetStatement(m_statement);
                setStatement.Options.Add(m_statement.Containment);
                alterStatements.Add(setStatement);
            }

            if (m_statement.Options.Count > 0)
            {
                var setStatement = CreateAlterSetStatement(m_statement);
                AddToList(setStatement.Options, m_statement.Options);
                alterStatements.Add(setStatement);
            }

            return alterStatements.ToArray();
        }

        /// <summary>
        /// Compares the old CREATE DATABASE with this one and emits only what changed. Output order
        /// is collation, containment SET, file group statements, then the options SET, even though
        /// the file groups are compared before the containment statement is added.
        /// </summary>
        protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, BaseExpression oldExpression, BuildOptions options)
        {
            var oldStatement = (CreateDatabaseStatement)oldExpression.OriginalStatement;

            var alterStatements = new List<TSqlFragment>();

            // A collation that was removed produces nothing; only a new or different collation is
            // scripted.
            if (!ValuesEqual(oldStatement.Collation, m_statement.Collation) &&
                m_statement.Collation != null)
            {
                var alterCollationStatement = CreateAlterCollateStatement(m_statement);
                alterStatements.Add(alterCollationStatement);
            }

            // Created up front and only added to the output if a containment change puts an option
            // into it.
            var alterSetStatementForContainment = CreateAlterSetStatement(m_statement);

            if (!ValuesEqual(oldStatement.Containment, m_statement.Containment))
            {
                // Example: old CONTAINMENT = PARTIAL and new has none, so ValuesEqual returns
                // false and a NONE option is built from DEFAULT_CONTAINMENT_VALUE.
                ContainmentDatabaseOption newOption = m_statement.Containment ?? new ContainmentDatabaseOption
                                                                                   {
                                                                                       Value = DEFAULT_CONTAINMENT_VALUE
                                                                                   };
                alterSetStatementForContainment.Options.Add(newOption);
            }

            var fileGroupHandler = new FileGroupsHandler(sqlGenerator, m_statement.DatabaseName);
            // SelectChanges calls back into fileGroupHandler for added, changed and dropped
            // groups, and that handler builds up its Statements list.
            SelectChanges(oldStatement.FileGroups, m_statement.FileGroups, fileGroupHandler);
            if (alterSetStatementForContainment.Options.Count > 0)
            {
                alterStatements.Add(alterSetStatementForContainment);
            }
            alterStatements.AddRange(fileGroupHandler.Statements);

            var optionsSetStatement = CreateAlterSetStatement(m_statement);
            // The options handler writes each new or changed option straight into
            // optionsSetStatement, so an empty Options list afterwards means there is nothing to
            // script.
            SelectChanges(oldStatement.Options, m_statement.Options, new OptionsHandler(sqlGenerator, optionsSetStatement));
            if (optionsSetStatement.Options.Count > 0)
            {
                alterStatements.Add(optionsSetStatement);
            }

            return alterStatements.ToArray();
        }

        /// <summary>
        /// Drops the database by the name in the current statement.
        /// </summary>
        protected override TSqlFragment[] CreateDropStatements(ISqlGenerator sqlGenerator, BuildOptions options)
        {
            var dropStatement = new DropDatabaseStatement();
            dropStatement.Databases.Add(m_statement.DatabaseName);
            return new[] { dropStatement };
        }

        private static AlterDatabaseCollateStatement CreateAlterCollateStatement(CreateDatabaseStatement statement)
        {
            var collate = new AlterDatabaseCollateStatement();
            collate.DatabaseName = statement.DatabaseName;
            collate.Collation = statement.Collation;
            return collate;
        }

        private static AlterDatabaseSetStatement CreateAlterSetStatement(CreateDatabaseStatement statement)
        {
            return new AlterDatabaseSetStatement
                       {
                           DatabaseName = statement.DatabaseName
                       };
        }

        #region Create FileGroup

        /// <summary>
        /// Builds the statements for file groups that were added, changed or dropped, and collects
        /// them in Statements in the order they are produced.
        /// </summary>
        private class FileGroupsHandler : BaseFileGroupsHandler
        {
            private readonly Identifier m_databaseName;
            /// <summary>
            /// Holds the handler returned by the latest CreateFileDeclarationsHandler call;
            /// AddValueChange reads it, so that call has to come first for the same group.
            /// </summary>
            private FileDeclarationsHandler m_fileDeclarationsHandler;

            public List<AlterDatabaseStatement> Statements { get; private set; }

            public FileGroupsHandler(ISqlGenerator sqlGenerator, Identifier databaseName)
                : base(sqlGenerator)
            {
                m_databaseName = databaseName;
                Statements = new List<AlterDatabaseStatement>();
            }

            protected override BaseFileDeclarationsHandler CreateFileDeclarationsHandler(ISqlGenerator sqlGenerator, FileGroupDefinition newValue)
            {
                // Stores the handler as well as returning it, so AddValueChange can later read the
                // file changes it gathered for this group.
                return m_fileDeclarationsHandler = new FileDeclarationsHandler(sqlGenerator, m_databaseName, newValue);
            }

            /// <summary>
            /// Emits ADD FILEGROUP and then a single ADD FILE ... TO FILEGROUP with all the group's
            /// files; an empty group gets only the ADD FILEGROUP.
            /// </summary>
            public override void AddNewValue(FileGroupDefinition newValue)
            {
                var addStatement = new AlterDatabaseAddFileGroupStatement
                                       {
                                           DatabaseName = m_databaseName,
                                           FileGroup = newValue.Name,
                                           ContainsFileStream = newValue.ContainsFileStream
                                       };
                Statements.Add(addStatement);

                var alterStatement = CreateAlterAddFileStatement(m_databaseName, newValue);
                AddToList(alterStatement.FileDeclarations, newValue.FileDeclarations);
                if (alterStatement.FileDeclarations.Count > 0)
                {
                    Statements.Add(alterStatement);
                }
            }

            public override void AddValueChange(FileGroupDefinition oldValue, FileGroupDefinition newValue)
            {
                // Only a group that becomes default is scripted; a group that stops being default
                // produces no statement.
                if (oldValue.IsDefault != newValue.IsDefault && newValue.IsDefault)
                {
                    var modifyStatement = CreateModifyFileGroupStatement(m_databaseName, newValue);
                    Statements.Add(modifyStatement);
                }

                // Removed files come before added files, and added files before modified ones.
                if (m_fileDeclarationsHandler.HasChanges)
                {
                    Statements.AddRange(m_fileDeclarationsHandler.RemoveStatements);
                    if (m_fileDeclarationsHandler.AddStatement.FileDeclarations.Count > 0)
                    {
                        Statements.Add(m_fileDeclarationsHandler.AddStatement);
                    }
                    Statements.AddRange(m_fileDeclarationsHandler.ModifyStatements);
                }
            }

            /// <summary>
            /// Each file is removed before the group itself, since SQL Server only removes an empty
            /// file group.
            /// </summary>
            public override void AddDropValues(FileGroupDefinition oldValue)
            {
                foreach (FileDeclaration userDataDefinition in oldValue.FileDeclarations)
                {
                    var alterStatement = CreateAlterRemoveFileStatement(m_databaseName, userDataDefinition);
                    Statements.Add(alterStatement);
                }

                var addStatement = new AlterDatabaseRemoveFileGroupStatement
                                       {
                                           DatabaseName = m_databaseName,
                                           FileGroup = oldValue.Name
                                       };
                Statements.Add(addStatement);
            }

            #region FileDeclarations

            /// <summary>
            /// Gathers file changes for one file group: new files go into one shared ADD FILE
            /// statement, modified files into MODIFY FILE statements, and dropped files into REMOVE
            /// FILE statements.
            /// </summary>
            private class FileDeclarationsHandler : BaseFileDeclarationsHandler
            {
                private readonly Identifier m_databaseName;
                public AlterDatabaseAddFileStatement AddStatement { get; private set; }

                public List<AlterDatabaseModifyFileStatement> ModifyStatements { get; private set; }

                public List<AlterDatabaseRemoveFileStatement> RemoveStatements { get; private set; }

                /// <summary>
                /// True if at least one file was added, modified or removed; FileGroupsHandler
                /// checks this before copying any statements.
                /// </summary>
                public override bool HasChanges
                {
                    get
                    {
                        return AddStatement.FileDeclarations.Count > 0 ||
                               ModifyStatements.Count > 0 ||
                               RemoveStatements.Count > 0;
                    }
                }

                public FileDeclarationsHandler(ISqlGenerator sqlGenerator, Identifier databaseName, FileGroupDefinition fileGroup)
                    : base(sqlGenerator)
                {
                    m_databaseName = databaseName;
                    // Already targets the group's name, so files added later land in that file
                    // group.
                    AddStatement = CreateAlterAddFileStatement(databaseName, fileGroup);
                    ModifyStatements = new List<AlterDatabaseModifyFileStatement>();
                    RemoveStatements = new List<AlterDatabaseRemoveFileStatement>();
                }

                public override void AddNewValue(FileDeclaration newValue)
                {
                    AddStatement.FileDeclarations.Add(newValue);
                }

                public override void AddValueChange(FileDeclaration oldValue, FileDeclaration newValue)
                {
                    // Only change that a file declaration can have is IsPrimary property, everything else requires delete plus add again
                    var declaration = new FileDeclaration
                                          {
                                              IsPrimary = newValue.IsPrimary
                                          };
                    // The MODIFY FILE statement wraps a fresh declaration that carries only
                    // IsPrimary plus the new and modified options collected by the base handler's
                    // m_fileDeclarationOptionsHandler.
                    var statement = CreateAlterModifyFileStatement(m_databaseName, declaration);
                    AddToList(declaration.Options, m_fileDeclarationOptionsHandler.NewOptions);
                    AddToList(declaration.Options, m_fileDeclarationOptionsHandler.ModifiedOptions);
                    ModifyStatements.Add(statement);
                }

                public override void AddDropValues(FileDeclaration oldValue)
                {
                    var statement = CreateAlterRemoveFileStatement(m_databaseName, oldValue);
                    RemoveStatements.Add(statement);
                }
            }

            /// <summary>
            /// Returns the logical file name from the NAME option that isn't a NEWNAME; if there is
            /// no such option it throws KeyNotFoundException. Example: NAME = a, NEWNAME = b gives
            /// a.
            /// </summary>
            private static IdentifierOrValueExpression GetDeclarationName(FileDeclaration value)
            {
                FileDeclarationOption option = value.Options.Where(v => v.OptionKind == FileDeclarationOptionKind.Name &&
                                                                   ((NameFileDeclarationOption)v).IsNewName == false).FirstOrDefault();
                if (option == null)
                {
                    throw new KeyNotFoundException();
                }
                return ((NameFileDeclarationOption)option).LogicalFileName;
            }

            private static AlterDatabaseAddFileStatement CreateAlterAddFileStatement(Identifier databaseName, FileGroupDefinition fileGroup)
            {
                return new AlterDatabaseAddFileStatement
                           {
                               DatabaseName = databaseName,
                               FileGroup = fileGroup.Name
                           };
            }

            /// <summary>
            /// REMOVE FILE names the file by the identifier of its logical name, so the declaration
            /// must carry a NAME option.
            /// </summary>
            private static AlterDatabaseRemoveFileStatement CreateAlterRemoveFileStatement(Identifier databaseName, FileDeclaration file)
            {
                return new AlterDatabaseRemoveFileStatement
                           {
                               DatabaseName = databaseName,
                               File = GetDeclarationName(file).Identifier
                           };
            }

            #endregion FileDeclarations
        }

        #endregion Create FileGroup

        /// <summary>
        /// MakeDefault copies IsDefault, so the callers above only pass groups that are becoming
        /// default.
        /// </summary>
        private static AlterDatabaseModifyFileGroupStatement CreateModifyFileGroupStatement(Identifier databaseName, FileGroupDefinition fileGroup)
        {
            return new AlterDatabaseModifyFileGroupStatement
            {
                DatabaseName = databaseName,
                FileGroup = fileGroup.Name,
                MakeDefault = fileGroup.IsDefault
            };
        }

        /// <summary>
        /// The declaration is used as given; callers pass either the full declaration or a reduced
        /// copy that holds only the changed options.
        /// </summary>
        private static AlterDatabaseModifyFileStatement CreateAlterModifyFileStatement(Identifier databaseName, FileDeclaration modifiedOptionsDeclaration)
        {
            return new AlterDatabaseModifyFileStatement
                                  {
                                      DatabaseName = databaseName,
                                      FileDeclaration = modifiedOptionsDeclaration
                                  };
        }

        /// <summary>
        /// Two nulls are equal and one null is not. Otherwise only Value is compared, so PARTIAL
        /// against PARTIAL is equal and PARTIAL against NONE is not.
        /// </summary>
        private static bool ValuesEqual(ContainmentDatabaseOption option1, ContainmentDatabaseOption option2)
        {
            if (option1 == null || option2 == null)
            {
                return option1 == option2;
            }
            return option1.Value == option2.Value;
        }

        /// <summary>
        /// FILESTREAM options are equal when both are null, or when their NonTransactedAccess
        /// matches and the DirectoryName values are equal according to the generator-based
        /// comparison.
        /// </summary>
        private static bool ValuesEqual(ISqlGenerator sqlGenerator, FileStreamDatabaseOption option1, FileStreamDatabaseOption option2)
        {
            if (option1 == null || option2 == null)
            {
                return option1 == option2;
            }

            if (option1.NonTransactedAccess != option2.NonTransactedAccess)
            {
                return false;
            }
            if (!ValuesEqual(sqlGenerator, option1.DirectoryName, option2.DirectoryName))
            {
                return false;
            }
            return true;
        }

        #region Options

        /// <summary>
        /// Matches old and new database options by OptionKind and adds new or changed ones to the
        /// SET statement it was given.
        /// </summary>
        private class OptionsHandler : IValuesHandler<DatabaseOptionKind, DatabaseOption>
        {
            private readonly AlterDatabaseSetStatement m_alterStatement;
            private ISqlGenerator m_sqlGenerator;

            public OptionsHandler(ISqlGenerator sqlGenerator, AlterDatabaseSetStatement alterStatement)
            {
                m_alterStatement = alterStatement;
                m_sqlGenerator = sqlGenerator;
            }

            public DatabaseOptionKind GetKey(ValueEntry<DatabaseOption> value)
            {
                return value.Entry.OptionKind;
            }

            public DatabaseOption GetMatchingValue(IList<ValueEntry<DatabaseOption>> values, ValueEntry<DatabaseOption> searchedValue)
            {
                // Returns the first entry of the same kind, or null when the other side has no
                // option of that kind.
                return values.Where(v => v.Entry.OptionKind == searchedValue.Entry.OptionKind).Select(v => v.Entry).FirstOrDefault();
            }

            /// <summary>
            /// Only the kinds checked here can be seen as changed; any other kind returns false, so
            /// a change to it is never scripted.
            /// </summary>
            public bool IsValueChanged(DatabaseOption oldValue, DatabaseOption newValue)
            {
                // OFFLINE is compared by its identifier value.
                if (oldValue.OptionKind == DatabaseOptionKind.Offline)
                {
                    return !ValuesEqual(((IdentifierDatabaseOption)oldValue).Value, ((IdentifierDatabaseOption)newValue).Value);
                }

                if (oldValue.OptionKind == DatabaseOptionKind.DelayedDurability)
                {
                    // delayed durability doesn't work with SET anything, so there is no need to script changes for it
                    return false;
                }

                if (oldValue.OptionKind == DatabaseOptionKind.FileStream)
                {
                    return !ValuesEqual(m_sqlGenerator, (FileStreamDatabaseOption)oldValue, (FileStreamDatabaseOption)newValue);
                }

                // These on/off options count as changed only when their ON/OFF state differs.
                if (
                    oldValue.OptionKind == DatabaseOptionKind.Encryption ||
                    oldValue.OptionKind == DatabaseOptionKind.HonorBrokerPriority ||
                    oldValue.OptionKind == DatabaseOptionKind.Parameterization ||
                    oldValue.OptionKind == DatabaseOptionKind.Trustworthy)
                {
                    return ((OnOffDatabaseOption)oldValue).OptionState != ((OnOffDatabaseOption)newValue).OptionState;
                }

                // QUERY_STORE is compared by its literal value.
                if (oldValue.OptionKind == DatabaseOptionKind.QueryStore)
                {
                    return !ValuesEqual(m_sqlGenerator, ((LiteralDatabaseOption)oldValue).Value, ((LiteralDatabaseOption)newValue).Value);
                }

                return false;
            }

            public void AddNewValue(DatabaseOption newValue)
            {
                m_alterStatement.Options.Add(newValue);
            }

            public void AddValueChange(DatabaseOption oldValue, DatabaseOption newValue)
            {
                m_alterStatement.Options.Add(newValue);
            }

            public void AddDropValues(DatabaseOption oldValue)
            {
                //No dropping of any options is allowed, revert expression will take care of it
            }
        }
        #endregion Options
    }
}
