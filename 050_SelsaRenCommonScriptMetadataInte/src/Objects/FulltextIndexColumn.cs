/*
 * Represents one column of a full-text index. It carries the column and the optional type column
 * by name until ResolveLinks turns them into column ids within the table given by ParentId.
 * FulltextIndex.ResolveLinks sets ParentId before it adds the column to the store, so the lookups
 * here search that table.
 */
namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	using SelsaRen.Common.ScriptMetadata.Internal.Enums;
	using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;
	using System.Collections.Generic;


	internal class FulltextIndexColumn : DataObject, ISubObject, IColumn
	{
		private int object_id;
		private int column_id;
		private int type_column_id;
		/// <summary>
		/// -1 means no language was given; ResolveLinks replaces it with the store's default
		/// full-text language.
		/// </summary>
		private int language_id = -1;
		private bool statistical_semantics;
		/// <summary>
		/// A null name skips its lookup, and the id keeps whatever was assigned.
		/// </summary>
		string columnName = null;
		string typeColumnName = null;

		public FulltextIndexColumn(DataObjectsStore dataObjectsStore) : base(dataObjectsStore, SqlTypes.FulltextIndexColumn)
		{
			this.Name = string.Empty;
		}

		#region IColumn Members

		public int ColumnId
		{
			get => this.column_id;
			set => this.column_id = value;
		}
		public int TypeColumnId
		{
			get => this.type_column_id;
			set => this.type_column_id = value;
		}
		public int LanguageId
		{
			get => this.language_id;
			set => this.language_id = value;
		}
		public bool StatisticalSemantics
		{
			get => this.statistical_semantics;
			set => this.statistical_semantics = value;
		}

		internal string ColumnName
		{
			get => this.columnName;
			set => this.columnName = value;
		}

		internal string TypeColumnName
		{
			get => this.typeColumnName;
			set => this.typeColumnName = value;
		}

		#endregion IColumn Members

		#region ISubObject Members

		public int ParentId
		{
			get => this.object_id;
			set => this.object_id = value;
		}

		#endregion ISubObject Members

		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			if (saveDataEnum != SaveDataEnum.fullTextIndexesColumns)
			{
				return false;
			}
			// Row: table id, column id, type column id, language id, statistical semantics flag.
			values[0] = this.object_id;
			values[1] = this.column_id;
			values[2] = this.type_column_id;
			values[3] = this.language_id;
			values[4] = this.statistical_semantics;
			return true;
		}

		internal override bool ResolveLinks(bool generate, List<DependentObject> dependentObjects)
		{
			bool isValid = base.ResolveLinks(generate, dependentObjects);
			// Outside generate mode, the names and the language are left unresolved.
			if (!generate)
			{
				return isValid;
			}
			if (this.columnName != null)
			{
				// Looks the name up among the table's columns; a miss logs an error and marks the
				// column invalid, but leaves the id unchanged.
				DataObject column = this.DataObjectsStore.FindSubObject(SqlTypes.TableColumn, this.object_id, this.columnName);
				if (column != null)
				{
					this.column_id = column.Id;
				}
				else
				{
					if (generate)
					{
						this.DataObjectsStore.SaveError($"Ignored index column of index {this}. Table column {this.columnName} of table with id = {this.object_id} not found.");
					}
					isValid = false;
				}
			}
			if (this.typeColumnName != null)
			{
				DataObject typeColumn = this.DataObjectsStore.FindSubObject(SqlTypes.TableColumn, this.object_id, this.typeColumnName);
				if (typeColumn != null)
				{
					this.type_column_id = typeColumn.Id;
				}
				else
				{
					if (generate)
					{
						this.DataObjectsStore.SaveError($"Ignored index column of index {this}. Table column {this.typeColumnName} of table with id = {this.object_id} not found.");
					}
					isValid = false;
				}
			}
			// Runs after the name lookups whatever their outcome, so even an invalid column gets a
			// language id.
			if (this.language_id == -1)
			{
				this.language_id = this.DataObjectsStore.GetDefaultFullTextLanguageId();
			}
			return isValid;
		}
	}
}
