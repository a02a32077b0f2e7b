/*
 * Wraps one SQL Server index from the SMO library so that its settings can be read live from a
 * server or from a saved XML snapshot, and written back out as XML. Every property getter first
 * calls InternalLoad with the shared m_reader: when a reader is present, the value comes from the
 * snapshot cache; when it is not, the value is read from the wrapped SMO index. FromXml supplies
 * the reader, and InternalLoad then fills the cache for all attributes and child collections in
 * one pass, at most once per object. ToXml writes the same attribute names that InternalLoad reads
 * back, then the child collections, so a written snapshot can be reloaded later.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Xml;

using Microsoft.SqlServer.Management.Smo;

namespace SelsaRen.Common.ServerLoader
{
  /// <summary>
  /// Index adds no fields of its own; the reader, parent id and loaded flag it uses (m_reader,
  /// m_parentId, m_loaded) and the UniqId link come from the base class. Which branch a getter
  /// takes depends only on whether m_reader is null.
  /// </summary>
  public class Index : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.Index>, ISqlObject, ISqlScriptableObject
  {
    /// <summary>
    /// Binds the wrapper to a live SMO index and its parent wrapper. Until FromXml hands it a
    /// reader, every getter's live branch reads through this original object.
    /// </summary>
    internal Index(Microsoft.SqlServer.Management.Smo.Index OriginalObject, SqlObjectBase Parent)
      : base(OriginalObject, Parent)
    {
    }

    /// <summary>
    /// Creates a wrapper with no SMO index given here. Its getters switch to snapshot values only
    /// after FromXml has stored a non-null reader.
    /// </summary>
    public Index()
    {
    }

    /// <summary>
    /// Each getter in this block evaluates InternalLoad before anything else. That call fills the
    /// snapshot cache on the first access, so GetPropertyCached on the left branch always finds
    /// loaded data. When InternalLoad returns false because m_reader is null, the right branch
    /// reads the same-named property from the wrapped SMO index. Snapshot reads use the fixed
    /// OptionsTemplateLazyLoad template, not the options passed to FromXml.
    /// </summary>
    public double BoundingBoxXMax => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<double>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (BoundingBoxXMax), true) : this.GetProperty<double>(x => x.BoundingBoxXMax);

    public double BoundingBoxXMin => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<double>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (BoundingBoxXMin), true) : this.GetProperty<double>(x => x.BoundingBoxXMin);

    public double BoundingBoxYMax => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<double>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (BoundingBoxYMax), true) : this.GetProperty<double>(x => x.BoundingBoxYMax);

    public double BoundingBoxYMin => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<double>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (BoundingBoxYMin), true) : this.GetProperty<double>(x => x.BoundingBoxYMin);

    /// <summary>
    /// Value types such as this int share the two-branch pattern. When the snapshot has no such
    /// attribute, the result depends on GetPropertyCached and not on anything in this class.
    /// </summary>
    public int BucketCount => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<int>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (BucketCount), true) : this.GetProperty<int>(x => x.BucketCount);

    public int CellsPerObject => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<int>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (CellsPerObject), true) : this.GetProperty<int>(x => x.CellsPerObject);

    public bool CompactLargeObjects => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (CompactLargeObjects), true) : this.GetProperty<bool>(x => x.CompactLargeObjects);

    public bool CompressAllRowGroups => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (CompressAllRowGroups), true) : this.GetProperty<bool>(x => x.CompressAllRowGroups);

    public int CompressionDelay => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<int>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (CompressionDelay), true) : this.GetProperty<int>(x => x.CompressionDelay);

    public bool DisallowPageLocks => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (DisallowPageLocks), true) : this.GetProperty<bool>(x => x.DisallowPageLocks);

    public bool DisallowRowLocks => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (DisallowRowLocks), true) : this.GetProperty<bool>(x => x.DisallowRowLocks);

    /// <summary>
    /// Collection getters differ in each branch. In snapshot mode they pass a null factory to
    /// GetPropertyObjectCached, which works only because the InternalLoad call just before it has
    /// already cached the collection with a real factory. In live mode they build a new wrapper
    /// around the SMO collection on every access, so two reads do not return the same instance.
    /// </summary>
    public ExtendedPropertyCollection ExtendedProperties => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (ExtendedProperties), null) : new ExtendedPropertyCollection(this.GetProperty<Microsoft.SqlServer.Management.Smo.ExtendedPropertyCollection>(x => x.ExtendedProperties), this);

    public string FileGroup => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (FileGroup), true) : this.GetProperty<string>(x => x.FileGroup);

    public string FileStreamFileGroup => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (FileStreamFileGroup), true) : this.GetProperty<string>(x => x.FileStreamFileGroup);

    public string FileStreamPartitionScheme => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (FileStreamPartitionScheme), true) : this.GetProperty<string>(x => x.FileStreamPartitionScheme);

    /// <summary>
    /// FillFactor is a byte here and in ToXml and InternalLoad. Any change to its type has to be
    /// made in all three places, or the value written and the value read back will not match.
    /// </summary>
    public byte FillFactor => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<byte>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (FillFactor), true) : this.GetProperty<byte>(x => x.FillFactor);

    public string FilterDefinition => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (FilterDefinition), true) : this.GetProperty<string>(x => x.FilterDefinition);

    public bool HasCompressedPartitions => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (HasCompressedPartitions), true) : this.GetProperty<bool>(x => x.HasCompressedPartitions);

    public bool HasFilter => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (HasFilter), true) : this.GetProperty<bool>(x => x.HasFilter);

    public int ID => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<int>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (ID), true) : this.GetProperty<int>(x => x.ID);

    public bool IgnoreDuplicateKeys => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (IgnoreDuplicateKeys), true) : this.GetProperty<bool>(x => x.IgnoreDuplicateKeys);

    /// <summary>
    /// IndexedColumns follows the same collection pattern as ExtendedProperties. ToXml reads it
    /// once per call, so the live branch builds one new wrapper per export.
    /// </summary>
    public IndexedColumnCollection IndexedColumns => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyObjectCached<IndexedColumnCollection>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (IndexedColumns), null) : new IndexedColumnCollection(this.GetProperty<Microsoft.SqlServer.Management.Smo.IndexedColumnCollection>(x => x.IndexedColumns), this);

    public string IndexedXmlPathName => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (IndexedXmlPathName), true) : this.GetProperty<string>(x => x.IndexedXmlPathName);

    public IndexedXmlPathNamespaceCollection IndexedXmlPathNamespaces => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyObjectCached<IndexedXmlPathNamespaceCollection>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (IndexedXmlPathNamespaces), null) : new IndexedXmlPathNamespaceCollection(this.GetProperty<Microsoft.SqlServer.Management.Smo.IndexedXmlPathNamespaceCollection>(x => x.IndexedXmlPathNamespaces), this);

    public IndexedXmlPathCollection IndexedXmlPaths => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyObjectCached<IndexedXmlPathCollection>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (IndexedXmlPaths), null) : new IndexedXmlPathCollection(this.GetProperty<Microsoft.SqlServer.Management.Smo.IndexedXmlPathCollection>(x => x.IndexedXmlPaths), this);

    public Microsoft.SqlServer.Management.Smo.IndexKeyType IndexKeyType => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<Microsoft.SqlServer.Management.Smo.IndexKeyType>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (IndexKeyType), true) : this.GetProperty<Microsoft.SqlServer.Management.Smo.IndexKeyType>(x => x.IndexKeyType);

    public Microsoft.SqlServer.Management.Smo.IndexType IndexType => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<Microsoft.SqlServer.Management.Smo.IndexType>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (IndexType), true) : this.GetProperty<Microsoft.SqlServer.Management.Smo.IndexType>(x => x.IndexType);

    public bool IsClustered => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (IsClustered), true) : this.GetProperty<bool>(x => x.IsClustered);

    public bool IsDisabled => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (IsDisabled), true) : this.GetProperty<bool>(x => x.IsDisabled);

    public bool IsFileTableDefined => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (IsFileTableDefined), true) : this.GetProperty<bool>(x => x.IsFileTableDefined);

    public bool IsFullTextKey => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (IsFullTextKey), true) : this.GetProperty<bool>(x => x.IsFullTextKey);

    public bool IsIndexOnComputed => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (IsIndexOnComputed), true) : this.GetProperty<bool>(x => x.IsIndexOnComputed);

    public bool IsIndexOnTable => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (IsIndexOnTable), true) : this.GetProperty<bool>(x => x.IsIndexOnTable);

    public bool IsMemoryOptimized => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (IsMemoryOptimized), true) : this.GetProperty<bool>(x => x.IsMemoryOptimized);

    public bool IsPartitioned => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (IsPartitioned), true) : this.GetProperty<bool>(x => x.IsPartitioned);

    public bool IsSpatialIndex => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (IsSpatialIndex), true) : this.GetProperty<bool>(x => x.IsSpatialIndex);

    public bool IsSystemNamed => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (IsSystemNamed), true) : this.GetProperty<bool>(x => x.IsSystemNamed);

    public bool IsSystemObject => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (IsSystemObject), true) : this.GetProperty<bool>(x => x.IsSystemObject);

    public bool IsUnique => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (IsUnique), true) : this.GetProperty<bool>(x => x.IsUnique);

    public bool IsXmlIndex => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (IsXmlIndex), true) : this.GetProperty<bool>(x => x.IsXmlIndex);

    public SpatialGeoLevelSize Level1Grid => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<SpatialGeoLevelSize>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (Level1Grid), true) : this.GetProperty<Microsoft.SqlServer.Management.Smo.SpatialGeoLevelSize>(x => x.Level1Grid);

    public SpatialGeoLevelSize Level2Grid => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<SpatialGeoLevelSize>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (Level2Grid), true) : this.GetProperty<Microsoft.SqlServer.Management.Smo.SpatialGeoLevelSize>(x => x.Level2Grid);

    public SpatialGeoLevelSize Level3Grid => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<SpatialGeoLevelSize>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (Level3Grid), true) : this.GetProperty<Microsoft.SqlServer.Management.Smo.SpatialGeoLevelSize>(x => x.Level3Grid);

    public SpatialGeoLevelSize Level4Grid => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<SpatialGeoLevelSize>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (Level4Grid), true) : this.GetProperty<Microsoft.SqlServer.Management.Smo.SpatialGeoLevelSize>(x => x.Level4Grid);

    /// <summary>
    /// In the live branch, the SMO enum value is cast explicitly to the AbortAfterWait type this
    /// property returns. The cached branch reads that type directly from the snapshot.
    /// </summary>
    public AbortAfterWait LowPriorityAbortAfterWait => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<AbortAfterWait>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (LowPriorityAbortAfterWait), true) : (AbortAfterWait)this.GetProperty<Microsoft.SqlServer.Management.Smo.AbortAfterWait>(x => x.LowPriorityAbortAfterWait);

    public int LowPriorityMaxDuration => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<int>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (LowPriorityMaxDuration), true) : this.GetProperty<int>(x => x.LowPriorityMaxDuration);

    public int MaximumDegreeOfParallelism => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<int>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (MaximumDegreeOfParallelism), true) : this.GetProperty<int>(x => x.MaximumDegreeOfParallelism);

    public bool NoAutomaticRecomputation => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (NoAutomaticRecomputation), true) : this.GetProperty<bool>(x => x.NoAutomaticRecomputation);

    public bool OnlineIndexOperation => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (OnlineIndexOperation), true) : this.GetProperty<bool>(x => x.OnlineIndexOperation);

    public bool PadIndex => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (PadIndex), true) : this.GetProperty<bool>(x => x.PadIndex);

    public string ParentXmlIndex => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (ParentXmlIndex), true) : this.GetProperty<string>(x => x.ParentXmlIndex);

    public string PartitionScheme => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (PartitionScheme), true) : this.GetProperty<string>(x => x.PartitionScheme);

    public PartitionSchemeParameterCollection PartitionSchemeParameters => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyObjectCached<PartitionSchemeParameterCollection>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (PartitionSchemeParameters), null) : new PartitionSchemeParameterCollection(this.GetProperty<Microsoft.SqlServer.Management.Smo.PartitionSchemeParameterCollection>(x => x.PartitionSchemeParameters), this);

    public PhysicalPartitionCollection PhysicalPartitions => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyObjectCached<PhysicalPartitionCollection>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (PhysicalPartitions), null) : new PhysicalPartitionCollection(this.GetProperty<Microsoft.SqlServer.Management.Smo.PhysicalPartitionCollection>(x => x.PhysicalPartitions), this);

    public SecondaryXmlIndexType SecondaryXmlIndexType => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<SecondaryXmlIndexType>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (SecondaryXmlIndexType), true) : this.GetProperty<Microsoft.SqlServer.Management.Smo.SecondaryXmlIndexType>(x => x.SecondaryXmlIndexType);

    /// <summary>
    /// In the live branch, Size is not an SMO property. It runs a scalar query against sysindexes
    /// for the used column, matching on this index's Name and its parent's ID, and int.Parse turns
    /// the result's text form into the number. Single quotes in the name are doubled so the string
    /// literal stays valid: the name IX_Cust'Name becomes N'IX_Cust''Name'. Name itself goes
    /// through the same reader check, so in live mode it also comes from SMO.
    /// </summary>
    public int Size => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<int>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (Size), true) : int.Parse(this.GetProperty<string>(x => x.ExecutionManager.ConnectionContext.ExecuteScalar(string.Format("select used from sysindexes where name = N'{0}' and id = {1}", this.Name?.Replace("'", "''"), this.OriginalObject.Parent.Properties["ID"].Value)).ToString()));

    public bool SortInTempdb => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (SortInTempdb), true) : this.GetProperty<bool>(x => x.SortInTempdb);

    public double SpaceUsed => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<double>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (SpaceUsed), true) : this.GetProperty<double>(x => x.SpaceUsed);

    public Microsoft.SqlServer.Management.Smo.SpatialIndexType SpatialIndexType => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<Microsoft.SqlServer.Management.Smo.SpatialIndexType>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (SpatialIndexType), true) : this.GetProperty<Microsoft.SqlServer.Management.Smo.SpatialIndexType>(x => x.SpatialIndexType);

    /// <summary>
    /// Name overrides the base member with the same reader-or-SMO choice. ToString and the live
    /// Size query both depend on it.
    /// </summary>
    public override string Name => this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, nameof (Name), true) : this.GetProperty<string>(x => x.Name);

    /// <summary>
    /// Both Script overloads only forward to GenerateScript. ToXml calls the parameterless one when
    /// options.IncludeScript is set.
    /// </summary>
    public StringCollection Script() => this.GenerateScript();

    public StringCollection Script(ScriptGeneratorOptions Options) => this.GenerateScript(Options);

    /// <summary>
    /// FromXml switches the object to snapshot mode; it does not necessarily read any data yet.
    /// </summary>
    public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
    {
      // The reader is stored before the ForceLoad check. Even without a forced load, every later
      // getter sees a non-null m_reader and reads from the snapshot instead of the SMO index.
      this.m_reader = reader;
      this.m_parentId = parentId;
      // Without ForceLoad, loading waits until the first property access, which then uses
      // OptionsTemplateLazyLoad rather than the options passed in here.
      if (!options.ForceLoad)
        return;
      // With ForceLoad, the whole cache is filled now using the caller's options. A getter's later
      // InternalLoad call finds m_loaded set and reads nothing more.
      this.InternalLoad(this.m_reader, options);
    }

    /// <summary>
    /// Returns Name, so calling ToString can trigger the first snapshot load or a live SMO read.
    /// </summary>
    public override string ToString() => this.Name;

    /// <summary>
    /// Writes this index as one element of attributes, then its script and child objects. Each
    /// child is written after the element is closed and receives this.UniqId as its parent id.
    /// </summary>
    public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
    {
      // When system objects are excluded, nothing is written for a system index: no element, no
      // script and none of its child collections. Reading IsSystemObject here can itself trigger
      // the snapshot load.
      if (options.IgnoreSystemObject && this.IsSystemObject)
        return;
      // All attribute writes must come between WriteStartElement and WriteEndElement. XmlWriter
      // cannot add attributes to an element once content has followed it.
      this.WriteStartElement(w, parentId);
      // Each value is read through GetValueSafe with a lambda, so the getter runs inside that
      // helper rather than before the call. The attribute names here must stay identical to the
      // names InternalLoad passes to GetPropertyCached, or reloading will not find them.
      XmlSerializationHelper.WriteAttributeString(w, "BoundingBoxXMax", this.GetValueSafe<double>(() => this.BoundingBoxXMax));
      XmlSerializationHelper.WriteAttributeString(w, "BoundingBoxXMin", this.GetValueSafe<double>(() => this.BoundingBoxXMin));
      XmlSerializationHelper.WriteAttributeString(w, "BoundingBoxYMax", this.GetValueSafe<double>(() => this.BoundingBoxYMax));
      XmlSerializationHelper.WriteAttributeString(w, "BoundingBoxYMin", this.GetValueSafe<double>(() => this.BoundingBoxYMin));
      XmlSerializationHelper.WriteAttributeString(w, "BucketCount", this.GetValueSafe<int>(() => this.BucketCount));
      XmlSerializationHelper.WriteAttributeString(w, "CellsPerObject", this.GetValueSafe<int>(() => this.CellsPerObject));
      XmlSerializationHelper.WriteAttributeString(w, "DisallowPageLocks", this.GetValueSafe<bool>(() => this.DisallowPageLocks));
      XmlSerializationHelper.WriteAttributeString(w, "DisallowRowLocks", this.GetValueSafe<bool>(() => this.DisallowRowLocks));
      XmlSerializationHelper.WriteAttributeString(w, "FileGroup", this.GetValueSafe<string>(() => this.FileGroup));
      XmlSerializationHelper.WriteAttributeString(w, "FileStreamFileGroup", this.GetValueSafe<string>(() => this.FileStreamFileGroup));
      XmlSerializationHelper.WriteAttributeString(w, "FileStreamPartitionScheme", this.GetValueSafe<string>(() => this.FileStreamPartitionScheme));
      XmlSerializationHelper.WriteAttributeString(w, "FillFactor", this.GetValueSafe<byte>(() => this.FillFactor));
      XmlSerializationHelper.WriteAttributeString(w, "FilterDefinition", this.GetValueSafe<string>(() => this.FilterDefinition));
      XmlSerializationHelper.WriteAttributeString(w, "HasCompressedPartitions", this.GetValueSafe<bool>(() => this.HasCompressedPartitions));
      XmlSerializationHelper.WriteAttributeString(w, "HasFilter", this.GetValueSafe<bool>(() => this.HasFilter));
      // ID uses nameof(ID), which yields the same text "ID" that the other lines spell out as
      // literals.
      XmlSerializationHelper.WriteAttributeString(w, nameof (ID), this.GetValueSafe<int>(() => this.ID));
      XmlSerializationHelper.WriteAttributeString(w, "IgnoreDuplicateKeys", this.GetValueSafe<bool>(() => this.IgnoreDuplicateKeys));
      XmlSerializationHelper.WriteAttributeString(w, "IndexedXmlPathName", this.GetValueSafe<string>(() => this.IndexedXmlPathName));
      XmlSerializationHelper.WriteAttributeString(w, "IndexKeyType", this.GetValueSafe<Microsoft.SqlServer.Management.Smo.IndexKeyType>(() => this.IndexKeyType));
      XmlSerializationHelper.WriteAttributeString(w, "IndexType", this.GetValueSafe<Microsoft.SqlServer.Management.Smo.IndexType>(() => this.IndexType));
      XmlSerializationHelper.WriteAttributeString(w, "IsClustered", this.GetValueSafe<bool>(() => this.IsClustered));
      XmlSerializationHelper.WriteAttributeString(w, "IsDisabled", this.GetValueSafe<bool>(() => this.IsDisabled));
      XmlSerializationHelper.WriteAttributeString(w, "IsFileTableDefined", this.GetValueSafe<bool>(() => this.IsFileTableDefined));
      XmlSerializationHelper.WriteAttributeString(w, "IsFullTextKey", this.GetValueSafe<bool>(() => this.IsFullTextKey));
      XmlSerializationHelper.WriteAttributeString(w, "IsMemoryOptimized", this.GetValueSafe<bool>(() => this.IsMemoryOptimized));
      XmlSerializationHelper.WriteAttributeString(w, "IsPartitioned", this.GetValueSafe<bool>(() => this.IsPartitioned));
      XmlSerializationHelper.WriteAttributeString(w, "IsSpatialIndex", this.GetValueSafe<bool>(() => this.IsSpatialIndex));
      XmlSerializationHelper.WriteAttributeString(w, "IsSystemObject", this.GetValueSafe<bool>(() => this.IsSystemObject));
      XmlSerializationHelper.WriteAttributeString(w, "IsUnique", this.GetValueSafe<bool>(() => this.IsUnique));
      XmlSerializationHelper.WriteAttributeString(w, "IsXmlIndex", this.GetValueSafe<bool>(() => this.IsXmlIndex));
      XmlSerializationHelper.WriteAttributeString(w, "Level1Grid", this.GetValueSafe<SpatialGeoLevelSize>(() => this.Level1Grid));
      XmlSerializationHelper.WriteAttributeString(w, "Level2Grid", this.GetValueSafe<SpatialGeoLevelSize>(() => this.Level2Grid));
      XmlSerializationHelper.WriteAttributeString(w, "Level3Grid", this.GetValueSafe<SpatialGeoLevelSize>(() => this.Level3Grid));
      XmlSerializationHelper.WriteAttributeString(w, "Level4Grid", this.GetValueSafe<SpatialGeoLevelSize>(() => this.Level4Grid));
      XmlSerializationHelper.WriteAttributeString(w, "NoAutomaticRecomputation", this.GetValueSafe<bool>(() => this.NoAutomaticRecomputation));
      XmlSerializationHelper.WriteAttributeString(w, "PadIndex", this.GetValueSafe<bool>(() => this.PadIndex));
      XmlSerializationHelper.WriteAttributeString(w, "ParentXmlIndex", this.GetValueSafe<string>(() => this.ParentXmlIndex));
      XmlSerializationHelper.WriteAttributeString(w, "PartitionScheme", this.GetValueSafe<string>(() => this.PartitionScheme));
      XmlSerializationHelper.WriteAttributeString(w, "SecondaryXmlIndexType", this.GetValueSafe<Microsoft.SqlServer.Management.Smo.SecondaryXmlIndexType>(() => this.SecondaryXmlIndexType));
      XmlSerializationHelper.WriteAttributeString(w, "SpaceUsed", this.GetValueSafe<double>(() => this.SpaceUsed));
      XmlSerializationHelper.WriteAttributeString(w, "SpatialIndexType", this.GetValueSafe<Microsoft.SqlServer.Management.Smo.SpatialIndexType>(() => this.SpatialIndexType));
      // Name is written near the end and not first. The order of attributes here has no
      // counterpart in the getters, which look values up by name.
      XmlSerializationHelper.WriteAttributeString(w, "Name", this.GetValueSafe<string>(() => this.Name));
      XmlSerializationHelper.WriteAttributeString(w, "IsSystemNamed", this.GetValueSafe<bool>(() => this.IsSystemNamed));
      XmlSerializationHelper.WriteAttributeString(w, "CompressionDelay", this.GetValueSafe<int>(() => this.CompressionDelay));
      XmlSerializationHelper.WriteAttributeString(w, "SortInTempdb", this.GetValueSafe<bool>(() => this.SortInTempdb));
      XmlSerializationHelper.WriteAttributeString(w, "OnlineIndexOperation", this.GetValueSafe<bool>(() => this.OnlineIndexOperation));
      XmlSerializationHelper.WriteAttributeString(w, "LowPriorityMaxDuration", this.GetValueSafe<int>(() => this.LowPriorityMaxDuration));
      XmlSerializationHelper.WriteAttributeString(w, "LowPriorityAbortAfterWait", this.GetValueSafe<AbortAfterWait>(() => this.LowPriorityAbortAfterWait));
      XmlSerializationHelper.WriteAttributeString(w, "MaximumDegreeOfParallelism", this.GetValueSafe<int>(() => this.MaximumDegreeOfParallelism));
      XmlSerializationHelper.WriteAttributeString(w, "CompactLargeObjects", this.GetValueSafe<bool>(() => this.CompactLargeObjects));
      XmlSerializationHelper.WriteAttributeString(w, "CompressAllRowGroups", this.GetValueSafe<bool>(() => this.CompressAllRowGroups));
      XmlSerializationHelper.WriteAttributeString(w, "IsIndexOnTable", this.GetValueSafe<bool>(() => this.IsIndexOnTable));
      XmlSerializationHelper.WriteAttributeString(w, "IsIndexOnComputed", this.GetValueSafe<bool>(() => this.IsIndexOnComputed));
      // In live mode, Size makes the database round trip described on the Size getter, so
      // exporting each index issues one extra query.
      XmlSerializationHelper.WriteAttributeString(w, "Size", this.GetValueSafe<int>(() => this.Size));
      // State and UserData are not declared in this file. They are written and later read under
      // these names in the same way as the index's own properties.
      XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe<SQLState>(() => this.State));
      XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe<object>(() => this.UserData));
      // After the element is closed, only separate elements follow. None of the calls below can
      // add attributes to this index element.
      this.WriteEndElement(w);
      // The generated script lines are stored under the tag AxScript and keyed by this index's
      // UniqId.
      if (options.IncludeScript)
        XmlSerializationHelper.ToXmlStringCollection(w, this.Script(), "AxScript", this.UniqId);
      // Urn, ExtendedProperties and Properties are written whenever they are non-null. Unlike the
      // collections in between, they have no IgnoreObjectType switch.
      this.Urn?.ToXml(w, this.UniqId, options);
      // Each of these child collections can be left out through its SnapObjectType entry in
      // IgnoreObjectType. A collection left out here will be missing from the snapshot, so
      // reloading it gives only the empty wrapper that InternalLoad's factory creates.
      if (!options.IgnoreObjectType[SnapObjectType.INDEXEDCOLUMN])
        this.IndexedColumns?.ToXml(w, this.UniqId, options);
      if (!options.IgnoreObjectType[SnapObjectType.INDEXEDXMLPATH])
        this.IndexedXmlPaths?.ToXml(w, this.UniqId, options);
      if (!options.IgnoreObjectType[SnapObjectType.INDEXEDXMLPATHNAMESPACE])
        this.IndexedXmlPathNamespaces?.ToXml(w, this.UniqId, options);
      // Extended properties are exported unconditionally. Their position in this sequence carries
      // no meaning for the loader, which reads each child by its name.
      this.ExtendedProperties?.ToXml(w, this.UniqId, options);
      if (!options.IgnoreObjectType[SnapObjectType.PARTITIONSCHEMEPARAMETER])
        this.PartitionSchemeParameters?.ToXml(w, this.UniqId, options);
      if (!options.IgnoreObjectType[SnapObjectType.PHYSICALPARTITION])
        this.PhysicalPartitions?.ToXml(w, this.UniqId, options);
      // Properties comes last. InternalLoad caches it with a factory that passes this wrapper and
      // a null SMO collection.
      this.Properties?.ToXml(w, this.UniqId, options);
    }

    /// <summary>
    /// Returns false only when no reader is given, which is what sends the getters to their live
    /// SMO branch. With a reader, the first call copies every known attribute and child collection
    /// into the cache, and every later call returns true at once.
    /// </summary>
    protected override bool InternalLoad(SnapReader reader, SnapOptions options)
    {
      // A null reader is the only case that returns false. Callers treat false as "read from SMO",
      // not as an error.
      if (reader == null)
        return false;
      // m_loaded is set by this method and never cleared by it. A second FromXml with a different
      // reader therefore does not run this bulk read again.
      if (!this.m_loaded)
      {
        // The flag is set before any value is read. A read that calls back into a getter will not
        // start the bulk load a second time, and an exception part-way through will not cause a
        // retry either.
        this.m_loaded = true;
        // UniqId is read first and assigned to the object, since ToXml and the child collections
        // use it as the parent id. Its last argument is false, while every property read below
        // passes true.
        this.UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
        // The return values of these reads are discarded; each call is made only to fill the cache
        // that the getters later read. A property missing from this list would still reach
        // GetPropertyCached from its getter, but outside this single load pass.
        XmlSerializationHelper.GetPropertyCached<double>(reader, this, options, "BoundingBoxXMax", true);
        XmlSerializationHelper.GetPropertyCached<double>(reader, this, options, "BoundingBoxXMin", true);
        XmlSerializationHelper.GetPropertyCached<double>(reader, this, options, "BoundingBoxYMax", true);
        XmlSerializationHelper.GetPropertyCached<double>(reader, this, options, "BoundingBoxYMin", true);
        XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "BucketCount", true);
        XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "CellsPerObject", true);
        XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "DisallowPageLocks", true);
        XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "DisallowRowLocks", true);
        XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "FileGroup", true);
        XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "FileStreamFileGroup", true);
        XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "FileStreamPartitionScheme", true);
        XmlSerializationHelper.GetPropertyCached<byte>(reader, this, options, "FillFactor", true);
        XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "FilterDefinition", true);
        XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "HasCompressedPartitions", true);
        XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "HasFilter", true);
        XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, nameof (ID), true);
        XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IgnoreDuplicateKeys", true);
        XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "IndexedXmlPathName", true);
        XmlSerializationHelper.GetPropertyCached<Microsoft.SqlServer.Management.Smo.IndexKeyType>(reader, this, options, "IndexKeyType", true);
        XmlSerializationHelper.GetPropertyCached<Microsoft.SqlServer.Management.Smo.IndexType>(reader, this, options, "IndexType", true);
        XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsClustered", true);
        XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsDisabled", true);
        XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsFileTableDefined", true);
        XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsFullTextKey", true);
        XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsMemoryOptimized", true);
        XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsPartitioned", true);
        XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsSpatialIndex", true);
        XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsSystemObject", true);
        XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsUnique", true);
        XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsXmlIndex", true);
        XmlSerializationHelper.GetPropertyCached<SpatialGeoLevelSize>(reader, this, options, "Level1Grid", true);
        XmlSerializationHelper.GetPropertyCached<SpatialGeoLevelSize>(reader, this, options, "Level2Grid", true);
        XmlSerializationHelper.GetPropertyCached<SpatialGeoLevelSize>(reader, this, options, "Level3Grid", true);
        XmlSerializationHelper.GetPropertyCached<SpatialGeoLevelSize>(reader, this, options, "Level4Grid", true);
        XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "NoAutomaticRecomputation", true);
        XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "PadIndex", true);
        XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "ParentXmlIndex", true);
        XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "PartitionScheme", true);
        XmlSerializationHelper.GetPropertyCached<Microsoft.SqlServer.Management.Smo.SecondaryXmlIndexType>(reader, this, options, "SecondaryXmlIndexType", true);
        XmlSerializationHelper.GetPropertyCached<double>(reader, this, options, "SpaceUsed", true);
        XmlSerializationHelper.GetPropertyCached<Microsoft.SqlServer.Management.Smo.SpatialIndexType>(reader, this, options, "SpatialIndexType", true);
        XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
        XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsSystemNamed", true);
        XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "CompressionDelay", true);
        XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "SortInTempdb", true);
        XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "OnlineIndexOperation", true);
        XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "LowPriorityMaxDuration", true);
        XmlSerializationHelper.GetPropertyCached<AbortAfterWait>(reader, this, options, "LowPriorityAbortAfterWait", true);
        XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "MaximumDegreeOfParallelism", true);
        XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "CompactLargeObjects", true);
        XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "CompressAllRowGroups", true);
        XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsIndexOnTable", true);
        XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsIndexOnComputed", true);
        // Size is cached like any other attribute. In snapshot mode, the getter never runs the
        // sysindexes query.
        XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "Size", true);
        XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
        // UserData is read as object, so no particular type is enforced on it here.
        XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
        // Urn gets a null factory, unlike the collections below. What happens when the snapshot
        // has no Urn entry depends on GetPropertyObjectCached.
        XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
        // Each collection factory builds a wrapper with a null SMO collection and this index as
        // parent. It gives GetPropertyObjectCached a container to fill from the snapshot. It is
        // also what the collection getters rely on when they later call with a null factory.
        XmlSerializationHelper.GetPropertyObjectCached<IndexedColumnCollection>(reader, this, options, "IndexedColumns", () => new IndexedColumnCollection((Microsoft.SqlServer.Management.Smo.IndexedColumnCollection) null, this));
        XmlSerializationHelper.GetPropertyObjectCached<IndexedXmlPathCollection>(reader, this, options, "IndexedXmlPaths", () => new IndexedXmlPathCollection((Microsoft.SqlServer.Management.Smo.IndexedXmlPathCollection) null, this));
        XmlSerializationHelper.GetPropertyObjectCached<IndexedXmlPathNamespaceCollection>(reader, this, options, "IndexedXmlPathNamespaces", () => new IndexedXmlPathNamespaceCollection((Microsoft.SqlServer.Management.Smo.IndexedXmlPathNamespaceCollection) null, this));
        XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(reader, this, options, "ExtendedProperties", () => new ExtendedPropertyCollection((Microsoft.SqlServer.Management.Smo.ExtendedPropertyCollection) null, this));
        XmlSerializationHelper.GetPropertyObjectCached<PartitionSchemeParameterCollection>(reader, this, options, "PartitionSchemeParameters", () => new PartitionSchemeParameterCollection((Microsoft.SqlServer.Management.Smo.PartitionSchemeParameterCollection) null, this));
        XmlSerializationHelper.GetPropertyObjectCached<PhysicalPartitionCollection>(reader, this, options, "PhysicalPartitions", () => new PhysicalPartitionCollection((Microsoft.SqlServer.Management.Smo.PhysicalPartitionCollection) null, this));
        // SqlPropertyCollection takes its arguments in the opposite order to the other
        // collections: the parent first, then the null SMO collection.
        XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, (Microsoft.SqlServer.Management.Smo.SqlPropertyCollection) null));
      }
      // True is returned whether or not this call did the loading, because a non-null reader alone
      // decides snapshot mode.
      return true;
    }
  }
}
