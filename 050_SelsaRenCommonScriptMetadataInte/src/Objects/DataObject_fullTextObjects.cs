/*
 * Models full-text indexes, their columns, stoplists and stopwords as DataObject entries kept in a
 * shared DataObjectsStore. Parsers fill the name-based setters. ResolveLinks then turns each name
 * into a store id, records an error or a dependency when a name cannot be found, and sets
 * defaults. SaveData writes the resolved fields into a positional row for the requested
 * SaveDataEnum. FulltextIndex registers its FulltextIndexColumn children in the store during its
 * own ResolveLinks, setting their parent id to the table id first. A stoplist gathers cloned words
 * from its parent chain, first while parsing and again in post-processing, then drops duplicates
 * and registers every remaining word under its own id.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.ScriptMetadata.Internal.Constants;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Interfaces;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;
using SelsaRen.Common.ScriptMetadata.Properties;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
    internal class FulltextIndex : DataObject, ISubObject, ITableViewChild, IParentedNameObject
	{
		/// <summary>
		/// Id of the owning table or view. While it is zero, ResolveLinks skips the unique index
		/// lookup and does not register any columns.
		/// </summary>
		private int table_id;
		private int unique_index_id;
		private int fulltext_catalog_id;
		private bool is_enabled = true;
		/// <summary>
		/// Saved unchanged unless the ChangeTrackingState setter replaces it. crawl_type below has
		/// no setter in this class, so it is saved with its initial value.
		/// </summary>
		private string change_tracking_state = "O";
		private string crawl_type = "F";
		private int filegroup_id;
		private int stoplist_id;								
		private ObjectName tableName;
		/// <summary>
		/// -1 means no search property list. ResolveLinks resets it to -1 whenever the list name is
		/// empty.
		/// </summary>
		private int searchPropertyListId = -1;

		/// <summary>
		/// These names hold the parsed references until ResolveLinks maps them to ids. Only the
		/// catalog, filegroup, stoplist and search property list names are also written to the
		/// saved row.
		/// </summary>
		private string uniqueIndexName = string.Empty;
		private string fullTextCatalogName = string.Empty;
		private string fileGroupName = string.Empty;
		private string stopListName = string.Empty;
		private string searchPropertyListName = string.Empty;
		/// <summary>
		/// May contain repeated column names. ResolveLinks registers only the first column of each
		/// name, but the others stay in the list.
		/// </summary>
		private readonly List<FulltextIndexColumn> columns = new List<FulltextIndexColumn>();

		public FulltextIndex(DataObjectsStore dataObjectsStore)
			: base(dataObjectsStore, SqlTypes.FulltextIndex)
		{
			Name = String.Empty;
		}

		internal bool IsEnabled
		{
			set { is_enabled = value; }
		}

		internal string ChangeTrackingState
		{
			set { change_tracking_state = value; }
		}

		internal int FilegroupId
		{
			set { filegroup_id = value; }
		}

		internal int StoplistId
		{
			set { stoplist_id = value; }
		}

		internal ObjectName TableName
		{
			get { return tableName; }
			set
			{
				// Both Table and View are passed, so the parent name may refer to either kind of
				// object.
				tableName = ProcessObjectNameField(SqlTypes.Table | SqlTypes.View, tableName, value);
			}
		}

		internal string FullTextCatalogName
		{
			set
			{
				// Each referenced name passes through ProcessStringField together with the kind of
				// object it names.
				fullTextCatalogName = ProcessStringField(SqlTypes.FulltextCatalog, fullTextCatalogName, value);
			}
		}

		internal string FileGroupName
		{
			set
			{
				fileGroupName = ProcessStringField(SqlTypes.FileGroup, fileGroupName, value);
			}
		}

		internal string StopListName
		{
			set
			{
				stopListName = ProcessStringField(SqlTypes.FulltextStopList, stopListName, value);
			}
		}

		internal string SearchPropertyListName
		{
			get
			{
				return searchPropertyListName;
			}
			set
			{
				searchPropertyListName = ProcessStringField(SqlTypes.SearchPropertyList, searchPropertyListName, value);
			}
		}

		internal List<FulltextIndexColumn> Columns
		{
			get { return columns; }
		}

		internal string UniqueIndexName
		{
			set
			{
				uniqueIndexName = ProcessStringField(SqlTypes.Index, uniqueIndexName, value);
			}
		}

		#region ISubObject Members

		/// <summary>
		/// Returns the table id, so the store sees the index as a subobject of its table.
		/// </summary>
		public int ParentId { get { return table_id; } }

		#endregion

		#region ITableViewChild Members

		public ObjectName Table
		{
			get { return TableName; }
			set	{ TableName = value; }
		}

		public int TableId
		{
			get { return table_id; }
			set { table_id = value;}
		}

		public bool HasOnlyTable
		{
			get { return false; }
		}

		#endregion

		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			// Fills slots 0–8 with ids and flags and slots 9–12 with referenced names. For any
			// other row kind it leaves values untouched and returns false.
			if(saveDataEnum == SaveDataEnum.fullTextIndexes)
			{
				values[0] = table_id;
				values[1] = unique_index_id;
				values[2] = fulltext_catalog_id;
				values[3] = is_enabled;
				values[4] = change_tracking_state;
				values[5] = crawl_type;
				values[6] = filegroup_id;
				values[7] = stoplist_id;
				values[8] = searchPropertyListId;

				values[9] = fullTextCatalogName;
				values[10] = fileGroupName;	
				values[11] = stopListName;	
				// The null check keeps slot 12 an empty string if the name was ever set to null.
				values[12] = SearchPropertyListName ?? string.Empty;	

				return true;
			}

			return false;
		}

		internal override bool ResolveLinks(bool generate, List<DependentObject> dependentObjects)
		{
			// Runs every lookup step even after one fails, so all missing references are reported
			// in a single pass. It returns false if the base call or any lookup failed.
			bool ret = base.ResolveLinks(generate, dependentObjects);

			// An index without columns is saved as disabled.
			if (columns.Count == 0)
			{
				IsEnabled = false;
			}

			if (table_id != 0 && generate)
			{
				if (!String.IsNullOrEmpty(uniqueIndexName))
				{
					// The lookup is scoped to the table id and reads IndexId from the match rather
					// than Id.
					IndexConstraint found = DataObjectsStore.FindSubObject(SqlTypes.Index, table_id, uniqueIndexName) as IndexConstraint;
					if (found != null)
						unique_index_id = found.IndexId;
					else
					{
                        DataObjectsStore.SaveError(Resources.IgnoreObjectIndexNotFound, ObjectClass, this, uniqueIndexName);
                        ret = false;
					}
				}

				// Tracks column names that are already registered. List.IndexOf uses default
				// string equality, which is case-sensitive. For example, with columns "A", "B" and
				// "A", only the first "A" and "B" are added to the store.
				List<string> dublicate = new List<string>();
				foreach (FulltextIndexColumn col in columns)
				{
					if (dublicate.IndexOf(col.ColumnName) >= 0) continue;
					// The parent id has to be set before AddDataObject, because the column's own
					// ResolveLinks looks up table columns under this id.
					col.ParentId = table_id;
					DataObjectsStore.AddDataObject(col);
					dublicate.Add(col.ColumnName);
				}
			}

			if (!String.IsNullOrEmpty(fileGroupName))
			{
				// The filegroup step runs whether or not generate is set.
				DataObject found = DataObjectsStore.FindObject(SqlTypes.FileGroup, fileGroupName);
				// add virtual filegroup if not found
				if (found == null)
					found = DataObjectsStore.AddFileGroup(fileGroupName, false);

				// If AddFileGroup also returns null, an error is saved only when generating, but
				// the result is false in both cases.
				if (found != null)
					filegroup_id = found.Id;
				else
				{
					if (generate) 
                        DataObjectsStore.SaveError(Resources.IgnoreObjectDataspaceNotFound, ObjectClass, this, fileGroupName);
					ret = false;
				}
			}
			else
			{
				// With no filegroup name, the store's default filegroup is used if one exists.
				// Otherwise filegroup_id keeps its current value, which is 0 initially.
				var defaultFilegroup = DataObjectsStore.GetDefaultFilegroup();

                if (defaultFilegroup != null)
                    FilegroupId = defaultFilegroup.Id;
			}

			if (!String.IsNullOrEmpty(fullTextCatalogName))
			{
				// A missing catalog is added to dependentObjects so the caller learns what it
				// depends on, and an error is saved only when generating.
				DataObject found = DataObjectsStore.FindObject(SqlTypes.FulltextCatalog, null, fullTextCatalogName);
				if (found != null)
					fulltext_catalog_id = found.Id;
				else
				{
					if (generate) DataObjectsStore.SaveError(Resources.IgnoreObjectRequiredObjNotFound, ObjectClass, this, SqlTypes.FulltextCatalog, fullTextCatalogName);
					DataObject.AddDependentObject(dependentObjects, SqlObjClass.FulltextCatalog, fullTextCatalogName);
					ret = false;
				}
			}
			else
			{
                // With no catalog name, the default catalog's id is used if the store has one.
                var defaultFullTextCatalog = DataObjectsStore.GetDefaultFullTextCatalog();

				if (defaultFullTextCatalog != null)
					fulltext_catalog_id = defaultFullTextCatalog.Id;
			}

			// Stoplists have no default. With an empty name, stoplist_id keeps whatever was set
			// through StoplistId.
			if (!String.IsNullOrEmpty(stopListName))
			{
				DataObject found = DataObjectsStore.FindObject(SqlTypes.FulltextStopList, null, stopListName);
				if (found != null)
					stoplist_id = found.Id;
				else
				{
					if (generate) DataObjectsStore.SaveError(Resources.IgnoreObjectRequiredObjNotFound, ObjectClass, this, SqlTypes.FulltextStopList, stopListName);
					DataObject.AddDependentObject(dependentObjects, SqlObjClass.FulltextStopList, stopListName);
					ret = false;
				}
			}

			if (!String.IsNullOrEmpty(searchPropertyListName))
			{
				// A missing search property list is handled like a missing catalog: a dependent
				// object is recorded, and an error is saved only when generating.
				DataObject found = DataObjectsStore.FindObject(SqlTypes.SearchPropertyList, null, searchPropertyListName);
				if (found != null)
					searchPropertyListId = found.Id;
				else
				{
					if (generate) DataObjectsStore.SaveError(Resources.IgnoreObjectRequiredObjNotFound, ObjectClass, this, SqlTypes.SearchPropertyList, searchPropertyListName);
					DataObject.AddDependentObject(dependentObjects, SqlObjClass.SearchPropertyList, searchPropertyListName);
					ret = false;
				}
			}
			else
			{
				searchPropertyListId = -1;
			}

			return ret;
		}

		#region IParentedNameObject Members

		public ObjectName ParentName
		{
			get { return Table; }
			set
			{
				Table = value;
                if (Table != null)
                {
                    // Only a missing schema is filled in, on the ObjectName instance that Table
                    // now holds. For example, "Orders" with no schema gets
                    // DataObjectsStore.DefaultSchemaName.
                    if (string.IsNullOrEmpty(Table.SchemaName)) Table.SchemaName = DataObjectsStore.DefaultSchemaName;
                }
			}
		}

		#endregion

		/// <summary>
		/// Matching uses the metadata source's EqualsString, so its rules may differ from the
		/// case-sensitive check in ResolveLinks. It returns every match, or an empty list if there
		/// is none.
		/// </summary>
		public List<FulltextIndexColumn> GetColoumnsByName(string name)
		{
			List<FulltextIndexColumn> ret = new List<FulltextIndexColumn>();

			foreach (FulltextIndexColumn fulltextIndexColumn in columns)
			{
				if (DataObjectsStore.MetadataSource.EqualsString(fulltextIndexColumn.ColumnName, name))
				{
					ret.Add(fulltextIndexColumn);
				}
			}
			return ret;
		}
    }

	/// <summary>
	/// One column of a full-text index. object_id holds the table id and is assigned by
	/// FulltextIndex.ResolveLinks before the column is added to the store.
	/// </summary>
	internal class FulltextIndexColumn : DataObject, ISubObject, IColumn
	{
		private int object_id;
		private int column_id;
		private int type_column_id;
		/// <summary>
		/// -1 means no language was given. ResolveLinks replaces it with the store's default
		/// full-text language when generating.
		/// </summary>
		private int language_id = -1;
		private bool statistical_semantics;
		private string columnName;
		private string typeColumnName;

		public FulltextIndexColumn(DataObjectsStore dataObjectsStore)
			: base(dataObjectsStore, SqlTypes.FulltextIndexColumn)
		{
			Name = String.Empty;
		}

		#region IColumn Members

		public int ColumnId
		{
			get { return column_id; }
			set { column_id = value; }
		}

		public int TypeColumnId
		{
			get { return type_column_id; }
			set { type_column_id = value; }
		}

		public int LanguageId
		{
			get { return language_id; }
			set { language_id = value; }
		}

		public bool StatisticalSemantics
		{
			get { return statistical_semantics; }
			set { statistical_semantics = value; }
		}

		internal string ColumnName
		{
			get { return columnName; }
			set { columnName = value; }
		}

		internal string TypeColumnName
		{
			get { return typeColumnName; }
			set { typeColumnName = value; }
		}

		#endregion

		#region ISubObject Members

		public int ParentId
		{
			get { return object_id; }
			set { object_id = value; }
		}

		#endregion

		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			if(saveDataEnum == SaveDataEnum.fullTextIndexesColumns)
			{
				values[0] = object_id;
				values[1] = column_id;
				values[2] = type_column_id;
				values[3] = language_id;
				values[4] = statistical_semantics;
				return true;
			}
			return false;
		}

		internal override bool ResolveLinks(bool generate, List<DependentObject> dependentObjects)
		{
			bool ret = base.ResolveLinks(generate, dependentObjects);

			// Nothing is resolved unless generating, so column_id, type_column_id and language_id
			// keep their parsed values.
			if (!generate)
				return ret;

			// A null name skips the lookup and leaves column_id unchanged.
			if (columnName != null)
			{
				// Searches the table's columns under object_id, so ParentId must already hold the
				// table id.
				DataObject found = DataObjectsStore.FindSubObject(SqlTypes.TableColumn, object_id, columnName);
				if (found != null)
					column_id = found.Id;
				else
				{
                    if (generate) DataObjectsStore.SaveError(Resources.IgnoreIndexColumnTableColumnNotFound, this, columnName, object_id);
					ret = false;
				}
			}

			if (typeColumnName != null)
			{
				DataObject found = DataObjectsStore.FindSubObject(SqlTypes.TableColumn, object_id, typeColumnName);
				if (found != null)
					type_column_id = found.Id;
				else
				{
                    if (generate) DataObjectsStore.SaveError(Resources.IgnoreIndexColumnTableColumnNotFound, this, typeColumnName, object_id);
					ret = false;
				}
			}

			if (language_id == -1)
			{
				language_id = DataObjectsStore.GetDefaultFullTextLanguageId();
			}

			return ret;
		}
    }

	/// <summary>
	/// A stoplist that can inherit words from a parent stoplist. The inherited words are cloned
	/// into its own list, deduplicated, and registered in the store as its children.
	/// </summary>
	internal class FulltextStopList : DataObject, IOwnerObject
	{
		private DateTime create_date = DateTime.Now;
		private int principal_id = 1;
		/// <summary>
		/// -1 means the parent id is not yet known. Zero is treated as "no parent" by both
		/// inheritance steps.
		/// </summary>
		private int parentStopListId = -1;
		private string parentStopListName;
		private string principalName = string.Empty;
		private FulltextStopList parentStopList;

		private List<FulltextStopWord> words = new List<FulltextStopWord>();
		/// <summary>
		/// Set once the parent's words have been copied during parsing.
		/// </summary>
		private bool addedParentWords;
		/// <summary>
		/// Set once words from the whole ancestor chain are merged. Both inheritance steps return
		/// early while it is set.
		/// </summary>
		private bool addedAllParentsWords;
		/// <summary>
		/// The words this list obtained from its parent during post-processing. They are handed to
		/// a child that has already copied this list's own words.
		/// </summary>
		private List<FulltextStopWord> ancestorWordsInPostProcess = new List<FulltextStopWord>();

		internal FulltextStopList(DataObjectsStore dataObjectsStore)
			: base(dataObjectsStore, SqlTypes.FulltextStopList)
		{
		}

		internal DateTime CreateDate
		{
			get { return create_date; }
			set { create_date = value; }
		}

		public int ParentStopListId
		{
			get { return parentStopListId; }
			set { parentStopListId = value; }
		}

		internal string ParentStopListName
		{
			get { return parentStopListName; }
			set { parentStopListName = value; }
		}

		internal List<FulltextStopWord> StopWords
		{
			get { return words; }
			set { words = value; }
		}

		internal bool AddedAllParentsWords
		{
			get { return addedAllParentsWords; }
			set { addedAllParentsWords = value; }
		}

		internal bool AddedParentWords
		{
			get { return addedParentWords; }
			set { addedParentWords = value; }
		}

		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			if(saveDataEnum == SaveDataEnum.fulltextStopList)
			{
				// Fills the fulltextStopList row. The words are saved separately as
				// FulltextStopWord objects.
				values[0] = Id;
				values[1] = Name;
				values[2] = create_date;
				values[3] = principal_id;
				values[4] = principalName;

				return true;
			}
			return false;
		}

		internal override bool ResolveLinks(bool generate, List<DependentObject> dependentObjects)
		{
			bool ret = base.ResolveLinks(generate, dependentObjects);

			if (!generate) 
				return ret;

			// If the parent's words were already copied during parsing, only the words the parent
			// inherited are requested. Otherwise the full parent list is requested. Any repeats
			// this produces are removed by PostProcessWords.
			if (!addedAllParentsWords)
				words.AddRange(CloneStopWords(GetStopWordsInPostProcess(addedParentWords)));

			PostProcessWords();

			return ret;
		}

		public string PrincipalName
		{
			get { return principalName; }
			set 
			{
                principalName = ProcessStringField(SqlTypes.Principal, principalName, value);
			}
		}

		public int PrincipalId
		{
			get { return principal_id; }
			set 
			{ 
				principal_id = value;
			}
		}

		/***********************************************************************************
		 * 
		 * Object parsing functions section
		 * 
		 ***********************************************************************************/
		internal void ResolveParentStopListLink(string stopListName)
		{
			// An empty parent name means the list has no parent, so inheritance is marked complete
			// at once.
			parentStopListName = stopListName;
			
			if (String.IsNullOrEmpty(parentStopListName))
			{
				addedAllParentsWords = true;
				return;
			}

			// load parent stoplist
			LoadStopWordsInParsing();
		}

		internal void LoadStopWordsInParsing()
		{
			// Does nothing if the parent's words were already copied, so repeated calls do not add
			// words again.
			if (addedAllParentsWords || addedParentWords) return;

			// no parent
			if (parentStopListId == 0)
			{
				addedAllParentsWords = true;
				return;
			}

			// If the parent is not found yet, both flags stay false so post-processing can try
			// again.
			parentStopList = DataObjectsStore.FindObject(SqlTypes.FulltextStopList, parentStopListName) as FulltextStopList;
			if (parentStopList == null)
				return;

			parentStopListId = parentStopList.Id;
			words.AddRange(CloneStopWords(parentStopList.StopWords));
			// Takes over the parent's flag: if the parent already held its whole chain, so does
			// this list.
			addedAllParentsWords = parentStopList.AddedAllParentsWords;

			addedParentWords = true;
		}

		/// <summary>
		/// Merges the ancestor chain's words into this list at most once and returns them. If
		/// requireOnlyParentWords is set, it returns only the inherited words; otherwise it returns
		/// the full list. For example, for C with parent B and grandparent A, C calls B with C's
		/// addedParentWords. If that is true, B returns just the words it took from A, because C
		/// already copied B's own words while parsing.
		/// </summary>
		internal List<FulltextStopWord> GetStopWordsInPostProcess(bool requireOnlyParentWords)
		{
			// all words added, no additions will be done
			if (addedAllParentsWords)
			{
				if (requireOnlyParentWords)
					return ancestorWordsInPostProcess;
				return words;
			}

			// no parent words
			if (String.IsNullOrEmpty(parentStopListName) || parentStopListId == 0)
			{
				addedAllParentsWords = true;
				return new List<FulltextStopWord>();
			}

			// The parent is looked up by name only if parsing did not already cache it.
			if (parentStopList == null && parentStopListId != 0)
				parentStopList = DataObjectsStore.FindObject(SqlTypes.FulltextStopList, parentStopListName) as FulltextStopList;

			if (parentStopList != null)
			{
				// The recursion also completes the parent's own inheritance, even if the parent's
				// ResolveLinks has not run yet.
				List<FulltextStopWord> parentWords = parentStopList.GetStopWordsInPostProcess(addedParentWords);
				ancestorWordsInPostProcess = parentWords;

				words.AddRange(CloneStopWords(parentWords));

				addedAllParentsWords = true;
				if (requireOnlyParentWords)
					return parentWords;
				return words;
			}

			// If the parent cannot be found, inheritance is marked complete with no parent words.
			addedAllParentsWords = true;
			if (requireOnlyParentWords)
				return new List<FulltextStopWord>();
			return words;
		}

		/// <summary>
		/// Returns new objects so each list can reassign ParentId without changing the words of the
		/// list it copied from.
		/// </summary>
		static List<FulltextStopWord> CloneStopWords(IEnumerable<FulltextStopWord> words)
		{
			List<FulltextStopWord> ret = new List<FulltextStopWord>();
			foreach (FulltextStopWord fulltextStopWord in words)
			{
				ret.Add(fulltextStopWord.Clone());
			}
			return ret;
		}

		void PostProcessWords()
		{
			// Removes duplicates by the combined word-and-language name, keeping the first
			// occurrence. The dictionary values are not used.
			Dictionary<string, string> duplicateList = new Dictionary<string, string>();

			List<FulltextStopWord> unique = new List<FulltextStopWord>();
			foreach (FulltextStopWord _word in words)
			{
				var key = _word.Name;
				if (duplicateList.ContainsKey(key)) continue;

				duplicateList.Add(key, null);
				unique.Add(_word);
			}

			words.Clear();
			foreach (FulltextStopWord _word in unique)
			{
				// Each kept word is re-parented to this list. Assigning Name to itself stores the
				// combined name in the base Name.
				_word.ParentId = Id;
				_word.Name = _word.Name;
				words.Add(_word);
				// Every word that survives deduplication is registered in the store.
				DataObjectsStore.AddDataObject(_word);
			}
		}

		internal void DropStopWord(FulltextStopWord word)
		{
			// Removes every word whose combined name matches. The index advances only when nothing
			// is removed, so adjacent matches are not skipped.
			int i = 0;
			while (i < words.Count)
			{
				if (words[i].Name.Equals(word.Name))
					words.RemoveAt(i);
				else
					i++;
			}
		}

		/// <summary>
		/// Removes every word in the given word's language, whatever the text.
		/// </summary>
		internal void DropStopWordsByLanguage(FulltextStopWord word)
		{
			int i = 0;
			while (i < words.Count)
			{
				if (words[i].LanguageId == word.LanguageId)
					words.RemoveAt(i);
				else
					i++;
			}
        }
    }

	/// <summary>
	/// One stopword of a stoplist. Its parent id is the stoplist's id.
	/// </summary>
	internal class FulltextStopWord : DataObject, ISubObject
	{
		private int stoplist_id;
		private string stopword;
		private int language_id;

		internal FulltextStopWord(DataObjectsStore dataObjectsStore)	: base(dataObjectsStore, SqlTypes.FulltextStopWord){}

		internal new string Name
		{
			// The name combines text and language, for example "abc" with LanguageId 7 gives
			// "abc_7". This combination is the key used for deduplication and DropStopWord.
			get { return stopword + "_" + language_id; }
			set { base.Name = value; }
		}

		internal string Stopword
		{
			get { return stopword; }
			set { stopword = value; }
		}

		internal int LanguageId
		{
			get { return language_id; }
			set { language_id = value; }
		}

		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			if(saveDataEnum == SaveDataEnum.fulltextStopWords)
			{
				values[0] = stoplist_id;
				values[1] = stopword;
				values[2] = language_id;
				return true;
			}
			return false;
		}

		#region ISubObject Members

		public int ParentId
		{
			get { return stoplist_id; }
			set { stoplist_id = value; }
		}

		#endregion

		/// <summary>
		/// Copies only the parent id, the text and the language. The base name and the id keep
		/// their constructor values.
		/// </summary>
		internal FulltextStopWord Clone()
		{
			return new FulltextStopWord(DataObjectsStore) { stoplist_id = stoplist_id, stopword = stopword, language_id = language_id };
		}
    }
}
