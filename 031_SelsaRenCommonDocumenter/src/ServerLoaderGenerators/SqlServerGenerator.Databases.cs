/*
 * Writes the Databases section of a SQL Server report into a DocumentGenerator. It first emits a
 * heading and a summary table of the databases that pass the generator's filter for this Server.
 * It then walks the same filtered set again, and for each database writes a property/value table,
 * an object-count table and, when the database scripts to at least one line, a one-column table
 * holding that SQL. The generator is used as a stateful writer: SetStyle, SaveStyle and
 * RestoreStyle choose the style for whatever is written next, InsertCell opens a cell, and EndRow
 * and EndTable close what is open, so the order of calls decides the layout.
 */
using System;
using System.Linq;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.ServerLoader;
using SelsaRen.Common.ServerLoader.Ssas;
using SelsaRen.Common.ServerLoader.Ssis;
using SelsaRen.Common.ServerLoader.Ssrs;
using SelsaRen.Common.Shared;
using SSASLoader.Internal.Models.Database;
using SelsaRen.Common.SsisLoader.Models;
using SSRSLoader.Models;

namespace SelsaRen.Common.Documenter.ServerLoaderGenerators
{
    partial class SqlServerGenerator : Generator
    {
        /// <summary>
        /// Builds every table with the same call pattern. It sets the caption style, starts the
        /// table, saves the style, opens the header cells, restores the style, writes the header
        /// texts and ends the row. It then switches to the plain table style for the data rows.
        /// Rows are written through AddPropertyRow, and the SQL text goes through GetSqlScript.
        /// Changing the order of the style calls changes which style each header cell and text
        /// receives.
        /// </summary>
        void DocumentDatabases(DocumentGenerator generator)
        {
            generator.InsertHtml("<h3>Databases</h3>");

            // The caption style is set before StartTable, so it is the style that SaveStyle
            // captures and RestoreStyle brings back for the header texts. Both columns are 50
            // percent wide and the table is 95 percent of the available width.
            generator.SetStyle(StyleTypes.TableCaption);
            generator.StartTable(new[] { new WidthDescription(50, percent: true), new WidthDescription(50, percent: true) }, new WidthDescription(95, percent: true));
            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Name");
            generator.InsertCell();
            generator.Write("ID");
            generator.EndRow();
            // Rows written after this call use the plain table style rather than the caption style
            // kept for the header row.
            generator.SetStyle(StyleTypes.Table);

            // Only databases that the generator's filter accepts for this Server as
            // ObjectType.Database, matched by name, are documented. The Where is deferred LINQ, so
            // the predicate runs again for each of the two loops below. Both loops see the same
            // set only while Loader.Databases and the filter stay unchanged between them.
            var databases = Loader.Databases.Where(x => generator.Filter.IsFilteredServerEngineObject(Server, Internal.ObjectType.Database, x.Name));
            foreach (var d in databases)
            {
                // Each summary row holds two hyperlinked cells: the database name and its ID
                // converted to text.
                generator.InsertCell();
                generator.InsertHyperlink(d.Name);
                generator.InsertCell();
                generator.InsertHyperlink(d.ID.ToString());
                generator.EndRow();
            }

            // The summary table is closed before any per-database detail is written, so the detail
            // tables follow it rather than nest inside it.
            generator.EndTable();

            // The second pass over the filtered databases writes one detail block per database, in
            // the same order as the summary rows.
            foreach (var database in databases)
            {
                // The detail table uses the same two-column, 50/50 layout at 95 percent width as
                // the summary table.
                generator.SetStyle(StyleTypes.TableCaption);
                generator.StartTable(new[] { new WidthDescription(50, percent: true), new WidthDescription(50, percent: true) }, new WidthDescription(95, percent: true));
                generator.SaveStyle();
                // The header style is switched on after the caption style is saved, so the h4 name
                // heading and the opening of the first header cell use it. RestoreStyle then
                // returns to the caption style for the Property and Value texts.
                generator.SetStyle(StyleTypes.Header);
                generator.InsertHtml($"<h4>{database.Name}</h4>");
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write("Property");
                generator.InsertCell();
                generator.Write("Value");
                generator.EndRow();
                generator.SetStyle(StyleTypes.Table);
                // Each row pairs a fixed label with the property's ToString text, in the fixed
                // order below. Values already typed as strings, such as AvailabilityGroupName,
                // Collation or Owner, are passed as they are and may be null.
                AddPropertyRow(generator, "Active connections", database.ActiveConnections.ToString());
                AddPropertyRow(generator, "Ansi null default", database.AnsiNullDefault.ToString()); 
                AddPropertyRow(generator, "Ansi nulls enabled", database.AnsiNullsEnabled.ToString());
                AddPropertyRow(generator, "Ansi padding enabled", database.AnsiPaddingEnabled.ToString());
                AddPropertyRow(generator, "Ansi warnings enabled", database.AnsiWarningsEnabled.ToString());
                AddPropertyRow(generator, "Arithmetic abort enabled", database.ArithmeticAbortEnabled.ToString());
                AddPropertyRow(generator, "Auto close", database.AutoClose.ToString());
                AddPropertyRow(generator, "Auto create incremental statistics enabled", database.AutoCreateIncrementalStatisticsEnabled.ToString());
                AddPropertyRow(generator, "Auto create statistics enabled", database.AutoCreateStatisticsEnabled.ToString());
                AddPropertyRow(generator, "Auto shrink", database.AutoShrink.ToString());
                AddPropertyRow(generator, "Auto update statistics async", database.AutoUpdateStatisticsAsync.ToString());
                AddPropertyRow(generator, "Auto update statistics enabled", database.AutoUpdateStatisticsEnabled.ToString());
                AddPropertyRow(generator, "Availability database synshronization state", database.AvailabilityDatabaseSynchronizationState.ToString());
                AddPropertyRow(generator, "Availability group name", database.AvailabilityGroupName);
                AddPropertyRow(generator, "Broker enabled", database.BrokerEnabled.ToString());
                AddPropertyRow(generator, "Case sensitive", database.CaseSensitive.ToString()); 
                AddPropertyRow(generator, "Change tracking auto clean up", database.ChangeTrackingAutoCleanUp.ToString());
                AddPropertyRow(generator, "Change tracking enabled", database.ChangeTrackingEnabled.ToString());
                AddPropertyRow(generator, "Change tracking retention period", database.ChangeTrackingRetentionPeriod.ToString());
                AddPropertyRow(generator, "Close cursors commit enabled", database.CloseCursorsOnCommitEnabled.ToString());
                AddPropertyRow(generator, "Collation", database.Collation);
                AddPropertyRow(generator, "Concatenate null yields null", database.ConcatenateNullYieldsNull.ToString());
                AddPropertyRow(generator, "Containment type", database.ContainmentType.ToString());
                AddPropertyRow(generator, "Default compatibility level", database.CompatibilityLevel.ToString()); 
                AddPropertyRow(generator, "Create date", database.CreateDate.ToString());
                AddPropertyRow(generator, "Data space usage", database.DataSpaceUsage.ToString());
                // The null-conditional access yields null instead of throwing when the database
                // has no encryption key object. In that case AddPropertyRow is given null for the
                // value.
                AddPropertyRow(generator, "Database encryption key", database.DatabaseEncryptionKey?.EncryptorName); 
                AddPropertyRow(generator, "Database guid", database.DatabaseGuid.ToString());
                AddPropertyRow(generator, "Database ownership chaining", database.DatabaseOwnershipChaining.ToString());
                AddPropertyRow(generator, "Database snapshot base name", database.DatabaseSnapshotBaseName);
                AddPropertyRow(generator, "Date correlation optimization", database.DateCorrelationOptimization.ToString());
                AddPropertyRow(generator, "Dbo login", database.DboLogin.ToString());
                AddPropertyRow(generator, "Default file group", database.DefaultFileGroup);
                AddPropertyRow(generator, "Default file stream file group", database.DefaultFileStreamFileGroup);
                AddPropertyRow(generator, "Default full text catalog", database.DefaultFullTextCatalog);
                AddPropertyRow(generator, "Default full text language", database.DefaultFullTextLanguage.ToString());
                // DefaultLanguage is read through ?. as well, so a missing language object passes
                // null rather than raising a NullReferenceException.
                AddPropertyRow(generator, "Default language", database.DefaultLanguage?.ToString()); 
                AddPropertyRow(generator, "Delayed durability", database.DelayedDurability.ToString());
                AddPropertyRow(generator, "Encryption enabled", database.EncryptionEnabled.ToString());
                AddPropertyRow(generator, "Filestream directory name", database.FilestreamDirectoryName);
                AddPropertyRow(generator, "Filestream non transacted access", database.FilestreamNonTransactedAccess.ToString());
                AddPropertyRow(generator, "Has file in cloud", database.HasFileInCloud.ToString());
                AddPropertyRow(generator, "Has memory optimized objects", database.HasMemoryOptimizedObjects.ToString());
                AddPropertyRow(generator, "Honor broker priority", database.HonorBrokerPriority.ToString());
                AddPropertyRow(generator, "ID", database.ID.ToString());
                AddPropertyRow(generator, "Index space usage", database.IndexSpaceUsage.ToString());
                AddPropertyRow(generator, "Is accessible", database.IsAccessible.ToString());
                AddPropertyRow(generator, "Is database snapshot", database.IsDatabaseSnapshot.ToString());
                AddPropertyRow(generator, "Is database snapshot base", database.IsDatabaseSnapshotBase.ToString());
                AddPropertyRow(generator, "Is db access admin", database.IsDbAccessAdmin.ToString());
                AddPropertyRow(generator, "Is db backup operator", database.IsDbBackupOperator.ToString());
                AddPropertyRow(generator, "Is db data reader", database.IsDbDatareader.ToString());
                AddPropertyRow(generator, "Is db data writer", database.IsDbDatawriter.ToString());
                AddPropertyRow(generator, "Is db ddl admin", database.IsDbDdlAdmin.ToString());
                AddPropertyRow(generator, "Is db deny data reader", database.IsDbDenyDatareader.ToString());
                AddPropertyRow(generator, "Is deny data writer", database.IsDbDenyDatawriter.ToString());
                AddPropertyRow(generator, "Is db manager", database.IsDbManager.ToString());
                AddPropertyRow(generator, "Is db owner", database.IsDbOwner.ToString());
                AddPropertyRow(generator, "Is security admin", database.IsDbSecurityAdmin.ToString());
                AddPropertyRow(generator, "Is full text enabled", database.IsFullTextEnabled.ToString());
                AddPropertyRow(generator, "Is login manager", database.IsLoginManager.ToString());
                AddPropertyRow(generator, "Is mail host", database.IsMailHost.ToString());
                AddPropertyRow(generator, "Is management data warehouse", database.IsManagementDataWarehouse.ToString());
                AddPropertyRow(generator, "Is mirroring enabled", database.IsMirroringEnabled.ToString());
                AddPropertyRow(generator, "Is parameterization forced", database.IsParameterizationForced.ToString());
                AddPropertyRow(generator, "Is read committed snapshot on", database.IsReadCommittedSnapshotOn.ToString());
                AddPropertyRow(generator, "Is system object", database.IsSystemObject.ToString());
                AddPropertyRow(generator, "Is updateable", database.IsUpdateable.ToString());
                AddPropertyRow(generator, "Is var decimal storage format enabled", database.IsVarDecimalStorageFormatEnabled.ToString());
                AddPropertyRow(generator, "Last backup date", database.LastBackupDate.ToString());
                AddPropertyRow(generator, "Last differential backup date", database.LastDifferentialBackupDate.ToString());
                AddPropertyRow(generator, "Last log backup date", database.LastLogBackupDate.ToString());
                AddPropertyRow(generator, "Local cursors default", database.LocalCursorsDefault.ToString());
                AddPropertyRow(generator, "Log reuse wait status", database.LogReuseWaitStatus.ToString());
                // The row label names the service master key, but the value is the Name of
                // database.MasterKey, read null-safely.
                AddPropertyRow(generator, "Service master key", database.MasterKey?.Name); 
                AddPropertyRow(generator, "Memory allocated to memory optimized objects in KB", database.MemoryAllocatedToMemoryOptimizedObjectsInKB.ToString());
                AddPropertyRow(generator, "Memori used by memory optimiyed objects in KB", database.MemoryUsedByMemoryOptimizedObjectsInKB.ToString());
                AddPropertyRow(generator, "Mirriring failover log sequence number", database.MirroringFailoverLogSequenceNumber.ToString());
                AddPropertyRow(generator, "Mirroring ID", database.MirroringID.ToString());
                AddPropertyRow(generator, "Mirroring partner", database.MirroringPartner);
                AddPropertyRow(generator, "Mirroring partner instance", database.MirroringPartnerInstance);
                AddPropertyRow(generator, "Mirroring redo queue max size", database.MirroringRedoQueueMaxSize.ToString());
                AddPropertyRow(generator, "Mirroring role sequence", database.MirroringRoleSequence.ToString());
                AddPropertyRow(generator, "Mirroring safety level", database.MirroringSafetyLevel.ToString());
                AddPropertyRow(generator, "Mirroring safety sequence", database.MirroringSafetySequence.ToString());
                AddPropertyRow(generator, "Mirroring status", database.MirroringStatus.ToString());
                AddPropertyRow(generator, "Mirroring timeout", database.MirroringTimeout.ToString());
                AddPropertyRow(generator, "Mirroring witness", database.MirroringWitness);
                AddPropertyRow(generator, "Mirroring witness status", database.MirroringWitnessStatus.ToString());
                AddPropertyRow(generator, "Nested triggers enabled", database.NestedTriggersEnabled.ToString());
                AddPropertyRow(generator, "Numeric round abort enabled", database.NumericRoundAbortEnabled.ToString());
                AddPropertyRow(generator, "Page verify", database.PageVerify.ToString());
                AddPropertyRow(generator, "Primary file path", database.PrimaryFilePath);
                AddPropertyRow(generator, "Quoted identifiers enabled", database.QuotedIdentifiersEnabled.ToString());
                AddPropertyRow(generator, "Owner", database.Owner);
                AddPropertyRow(generator, "Readonly", database.ReadOnly.ToString());
                AddPropertyRow(generator, "Recovery fork guid", database.RecoveryForkGuid.ToString());
                AddPropertyRow(generator, "Recovery model", database.RecoveryModel.ToString());
                AddPropertyRow(generator, "Recursive triggers enabled", database.RecursiveTriggersEnabled.ToString());
                AddPropertyRow(generator, "Replication options", database.ReplicationOptions.ToString());
                // As with the other optional objects, a missing ServiceBroker object yields a null
                // value instead of an exception.
                AddPropertyRow(generator, "Service broker", database.ServiceBroker?.Name); 
                AddPropertyRow(generator, "Service broker guid", database.ServiceBrokerGuid.ToString());
                AddPropertyRow(generator, "Size", database.Size.ToString());
                AddPropertyRow(generator, "Snapshot isolation state", database.SnapshotIsolationState.ToString());
                AddPropertyRow(generator, "Space available", database.SpaceAvailable.ToString());
                AddPropertyRow(generator, "Status", database.Status.ToString());
                AddPropertyRow(generator, "Target recovery time", database.TargetRecoveryTime.ToString());
                AddPropertyRow(generator, "Transform noise words", database.TransformNoiseWords.ToString());
                AddPropertyRow(generator, "Trustworthy", database.Trustworthy.ToString());
                AddPropertyRow(generator, "Two digit year cutoff", database.TwoDigitYearCutoff.ToString());
                AddPropertyRow(generator, "User name", database.UserName);
                AddPropertyRow(generator, "User access", database.UserAccess.ToString());
                AddPropertyRow(generator, "Version", database.Version.ToString());
                // The property table is closed and a line break is added, so the count table below
                // starts as a separate block.
                generator.EndTable();
                generator.InsertLineBreak();

                // The second table for this database lists object counts under Objects and Count
                // headers, using the same style sequence and widths as the property table.
                generator.SetStyle(StyleTypes.TableCaption);
                generator.StartTable(new[] { new WidthDescription(50, percent: true), new WidthDescription(50, percent: true) }, new WidthDescription(95, percent: true));
                generator.SaveStyle();
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write("Objects");
                generator.InsertCell();
                generator.Write("Count");
                generator.EndRow();
                generator.SetStyle(StyleTypes.Table);
                // The ?. short-circuits the whole chain, including ToString. A null collection
                // therefore gives a null value rather than "0", while an empty collection gives
                // "0". This keeps an unloaded collection apart from an empty one in what
                // AddPropertyRow receives.
                AddPropertyRow(generator, "Application roles count", database.ApplicationRoles?.Count.ToString());
                AddPropertyRow(generator, "Assemblies count", database.Assemblies?.Count.ToString());
                AddPropertyRow(generator, "Asymmetric keys count", database.AsymmetricKeys?.Count.ToString());
                AddPropertyRow(generator, "Certificates count", database.Certificates?.Count.ToString());
                AddPropertyRow(generator, "Database audit specifications count", database.DatabaseAuditSpecifications?.Count.ToString());
                AddPropertyRow(generator, "Defaults count", database.Defaults?.Count.ToString());
                AddPropertyRow(generator, "Extended properties count", database.ExtendedProperties?.Count.ToString());
                AddPropertyRow(generator, "Extended stored procedures count", database.ExtendedStoredProcedures?.Count.ToString());
                AddPropertyRow(generator, "File groups count", database.FileGroups?.Count.ToString());
                AddPropertyRow(generator, "Full text catalogs count", database.FullTextCatalogs?.Count.ToString());
                AddPropertyRow(generator, "Full text stop lists count", database.FullTextStopLists?.Count.ToString());
                AddPropertyRow(generator, "Log files count", database.LogFiles?.Count.ToString());
                AddPropertyRow(generator, "Partition functions count", database.PartitionFunctions?.Count.ToString());
                AddPropertyRow(generator, "Partition schemes count", database.PartitionSchemes?.Count.ToString());
                AddPropertyRow(generator, "Plan guides count", database.PlanGuides?.Count.ToString());
                AddPropertyRow(generator, "Roles count", database.Roles?.Count.ToString());
                AddPropertyRow(generator, "Rules count", database.Rules?.Count.ToString());
                AddPropertyRow(generator, "Schemas count", database.Schemas?.Count.ToString());
                AddPropertyRow(generator, "Search property lists count", database.SearchPropertyLists?.Count.ToString());
                AddPropertyRow(generator, "Sequences count", database.Sequences?.Count.ToString());
                AddPropertyRow(generator, "Stored procedure count", database.StoredProcedures?.Count.ToString());
                AddPropertyRow(generator, "Symmetric keys count", database.SymmetricKeys?.Count.ToString());
                AddPropertyRow(generator, "Synonyms count", database.Synonyms?.Count.ToString());
                AddPropertyRow(generator, "Tables count", database.Tables?.Count.ToString());
                AddPropertyRow(generator, "Triggers count", database.Triggers?.Count.ToString());
                AddPropertyRow(generator, "User defined aggregates count", database.UserDefinedAggregates?.Count.ToString());
                AddPropertyRow(generator, "User defined data types count", database.UserDefinedDataTypes?.Count.ToString());
                AddPropertyRow(generator, "User defined functions count", database.UserDefinedFunctions?.Count.ToString());
                AddPropertyRow(generator, "User defined table types count", database.UserDefinedTableTypes?.Count.ToString());
                AddPropertyRow(generator, "User defined types count", database.UserDefinedTypes?.Count.ToString());
                AddPropertyRow(generator, "User count", database.Users?.Count.ToString());
                AddPropertyRow(generator, "Views count", database.Views?.Count.ToString());
                AddPropertyRow(generator, "Xml schema collections count", database.XmlSchemaCollections?.Count.ToString());
                // The count table is closed with no line break after it. The break is added only
                // when the SQL block follows, so a database without script lines goes straight
                // into the next database's h4 heading.
                generator.EndTable();

                // The SQL block is written only when Script() returns at least one entry. Script()
                // is called again when the text is built below, and only that second result is
                // rendered.
                if (database.Script().Count > 0)
                {
                    generator.InsertLineBreak();

                    generator.SetStyle(StyleTypes.TableCaption);
                    // The SQL table has a single column spanning its full 95 percent width, so the
                    // script is not split across cells.
                    generator.StartTable(new[] { new WidthDescription(100, percent: true) }, new WidthDescription(95, percent: true));
                    generator.SaveStyle();
                    // As in the detail table, the header style is set after the save and
                    // RestoreStyle brings the caption style back before the "SQL code" text is
                    // written.
                    generator.SetStyle(StyleTypes.Header);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.Write("SQL code");
                    generator.EndRow();
                    generator.SetStyle(StyleTypes.Table);

                    // All of the script goes into one cell in one row under the header.
                    generator.InsertCell();
                    // Cast<string>() turns the script collection into strings and throws
                    // InvalidCastException if an element is not a string. The entries are joined
                    // with Environment.NewLine, so entries "A" and "B" become "A\r\nB" on Windows.
                    // GetSqlScript turns that text into HTML, which InsertHtml places as markup
                    // rather than plain text.
                    generator.InsertHtml(GetSqlScript(generator, string.Join(Environment.NewLine, database.Script().Cast<string>().ToList())));

                    generator.EndRow();
                    generator.EndTable();
                    // The closing line break separates this database's SQL block from the next
                    // database's heading.
                    generator.InsertLineBreak();
                }
            }
        }
    }
}
