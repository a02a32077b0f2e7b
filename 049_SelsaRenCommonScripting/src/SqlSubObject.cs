using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using SelsaRen.Common.Scripting.Properties;
using System.Globalization;

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Base class for all sub objects
	/// </summary>
	public abstract class SqlSubObject : ISqlSubObject, IScriptableObject, IXmlSerializable
	{
        private string name = string.Empty;
        protected string key = string.Empty;
        private ISqlObject parent;
		protected IScriptFormatProvider formater;
		[XmlSerializableAttribute]
		private string parentName = null;
		[XmlSerializableAttribute]
		private string parentOwnerName = null;
        
		private bool matched;

		private readonly SubObjectsCollection exProperties = new SubObjectsCollection("ExtendedProperties");

		/// <summary>
		/// Both constructors hook the XML loader for extended properties, so loaded properties
		/// are routed through AddToExProperties.
		/// </summary>
		internal SqlSubObject()
		{
			ExProperties.OnAddToCollection2 += AddToExProperties;
        }
        internal SqlSubObject(ISqlObject parent, IScriptFormatProvider formater)
		{
			this.parent = parent;
			this.formater = formater;
			ExProperties.OnAddToCollection2 += AddToExProperties;
		}

		/// <summary>
		/// Script Create action
		/// </summary>
		/// <param name="script">Output Stream Writer</param>
		/// <returns>success of the operation</returns>
		public virtual bool ScriptCreate(StreamWriter script) { return true; }

		/// <summary>
		/// Script Create action
		/// </summary>
		/// <param name="script">Output Stream Writer</param>
		/// <returns>success of the operation</returns>
		public virtual bool ScriptCreate(out string script)
		{
			script = string.Empty;
			MemoryStream output = new MemoryStream();
			StreamWriter writer = new StreamWriter(output,Formater.Options.ScriptEncoding);
			bool result = ScriptCreate(writer);
			if (result)
			{
				// The writer is not flushed here; the text is taken from the stream only after the
				// derived ScriptCreate has flushed it, as the shown overrides do before returning
				// true.
				output.Flush();
				output.Seek(0, SeekOrigin.Begin);
				ScriptFormatProvider.MemoryStreamToString(output, out script);
			}
			// Closing the writer also closes the memory stream, so the text must be read before
			// this.
			writer.Close();
			return result;
		}

		/// <summary>
		/// Script Alter action
		/// </summary>
		/// <param name="script">Output Stream Writer</param>
		/// <returns>success of the operation</returns>
		public virtual bool ScriptAlter(object anotherObject, StreamWriter script) { return true; }

		/// <summary>
        /// Script Alter action
        /// </summary>
        /// <param name="anotherObject"></param>
        /// <param name="script">Output Stream Writer</param>
        /// <returns></returns>
        public virtual bool ScriptAlter(SqlSubObject anotherObject, out string script)
		{
			script = string.Empty;
			MemoryStream output = new MemoryStream();
			// Same pattern as the create variant: the text is read only on success and before the
			// writer is closed.
			StreamWriter writer = new StreamWriter(output, Formater.Options.ScriptEncoding);
			bool result = ScriptAlter(anotherObject, writer);
			if (result)
			{
				output.Flush();
				output.Seek(0, SeekOrigin.Begin);
				ScriptFormatProvider.MemoryStreamToString(output, out script);
			}
			writer.Close();
			return result;
		}

		/// <summary>
		/// Script Drop action
		/// </summary>
		/// <param name="script">Output Stream Writer</param>
		/// <returns>success of the operation</returns>
		public virtual bool ScriptDrop(StreamWriter script) { return true; }

		/// <summary>
        /// Script Drop
        /// </summary>
        /// <param name="script"></param>
        /// <returns></returns>
        public virtual bool ScriptDrop(out string script)
		{
			script = string.Empty;
			MemoryStream output = new MemoryStream();
			// Same pattern as the create variant: the text is read only on success and before the
			// writer is closed.
			StreamWriter writer = new StreamWriter(output, Formater.Options.ScriptEncoding);
			bool result = ScriptDrop(writer);
			if (result)
			{
				output.Flush();
				output.Seek(0, SeekOrigin.Begin);
				ScriptFormatProvider.MemoryStreamToString(output, out script);
			}
			writer.Close();
			return result;
		}

		/// <summary>
        /// Object class name
        /// </summary>
        public abstract string ObjectClassName { get; }

		/// <summary>
        /// Parent object reference
        /// </summary>
        public ISqlObject Parent
		{
			set
			{
				parent = value;
				RebuildKey();
			}
			get
			{
				return parent;
			}
		}

        public string ParentName
		{
			get
			{
				// With a parent the live parent name wins; the stored name only serves objects
				// loaded without one, and null reads as empty.
				return Parent == null ? parentName ?? string.Empty : Parent.Name;
			}
			set
			{
				// only if there is no parent
				if (Parent == null) parentName = value;
			}
		}

		/// <summary>
        /// Owner name of the parent object
        /// </summary>
        public string ParentOwnerName
		{
			get
			{
				if (Parent != null)
				{
					ISql2005SchemaScopedObject schemaScoped = Parent as ISql2005SchemaScopedObject;
                    // Schema scoped parents report their schema instead of their owner.
                    return schemaScoped == null ? Parent.Owner : schemaScoped.SchemaName;
				}
				else
				{
                    return parentOwnerName ?? string.Empty;
				}
			}
			set
			{
				// only if there is no parent
				if (Parent == null) parentOwnerName = value;
			}
		}

		/// <summary>
        /// Name of the object
        /// </summary>
        [XmlSerializableAttribute]
        public virtual string Name
		{
			set
			{
				name = value;
				RebuildKey();
			}
			get
			{
				return name;
			}
		}

		/// <summary>
        /// Script format provider
        /// </summary>
        public IScriptFormatProvider Formater
		{
			set
			{
				formater = value;
			}
			get
			{
				return formater;
			}
		}

		/// <summary>
        /// Rebuild key based on parent object
        /// </summary>
        public virtual void RebuildKey()
		{
			// Key is rebuilt whenever Name or Parent changes, e.g. parent key "dbo.T" and name
			// "UQ1" give "dbo.T.UQ1"; with no parent the key is just the name.
			key = Parent != null ?
				string.Format(System.Globalization.CultureInfo.InvariantCulture,"{0}.{1}", Parent.Key, Name) : Name;
		}

		/// <summary>
        /// Return unique key
        /// </summary>
        public virtual string Key
		{
			get
			{
				return key;
			}
		}

		/// <summary>
		/// Tests if the object is compatible with specified SQL Server compatibility level
		/// </summary>
		/// <param name="compatibility">The SQL Server compatibility level</param>
		/// <returns>Boolean value indicating that</returns>
		public virtual bool IsCompatible(ScriptCompatibilityLevel compatibility)
		{
			return true;
		}

		/// <summary>
        /// Script action is for SQL Azure
        /// </summary>
        internal bool IsScriptForAzure
		{
			get
			{
				// Azure levels are encoded as negative compatibility values and SQL Server levels
				// as zero or above.
				return (Formater.Options.ScriptCompatibility < 0);
			}
		}

		/// <summary>
        /// Script action is for SQL Azure
        /// </summary>
        internal bool IsScriptForAzureV11
		{
			get
			{
				return (Formater.Options.ScriptCompatibility == ScriptCompatibilityLevel.SqlAzure);
			}
		}

		/// <summary>
        /// Script action is for SQL Azure V12
        /// </summary>
        internal bool IsScriptForAzureV12
		{
			get
			{
				return (Formater.Options.ScriptCompatibility == ScriptCompatibilityLevel.SqlAzureV12);
			}
		}

		internal bool IsScriptForAzureV12Compatible
		{
			get
			{
				// True for V12 and every lower value, which includes the other Azure levels.
				return Formater.Options.ScriptCompatibility <= ScriptCompatibilityLevel.SqlAzureV12;
			}
		}
		
		/// <summary>
        /// Script action is for SQL Server
        /// </summary>
        internal bool IsScriptForSQLServer
		{
			get
			{
				return (Formater.Options.ScriptCompatibility >= 0);
			}
		}

		/// <summary>
        /// Compare objects
        /// </summary>
        /// <param name="obj">Object for compare</param>
        /// <returns>success of the operatio</returns>
        public virtual bool Matches(object obj)
		{
			return Matches(obj as SqlSubObject);
		}

		/// <summary>
		/// Drop all template script
		/// </summary>
		protected virtual string DropAllScriptTemplate
		{
			get
			{
				return string.Empty;
			}
		}

		/// <summary>
        /// Script Drop all sub objects
        /// </summary>
        /// <param name="script">Output Stream Writer</param>
        /// <returns>success of the operation</returns>
        public virtual bool ScriptDropAll(StreamWriter script)
		{
			// An empty template means this object class has no bulk drop, and false is returned so
			// callers can tell nothing was written.
			if (DropAllScriptTemplate.Length > 0)
			{
				script.Write(Formater.GetPrintAndComment(string.Format(CultureInfo.InvariantCulture, Resources.SUMMARY_RELEASE_ALL_SUB_OBJECTS,
					ObjectClassName.ToLowerInvariant())));
				script.Write(DropAllScriptTemplate);
				// Must follow the template directly: the template ends with the N prefix of the
				// @table parameter value, so this completes the sp_executesql argument list.
				script.Write(Formater.SqlQuoted(Parent.QualifiedName));
				script.Write(Formater.Delimiter);
				script.Flush();
				return true;
			}
			return false;
		}

		/// <summary>
        /// XML Element Name
        /// </summary>
        public virtual string XmlElementName
		{
			get
			{
				return ObjectClassName.Replace(" ", String.Empty);
			}
		}

		/// <summary>
        /// To XML method
        /// </summary>
        /// <param name="xmlWriter">XML Writer</param>
        public virtual void ToXml(XmlWriter xmlWriter)
		{
			ToXml(xmlWriter, XmlElementName);
		}

		/// <summary>
        /// To XML method with element name
        /// </summary>
        /// <param name="xmlWriter">XML Writer</param>
        /// <param name="xmlElementName">Xml element name</param>
        public virtual void ToXml(XmlWriter xmlWriter, string xmlElementName)
		{
			XmlSerializationHelper.ObjectToXml(xmlWriter, this, xmlElementName);
		}

		/// <summary>
        /// From XML method
        /// </summary>
        /// <param name="xmlReader">XML Reader</param>
        public virtual void FromXml(XmlReader xmlReader)
		{
			XmlSerializationHelper.ObjectFromXml(this, xmlReader);
		}

		/// <summary>
        /// Is object matched with ie another object
        /// </summary>
        public bool Matched
		{
			get
			{
				return matched;
			}
			set
			{
				matched = value;
			}
		}

		/// <summary>
        /// Check wq another object is matched
        /// </summary>
        /// <param name="subObjectToMatch">Object to match</param>
        /// <returns>success of the operation</returns>
        public virtual bool Matches(SqlSubObject subObjectToMatch)
		{
			return subObjectToMatch != null && Formater.CaseOptedEqualNames(Name, subObjectToMatch.Name);
		}

		/// <summary>
        /// Statement for exist beforql drop
        /// </summary>
        public virtual string ExistsStatement
		{
			get
			{
				// The base object has no existence test; derived classes must supply one before
				// existence checks are enabled, or the IF clause will be empty.
				return string.Format(CultureInfo.InvariantCulture, string.Empty);
			}
		}

		/// <summary>
        /// Script check before drop
        /// </summary>
        /// <param name="script">Output Stream Writer</param>
        public virtual void ScriptCheckBeforeDrop(StreamWriter script)
		{
			script.Write(CheckBeforeDropStatement);
			script.Flush();
		}

		/// <summary>
        /// Script check before create
        /// </summary>
        /// <param name="script">Output Stream Writer</param>
        public virtual void ScriptCheckBeforeCreate(StreamWriter script)
		{
			script.Write(CheckBeforeCreateStatement);
			script.Flush();
		}

		/// <summary>
        ///	Need to scrip check before drop?
        /// </summary>
        protected virtual bool NeedCheckBeforeDrop
		{
			get
			{
				// Parser scripts never get existence checks, regardless of the CheckForExistence
				// option.
				return formater.Options.ScriptType != ObjectScriptType.Parser && Formater.Options.CheckForExistence;
			}
		}

		/// <summary>
        ///	Need to scrip check before create?
        /// </summary>
        protected virtual bool NeedCheckBeforeCreate
		{
			get
			{
				return formater.Options.ScriptType != ObjectScriptType.Parser && Formater.Options.CheckForExistence;
			}
		}

		/// <summary>
        /// Statement for check before drop
        /// </summary>
        public virtual string CheckBeforeDropStatement
		{
			get
			{
				if (NeedCheckBeforeDrop)
				{
					// The parent's existence test is combined only when it has one; Parent must
					// not be null whenever existence checks are needed.
					if (String.IsNullOrEmpty(Parent.ExistsStatement))
					{
						return string.Format(CultureInfo.InvariantCulture, "IF ({0})\r\n", ExistsStatement);
					}
					else
					{
						return string.Format(CultureInfo.InvariantCulture, "IF ({0}) AND ({1})\r\n", Parent.ExistsStatement, ExistsStatement);
					}
				}
				return string.Empty;
			}
		}

		/// <summary>
        /// Statement for check before create
        /// </summary>
        public virtual string CheckBeforeCreateStatement
		{
			get
			{
				if (NeedCheckBeforeCreate)
				{
					if (String.IsNullOrEmpty(Parent.ExistsStatement))
					{
						return string.Format(CultureInfo.InvariantCulture, "IF NOT ({0})\r\n", ExistsStatement);
					}
					else
					{
						return string.Format(CultureInfo.InvariantCulture, "IF ({0}) AND NOT ({1})\r\n", Parent.ExistsStatement, ExistsStatement);
					}
				}
				return string.Empty;
			}
		}

		/// <summary>
        /// Extended properties collection
        /// </summary>
        [XmlSerializableMember]
        public SubObjectsCollection ExProperties
		{
			get
			{
				return exProperties;
			}
		}

		/// <summary>
        /// Add Extended properties to collection
        /// </summary>
        /// <param name="objectToAdd">Object to add</param>
        /// <param name="xmlReader">XML Reader</param>
        /// <returns>Added object</returns>
        public virtual object AddToExProperties(object objectToAdd, XmlReader xmlReader)
		{
			// Reuses the object supplied by the loader when it is an extended property; any other
			// or null value is replaced by a new one before reading.
			SqlExProperty exProperty = objectToAdd as SqlExProperty ?? new SqlExProperty();
			exProperty.Parent = Parent;
			exProperty.Formater = Formater;
			exProperty.FromXml(xmlReader);
			
			AddExtendedProperty(exProperty);
			return exProperty;
		}

		/// <summary>
		/// Add Extended properties to collection
		/// </summary>
		/// <param name="exProperty">Extended Property to be added</param>
		public void AddExtendedProperty(SqlExProperty exProperty)
		{
			// Null or an already present CollectionKey is ignored, so the first property loaded
			// under a key wins.
			if (exProperty != null && exProperties.Contains(exProperty.CollectionKey) == false)
			{
				// Extended properties of table type sub objects keep their own parent; all others
				// are moved under this object's parent.
				if (Parent is Sql2008TableTypeObject == false)
				{
					exProperty.Parent = Parent;
				}
				exProperty.ParentSubObject = this;
				exProperties.Add(exProperty.CollectionKey, exProperty);
			}
		}

		/// <summary>
		/// Drop Extended properties collection
		/// </summary>
		/// <param name="script">Output Stream Writer</param>
		public void DropExProperties(StreamWriter script)
		{
			if (ExProperties.Count > 0)
			{
				ExProperties.ScriptDrop(script);
			}
		}

		/// <summary>
		/// Create Extended properties collection
		/// </summary>
		/// <param name="script">Output Stream Writer</param>
		public void CreateExProperties(StreamWriter script)
		{
			if (ExProperties.Count > 0)
			{
				ExProperties.ScriptCreate(script);
			}
		}

	}

	/// <summary>
	/// SQL Server Unique
	/// </summary>
	public class SqlUnique : SqlIndexedConstraint
	{
		/// <summary>
		/// Unique Class Name
		/// </summary>
		public new const string CLASS_NAME = "Unique";

		/// <summary>
		/// Object class name
		/// </summary>
		public override string ObjectClassName
		{
			get
			{
				return CLASS_NAME;
			}
		}

		/// <summary>
		/// Unique constraint script implementation (simple template method pattern based on writer)
		/// </summary>
		/// <param name="script">Output Stream Writer</param>
		/// <returns>success of the operation</returns>
		public override bool ScriptCreate(StreamWriter script)
		{
			// check if this constrains should not be scripted
			if ( Formater.Options.IgnoreUniques == true && Formater.Options.IgnoreOptions == false )
				return true;

			// script comment summary
			script.Write(Formater.ProcessSummary(ScriptActionType.Add, this));
			// The IF check must come right before ALTER TABLE so that it guards that single
			// statement.
			ScriptCheckBeforeCreate(script);

			// script table statement
			script.Write(string.Format(CultureInfo.InvariantCulture, "ALTER TABLE {0}\r\n", Parent.QualifiedName));

			// script Table check constraint state only if explicitly stated
			if ( Formater.Options.IgnoreWithNoCheck == false || Formater.Options.IgnoreOptions == true )
			{
				if (WithNoCheck)
				{
					script.Write(string.Format(CultureInfo.InvariantCulture, "{0}WITH NOCHECK\r\n", Formater.Tab));
				}
			}

			// script constraint header
			script.Write(string.Format(CultureInfo.InvariantCulture, "{0}ADD\r\n", Formater.Tab));
			ScriptCreateForColumnList(script);
			script.Write(Formater.Delimiter);
			// Extended properties follow the delimiter because they need the constraint to exist.
			CreateExProperties(script);
			script.Flush();
			return true;
		}

		internal void ScriptCreateForColumnList(StreamWriter script)
		{
			StringBuilder sb = new StringBuilder();
			ScriptCreateForColumnList(sb, false);
			script.Write(sb.ToString());
		}

		internal void ScriptCreateForColumnList(StringBuilder script, bool doubleTab)
		{
			//script constraint name
			if ( Formater.Options.IgnoreConstraintNames == false || Formater.Options.IgnoreOptions == true || 
				(Formater.Options.EnforceSyncingSubobjectsNames && Formater.Options.ScriptType != ObjectScriptType.Show))
			{
				script.Append(string.Format(CultureInfo.InvariantCulture, "{0}{1}CONSTRAINT {2}\r\n", Formater.Tab, doubleTab ? Formater.Tab : string.Empty, QualifiedName));
			}

			// Unique constraint
			script.Append(string.Format(CultureInfo.InvariantCulture, "{0}{1}UNIQUE\r\n", Formater.Tab, doubleTab ? Formater.Tab : string.Empty));

			// script clustered/NONCLUSTERED
			script.Append(string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}\r\n", Formater.Tab, doubleTab ? Formater.Tab : string.Empty, (IsClustered?"CLUSTERED":"NONCLUSTERED")));

			// script column list
			script.Append(string.Format(CultureInfo.InvariantCulture, "{0}{1}({2})", Formater.Tab, doubleTab ? Formater.Tab : string.Empty, ColList));

			// script options
			string with = string.Empty;
			// script fillfactor
			if ( Formater.Options.IgnoreFillfactor == false || Formater.Options.IgnoreOptions == true )
			{
				// Zero means no explicit fill factor and is never scripted; the first Azure level
				// gets no FILLFACTOR either.
				if (FillFactor != 0 && IsScriptForAzureV11 == false)
				{
					with += string.Format(CultureInfo.InvariantCulture, "\r\n{0}{1}FILLFACTOR={2}", Formater.Tab, doubleTab ? Formater.Tab : string.Empty, FillFactor);
				}

			}
			string dataCompression = DataCompressionOption();
			if (!string.IsNullOrEmpty(dataCompression))
			{
				// FILLFACTOR and compression share one WITH list; the comma is only needed when a
				// fill factor was already added, e.g. "FILLFACTOR=80,DATA_COMPRESSION=...".
				if (!string.IsNullOrEmpty(with))
				{
					with += ",";
				}
				with += string.Format(CultureInfo.InvariantCulture, "\r\n{0}{1}", Formater.Tab, dataCompression);
			}

			if (!string.IsNullOrEmpty(with))
			{
				// AppendFormat treats the already formatted text as a format string again, so a
				// brace in the column list or compression text will throw a FormatException.
				script.AppendFormat(string.Format(CultureInfo.InvariantCulture, "\r\nWITH ({0})", with));
			}

			// script filegroup
			if ( Formater.Options.IgnoreFileGroups == false || Formater.Options.IgnoreOptions == true )
			{
				// Filegroups are skipped for every Azure level, since IsScriptForAzure covers all
				// negative compatibility values.
				if (!String.IsNullOrEmpty(FileGroupName) && IsScriptForAzure == false)
				{
					script.Append(string.Format(CultureInfo.InvariantCulture, "\r\n{0}{1}ON {2}", Formater.Tab, doubleTab ? Formater.Tab : string.Empty, FileGroupStatement));
				}
			}
		}

		internal virtual string DataCompressionOption()
		{
			return string.Empty;
		}

		/// <summary>
		/// Drop all template script
		/// </summary>
		protected override string DropAllScriptTemplate
		{
			get
			{
				// The batch ends with N so that the caller appends the quoted parent name as the
				// @table argument, e.g. N'[dbo].[T]'; ScriptDropAll writes the SqlQuoted qualified
				// name straight after this template. The inner quotes are doubled because the
				// whole body is itself an nvarchar literal.
				return "  EXEC sp_executesql N'\r\n" +
					"  DECLARE @sql nvarchar(4000)\r\n" +
					"  DECLARE CNSTR CURSOR LOCAL FAST_FORWARD READ_ONLY FOR\r\n" +
					"       SELECT ''ALTER TABLE ''+@table+'' DROP CONSTRAINT ''+QUOTENAME(o.name)\r\n" +
					"       FROM dbo.sysobjects o\r\n" +
					"       WHERE parent_obj=OBJECT_ID(@table)\r\n" +
					"       AND OBJECTPROPERTY(o.id,''IsUniqueCnst'')=1\r\n" +
					"  OPEN CNSTR\r\n" +
					"  FETCH CNSTR INTO @sql\r\n" +
					"  WHILE @@FETCH_STATUS=0\r\n" +
					"  BEGIN \r\n" +
					"      EXEC sp_executesql @sql\r\n" +
					"      FETCH CNSTR INTO @sql\r\n" +
					"  END\r\n" +
					"  CLOSE CNSTR DEALLOCATE CNSTR',N'@table nvarchar(261)',N";
			}
		}
	}

	/// <summary>
	/// SubObjects collection indexed on integer (e.g. columns)
	/// </summary>
	public class SubObjectsByIdCollection : ObjectsCollection
	{
		/// <summary>
		/// SQLsubObject collection default constructor
		/// </summary>
		internal SubObjectsByIdCollection()
			: base("SubObjects")
		{ }

		/// <summary>
		/// SQLsubObject collection constructor with caption
		/// </summary>
		/// <param name="caption"></param>
		internal SubObjectsByIdCollection(string caption)
			: base(caption)
		{ }

		/// <summary>
        /// Indexer property
        /// </summary>
        public SqlSubObject this[int id]
		{
			set
			{
				objects[id] = value;
			}
			get
			{
				return base[id] as SqlSubObject;
			}
		}

		/// <summary>
        /// Add SQL Sub Objects to collection
        /// </summary>
        /// <param name="id">Index</param>
        /// <param name="value">Sql Sub Object value</param>
        public void Add(int id, SqlSubObject value)
		{
			base.Add(id, value);
		}

		/// <summary>
        /// Script drop all
        /// </summary>
        /// <param name="script">Output Stream Writer</param>
        public bool ScriptDropAll(StreamWriter script)
		{
			if (Count > 0)
			{
				// Only the first item is used: one drop-all statement removes every constraint of
				// this kind on the parent table, so the rest would repeat it.
				IEnumerator enumerator = GetEnumerator();
				enumerator.Reset();
				enumerator.MoveNext();
				((SqlSubObject)enumerator.Current).ScriptDropAll(script);
			}
			return true;
		}
	}

	/// <summary>
	/// SubObjects collection indexed on string (e.g. varchar columns)
	/// </summary>
	public class SubObjectsCollection : ObjectsCollection
	{
		/// <summary>
		/// SQLsubObject collection default constructor
		/// </summary>
		internal SubObjectsCollection()
			: base("SubObjects")
		{ }

		/// <summary>
		/// SQLsubObject collection constructor with caption
		/// </summary>
		/// <param name="caption"></param>
		internal SubObjectsCollection(string caption)
			: base(caption)
		{ }

		/// <summary>
        /// Indexer property
        /// </summary>
        public SqlSubObject this[string key]
		{
			set
			{
				objects[key] = value;
			}
			get
			{
				return objects[key] as SqlSubObject;
			}
		}

		/// <summary>
        /// Add SQL Sub Objects to collection
        /// </summary>
        /// <param name="value">Sql Sub Object</param>
        public void Add(SqlSubObject value)
		{
			if (value != null)
			{
				// Items are keyed by their Key, which includes the parent key, and null values are
				// ignored.
				Add(value.Key, value);
			}
		}

		/// <summary>
        /// Script drop all
        /// </summary>
        /// <param name="script">Output Stream Writer</param>
        public bool ScriptDropAll(StreamWriter script)
		{
			if (Count > 0)
			{
				// Only the first item is used, since its drop-all script covers every sibling on
				// the same parent.
				IEnumerator enumerator = GetEnumerator();
				enumerator.Reset();
				enumerator.MoveNext();
				((SqlSubObject)enumerator.Current).ScriptDropAll(script);
			}
			return true;
		}
	}
}
