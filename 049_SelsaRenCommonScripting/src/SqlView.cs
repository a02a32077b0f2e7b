using System;
using System.Collections;
using System.IO;
using System.Xml;

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Represents a View object.
	/// </summary>
	public class SqlView : SqlCommentedObject, ITabledObject, IIndexedObject, ISqlTriggeredObject
	{
		#region Constructor

		public SqlView() : base()
		{
			objectClass = SqlObjClass.View;
			// These handlers let XML loading route column, index and statistics elements through
			// the Add* methods below, so both lookup collections get filled.
			Columns.OnAddToCollection2 += new OnAddToCollectionDelegate2 (AddToColumns);
			Indexes.OnAddToCollection2 += new OnAddToCollectionDelegate2 (AddToIndexes);
			Statistics.OnAddToCollection2 += new OnAddToCollectionDelegate2(AddToStatistics);
			// The keys are the display names under which these member collections are registered.
			MemberCollections.Add ("Permission", Permissions);
			MemberCollections.Add ("Index", Indexes);
			MemberCollections.Add ("Extended Property", ExProperties);
			MemberCollections.Add ("Statistics", Statistics);
			InitOrder();
		}
		#endregion

		#region ITabledObject Members

		//called from FromXml() by IXmlSerializable.ReadXmlRecursive()
		/// <summary>
		/// Adds an object based on xml reader.
		/// </summary>
		/// <param name="objectToAdd">An object to add to the collection.</param>
		/// <param name="xmlReader">An <see cref="XmlReader"/> instance.</param>
		/// <returns></returns>
		public object AddToColumns(object objectToAdd, XmlReader xmlReader)
		{
			// Uses the supplied object when it is a SqlColumn, otherwise a fresh one from the
			// overridable factory. Formater and Parent are set before FromXml so the column can
			// use them while reading.
			SqlColumn column = (objectToAdd as SqlColumn) ?? CreatelColumn();
			column.Formater = this.Formater;
			column.Parent = this;
			column.FromXml(xmlReader);
			// Adds to both collections unguarded, so a repeated ColumnId from XML would fail here,
			// unlike AddColumn, which skips duplicates.
			Columns.Add(column.ColumnId, column);
			columnsById.Add(column.ColumnId, column);
			return column;
		}

		//called from FromXml() by IXmlSerializable.ReadXmlRecursive()
		/// <summary>
		/// Adds an object based on xml reader.
		/// </summary>
		/// <param name="objectToAdd">An object to add to the collection.</param>
		/// <param name="xmlReader">An <see cref="XmlReader"/> instance.</param>
		/// <returns></returns>
		public override object AddToParameters(object objectToAdd, XmlReader xmlReader)
		{
			// Views take no parameters, so parameter elements are read but never kept.
			return null;
		}

		/// <summary>
		/// Returns an instance of <see cref="SqlColumn"/> class based on object type.
		/// </summary>
		internal virtual SqlColumn CreatelColumn()
		{
			return new SqlColumn();
		}

		/// <summary>
		/// Clears collections tha contains columns.
		/// </summary>
		public void ClearColumns()
		{
			// Both column collections are cleared together to keep them in step.
			Columns.Clear();
			columnsById.Clear();
		}

		//called from FromXml() by IXmlSerializable.ReadXmlRecursive()
		/// <summary>
		/// Adds an object based on xml reader.
		/// </summary>
		/// <param name="objectToAdd">An object to add to the collection.</param>
		/// <param name="xmlReader">An <see cref="XmlReader"/> instance.</param>
		/// <returns></returns>
		public object AddToIndexes (object objectToAdd, XmlReader xmlReader)
		{
			SqlIndex index = (objectToAdd as SqlIndex) ?? CreateIndex();
			index.Formater = this.Formater;
			index.Parent = this;
			index.FromXml (xmlReader);
			// AddIndex also records the index in indexedById, which IsIndexed and the
			// GetIndexedMember lookups rely on.
			AddIndex(index);
			return index;
		}

		/// <summary>
		/// Returns an instance of <see cref="SqlIndex"/> class based on object type.
		/// </summary>
		internal virtual SqlIndex CreateIndex()
		{
			return new SqlIndex();
		}

		//called from FromXml() by IXmlSerializable.ReadXmlRecursive()
		/// <summary>
		/// Adds an object based on xml reader.
		/// </summary>
		/// <param name="objectToAdd">An object to add to the collection.</param>
		/// <param name="xmlReader">An <see cref="XmlReader"/> instance.</param>
		/// <returns></returns>
		public object AddToStatistics (object objectToAdd, XmlReader xmlReader)
		{
			SqlStatistics statistics = (objectToAdd as SqlStatistics) ?? CreateStatistics();
			statistics.Formater = this.Formater;
			statistics.Parent = this;
			statistics.FromXml(xmlReader);
			// Statistics are added without a duplicate check.
			statisticsCollection.Add(statistics);
			return statistics;
		}

		/// <summary>
		/// Returns an instance of <see cref="SqlStatistics"/> class based on object type.
		/// </summary>
		internal virtual SqlStatistics CreateStatistics()
		{
			return new SqlStatistics();
		}

		/// <summary>
		/// Adds the <see cref="SqlColumn"/> to the collection.
		/// </summary>
		/// <param name="column">Object to be added to collection.</param>
		public void AddColumn(SqlColumn column)
		{
			if (column == null)
				return;

			// Each collection is checked separately, so a column already in one is still added to
			// the other.
			if (!Columns.Contains (column.ColumnId))
				Columns.Add(column.ColumnId, column);

			if (!columnsById.Contains(column.ColumnId))
				columnsById.Add (column.ColumnId, column);
		}

		/// <summary>
		/// Removes the <see cref="SqlColumn"/> from the collection.
		/// </summary>
		/// <param name="column">Object to be removed from collection.</param>
		public void RemoveColumn(SqlColumn column)
		{
			if (column == null)
				return;
			
			// Removes from both collections so lookups by id stay consistent with Columns.
			Columns.Remove(column.ColumnId);
			columnsById.Remove(column.ColumnId);
		}

		/// <summary>
		/// Gets the string containing comma-delimited list of columns.
		/// </summary>
		public string ColumnsList()
		{
			return Columns.ColList;
		}

		/// <summary>
		/// Determines whether this <see cref="SqlView"/> class contains a 
		/// specified <see cref="SqlColumn"/> by name.
		/// </summary>
		/// <param name="name">Name of the <see cref="SqlColumn"/> to check.</param>
		/// <returns>
		/// True if the <see cref="SqlView"/> class contains a specified <see cref="SqlColumn"/> 
		/// by name; otherwise, false.
		/// </returns>
		public bool ContainsColumn (string name)
		{
			// A name in square brackets has them stripped before matching; for example "[Id]"
			// matches a column named Id. The match is case-sensitive, and a null name throws.
			string localname = name.StartsWith("[") && name.EndsWith("]") ? name.Substring(1,name.Length - 2) : name;

			foreach (SqlColumn c in Columns)
				if (c.Name == localname)
					return true;
			return false;
		}

		/// <summary>
		/// Determines whether this <see cref="SqlView"/> class contains 
		/// all specified <see cref="SqlColumn"/> list by name.
		/// </summary>
		/// <param name="names">List of <see cref="SqlColumn"/> names to check.</param>
		/// <returns>
		/// True if the <see cref="SqlView"/> class contains all specified <see cref="SqlColumn"/>
		/// list by name; otherwise, false.
		/// </returns>
		public bool ContainsColumn(string[] names)
		{
			// Returns false at the first name that is not found; an empty array returns true.
			foreach (string s in names)
			{
				string localname = s.StartsWith("[") && s.EndsWith("]") ? s.Substring(1, s.Length - 2) : s;

				bool colFound = false;
				foreach (SqlColumn c in Columns)
				{
					if (c.Name == localname)
					{
						colFound = true;
						break;
					}
				}

				if (!colFound)
					return false;
			}
			return true;
		}

		/// <summary>
		/// Determines whether the <see cref="Columns"/> instance contains 
		/// specified <see cref="SqlColumn"/> is part of Primary Key.
		/// </summary>
		/// <param name="columnId">The identifier to use for searching.</param>
		/// <returns>
		/// True if any of the <see cref="indexes"/> contains the specified <see cref="SqlColumn"/>
		/// and it is unique constraint; otherwise, false.
		/// </returns>
		public bool IsColumnInPrimaryKey(int columnId)
		{
			SqlColumn column = GetColumnById(columnId);
			if (column == null)
				return false;

			// Any unique index covering the column counts, not only a primary key.
			foreach (SqlIndexedConstraint No in indexes)
			{
				if (No.IsUnique && No.Columns.Contains(column.Name))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Returns an <see cref="SqlColumn"/> instance of a specified object identifier.
		/// </summary>
		/// <param name="id">The object identifier to use for searching.</param>
		/// <returns>
		/// An <see cref="SqlColumn"/> instance.
		/// </returns>
		public SqlColumn GetColumnById(int id)
		{
			if (!columnsById.Contains(id))
				return null;
			return columnsById[id] as SqlColumn;
		}

		#endregion

		#region Object overrides and public overridable methods

		/// <summary>
		/// Gets the string name for the object class.
		/// </summary>
		public override string ObjectClassName
		{
			get{return "View";}
		}

		/// <summary>
		/// Gets <see cref="SubObjectsByIdCollection"/> containing indexes.
		/// </summary>
		public SubObjectsByIdCollection IndexesById
		{
			get{return indexesById;}
		}

		/// <summary>
		/// Gets <see cref="SubObjectsCollection"/> containing indexes.
		/// </summary>
		[XmlSerializableMember]
		public SubObjectsCollection Indexes
		{
			get{return indexes;}
		}

		/// <summary>
		/// Adds the <see cref="SqlIndex"/> to the collection.
		/// </summary>
		/// <param name="index"><see cref="SqlIndex"/> to add.</param>
		public void AddIndex(SqlIndex index)
		{
			// A duplicate id leaves the existing entry in place; AddIndexed below applies the same
			// rule to indexedById.
			if(!indexes.Contains(index.Id))
				indexes.Add(index.Id, index);
			if(!indexesById.Contains(index.Id))
				indexesById.Add(index.Id, index);
			AddIndexed(index);
		}

		/// <summary>
		/// Gets <see cref="SubObjectsCollection"/> containing statistics.
		/// </summary>
		[XmlSerializableMember]
		public SubObjectsCollection Statistics
		{
			get{return statisticsCollection;}
		}

		/// <summary>
		/// Adds the <see cref="SqlStatistics"/> to the collection.
		/// </summary>
		/// <param name="statistics"><see cref="SqlStatistics"/> to add.</param>
		public void AddStatistics(SqlStatistics statistics)
		{
			statisticsCollection.Add(statistics);
		}

		/// <summary>
		/// Creates a script for creating indexes.
		/// </summary>
		/// <param name="script">A <see cref="StreamWriter"/> to write the script to.</param>
		public void ScriptCreateIndexes(StreamWriter script)
		{
			Indexes.ScriptCreate(script);
		}

		/// <summary>
		/// Creates a script for dropping indexes.
		/// </summary>
		/// <param name="script">A <see cref="StreamWriter"/> to write the script to.</param>
		public void ScriptDropIndexes(StreamWriter script)
		{
			Indexes.ScriptDrop(script);
		}

		/// <summary>
		/// Creates a script for creating statistics.
		/// </summary>
		/// <param name="script">A <see cref="StreamWriter"/> to write the script to.</param>
		public void ScriptCreateStatistics(StreamWriter script)
		{
			Statistics.ScriptCreate(script);
		}

		/// <summary>
		/// Creates a script for dropping statistics.
		/// </summary>
		/// <param name="script">A <see cref="StreamWriter"/> to write the script to.</param>
		public void ScriptDropStatistics(StreamWriter script)
		{
			Statistics.ScriptDrop(script);
		}

		/// <summary>
		/// Creates a script for creating this view.
		/// </summary>
		/// <param name="script">A <see cref="StreamWriter"/> to write the script to.</param>
		public override bool ScriptCreate(StreamWriter script)
		{
			// When StopScriptSystemObject is set, nothing is written and the call still reports
			// success.
			if (StopScriptSystemObject)
				return true;

			script.Write(Formater.ProcessSummary(ScriptActionType.Create, this));
			script.Flush();

			// ANSI settings are written first so the body and the indexes that follow are created
			// under them.
			ScriptAnsi(script);
			Bodies.ScriptCreate(script);
			CreateExProperties(script);
			ScriptCreatePermissions(script);
			// Indexes, statistics and triggers come after the body because they need the view to
			// exist.
			ScriptCreateIndexes(script);
			ScriptCreateStatistics(script);
			ScriptCreateTriggers(script);

			script.Flush();

			return true;
		}

		/// <summary>
		/// Creates the extended properties for this view.
		/// </summary>
		public override void CreateExProperties(StreamWriter script)
		{
			if (ExProperties.Count > 0)
			{
				foreach (SqlExProperty exProp in ExProperties)
				{
					// Properties on the view itself or on a column are always scripted; those on a
					// unique constraint only when the compatibility level's numeric value is at
					// least 105. Others are skipped.
					if (exProp.ParentSubObject == null ||
						exProp.ParentSubObject is SqlColumn ||
						exProp.ParentSubObject is SqlUnique && (int)Formater.Options.ScriptCompatibility >= 105)
						exProp.ScriptCreate(script);
				}
			}
		}

		/// <summary>
		/// Creates the ANSI settings for this view.
		/// </summary>
		public override void ScriptAnsi(StreamWriter script)
		{
			base.ScriptAnsi(script);
			// ANSI_PADDING ON is only written when the view has indexes or statistics, and
			// IgnoreAnsiPadding suppresses it.
			if ((Indexes.Count > 0 || Statistics.Count > 0) && !Formater.Options.IgnoreAnsiPadding)
			{
				script.Write("SET ANSI_PADDING ON");
				script.Write(Formater.Delimiter);
				script.Flush();
			}
		}

		/// <summary>
		/// Returns an instance of an <see cref="SqlColumn"/> class.
		/// </summary>
		/// <param name="id">The identifier to use for searching.</param>
		/// <returns>
		/// An <see cref="SqlColumn"/> instance.
		/// </returns>
		public override ITopObjectColumn GetTopObjectColumnById(int id)
		{
			return GetColumnById(id);
		}

		/// <summary>
		/// Script the drop of this view.
		/// </summary>
		/// <param name="script">A <see cref="StreamWriter"/> to write the script to.</param>
		public override bool ScriptDrop(StreamWriter script)
		{
			// Drop runs in reverse of create: dependants first (properties, permissions, triggers,
			// statistics, indexes), then the view itself.
			DropExProperties(script);
			DropPermissions(script);
			ScriptDropTriggers(script);
			ScriptDropStatistics(script);
			ScriptDropIndexes(script);
			script.Write(Formater.ProcessSummary(ScriptActionType.Drop, this));
			ScriptCheckBeforeDrop(script);
			// Gives, for example, "DROP VIEW " followed by QualifiedName.
			script.Write(String.Format(System.Globalization.CultureInfo.InvariantCulture, "DROP {0} {1}", ObjectClassName.ToUpperInvariant(), QualifiedName));
			script.Write(Formater.Delimiter);
			script.Flush();
			return true;
		}

		/// <summary>
		/// Collection whit indexed members sorted by id.
		/// </summary>
		public SubObjectsByIdCollection IndexedById
		{
			get{return indexedById;}
		}

		internal bool AddIndexed(SqlIndexedConstraint obj)
		{
			// Returns false and keeps the existing entry when the id is already present.
			if(!IsIndexed(obj.Id))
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

		/// <summary>
		/// Returns the indexed object by id.
		/// </summary>
		public SqlIndexedConstraint GetIndexedMemberById(int indexId)
		{
			if (!indexedById.Contains(indexId))
				return null;
			return (SqlIndexedConstraint)indexedById[indexId];
		}

		/// <summary>
		/// Returns the indexed object by name.
		/// </summary>
		public SqlIndexedConstraint GetIndexedMemberByName(string name)
		{
			// Linear scan with an exact, case-sensitive name match; returns null when nothing
			// matches.
			foreach(SqlSubObject index in indexedById)
				if (index.Name == name)
					return index as SqlIndexedConstraint;
			return null;
		}

		/// <summary>
		/// Gets/sets a row count in a database for this view.
		/// </summary>
		[XmlSerializableAttributeAttribute]
		public virtual long RowCount
		{
			get{return rowCount;}
			set{rowCount = value;}
		}

		internal Hashtable MemberCollections
		{
			get{return memberCollections;}
		}

		/// <summary>
		/// Gets/sets a value indicating wheter this view has assosiated triggers.
		/// </summary>
		public bool HasTriggers
		{
			get{ return this.hasTriggers; }
			set{ this.hasTriggers = value; }
		}

		/// <summary>
		/// Collection containing items of this view.
		/// </summary>
		public ObjectsCollection Triggers
		{
			get{ return this.triggers; }
		}

		internal void AddTrigger(SqlTrigger trigger)
		{
			if (trigger == null)
				return;
			// A trigger whose id is already present is ignored, as is a null one.
			if (triggers.Contains(trigger.Id))
				return;
			triggers.Add(trigger.Id, trigger);
		}

		void ScriptCreateTriggers(StreamWriter script)
		{
			if (!Formater.Options.IncludeTriggers)
				return;

			// Triggers are only scripted when IncludeTriggers is on and HasTriggers is set;
			// otherwise the triggers collection is not consulted.
			if (!this.hasTriggers) //Quick filter
				return;
			if (this.triggers == null)
				return;
			triggers.ScriptCreate(script);
		}

		void ScriptDropTriggers(StreamWriter script)
		{
			if (!Formater.Options.IncludeTriggers)
				return;

			if (!this.hasTriggers) //Quick filter
				return;
			if (this.triggers == null)
				return;
			triggers.ScriptDrop(script);
		}
		#endregion
		
		#region Private fields

		long rowCount;
		bool hasTriggers = false;
		/// <summary>
		/// Initial capacity for the member collections registered in the constructor.
		/// </summary>
		readonly Hashtable memberCollections = new Hashtable(15);
		readonly SubObjectsByIdCollection indexesById = new SubObjectsByIdCollection();
		readonly SubObjectsCollection indexes = new SubObjectsCollection("Indexes");
		/// <summary>
		/// Protected so derived view types can fill statistics directly.
		/// </summary>
		protected readonly SubObjectsCollection statisticsCollection = new SubObjectsCollection("StatistisCollection");   //from sp_createstats
		readonly SubObjectsByIdCollection indexedById = new SubObjectsByIdCollection("Indexed members");
		readonly ObjectsCollection triggers = new ObjectsCollection("Triggers");
		#endregion
	}
	#region XmlSerializableAttributeAttribute
	///<summary>
	///For confign object serialization - attribute values.
	///	</summary>
	[AttributeUsage( AttributeTargets.Property | 
		AttributeTargets.Field, 
		AllowMultiple=false)]
	public class XmlSerializableAttributeAttribute : Attribute
	{
		/// <summary>
		/// An empty name means no explicit XML attribute name; IsXmlAttributeNameDefined reports
		/// false then.
		/// </summary>
		string xmlAttributeName = string.Empty;
		/// <summary>
		/// Default consructor 
		/// </summary>
		public XmlSerializableAttributeAttribute() : base()
		{
		}
		/// <summary>
		/// Constructor with name of xmlElement 
		/// </summary>
		public XmlSerializableAttributeAttribute( string xmlAttributeName  ) : base()
		{
			XmlAttributeName = xmlAttributeName;
		}
		/// <summary>
		/// gets/sets name of attribute in xml for serialized member
		/// </summary>
		public string XmlAttributeName
		{
			get{ return xmlAttributeName; }
			set{ xmlAttributeName = value; }
		}

		/// <summary>
		/// gets a bool value if the XLM Element name is defined
		/// </summary>
		public bool IsXmlAttributeNameDefined
		{
			get{ return ( ! string.IsNullOrEmpty( xmlAttributeName ) ); }
		}
	}
	#endregion
	#region XmlSerializableByteArrayAttribute
	///<summary>
	///For byte array serialization 
	///Description: The aim of this attribute is to speed up the proccess of byte array
	///serialization in XML and specially in deserializing. 
	///Memebers with this attribute will be appended as nodes in a container node.
	///	</summary>
	[AttributeUsage( AttributeTargets.Property | AttributeTargets.Field, AllowMultiple=false)]
	public class XmlSerializableByteArrayAttribute : Attribute
	{
		/// <summary>
		/// Default name for elements of serialized list
		/// </summary>
		public const string ELEMENT_NAME = "ListElement" ;
		/// <summary>
		/// nothing to <see cref="XmlSerializableAttributeAttribute"/>
		/// </summary>
		string xmlElementName = string.Empty;

		/// <summary>
		/// Default constructor. Creates the Attribute instance
		/// </summary>
		public XmlSerializableByteArrayAttribute() : base()
		{
		}
		/// <summary>
		/// Constructor with name of xmlElements 
		/// </summary>
		/// <param name="xmlElementName">name of xml element</param>
		public XmlSerializableByteArrayAttribute( string xmlElementName )
		{
			// Unlike XmlSerializableListAttribute, this attribute carries no element type.
			this.xmlElementName = xmlElementName;
		}      

		/// <summary>
		/// nothing to <see cref="XmlSerializableAttributeAttribute"/>
		/// </summary>		
		public string XmlElementName
		{
			get{ return xmlElementName; }
			set{ xmlElementName = value; }
		}

		/// <summary>
		/// gets a bool value if the XLM Element name is defined
		/// </summary>
		public bool IsXmlElementNameDefined
		{
			get{ return ( ! string.IsNullOrEmpty( xmlElementName ) ); }
		}
	}
	#endregion
	#region XmlSerializableListAttribute
	///<summary>
	///For list serialization - attribute values.
	///Description: The aim of this attribute is to speed up the proccess of list
	///serialization in XML and specially in deserializing. Memebers with this attribute
	///will be appended as nodes in a container node.
	///	</summary>
	[AttributeUsage( AttributeTargets.Property | 
		AttributeTargets.Field, 
		AllowMultiple=false)]
	public class XmlSerializableListAttribute : Attribute
	{
		/// <summary>
		/// Default name for elements of serialized list
		/// </summary>
		public const string LIST_ELEMENT_NAME = "ListElement" ;
		/// <summary>
		/// Default name for atetribute of elements of serialized list
		/// </summary>
		public const string LIST_ELEMENT_ATTRIBUTE_NAME = "Value" ;
		/// <summary>
		/// name of xmlSerializable member
		/// </summary>
		string xmlElementName = string.Empty;
		/// <summary>
		/// type of list element
		/// </summary>
		readonly Type listElementType;

		/// <summary>
		/// Constructor with list element type definition
		/// </summary>
		/// <param name="listElementType">Type of IList inner element</param>
		public XmlSerializableListAttribute( Type listElementType ) : base()
		{
			// No element name is given here, so IsXmlElementNameDefined stays false.
			this.listElementType = listElementType;
		}
		/// <summary>
		/// Constructor with name of xmlElements and list element type definition
		/// </summary>
		/// <param name="xmlElementName">name of xml element</param>
		/// <param name="listElementType">Type of IList inner element</param>
		public XmlSerializableListAttribute( string xmlElementName, Type listElementType ) : base()
		{
			this.xmlElementName = xmlElementName;
			this.listElementType = listElementType;
		}
		/// <summary>
		/// return name of xmlSerializable member
		/// </summary>
		public string XmlElementName
		{
			get{ return xmlElementName; }
			set{ xmlElementName = value; }
		}
		/// <summary>
		/// gets a bool value if the XLM Element name is defined
		/// </summary>
		public bool IsXmlElementNameDefined
		{
			get{ return ( ! string.IsNullOrEmpty( xmlElementName ) ); }
		}
		/// <summary>
		/// gets type of list element
		/// </summary>
		public Type ListElementType
		{
			get{ return this.listElementType; }
		}
	}
	#endregion
	#region XmlSerializableMemberAttribute
	///<summary>
	///For complex member serialization - attribute values.
	///Description: The aim of this attribute is to speed up the proccess of complex members
	///serialization in XML and specially in deserializing. Memebers with this attribute
	///will be appended as nodes in a container node.
	///	</summary>
	[AttributeUsage( AttributeTargets.Property | 
		AttributeTargets.Field, 
		AllowMultiple=false)]
	public class XmlSerializableMemberAttribute : Attribute
	{
		string xmlElementName = string.Empty;
		/// <summary>
		/// Default consructor 
		/// </summary>
		public XmlSerializableMemberAttribute() : base()
		{
		}
		/// <summary>
		/// Constructor with name of xmlElement 
		/// </summary>
		public XmlSerializableMemberAttribute( string xmlElementName  ) : base()
		{
			this.xmlElementName = xmlElementName;
		}
		/// <summary>
		/// gets/sets name of xmlElement for serialized member
		/// </summary>
		public string XmlElementName
		{
			get{ return xmlElementName; }
			set{ xmlElementName = value; }
		}

		/// <summary>
		/// gets a bool value if the XLM Element name is defined
		/// </summary>
		public bool IsXmlElementNameDefined
		{
			get{ return ( ! string.IsNullOrEmpty( xmlElementName ) ); }
		}
	}
	#endregion
}
