using System;
using System.Xml;
using System.Text;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using SelsaRen.Common.Scripting;
using SelsaRen.Trigger.Utility;

namespace SelsaRen.Trigger.Core
{
	/// <summary>
	/// AutoDual generates a COM dual interface from the public members. Adding, removing or
	/// reordering public members changes the layout that COM clients bind to.
	/// </summary>
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	public class Table : SQLObject, IObjectKey, INotifyPropertyChanged
	{
		#region Enums

		/// <summary>
		/// Enumerator for row identification types
		/// </summary>
		public enum RowKeyType
		{
			PrimaryKey,
			Identity,
			Unique,
			Custom,
		};

		#endregion

		#region Members
		protected SelsaRen.Common.Scripting.SqlTable table;
		private FieldsCollection columns;
		private bool hasRowKey = false;
		private IndexesCollection indexes;
		private bool isActiveTable;
		private bool isChecked = false;
		private bool isDirty;
		private bool isFirstAuditTable;
		private Lookups lookups;
		private bool m_hasChanges;
		private int m_tableId;
		private int nameImage;
		private string[] primaryKeyColumnNames;
		private SQLFieldsCollection primaryKeyFields;
		private bool rowCurrent;
		private RowKeyType rowKey;
		private bool rowSelected;
		private TriggersCollection triggers;
		private string[] uniqueColumnNames;
		private int uniqueNameIndex;
		private string[] uniquesNames;
		private Watches watches;
		private bool auditDelete = true;
		private bool auditInsert = true;
		private bool auditUpdate = true;
		private string keyInfoString = string.Empty;
		#endregion

		#region Constructors

        public Table(SelsaRen.Common.Scripting.SqlTable table, TriggersCollection allTriggers) : base(table)
        {
			this.table		= table;
			columns			= new FieldsCollection(table);

			// Field dirty changes propagate to the table through OnChildDirtyChange.
			columns.DirtyChanged += OnChildDirtyChange;

			triggers		= new TriggersCollection(table, allTriggers);
            indexes = new IndexesCollection(this);
			lookups			= new Lookups(null, this);
			watches			= new Watches(this);
			lookups.DirtyChanged += OnChildDirtyChange;
			
			// Must run after columns and indexes exist, because SetRowKey walks Columns and
			// UniquesNames reads indexes.
			DetectRowKey();

            m_tableId = table.Id;
        }
        
        #endregion

        #region Public events
        
		/// <summary>
		/// Occurs when a property value changes
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		#endregion
		    
		#region Properties

        /// <summary>
        /// Gets a value indicating whether Delete operations in the current table are to be audited.
        /// </summary>
        /// <value>
        /// <c>true</c> if delete operations are to be audited; otherwise, <c>false</c>.
        /// </value>
        /// <remarks>
        /// This is an alias property.
        /// </remarks>
        [Intellisence]
        public bool Audit4Delete
        {
            // Reads the same field as AuditDelete, without the dirty tracking of its setter.
            get
            {
                return auditDelete; 
            }
        }
 
        /// <summary>
        /// Gets a value indicating whether Insert operations in the current table are to be audited.
        /// </summary>
        /// <value>
        /// <c>true</c> if insert operations are to be audited; otherwise, <c>false</c>.
        /// </value>
        /// <remarks>
        /// This is an alias property.
        /// </remarks>
        [Intellisence]
        public bool Audit4Insert
        {
            get
            {
                return auditInsert; 
            }
        }
 
        /// <summary>
        /// Gets a value indicating whether Update operations in the current table are to be audited.
        /// </summary>
        /// <value>
        /// <c>true</c> if update operations are to be audited; otherwise, <c>false</c>.
        /// </value>
        /// <remarks>
        /// This is an alias property.
        /// </remarks>
        [Intellisence]
        public bool Audit4Update
        {
            get
            {
                return auditUpdate; 
            }
        }
        /// <summary>
		/// Gets or sets a value indicating whether all operations are to be audited.
		/// </summary>
		/// <value>
		/// <c>true</c> if all operations are to be audited; otherwise, <c>false</c>.
		/// </value>
		public bool AuditAll
		{
			// True only when all three operations are audited. Assigning sets all three to the
			// same value.
			get { return Audit4Update && Audit4Insert && Audit4Delete; }
			set
			{
				// Each setter marks the table dirty on its own. DirtyChanged still fires at most
				// once, because the later assignments see IsDirty already true.
				AuditUpdate = value;
				AuditInsert = value;
				AuditDelete = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether Delete operations in the current table are to be audited.
		/// </summary>
		/// <value>
		/// <c>true</c> if delete operations are to be audited; otherwise, <c>false</c>.
		/// </value>
		public bool AuditDelete
		{
			get { return auditDelete; }
			set
			{
				if (auditDelete != value)
				{
					auditDelete = value;
					IsDirty     = true;
				}
			}
		}
		/// <summary>
		/// Gets or sets a value indicating whether Insert operations in the current table are to be audited.
		/// </summary>
		/// <value>
		/// <c>true</c> if insert operations are to be audited; otherwise, <c>false</c>.
		/// </value>
		public bool AuditInsert
		{
			get { return auditInsert; }
			set
			{
				if (auditInsert != value)
				{
					auditInsert = value;
					IsDirty     = true;
				}
			}
		}
		/// <summary>
		/// Gets or sets a value indicating whether Update operations in the current table are to be audited.
		/// </summary>
		/// <value>
		/// <c>true</c> if update operations are to be audited; otherwise, <c>false</c>.
		/// </value>
 		public bool AuditUpdate
		{
			get { return auditUpdate; }
			set
			{
				if (auditUpdate != value)
				{
					auditUpdate = value;
					IsDirty     = true;
				}
			}
		}


		/// <summary>
		/// Gets the <see cref="FieldsCollection"/> of Fields(Columns) for this Table
		/// </summary>
		public FieldsCollection Columns
		{
			get { return columns; }
		}

		/// <summary>
		/// Gets the date/time representing the creation time of the Table
		/// </summary>
		[Intellisence]
		public DateTime CreateDate
		{
			get { return table.CreateDate; }
		}

		/// <summary>
		/// Gets the <see cref="SQLFieldsCollection"/> of Fields(Columns) for this Table
		/// </summary>
		[Intellisence]
		public SQLFieldsCollection Fields
		{
			// A new wrapper over Columns on every read.
			get{return new SQLFieldsCollection(Columns);}
		}

		/// <summary>
		/// Gets the full name of the Table (including the Schema owner) e.g. 'dbo.Table'
		/// </summary>
		public string FullTableName
		{
			get { return SQLCommon.BuildIdentifier(table.Owner, table.Name); }
		}

		/// <summary>
		/// Gets or sets a value that indicates if the table has any changes to it's structure or options compared to stored ones.
		/// </summary>
		/// <value>
		/// true if the table structure and/or options were changed since last stored options
		/// </value>
		public bool HasChanges
		{
			get { return m_hasChanges; }
			// A change in either direction also marks the table dirty.
			set
			{
				if (m_hasChanges != value)
				{
					m_hasChanges = value;
					IsDirty      = true;
				}
			}
		}

		/// <summary>
		/// Gets a bool value indicating whether Lookups are defined for this table
		/// </summary>
		[Intellisence]
		public bool HasLookups
		{
			get{return (this.LookupsCollection.Count >0);}
		}

		/// <summary>
		/// Gets or sets a value indicating if a Unique key is defined for this Table
		/// </summary>
		public bool HasRowKey
		{
			get { return hasRowKey; }
            set { hasRowKey = value; }
		}

		/// <summary>
		/// Gets a bool value indicating whether Watches are defined for this table
		/// </summary>
		[Intellisence]
		public bool HasWatches
		{
			get
			{
				return (this.WatchesCollection.Count >0);
			}
		}

		/// <summary>
		/// Gets the name of the Identity column
		/// </summary>
		[Intellisence]
		public string IdentityName
		{
			get
			{
				if (table.IdentityColumn != null)
                {
					return table.IdentityColumn.Name;
                }
				return string.Empty;
			}
		}

		/// <summary>
		/// Gets the Indexes for this Table
		/// </summary>
		/// <value>The SQLIndexesCollection for this table</value>
		[Intellisence]
		public SQLIndexesCollection Indexes
		{
			get { return new SQLIndexesCollection(indexes); }
		}
        
		/// <summary>
		/// Gets a value indicating whether this instance is active table.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is active table; otherwise, <c>false</c>.
		/// </value>
		[Intellisence]
		public bool IsActiveTable
		{
			get { return isActiveTable; }
		}
        
		/// <summary>
		/// Gets a value indicating whether the Table is currently Audited
		/// </summary>
		[Intellisence]
		public bool IsAudited
		{
			// Audited means at least one trigger exists for the table, independent of the selected
			// audit options.
			get { return (triggers.Count > 0); }
		}

		/// <summary>
		/// Gets or sets the IsChecked value which indicates whether the Table is selected for Audit purposes
		/// </summary>
		[Intellisence]
		public bool IsChecked
		{
			get { return isChecked; }
			set
			{
				if (isChecked !=value)
				{
					isChecked	= value;
					IsDirty		= true;
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this 'Table' has been changed and not yet applied
		/// </summary>
		public bool IsDirty
		{
			get { return isDirty; }
			set
			{
				bool dirtyChanged = (value != isDirty);
				isDirty = value;

                // Clearing the flag propagates false to every field, lookup and watch. Setting it
                // to true does not touch the children.
                if (!isDirty)
                {
                    foreach (Field field in columns)
                    {
                        field.IsDirty = value;
                    }
                    foreach (Lookup look in lookups)
                    {
                        look.IsDirty = value;
                    }
                    foreach (Watch w in watches)
                    {
                        w.IsDirty = value;
                    }
                }
				// DirtyChanged fires only on a real transition, so repeated assignments of the
				// same value raise no event.
				if (dirtyChanged)
				{
					DirtyChangedFire(isDirty);
				}
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is first audited table.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is first audited table; otherwise, <c>false</c>.
		/// </value>
		[Intellisence]
		public bool IsFirstAuditedTable
		{
			get { return isFirstAuditTable; }
		}

		/// <summary>
		/// Gets a value indicating whether any audit operations (delete, update or insert) are selected
		/// </summary>
		[Intellisence]
		public bool IsOneAuditOperationSelected
		{
			get { return (Audit4Delete || Audit4Update || Audit4Insert); }
		}

	
		/// <summary>
		/// Gets a value indicating whether there's at least one field selected for audit
		/// </summary>
		[Intellisence]
		public bool IsOneFieldSelectedForAudit
		{
			get
			{
				foreach (Field f in Fields)
				{
					if (f.IsChecked)
						return true;
				}
				return false;	
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the Table object is last selected.
		/// </summary>
		/// <value>
		/// <c>true</c> if the object is the current one; otherwise, <c>false</c>.
		/// </value>
		public bool IsRowCurrent
		{
			get { return rowCurrent; }
			set { rowCurrent = value; }
		}
        
		/// <summary>
		/// Gets or sets a value indicating whether this Table row is selected.
		/// </summary>
		/// <value>
		/// <c>true</c> if this table row is selected; otherwise, <c>false</c>.
		/// </value>
		public bool IsRowSelected
		{
			get { return rowSelected; }
			set { rowSelected = value; }
		}
		
		/// <summary>
		/// Gets a value indicating whether this Table is selected for Audit purposes.
		/// A Table is selected for Audit purposes when it has an operation selected for audit (update, insert, delete)
		/// and at least one field selected for audit as well.
		/// </summary>
		[Intellisence]
		public bool IsSelectedForAudit
		{
			get
			{
				// All three conditions must hold. A checked table with no checked field is not
				// selected.
				return	IsOneAuditOperationSelected && 
						IsOneFieldSelectedForAudit  && 
						IsChecked;
			}
		}
        
		/// <summary>
		/// Gets key string in form schema.tablename
		/// </summary>
		public string Key { get { return table.Key; } }

		/// <summary>
		/// Gets the string for additional info for key, which is used in interface
		/// </summary>
		public string KeyInfoString
		{
			get
			{
				// Only a non-empty result is cached. A key that yields an empty string, such as
				// Custom with no fields in the row key, is rebuilt on every read.
				if(!keyInfoString.HasLength())
				{
					switch(RowKey)
					{
						case RowKeyType.Identity:
							keyInfoString = IdentityName;
							break;
                        
						case RowKeyType.PrimaryKey:
							keyInfoString = PrimaryKeyName;
							break;

						case RowKeyType.Unique:
							keyInfoString = UniqueName;
							break;

						case RowKeyType.Custom:
							StringBuilder sb = new StringBuilder();
							foreach(Field f in Fields)
							{
								if(f.IsInRowKey)
								{
									if(sb.Length>0)
									{
										sb.Append(", ");
									}
									sb.Append(f.Name);
								}
							}
							keyInfoString = sb.ToString();
							break;
					}	
				}
            
				return keyInfoString;
			}
		}
        
		/// <summary>
		/// Gets a <see cref="LookupsCollection"/> for this table.
		/// </summary>
		[Intellisence]
		public LookupsCollection Lookups { get {return new LookupsCollection(this.LookupsCollection);} }
		
		/// <summary>
		/// Gets the lookups related to this table.
		/// </summary>
		/// <value>The LookupsCollection.</value>
		public Lookups LookupsCollection
		{
			get { return lookups; }
		}
        
		/// <summary>
		/// Gets the name of the Table.
		/// </summary>
		[Intellisence]
		public string Name
		{
			get { return table.Name; }
		}
		
        /// <summary>
        /// Gets or sets the index to the image to represent Audit/NonAudit Table name
        /// </summary>
		public int NameImage
		{
			get
			{
                // Recomputed on every read, so a value assigned through the setter is overwritten
                // at the next read.
                UpdateNameImage();
				return nameImage;
			}
			set
			{
                nameImage = value;
			}
		}
        
		/// <summary>
		/// Gets the owner (schema) of the table
		/// </summary>
		[Intellisence]
		public string Owner
		{
			get {return table.Owner;}
		}

		/// <summary>
		/// Gets the fields that make up the primary key of the table.
		/// If no primary key exists, an empty collection is returned.
		/// </summary>
		[Intellisence]
		public SQLFieldsCollection PrimaryKeyFields
		{
			get
			{
				// Built once on first read. Later changes to IsInPrimaryKey are not reflected.
				if (primaryKeyFields == null)
				{
					List<Field> fields = new List<Field>();
					foreach (Field field in columns)
					{
						if (field.IsInPrimaryKey)
						{
							fields.Add(field);
						}
					}
					primaryKeyFields = new SQLFieldsCollection(fields);
				}
				return primaryKeyFields;
			}
		}
		
		/// <summary>
		/// Gets the name of the primary key or an empty
		/// string if no primary key exists.
		/// </summary>
		[Intellisence]
		public string PrimaryKeyName
		{
			get
			{ 
                if (table.PrimaryKey != null)
                {
                    return table.PrimaryKey.Name; 
                }
				return string.Empty; 
			}
		}

		/// <summary>
		/// Gets a value indicating the type selected for row identification
		/// </summary>
		[Intellisence]
		public RowKeyType RowKey
		{
			get { return rowKey; }
		}

		/// <summary>
		/// Gets the script used to create the table
		/// </summary>
		[Intellisence]
		public string Script
		{
			get { return GetScript(); }
		}
        
		/// <summary>
		/// Internal identif, used to find it in trigger, and diferentiate with the same table name from another database
		/// </summary>
		public int TableId
		{
			get { return m_tableId; }
			set { m_tableId = value; }
		}

		/// <summary>
		/// Gets the <see cref="TriggersCollection"/> of Triggers for this Table
		/// </summary>
		public TriggersCollection Triggers
		{
			get { return triggers; }
		}
        
		/// <summary>
		/// Gets a value indicating the unique name selected for row identificarion 
		/// (value is empty string if Row ID type is not set to "Unique")
		/// </summary>
		[Intellisence]
		public string UniqueName
		{
			get
			{
				// RowKey is not checked here. With uniqueNameIndex at its initial 0, the first
				// unique index name is returned whenever one exists, and an empty string only when
				// the table has none.
				if (UniquesNames.Length > uniqueNameIndex)
				{
					return UniquesNames[uniqueNameIndex];
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// Gets the names of the unique keys (unique indexes and columns 
		/// of unique indexes) or an empty array if no unique keys exist.
		/// for the table.
		/// </summary>
		public string[] UniquesNames
		{
			get
			{
				// Built once from indexes and kept, in index order. DetectRowKey relies on entry 0
				// being the first unique index.
				if (uniquesNames == null)
				{
					if (indexes != null)
					{
                        ArrayList temp = new ArrayList();
                        foreach (Index index in indexes)
                        {
                            if (index.IsUnique)
                            {
                                temp.Add(index.Name);
                            }
                        }

						// copy to array
                        uniquesNames = new string[temp.Count];
                        temp.CopyTo(uniquesNames);
					}
					else
					{
                        uniquesNames = new string[0];
					}
				}
				return uniquesNames;
			}
		}

		/// <summary>
		/// Gets the watches for this table.
		/// </summary>
		[Intellisence]
		public WatchesCollection Watches
		{
			get { return new WatchesCollection(this.WatchesCollection); }
		}
		
		/// <summary>
		/// Gets the watches for this table.
		/// </summary>
		/// <value>The WatchesCollection.</value>
        public Watches WatchesCollection
		{
			get { return watches; }
		}

		#endregion

		#region Functions

		/// <summary>
		/// Loads the properties from the specified xml node.
		/// It is assumed that the xml node is a table node.
		/// </summary>
		/// <param name="xml">The XML.</param>
		public void FromXML(XmlNode xml)
		{
			// Name and owner are encoded with XmlConvert.EncodeName exactly as ToXml writes them;
			// both sides must keep the same encoding or the node is not found.
			string search = string.Format("table[@name=\"{0}\" and @owner=\"{1}\"]", XmlConvert.EncodeName(Name), XmlConvert.EncodeName(Owner));
			XmlNode node = xml.SelectSingleNode(search);

            // try to locate table without table owner name if schema is dbo;
            // this is fix for backward compatibility with earlier versions
            // of saved data
            if (node == null && Owner == "dbo")
            {
                search = string.Format("table[@name=\"{0}\"]", XmlConvert.EncodeName(Name));
                node = xml.SelectSingleNode(search);
            }

			if (node != null)
			{
				string val;

				// get IsChecked (Selected For Audit)
				val = CommonFunction.GetXmlAttributeValue(node,"IsChecked", false);
				// These setters mark the table dirty whenever a loaded value differs from the
				// current one. Loading is not followed by a reset of IsDirty.
				IsChecked = CommonFunction.GetBooleanValue(val);

				// get IsRowSelected
				val = CommonFunction.GetXmlAttributeValue(node,"IsRowSelected", false);
				IsRowSelected = CommonFunction.GetBooleanValue(val);
                
				// get IsRowCurrent
				val = CommonFunction.GetXmlAttributeValue(node,"IsRowCurrent", false);
				IsRowCurrent = CommonFunction.GetBooleanValue(val);

				// Get the Audit4Insert
				string audit4Insert = CommonFunction.GetXmlAttributeValue(node,"Audit4Insert", false);
			
				// Get the Audit4Delete
				string audit4Delete = CommonFunction.GetXmlAttributeValue(node,"Audit4Delete", false);
			
				// Get the Audit4Update
				string audit4Update = CommonFunction.GetXmlAttributeValue(node,"Audit4Update", false);

				// Get the RowKey
				string rowKey = CommonFunction.GetXmlAttributeValue(node,"RowKey", false);

				string uniqueName = CommonFunction.GetXmlAttributeValue(node,"RowKeyUnique", false);

				try
				{
					// ignoreCase is true, so any casing of the enum name parses. A value
					// Enum.Parse cannot read throws, and the empty catch keeps the row key chosen
					// by DetectRowKey in the constructor.
					RowKeyType	key	= (RowKeyType)Enum.Parse(typeof(RowKeyType), rowKey, true);
					SetRowKey(key, uniqueName);
				}
				catch
				{}

				// set the audit flags
				AuditInsert = CommonFunction.GetBooleanValue(audit4Insert);
				AuditUpdate = CommonFunction.GetBooleanValue(audit4Update);
				AuditDelete = CommonFunction.GetBooleanValue(audit4Delete);

				// get fields data
				foreach (Field f in Columns)
				{
					f.FromXML(node);
				}

				XmlNode lookupsNode = node.SelectSingleNode("Lookups");
				if (lookupsNode != null)
				{
					// Replaces the Lookups instance built in the constructor, and only this new
					// instance is filled from the XML. Collections obtained from LookupsCollection
					// earlier still point at the old one.
					lookups = new Lookups(TriggerInfo.Audit.Database.TablesCollection,this);
					lookups.FromXml(lookupsNode);
					lookups.DirtyChanged += OnChildDirtyChange;
				}

				XmlNode watchesNode = node.SelectSingleNode("Watches");
				if (watchesNode != null)
				{
					// set the watches
					watches = new Watches(this);
					// Likewise replaces the Watches instance built in the constructor.
					watches.FromXml(watchesNode);
				}

				// The log is keyed by FullTableName, the owner-qualified name built by
				// SQLCommon.BuildIdentifier.
				if (DeltaStructureLog.Tables.ContainsKey(FullTableName))
				{
					this.HasChanges = true;
				}
			}
		}
		
		/// <summary>
		/// Gets the delta structure.
		/// </summary>
		/// <param name="node">The node.</param>
		public void GetDeltaStructure(XmlNode node)
		{
			// Tables without triggers are compared only when CoreOptions.DeltaForNonAudited is
			// set.
			if (Triggers.Count == 0 && !CoreOptions.DeltaForNonAudited)
			{
				return;
			}

			string search = string.Format("table[@name=\"{0}\" and @owner=\"{1}\"]", XmlConvert.EncodeName(Name), XmlConvert.EncodeName(Owner));
			XmlNode tableNode = node.SelectSingleNode(search);

			if (tableNode != null)
			{
				string logText;

				ICollection collName = GetPrimaryKeyColumnNames();
				ICollection collNode = GetPrimaryKeyColumnsFromXml(tableNode);

				// A primary key that exists in only one of the two sources is logged as dropped or
				// created. Only when both sides have columns, or both are empty, are the column
				// lists compared.
				if (collName.Count == 0 && collNode.Count != 0)
				{
					logText = "Primary Key dropped";
					DeltaStructureLog.AddRecord(DeltaStructureLog.DeltaLogChange.PrimaryKeyDropped, logText, null);
				}
				else if (collNode.Count == 0 && collName.Count != 0)
				{
					// table.PrimaryKey is non-null here, because GetPrimaryKeyColumnNames returns
					// names only when it exists.
					DateTime? creationDate = SQLServer.Server.GetObjectsDate(true, table.PrimaryKey.Name);

					logText = "Primary Key created";
					DeltaStructureLog.AddRecord(DeltaStructureLog.DeltaLogChange.PrimaryKeyCreated, logText, creationDate);
				}
				else
				{
					if (!CompareStringLists.Compare(collName, collNode))
					{
						DateTime? modifyDate = SQLServer.Server.GetObjectsDate(false, table.Name);

						// CompareStringLists keeps the outcome of the last Compare call in its
						// static Result, so it is read here, before any further Compare.
						// ExistInColl1 marks a name present in the live table and ExistInColl2 one
						// present in the snapshot. A name present in only one of them is an
						// addition or a removal.
						foreach (CompareStringLists.CompareResult result in CompareStringLists.Result.Values)
						{
							if (result.ExistInColl1 != result.ExistInColl2)
							{
								HasChanges = true;

								if (result.ExistInColl1)
								{
									logText = string.Format("Column '{0}' added", result.Data);
								}
								else
								{
									logText = string.Format("Column '{0}' removed", result.Data);
								}

								DeltaStructureLog.AddRecord(DeltaStructureLog.DeltaLogChange.PrimaryKeyAltered, logText, modifyDate);
							}
						}
					}
				}

				if (!CompareStringLists.Compare(UniquesNames, GetUniquesFromXml(tableNode)))
				{
					foreach (CompareStringLists.CompareResult result in CompareStringLists.Result.Values)
					{
						if (result.ExistInColl1 != result.ExistInColl2)
						{
							HasChanges = true;

							if (result.ExistInColl1)
							{
								logText = string.Format("Unique Index/Constraint '{0}' created ", result.Data);

								DateTime? dateCreated = null;
								Index index = GetIndex(result.Data);
								if (index != null)
								{
									dateCreated = SQLServer.Server.GetObjectsDate(true, index.GetSubObject().Name);
								}
								DeltaStructureLog.AddRecord(DeltaStructureLog.DeltaLogChange.UniqueIndexCreated , logText, dateCreated);
							}
							else
							{
								logText = string.Format("Unique Index/Constraint '{0}' dropped", result.Data);
								DeltaStructureLog.AddRecord(DeltaStructureLog.DeltaLogChange.UniqueIndexDropped, logText, null);
							}
						}
						else
						{
							// For a unique index present in both sources, its column lists are
							// compared. Added or removed columns are logged as an alteration of
							// that index.
							if (!CompareStringLists.Compare(GetUniqueColumnNames(result.Data), GetUniqueColumnsFromXml(tableNode, result.Data)))
							{
								DateTime? modifyDate = null;
								Index index = GetIndex(result.Data);
								if (index != null)
								{
									modifyDate = SQLServer.Server.GetObjectsDate(true, index.GetSubObject().Name);
								}

								foreach (CompareStringLists.CompareResult res in CompareStringLists.Result.Values)
								{
									if (res.ExistInColl1 != res.ExistInColl2)
									{
										HasChanges = true;

										if (res.ExistInColl1)
										{
											logText = string.Format("Unique Index/Constraint '{0}' altered, Column '{1}' added", result.Data, res.Data);
										}
										else
										{
											logText = string.Format("Unique Index/Constraint '{0}' altered, Column '{1}' removed", result.Data, res.Data);
										}

										DeltaStructureLog.AddRecord(DeltaStructureLog.DeltaLogChange.UniqueIndexAltered, logText, modifyDate);
									}
								}
							}
						}
					}
				}

				List<string> collNames	= new List<string>();

				foreach (Field field in this.Columns)
				{
					// get all columns names and call GetDeltaStructure for fields
					collNames.Add(field.Name);
					// Each field compares itself with its own snapshot entry. It receives the date
					// that GetObjectsDate returns for the table with false as the first argument.
					field.GetDeltaStructure(tableNode, SQLServer.Server.GetObjectsDate(false, table.Name));
				}

				if (!CompareStringLists.Compare(collNames, GetColumnsFromXml(tableNode)))
				{
					DateTime? creationDate = SQLServer.Server.GetObjectsDate(true, table.Name);

					foreach (CompareStringLists.CompareResult result in CompareStringLists.Result.Values)
					{
						if (result.ExistInColl1 != result.ExistInColl2)
						{
							HasChanges = true;

							if (result.ExistInColl1)
							{
								logText = string.Format("Column '{0}' created", result.Data);

								//track for new fields
								foreach (Field field in Columns)
								{
									if (field.Name == result.Data)
									{
										field.HasChanges = true;
										DeltaStructureLog.AddNewField(FullTableName, field.Name);
										break;
									}
								}

								DeltaStructureLog.AddRecord(DeltaStructureLog.DeltaLogChange.ColumnCreated, logText, creationDate);
							}
							else
							{
								logText = string.Format("Column '{0}' dropped", result.Data);
								DeltaStructureLog.AddRecord(DeltaStructureLog.DeltaLogChange.ColumnDropped, logText, creationDate);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets the names of the Columns in the Primary Key or an empty
		/// array if none exists for the table.
		/// </summary>
		public string[] GetPrimaryKeyColumnNames()
		{
			if (table.PrimaryKey != null)
			{
				// create and populate if necessary
				if (primaryKeyColumnNames == null)
				{
					// Filled on the first call and kept for the life of this instance. Every later
					// call returns the same array.
					string[] names = new string[table.PrimaryKey.Columns.Count];

					int index = 0;
					foreach (SqlIndexColumn column in table.PrimaryKey.Columns)
					{
						names[index++] = column.Name;
					}

					primaryKeyColumnNames = names;
				}
				return primaryKeyColumnNames;
			}
			// A new empty array on each call when the table has no primary key.
			return new string[0];

		}


		/// <summary>
		/// Retrieves the create script for the table
		/// </summary>
		/// <returns></returns>
		public override string GetScript()
		{
			string script;
			table.ScriptCreate(out script);
			return script;
		}

		/// <summary>
		/// Gets the names of the Columns in the Unique Index with the specified name or an empty array if none exists for the table.
		/// </summary>
		public string[] GetUniqueColumnNames(string uniqueName)
		{
			// The cached array is returned only for the currently selected unique name, and only
			// after SetRowKey has filled it. Any other name is looked up again on each call and
			// the result is not cached.
			if (UniqueName != uniqueName || uniqueColumnNames == null)
			{
				Index index = GetIndex(uniqueName);
				if (index != null)
				{
					string[] names = new string[index.Fields.Count];
			
					int cnt = 0;
					foreach (Field col in index.Fields)
					{
						names[cnt++] = col.Name;
					}
					return names;
				}
				else
				{
					return new string[0];
				}
			}
			return uniqueColumnNames;
		}

		/// <summary>
		/// Called when [property changed].
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		public void OnPropertyChanged(string propertyName)
		{
			// check if any handlers subscribed
			if (PropertyChanged != null)
			{
				// invoke any methods listening
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Removes selection for this Table and all its fields.
		/// </summary>
		public void RemoveSelection()
		{
			foreach (Field f in Fields)
			{
				f.IsChecked = false;
			}
            
			IsChecked = false;
			// Deselecting a table resets its operations to the default of auditing all three.
			AuditAll  = true;
		}

		/// <summary>
		/// Selects the check all triggers.
		/// </summary>
		/// <param name="value">if set to <c>true</c> [value].</param>
		public void SetCheckedAllTriggers(bool value)
		{
			foreach (Trigger trg in Triggers)
			{
				trg.Checked = value;
			}
		}
        
		/// <summary>
		/// Sets the is active table.
		/// </summary>
		/// <param name="val">if set to <c>true</c> [val].</param>
		public void SetIsActiveTable(bool val)
		{
			isActiveTable = val;
		}
        
		/// <summary>
		/// Sets the is first audited table.
		/// </summary>
		/// <param name="val">if set to <c>true</c> [val].</param>
		public void SetIsFirstAuditedTable(bool val)
		{
			isFirstAuditTable = val;
		}
        
		/// <summary>
		/// Sets the row key.
		/// </summary>
		public bool SetRowKey(RowKeyType type, string uniqueName)
		{
			bool res = true;
			switch (type)
			{
				case RowKeyType.Custom:
					// Custom only unlocks every field and leaves the current IsInRowKey values as
					// they are. The fixed key types below finish with
					// EnableChangeIsInRowKey(false).
					foreach (Field f in Columns)
					{
						f.EnableChangeIsInRowKey(true);
					}
					break;

				case RowKeyType.Identity:
					// Returns false when there is no identity column, so rowKey and the fields
					// keep their previous state.
					res = false;
					if (table.IdentityColumn != null)
					{
						foreach (Field f in Columns)
						{
							f.EnableChangeIsInRowKey(true);
							f.IsInRowKey = f.IsIdentity;
							f.EnableChangeIsInRowKey(false);
						}
						res = true;
					}
					break;
                
				case RowKeyType.PrimaryKey:
					res = false;
					if (table.PrimaryKey != null)
					{
						foreach (Field f in Columns)
						{
							f.EnableChangeIsInRowKey(true);
							f.IsInRowKey = f.IsInPrimaryKey;
							f.EnableChangeIsInRowKey(false);
						}
						res = true;
					}
					break;
                
				case RowKeyType.Unique:
					res = false;
					// The null check is on table.Indexes, while UniquesNames is built from the
					// indexes field.
					if (table.Indexes != null)
					{
						for(int i=0; i<UniquesNames.Length; ++i)
						{
							if (uniqueName == UniquesNames[i])
							{
								// The index changes only when the name is found; an unknown name
								// leaves the previous selection.
								if (uniqueNameIndex != i)
								{
									uniqueNameIndex = i;
									uniqueColumnNames = null;
									IsDirty = true;
								}
								break;
							}
						}

						string[] names;
						// uniqueNameIndex is already updated above, so when the name was found,
						// UniqueName equals uniqueName. GetUniqueColumnNames may then return the
						// cached uniqueColumnNames from an earlier call. An unknown name leaves
						// the old index in place, forces a fresh lookup and yields an empty array.
						uniqueColumnNames = names = GetUniqueColumnNames(uniqueName);
						
						// A unique index with no columns, or an unknown name, returns false.
						// rowKey and the fields keep their state, but uniqueColumnNames is still
						// replaced by the empty array.
						if (names.Length>0)
						{
							foreach (Field col in Columns)
							{
								col.EnableChangeIsInRowKey(true);
								col.IsInRowKey = false;
								foreach (string n in names)
								{
									if (col.Name == n)
									{
										col.IsInRowKey = true;
										break;
									}
								}
								col.EnableChangeIsInRowKey(false);
							}
							res = true;
						}
					}
					break;

				// Reached only by a value cast from an integer outside the enum.
				default:
					res = false;
					break;
			}
			// rowKey starts as PrimaryKey, the enum's zero value. Choosing Identity, Unique or
			// Custom in the constructor therefore marks a brand-new Table dirty. A failed switch
			// never changes rowKey.
			if (res && rowKey != type)
			{
				rowKey = type;
				IsDirty = true;
			}

			// Cleared on every call, even a failed one, so KeyInfoString rebuilds from the current
			// key.
			keyInfoString = string.Empty;

			return res;
		}
        
		/// <summary>
		/// Serializes the properties of this Table object to XML.
		/// </summary>
		/// <param name="xml">xml file</param>
		public bool ToXml(XmlTextWriter xml)
		{
			xml.WriteStartElement("table");

			// write the name and owner
			xml.WriteAttributeString("name",  XmlConvert.EncodeName(Name));
			xml.WriteAttributeString("owner", XmlConvert.EncodeName(Owner));

			// write the IsChecked (IsSelectedToAudit)
			xml.WriteAttributeString("IsChecked", IsChecked.ToString());

			// write the IsRowSelected
			xml.WriteAttributeString("IsRowSelected", IsRowSelected.ToString());
            
			// write the IsRowCurrent
			xml.WriteAttributeString("IsRowCurrent", IsRowCurrent.ToString());

			// write the audit operations
			xml.WriteAttributeString("Audit4Insert", Audit4Insert.ToString());
            
			// write the audit operations
			xml.WriteAttributeString("Audit4Update", Audit4Update.ToString());
            
			// write the audit operations
			xml.WriteAttributeString("Audit4Delete", Audit4Delete.ToString());

			// write the Is Audited flag
			xml.WriteAttributeString("IsAudited", IsAudited.ToString());

			// write the Row Type
			xml.WriteAttributeString("RowKey", RowKey.ToString());
			// The XML is written without the table id.
			xml.WriteAttributeString("TableID", TableId.ToString());

			// if row type is unique, save unique name
			if (RowKey == RowKeyType.Unique)
			{
				// RowKeyUnique is written only for the Unique key type, matching the attribute
				// FromXML passes to SetRowKey.
				xml.WriteAttributeString("RowKeyUnique", UniqueName);
			}

			// write the fields and lookups
			foreach (Field f in Fields)
			{
				f.ToXML(xml);
			}

			// The primarykey and uniques elements are what GetDeltaStructure reads back. Element
			// and attribute names here must match GetPrimaryKeyColumnsFromXml, GetUniquesFromXml
			// and GetUniqueColumnsFromXml.
			WritePrimaryKeyColumnsToXml(xml);
			WriteUniquesToXml(xml);
			lookups.ToXml(xml);
			watches.ToXml(xml);

			// done with the table element
			xml.WriteEndElement();

			return true;
		}

		#region Private methods

		/// <summary>
		/// Detects the the table key.
		/// </summary>
		void DetectRowKey()
		{
			// Priority is primary key, then identity column, then the first unique index, then all
			// columns as a custom key.
			hasRowKey = false;
			if (table.PrimaryKey != null)
			{
				SetRowKey(RowKeyType.PrimaryKey, null);
				hasRowKey = true;
				return;
			}
			else if (table.IdentityColumn != null)
			{
				SetRowKey(RowKeyType.Identity, null);
				hasRowKey = true;
				return;
			}
			else if (UniquesNames.Length > 0)
			{
				SetRowKey(RowKeyType.Unique, UniquesNames[0]);
				hasRowKey = true;
				return;
			}
			SetRowKey(RowKeyType.Custom, null);
            
			// get all the fields
			foreach (Field col in Columns)
			{
				// hasRowKey stays false when the table has no columns, or when a field does not
				// keep the assigned flag.
				col.IsInRowKey = true;
				if (col.IsInRowKey)
				{
					hasRowKey = true;
				}
			}
		}
        
		/// <summary>
		/// Gets columns from delta xml file
		/// </summary>
		/// <param name="node"></param>
		/// <returns></returns>
		List<string> GetColumnsFromXml(XmlNode node)
		{
			string xpath = "column";
			XmlNodeList	nodes	= node.SelectNodes(xpath);

			List<string> res = new List<string>();
			foreach (XmlNode nod in nodes)
			{
				res.Add(CommonFunction.GetXmlAttributeValue(nod, "name", true));
			}
			return res;
		}


		/// <summary>
		/// Gets index with specified name.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <returns></returns>
		Index GetIndex(string name)
		{
			if (indexes != null)
			{
				foreach (Index ind in indexes)
				{
					if(ind.Name == name)
					{
						return ind;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Gets primary key columns from delta xml file
		/// </summary>
		/// <param name="node"></param>
		/// <returns></returns>
		List<string> GetPrimaryKeyColumnsFromXml(XmlNode node)
		{
			string xpath = "primarykey/primarykeycolumn";
			XmlNodeList	nodes	= node.SelectNodes(xpath);

			List<string> res = new List<string>();
			foreach (XmlNode nod in nodes)
			{
				res.Add(CommonFunction.GetXmlAttributeValue(nod, "name", true));
			}
			return res;
		}

		/// <summary>
		/// Gets unique columns from delta xml file
		/// </summary>
		/// <param name="node"></param>
		/// <param name="name"></param>
		/// <returns></returns>
		List<string> GetUniqueColumnsFromXml(XmlNode node, string name)
		{
            string xpath = "uniques/unique[@name='" + XmlConvert.EncodeName(name) + "']/uniquecolumn";
			XmlNodeList nodes = node.SelectNodes(xpath);

			List<string> res = new List<string>();
            foreach (XmlNode nod in nodes)
			{
				res.Add(CommonFunction.GetXmlAttributeValue(nod, "name", true));
			}
			return res;
		}

		/// <summary>
		/// Gets uniques from delta xml file
		/// </summary>
		/// <param name="node"></param>
		/// <returns></returns>
		List<string> GetUniquesFromXml(XmlNode node)
		{
			string xpath = "uniques/unique";
			XmlNodeList	nodes	= node.SelectNodes(xpath);

			List<string> res = new List<string>();
			foreach (XmlNode nod in nodes)
			{
				res.Add(CommonFunction.GetXmlAttributeValue(nod, "name", true));
			}
			return res;
		}

		/// <summary>
		/// Called when [child dirty change].
		/// </summary>
		/// <param name="dirty">if set to <c>true</c> [dirty].</param>
		void OnChildDirtyChange(bool dirty)
		{
			// A child becoming clean never clears the table. Only a child turning dirty can set
			// it.
			IsDirty = isDirty || dirty;
		}
        
		/// <summary>
		/// Updates the name image to represent AuditTable/NonAuditTable
		/// </summary>
		void UpdateNameImage()
		{
            // 1 means no field is checked for audit; the first checked field switches it to 0 and
            // ends the scan.
            nameImage = 1; // changed to 0 if one of fields is checked
			foreach (Field field in columns)
			{
                if (field.IsChecked)
                {
                    nameImage = 0;
                    return;
                }
			}
		}

		/// <summary>
		/// Writes the primary key columns to XML.
		/// </summary>
		/// <param name="xml">The XML.</param>
		void WritePrimaryKeyColumnsToXml(XmlTextWriter xml)
		{
			xml.WriteStartElement("primarykey");

			foreach (string s in GetPrimaryKeyColumnNames())
			{
				xml.WriteStartElement("primarykeycolumn");
				xml.WriteAttributeString("name",s);	
				xml.WriteEndElement();
			}
            
			// close and write
			xml.WriteEndElement();
		}

		/// <summary>
		/// Writes all columns of Unique key with specified name to XML.
		/// </summary>
		/// <param name="xml">The XML.</param>
		/// <param name="name">The Unique key name.</param>
		void WriteUniqueColumnsToXml(XmlTextWriter xml, string name)
		{
			foreach (string s in GetUniqueColumnNames(name))
			{
				xml.WriteStartElement("uniquecolumn");
				xml.WriteAttributeString("name", s);
				xml.WriteEndElement();
			}
		}

		/// <summary>
		/// Writes Unique keys of the Table to XML.
		/// </summary>
		/// <param name="xml">The XML.</param>
		void WriteUniquesToXml(XmlTextWriter xml)
		{
			xml.WriteStartElement("uniques");

			foreach (string s in UniquesNames)
			{
				xml.WriteStartElement("unique");
				xml.WriteAttributeString("name", s);
				WriteUniqueColumnsToXml(xml, s);
				xml.WriteEndElement();
			}
            
			// close and write
			xml.WriteEndElement();
		}
		#endregion

		#endregion

	}
}
