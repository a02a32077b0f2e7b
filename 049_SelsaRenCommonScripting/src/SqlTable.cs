/*
 * Models a database table as a tree of scriptable parts and turns that tree into CREATE and DROP
 * statements. Columns and each kind of child part (indexes, uniques, checks, defaults, bound
 * defaults and rules, foreign keys, references, statistics, primary key, triggers) sit in a keyed
 * collection, most of them with a second lookup by Id. Indexes, uniques and the primary key also
 * share one Id lookup, indexedById. The constructor wires XML loading: each collection's
 * OnAddToCollection2 handler builds the child through an overridable factory, sets Formater and
 * Parent, reads it with FromXml, then files it. Scripting reads that state, tests
 * ScriptCompatibility, and casts this to Sql2014Table, Sql2016Table or Sql2017Table to add
 * version-specific clauses.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Columns and Triggers are held by the table but are not entries of MemberCollections, so
	/// GetMembersCollectionByClassName cannot return either of them.
	/// </summary>
	public class SqlTable : SqlObject,
		ITabledObject, ISqlObject, IScriptableObject, IXmlSerializable, IIndexedObject, ISecuredObject,
		ISqlTriggeredObject, IFulltextIndexedObject, IObjectAnsiOptions
	{
		/// <summary>
		/// Registers each collection under a display name, then hooks a loader for Columns and for
		/// every registered collection except Permissions and ExProperties, which get no handler
		/// here. InitOrder runs last, after all of this wiring.
		/// </summary>
		public SqlTable()
		{
			objectClass = SqlObjClass.Table; 
			// The keys are display names containing spaces, such as "Check Constraint" and
			// "Foreign Key". The default Hashtable comparer is case-sensitive, so lookups must use
			// exactly these strings.
			memberCollections.Add("Permission", Permissions);
			memberCollections.Add("Index", Indexes);
			memberCollections.Add("Unique", Uniques);
			memberCollections.Add("Check Constraint", Checks);
			memberCollections.Add("Default Constraint", Defaults);
			memberCollections.Add("Bound Default", BoundDefaults);
			memberCollections.Add("Bound Rule", BoundRules);
			memberCollections.Add("Foreign Key", ForeignKeys);
			memberCollections.Add("Reference", References);
			memberCollections.Add("Extended Property", ExProperties);
			memberCollections.Add("Statistics", Statistics);
			memberCollections.Add("Primary Key", PrimaryKeys);
			// Each handler receives the object being added, which may be null or of another type,
			// plus the XmlReader to read it from. It returns the object it actually filed.
			Columns.OnAddToCollection2 += AddToColumns;
			Uniques.OnAddToCollection2 += AddToUniques;
			Checks.OnAddToCollection2 += AddToChecks;
			Defaults.OnAddToCollection2 += AddToDefaults;
			BoundDefaults.OnAddToCollection2 += AddToBoundDefaults;
			BoundRules.OnAddToCollection2 += AddToBoundRules;
			ForeignKeys.OnAddToCollection2 += AddToForeignKeys;
			References.OnAddToCollection2 += AddToReferences;
			Indexes.OnAddToCollection2 += AddToIndexes;
			Statistics.OnAddToCollection2 += AddToStatistics;
			PrimaryKeys.OnAddToCollection2 += AddToPrimaryKeys;
			InitOrder();
		}

		/// <summary>
		/// Empties both column lookups together so they stay in step. identityColumn,
		/// rowGuidColumn, timestampColumn and hasBlobs keep whatever earlier AddColumn calls set.
		/// </summary>
		public void ClearColumns()
		{
			columns.Clear();
			columnsById.Clear();
		}

		/// <summary>
		/// Reuses objectToAdd when it is already a SqlColumn; otherwise it asks CreateColumn for a
		/// new one, so a subclass that overrides the factory gets its own column type from XML.
		/// Formater and Parent are assigned before FromXml runs. AddColumn comes last because it
		/// keys and classifies the column by the ColumnId and flags that FromXml has just read.
		/// </summary>
		internal object AddToColumns(object objectToAdd, XmlReader xmlReader)
		{
			var result = (objectToAdd as SqlColumn) ?? CreateColumn();
			result.Formater = Formater;
			result.Parent = this;
			result.FromXml(xmlReader);
			AddColumn(result);
			return result;
		}

		/// <summary>
		/// Overridable factory, used only when the loader is not handed a SqlColumn. The base
		/// version returns a plain SqlColumn.
		/// </summary>
		internal virtual SqlColumn CreateColumn()
		{
			return new SqlColumn();
		}

		/// <summary>
		/// Same load sequence as AddToColumns. AddIndex also enters the index in the shared
		/// indexedById.
		/// </summary>
		internal object AddToIndexes(object objectToAdd, XmlReader xmlReader)
		{
			var result = (objectToAdd as SqlIndex) ?? CreateIndex();
			result.Formater = Formater;
			result.Parent = this;
			result.FromXml(xmlReader);
			AddIndex(result);
			return result;
		}

		internal virtual SqlIndex CreateIndex()
		{
			return new SqlIndex();
		}

		/// <summary>
		/// Statistics are filed only in the keyed collection; no by-id lookup exists for them.
		/// </summary>
		internal object AddToStatistics(object objectToAdd, XmlReader xmlReader)
		{
			var result = (objectToAdd as SqlStatistics) ?? CreateStatistics();
			result.Formater = Formater;
			result.Parent = this;
			result.FromXml(xmlReader);
			AddStatistics(result);
			return result;
		}

		internal virtual SqlStatistics CreateStatistics()
		{
			return new SqlStatistics();
		}

		/// <summary>
		/// Loads a unique constraint. Through AddUnique, it also ends up in indexedById, as indexes
		/// do.
		/// </summary>
		internal object AddToUniques(object objectToAdd, XmlReader xmlReader)
		{
			var result = (objectToAdd as SqlUnique) ?? CreateUnique();
			result.Formater = Formater;
			result.Parent = this;
			result.FromXml(xmlReader);
			AddUnique(result);
			return result;
		}

		internal virtual SqlUnique CreateUnique()
		{
			return new SqlUnique();
		}

		/// <summary>
		/// Loads a check constraint and files it both by key and by Id. Checks never enter
		/// indexedById.
		/// </summary>
		internal object AddToChecks(object objectToAdd, XmlReader xmlReader)
		{
			var result = (objectToAdd as SqlCheckConstraint) ?? CreatelCheckConstraint();
			result.Formater = Formater;
			result.Parent = this;
			result.FromXml(xmlReader);
			AddCheck(result);
			return result;
		}

		internal virtual SqlCheckConstraint CreatelCheckConstraint()
		{
			return new SqlCheckConstraint();
		}

		internal object AddToDefaults(object objectToAdd, XmlReader xmlReader)
		{
			var result = (objectToAdd as SqlDefaultConstraint) ?? CreateDefaultConstraint();
			result.Formater = Formater;
			result.Parent = this;
			result.FromXml(xmlReader);
			AddDefault(result);
			return result;
		}

		internal virtual SqlDefaultConstraint CreateDefaultConstraint()
		{
			return new SqlDefaultConstraint();
		}

		/// <summary>
		/// The only loader declared virtual, so a subclass can replace the whole bound-default load
		/// path, not just the factory.
		/// </summary>
		internal virtual object AddToBoundDefaults(object objectToAdd, XmlReader xmlReader)
		{
			var result = (objectToAdd as SqlBoundDefault) ?? CreateBoundDefault();
			result.Formater = Formater;
			result.Parent = this;
			result.FromXml(xmlReader);
			AddBoundDefault(result);
			return result;
		}

		internal virtual SqlBoundDefault CreateBoundDefault()
		{
			return new SqlBoundDefault();
		}

		/// <summary>
		/// AddBoundRule builds its key from the ColumnName and Name that FromXml has read, so both
		/// must be populated before the add.
		/// </summary>
		internal object AddToBoundRules(object objectToAdd, XmlReader xmlReader)
		{
			var result = (objectToAdd as SqlBoundRule) ?? CreateBoundRule();
			result.Formater = Formater;
			result.Parent = this;
			result.FromXml(xmlReader);
			AddBoundRule(result);
			return result;
		}

		internal virtual SqlBoundRule CreateBoundRule()
		{
			return new SqlBoundRule();
		}

		/// <summary>
		/// Loads a foreign key and files it both by key and by Id.
		/// </summary>
		internal object AddToForeignKeys(object objectToAdd, XmlReader xmlReader)
		{
			var result = (objectToAdd as SqlForeignKey) ?? CreatelForeignKey();
			result.Formater = Formater;
			result.Parent = this;
			result.FromXml(xmlReader);
			AddForeignKey(result);
			return result;
		}

		internal virtual SqlForeignKey CreatelForeignKey()
		{
			return new SqlForeignKey();
		}

		internal object AddToReferences(object objectToAdd, XmlReader xmlReader)
		{
			var result = (objectToAdd as SqlReference) ?? CreateReference();
			result.Formater = Formater;
			result.Parent = this;
			result.FromXml(xmlReader);
			// Unlike the other loaders, this adds only to referencesById: the key in References holds
			// the referencing table, which Scripting.AsXml looks up once the snapshot is loaded.
			referencesById.Add(result.Id, result);
			return result;
		}

		internal virtual SqlReference CreateReference()
		{
			return new SqlReference();
		}

		/// <summary>
		/// Loading a primary key replaces any earlier one, because AddPrimaryKey clears the
		/// collection first.
		/// </summary>
		internal object AddToPrimaryKeys(object objectToAdd, XmlReader xmlReader)
		{
			var result = (objectToAdd as SqlPrimaryKey) ?? CreatePrimaryKey();
			result.Formater = Formater;
			result.Parent = this;
			result.FromXml(xmlReader);
			AddPrimaryKey(result);
			return result;
		}

		internal virtual SqlPrimaryKey CreatePrimaryKey()
		{
			return new SqlPrimaryKey();
		}

		/// <summary>
		/// Maps a display name to its collection. The constructor adds twelve entries, within the
		/// initial capacity of 15.
		/// </summary>
		private readonly Hashtable memberCollections = new Hashtable(15);
		internal Hashtable MemberCollections
		{
			get { return memberCollections; }
		}
		
		
		/// <summary>
		/// Second lookup over the same SqlColumn objects as columns, keyed by ColumnId. AddColumn
		/// and RemoveColumn keep the two lookups in step.
		/// </summary>
		private readonly SubObjectsByIdCollection columnsById = new SubObjectsByIdCollection("Columns");
		public SubObjectsByIdCollection ColumnsById
		{
			get { return columnsById; }
		}
		private readonly ColumnsCollection columns = new ColumnsCollection();

		[XmlSerializableMember]
		public ColumnsCollection Columns
		{
			get { return columns; }
		}

		/// <summary>
		/// Each lookup skips a ColumnId it already holds, so adding a column twice leaves one
		/// entry. Flags are then read off the column: the last identity, ROWGUIDCOL or timestamp
		/// column added becomes the table's one, and a blob column sets hasBlobs for good.
		/// </summary>
		public void AddColumn(SqlColumn column)
		{
			if (!Columns.Contains(column.ColumnId))
				Columns.Add(column.ColumnId, column);
			if (!columnsById.Contains(column.ColumnId))
				columnsById.Add(column.ColumnId, column);
			if (column.IsIdentity)
			{
				// The table's IdentSeed and IdentIncr are copied at the moment of the call. If the
				// table holds seed 100 and increment 5 now, the column gets 100 and 5, and later
				// changes on the table do not reach the column.
				identityColumn = column;
				column.IdentSeed = IdentSeed;
				column.IdentIncr = IdentIncr;
			}
			if (column.IsRowGuidCol)
				rowGuidColumn = column;
			if (column.IsTimestamp)
				timestampColumn = column;
			if (column.IsBlob)
				hasBlobs = true;
		}

		/// <summary>
		/// Drops the column from both lookups by ColumnId. The identity, rowguid and timestamp
		/// references and hasBlobs are left as they were.
		/// </summary>
		public void RemoveColumn(SqlColumn column)
		{
			Columns.Remove(column.ColumnId);
			columnsById.Remove(column.ColumnId);
		}

		/// <summary>
		/// Column names as ColumnsCollection.NamesList builds them, in that collection's order.
		/// </summary>
		public string ColumnOrderList
		{
			get { return Columns.NamesList; }
		}

		/// <summary>
		/// Set only by AddColumn, for columns flagged IsBlob. Once it is true, HasBlobs2 returns
		/// true at once, whatever nonFilestreamOnly says.
		/// </summary>
		private bool hasBlobs;
		
		public bool HasBlobs
		{
			get { return HasBlobs2(false); }
		}

		/// <summary>
		/// Returns true on the first column that counts as a large-value type for the current
		/// target. text, ntext and image always count. xml counts from Sql2005 or for Azure, except
		/// Sql2008Column column sets. varbinary, varchar and nvarchar with Length -1 (the form used
		/// for max) count from Sql2005 or for Azure. geometry and geography count from Sql2008R2 or
		/// for Azure. With nonFilestreamOnly set, a FILESTREAM Sql2005Column does not count: a
		/// FILESTREAM varbinary(max) gives false when the flag is true and true when it is false.
		/// </summary>
		public bool HasBlobs2(bool nonFilestreamOnly)
		{
			if (hasBlobs)
				return true;
			foreach (SqlColumn column in Columns)
			{
				// TypeStatement is compared as exact, case-sensitive text, unbracketed here, while
				// the spatial test below expects bracketed forms.
				if (column.TypeStatement == "ntext" || column.TypeStatement == "text" || column.TypeStatement == "image")
					return true;
				Sql2008Column column2008 = column as Sql2008Column;
				if(column.NativeTypeName == "xml") 
					if (Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005 || IsScriptForAzure)
					{
						if (column2008==null || (!column2008.IsColumnSet))
							return true;
					}
				if (
				    (column.NativeTypeName == "varbinary" && column.Length == -1) ||
				    (column.NativeTypeName == "varchar" && column.Length == -1) ||
				    (column.NativeTypeName == "nvarchar" && column.Length == -1)
				   )
					if (Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005 || IsScriptForAzure)
					{
						Sql2005Column column2005 = column as Sql2005Column;
						if(nonFilestreamOnly)
						{
							if(column2005 == null || !column2005.IsFilestream)
								return true;
						}
						else
						{
							return true;
						}
					}
				if (column.TypeStatement == "[geometry]" || column.TypeStatement == "[geography]")
					if (Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2008R2 || IsScriptForAzure)
						return true;
			}
			return false;
		}
		
		
		/// <summary>
		/// Longest QualifiedName across all columns, or 0 for a table with none. Names of length 4
		/// and 12 give 12, which is passed to each column's definition builder as maxNameLength.
		/// </summary>
		private int GetMaxColumnNameLength()
		{
			int result = 0;
			foreach (SqlColumn column in Columns)
			{
				if (column.QualifiedName.Length > result)
					result = column.QualifiedName.Length;
			}
			return result;
		}
		/// <summary>
		/// Renders the column part of CREATE TABLE: one definition per column, each prefixed with
		/// Formater.Tab and separated by a comma and CRLF. Graph tables skip their generated system
		/// columns. A system-versioned temporal table at Sql2016 or Azure V12 gets a trailing
		/// PERIOD FOR SYSTEM_TIME line. maxNameLength is computed over every column, including the
		/// skipped ones.
		/// </summary>
		public virtual string ColumnsList()
		{
			StringBuilder script = new StringBuilder();
			int maxNameLength = GetMaxColumnNameLength();
			List<string> systemColumns = new List<string>();
			// Graph system columns are recognised by name prefix: a node table drops columns
			// starting with graph_id_ or $node_id_, and an edge table drops those starting with
			// any of eight prefixes.
			Sql2017Table sql2017Table = this as Sql2017Table;
			if (sql2017Table != null)
			{
				if (sql2017Table.IsNode)
				{
					systemColumns.AddRange(new string[] { "graph_id_", "$node_id_" });
				}
				if (sql2017Table.IsEdge)
				{
					// graph_id_ is listed twice when a table is both node and edge. The inner loop
					// stops at the first match, so the repeat changes nothing.
					systemColumns.AddRange(
						new string[]
						{
							"graph_id_", "$edge_id_", "from_obj_id_", "from_id_", "$from_id_",
							"to_obj_id_", "to_id_", "$to_id_"
						});
				}
			}
				
			foreach (SqlColumn column in Columns)
			{
				bool isSystemColumn = false;
				if(systemColumns.Count > 0)
				{
					foreach (string systemColumnStart in systemColumns)
					{
						// Any column whose Name begins with one of the prefixes is left out,
						// whatever follows the prefix.
						if(column.Name.StartsWith(systemColumnStart))
						{
							isSystemColumn = true;
							break;
						}
					}
				}
				if(!isSystemColumn)
				{
					// The comma goes before every definition after the first, so the column list
					// itself never ends in a separator.
					if (script.Length > 0)
						script.Append(",\r\n");
					script.AppendFormat("{0}{1}", Formater.Tab, column.DefinitionInternal(maxNameLength, false));
				}
			}
			if (Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2016 || IsScriptForAzureV12Compatible)
			{
				Sql2016Table table2016 = this as Sql2016Table;

				if (table2016 != null && table2016.TemporalType == TableTemporalType.SystemVersionedTemporal)
				{
					SqlColumn rowStartColumn = null;
					SqlColumn rowEndColumn = null;
					// If several columns carry the same GeneratedAlwaysType, the last one in
					// column order is used.
					foreach (var item in Columns)
					{
						Sql2016Column column = item as Sql2016Column;
						if (column != null)
						{
							if (column.GeneratedAlwaysType == TemporalColumnGeneratedAlwaysType.AsRowStart)
							{
								rowStartColumn = column;
							}
							if (column.GeneratedAlwaysType == TemporalColumnGeneratedAlwaysType.AsRowEnd)
							{
								rowEndColumn = column;
							}
						}
					}
					// The clause needs both the row-start and row-end columns; with only one
					// found, nothing is added. It is indented by two tabs: columns whose
					// QualifiedName are [ValidFrom] and [ValidTo] give two tabs followed by PERIOD
					// FOR SYSTEM_TIME ([ValidFrom], [ValidTo]).
					if (rowStartColumn != null && rowEndColumn != null)
					{
						script.Append(",\r\n");
						script.AppendFormat("{2}{2}PERIOD FOR SYSTEM_TIME ({0}, {1})", rowStartColumn.QualifiedName, rowEndColumn.QualifiedName, Formater.Tab);

					}
				}
			}

			return script.ToString();
		}
		
		/// <summary>
		/// Variant for table types. It uses the same separators and alignment, but each column goes
		/// through DefinitionInternalForTableType, with no graph filtering and no PERIOD clause.
		/// </summary>
		public string TypeColumnsList()
		{
			StringBuilder script = new StringBuilder();
			int maxNameLength = GetMaxColumnNameLength();
			foreach (SqlColumn column in Columns)
			{
				if (script.Length > 0)
					script.Append(",\r\n");
				script.AppendFormat("{0}{1}", Formater.Tab, column.DefinitionInternalForTableType(maxNameLength, false));
			}
			return script.ToString();
		}
		/// <summary>
		/// Strips one pair of square brackets only when both ends have one, then compares with each
		/// column's Name using ordinal, case-sensitive ==. "[Id]" and "Id" both match a column
		/// named Id; "[Id" does not. A null name throws NullReferenceException from StartsWith.
		/// </summary>
		public bool ContainsColumn(string name)
		{
			string unbracketed = name.StartsWith("[") && name.EndsWith("]") ?
				name.Substring(1, name.Length - 2) : name;
			foreach (SqlColumn column in Columns)
			{
				if (column.Name == unbracketed)
					return true;
			}
			return false;
		}
		/// <summary>
		/// True only when every name is found, each with the same bracket stripping. An empty array
		/// returns true. The scan costs the number of names times the number of columns.
		/// </summary>
		public bool ContainsColumn(string[] names)
		{
			foreach (string name in names)
			{
				string unbracketed = name.StartsWith("[") && name.EndsWith("]") ?
					name.Substring(1, name.Length - 2) : name;
				bool found = false;
				foreach (SqlColumn column in Columns)
				{
					if (column.Name == unbracketed)
					{
						found = true;
						break;
					}
				}
				if (!found)
					return false;
			}
			return true;
		}

		/// <summary>
		/// Returns null for an unknown id instead of throwing, and also null when the stored entry
		/// is not a SqlColumn.
		/// </summary>
		public SqlColumn GetColumnById(int id)
		{
			if (!columnsById.Contains(id))
				return null;
			return (columnsById[id] as SqlColumn);
		}
		
		
		/// <summary>
		/// False when there is no primary key or no column with that id. Otherwise membership is
		/// tested by the column's Name in the key's Columns collection, not by id.
		/// </summary>
		public bool IsColumnInPrimaryKey(int columnId)
		{
			if (PrimaryKey == null)
				return false;
			SqlColumn column = GetColumnById(columnId);
			if (column == null)
				return false;
			return PrimaryKey.Columns.Contains(column.Name);
		}

		/// <summary>
		/// Adds up Name lengths, not QualifiedName lengths: columns Id and Name give 2 + 4 = 6, and
		/// an empty table gives 0.
		/// </summary>
		internal int SumColumnsLengthes()
		{
			int result = 0;
			foreach (SqlColumn column in Columns)
				result += column.Name.Length;
			return result;
		}


		/// <summary>
		/// Set only by AddColumn, to the last column added with IsIdentity. HasIdentity tests it
		/// for null.
		/// </summary>
		private SqlColumn identityColumn;
		public SqlColumn IdentityColumn
		{
			get { return identityColumn; }
		}

		private SqlColumn rowGuidColumn;
		public SqlColumn RowGuidColumn
		{
			get { return rowGuidColumn; }
		}

		private SqlColumn timestampColumn;
		public SqlColumn TimestampColumn
		{
			get { return timestampColumn; }
		}

		/// <summary>
		/// AddColumn reads this when an identity column is added. Changing it afterwards does not
		/// reach that column.
		/// </summary>
		private decimal identIncr;
		
		[XmlSerializableAttribute]
		public decimal IdentIncr
		{
			get { return identIncr; }
			set { identIncr = value; }
		}

		private decimal identSeed;
		[XmlSerializableAttribute]
		public decimal IdentSeed
		{
			get { return identSeed; }
			set { identSeed = value; }
		}
		

		/// <summary>
		/// Turns true on the first call to any of the three ANSI setters, even one that stores
		/// false, and nothing here resets it. GetAnsiOptions writes SET lines only while it is
		/// true. Setting only IsAnsiNullsOn = true yields ANSI_NULLS ON with QUOTED_IDENTIFIER OFF
		/// and ANSI_PADDING OFF.
		/// </summary>
		private bool isAnsiOptionsUsed;
		private bool isAnsiNullsOn;
		[XmlSerializableAttribute]
		public bool IsAnsiNullsOn
		{
			get { return isAnsiNullsOn; }
			set
			{
				isAnsiNullsOn = value;
				isAnsiOptionsUsed = true;
			}
		}

		private bool isQuotedIdentifierOn;
		[XmlSerializableAttribute]
		public bool IsQuotedIdentifierOn
		{
			get { return isQuotedIdentifierOn; }
			set
			{
				isQuotedIdentifierOn = value;
				isAnsiOptionsUsed = true;
			}
		}

		private bool isAnsiPaddingOn;
		[XmlSerializableAttribute]
		public bool IsAnsiPaddingOn
		{
			get { return isAnsiPaddingOn; }
			set
			{
				isAnsiPaddingOn = value;
				isAnsiOptionsUsed = true;
			}
		}

		/// <summary>
		/// The first computed column ends the scan; an empty table gives false.
		/// </summary>
		public virtual bool HasComputedColumns
		{
			get
			{
				foreach (SqlColumn column in Columns)
					if (column.IsComputed)
						return true;
				return false;
			}
		}


		/// <summary>
		/// IgnoreANSIOptions suppresses the output, but IgnoreOptions overrides it and forces the
		/// output back. GetAnsiOptions repeats the same tests, so this method adds only the write
		/// and the flush.
		/// </summary>
		public virtual void ScriptAnsi(StreamWriter script)
		{
			if(!Formater.Options.IgnoreANSIOptions || Formater.Options.IgnoreOptions)
				if (isAnsiOptionsUsed)
				{
					script.Write(GetAnsiOptions());
					script.Flush();
				}
		}

		/// <summary>
		/// Builds the SET block that precedes CREATE TABLE, or an empty string when ANSI options
		/// are suppressed or were never set. ANSI_NULLS and QUOTED_IDENTIFIER each end with
		/// Formater.Cr. ANSI_PADDING has no Cr of its own and is followed directly by
		/// Formater.Delimiter; with IgnoreAnsiPadding set, the delimiter follows the
		/// QUOTED_IDENTIFIER line instead.
		/// </summary>
		public virtual string GetAnsiOptions()
		{
			StringBuilder script = new StringBuilder();
			if (!Formater.Options.IgnoreANSIOptions || Formater.Options.IgnoreOptions)
				if (isAnsiOptionsUsed)
				{
					script.AppendFormat("SET ANSI_NULLS {0}{1}",
					    isAnsiNullsOn ? "ON" : "OFF", Formater.Cr);
					script.AppendFormat("SET QUOTED_IDENTIFIER {0}{1}",
					    isQuotedIdentifierOn ? "ON" : "OFF", Formater.Cr);
                    if (!Formater.Options.IgnoreAnsiPadding)
					{
						// A memory-optimized table always gets ANSI_PADDING ON, whatever
						// isAnsiPaddingOn holds.
						Sql2014Table sql2014Table = this as Sql2014Table;
						if(sql2014Table != null && sql2014Table.IsMemoryOptimized)
							script.AppendFormat("SET ANSI_PADDING ON");
						else
							script.AppendFormat("SET ANSI_PADDING {0}",										
									isAnsiPaddingOn ? "ON" : "OFF");
					}
					script.Append(Formater.Delimiter);
				}
			return script.ToString();
		}

		
		/// <summary>
		/// Guards AddIndex against a repeated Id. Removal from indexes goes by Key, while removal
		/// from this lookup goes by Id.
		/// </summary>
		private readonly SubObjectsByIdCollection indexesById = new SubObjectsByIdCollection();
		public SubObjectsByIdCollection IndexesById
		{
			get { return indexesById; }
		}
		
		private readonly SubObjectsCollection indexes = new SubObjectsCollection("Indexes");
		[XmlSerializableMember]
		public SubObjectsCollection Indexes
		{
			get { return indexes; }
		}

		/// <summary>
		/// A repeated Id adds nothing to indexes or indexesById. AddIndexed is still called, but it
		/// also ignores an Id already present. Because indexedById is shared with uniques and the
		/// primary key, an index whose Id is already used by one of those stays out of it.
		/// </summary>
		public void AddIndex(SqlIndex index)
		{
			if (!indexesById.Contains(index.Id))
			{
				indexes.Add(index);
				indexesById.Add(index.Id, index);
			}
			AddIndexed(index);
		}
		
		/// <summary>
		/// Reached only through RemoveSubObject. It undoes all three registrations that AddIndex
		/// makes.
		/// </summary>
		private void RemoveIndex(SqlIndex index)
		{
			indexes.Remove(index.Key); 
			indexesById.Remove(index.Id);
			RemoveIndexed(index);                            
		}


		/// <summary>
		/// Scripts the create indexes.
		/// </summary>
		/// <param name="script">The script.</param>
		public void ScriptCreateIndexes(StreamWriter script)
		{
			Indexes.ScriptCreate(script);
		}

		/// <summary>
		/// Scripts the drop indexes.
		/// </summary>
		/// <param name="script">The script.</param>
		public void ScriptDropIndexes(StreamWriter script)
		{
			Indexes.ScriptDrop(script);
		}

		/// <summary>
		/// One full-text index per table rather than a collection, serialized under the element
		/// name FulltextIndex. RemoveSubObject sets it back to null.
		/// </summary>
		private SqlFulltextIndex fulltextIndex;
		[XmlSerializableMember("FulltextIndex")]
		public SqlFulltextIndex FulltextIndex
		{
			get { return fulltextIndex; }
			set { fulltextIndex = value; }
		}

		/// <summary>
		/// Scripts the create full text index.
		/// </summary>
		/// <param name="script">The script.</param>
		public void ScriptCreateFulltextIndexes(StreamWriter script)
		{
			// When this option is set, full-text indexes are left out of both the create and the
			// drop scripts for the table.
			if (Formater.Options.DontScriptFulltextIndexesInsideTable)
				return;
			if (FulltextIndex != null)
				FulltextIndex.ScriptCreate(script);
		}

		/// <summary>
		/// Scripts the drop full text indexes.
		/// </summary>
		/// <param name="script">The script.</param>
		public void ScriptDropFulltextIndexes(StreamWriter script)
		{
			if (Formater.Options.DontScriptFulltextIndexesInsideTable)
				return;
			if (FulltextIndex != null)
				FulltextIndex.ScriptDrop(script);
		}


		private readonly SubObjectsByIdCollection uniquesById = new SubObjectsByIdCollection();
		public SubObjectsByIdCollection UniquesById
		{
			get { return uniquesById; }
		}
		
		private readonly SubObjectsCollection uniques = new SubObjectsCollection("Uniques");
		[XmlSerializableMember]
		public SubObjectsCollection Uniques
		{
			get { return uniques; }
		}

		/// <summary>
		/// Same guard as AddIndex: a duplicate Id is ignored, and the unique also enters the shared
		/// indexedById.
		/// </summary>
		public void AddUnique(SqlUnique unique)
		{
			if (!uniquesById.Contains(unique.Id))
			{
				uniques.Add(unique);
				uniquesById.Add(unique.Id, unique);
			}
			AddIndexed(unique);
		}

		private void RemoveUnique(SqlUnique unique)
		{
			uniques.Remove(unique.Key);
			uniquesById.Remove(unique.Id);
			RemoveIndexed(unique);                            
		}

		/// <summary>
		/// Scripts the create uniques.
		/// </summary>
		/// <param name="script">The script.</param>
		public virtual void ScriptCreateUniques(StreamWriter script)
		{
			Uniques.ScriptCreate(script);
		}



		/// <summary>
		/// Scripts the drop uniques.
		/// </summary>
		/// <param name="script">The script.</param>
		public void ScriptDropUniques(StreamWriter script)
		{
			Uniques.ScriptDrop(script);
		}


		private readonly SubObjectsByIdCollection checksById = new SubObjectsByIdCollection();
		public SubObjectsByIdCollection ChecksById
		{
			get { return checksById; }
		}
		
		private readonly SubObjectsCollection checks = new SubObjectsCollection("Checks");
		[XmlSerializableMember]
		public SubObjectsCollection Checks
		{
			get { return checks; }
		}

		/// <summary>
		/// Adds to both collections with no duplicate test, unlike AddIndex and AddUnique. Checks
		/// never enter indexedById.
		/// </summary>
		public void AddCheck(SqlCheckConstraint check)
		{
			checks.Add(check);
			checksById.Add(check.Id, check);
		}

		private void RemoveCheck(SqlCheckConstraint check)
		{
			checks.Remove(check.Key);
			checksById.Remove(check.Id);
		}

		/// <summary>
		/// Scripts the create checks.
		/// </summary>
		/// <param name="script">The script.</param>
		public virtual void ScriptCreateChecks(StreamWriter script)
		{
			Checks.ScriptCreate(script);
		}

		/// <summary>
		/// Scripts the drop checks.
		/// </summary>
		/// <param name="script">The script.</param>
		public void ScriptDropChecks(StreamWriter script)
		{
			Checks.ScriptDrop(script);
		}


		private readonly SubObjectsByIdCollection defaultsById = new SubObjectsByIdCollection();
		public SubObjectsByIdCollection DefaultsById
		{
			get { return defaultsById; }
		}
		
		private readonly SubObjectsCollection defaults = new SubObjectsCollection("Defaults");

		[XmlSerializableMember]
		public SubObjectsCollection Defaults
		{
			get { return defaults; }
		}

		/// <summary>
		/// Same shape as AddCheck: both collections, no duplicate test and no indexedById entry.
		/// </summary>
		public void AddDefault(SqlDefaultConstraint defaultConstraint)
		{
			defaults.Add(defaultConstraint);
			defaultsById.Add(defaultConstraint.Id, defaultConstraint);
		}

		private void RemoveDefault(SqlDefaultConstraint defaultConstraint)
		{
			defaults.Remove(defaultConstraint.Key);
			defaultsById.Remove(defaultConstraint.Id);
		}

		/// <summary>
		/// Scripts the create defaults.
		/// </summary>
		/// <param name="script">The script.</param>
		public virtual void ScriptCreateDefaults(StreamWriter script)
		{
			Defaults.ScriptCreate(script);
		}

		/// <summary>
		/// Scripts the drop defaults.
		/// </summary>
		/// <param name="script">The script.</param>
		public void ScriptDropDefaults(StreamWriter script)
		{
			Defaults.ScriptDrop(script);
		}


		/// <summary>
		/// Gets the bound defaults by id.
		/// </summary>
		/// <value>The bound defaults by id.</value>
		
		private readonly SubObjectsByIdCollection boundDefaultsById = new SubObjectsByIdCollection();
		public SubObjectsByIdCollection BoundDefaultsById
		{
			get { return boundDefaultsById; }
		}
		
		private readonly SubObjectsCollection boundDefaults = new SubObjectsCollection("BoundDefaults");
		[XmlSerializableMember]
		public SubObjectsCollection BoundDefaults
		{
			get { return boundDefaults; }
		}

		/// <summary>
		/// Adds the bound default.
		/// </summary>
		/// <param name="boundDefault">The bound default.</param>
		public void AddBoundDefault(SqlBoundDefault boundDefault)
		{
			// The keyed collection uses "ColumnName.Name" with invariant formatting, so default
			// DF_Zero bound to column Status is keyed Status.DF_Zero. Two entries with the same Id
			// but different ColumnName both land in boundDefaults, while boundDefaultsById keeps
			// only the first.
			boundDefaults.Add(string.Format(CultureInfo.InvariantCulture, "{0}.{1}", boundDefault.ColumnName, boundDefault.Name),
							boundDefault);
			if (!boundDefaultsById.Contains(boundDefault.Id))
				boundDefaultsById.Add(boundDefault.Id, boundDefault);
		}

		/// <summary>
		/// Removes the bound default.
		/// </summary>
		/// <param name="boundDefault">The bound default.</param>
		private void RemoveBoundDefault(SqlBoundDefault boundDefault)
		{
			// The key is rebuilt from ColumnName and Name, so removal finds the entry only if
			// neither value changed since the add.
			boundDefaults.Remove(string.Format(CultureInfo.InvariantCulture, "{0}.{1}", boundDefault.ColumnName, boundDefault.Name));
			boundDefaultsById.Remove(boundDefault.Id);
		}

		/// <summary>
		/// Scripts the create bound defaults.
		/// </summary>
		/// <param name="script">The script.</param>
		public void ScriptCreateBoundDefaults(StreamWriter script)
		{
			BoundDefaults.ScriptCreate(script);
		}

		/// <summary>
		/// Scripts the drop bound defaults.
		/// </summary>
		/// <param name="script">The script.</param>
		public void ScriptDropBoundDefaults(StreamWriter script)
		{
			BoundDefaults.ScriptDrop(script);
		}


		/// <summary>
		/// Gets the bound rules by id.
		/// </summary>
		/// <value>The bound rules by id.</value>		
		private readonly SubObjectsByIdCollection boundRulesById = new SubObjectsByIdCollection();
		public SubObjectsByIdCollection BoundRulesById
		{
			get { return boundRulesById; }
		}

		
		private readonly SubObjectsCollection boundRules = new SubObjectsCollection("BoundRules");

		[XmlSerializableMember]
		public SubObjectsCollection BoundRules
		{
			get { return boundRules; }
		}

		/// <summary>
		/// Adds the bound rule.
		/// </summary>
		/// <param name="boundRule">The bound rule.</param>
		public void AddBoundRule(SqlBoundRule boundRule)
		{
			// Uses the same column-and-name key as bound defaults: rule R1 on column Age is keyed
			// Age.R1. Only the first object per Id enters boundRulesById.
			boundRules.Add(string.Format(CultureInfo.InvariantCulture, "{0}.{1}", boundRule.ColumnName, boundRule.Name),
							boundRule);
			if (!boundRulesById.Contains(boundRule.Id))
				boundRulesById.Add(boundRule.Id, boundRule);
		}

		/// <summary>
		/// Removes the bound rule.
		/// </summary>
		/// <param name="boundRule">The bound rule.</param>
		private void RemoveBoundRule(SqlBoundRule boundRule)
		{
			boundRules.Remove(string.Format(CultureInfo.InvariantCulture, "{0}.{1}", boundRule.ColumnName, boundRule.Name));
			boundRulesById.Remove(boundRule.Id);
		}

		/// <summary>
		/// Scripts the create bound rules.
		/// </summary>
		/// <param name="script">The script.</param>
		public void ScriptCreateBoundRules(StreamWriter script)
		{
			BoundRules.ScriptCreate(script);
		}

		/// <summary>
		/// Scripts the drop bound rules.
		/// </summary>
		/// <param name="script">The script.</param>
		public void ScriptDropBoundRules(StreamWriter script)
		{
			BoundRules.ScriptDrop(script);
		}


		/// <summary>
		/// Gets the foreign keys by id.
		/// </summary>
		/// <value>Foreign keys by id.</value>
		
		private readonly SubObjectsByIdCollection foreignKeysById = new SubObjectsByIdCollection();
		public SubObjectsByIdCollection ForeignKeysById
		{
			get { return foreignKeysById; }
		}

		private readonly SubObjectsCollection foreignKeys = new SubObjectsCollection("ForeignKeys");
		[XmlSerializableMember]
		public SubObjectsCollection ForeignKeys
		{
			get { return foreignKeys; }
		}

		/// <summary>
		/// Filed in both collections with no duplicate test.
		/// </summary>
		public void AddForeignKey(SqlForeignKey foreignKey)
		{
			foreignKeys.Add(foreignKey);
			foreignKeysById.Add(foreignKey.Id, foreignKey);
		}

		private void RemoveForeignKey(SqlForeignKey foreignKey)
		{
			foreignKeys.Remove(foreignKey.Key);
			foreignKeysById.Remove(foreignKey.Id);
		}

		/// <summary>
		/// Scripts the create foreign keys.
		/// </summary>
		/// <param name="script">The script.</param>
		public virtual void ScriptCreateForeignKeys(StreamWriter script)
		{
			ForeignKeys.ScriptCreate(script);
		}

		/// <summary>
		/// Scripts the drop foreign keys.
		/// </summary>
		/// <param name="script">The script.</param>
		public void ScriptDropForeignKeys(StreamWriter script)
		{
			ForeignKeys.ScriptDrop(script);
		}


		/// <summary>
		/// Gets the references by id.
		/// </summary>
		/// <value>The references by id.</value>		
		private readonly SubObjectsByIdCollection referencesById = new SubObjectsByIdCollection();
		public SubObjectsByIdCollection ReferencesById
		{
			get { return referencesById; }
		}

		private readonly SubObjectsCollection references = new SubObjectsCollection("References");
		[XmlSerializableMember]
		public SubObjectsCollection References
		{
			get { return references; }
		}

		/// <summary>
		/// Fills both the keyed collection and referencesById; RemoveReference undoes both.
		/// </summary>
		public void AddReference(SqlReference reference)
		{
			references.Add(reference);
			referencesById.Add(reference.Id, reference);
		}

		private void RemoveReference(SqlReference reference)
		{
			references.Remove(reference.Key);
			referencesById.Remove(reference.Id);
		}

		/// <summary>
		/// Scripts the create references.
		/// </summary>
		/// <param name="script">The script.</param>
		public virtual void ScriptCreateReferences(StreamWriter script)
		{
			References.ScriptCreate(script);
		}

		/// <summary>
		/// Scripts the drop references.
		/// </summary>
		/// <param name="script">The script.</param>
		public void ScriptDropReferences(StreamWriter script)
		{
			References.ScriptDrop(script);
		}


		/// <summary>
		/// Statistics have no by-id companion, and RemoveStatistics removes by Key alone.
		/// </summary>
		private readonly SubObjectsCollection statisticsCollection = new SubObjectsCollection("StatistisCollection");
		[XmlSerializableMember]
		public SubObjectsCollection Statistics
		{
			get { return statisticsCollection; }
		}

		public void AddStatistics(SqlStatistics statistics)
		{
			statisticsCollection.Add(statistics);
		}
		
		private void RemoveStatistics(SqlStatistics statistics)
		{
			statisticsCollection.Remove(statistics.Key);
		}


		/// <summary>
		/// Scripts the create statistics.
		/// </summary>
		/// <param name="script">The script.</param>
		public void ScriptCreateStatistics(StreamWriter script)
		{
			Statistics.ScriptCreate(script);
		}

		/// <summary>
		/// Scripts the drop statistics.
		/// </summary>
		/// <param name="script">The script.</param>
		public void ScriptDropStatistics(StreamWriter script)
		{
			Statistics.ScriptDrop(script);
		}

		
		/// <summary>
		/// Keyed by Id; AddPrimaryKey keeps it to at most one entry.
		/// </summary>
		private readonly SubObjectsCollection primaryKeys = new SubObjectsCollection("PrimaryKeys");
		[XmlSerializableMember]
		public SubObjectsCollection PrimaryKeys
		{
			get { return primaryKeys; }
		}

		/// <summary>
		/// Keeps a single primary key: the collection is cleared, the new key filed by Id, the old
		/// key taken out of indexedById, the new one added there, and the field set last. Removing
		/// first matters when the Ids coincide. Replacing key 7 with another key 7 would otherwise
		/// leave the old object in indexedById, because AddIndexed skips an Id already present.
		/// </summary>
		public void AddPrimaryKey(SqlPrimaryKey primaryKey)
		{
			if (primaryKeys.Count > 0)
				primaryKeys.Clear();
			primaryKeys.Add(primaryKey.Id, primaryKey);
			if (PrimaryKey != null)
				RemoveIndexed(PrimaryKey);
			AddIndexed(primaryKey);
			this.primaryKey = primaryKey;
		}

		/// <summary>
		/// Clears the primaryKey field only when the removed key has the current key's Id. The
		/// collection and indexedById entries are removed by Id either way.
		/// </summary>
		private void RemovePrimaryKey(SqlPrimaryKey primaryKey)
		{
			primaryKeys.Remove(primaryKey.Id);
			RemoveIndexed(primaryKey);
			if (PrimaryKey != null && primaryKey.Id == PrimaryKey.Id)
				this.primaryKey = null;
		}

		/// <summary>
		/// Protected, so subclasses reach it directly. The public setter routes through
		/// AddPrimaryKey, which keeps the collection and indexedById in step with the field.
		/// </summary>
		protected SqlPrimaryKey primaryKey;
		
		public SqlPrimaryKey PrimaryKey
		{
			get { return primaryKey; }
			set { AddPrimaryKey(value); }
		}

		/// <summary>
		/// Scripts the create primary key.
		/// </summary>
		/// <param name="script">The script.</param>
		public virtual void ScriptCreatePrimaryKey(StreamWriter script)
		{
			// Writes nothing when there is no primary key.
			if (HasPrimaryKey)
				PrimaryKey.ScriptCreate(script);
		}

		/// <summary>
		/// Scripts the drop primary key.
		/// </summary>
		/// <param name="script">The script.</param>
		public void ScriptDropPrimaryKey(StreamWriter script)
		{
			if (HasPrimaryKey)
				PrimaryKey.ScriptDrop(script);
		}


		/// <summary>
		/// Plain stored Id. The FileGroup setter does not change it, and RemoveSubObject resets it
		/// to 0 when the file group is removed.
		/// </summary>
		private int fileGroupId;
		[XmlSerializableAttribute]
		public int FileGroupId
		{
			get { return fileGroupId; }
			set { fileGroupId = value; }
		}

		private int fileGroupImageId;
		[XmlSerializableAttribute]
		public int FileGroupImageId
		{
			get { return fileGroupImageId; }
			set { fileGroupImageId = value; }
		}

		private SqlFileGroup fileGroup;
		
		/// <summary>
		/// Passes this table's formater to the assigned group so both use the same Formater. A null
		/// value is stored without that step.
		/// </summary>
		public SqlFileGroup FileGroup
		{
			get { return fileGroup; }
			set 
			{ 
				fileGroup = value;
				if(fileGroup != null)
					fileGroup.Formater = this.formater;
			}
		}
		

		[XmlSerializableAttribute]
		private string fileGroupName;
		
		/// <summary>
		/// Prefers the attached FileGroup's Name. With no group attached, the setter stores the
		/// value and the getter returns it; once a group is attached, sets are ignored. Set to FG1
		/// with no group, it reads FG1; after FileGroup is set to a group named DATA, it reads DATA
		/// while FG1 stays stored.
		/// </summary>
		public string FileGroupName
		{
			get
			{
				if (FileGroup == null)
					return fileGroupName;
				else
					return FileGroup.Name;
			}
			set
			{
				if (FileGroup == null)
					fileGroupName = value;
			}
		}
		
		/// <summary>
		/// Empty for Azure targets or an empty name; otherwise the name passed through
		/// Formater.SquareQuoted.
		/// </summary>
		public virtual string FileGroupStatement
		{
			get
			{
				if(IsScriptForAzure)
					return string.Empty;
				if (string.IsNullOrEmpty(FileGroupName))
					return string.Empty;
				return Formater.SquareQuoted(FileGroupName);
			}
		}

		private SqlFileGroup fileGroupImage;
		
		/// <summary>
		/// Unlike the FileGroup setter, this setter does not pass the formater on.
		/// </summary>
		public SqlFileGroup FileGroupImage
		{
			get { return fileGroupImage; }
			set { fileGroupImage = value; }
		}

		[XmlSerializableAttribute]
		private string fileGroupImageName;
		/// <summary>
		/// Same rule as FileGroupName: an attached FileGroupImage wins, and sets are ignored while
		/// one is attached.
		/// </summary>
		public string FileGroupImageName
		{
			get
			{
				if (FileGroupImage == null)
					return fileGroupImageName;
				else
					return FileGroupImage.Name;
			}
			set
			{
				if (FileGroupImage == null)
					fileGroupImageName = value;
			}
		}

		/// <summary>
		/// Falls back to [PRIMARY] for an empty name. ScriptTableBody calls this only after
		/// checking that the name is non-empty, so that call never reaches the fallback.
		/// </summary>
		public virtual string FileGroupImageStatement
		{
			get
			{
				if (string.IsNullOrEmpty(FileGroupImageName))
					return "[PRIMARY]";
				return Formater.SquareQuoted(FileGroupImageName);
			}
		}

		/// <summary>
		/// Gates trigger scripting on its own: ScriptCreateTriggers and ScriptDropTriggers write
		/// nothing while it is false, even if Triggers has entries. AddTrigger does not set it.
		/// </summary>
		private bool hasTriggers;
		
		public bool HasTriggers
		{
			get { return hasTriggers; }
			set { hasTriggers = value; }
		}

		
		private readonly ObjectsCollection triggers = new ObjectsCollection("Triggers");

		public ObjectsCollection Triggers
		{
			get { return triggers; }
		}

		/// <summary>
		/// Null and an Id already present are ignored, so adding the same trigger twice keeps one
		/// entry.
		/// </summary>
		internal void AddTrigger(SqlTrigger trigger)
		{
			if (trigger == null)
				return;
			if (triggers.Contains(trigger.Id))
				return;
			triggers.Add(trigger.Id, trigger);
		}

		private void RemoveTrigger(SqlTrigger trigger)
		{
			if (trigger == null)
				return;
			triggers.Remove(trigger.Id);
		}

		/// <summary>
		/// Writes triggers only when the IncludeTriggers option is on and hasTriggers is true.
		/// </summary>
		private void ScriptCreateTriggers(StreamWriter script)
		{
			if (!Formater.Options.IncludeTriggers)
				return;
			if (!hasTriggers)
				return;
			if (triggers == null)
				return;
			triggers.ScriptCreate(script);
		}

		private void ScriptDropTriggers(StreamWriter script)
		{
			if (!Formater.Options.IncludeTriggers)
				return;
			if (!hasTriggers)
				return;
			if (triggers == null)
				return;
			triggers.ScriptDrop(script);
		}


		/// <summary>
		/// Removes the sub object.
		/// </summary>
		/// <param name="subObject">The sub object.</param>
		public virtual void RemoveSubObject(object subObject)
		{
			if(subObject == null)
				return;
			if (subObject is SqlIndex)
				RemoveIndex((SqlIndex) subObject);
			else if (subObject is SqlFulltextIndex)
			{
				if (((SqlFulltextIndex) subObject).Key.Equals(fulltextIndex.Key))
					fulltextIndex = null;
			}
			else if (subObject is SqlUnique)
				RemoveUnique((SqlUnique) subObject);
			else if (subObject is SqlCheckConstraint)
				RemoveCheck((SqlCheckConstraint) subObject);
			else if (subObject is SqlDefaultConstraint)
				RemoveDefault((SqlDefaultConstraint) subObject);
			else if (subObject is SqlBoundDefault)
				RemoveBoundDefault((SqlBoundDefault) subObject);
			else if (subObject is SqlBoundRule)
				RemoveBoundRule((SqlBoundRule) subObject);
			else if (subObject is SqlForeignKey)
				RemoveForeignKey((SqlForeignKey) subObject);
			else if (subObject is SqlReference)
				RemoveReference((SqlReference) subObject);
			else if (subObject is SqlStatistics)
				RemoveStatistics((SqlStatistics) subObject);
			else if (subObject is SqlPrimaryKey)
				RemovePrimaryKey((SqlPrimaryKey) subObject);
			else if (subObject is SqlFileGroup)
			{
				// Removing the file group also clears the text-image group and sets both Ids to 0.
				// The stored names and the FILESTREAM group are left alone.
				if (fileGroup != null && ((SqlFileGroup) subObject).Key.Equals(fileGroup.Key))
				{
					fileGroup = null;
					fileGroupId = 0;
					fileGroupImage = null;
					fileGroupImageId = 0;
				}
			}
			else if (subObject is SqlTrigger)
				RemoveTrigger((SqlTrigger) subObject);
		}


		/// <summary>
		/// Gets the members collection by class name.
		/// </summary>
		/// <param name="className">Name of the class.</param>
		public SubObjectsCollection GetMembersCollectionByClassName(string className)
		{
			if (!memberCollections.ContainsKey(className))
				return null;
			return memberCollections[className] as SubObjectsCollection;
		}


		/// <summary>
		/// Gets a value indicating whether this instance has primary key.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance has primary key; otherwise, <c>false</c>.
		/// </value>
		public bool HasPrimaryKey
		{
			get { return PrimaryKey != null; }
		}

		/// <summary>
		/// Gets a value indicating whether this instance has foreign keys.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance has foreign keys; otherwise, <c>false</c>.
		/// </value>
		public bool HasForeignKeys
		{
			// The same count decides whether the foreign-key-only ScriptCreate overload builds a
			// separate foreignKeyPart.
			get { return ForeignKeys.Count > 0; }
		}

		/// <summary>
		/// Gets a value indicating whether this instance has references.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance has references; otherwise, <c>false</c>.
		/// </value>
		public bool HasReferences
		{
			get { return References.Count > 0; }
		}

		/// <summary>
		/// Gets a value indicating whether this instance has uniques.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance has uniques; otherwise, <c>false</c>.
		/// </value>
		public bool HasUniques
		{
			get { return Uniques.Count > 0; }
		}

		/// <summary>
		/// Gets a value indicating whether this instance has checks.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance has checks; otherwise, <c>false</c>.
		/// </value>
		public bool HasChecks
		{
			get { return Checks.Count > 0; }
		}

		/// <summary>
		/// Gets a value indicating whether this instance has defaults.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance has defaults; otherwise, <c>false</c>.
		/// </value>
		public bool HasDefaults
		{
			get { return Defaults.Count > 0; }
		}

		/// <summary>
		/// Gets a value indicating whether this instance has bound rules.
		/// </summary>
		/// <value><c>true</c> if this instance has bound rules; otherwise, <c>false</c>.</value>
		public bool HasBoundRules
		{
			get { return BoundRules.Count > 0; }
		}

		/// <summary>
		/// Gets a value indicating whether this instance has bound defaults.
		/// </summary>
		/// <value><c>true</c> if this instance has bound defaults; otherwise, <c>false</c>.</value>
		public bool HasBoundDefaults
		{
			get { return BoundDefaults.Count > 0; }
		}

		/// <summary>
		/// Gets a value indicating whether this instance has indexes.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance has indexes; otherwise, <c>false</c>.
		/// </value>
		public bool HasIndexes
		{
			get { return Indexes.Count > 0; }
		}

		/// <summary>
		/// Gets a value indicating whether this instance has identity.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance has identity; otherwise, <c>false</c>.
		/// </value>
		public bool HasIdentity
		{
			// Reflects the last identity column recorded by AddColumn; RemoveColumn does not reset
			// it.
			get { return IdentityColumn != null; }
		}

		/// <summary>
		/// Gets a value indicating whether this instance has row GUID col.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance has row GUID col; otherwise, <c>false</c>.
		/// </value>
		public bool HasRowGuidCol
		{
			get { return RowGuidColumn != null; }
		}

		/// <summary>
		/// Gets a value indicating whether this instance has timestamp.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance has timestamp; otherwise, <c>false</c>.
		/// </value>
		public bool HasTimestamp
		{
			get { return TimestampColumn != null; }
		}

		/// <summary>
		/// Stored as given; nothing in this class derives or updates it.
		/// </summary>
		private long rowCount;
		[XmlSerializableAttribute]
		public long RowCount
		{
			get { return rowCount; }
			set { rowCount = value; }
		}

		/// <summary>
		/// Shared Id lookup for indexes, uniques and the primary key. Entries come only through
		/// AddIndexed, and the first object with a given Id keeps the slot.
		/// </summary>
		private readonly SubObjectsByIdCollection indexedById
			= new SubObjectsByIdCollection("Indexed members");

		public SubObjectsByIdCollection IndexedById
		{
			get { return indexedById; }
		}

		/// <summary>
		/// Returns true when the object was added and false when its Id was already taken. The
		/// callers in this class ignore the result.
		/// </summary>
		internal bool AddIndexed(SqlIndexedConstraint obj)
		{
			if (!IsIndexed(obj.Id))
			{
				indexedById.Add(obj.Id, obj);
				return true;
			}
			return false;
		}

		internal bool IsIndexed(int indexId)
		{
			return indexedById.Contains(indexId);
		}

		internal void RemoveIndexed(SqlIndexedConstraint obj)
		{
			indexedById.Remove(obj.Id);
		}

		/// <summary>
		/// Returns null for an unknown Id. The direct cast matches what AddIndexed stores.
		/// </summary>
		public SqlIndexedConstraint GetIndexedMemberById(int indexId)
		{
			if (!indexedById.Contains(indexId))
				return null;
			return (SqlIndexedConstraint) indexedById[indexId];
		}

		/// <summary>
		/// Linear scan by exact Name. Returns the first match in the collection's enumeration
		/// order, or null if there is none.
		/// </summary>
		public SqlIndexedConstraint GetIndexedMemberByName(string name)
		{
			foreach (SqlSubObject subObject in indexedById)
				if (subObject.Name == name)
					return subObject as SqlIndexedConstraint;
			return null;
		}

		/// <summary>
		/// ScriptDropBody upper-cases this value, which gives DROP TABLE.
		/// </summary>
		public override string ObjectClassName
		{
			get { return "Table"; }
		}

		/// <summary>
		/// Scripts under the table's own QualifiedName; the string overload lets a caller
		/// substitute another name.
		/// </summary>
		public virtual string ScriptTableBody()
		{
			return ScriptTableBody(QualifiedName);
		}
    
		protected virtual void ScriptTableHeader(StringBuilder script)
		{
			ScriptTableHeader(QualifiedName, script);
		}

		/// <summary>
		/// Builds the CREATE TABLE statement. It writes the header with its parenthesised body,
		/// then storage clauses, WITH options and graph markers, each behind its own compatibility
		/// test, and finally the delimiter. Storage clauses (ON, FILESTREAM_ON, TEXTIMAGE_ON,
		/// compression WITH) need three conditions: file groups are not ignored or IgnoreOptions is
		/// set, the target is not Azure V11, and the table is not memory-optimized, external or a
		/// graph table.
		/// </summary>
		public virtual string ScriptTableBody(string tableName)
		{
			StringBuilder script = new StringBuilder();
			Sql2016Table table2016 = this as Sql2016Table;
			Sql2014Table sql2014Table = this as Sql2014Table;
			Sql2017Table sql2017Table = this as Sql2017Table;
			ScriptTableHeader(tableName, script);
			if (!Formater.Options.IgnoreFileGroups || Formater.Options.IgnoreOptions)
				if (!IsScriptForAzureV11)
				{
					if (sql2014Table == null || !sql2014Table.IsMemoryOptimized)
					{
						if (table2016 == null || !table2016.IsExternal)
						{
							if (sql2017Table == null || !sql2017Table.IsGraphTable)
							{
								// ON needs both a non-empty FileGroupName and a non-Azure target.
								if (!string.IsNullOrEmpty(FileGroupName) && !IsScriptForAzure)
									script.AppendFormat(" ON {0}", FileGroupStatement);
								if (Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2008R2 || IsScriptForAzure)
								{
									if(!string.IsNullOrEmpty(FileStreamGroupName))
										script.AppendFormat(" FILESTREAM_ON {0}", Formater.SquareQuoted(FileStreamGroupName));
								}
								// TEXTIMAGE_ON is written only when the table sits on something
								// other than a Sql2005PartitionScheme and has a large-value column
								// other than FILESTREAM. A table whose only (max) column is
								// FILESTREAM gets no TEXTIMAGE_ON.
								if (!string.IsNullOrEmpty(FileGroupImageName) && !(FileGroup is Sql2005PartitionScheme)
									&& HasBlobs2(true))
									script.AppendFormat(" TEXTIMAGE_ON {0}", FileGroupImageStatement);
								// The base DataCompressionOption returns empty, so only a subclass
								// that returns option text adds a WITH line here, indented by
								// Formater.Tab.
								string compressionOption = DataCompressionOption();
								if(!string.IsNullOrEmpty(compressionOption))
									script.AppendFormat(string.Format(CultureInfo.InvariantCulture, "\r\n{0}WITH ({1})", Formater.Tab, compressionOption), new object[0]);
							}
						}
					}
				}
			// A memory-optimized table gets its own WITH clause. Durability SCHEMA_ONLY gives WITH
			// (MEMORY_OPTIMIZED=ON, DURABILITY=SCHEMA_ONLY); an empty Durability leaves only
			// MEMORY_OPTIMIZED=ON.
			if (Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2014 || IsScriptForAzureV12Compatible)
			{
				string withOptions = "";
				if (sql2014Table != null)
				{
					if (sql2014Table.IsMemoryOptimized)
					{
						withOptions = "MEMORY_OPTIMIZED=ON";
						if (!string.IsNullOrEmpty(sql2014Table.Durability))
							withOptions += ", DURABILITY=" + sql2014Table.Durability;
						if (!string.IsNullOrEmpty(withOptions))
							script.AppendFormat(
								string.Format(CultureInfo.InvariantCulture,
											"\r\nWITH ({0})",
											withOptions), new object[0]);
					}
				}
			}

			// External, versioning and remote-archive options are chained in that order into one
			// list, each builder appending after a comma; an empty result adds no WITH. This
			// clause is separate from the memory-optimized one above, so each block that produces
			// text appends its own WITH line.
			if (Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2016 || IsScriptForAzureV12Compatible)
			{
				string withOptions = "";
				withOptions = ScriptExternalTableOptions(table2016, withOptions);
				withOptions = ScriptVersioningTableOptions(table2016, withOptions);
				withOptions = ScriptRemoteDataArchiveOptions(table2016, withOptions);
				if (!string.IsNullOrEmpty(withOptions))
					script.AppendFormat(
						string.Format(CultureInfo.InvariantCulture,
									  "\r\nWITH ({0})",
									  withOptions), new object[0]);
			}

			// Graph tables end with AS EDGE or AS NODE, each padded by a space on both sides. The
			// text is fixed, so the string.Format wrappers leave it unchanged.
			if (Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2017 || IsScriptForAzureV12Compatible)
			{
				if (sql2017Table != null) 
				{
					if(sql2017Table.IsGraphTable)
					{
						if (sql2017Table.IsEdge)
							script.AppendFormat(
								string.Format(CultureInfo.InvariantCulture,
											  " AS EDGE "), new object[0]);
						if (sql2017Table.IsNode)
							script.AppendFormat(
								string.Format(CultureInfo.InvariantCulture,
											  " AS NODE "), new object[0]);
					}
				}
			}

			// The delimiter closes the statement whenever anything was written.
			if (script.Length > 0)
				script.AppendFormat(Formater.Delimiter, new object[0]);
			return script.ToString();
		}

		/// <summary>
		/// Yields SYSTEM_VERSIONING = ON for a system-versioned temporal table, plus
		/// (HISTORY_TABLE=...) when a history table is set, appended to withOptionRoot after a
		/// comma if the root is non-empty. A history table named [hist].[Orders] under root
		/// LOCATION='x' gives LOCATION='x', SYSTEM_VERSIONING = ON (HISTORY_TABLE=[hist].[Orders]).
		/// Any other table returns the root unchanged.
		/// </summary>
		public string ScriptVersioningTableOptions(Sql2016Table table2016, string withOptionRoot)
		{
			string withOptions = "";


			if (table2016 != null)
			{
				if (table2016.TemporalType == TableTemporalType.SystemVersionedTemporal)
				{
					withOptions += "SYSTEM_VERSIONING = ON";
					if (table2016.HistoryTable != null)
					{
						// ManageOwners is switched off on the history table's options only while
						// its QualifiedName is read, then set back to its previous value.
						bool manageOwners = table2016.HistoryTable.Formater.Options.ManageOwners;
						table2016.HistoryTable.Formater.Options.ManageOwners = false;
						withOptions += string.Format(CultureInfo.InvariantCulture, " (HISTORY_TABLE={0})", table2016.HistoryTable.QualifiedName);
						table2016.HistoryTable.Formater.Options.ManageOwners = manageOwners;
					}
				}
			}

			string withString = withOptionRoot;
			if (!string.IsNullOrEmpty(withOptions))
			{
				if (!string.IsNullOrEmpty(withString))
					withString += ", " + withOptions;
				else
					withString = withOptions;
			}
			return withString;
		}

		/// <summary>
		/// Adds REMOTE_DATA_ARCHIVE = ON with its sub-options in parentheses, joined by a bare
		/// comma and with no space before the parenthesis. Predicate (dbo.f(x)), not paused,
		/// direction 0 yields REMOTE_DATA_ARCHIVE = ON(FILTER_PREDICATE = dbo.f(x),MIGRATION_STATE
		/// = OUTBOUND). The result joins withOptionRoot the same way as the other builders.
		/// </summary>
		public string ScriptRemoteDataArchiveOptions(Sql2016Table table2016, string withOptionRoot)
		{
			string withOptions = "";
			if (table2016 != null)
			{
				if (table2016.IsRemoteDataArchiveEnabled)
				{
					withOptions += string.Format(CultureInfo.InvariantCulture, "REMOTE_DATA_ARCHIVE = ON", new object[0]);
					List<string> optionsList = new List<string>();
					if (!string.IsNullOrEmpty(table2016.FilterPredicate))
					{
						string filerPredicate = table2016.FilterPredicate;
						// A predicate starting with an opening parenthesis loses its first and
						// last characters, whatever the last one is: (x > 1) becomes x > 1.
						if (filerPredicate.StartsWith("("))
							filerPredicate = filerPredicate.Substring(1, filerPredicate.Length - 2);
						optionsList.Add(string.Format(CultureInfo.InvariantCulture, "FILTER_PREDICATE = {0}", filerPredicate));
					}
					// Paused takes priority over direction. Direction 0 gives OUTBOUND, 1 gives
					// INBOUND, and any other value adds no MIGRATION_STATE.
					if (table2016.IsMigrationPaused)
						optionsList.Add("MIGRATION_STATE = PAUSED");
					else
						switch (table2016.MigrationDirection)
						{
							case 0:
								optionsList.Add("MIGRATION_STATE = OUTBOUND");
								break;
							case 1:
								optionsList.Add("MIGRATION_STATE = INBOUND");
								break;
						}
					if (optionsList.Count > 0)
						withOptions += string.Format(CultureInfo.InvariantCulture,
							"({0})", string.Join(",", optionsList.ToArray()));
				}
			}
			string withString = withOptionRoot;
			if (!string.IsNullOrEmpty(withOptions))
			{
				if (!string.IsNullOrEmpty(withString))
					withString += ", " + withOptions;
				else
					withString = withOptions;
			}
			return withString;
		}

		/// <summary>
		/// Lists external-table options in a fixed order, comma-separated. LOCATION, SCHEMA_NAME
		/// and OBJECT_NAME are single-quoted with embedded quotes doubled; the other values are
		/// inserted as given. Location o'data/ with data source ds yields LOCATION='o''data/',
		/// DATA_SOURCE=ds. A table that is not external returns the root unchanged.
		/// </summary>
		public string ScriptExternalTableOptions(Sql2016Table table2016, string withOptionRoot)
		{
			string withOptions = "";
			
			if(table2016 != null)
				if(table2016.IsExternal)
				{
					if (!string.IsNullOrEmpty(table2016.Location))
						withOptions += "LOCATION='" + table2016.Location.Replace("'", "''") + "'";
					if (!string.IsNullOrEmpty(table2016.DataSourceName))
					{
						if(withOptions.Length > 0)
							withOptions += ", ";
						withOptions += "DATA_SOURCE=" + table2016.DataSourceName;
					}
					if (!string.IsNullOrEmpty(table2016.FileFormatName))
					{
						if (withOptions.Length > 0)
							withOptions += ", ";
						withOptions += "FILE_FORMAT=" + table2016.FileFormatName;
					}

					if (!string.IsNullOrEmpty(table2016.RejectType))
					{
						if (withOptions.Length > 0)
							withOptions += ", ";
						withOptions += "REJECT_TYPE=" + table2016.RejectType;
					}

					if (!string.IsNullOrEmpty(table2016.RejectValue))
					{
						if (withOptions.Length > 0)
							withOptions += ", ";
						withOptions += "REJECT_VALUE=" + table2016.RejectValue;
					}

					if (!string.IsNullOrEmpty(table2016.RejectSampleValue))
					{
						if (withOptions.Length > 0)
							withOptions += ", ";
						withOptions += "REJECT_SAMPLE_VALUE=" + table2016.RejectSampleValue;
					}

					if (!string.IsNullOrEmpty(table2016.RemoteSchemaName))
					{
						if (withOptions.Length > 0)
							withOptions += ", ";
						withOptions += "SCHEMA_NAME='" + table2016.RemoteSchemaName.Replace("'", "''") + "'";
					}

					if (!string.IsNullOrEmpty(table2016.RemoteObjectName))
					{
						if (withOptions.Length > 0)
							withOptions += ", ";
						withOptions += "OBJECT_NAME='" + table2016.RemoteObjectName.Replace("'", "''") + "'";
					}

					if (!string.IsNullOrEmpty(table2016.DistributionType))
					{
						if (withOptions.Length > 0)
							withOptions += ", ";
						withOptions += "DISTRIBUTION=" + table2016.DistributionType;
					}
				}
			string withString = withOptionRoot;
			if(!string.IsNullOrEmpty(withOptions))
			{
				if(!string.IsNullOrEmpty(withString))
					withString += ", " + withOptions;
				else
					withString = withOptions;
			}
			return withString;
		}
    
		/// <summary>
		/// Writes CREATE TABLE, or CREATE EXTERNAL TABLE for an external table at Sql2016 or Azure
		/// V12. The parenthesised body is built in a separate buffer: columns, inline uniques and,
		/// from Sql2014, the inline primary key and hash indexes, joined by a comma and
		/// Formater.Cr.
		/// </summary>
		protected virtual void ScriptTableHeader(string tableName, StringBuilder _script)
		{
			Sql2016Table table2016 = this as Sql2016Table;
			bool isExternal = table2016 != null && table2016.IsExternal;
			_script.AppendFormat("CREATE {1}TABLE {0}", tableName, 
				(Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2016 
				|| IsScriptForAzureV12Compatible) && isExternal ? "EXTERNAL " : "");
			StringBuilder script = new StringBuilder();
			// The body starts with Formater.Cr so the first column sits on its own line. The parts
			// added after it each write their own leading comma, which assumes the column list
			// came first.
			script.AppendFormat("{1}{0}", ColumnsList(), formater.Cr);
			ScriptUniquesForColumnList(script);
			if (Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2014 || IsScriptForAzureV12Compatible)
			{
				if (PrimaryKey != null)
				{
					// PrimaryKey.ScriptCreate writes to a StreamWriter, so it is given one over a
					// MemoryStream and the text is read back. An empty result adds nothing.
					MemoryStream memoryStream = new MemoryStream();
					string primaryKeyClause;
					StreamWriter statementStream = new StreamWriter(memoryStream);
					PrimaryKey.ScriptCreate(statementStream, true);
					ScriptFormatProvider.MemoryStreamToString(memoryStream, out primaryKeyClause);
					if (!string.IsNullOrEmpty(primaryKeyClause))
						script.AppendFormat(",{0}{1}", formater.Cr, primaryKeyClause);
				}
			}
			if (Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2014 || IsScriptForAzureV12Compatible)
			{
				MemoryStream memoryStream = new MemoryStream();
				StreamWriter statementStream = new StreamWriter(memoryStream);
				string hashIndexForColumList;
				// Captured the same way as the primary key. A non-empty result gets one leading
				// comma before the whole hash-index group; the separators inside the group come
				// from ScriptHashIndexesForColumnList.
				ScriptHashIndexesForColumnList(statementStream);
				ScriptFormatProvider.MemoryStreamToString(memoryStream, out hashIndexForColumList);
				if (hashIndexForColumList.Length > 0)
					script.AppendFormat(",{0}{1}", formater.Cr, hashIndexForColumList);
			}
			// The body is trimmed before the test, so a body made only of line breaks is dropped
			// and the statement stays CREATE TABLE name with no parentheses.
			if (script.ToString().Trim().Length>0)
				_script.AppendFormat(" ({0}{1})", script.ToString(), formater.Cr);
		}

		/// <summary>
		/// Scripts the uniques for column list.
		/// </summary>
		/// <param name="script">The script.</param>
		private void ScriptUniquesForColumnList(StringBuilder script)
		{
			// Skipped when IgnoreUniques is set, unless IgnoreOptions overrides it. Otherwise
			// every unique is placed inline after a comma and Formater.Cr, which is why
			// ScriptCreate does not script uniques separately.
			if (Formater.Options.IgnoreUniques && !Formater.Options.IgnoreOptions)
				return;
			foreach (SqlUnique unique in Uniques)
			{
				script.Append(",");
				script.Append(formater.Cr);
				unique.ScriptCreateForColumnList(script, true);
			}
		}

		/// <summary>
		/// Only Sql2014Index entries with IsHashIndex count. The comma and Cr go between them and
		/// not before the first, because the caller adds the leading comma.
		/// </summary>
		private void ScriptHashIndexesForColumnList(StreamWriter stream)
		{
			bool firstIdex = true;
			foreach (SqlIndex index in Indexes)
			{
				Sql2014Index sqlIndex = index as Sql2014Index;
				if (sqlIndex != null)
				{
					if ((sqlIndex.IsHashIndex))
					{
						if (!firstIdex)
						{
							stream.Write(",");
							stream.Write(formater.Cr);
						}
						else
						{
							firstIdex = false;
						}
						sqlIndex.ScriptHashIndexForColumnList(stream);
					}
				}
			}
		}
		


		/// <summary>
		/// Returns true with no output when StopScriptSystemObject is set. Otherwise it writes ANSI
		/// options, the summary, the existence check and the CREATE TABLE body, and flushes. It
		/// then writes the dependent objects in a fixed order and finally the base class's part.
		/// </summary>
		public override bool ScriptCreate(StreamWriter script)
		{
			if (StopScriptSystemObject)
				return true;
			script.Write(GetAnsiOptions());
			script.Write(Formater.ProcessSummary(ScriptActionType.Create, this));
			ScriptCheckBeforeCreate(script);
			script.Write(ScriptTableBody());
			script.Flush();
				
			// From Sql2014 the header has put the primary key inline, so only its extended
			// properties follow. The same branch is taken for compatibility values at or below the
			// negative of Sql2014. Any other value scripts the key as its own statement.
			if(Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2014 || (int)Formater.Options.ScriptCompatibility <= -(int)ScriptCompatibilityLevel.Sql2014)
			{
				if (!Formater.Options.IgnorePrimaryKeys && PrimaryKey != null)
					PrimaryKey.CreateExProperties(script);
			}
			else
			{
				ScriptCreatePrimaryKey(script);
			}
			ScriptCreateChecks(script);
			ScriptCreateDefaults(script);
			ScriptCreateForeignKeys(script);
			ScriptCreateIndexes(script);
			ScriptCreateBoundRules(script);
			ScriptCreateBoundDefaults(script);
			ScriptCreateStatistics(script);
			ScriptCreateFulltextIndexes(script);
			ScriptCreateTriggers(script);
			base.ScriptCreate(script);
			return true;
		}

		/// <summary>
		/// Captures the stream overload into a string using Formater.Options.ScriptEncoding.
		/// foreignKeyPart comes back separately, and script stays empty unless that overload
		/// reports success.
		/// </summary>
		public virtual bool ScriptCreate(out string script, out string foreignKeyPart)
		{
			script = string.Empty;
			MemoryStream scriptMemoryStream = new MemoryStream();
			StreamWriter scriptStreamWriter = new StreamWriter(scriptMemoryStream, Formater.Options.ScriptEncoding);
			bool result = ScriptCreate(scriptStreamWriter, out foreignKeyPart);
			if(result)
			{
				scriptMemoryStream.Flush();
				scriptMemoryStream.Seek(0, SeekOrigin.Begin);
				ScriptFormatProvider.MemoryStreamToString(scriptMemoryStream, out script);
			}
			scriptStreamWriter.Close();
			return result;
		}

		/// <summary>
		/// Splits the output: foreign keys are rendered into foreignKeyPart and never written to
		/// script. foreignKeyPart is empty when there are no foreign keys or the object is skipped.
		/// The stream gets ANSI options, summary, existence check, body, the table's extended
		/// properties, then ScriptCreateAdditional.
		/// </summary>
		public virtual bool ScriptCreate(StreamWriter script, out string foreignKeyPart)
		{
			foreignKeyPart = string.Empty;
			if (StopScriptSystemObject)
				return true;
			if (ForeignKeys.Count > 0)
			{
				MemoryStream fkMemoryStream = new MemoryStream();
				StreamWriter fkStreamWriter = new StreamWriter(fkMemoryStream, Formater.Options.ScriptEncoding);
				ScriptCreateForeignKeys(fkStreamWriter);
				fkStreamWriter.Flush();
				fkMemoryStream.Flush();
				fkMemoryStream.Seek(0, SeekOrigin.Begin);
				ScriptFormatProvider.MemoryStreamToString(fkMemoryStream, out foreignKeyPart);
				fkStreamWriter.Close();
			}
			script.Write(GetAnsiOptions());
			script.Write(Formater.ProcessSummary(ScriptActionType.Create, this));
			ScriptCheckBeforeCreate(script);
			script.Write(ScriptTableBody());
			CreateExProperties(script);
			script.Flush();
			ScriptCreateAdditional(script);
			return true;
		}

		/// <summary>
		/// Writes only the extended properties attached to the table itself (no ParentSubObject),
		/// to a column, or to a unique at Sql2008R2 or Azure V12. Properties on other parts, such
		/// as the primary key, are written by those parts, for example through
		/// PrimaryKey.CreateExProperties.
		/// </summary>
		public override void CreateExProperties(StreamWriter script)
		{
			if (ExProperties.Count > 0)
			{
				foreach (SqlExProperty prop in ExProperties)
				{
					if (prop.ParentSubObject == null || prop.ParentSubObject is SqlColumn || 
						(prop.ParentSubObject is SqlUnique && 
						(Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2008R2 || IsScriptForAzureV12Compatible)
						))
						prop.ScriptCreate(script);
				}
			}
		}

		/// <summary>
		/// Three-way split. foreignKeyPart holds the foreign keys plus the table's extended
		/// properties, constraintsPart holds the ScriptCreateAdditional output, and the stream gets
		/// only ANSI options, summary, existence check and body. The foreign-key buffer is built
		/// when either foreign keys or extended properties exist.
		/// </summary>
		public virtual bool ScriptCreate(StreamWriter script, out string foreignKeyPart, out string constraintsPart)
		{
			foreignKeyPart = string.Empty;
			constraintsPart = string.Empty;
			if (StopScriptSystemObject)
				return true;
			if (ForeignKeys.Count > 0 || ExProperties.Count > 0)
			{
				MemoryStream fkMemoryStream = new MemoryStream();
				StreamWriter fkStreamWriter = new StreamWriter(fkMemoryStream, Formater.Options.ScriptEncoding);
				ScriptCreateForeignKeys(fkStreamWriter);
				CreateExProperties(fkStreamWriter);
				fkStreamWriter.Flush();
				fkMemoryStream.Flush();
				fkMemoryStream.Seek(0, SeekOrigin.Begin);
				ScriptFormatProvider.MemoryStreamToString(fkMemoryStream, out foreignKeyPart);
				fkStreamWriter.Close();
			}
			script.Write(GetAnsiOptions());
			script.Write(Formater.ProcessSummary(ScriptActionType.Create, this));
			ScriptCheckBeforeCreate(script);
			script.Write(ScriptTableBody());
			script.Flush();
			MemoryStream memoryStreamConstraints = new MemoryStream();
			StreamWriter constraintsStreamWriter = new StreamWriter(memoryStreamConstraints, Formater.Options.ScriptEncoding);
			ScriptCreateAdditional(constraintsStreamWriter);
			constraintsStreamWriter.Flush();
			memoryStreamConstraints.Flush();
			memoryStreamConstraints.Seek(0, SeekOrigin.Begin);
			ScriptFormatProvider.MemoryStreamToString(memoryStreamConstraints, out constraintsPart);
			constraintsStreamWriter.Close();
			return true;
		}

		/// <summary>
		/// Writes everything that follows the body except foreign keys. The primary key is handled
		/// as in ScriptCreate, then come checks, defaults, indexes, bound rules and defaults,
		/// statistics, full-text, triggers and permissions. Unlike ScriptCreate, it does not call
		/// the base class's ScriptCreate.
		/// </summary>
		private void ScriptCreateAdditional(StreamWriter script)
		{
			if (Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2014 || (int)Formater.Options.ScriptCompatibility <= -(int)ScriptCompatibilityLevel.Sql2014)
			{
				if (!Formater.Options.IgnorePrimaryKeys && PrimaryKey != null)
					PrimaryKey.CreateExProperties(script);
			}
			else
			{
				ScriptCreatePrimaryKey(script);
			}
			ScriptCreateChecks(script);
			ScriptCreateDefaults(script);
			ScriptCreateIndexes(script);
			ScriptCreateBoundRules(script);
			ScriptCreateBoundDefaults(script);
			ScriptCreateStatistics(script);
			ScriptCreateFulltextIndexes(script);
			ScriptCreateTriggers(script);
			ScriptCreatePermissions(script);
		}

		/// <summary>
		/// Drops dependents before the table: extended properties and permissions first, then
		/// references, keys, constraints, indexes and the rest, and only then DROP TABLE.
		/// </summary>
		public override bool ScriptDrop(StreamWriter script)
		{
			ScriptDropSqlObjectMembers(script);
			ScriptDrop2000Members(script);
			ScriptDropBody(script);
			return true;
		}

		protected override void ScriptDropSqlObjectMembers(StreamWriter script)
		{
			// With DontDropReferencesForTables set, extended properties are kept; permissions are
			// dropped either way.
			if (!Formater.Options.DontDropReferencesForTables)
				DropExProperties(script);
			DropPermissions(script);
		}

		/// <summary>
		/// Writes the summary and the existence check, then DROP TABLE &lt;QualifiedName&gt; and
		/// the delimiter, and flushes.
		/// </summary>
		public void ScriptDropBody(StreamWriter script)
		{
			script.Write(Formater.ProcessSummary(ScriptActionType.Drop, this));
			ScriptCheckBeforeDrop(script);
			script.Write("DROP {0} {1}", ObjectClassName.ToUpperInvariant(), QualifiedName);
			script.Write(Formater.Delimiter);
			script.Flush();
		}

		protected void ScriptDrop2000Members(StreamWriter script)
		{
			// References come first, then primary key, uniques, checks, defaults, foreign keys and
			// the rest. The same option that keeps extended properties also keeps references and
			// foreign keys out of the drop.
			if (!Formater.Options.DontDropReferencesForTables)
				ScriptDropReferences(script);
			ScriptDropPrimaryKey(script);
			ScriptDropUniques(script);
			ScriptDropChecks(script);
			ScriptDropDefaults(script);
			if (!Formater.Options.DontDropReferencesForTables)
				ScriptDropForeignKeys(script);
			ScriptDropIndexes(script);
			ScriptDropBoundRules(script);
			ScriptDropBoundDefaults(script);
			ScriptDropStatistics(script);
			ScriptDropFulltextIndexes(script);
			ScriptDropTriggers(script);
		}

		/// <summary>
		/// Returns null for an unknown id, as GetColumnById does.
		/// </summary>
		public ITopObjectColumn GetTopObjectColumnById(int id)
		{
			return GetColumnById(id);
		}

		private SqlFileGroup fileStreamGroup;
		public SqlFileGroup FileStreamGroup
		{
			get { return fileStreamGroup; }
			// Unlike the FileGroup setter, this copies the group's Id into FileStreamGroupId.
			// Assigning null leaves the old Id in place.
			set
			{
				fileStreamGroup = value; 
				if(fileStreamGroup != null)
					FileStreamGroupId = fileStreamGroup.Id;
			}
		}

		private int fileStreamGroupId;
		[XmlSerializableAttribute]
		public int FileStreamGroupId
		{
			get { return fileStreamGroupId; }
			set { fileStreamGroupId = value; }
		}

		[XmlSerializableAttribute]
		private string fileStreamGroupName;

		/// <summary>
		/// Same rule as FileGroupName: an attached FileStreamGroup's Name wins, and sets are
		/// ignored while one is attached. ScriptTableBody writes FILESTREAM_ON when this value is
		/// non-empty at Sql2008R2 or for Azure.
		/// </summary>
		public string FileStreamGroupName
		{
			get
			{
				if (FileStreamGroup == null)
					return fileStreamGroupName;
				else
					return FileStreamGroup.Name;
			}
			set
			{
				if (FileStreamGroup == null)
					fileStreamGroupName = value;
			}
		}

		/// <summary>
		/// The base version returns empty, so ScriptTableBody adds no compression WITH line unless
		/// a subclass returns option text.
		/// </summary>
		internal virtual string DataCompressionOption()
		{
			return string.Empty;
		}
	}
}
