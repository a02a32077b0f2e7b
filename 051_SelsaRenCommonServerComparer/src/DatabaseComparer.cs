/*
 * Compares a master and a target Database, then carries the comparison into the objects each
 * database contains. The database's own entry comes from the base comparer and is tagged as
 * DATABASE. Only when that entry reports Equal are its settings checked one by one, and each child
 * object kind is handed to a comparer obtained from ComparerFactory. Child results are not
 * returned; they are appended to options.Resultset, the list shared across the run, while this
 * database's entry is the return value. Each child kind can be switched off through
 * options.IgnoreObjectType, and options.IgnoreSystemObjects drops system databases entirely.
 */
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
  /// <summary>
  /// Specialises BaseComparer for Database. It reuses the base CompareObjects for the entry itself
  /// and the CompareProps and CompareString helpers for single properties; each helper is given
  /// comparedObject, and their return values are not used here.
  /// </summary>
  public class DatabaseComparer : BaseComparer<Database>
  {
    /// <summary>
    /// Returns null when there is nothing to report and otherwise the database's entry. As a side
    /// effect it may append many child entries to options.Resultset, so a caller reading Resultset
    /// after this call sees this database's children even though they are not part of the return
    /// value.
    /// </summary>
    public override ComparedObject CompareObjects(Database master, Database target, ComparisonOptions options)
    {
      // Both sides missing: no entry is produced and nothing is appended to Resultset.
      if (master == null && target == null)
        return null;
      // The nested ifs return null if either side is a system database, even when the other side
      // is a user database or missing. For example, master as a system database and target null
      // gives no entry at all rather than a missing-object entry, and none of that database's
      // children are compared either.
      if (options.IgnoreSystemObjects)
        if ((master != null && master.IsSystemObject) || (target != null && target.IsSystemObject))
          return null;
      ComparedObject comparedObject = base.CompareObjects(master, target, options);
      // Type is assigned after the base call, so it replaces whatever Type the base comparison
      // left on the entry. The entry must be non-null for this assignment to succeed.
      comparedObject.Type = ObjectType.DATABASE;
      // Property and child comparisons run only when the base result is Equal. For any other
      // result the entry is returned as the base produced it, apart from Type, and no children are
      // added to Resultset. Inside this branch the child comparisons dereference both master and
      // target, so reaching it with either side null would throw.
      if (comparedObject.Result == ComparisonResult.Equal)
      {
        // Each CompareProps call names a property by a string literal and states its type through
        // the generic argument. The compiler checks neither against Database, so renaming a
        // property or changing its type in the loaded model is not caught at build time.
        CompareProps<int>("ActiveConnections", comparedObject);
        CompareProps<bool>("AnsiNullDefault", comparedObject);
        CompareProps<bool>("AnsiNullsEnabled", comparedObject);
        CompareProps<bool>("AnsiPaddingEnabled", comparedObject);
        CompareProps<bool>("AnsiWarningsEnabled", comparedObject);
        CompareProps<bool>("ArithmeticAbortEnabled", comparedObject);
        CompareProps<bool>("AutoClose", comparedObject);
        CompareProps<bool>("AutoCreateIncrementalStatisticsEnabled", comparedObject);
        CompareProps<bool>("AutoCreateStatisticsEnabled", comparedObject);
        CompareProps<bool>("AutoShrink", comparedObject);
        CompareProps<bool>("AutoUpdateStatisticsAsync", comparedObject);
        CompareProps<bool>("AutoUpdateStatisticsEnabled", comparedObject);
        CompareProps<AvailabilityDatabaseSynchronizationState>("AvailabilityDatabaseSynchronizationState", comparedObject);
        // String-typed properties go through CompareString, the only helper here that receives
        // options. Any option-dependent string handling therefore applies to these properties and
        // not to those passed to CompareProps.
        CompareString("AvailabilityGroupName", comparedObject, options);
        CompareProps<bool>("BrokerEnabled", comparedObject);
        CompareProps<bool>("CaseSensitive", comparedObject);
        CompareProps<bool>("ChangeTrackingAutoCleanUp", comparedObject);
        CompareProps<bool>("ChangeTrackingEnabled", comparedObject);
        CompareProps<int>("ChangeTrackingRetentionPeriod", comparedObject);
        CompareProps<RetentionPeriodUnits>("ChangeTrackingRetentionPeriodUnits", comparedObject);
        CompareProps<bool>("CloseCursorsOnCommitEnabled", comparedObject);
        CompareString("Collation", comparedObject, options);
        CompareProps<int>("CompatibilityLevel", comparedObject);
        CompareProps<bool>("ConcatenateNullYieldsNull", comparedObject);
        CompareProps<ContainmentType>("ContainmentType", comparedObject);
        // Creation dates, GUIDs, IDs and the backup dates are compared like any other setting. Two
        // databases with the same schema that were created or backed up separately can therefore
        // differ on these properties.
        CompareProps<System.DateTime>("CreateDate", comparedObject);
        CompareProps<System.Guid>("DatabaseGuid", comparedObject);
        CompareString("DatabaseSnapshotBaseName", comparedObject, options);
        CompareProps<double>("DataSpaceUsage", comparedObject);
        CompareProps<bool>("DateCorrelationOptimization", comparedObject);
        CompareProps<bool>("DboLogin", comparedObject);
        CompareString("DefaultFileGroup", comparedObject, options);
        CompareString("DefaultFileStreamFileGroup", comparedObject, options);
        CompareString("DefaultFullTextCatalog", comparedObject, options);
        CompareString("DefaultSchema", comparedObject, options);
        CompareProps<DelayedDurability>("DelayedDurability", comparedObject);
        CompareProps<bool>("EncryptionEnabled", comparedObject);
        CompareString("FilestreamDirectoryName", comparedObject, options);
        CompareProps<FilestreamNonTransactedAccessType>("FilestreamNonTransactedAccess", comparedObject);
        CompareProps<bool>("HasFileInCloud", comparedObject);
        CompareProps<bool>("HasMemoryOptimizedObjects", comparedObject);
        CompareProps<bool>("HonorBrokerPriority", comparedObject);
        CompareProps<int>("ID", comparedObject);
        CompareProps<double>("IndexSpaceUsage", comparedObject);
        CompareProps<bool>("IsAccessible", comparedObject);
        CompareProps<bool>("IsDatabaseSnapshot", comparedObject);
        CompareProps<bool>("IsDatabaseSnapshotBase", comparedObject);
        CompareProps<bool>("IsDbAccessAdmin", comparedObject);
        CompareProps<bool>("IsDbBackupOperator", comparedObject);
        CompareProps<bool>("IsDbDatareader", comparedObject);
        CompareProps<bool>("IsDbDatawriter", comparedObject);
        CompareProps<bool>("IsDbDdlAdmin", comparedObject);
        CompareProps<bool>("IsDbDenyDatareader", comparedObject);
        CompareProps<bool>("IsDbDenyDatawriter", comparedObject);
        CompareProps<bool>("IsDbOwner", comparedObject);
        CompareProps<bool>("IsDbSecurityAdmin", comparedObject);
        CompareProps<bool>("IsFullTextEnabled", comparedObject);
        CompareProps<bool>("IsMailHost", comparedObject);
        CompareProps<bool>("IsManagementDataWarehouse", comparedObject);
        CompareProps<bool>("IsMirroringEnabled", comparedObject);
        CompareProps<bool>("IsParameterizationForced", comparedObject);
        CompareProps<bool>("IsReadCommittedSnapshotOn", comparedObject);
        // With IgnoreSystemObjects set, execution only gets here when neither side is a system
        // database, so both values are false. With it cleared, a system database on one side and a
        // user database on the other is reported here.
        CompareProps<bool>("IsSystemObject", comparedObject);
        CompareProps<bool>("IsUpdateable", comparedObject);
        CompareProps<System.DateTime>("LastBackupDate", comparedObject);
        CompareProps<System.DateTime>("LastDifferentialBackupDate", comparedObject);
        CompareProps<System.DateTime>("LastLogBackupDate", comparedObject);
        CompareProps<bool>("LocalCursorsDefault", comparedObject);
        CompareProps<LogReuseWaitStatus>("LogReuseWaitStatus", comparedObject);
        CompareProps<double>("MemoryAllocatedToMemoryOptimizedObjectsInKB", comparedObject);
        CompareProps<double>("MemoryUsedByMemoryOptimizedObjectsInKB", comparedObject);
        CompareProps<decimal>("MirroringFailoverLogSequenceNumber", comparedObject);
        CompareProps<System.Guid>("MirroringID", comparedObject);
        CompareString("MirroringPartner", comparedObject, options);
        CompareString("MirroringPartnerInstance", comparedObject, options);
        CompareProps<int>("MirroringRedoQueueMaxSize", comparedObject);
        CompareProps<int>("MirroringRoleSequence", comparedObject);
        CompareProps<MirroringSafetyLevel>("MirroringSafetyLevel", comparedObject);
        CompareProps<int>("MirroringSafetySequence", comparedObject);
        CompareProps<MirroringStatus>("MirroringStatus", comparedObject);
        CompareProps<int>("MirroringTimeout", comparedObject);
        CompareString("MirroringWitness", comparedObject, options);
        CompareProps<MirroringWitnessStatus>("MirroringWitnessStatus", comparedObject);
        CompareProps<bool>("NestedTriggersEnabled", comparedObject);
        CompareProps<bool>("NumericRoundAbortEnabled", comparedObject);
        CompareString("Owner", comparedObject, options);
        CompareProps<PageVerify>("PageVerify", comparedObject);
        CompareString("PrimaryFilePath", comparedObject, options);
        CompareProps<bool>("QuotedIdentifiersEnabled", comparedObject);
        CompareProps<bool>("ReadOnly", comparedObject);
        CompareProps<System.Guid>("RecoveryForkGuid", comparedObject);
        CompareProps<RecoveryModel>("RecoveryModel", comparedObject);
        CompareProps<bool>("RecursiveTriggersEnabled", comparedObject);
        CompareProps<ReplicationOptions>("ReplicationOptions", comparedObject);
        CompareProps<System.Guid>("ServiceBrokerGuid", comparedObject);
        CompareProps<double>("Size", comparedObject);
        CompareProps<SnapshotIsolationState>("SnapshotIsolationState", comparedObject);
        CompareProps<double>("SpaceAvailable", comparedObject);
        CompareProps<DatabaseStatus>("Status", comparedObject);
        CompareProps<int>("TargetRecoveryTime", comparedObject);
        CompareProps<bool>("TransformNoiseWords", comparedObject);
        CompareProps<bool>("Trustworthy", comparedObject);
        CompareProps<int>("TwoDigitYearCutoff", comparedObject);
        CompareProps<DatabaseUserAccess>("UserAccess", comparedObject);
        CompareString("UserName", comparedObject, options);
        CompareProps<int>("Version", comparedObject);
        CompareProps<bool>("IsDbManager", comparedObject);
        CompareProps<bool>("IsLoginManager", comparedObject);
        CompareProps<bool>("DatabaseOwnershipChaining", comparedObject);
        // Each block below is guarded by its own IgnoreObjectType flag, and setting a flag to true
        // skips that kind. Collection comparers return several entries, which are appended with
        // AddRange. Single-object comparers return one entry, which is appended with Add. All of
        // these entries are appended during this call, before comparedObject is returned.
        if (!options.IgnoreObjectType[ObjectType.EXTENDEDPROPERTY])
          options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof (ExtendedPropertyCollection)).CompareObjects(master.ExtendedProperties, target.ExtendedProperties, options));
        if (!options.IgnoreObjectType[ObjectType.DATABASEOPTIONS])
          options.Resultset.Add(ComparerFactory.GetObjectComparer(typeof (DatabaseOptions)).CompareObjects(master.DatabaseOptions, target.DatabaseOptions, options));
        if (!options.IgnoreObjectType[ObjectType.SYNONYM])
          options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof (SynonymCollection)).CompareObjects(master.Synonyms, target.Synonyms, options));
        if (!options.IgnoreObjectType[ObjectType.SEQUENCE])
          options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof (SequenceCollection)).CompareObjects(master.Sequences, target.Sequences, options));
        // The order of these blocks fixes the order in which child entries enter Resultset. For
        // example, with nothing ignored, extended properties come first, then database options,
        // synonyms, sequences and then tables.
        if (!options.IgnoreObjectType[ObjectType.TABLE])
          options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof (TableCollection)).CompareObjects(master.Tables, target.Tables, options));
        if (!options.IgnoreObjectType[ObjectType.STOREDPROCEDURE])
          options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof (StoredProcedureCollection)).CompareObjects(master.StoredProcedures, target.StoredProcedures, options));
        if (!options.IgnoreObjectType[ObjectType.SQLASSEMBLY])
          options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof (SqlAssemblyCollection)).CompareObjects(master.Assemblies, target.Assemblies, options));
        if (!options.IgnoreObjectType[ObjectType.USERDEFINEDTYPE])
          options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof (UserDefinedTypeCollection)).CompareObjects(master.UserDefinedTypes, target.UserDefinedTypes, options));
        if (!options.IgnoreObjectType[ObjectType.USERDEFINEDAGGREGATE])
          options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof (UserDefinedAggregateCollection)).CompareObjects(master.UserDefinedAggregates, target.UserDefinedAggregates, options));
        if (!options.IgnoreObjectType[ObjectType.FULLTEXTCATALOG])
          options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof (FullTextCatalogCollection)).CompareObjects(master.FullTextCatalogs, target.FullTextCatalogs, options));
        if (!options.IgnoreObjectType[ObjectType.FULLTEXTSTOPLIST])
          options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof (FullTextStopListCollection)).CompareObjects(master.FullTextStopLists, target.FullTextStopLists, options));
        if (!options.IgnoreObjectType[ObjectType.SEARCHPROPERTYLIST])
          options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof (SearchPropertyListCollection)).CompareObjects(master.SearchPropertyLists, target.SearchPropertyLists, options));
        if (!options.IgnoreObjectType[ObjectType.CERTIFICATE])
          options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof (CertificateCollection)).CompareObjects(master.Certificates, target.Certificates, options));
        if (!options.IgnoreObjectType[ObjectType.SYMMETRICKEY])
          options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof (SymmetricKeyCollection)).CompareObjects(master.SymmetricKeys, target.SymmetricKeys, options));
        if (!options.IgnoreObjectType[ObjectType.ASYMMETRICKEY])
          options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof (AsymmetricKeyCollection)).CompareObjects(master.AsymmetricKeys, target.AsymmetricKeys, options));
        if (!options.IgnoreObjectType[ObjectType.EXTENDEDSTOREDPROCEDURE])
          options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof (ExtendedStoredProcedureCollection)).CompareObjects(master.ExtendedStoredProcedures, target.ExtendedStoredProcedures, options));
        if (!options.IgnoreObjectType[ObjectType.USERDEFINEDFUNCTION])
          options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof (UserDefinedFunctionCollection)).CompareObjects(master.UserDefinedFunctions, target.UserDefinedFunctions, options));
        if (!options.IgnoreObjectType[ObjectType.VIEW])
          options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof (ViewCollection)).CompareObjects(master.Views, target.Views, options));
        if (!options.IgnoreObjectType[ObjectType.USER])
          options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof (UserCollection)).CompareObjects(master.Users, target.Users, options));
        if (!options.IgnoreObjectType[ObjectType.DATABASEAUDITSPECIFICATION])
          options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof (DatabaseAuditSpecificationCollection)).CompareObjects(master.DatabaseAuditSpecifications, target.DatabaseAuditSpecifications, options));
        if (!options.IgnoreObjectType[ObjectType.SCHEMA])
          options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof (SchemaCollection)).CompareObjects(master.Schemas, target.Schemas, options));
        if (!options.IgnoreObjectType[ObjectType.DATABASEROLE])
          options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof (DatabaseRoleCollection)).CompareObjects(master.Roles, target.Roles, options));
        if (!options.IgnoreObjectType[ObjectType.APPLICATIONROLE])
          options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof (ApplicationRoleCollection)).CompareObjects(master.ApplicationRoles, target.ApplicationRoles, options));
        if (!options.IgnoreObjectType[ObjectType.LOGFILE])
          options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof (LogFileCollection)).CompareObjects(master.LogFiles, target.LogFiles, options));
        if (!options.IgnoreObjectType[ObjectType.FILEGROUP])
          options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof (FileGroupCollection)).CompareObjects(master.FileGroups, target.FileGroups, options));
        if (!options.IgnoreObjectType[ObjectType.PLANGUIDE])
          options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof (PlanGuideCollection)).CompareObjects(master.PlanGuides, target.PlanGuides, options));
        if (!options.IgnoreObjectType[ObjectType.DEFAULT])
          options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof (DefaultCollection)).CompareObjects(master.Defaults, target.Defaults, options));
        if (!options.IgnoreObjectType[ObjectType.RULE])
          options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof (RuleCollection)).CompareObjects(master.Rules, target.Rules, options));
        if (!options.IgnoreObjectType[ObjectType.USERDEFINEDDATATYPE])
          options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof (UserDefinedDataTypeCollection)).CompareObjects(master.UserDefinedDataTypes, target.UserDefinedDataTypes, options));
        if (!options.IgnoreObjectType[ObjectType.USERDEFINEDTABLETYPE])
          options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof (UserDefinedTableTypeCollection)).CompareObjects(master.UserDefinedTableTypes, target.UserDefinedTableTypes, options));
        if (!options.IgnoreObjectType[ObjectType.XMLSCHEMACOLLECTION])
          options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof (XmlSchemaCollectionCollection)).CompareObjects(master.XmlSchemaCollections, target.XmlSchemaCollections, options));
        if (!options.IgnoreObjectType[ObjectType.PARTITIONFUNCTION])
          options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof (PartitionFunctionCollection)).CompareObjects(master.PartitionFunctions, target.PartitionFunctions, options));
        if (!options.IgnoreObjectType[ObjectType.PARTITIONSCHEME])
          options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof (PartitionSchemeCollection)).CompareObjects(master.PartitionSchemes, target.PartitionSchemes, options));
        // DDL triggers are read from the database's Triggers collection and compared by the
        // DatabaseDdlTriggerCollection comparer under the DATABASEDDLTRIGGER flag.
        if (!options.IgnoreObjectType[ObjectType.DATABASEDDLTRIGGER])
          options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof (DatabaseDdlTriggerCollection)).CompareObjects(master.Triggers, target.Triggers, options));
        // The encryption key, master key and service broker are single objects, so Add appends
        // exactly one item for each, holding whatever that comparer returns.
        if (!options.IgnoreObjectType[ObjectType.DATABASEENCRYPTIONKEY])
          options.Resultset.Add(ComparerFactory.GetObjectComparer(typeof (DatabaseEncryptionKey)).CompareObjects(master.DatabaseEncryptionKey, target.DatabaseEncryptionKey, options));
        if (!options.IgnoreObjectType[ObjectType.MASTERKEY])
          options.Resultset.Add(ComparerFactory.GetObjectComparer(typeof (MasterKey)).CompareObjects(master.MasterKey, target.MasterKey, options));
        // One flag covers two comparisons. With DEFAULTLANGUAGE not ignored, both DefaultLanguage
        // and DefaultFullTextLanguage are compared with the DefaultLanguage comparer, adding two
        // entries to Resultset; with it ignored, neither is compared.
        if (!options.IgnoreObjectType[ObjectType.DEFAULTLANGUAGE])
        {
          options.Resultset.Add(ComparerFactory.GetObjectComparer(typeof (DefaultLanguage)).CompareObjects(master.DefaultLanguage, target.DefaultLanguage, options));
          // The full-text language is passed to the same comparer type as the default language,
          // fetched again from ComparerFactory.
          options.Resultset.Add(ComparerFactory.GetObjectComparer(typeof (DefaultLanguage)).CompareObjects(master.DefaultFullTextLanguage, target.DefaultFullTextLanguage, options));
        }
        if (!options.IgnoreObjectType[ObjectType.SERVICEBROKER])
          options.Resultset.Add(ComparerFactory.GetObjectComparer(typeof (ServiceBroker)).CompareObjects(master.ServiceBroker, target.ServiceBroker, options));
        // These two properties are checked after all child entries are already in Resultset. Any
        // difference they record still reaches the caller, because it goes onto comparedObject,
        // the object this method returns.
        CompareProps<bool>("IsVarDecimalStorageFormatEnabled", comparedObject);
        CompareString("Name", comparedObject, options);
      }
      // Returned whether or not the result is Equal. The method returns null only through the two
      // early exits above.
      return comparedObject;
    }
  }
}
