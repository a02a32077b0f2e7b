/*
 * Represents a full-text index on a table or view, and turns its named references (unique key
 * index, filegroup, catalog, stoplist, search property list) into ids during ResolveLinks. Columns
 * are collected beforehand. When generating, each distinct column name is stamped with the owner
 * id and added to the store, after which FulltextIndexColumn resolves its own column ids. Missing
 * catalog, stoplist or property list references are recorded as dependent objects so callers can
 * see what the index waits on. SaveData writes both the resolved ids and the original names into
 * one row.
 */
namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	using SelsaRen.Common.Scripting;
	using SelsaRen.Common.ScriptMetadata.Internal;
	using SelsaRen.Common.ScriptMetadata.Internal.Enums;
	using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;
	using ObjectName = SelsaRen.Common.ScriptMetadata.Internal.ObjectName;
	using System;
	using System.Collections.Generic;


	internal class FulltextIndex : DataObject, ISubObject, ITableViewChild, IParentedNameObject
	{
		#region Private fields

		private int m_fulltextCatalogId;
		private ObjectName m_tableName;
		private int m_uniqueIndexId;
		private string m_fullTextCatalogName = string.Empty;
		private string m_changeTrackingState = "O";
		private string m_crawlType = "F";
		private string m_fileGroupName = string.Empty;
		/// <summary>
		/// -1 means no search property list; ResolveLinks resets it to -1 whenever no name is set.
		/// </summary>
		private int m_searchPropertyListId = -1;
		private string m_searchPropertyListName = string.Empty;
		private string m_stopListName = string.Empty;
		private string m_uniqueIndexName = string.Empty;

		#endregion Private fields

		#region Constructors

		public FulltextIndex(DataObjectsStore dataObjectsStore) : base(dataObjectsStore, SqlTypes.FulltextIndex)
		{
			this.Name = string.Empty;
		}

		#endregion Constructors

		#region Internal properties

		internal string ChangeTrackingState
		{
			set => this.m_changeTrackingState = value;
		}

		internal List<FulltextIndexColumn> Columns { get; } = new List<FulltextIndexColumn>();

		internal int FilegroupId { get; set; }

		internal string FileGroupName
		{
			set => this.m_fileGroupName = this.ProcessStringField(SqlTypes.FileGroup, this.m_fileGroupName, value);
		}

		internal string FullTextCatalogName
		{
			set => this.m_fullTextCatalogName = this.ProcessStringField(SqlTypes.FulltextCatalog, this.m_fullTextCatalogName, value);
		}

		internal bool IsEnabled { get; set; } = true;

		internal string SearchPropertyListName
		{
			get => this.m_searchPropertyListName;
			set => this.m_searchPropertyListName = this.ProcessStringField(SqlTypes.SearchPropertyList, this.m_searchPropertyListName, value);
		}

		internal int StoplistId { get; set; }

		internal string StopListName
		{
			set => this.m_stopListName = this.ProcessStringField(SqlTypes.FulltextStopList, this.m_stopListName, value);
		}

		internal ObjectName TableName
		{
			get => this.m_tableName;
			// Accepts either a table or a view as the owner.
			set => this.m_tableName = this.ProcessObjectNameField(SqlTypes.Table | SqlTypes.View, this.m_tableName, value);
		}

		internal string UniqueIndexName
		{
			set => this.m_uniqueIndexName = this.ProcessStringField(SqlTypes.Index, this.m_uniqueIndexName, value);
		}

		#endregion Internal properties

		#region IParentedNameObject Members

		/// <summary>
		/// Fills an empty schema with the store's default schema, so a bare name such as Orders is
		/// qualified with DefaultSchemaName.
		/// </summary>
		public ObjectName ParentName
		{
			get => this.Table;
			set
			{
				this.Table = value;
				if ((this.Table != null) && string.IsNullOrEmpty(this.Table.SchemaName))
				{
					this.Table.SchemaName = this.DataObjectsStore.DefaultSchemaName;
				}
			}
		}

		/// <summary>
		/// Id of the owning table or view; TableId reads and writes the same value, and 0 means the
		/// owner is not resolved.
		/// </summary>
		public int ParentId { get; private set; }

		#endregion IParentedNameObject Members

		#region ITableViewChild Members

		public bool HasOnlyTable => false;

		public ObjectName Table
		{
			get => this.TableName;
			set => this.TableName = value;
		}

		public int TableId
		{
			get => this.ParentId;
			set => this.ParentId = value;
		}

		#endregion ITableViewChild Members

		#region Public methods

		/// <summary>
		/// Matches names with the metadata source's string comparison and returns every match, so a
		/// name listed twice yields two entries; an empty list means no match.
		/// </summary>
		public List<FulltextIndexColumn> GetColoumnsByName(string name)
		{
			List<FulltextIndexColumn> columns = new List<FulltextIndexColumn>();
			foreach (FulltextIndexColumn column in this.Columns)
			{
				if (this.DataObjectsStore.MetadataSource.EqualsString(column.ColumnName, name))
				{
					columns.Add(column);
				}
			}
			return columns;
		}

		#endregion Public methods

		#region Internal methods

		internal override bool ResolveLinks(bool generate, List<DependentObject> dependentObjects)
		{
			bool isValid = base.ResolveLinks(generate, dependentObjects);
			// An index with no columns is still resolved, but it is saved as disabled.
			if (this.Columns.Count == 0)
			{
				this.IsEnabled = false;
			}
			// Column and key index work needs a resolved owner, and happens only when generating.
			if ((this.ParentId != 0) && generate)
			{
				if (!string.IsNullOrEmpty(this.m_uniqueIndexName))
				{
					// The key index is searched among the owner's indexes by name; only an
					// IndexConstraint counts as found.
					if (this.DataObjectsStore.FindSubObject(SqlTypes.Index, this.ParentId, this.m_uniqueIndexName) is IndexConstraint constraint)
					{
						this.m_uniqueIndexId = constraint.IndexId;
					}
					else
					{
						this.DataObjectsStore.SaveError($"{this.ObjectClass} {this} ignored. Index {this.m_uniqueIndexName} not found.");
						isValid = false;
					}
				}
				List<string> columns = new List<string>();
				foreach (FulltextIndexColumn column in this.Columns)
				{
					// List.IndexOf uses the default string equality, so only exact duplicate names
					// are dropped; the first column with a name wins, and later ones never reach
					// the store.
					if (columns.IndexOf(column.ColumnName) < 0)
					{
						column.ParentId = this.ParentId;
						this.DataObjectsStore.AddDataObject(column);
						columns.Add(column.ColumnName);
					}
				}
			}
			// A named filegroup missing from the store is created through AddFileGroup; without a
			// name, the store's default filegroup is used if there is one. Unlike the lookups
			// below, a failure here records no dependent object.
			if (!string.IsNullOrEmpty(this.m_fileGroupName))
			{
				DataObject dataObject = this.DataObjectsStore.FindObject(SqlTypes.FileGroup, this.m_fileGroupName);
				if (dataObject == null)
				{
					dataObject = this.DataObjectsStore.AddFileGroup(this.m_fileGroupName, false);
				}
				if (dataObject != null)
				{
					this.FilegroupId = dataObject.Id;
				}
				else
				{
					if (generate)
					{
						this.DataObjectsStore.SaveError($"{this.ObjectClass} {this} ignored. Data space [{this.m_fileGroupName}] not found.");
					}
					isValid = false;
				}
			}
			else
			{
				DataObject defaultFilegroup = this.DataObjectsStore.GetDefaultFilegroup();
				if (defaultFilegroup != null)
				{
					this.FilegroupId = defaultFilegroup.Id;
				}
			}
			if (!string.IsNullOrEmpty(this.m_fullTextCatalogName))
			{
				// Catalogs are looked up with a null schema. A missing catalog is only logged when
				// generating, but in both modes the dependency is recorded and the index is marked
				// invalid.
				DataObject catalog = this.DataObjectsStore.FindObject(SqlTypes.FulltextCatalog, null, this.m_fullTextCatalogName);
				if (catalog != null)
				{
					this.m_fulltextCatalogId = catalog.Id;
				}
				else
				{
					if (generate)
					{
						this.DataObjectsStore.SaveError($"{this.ObjectClass} {this} ignored. Required object {SqlTypes.FulltextCatalog} [{this.m_fullTextCatalogName}] not found.");
					}
					AddDependentObject(dependentObjects, SqlObjClass.FulltextCatalog, this.m_fullTextCatalogName);
					isValid = false;
				}
			}
			else
			{
				// With no catalog name the store's default catalog is used; if there is none, the
				// id keeps its current value.
				DataObject defaultFullTextCatalog = this.DataObjectsStore.GetDefaultFullTextCatalog();
				if (defaultFullTextCatalog != null)
				{
					this.m_fulltextCatalogId = defaultFullTextCatalog.Id;
				}
			}
			// Follows the catalog pattern: a missing stoplist is logged only when generating but
			// is always recorded as a dependency. With no name, StoplistId keeps whatever value it
			// already had.
			if (!string.IsNullOrEmpty(this.m_stopListName))
			{
				DataObject stopList = this.DataObjectsStore.FindObject(SqlTypes.FulltextStopList, null, this.m_stopListName);
				if (stopList != null)
				{
					this.StoplistId = stopList.Id;
				}
				else
				{
					if (generate)
					{
						this.DataObjectsStore.SaveError($"{this.ObjectClass} {this} ignored. Required object {SqlTypes.FulltextStopList} [{this.m_stopListName}] not found.");
					}
					AddDependentObject(dependentObjects, SqlObjClass.FulltextStopList, this.m_stopListName);
					isValid = false;
				}
			}
			if (!string.IsNullOrEmpty(this.m_searchPropertyListName))
			{
				DataObject propertyList = this.DataObjectsStore.FindObject(SqlTypes.SearchPropertyList, null, this.m_searchPropertyListName);
				if (propertyList != null)
				{
					this.m_searchPropertyListId = propertyList.Id;
				}
				else
				{
					if (generate)
					{
						this.DataObjectsStore.SaveError($"{this.ObjectClass} {this} ignored. Required object {SqlTypes.SearchPropertyList} [{this.m_searchPropertyListName}] not found.");
					}
					AddDependentObject(dependentObjects, SqlObjClass.SearchPropertyList, this.m_searchPropertyListName);
					isValid = false;
				}
			}
			else
			{
				// Without a name the id is set back to -1, even if an earlier pass had resolved
				// one.
				this.m_searchPropertyListId = -1;
			}
			return isValid;
		}

		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			if (saveDataEnum != SaveDataEnum.fullTextIndexes)
			{
				return false;
			}
			// The row starts with the resolved ids and flags and ends with the four names as
			// given, so both forms are stored.
			values[0] = this.ParentId;
			values[1] = this.m_uniqueIndexId;
			values[2] = this.m_fulltextCatalogId;
			values[3] = this.IsEnabled;
			values[4] = this.m_changeTrackingState;
			values[5] = this.m_crawlType;
			values[6] = this.FilegroupId;
			values[7] = this.StoplistId;
			values[8] = this.m_searchPropertyListId;
			values[9] = this.m_fullTextCatalogName;
			values[10] = this.m_fileGroupName;
			values[11] = this.m_stopListName;
			values[12] = this.SearchPropertyListName ?? string.Empty;
			return true;
		}

		#endregion Internal methods
	}
}
