/*
 * Wraps an SMO table so that its settings, child collections and generated script can be read
 * either from the live server object or from a saved XML snapshot, and written back into such a
 * snapshot. Every property getter first calls InternalLoad with the attached snapshot reader. If a
 * reader is attached, the value comes from XmlSerializationHelper's cache; otherwise it is read
 * from the wrapped SMO object through GetProperty. FromXml attaches the reader, and the first
 * getter call then fills the cache for all values in one pass, guarded by m_loaded. ToXml reads
 * the same values back, writes them as attributes of one element, and then emits the script and
 * the child collections under this table's UniqId.
 */
using Microsoft.SqlServer.Management.Smo;
using System.Collections.Specialized;
using System.Xml;
using System;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// The state that links loading and saving lives in members this file uses but does not
    /// declare: m_reader, m_parentId, m_loaded and UniqId. The order of use is: construct,
    /// optionally call FromXml to attach a reader, then read properties or call ToXml. Once a
    /// reader is attached, every getter takes the cached path, even if an SMO object was also
    /// passed to the constructor.
    /// </summary>
    public class Table : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.Table>, ISqlObject, ISqlScriptableObject
    {
        #region Constructors & Destructors
        /// <summary>
        /// Used when walking a live server. It wraps an existing SMO table and records the wrapper
        /// that owns it. Until FromXml attaches a reader, InternalLoad returns false, so every
        /// getter reads straight from OriginalObject through GetProperty.
        /// </summary>
        internal Table(Microsoft.SqlServer.Management.Smo.Table OriginalObject, SqlObjectBase Parent)
            : base(OriginalObject, Parent)
        {
        }

        /// <summary>
        /// Passes no SMO table to the base. An instance built this way only gets values to read
        /// from XML once FromXml has attached a reader. The getters then go through InternalLoad
        /// and the helper's cache instead of GetProperty.
        /// </summary>
        public Table() : base()
        {
        }
        #endregion Constructors & Destructors

        #region Properties accessors
        /// <summary>
        /// Every scalar getter in this region follows the same pattern. InternalLoad(m_reader, ...)
        /// returns false when no reader is attached, and the value comes from the SMO object via
        /// GetProperty. When a reader is attached, the first call loads all cached values and
        /// returns true, and the value is fetched by attribute name. For example, after FromXml
        /// with ForceLoad false, reading AnsiNullsStatus triggers the full load and then returns
        /// the cached "AnsiNullsStatus" entry. The getter passes
        /// SnapOptions.OptionsTemplateLazyLoad rather than the options given to FromXml, so lazy
        /// loads always run with that template.
        /// </summary>
        public bool AnsiNullsStatus { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AnsiNullsStatus", true); return GetProperty<bool>(x => x.AnsiNullsStatus); } }

        /// <summary>
        /// The attribute name string must match the name used in both ToXml and InternalLoad. A
        /// mismatch would make the cached path miss the value, while the live path would still
        /// work.
        /// </summary>
        public bool ChangeTrackingEnabled { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ChangeTrackingEnabled", true); return GetProperty<bool>(x => x.ChangeTrackingEnabled); } }

        /// <summary>
        /// Collection getters differ from scalar ones. The cached path uses GetPropertyObjectCached
        /// with a null factory. The live path builds a new CheckCollection around the SMO
        /// collection on every read, so two reads return different wrapper objects. Checks has no
        /// IgnoreObjectType guard in ToXml and is always written when non-null.
        /// </summary>
        public CheckCollection Checks { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyObjectCached<CheckCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Checks", null); return new CheckCollection(GetProperty<Microsoft.SqlServer.Management.Smo.CheckCollection>(x => x.Checks), this); } }

        /// <summary>
        /// Columns is written last among the table's children in ToXml, just before Properties, and
        /// only when SnapObjectType.COLUMN is not ignored. Because the live path allocates a new
        /// ColumnCollection on each access, callers iterating it repeatedly should keep one
        /// instance rather than reading the property in a loop.
        /// </summary>
        public ColumnCollection Columns { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyObjectCached<ColumnCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Columns", null); return new ColumnCollection(GetProperty<Microsoft.SqlServer.Management.Smo.ColumnCollection>(x => x.Columns), this); } }

        /// <summary>
        /// DateTime values are stored as attributes by WriteAttributeString and read back with the
        /// same type argument in InternalLoad. The type parameter must stay the same in all three
        /// places for the cached value to match.
        /// </summary>
        public System.DateTime CreateDate { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<System.DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CreateDate", true); return GetProperty<System.DateTime>(x => x.CreateDate); } }

        public bool DataConsistencyCheck { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DataConsistencyCheck", true); return GetProperty<bool>(x => x.DataConsistencyCheck); } }

        public string DataSourceName { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DataSourceName", true); return GetProperty<string>(x => x.DataSourceName); } }

        /// <summary>
        /// DataSpaceUsed and IndexSpaceUsed are doubles on both paths. The type argument given to
        /// GetPropertyCached decides how the attribute text is read back.
        /// </summary>
        public double DataSpaceUsed { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<double>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DataSpaceUsed", true); return GetProperty<double>(x => x.DataSpaceUsed); } }

        public System.DateTime DateLastModified { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<System.DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DateLastModified", true); return GetProperty<System.DateTime>(x => x.DateLastModified); } }

        /// <summary>
        /// Enum-typed getters pass the enum type straight to the cache helper. The same type
        /// argument appears in ToXml's GetValueSafe call and in InternalLoad.
        /// </summary>
        public DurabilityType Durability { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<DurabilityType>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Durability", true); return GetProperty<Microsoft.SqlServer.Management.Smo.DurabilityType>(x => x.Durability); } }

        /// <summary>
        /// ExtendedProperties, like Checks, is written by ToXml with no IgnoreObjectType check. It
        /// is loaded in InternalLoad with a factory that builds an empty ExtendedPropertyCollection
        /// owned by this table.
        /// </summary>
        public ExtendedPropertyCollection ExtendedProperties { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ExtendedProperties", null); return new ExtendedPropertyCollection(GetProperty<Microsoft.SqlServer.Management.Smo.ExtendedPropertyCollection>(x => x.ExtendedProperties), this); } }

        /// <summary>
        /// ExternalTableDistribution is serialized near the end of ToXml rather than in
        /// alphabetical order. Attribute order within the element does not affect lookup, since the
        /// cache is keyed by name.
        /// </summary>
        public ExternalTableDistributionType ExternalTableDistribution { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<ExternalTableDistributionType>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ExternalTableDistribution", true); return GetProperty<Microsoft.SqlServer.Management.Smo.ExternalTableDistributionType>(x => x.ExternalTableDistribution); } }

        public bool FakeSystemTable { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "FakeSystemTable", true); return GetProperty<bool>(x => x.FakeSystemTable); } }

        public string FileFormatName { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "FileFormatName", true); return GetProperty<string>(x => x.FileFormatName); } }

        public string FileGroup { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "FileGroup", true); return GetProperty<string>(x => x.FileGroup); } }

        public string FileStreamFileGroup { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "FileStreamFileGroup", true); return GetProperty<string>(x => x.FileStreamFileGroup); } }

        public string FileStreamPartitionScheme { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "FileStreamPartitionScheme", true); return GetProperty<string>(x => x.FileStreamPartitionScheme); } }

        public string FileTableDirectoryName { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "FileTableDirectoryName", true); return GetProperty<string>(x => x.FileTableDirectoryName); } }

        public string FileTableNameColumnCollation { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "FileTableNameColumnCollation", true); return GetProperty<string>(x => x.FileTableNameColumnCollation); } }

        public bool FileTableNamespaceEnabled { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "FileTableNamespaceEnabled", true); return GetProperty<bool>(x => x.FileTableNamespaceEnabled); } }

        /// <summary>
        /// ForeignKeys is emitted by ToXml only when SnapObjectType.FOREIGNKEY is not in
        /// IgnoreObjectType. Otherwise it follows the same live-or-cached collection pattern as
        /// Checks.
        /// </summary>
        public ForeignKeyCollection ForeignKeys { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyObjectCached<ForeignKeyCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ForeignKeys", null); return new ForeignKeyCollection(GetProperty<Microsoft.SqlServer.Management.Smo.ForeignKeyCollection>(x => x.ForeignKeys), this); } }

        /// <summary>
        /// FullTextIndex is a single child object, not a collection, but it uses the same pattern.
        /// On the live path it wraps whatever GetProperty returns in a new FullTextIndex owned by
        /// this table, and ToXml writes it only when FULLTEXTINDEX is not ignored.
        /// </summary>
        public FullTextIndex FullTextIndex { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyObjectCached<FullTextIndex>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "FullTextIndex", null); return new FullTextIndex(GetProperty<Microsoft.SqlServer.Management.Smo.FullTextIndex>(x => x.FullTextIndex), this); } }

        public bool HasAfterTrigger { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "HasAfterTrigger", true); return GetProperty<bool>(x => x.HasAfterTrigger); } }

        public bool HasClusteredColumnStoreIndex { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "HasClusteredColumnStoreIndex", true); return GetProperty<bool>(x => x.HasClusteredColumnStoreIndex); } }

        public bool HasClusteredIndex { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "HasClusteredIndex", true); return GetProperty<bool>(x => x.HasClusteredIndex); } }

        public bool HasCompressedPartitions { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "HasCompressedPartitions", true); return GetProperty<bool>(x => x.HasCompressedPartitions); } }

        public bool HasDeleteTrigger { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "HasDeleteTrigger", true); return GetProperty<bool>(x => x.HasDeleteTrigger); } }

        public bool HasIndex { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "HasIndex", true); return GetProperty<bool>(x => x.HasIndex); } }

        public bool HasInsertTrigger { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "HasInsertTrigger", true); return GetProperty<bool>(x => x.HasInsertTrigger); } }

        public bool HasInsteadOfTrigger { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "HasInsteadOfTrigger", true); return GetProperty<bool>(x => x.HasInsteadOfTrigger); } }

        public bool HasSystemTimePeriod { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "HasSystemTimePeriod", true); return GetProperty<bool>(x => x.HasSystemTimePeriod); } }

        public bool HasUpdateTrigger { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "HasUpdateTrigger", true); return GetProperty<bool>(x => x.HasUpdateTrigger); } }

        /// <summary>
        /// HistoryTableID, HistoryTableName and HistoryTableSchema are each read and written
        /// independently. No code here checks that they agree with IsSystemVersioned or
        /// TemporalType.
        /// </summary>
        public int HistoryTableID { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "HistoryTableID", true); return GetProperty<int>(x => x.HistoryTableID); } }

        public string HistoryTableName { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "HistoryTableName", true); return GetProperty<string>(x => x.HistoryTableName); } }

        public string HistoryTableSchema { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "HistoryTableSchema", true); return GetProperty<string>(x => x.HistoryTableSchema); } }

        /// <summary>
        /// ID is the server-side object id read through the wrapper. It is separate from UniqId,
        /// which InternalLoad reads from the snapshot and which ToXml uses as the parent id for
        /// every child it writes.
        /// </summary>
        public int ID { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true); return GetProperty<int>(x => x.ID); } }

        /// <summary>
        /// Indexes is skipped in ToXml when SnapObjectType.INDEX is ignored. In InternalLoad its
        /// factory creates an empty IndexCollection with no SMO collection behind it and this table
        /// as owner.
        /// </summary>
        public IndexCollection Indexes { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyObjectCached<IndexCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Indexes", null); return new IndexCollection(GetProperty<Microsoft.SqlServer.Management.Smo.IndexCollection>(x => x.Indexes), this); } }

        public double IndexSpaceUsed { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<double>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IndexSpaceUsed", true); return GetProperty<double>(x => x.IndexSpaceUsed); } }

        public bool IsExternal { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsExternal", true); return GetProperty<bool>(x => x.IsExternal); } }

        public bool IsFileTable { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsFileTable", true); return GetProperty<bool>(x => x.IsFileTable); } }

        public bool IsIndexable { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsIndexable", true); return GetProperty<bool>(x => x.IsIndexable); } }

        public bool IsMemoryOptimized { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsMemoryOptimized", true); return GetProperty<bool>(x => x.IsMemoryOptimized); } }

        public bool IsPartitioned { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsPartitioned", true); return GetProperty<bool>(x => x.IsPartitioned); } }

        public bool IsSchemaOwned { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsSchemaOwned", true); return GetProperty<bool>(x => x.IsSchemaOwned); } }

        /// <summary>
        /// ToXml reads IsSystemObject before writing anything, to honor IgnoreSystemObject. On a
        /// snapshot-backed instance, that first read is what triggers the full InternalLoad.
        /// </summary>
        public bool IsSystemObject { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsSystemObject", true); return GetProperty<bool>(x => x.IsSystemObject); } }

        public bool IsSystemVersioned { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsSystemVersioned", true); return GetProperty<bool>(x => x.IsSystemVersioned); } }

        public bool IsVarDecimalStorageFormatEnabled { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsVarDecimalStorageFormatEnabled", true); return GetProperty<bool>(x => x.IsVarDecimalStorageFormatEnabled); } }

        public string Location { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Location", true); return GetProperty<string>(x => x.Location); } }

        public LockEscalationType LockEscalation { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<LockEscalationType>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LockEscalation", true); return GetProperty<Microsoft.SqlServer.Management.Smo.LockEscalationType>(x => x.LockEscalation); } }

        /// <summary>
        /// Unlike the other enum getters, the live path casts the SMO AbortAfterWait value to the
        /// AbortAfterWait type this property declares. The cached path asks the helper for that
        /// declared type directly.
        /// </summary>
        public AbortAfterWait LowPriorityAbortAfterWait { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<AbortAfterWait>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LowPriorityAbortAfterWait", true); return (AbortAfterWait)GetProperty<Microsoft.SqlServer.Management.Smo.AbortAfterWait>(x => x.LowPriorityAbortAfterWait); } }

        public int LowPriorityMaxDuration { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LowPriorityMaxDuration", true); return GetProperty<int>(x => x.LowPriorityMaxDuration); } }

        public int MaximumDegreeOfParallelism { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MaximumDegreeOfParallelism", true); return GetProperty<int>(x => x.MaximumDegreeOfParallelism); } }

        public bool OnlineHeapOperation { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "OnlineHeapOperation", true); return GetProperty<bool>(x => x.OnlineHeapOperation); } }

        public string Owner { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Owner", true); return GetProperty<string>(x => x.Owner); } }

        public string PartitionScheme { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "PartitionScheme", true); return GetProperty<string>(x => x.PartitionScheme); } }

        /// <summary>
        /// PartitionSchemeParameters is written only when PARTITIONSCHEMEPARAMETER is not ignored.
        /// It is loaded with a factory that yields an empty collection owned by this table.
        /// </summary>
        public PartitionSchemeParameterCollection PartitionSchemeParameters { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyObjectCached<PartitionSchemeParameterCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "PartitionSchemeParameters", null); return new PartitionSchemeParameterCollection(GetProperty<Microsoft.SqlServer.Management.Smo.PartitionSchemeParameterCollection>(x => x.PartitionSchemeParameters), this); } }

        /// <summary>
        /// PhysicalPartitions is written only when PHYSICALPARTITION is not ignored. In ToXml it
        /// comes after ForeignKeys and before PartitionSchemeParameters.
        /// </summary>
        public PhysicalPartitionCollection PhysicalPartitions { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyObjectCached<PhysicalPartitionCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "PhysicalPartitions", null); return new PhysicalPartitionCollection(GetProperty<Microsoft.SqlServer.Management.Smo.PhysicalPartitionCollection>(x => x.PhysicalPartitions), this); } }

        public bool QuotedIdentifierStatus { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "QuotedIdentifierStatus", true); return GetProperty<bool>(x => x.QuotedIdentifierStatus); } }

        public double RejectSampleValue { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<double>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "RejectSampleValue", true); return GetProperty<double>(x => x.RejectSampleValue); } }

        public ExternalTableRejectType RejectType { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<ExternalTableRejectType>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "RejectType", true); return GetProperty<Microsoft.SqlServer.Management.Smo.ExternalTableRejectType>(x => x.RejectType); } }

        public double RejectValue { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<double>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "RejectValue", true); return GetProperty<double>(x => x.RejectValue); } }

        public RemoteDataArchiveMigrationState RemoteDataArchiveDataMigrationState { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<RemoteDataArchiveMigrationState>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "RemoteDataArchiveDataMigrationState", true); return GetProperty<Microsoft.SqlServer.Management.Smo.RemoteDataArchiveMigrationState>(x => x.RemoteDataArchiveDataMigrationState); } }

        public bool RemoteDataArchiveEnabled { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "RemoteDataArchiveEnabled", true); return GetProperty<bool>(x => x.RemoteDataArchiveEnabled); } }

        public string RemoteDataArchiveFilterPredicate { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "RemoteDataArchiveFilterPredicate", true); return GetProperty<string>(x => x.RemoteDataArchiveFilterPredicate); } }

        public string RemoteObjectName { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "RemoteObjectName", true); return GetProperty<string>(x => x.RemoteObjectName); } }

        public string RemoteSchemaName { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "RemoteSchemaName", true); return GetProperty<string>(x => x.RemoteSchemaName); } }

        public string RemoteTableName { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "RemoteTableName", true); return GetProperty<string>(x => x.RemoteTableName); } }

        public bool RemoteTableProvisioned { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "RemoteTableProvisioned", true); return GetProperty<bool>(x => x.RemoteTableProvisioned); } }

        public bool Replicated { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Replicated", true); return GetProperty<bool>(x => x.Replicated); } }

        /// <summary>
        /// RowCount and RowCountAsDouble are stored as two separate attributes, a long and a
        /// double, and each is read back from its own cached entry. Neither is derived from the
        /// other in this class.
        /// </summary>
        public long RowCount { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<long>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "RowCount", true); return GetProperty<long>(x => x.RowCount); } }

        /// <summary>
        /// On the live path this value comes from the SMO property of the same name. On the cached
        /// path it comes from the "RowCountAsDouble" attribute, which ToXml writes near the end of
        /// the element.
        /// </summary>
        public double RowCountAsDouble { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<double>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "RowCountAsDouble", true); return GetProperty<double>(x => x.RowCountAsDouble); } }

        public string Schema { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Schema", true); return GetProperty<string>(x => x.Schema); } }

        public string ShardingColumnName { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ShardingColumnName", true); return GetProperty<string>(x => x.ShardingColumnName); } }

        /// <summary>
        /// Statistics is written only when SnapObjectType.STATISTIC is not ignored. Its
        /// empty-collection factory in InternalLoad follows the same constructor shape as the other
        /// wrappers: a null SMO object, then this table.
        /// </summary>
        public StatisticCollection Statistics { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyObjectCached<StatisticCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Statistics", null); return new StatisticCollection(GetProperty<Microsoft.SqlServer.Management.Smo.StatisticCollection>(x => x.Statistics), this); } }

        public string SystemTimePeriodEndColumn { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SystemTimePeriodEndColumn", true); return GetProperty<string>(x => x.SystemTimePeriodEndColumn); } }

        public string SystemTimePeriodStartColumn { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SystemTimePeriodStartColumn", true); return GetProperty<string>(x => x.SystemTimePeriodStartColumn); } }

        /// <summary>
        /// TemporalType, like the other enum getters, returns the value the helper produces for the
        /// declared enum type on the cached path, and the SMO value on the live path.
        /// </summary>
        public TableTemporalType TemporalType { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<TableTemporalType>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "TemporalType", true); return GetProperty<Microsoft.SqlServer.Management.Smo.TableTemporalType>(x => x.TemporalType); } }

        public string TextFileGroup { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "TextFileGroup", true); return GetProperty<string>(x => x.TextFileGroup); } }

        public bool TrackColumnsUpdatedEnabled { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "TrackColumnsUpdatedEnabled", true); return GetProperty<bool>(x => x.TrackColumnsUpdatedEnabled); } }

        /// <summary>
        /// Triggers is written only when SnapObjectType.TRIGGER is not ignored. Each live read
        /// wraps the SMO TriggerCollection in a new TriggerCollection owned by this table.
        /// </summary>
        public TriggerCollection Triggers { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyObjectCached<TriggerCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Triggers", null); return new TriggerCollection(GetProperty<Microsoft.SqlServer.Management.Smo.TriggerCollection>(x => x.Triggers), this); } }

        /// <summary>
        /// Name overrides the base member so that it follows the same live-or-cached rule as the
        /// other getters. ToString returns it, so formatting a snapshot-backed table triggers the
        /// full load on first use.
        /// </summary>
        override public string Name { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true); return GetProperty<string>(x => x.Name); } }

        #endregion Properties accessors

        #region Methods

        /// <summary>
        /// Returns the script produced by GenerateScript with no options. ToXml calls this overload
        /// when IncludeScript is set, so the script written to a snapshot always uses the default
        /// generator settings.
        /// </summary>
        public StringCollection Script()
        {
            return this.GenerateScript();
        }

        /// <summary>
        /// Same as the parameterless overload, but forwards caller-supplied ScriptGeneratorOptions
        /// to GenerateScript.
        /// </summary>
        public StringCollection Script(ScriptGeneratorOptions Options)
        {
            return this.GenerateScript(Options);
        }


        #endregion Methods

        #region Snap Implementation
        /// <summary>
        /// Attaches a snapshot reader instead of reading XML directly. Storing m_reader is what
        /// switches every getter to the cached path. m_parentId records the owning element's id.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;
            // With ForceLoad the whole cache is filled now, using the caller's options. Without
            // it, loading is deferred until the first getter call, which uses
            // OptionsTemplateLazyLoad instead.
            if (options.ForceLoad)
            {
                this.InternalLoad(m_reader, options);
            }
        }

        /// <summary>
        /// Expression-bodied override that returns Name. For snapshot-backed tables this read can
        /// trigger InternalLoad.
        /// </summary>
        public override string ToString() => Name;

        /// <summary>
        /// Writes this table as one element of attributes followed by its children. All children
        /// are written with UniqId as their parent id, which is how the loading side associates
        /// them with this table.
        /// </summary>
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            // Returns before writing anything, so when IgnoreSystemObject is set, a system table
            // leaves no element, script or children in the output.
            if (options.IgnoreSystemObject && IsSystemObject) return;
            // WriteStartElement receives parentId, which links this element to its owner. The
            // attributes written below must be paired with WriteEndElement before any child is
            // emitted.
            WriteStartElement(w, parentId);
            // Each value is read through GetValueSafe with a lambda, not by reading the property
            // directly. The getter call is deferred into GetValueSafe, which decides what is
            // written when the read cannot produce a value.
            XmlSerializationHelper.WriteAttributeString(w, "AnsiNullsStatus", this.GetValueSafe<bool>(() => AnsiNullsStatus));
            XmlSerializationHelper.WriteAttributeString(w, "ChangeTrackingEnabled", this.GetValueSafe<bool>(() => ChangeTrackingEnabled));
            // CreateDate and DateLastModified are written with their DateTime type argument.
            // InternalLoad reads them back with the same type.
            XmlSerializationHelper.WriteAttributeString(w, "CreateDate", this.GetValueSafe<System.DateTime>(() => CreateDate));
            XmlSerializationHelper.WriteAttributeString(w, "DataSourceName", this.GetValueSafe<string>(() => DataSourceName));
            XmlSerializationHelper.WriteAttributeString(w, "DataSpaceUsed", this.GetValueSafe<double>(() => DataSpaceUsed));
            XmlSerializationHelper.WriteAttributeString(w, "DateLastModified", this.GetValueSafe<System.DateTime>(() => DateLastModified));
            XmlSerializationHelper.WriteAttributeString(w, "Durability", this.GetValueSafe<DurabilityType>(() => Durability));
            XmlSerializationHelper.WriteAttributeString(w, "FakeSystemTable", this.GetValueSafe<bool>(() => FakeSystemTable));
            XmlSerializationHelper.WriteAttributeString(w, "FileFormatName", this.GetValueSafe<string>(() => FileFormatName));
            XmlSerializationHelper.WriteAttributeString(w, "FileGroup", this.GetValueSafe<string>(() => FileGroup));
            XmlSerializationHelper.WriteAttributeString(w, "FileStreamFileGroup", this.GetValueSafe<string>(() => FileStreamFileGroup));
            XmlSerializationHelper.WriteAttributeString(w, "FileStreamPartitionScheme", this.GetValueSafe<string>(() => FileStreamPartitionScheme));
            XmlSerializationHelper.WriteAttributeString(w, "FileTableDirectoryName", this.GetValueSafe<string>(() => FileTableDirectoryName));
            XmlSerializationHelper.WriteAttributeString(w, "FileTableNameColumnCollation", this.GetValueSafe<string>(() => FileTableNameColumnCollation));
            XmlSerializationHelper.WriteAttributeString(w, "FileTableNamespaceEnabled", this.GetValueSafe<bool>(() => FileTableNamespaceEnabled));
            XmlSerializationHelper.WriteAttributeString(w, "HasAfterTrigger", this.GetValueSafe<bool>(() => HasAfterTrigger));
            XmlSerializationHelper.WriteAttributeString(w, "HasClusteredColumnStoreIndex", this.GetValueSafe<bool>(() => HasClusteredColumnStoreIndex));
            XmlSerializationHelper.WriteAttributeString(w, "HasClusteredIndex", this.GetValueSafe<bool>(() => HasClusteredIndex));
            XmlSerializationHelper.WriteAttributeString(w, "HasCompressedPartitions", this.GetValueSafe<bool>(() => HasCompressedPartitions));
            XmlSerializationHelper.WriteAttributeString(w, "HasDeleteTrigger", this.GetValueSafe<bool>(() => HasDeleteTrigger));
            XmlSerializationHelper.WriteAttributeString(w, "HasIndex", this.GetValueSafe<bool>(() => HasIndex));
            XmlSerializationHelper.WriteAttributeString(w, "HasInsertTrigger", this.GetValueSafe<bool>(() => HasInsertTrigger));
            XmlSerializationHelper.WriteAttributeString(w, "HasInsteadOfTrigger", this.GetValueSafe<bool>(() => HasInsteadOfTrigger));
            XmlSerializationHelper.WriteAttributeString(w, "HasSystemTimePeriod", this.GetValueSafe<bool>(() => HasSystemTimePeriod));
            XmlSerializationHelper.WriteAttributeString(w, "HasUpdateTrigger", this.GetValueSafe<bool>(() => HasUpdateTrigger));
            XmlSerializationHelper.WriteAttributeString(w, "HistoryTableID", this.GetValueSafe<int>(() => HistoryTableID));
            XmlSerializationHelper.WriteAttributeString(w, "HistoryTableName", this.GetValueSafe<string>(() => HistoryTableName));
            XmlSerializationHelper.WriteAttributeString(w, "HistoryTableSchema", this.GetValueSafe<string>(() => HistoryTableSchema));
            // ID is the server object id. The UniqId used for children is not written as an
            // attribute in this element by this method.
            XmlSerializationHelper.WriteAttributeString(w, "ID", this.GetValueSafe<int>(() => ID));
            XmlSerializationHelper.WriteAttributeString(w, "IndexSpaceUsed", this.GetValueSafe<double>(() => IndexSpaceUsed));
            XmlSerializationHelper.WriteAttributeString(w, "IsExternal", this.GetValueSafe<bool>(() => IsExternal));
            XmlSerializationHelper.WriteAttributeString(w, "IsFileTable", this.GetValueSafe<bool>(() => IsFileTable));
            XmlSerializationHelper.WriteAttributeString(w, "IsIndexable", this.GetValueSafe<bool>(() => IsIndexable));
            XmlSerializationHelper.WriteAttributeString(w, "IsMemoryOptimized", this.GetValueSafe<bool>(() => IsMemoryOptimized));
            XmlSerializationHelper.WriteAttributeString(w, "IsPartitioned", this.GetValueSafe<bool>(() => IsPartitioned));
            XmlSerializationHelper.WriteAttributeString(w, "IsSchemaOwned", this.GetValueSafe<bool>(() => IsSchemaOwned));
            // IsSystemObject is still written as an attribute even though it was already checked
            // above. The reload path reads it back from this attribute like any other value.
            XmlSerializationHelper.WriteAttributeString(w, "IsSystemObject", this.GetValueSafe<bool>(() => IsSystemObject));
            XmlSerializationHelper.WriteAttributeString(w, "IsSystemVersioned", this.GetValueSafe<bool>(() => IsSystemVersioned));
            XmlSerializationHelper.WriteAttributeString(w, "Location", this.GetValueSafe<string>(() => Location));
            XmlSerializationHelper.WriteAttributeString(w, "LockEscalation", this.GetValueSafe<LockEscalationType>(() => LockEscalation));
            XmlSerializationHelper.WriteAttributeString(w, "Owner", this.GetValueSafe<string>(() => Owner));
            XmlSerializationHelper.WriteAttributeString(w, "PartitionScheme", this.GetValueSafe<string>(() => PartitionScheme));
            XmlSerializationHelper.WriteAttributeString(w, "QuotedIdentifierStatus", this.GetValueSafe<bool>(() => QuotedIdentifierStatus));
            XmlSerializationHelper.WriteAttributeString(w, "RejectSampleValue", this.GetValueSafe<double>(() => RejectSampleValue));
            XmlSerializationHelper.WriteAttributeString(w, "RejectType", this.GetValueSafe<ExternalTableRejectType>(() => RejectType));
            XmlSerializationHelper.WriteAttributeString(w, "RejectValue", this.GetValueSafe<double>(() => RejectValue));
            XmlSerializationHelper.WriteAttributeString(w, "RemoteDataArchiveDataMigrationState", this.GetValueSafe<RemoteDataArchiveMigrationState>(() => RemoteDataArchiveDataMigrationState));
            XmlSerializationHelper.WriteAttributeString(w, "RemoteDataArchiveEnabled", this.GetValueSafe<bool>(() => RemoteDataArchiveEnabled));
            XmlSerializationHelper.WriteAttributeString(w, "RemoteDataArchiveFilterPredicate", this.GetValueSafe<string>(() => RemoteDataArchiveFilterPredicate));
            XmlSerializationHelper.WriteAttributeString(w, "RemoteTableName", this.GetValueSafe<string>(() => RemoteTableName));
            XmlSerializationHelper.WriteAttributeString(w, "RemoteTableProvisioned", this.GetValueSafe<bool>(() => RemoteTableProvisioned));
            XmlSerializationHelper.WriteAttributeString(w, "Replicated", this.GetValueSafe<bool>(() => Replicated));
            // RowCount is written as a long here and RowCountAsDouble separately further down.
            // Both must remain, because InternalLoad reads each name.
            XmlSerializationHelper.WriteAttributeString(w, "RowCount", this.GetValueSafe<long>(() => RowCount));
            XmlSerializationHelper.WriteAttributeString(w, "SystemTimePeriodEndColumn", this.GetValueSafe<string>(() => SystemTimePeriodEndColumn));
            XmlSerializationHelper.WriteAttributeString(w, "SystemTimePeriodStartColumn", this.GetValueSafe<string>(() => SystemTimePeriodStartColumn));
            XmlSerializationHelper.WriteAttributeString(w, "TemporalType", this.GetValueSafe<TableTemporalType>(() => TemporalType));
            XmlSerializationHelper.WriteAttributeString(w, "TextFileGroup", this.GetValueSafe<string>(() => TextFileGroup));
            XmlSerializationHelper.WriteAttributeString(w, "TrackColumnsUpdatedEnabled", this.GetValueSafe<bool>(() => TrackColumnsUpdatedEnabled));
            // From here the attributes are no longer alphabetical. They follow the same order as
            // the matching block in InternalLoad, which makes the two lists easier to compare when
            // adding a property.
            XmlSerializationHelper.WriteAttributeString(w, "ExternalTableDistribution", this.GetValueSafe<ExternalTableDistributionType>(() => ExternalTableDistribution));
            XmlSerializationHelper.WriteAttributeString(w, "RemoteObjectName", this.GetValueSafe<string>(() => RemoteObjectName));
            XmlSerializationHelper.WriteAttributeString(w, "RemoteSchemaName", this.GetValueSafe<string>(() => RemoteSchemaName));
            XmlSerializationHelper.WriteAttributeString(w, "ShardingColumnName", this.GetValueSafe<string>(() => ShardingColumnName));
            XmlSerializationHelper.WriteAttributeString(w, "OnlineHeapOperation", this.GetValueSafe<bool>(() => OnlineHeapOperation));
            XmlSerializationHelper.WriteAttributeString(w, "LowPriorityMaxDuration", this.GetValueSafe<int>(() => LowPriorityMaxDuration));
            XmlSerializationHelper.WriteAttributeString(w, "DataConsistencyCheck", this.GetValueSafe<bool>(() => DataConsistencyCheck));
            XmlSerializationHelper.WriteAttributeString(w, "LowPriorityAbortAfterWait", this.GetValueSafe<AbortAfterWait>(() => LowPriorityAbortAfterWait));
            XmlSerializationHelper.WriteAttributeString(w, "MaximumDegreeOfParallelism", this.GetValueSafe<int>(() => MaximumDegreeOfParallelism));
            XmlSerializationHelper.WriteAttributeString(w, "RowCountAsDouble", this.GetValueSafe<double>(() => RowCountAsDouble));
            XmlSerializationHelper.WriteAttributeString(w, "IsVarDecimalStorageFormatEnabled", this.GetValueSafe<bool>(() => IsVarDecimalStorageFormatEnabled));
            // Name and Schema are written after the other table attributes. InternalLoad also
            // reads them near the end, just before State and UserData.
            XmlSerializationHelper.WriteAttributeString(w, "Name", this.GetValueSafe<string>(() => Name));
            XmlSerializationHelper.WriteAttributeString(w, "Schema", this.GetValueSafe<string>(() => Schema));
            // State and UserData are members this class does not declare. They are serialized here
            // and read back in InternalLoad alongside the table's own properties.
            XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe<SQLState>(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe<object>(() => UserData));
            // The element is closed before the script and children are written. The children are
            // siblings that point back through UniqId rather than nested elements.
            WriteEndElement(w);

            // The script is written as a string collection named "AxScript" under this table's
            // UniqId, only when IncludeScript is set. Calling Script here on a snapshot-only
            // instance still goes through GenerateScript.
            if (options.IncludeScript)
                XmlSerializationHelper.ToXmlStringCollection(w, this.Script(), "AxScript", UniqId);
            // The Urn is written first among the children. The null-conditional skips it when no
            // Urn is available.
            this.Urn?.ToXml(w, UniqId, options);
            // Each child write checks IgnoreObjectType for its SnapObjectType first. On the live
            // path the collection getter never returns null because it uses new, so the ?. only
            // matters for snapshot-backed instances.
            if (!options.IgnoreObjectType[SnapObjectType.INDEX]) Indexes?.ToXml(w, UniqId, options);
            // Checks is always written when present; there is no SnapObjectType guard for it in
            // this method.
            Checks?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.FOREIGNKEY]) ForeignKeys?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.PHYSICALPARTITION]) PhysicalPartitions?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.PARTITIONSCHEMEPARAMETER]) PartitionSchemeParameters?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.TRIGGER]) Triggers?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.STATISTIC]) Statistics?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.FULLTEXTINDEX]) FullTextIndex?.ToXml(w, UniqId, options);
            // ExtendedProperties is also written with no IgnoreObjectType check, like Checks.
            ExtendedProperties?.ToXml(w, UniqId, options);
            // Columns is guarded by SnapObjectType.COLUMN. When ignored, no column elements are
            // written for this table, so a snapshot read back from that output cannot supply
            // columns.
            if (!options.IgnoreObjectType[SnapObjectType.COLUMN])
                Columns?.ToXml(w, UniqId, options);
            // Properties is the last child written. InternalLoad reads it last too, building an
            // empty SqlPropertyCollection when needed.
            Properties?.ToXml(w, UniqId, options);
        }

        /// <summary>
        /// Loads the snapshot values for this table into the helper's cache. It returns whether the
        /// reader-backed path applies: false with no reader, true otherwise, even on later calls
        /// that do no work. Every getter depends on this return value to choose between the cache
        /// and GetProperty.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            // A null reader means the object was never given a snapshot. Returning false sends the
            // getter to the live SMO path.
            if (reader == null)
                return false;
            // The guard makes the load run once per instance. Later calls skip straight to
            // returning true.
            if (!m_loaded)
            {
                // The flag is set before any value is read. If a nested read calls back into a
                // getter during loading, InternalLoad returns true without starting a second load.
                m_loaded = true;
                // UniqId is the only value assigned to a member here. ToXml then uses it as the
                // parent id for every child, so children written from a reloaded table keep their
                // link. It is also the only call that passes false as the last argument.
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                // The remaining scalar reads discard their return value. They are called only to
                // populate the helper's cache, from which the getters later fetch by name. Each
                // name and type must match the getter and ToXml.
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "AnsiNullsStatus", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "ChangeTrackingEnabled", true);
                XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "CreateDate", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "DataSourceName", true);
                XmlSerializationHelper.GetPropertyCached<double>(reader, this, options, "DataSpaceUsed", true);
                XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "DateLastModified", true);
                XmlSerializationHelper.GetPropertyCached<DurabilityType>(reader, this, options, "Durability", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "FakeSystemTable", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "FileFormatName", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "FileGroup", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "FileStreamFileGroup", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "FileStreamPartitionScheme", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "FileTableDirectoryName", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "FileTableNameColumnCollation", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "FileTableNamespaceEnabled", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "HasAfterTrigger", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "HasClusteredColumnStoreIndex", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "HasClusteredIndex", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "HasCompressedPartitions", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "HasDeleteTrigger", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "HasIndex", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "HasInsertTrigger", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "HasInsteadOfTrigger", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "HasSystemTimePeriod", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "HasUpdateTrigger", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "HistoryTableID", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "HistoryTableName", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "HistoryTableSchema", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID", true);
                XmlSerializationHelper.GetPropertyCached<double>(reader, this, options, "IndexSpaceUsed", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsExternal", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsFileTable", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsIndexable", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsMemoryOptimized", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsPartitioned", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsSchemaOwned", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsSystemObject", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsSystemVersioned", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Location", true);
                XmlSerializationHelper.GetPropertyCached<LockEscalationType>(reader, this, options, "LockEscalation", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Owner", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "PartitionScheme", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "QuotedIdentifierStatus", true);
                XmlSerializationHelper.GetPropertyCached<double>(reader, this, options, "RejectSampleValue", true);
                XmlSerializationHelper.GetPropertyCached<ExternalTableRejectType>(reader, this, options, "RejectType", true);
                XmlSerializationHelper.GetPropertyCached<double>(reader, this, options, "RejectValue", true);
                XmlSerializationHelper.GetPropertyCached<RemoteDataArchiveMigrationState>(reader, this, options, "RemoteDataArchiveDataMigrationState", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "RemoteDataArchiveEnabled", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "RemoteDataArchiveFilterPredicate", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "RemoteTableName", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "RemoteTableProvisioned", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "Replicated", true);
                XmlSerializationHelper.GetPropertyCached<long>(reader, this, options, "RowCount", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "SystemTimePeriodEndColumn", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "SystemTimePeriodStartColumn", true);
                XmlSerializationHelper.GetPropertyCached<TableTemporalType>(reader, this, options, "TemporalType", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "TextFileGroup", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "TrackColumnsUpdatedEnabled", true);
                // DistributionName, FederationColumnID and FederationColumnName are loaded into
                // the cache here. This class declares no getter for them.
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "DistributionName", true);
                XmlSerializationHelper.GetPropertyCached<ExternalTableDistributionType>(reader, this, options, "ExternalTableDistribution", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "FederationColumnID", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "FederationColumnName", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "RemoteObjectName", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "RemoteSchemaName", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "ShardingColumnName", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "OnlineHeapOperation", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "LowPriorityMaxDuration", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "DataConsistencyCheck", true);
                XmlSerializationHelper.GetPropertyCached<AbortAfterWait>(reader, this, options, "LowPriorityAbortAfterWait", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "MaximumDegreeOfParallelism", true);
                XmlSerializationHelper.GetPropertyCached<double>(reader, this, options, "RowCountAsDouble", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsVarDecimalStorageFormatEnabled", true);
                // Name and Schema are loaded into the cache like the other scalars, so ToString
                // and the Name getter see the snapshot value.
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Schema", true);
                // State and UserData are cached the same way as the table's own properties,
                // matching the two attributes ToXml writes last.
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                // The Urn is loaded with a null factory, unlike the collections below, which each
                // supply a factory.
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                // Each collection is loaded with a factory that builds an empty wrapper: a null
                // SMO object, with this table as owner. The factory's type and argument shape
                // follow the constructor used on the live path in the getter.
                XmlSerializationHelper.GetPropertyObjectCached<IndexCollection>(reader, this, options, "Indexes", () => new IndexCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<CheckCollection>(reader, this, options, "Checks", () => new CheckCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<ForeignKeyCollection>(reader, this, options, "ForeignKeys", () => new ForeignKeyCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<PhysicalPartitionCollection>(reader, this, options, "PhysicalPartitions", () => new PhysicalPartitionCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<PartitionSchemeParameterCollection>(reader, this, options, "PartitionSchemeParameters", () => new PartitionSchemeParameterCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<TriggerCollection>(reader, this, options, "Triggers", () => new TriggerCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<StatisticCollection>(reader, this, options, "Statistics", () => new StatisticCollection(null, this));
                // FullTextIndex is a single object but is loaded through the same object-cache
                // call and factory shape as the collections.
                XmlSerializationHelper.GetPropertyObjectCached<FullTextIndex>(reader, this, options, "FullTextIndex", () => new FullTextIndex(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(reader, this, options, "ExtendedProperties", () => new ExtendedPropertyCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<ColumnCollection>(reader, this, options, "Columns", () => new ColumnCollection(null, this));
                // SqlPropertyCollection's factory passes this table first and null second, the
                // reverse of the argument order used by the other wrappers above.
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));
            }
            // Reached both after the first load and on every later call with a non-null reader.
            // The getters therefore use the cached path for the rest of the object's life.
            return true;
        }
        #endregion
    }
}
