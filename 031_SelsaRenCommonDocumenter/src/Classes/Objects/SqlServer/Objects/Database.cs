/*
 * Turns one database loaded by ServerLoader into a single HTML help page. Document loads the page
 * template, fills its image and header placeholders, and registers a table-of-contents node and an
 * index entry that share one URL. It then has DumpProperties fill the property list, the T-SQL
 * script and the object-count table, and writes the page under a file path from GetRefer. GetRefer
 * builds both the URL and the file path from a fixed "SQLServer" segment, the encoded server name
 * and a suffix. The Documenting override does nothing, so the page exists only when Document is
 * called directly.
 */
using System;
using System.Linq;
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.ServerLoader;
using System.Globalization;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    /// <summary>
    /// Documentation object for one database on a SqlServerInstance; every member reads the wrapped
    /// ServerLoader.Database, and the only state it adds is that reference.
    /// </summary>
    public class Database : SqlServerObject<SqlServerInstance>
    {
        /// <summary>
        /// Loaded database whose properties, collections and script fill the page; set once in the
        /// constructor and never replaced.
        /// </summary>
        private readonly ServerLoader.Database m_database;

        /// <summary>
        /// The base constructor reads database.Name before the body runs, so a null database throws
        /// NullReferenceException there. The object is typed as ObjectType.Database and named after
        /// the database.
        /// </summary>
        public Database(SqlServerInstance server, ServerLoader.Database database)
            : base(server, database.Name, ObjectType.Database)
        {
            // Kept for Id, PageName and DumpProperties, which read it every time rather than
            // caching values.
            m_database = database;
        }

        /// <summary>
        /// Passes through the loaded database's ID without storing a copy, so it always matches the
        /// wrapped object.
        /// </summary>
        public int Id => m_database.ID;

        #region overrides

        /// <summary>
        /// Page name is the numeric database ID formatted with the current culture, for example ID
        /// 7 gives "7", so two databases on one server get different page names even if their names
        /// only differ by case.
        /// </summary>
        public override string PageName => Id.ToString(CultureInfo.CurrentCulture);

        /// <summary>
        /// Documents the object - builds the results into a string that 
        /// has the HTML text
        /// </summary>
        /// <param name="files">Files</param>
        /// <param name="docOptions">Options</param>
        /// <param name="parentNode">Parent TOC node</param>
        /// <param name="index">Index</param>
        /// <param name="content">Content</param>
        /// <param name="tbc">Top Bottom content</param>
        public void Document(DocFiles files, DocOptions docOptions, ChmTocNode parentNode, ChmIndex index, StringBuilder content, TopBottomContent tbc)
        {
            // Starts from a fresh copy of the template text; each later Replace call fills one
            // placeholder comment, and StringBuilder.Replace replaces every occurrence of it, not
            // just the first.
            content = new StringBuilder(Templates.Instance["server_database.htm"]);
            // Both image folders come from the options, so the same template works whatever image
            // location the output uses.
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            //add the header
            content.Replace("<!--NAMEHEADER-->", Name);

            // The TOC node links to the URL form of the path. For server "SRV1" and database
            // "Sales" it is the encoded "SQLServer", a delimiter, the encoded "SRV1", a delimiter,
            // then "Sales.htm".
            ChmTocNode node = new ChmTocNode(Name, string.Empty) { File = GetRefer(true, Name + ".htm") };
            // The index entry reuses node.File, so the index and the TOC always point at the same
            // page.
            index.AddElement(Name, node.File);

            // Attaching the node under the caller's parent places this database beneath its server
            // in the table of contents.
            parentNode.AddChildNode(node);

            // Must run after the template is loaded, because it works by replacing placeholders in
            // that builder. If Script throws inside it, the exception leaves Document before any
            // file is written, although the TOC and index entries are already added.
            DumpProperties(content);

            //Move object content table to top and bottom
            tbc = new TopBottomContent(Name, string.Empty, string.Empty, string.Empty, string.Empty);

            //write results file
            files.WriteResultFile(GetRefer(false, Name + ".htm"), content.ToString(), tbc);
        }

        /// <summary>
        /// Intentionally empty override: this class produces its page only through Document, which
        /// takes the TOC node and content arguments that Documenting lacks.
        /// </summary>
        public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
        {
            
        }

        /// <summary>
        /// Builds a relative reference as prefix segments plus the suffix. The delimiter depends on
        /// whether a URL or a file path is wanted, and segments that encode to an empty string are
        /// left out together with their delimiter.
        /// </summary>
        public override string GetRefer(bool isUrl, string suffix)
        {
            // Chosen once so that every segment in one result uses the same separator.
            char delimiter = GetDelimiter(isUrl);

            // Starting from an empty builder means an empty suffix with both segments skipped
            // returns an empty string.
            var sb = new StringBuilder(string.Empty);

            // Fixed top-level folder shared by every reference this method builds, whichever
            // server or database it is for.
            const string name = "SQLServer";
            // The check encodes the name once and the append encodes it again; both calls get the
            // same input, so the appended text is what was tested.
            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(name)))
            {
                sb.Append(DocFiles.EncodeFileName(name));
                sb.Append(delimiter);
            }

            // Server comes from the base class. If it is null or encodes to empty, the reference
            // becomes "SQLServer", a delimiter, then the suffix, with no server folder.
            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(Server)))
            {
                sb.Append(DocFiles.EncodeFileName(Server));
                sb.Append(delimiter);
            }

            // The suffix is appended without encoding, so callers pass the final file name, such
            // as Name + ".htm", exactly as it should appear.
            sb.Append(suffix);

            // Returns the joined reference; nothing here checks that the file or folder exists.
            return sb.ToString();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Fills the three placeholders of the page in order: property rows, the colorized script,
        /// then the object counts. Every row goes through HtmlHelper.MakeRow with the same third
        /// argument, so all rows share one format.
        /// </summary>
        private void DumpProperties(StringBuilder content)
        {
            StringBuilder builder = new StringBuilder();
            // Value types are turned into text with their own ToString, so booleans show as True
            // or False and enums show their member names.
            builder.Append(HtmlHelper.MakeRow("Active connection", m_database.ActiveConnections.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Ansi null default", m_database.AnsiNullDefault.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Ansi nulls enabled", m_database.AnsiNullsEnabled.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Ansi padding enabled", m_database.AnsiPaddingEnabled.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Ansi warning enabled", m_database.AnsiWarningsEnabled.ToString(), true));
            // With the null-conditional operator the whole expression is null when the collection
            // is null, so MakeRow gets a null value rather than "0" here. The object table below
            // handles that case differently.
            builder.Append(HtmlHelper.MakeRow("Application roles", m_database.ApplicationRoles?.Count.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Arithmetic abort enabled", m_database.ArithmeticAbortEnabled.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Assemblies", m_database.Assemblies?.Count.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Asymetric keys", m_database.AsymmetricKeys?.Count.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Auto close", m_database.AutoClose.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Auto create incremental statistics enabled", m_database.AutoCreateIncrementalStatisticsEnabled.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Auto create statistic enabled", m_database.AutoCreateStatisticsEnabled.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Auto shrink", m_database.AutoShrink.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Auto update statistics async", m_database.AutoUpdateStatisticsAsync.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Auto update statistics enabled", m_database.AutoUpdateStatisticsEnabled.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Availability database synchronization state", m_database.AvailabilityDatabaseSynchronizationState.ToString(), true));
            // String properties are passed as-is and may be null or empty when the database has no
            // such setting.
            builder.Append(HtmlHelper.MakeRow("Availability group name", m_database.AvailabilityGroupName, true));
            builder.Append(HtmlHelper.MakeRow("Broker enabled", m_database.BrokerEnabled.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Case sensitive", m_database.CaseSensitive.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Certificates", m_database.Certificates?.Count.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Change tracking auto cleanup", m_database.ChangeTrackingAutoCleanUp.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Change tracking enabled", m_database.ChangeTrackingEnabled.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Change tracking retention period", m_database.ChangeTrackingRetentionPeriod.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Change tracking retention period units", m_database.ChangeTrackingRetentionPeriodUnits.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Close cursor on commit enabled", m_database.CloseCursorsOnCommitEnabled.ToString(), true));
            // Collation is shown as the raw name string, with no lookup or formatting.
            builder.Append(HtmlHelper.MakeRow("Collation", m_database.Collation, true));
            builder.Append(HtmlHelper.MakeRow("Compatibility level", m_database.CompatibilityLevel.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Concatenate null yields null", m_database.ConcatenateNullYieldsNull.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Containment type", m_database.ContainmentType.ToString(), true));
            // ToLongDateString uses the current culture's long date pattern and drops the time of
            // day, so the same database can render differently on machines with other cultures.
            builder.Append(HtmlHelper.MakeRow("Create date", m_database.CreateDate.ToLongDateString(), true));
            builder.Append(HtmlHelper.MakeRow("Database audit specifications", m_database.DatabaseAuditSpecifications?.Count.ToString(), true));
            // Null when there is no encryption key object, in which case the row gets a null value
            // instead of an encryptor name.
            builder.Append(HtmlHelper.MakeRow("Database encryption key", m_database.DatabaseEncryptionKey?.EncryptorName, true));
            builder.Append(HtmlHelper.MakeRow("Database guid", m_database.DatabaseGuid.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Database ownership chaining", m_database.DatabaseOwnershipChaining.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Database snapshot base name", m_database.DatabaseSnapshotBaseName, true));
            builder.Append(HtmlHelper.MakeRow("Data space usage", m_database.DataSpaceUsage.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Data correlation optimization", m_database.DateCorrelationOptimization.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Dbo login", m_database.DboLogin.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Default file group", m_database.DefaultFileGroup, true));
            builder.Append(HtmlHelper.MakeRow("Default file stream file group", m_database.DefaultFileStreamFileGroup, true));
            builder.Append(HtmlHelper.MakeRow("Default fulltext catalog", m_database.DefaultFullTextCatalog, true));
            // ToString is called only when the language object is not null; otherwise the row
            // value is null.
            builder.Append(HtmlHelper.MakeRow("Default fulltext language", m_database.DefaultFullTextLanguage?.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Default language", m_database.DefaultLanguage?.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Default schema", m_database.DefaultSchema, true));
            builder.Append(HtmlHelper.MakeRow("Delayed durability", m_database.DelayedDurability.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Encription enabled", m_database.EncryptionEnabled.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Extended properties", m_database.ExtendedProperties?.Count.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Extended properties procedures", m_database.ExtendedStoredProcedures?.Count.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Federation", m_database.FileGroups?.Count.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("File stream directory name",m_database.FilestreamDirectoryName, true));
            builder.Append(HtmlHelper.MakeRow("File stream non transacted access", m_database.FilestreamNonTransactedAccess.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Fulltext catalogs", m_database.FullTextCatalogs?.Count.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Fulltext stoplists", m_database.FullTextStopLists?.Count.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Has file in cloud", m_database.HasFileInCloud.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Has memory optimized objects", m_database.HasMemoryOptimizedObjects.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Honor broker priority", m_database.HonorBrokerPriority.ToString(), true));
            // Same value as the Id property and PageName, shown here as plain ToString without a
            // culture argument.
            builder.Append(HtmlHelper.MakeRow("ID", m_database.ID.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Index space usage", m_database.IndexSpaceUsage.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Is accessible", m_database.IsAccessible.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Is database snapshot", m_database.IsDatabaseSnapshot.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Is database snapshot base", m_database.IsDatabaseSnapshotBase.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Is db access admin", m_database.IsDbAccessAdmin.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Is db backup operator", m_database.IsDbBackupOperator.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Is db datareader", m_database.IsDbDatareader.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Is db datawriter", m_database.IsDbDatawriter.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Is db ddl admin", m_database.IsDbDdlAdmin.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Is deny datareader", m_database.IsDbDenyDatareader.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Is db denydatawriter", m_database.IsDbDenyDatawriter.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Is db manager", m_database.IsDbManager.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Is db owner", m_database.IsDbOwner.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Is db security admin", m_database.IsDbSecurityAdmin.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Is fulltext enabled", m_database.IsFullTextEnabled.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Is login manager", m_database.IsLoginManager.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Is mail host", m_database.IsMailHost.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Is management data warehouse", m_database.IsManagementDataWarehouse.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Is mirroring enabled", m_database.IsMirroringEnabled.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Is parameterization focused", m_database.IsParameterizationForced.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Is read comminted snapshot on", m_database.IsReadCommittedSnapshotOn.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Is system object", m_database.IsSystemObject.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Is updateable", m_database.IsUpdateable.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Is var decimal storage format enabled", m_database.IsVarDecimalStorageFormatEnabled.ToString(), true));
            // All three backup dates go through ToLongDateString, so a never-set date still prints
            // whatever date the DateTime value holds rather than an empty cell.
            builder.Append(HtmlHelper.MakeRow("Last backup date", m_database.LastBackupDate.ToLongDateString(), true));
            builder.Append(HtmlHelper.MakeRow("Last differential backup update", m_database.LastDifferentialBackupDate.ToLongDateString(), true));
            builder.Append(HtmlHelper.MakeRow("Last log backup update", m_database.LastLogBackupDate.ToLongDateString(), true));
            builder.Append(HtmlHelper.MakeRow("Local cursor default", m_database.LocalCursorsDefault.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Log files", m_database.LogFiles?.Count.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Log reuse wait status", m_database.LogReuseWaitStatus.ToString(), true));
            // Shows the master key's name, or null when the database has no master key object.
            builder.Append(HtmlHelper.MakeRow("Master key", m_database.MasterKey?.Name, true));
            builder.Append(HtmlHelper.MakeRow("Memory allocated to memory optimized objects in kb", m_database.MemoryAllocatedToMemoryOptimizedObjectsInKB.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Memory used by memory optimized objects in kb", m_database.MemoryUsedByMemoryOptimizedObjectsInKB.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Mirroring failover log sequence number", m_database.MirroringFailoverLogSequenceNumber.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Mirroring ID", m_database.MirroringID.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Mirroring partner", m_database.MirroringPartner, true));
            builder.Append(HtmlHelper.MakeRow("Mirroring partner instance", m_database.MirroringPartnerInstance, true));
            builder.Append(HtmlHelper.MakeRow("Mirroring redo queue mac size", m_database.MirroringRedoQueueMaxSize.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Mirroring role sequence", m_database.MirroringRoleSequence.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Mirroring safety level", m_database.MirroringSafetyLevel.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Mirroring safety sequence", m_database.MirroringSafetySequence.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Mirroring status", m_database.MirroringStatus.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Mirroring timeuot", m_database.MirroringTimeout.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Mirroring witness", m_database.MirroringWitness, true));
            builder.Append(HtmlHelper.MakeRow("Mirroring witness status", m_database.MirroringWitnessStatus.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Name", m_database.Name, true));
            builder.Append(HtmlHelper.MakeRow("Nested triggers enabled", m_database.NestedTriggersEnabled.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Numeric round abort enabled", m_database.NumericRoundAbortEnabled.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Page verify", m_database.PageVerify.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Partition function", m_database.PartitionFunctions?.Count.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Partition schemes", m_database.PartitionSchemes?.Count.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Plan guides", m_database.PlanGuides?.Count.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Primary file path", m_database.PrimaryFilePath, true));
            builder.Append(HtmlHelper.MakeRow("Quoted identifiers enabled", m_database.QuotedIdentifiersEnabled.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Read only", m_database.ReadOnly.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Recover fork guid", m_database.RecoveryForkGuid.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Recovery model", m_database.RecoveryModel.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Recursive triggers enabled", m_database.RecursiveTriggersEnabled.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Roles", m_database.Roles?.Count.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Rules", m_database.Rules?.Count.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Schemas", m_database.Schemas?.Count.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Search property lists", m_database.SearchPropertyLists?.Count.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Sequences", m_database.Sequences?.Count.ToString(), true));
            // Like the other object references here, it yields null when ServiceBroker is null
            // rather than throwing.
            builder.Append(HtmlHelper.MakeRow("Service broker", m_database.ServiceBroker?.Name, true));
            builder.Append(HtmlHelper.MakeRow("Service broker guid", m_database.ServiceBrokerGuid.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Size", m_database.Size.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Snapshot isolation state", m_database.SnapshotIsolationState.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Space available", m_database.SpaceAvailable.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("State", m_database.State.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Status", m_database.Status.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Stored procedures", m_database.StoredProcedures?.Count.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Symmetric keys", m_database.SymmetricKeys?.Count.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Synonyms", m_database.Synonyms?.Count.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Tables", m_database.Tables?.Count.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Target recovery time", m_database.TargetRecoveryTime.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Transform noise words", m_database.TransformNoiseWords.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Triggers", m_database.Triggers?.Count.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Trust worthy", m_database.Trustworthy.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Two digit year cutoff", m_database.TwoDigitYearCutoff.ToString(), true));
            // Urn and UserData are converted only when present, so a missing value gives a null
            // row value.
            builder.Append(HtmlHelper.MakeRow("Urn", m_database.Urn?.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("User access", m_database.UserAccess.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("User data", m_database.UserData?.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("User defined aggregates", m_database.UserDefinedAggregates?.Count.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("User defined data types", m_database.UserDefinedDataTypes?.Count.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("User defined functions", m_database.UserDefinedFunctions?.Count.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("User defined table types", m_database.UserDefinedTableTypes?.Count.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("User defined types", m_database.UserDefinedTypes?.Count.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("User name", m_database.UserName, true));
            builder.Append(HtmlHelper.MakeRow("Users", m_database.Users?.Count.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Version", m_database.Version.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("Views", m_database.Views?.Count.ToString(), true));
            builder.Append(HtmlHelper.MakeRow("XML schema collections", m_database.XmlSchemaCollections?.Count.ToString(), true));
            // All property rows are inserted in one Replace, in the order they were appended
            // above, which is the order they appear on the page.
            content.Replace("<!--PROPERTY_LIST-->", builder.ToString());

            // Script() runs against the loaded database when this line executes. Cast<string>
            // throws InvalidCastException if any returned item is not a string, and the lines are
            // joined with the platform newline.
            StringBuilder ddlContent = new StringBuilder();
            // The joined T-SQL is colorized first and then wrapped by MakeDdlBlock, so the wrapper
            // contains already-marked-up text.
            ddlContent.Append(HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(
                string.Join(Environment.NewLine, m_database.Script().Cast<string>().ToList()))));
            // The script section is filled after the property list, so a script failure leaves the
            // remaining placeholders unreplaced in this builder.
            content.Replace("<!--SCRIPT-->", ddlContent.ToString());

            // Count table where every cell holds a number. A lifted comparison of a null count
            // with 0 is false, so a null collection takes the "0" branch: Tables null gives "0",
            // Tables empty gives "0", and Tables with 12 items gives "12".
            StringBuilder objects = new StringBuilder();
            // The second null-conditional cannot yield null here, because this branch is only
            // reached when Count was non-null and above zero.
            objects.Append(HtmlHelper.MakeRow("Certificates", (m_database.Certificates?.Count) > 0 ? m_database.Certificates?.Count.ToString() : "0", true));
            objects.Append(HtmlHelper.MakeRow("Full text catalogs", (m_database.FullTextCatalogs?.Count) > 0 ? m_database.FullTextCatalogs?.Count.ToString() : "0", true));
            objects.Append(HtmlHelper.MakeRow("Full text stoplists", (m_database.FullTextStopLists?.Count) > 0 ? m_database.FullTextStopLists?.Count.ToString() : "0", true));
            objects.Append(HtmlHelper.MakeRow("Partition functions", (m_database.PartitionFunctions?.Count) > 0 ? m_database.PartitionFunctions?.Count.ToString() : "0", true));
            objects.Append(HtmlHelper.MakeRow("Partition schemes", (m_database.PartitionSchemes?.Count) > 0 ? m_database.PartitionSchemes?.Count.ToString() : "0", true));
            objects.Append(HtmlHelper.MakeRow("Plan guides", (m_database.PlanGuides?.Count) > 0 ? m_database.PlanGuides?.Count.ToString() : "0", true));
            objects.Append(HtmlHelper.MakeRow("Roles", (m_database.Roles?.Count) > 0 ? m_database.Roles?.Count.ToString() : "0", true));
            objects.Append(HtmlHelper.MakeRow("Rules", (m_database.Rules?.Count) > 0 ? m_database.Rules?.Count.ToString() : "0", true));
            objects.Append(HtmlHelper.MakeRow("Schemas", (m_database.Schemas?.Count) > 0 ? m_database.Schemas?.Count.ToString() : "0", true));
            objects.Append(HtmlHelper.MakeRow("Search property lists", (m_database.SearchPropertyLists?.Count) > 0 ? m_database.SearchPropertyLists?.Count.ToString() : "0", true));
            objects.Append(HtmlHelper.MakeRow("Sequences", (m_database.Sequences?.Count) > 0 ? m_database.Sequences?.Count.ToString() : "0", true));
            objects.Append(HtmlHelper.MakeRow("Stored procedures", (m_database.StoredProcedures?.Count) > 0 ? m_database.StoredProcedures?.Count.ToString() : "0", true));
            objects.Append(HtmlHelper.MakeRow("Symetric keys", (m_database.SymmetricKeys?.Count) > 0 ? m_database.SymmetricKeys?.Count.ToString() : "0", true));
            objects.Append(HtmlHelper.MakeRow("Synonyms", (m_database.Synonyms?.Count) > 0 ? m_database.Synonyms?.Count.ToString() : "0", true));
            // Same count as the Tables row in the property list, except that a missing collection
            // shows "0" here instead of a null value.
            objects.Append(HtmlHelper.MakeRow("Tables", (m_database.Tables?.Count) > 0 ? m_database.Tables?.Count.ToString() : "0", true));
            objects.Append(HtmlHelper.MakeRow("Triggers", (m_database.Triggers?.Count) > 0 ? m_database.Triggers?.Count.ToString() : "0", true));
            objects.Append(HtmlHelper.MakeRow("User defined agregates", (m_database.UserDefinedAggregates?.Count) > 0 ? m_database.UserDefinedAggregates?.Count.ToString() : "0", true));
            objects.Append(HtmlHelper.MakeRow("User defined data types", (m_database.UserDefinedDataTypes?.Count) > 0 ? m_database.UserDefinedDataTypes?.Count.ToString() : "0", true));
            objects.Append(HtmlHelper.MakeRow("User defined functions", (m_database.UserDefinedFunctions?.Count) > 0 ? m_database.UserDefinedFunctions?.Count.ToString() : "0", true));
            objects.Append(HtmlHelper.MakeRow("User defined table types", (m_database.UserDefinedTableTypes?.Count) > 0 ? m_database.UserDefinedTableTypes?.Count.ToString() : "0", true));
            objects.Append(HtmlHelper.MakeRow("User defined types", (m_database.UserDefinedTypes?.Count) > 0 ? m_database.UserDefinedTypes?.Count.ToString() : "0", true));
            objects.Append(HtmlHelper.MakeRow("Views", (m_database.Views?.Count) > 0 ? m_database.Views?.Count.ToString() : "0", true));
            objects.Append(HtmlHelper.MakeRow("XML schema collections", (m_database.XmlSchemaCollections?.Count) > 0 ? m_database.XmlSchemaCollections?.Count.ToString() : "0", true));
            // Last placeholder filled; after this the builder holds the complete page that
            // Document writes.
            content.Replace("<!--OBJECTS_LIST-->", objects.ToString());
        }
        #endregion
    }
}
