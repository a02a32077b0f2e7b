/*
 * Exposes one table or view index as a read-only rule object drawn from two sources. The scripting
 * layer's SqlIndexedConstraint, given at construction, answers identity, filegroup, fill factor,
 * clustering and scripting. The SMO Index is looked up by name on first use and answers most other
 * properties. Properties that need a newer server first check the version flags of the object
 * three Parent levels up, and return a fixed default on older servers instead of reading SMO.
 * Column, extended-property and partition-parameter collections are built on first access and then
 * cached.
 */
using System;
using Microsoft.SqlServer.Management.Smo;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Enforce.SqlServer
{
	public sealed class Index : DatabaseSubObject, SelsaRen.Enforce.SqlMetaData.IScriptable
	{
		/// <summary>
		/// Cached SMO counterpart; stays null until SmoIndex resolves it.
		/// </summary>
		private Microsoft.SqlServer.Management.Smo.Index smoIndex = null;
		/// <summary>
		/// The constraint goes to the base class and is also kept in ScripterConstraint; Parent
		/// must be a Table or View for SmoIndex to resolve.
		/// </summary>
		internal Index (SqlIndexedConstraint sic, TableViewBase parent) :
			base (parent.Database, sic)
		{
			ScripterConstraint = sic;
			Parent = parent;
		}

		public double BoundingBoxXMax
		{
			get
			{
				// Spatial bounding-box values are read only from SQL Server 2008 on; older servers
				// get 0 and the SMO index is never loaded for them.
				return Parent.Parent.Parent.IsSql2008OrGreater ? SmoIndex.BoundingBoxXMax : 0;
			}
		}
		public double BoundingBoxXMin
		{
			get
			{
				return Parent.Parent.Parent.IsSql2008OrGreater ? SmoIndex.BoundingBoxXMin : 0;
			}
		}
		public double BoundingBoxYMax
		{
			get
			{
				return Parent.Parent.Parent.IsSql2008OrGreater ? SmoIndex.BoundingBoxYMax : 0;
			}
		}
		public double BoundingBoxYMin
		{
			get
			{
				return Parent.Parent.Parent.IsSql2008OrGreater ? SmoIndex.BoundingBoxYMin : 0;
			}
		}
		public int CellsPerObject
		{
			get
			{
				// Pre-2008 servers get -1 here, not the 0 used by the bounding-box properties.
				return Parent.Parent.Parent.IsSql2008OrGreater ? SmoIndex.CellsPerObject : -1;
			}
		}
		public bool CompactLargeObjects
		{
			get
			{
				// The && returns false before SmoIndex is evaluated, so pre-2005 servers never
				// trigger the SMO lookup.
				return Parent.Parent.Parent.IsSql2005OrGreater && SmoIndex.CompactLargeObjects;
			}
		}
		public bool DisallowPageLocks
		{
			get
			{
				// Inverts the scripter's AllowPageLocks flag; ScripterConstraint must implement
				// ISql2005IndexedConstraint, otherwise the cast throws InvalidCastException.
				return !((ISql2005IndexedConstraint) ScripterConstraint).AllowPageLocks;
			}
		}
		public bool DisallowRowLocks
		{
			get
			{
				// Same inversion and cast requirement as DisallowPageLocks, applied to row locks.
				return !((ISql2005IndexedConstraint) ScripterConstraint).AllowRowLocks;
			}
		}


		private ExtendedPropertyCollection extendedProperties = null;
		public ExtendedPropertyCollection ExtendedProperties
		{
			get
			{
				// Created once on first read; "INDEX" is passed to ExtendedPropertyCollection
				// together with the constraint and this object.
				if (null == extendedProperties)
					extendedProperties = new ExtendedPropertyCollection (ScripterConstraint, this, "INDEX");
				return extendedProperties;
			}
		}

		public string FileGroup
		{
			get
			{
				// Read from the scripter constraint, so it needs neither the SMO lookup nor a
				// version check.
				return ScripterConstraint.FileGroupName;
			}
		}
		public string FilestreamGroup
		{
			get
			{
				return Parent.Parent.Parent.IsSql2008OrGreater ? SmoIndex.FileStreamFileGroup : string.Empty;
			}
		}
		public string FileStreamPartitionScheme
		{
			get
			{
				return Parent.Parent.Parent.IsSql2008OrGreater ? SmoIndex.FileStreamPartitionScheme : string.Empty;
			}
		}
		public int FillFactor
		{
			get
			{
				return (int)ScripterConstraint.FillFactor;
			}
		}
		public string FilterDefinition
		{
			get
			{
				return Parent.Parent.Parent.IsSql2008OrGreater ? SmoIndex.FilterDefinition : string.Empty;
			}
		}
		public bool HasCompressedPartitions
		{
			get
			{
				// On servers older than 2008 this is false without touching the SMO index.
				return Parent.Parent.Parent.IsSql2008OrGreater && SmoIndex.HasCompressedPartitions;
			}
		}
		public bool HasFilter
		{
			get
			{
				return Parent.Parent.Parent.IsSql2008OrGreater && SmoIndex.HasFilter;
			}
		}
		public int ID
		{
			get
			{
				return ScripterConstraint.Id;
			}
		}
		public bool IgnoreDuplicateKeys
		{
			get
			{
				// Not version-gated: it reads SMO directly, so it forces the SmoIndex lookup on
				// any server version.
				return SmoIndex.IgnoreDuplicateKeys;
			}
		}

		private IndexedColumnCollection indexedColumns = null;
		public IndexedColumnCollection IndexedColumns
		{
			get
			{
				// Built once; the collection fills itself from this index's scripter columns or,
				// when there are none, from its SMO columns.
				if (null == indexedColumns)
					indexedColumns = new IndexedColumnCollection (this);
				return indexedColumns;
			}
		}

		public IndexKeyType IndexKeyType
		{
			get
			{
				return (IndexKeyType)SmoIndex.IndexKeyType;
			}
		}
		public bool IsClustered
		{
			get
			{
				return ScripterConstraint.IsClustered;
			}
		}
		public bool IsDisabled
		{
			get
			{
				return ScripterConstraint.IsDisabled;
			}
		}
		public bool IsFullTextKey
		{
			get
			{
				return SmoIndex.IsFullTextKey;
			}
		}
		public bool IsIndexOnComputed
		{
			get
			{
				return SmoIndex.IsIndexOnComputed;
			}
		}
		public bool IsIndexOnTable
		{
			get
			{
				return SmoIndex.IsIndexOnTable;
			}
		}
		public bool IsPartitioned
		{
			get
			{
				return Parent.Parent.Parent.IsSql2005OrGreater && SmoIndex.IsPartitioned;
			}
		}
		public bool IsSpatial
		{
			get
			{
				return Parent.Parent.Parent.IsSql2008OrGreater && SmoIndex.IsSpatialIndex;
			}
		}
		public bool IsSystemNamed
		{
			get
			{
				return SmoIndex.IsSystemNamed;
			}
		}
		public bool IsSystemObject
		{
			get
			{
				return SmoIndex.IsSystemObject;
			}
		}
		public bool IsUnique
		{
			get
			{
				return ScripterConstraint.IsUnique;
			}
		}
		public bool IsXmlIndex
		{
			get
			{
				return Parent.Parent.Parent.IsSql2005OrGreater && SmoIndex.IsXmlIndex;
			}
		}
		public SpatialGeoLevelSize Level1Grid
		{
			get
			{
				// Each spatial grid level is cast from SMO's value to SpatialGeoLevelSize;
				// pre-2008 servers get SpatialGeoLevelSize.None.
				return Parent.Parent.Parent.IsSql2008OrGreater ? (SpatialGeoLevelSize)SmoIndex.Level1Grid : SpatialGeoLevelSize.None;
			}
		}
		public SpatialGeoLevelSize Level2Grid
		{
			get
			{
				return Parent.Parent.Parent.IsSql2008OrGreater ? (SpatialGeoLevelSize)SmoIndex.Level2Grid : SpatialGeoLevelSize.None;
			}
		}
		public SpatialGeoLevelSize Level3Grid
		{
			get
			{
				return Parent.Parent.Parent.IsSql2008OrGreater ? (SpatialGeoLevelSize)SmoIndex.Level3Grid : SpatialGeoLevelSize.None;
			}
		}
		public SpatialGeoLevelSize Level4Grid
		{
			get
			{
				return Parent.Parent.Parent.IsSql2008OrGreater ? (SpatialGeoLevelSize)SmoIndex.Level4Grid : SpatialGeoLevelSize.None;
			}
		}
		public int MaximumDegreeOfParallelism
		{
			get
			{
				return Parent.Parent.Parent.IsSql2005OrGreater ? SmoIndex.MaximumDegreeOfParallelism : 0;
			}
		}

		public bool NoAutomaticRecomputation
		{
			get
			{
				return SmoIndex.NoAutomaticRecomputation;
			}
		}
		public bool OnlineIndexOperation
		{
			get
			{
				return Parent.Parent.Parent.IsSql2005OrGreater && SmoIndex.OnlineIndexOperation;
			}
		}
		public bool PadIndex
		{
			get
			{
				return SmoIndex.PadIndex;
			}
		}

		public TableViewBase Parent
		{
			get;
		}
		/// <summary>
		/// Hands the owning table or view to the base class as the parent object it works with.
		/// </summary>
		protected override SelsaRen.Enforce.SqlMetaData.RuledObjectBase ParentSqlObject
		{
			get
			{
				return Parent;
			}
		}
		public string ParentXmlIndex
		{
			get
			{
				return Parent.Parent.Parent.IsSql2005OrGreater ? SmoIndex.ParentXmlIndex : string.Empty;
			}
		}
		public string PartitionScheme
		{
			get
			{
				return Parent.Parent.Parent.IsSql2005OrGreater ? SmoIndex.PartitionScheme : string.Empty;
			}
		}

		private PartitionSchemeParameterCollection partitionSchemeParameters = null;
		public PartitionSchemeParameterCollection PartitionSchemeParameters
		{
			get
			{
				if (null == partitionSchemeParameters)
					partitionSchemeParameters =
						new PartitionSchemeParameterCollection(this);
				return partitionSchemeParameters;
			}
		}
		
		/// <summary>
		/// Set once in the constructor; every scripter-backed property and Script read through it.
		/// </summary>
		internal SqlIndexedConstraint ScripterConstraint
		{
			get;
		}
		public SecondaryXmlIndexType SecondaryXmlIndexType
		{
			get
			{
				return Parent.Parent.Parent.IsSql2005OrGreater ? (SecondaryXmlIndexType)SmoIndex.SecondaryXmlIndexType : SecondaryXmlIndexType.None;
			}
		}
		internal Microsoft.SqlServer.Management.Smo.Index SmoIndex
		{
			get
			{
				// Resolved on first use by looking up this object's Name in the parent table's SMO
				// indexes, or else in the parent view's. If the parent is neither, smoIndex stays
				// null and the lookup is retried on each call. Callers that dereference the result
				// then get a NullReferenceException.
				if (null == smoIndex)
				{
					Table tbl = Parent as Table;
					if (null != tbl)
						smoIndex = tbl.SmoTable.Indexes[Name];
					else
					{
						View vw = Parent as View;
						if (null != vw)
							smoIndex = vw.SmoView.Indexes[Name];
					}
				}
				
				return smoIndex;
			}
		}
		public bool SortInTempdb
		{
			get
			{
				return SmoIndex.SortInTempdb;
			}
		}

		public double SpaceUsed
		{
			get
			{
				return SmoIndex.SpaceUsed;
			}
		}

		public SpatialIndexType SpatialIndexType
		{
			get
			{
				return Parent.Parent.Parent.IsSql2008OrGreater ? (SpatialIndexType)SmoIndex.SpatialIndexType : SpatialIndexType.None;
			}
		}

		public override SelsaRen.Enforce.SqlMetaData.SqlObjectTypeScope SqlObjectType
		{
			get
			{
				return SelsaRen.Enforce.SqlMetaData.SqlObjectTypeScope.Index;
			}
		}

		/// <summary>
		/// Delegates to the scripter's ScriptCreate, which hands back the T-SQL through an out
		/// parameter; no SMO access is involved.
		/// </summary>
		public string Script ()
		{
			string tSql;
			ScripterConstraint.ScriptCreate (out tSql);
			return tSql;
		}
	}
}
