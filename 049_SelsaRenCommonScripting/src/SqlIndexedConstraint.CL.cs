using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;
using SelsaRen.Common.Scripting.Properties;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Represents a single index.
    /// </summary>
    public abstract class SqlIndexedConstraint : SqlConstraint, ISqlIndexedConstraint
	{
        #region construction

        /// <summary>
        /// Create an instance of &quot;SqlIndex&quot; class.
        /// </summary>
        internal SqlIndexedConstraint()
        {
            // Every column read from XML goes through AddToColumns, so XML loading follows the
            // same one-column-per-KeyNo rule as AddColumn.
            columns.OnAddToCollection2 += new OnAddToCollectionDelegate2(this.AddToColumns);
        }

        /// <summary>
        /// Create an instance of &quot;SqlIndex&quot; class.
        /// </summary>
        /// <param name="id">id</param>
		/// <param name="name">index name</param>		
		/// <param name="parent">parent object</param>		
		/// <param name="formater">script formater</param>		
        internal SqlIndexedConstraint(int id, string name, ISqlObject parent, IScriptFormatProvider formater)
            : base(id, name, parent, formater)
        {
            // The handler is attached in both constructors; a new constructor that skips it would
            // leave Columns unpopulated when loading from XML.
            columns.OnAddToCollection2 += new OnAddToCollectionDelegate2(this.AddToColumns);
        }

        #endregion

        #region data
        private long rows = 0;
        private int fillFactor = 0;
        private bool isPadIndex = false;
        private bool noRecompute = false;
        private bool isUnique = false;
        private bool isClustered = false;
        private int fileGroupId = 0;
        private SqlFileGroup fileGroup = null;
        private bool ignoreDupKeys = false;
		private readonly ColumnsCollection columns = new ColumnsCollection();
        private bool isHashIndex = false;
        private int bucketCount = 0;
        #endregion

        #region properties

        /// <summary>
        /// Number of rows in index
        /// </summary>        
        [XmlSerializable]
        public long Rows
		{
			get{return rows;}
			set{rows = value;}
		}
        
        /// <summary>
        /// Number of index definition pages stored for nonleaf levels of the index. 
        /// </summary>        
        [XmlSerializable]
        public int FillFactor
		{
			get{return fillFactor;}
			set{fillFactor = value;}
		}
        
        /// <summary>
        /// If the fill factor option is specified, the specified percentage is used
        /// to determine the number of extents to allocate for nonleaf levels of the index.
        /// </summary>        
        [XmlSerializable]
        public bool IsPadIndex
		{
			get{return isPadIndex;}
			set{isPadIndex = value;}
		}

        /// <summary>
        /// Specify whether index statistics are recomputed.
        /// </summary>        
        [XmlSerializable]
        public bool NoRecompute
		{
			get{return noRecompute;}
			set{noRecompute = value;}
		}
        
        /// <summary>
        /// The index must not contain duplicate values.
        /// </summary>        
        [XmlSerializable]
        public bool IsUnique
		{
			get{return isUnique;}
			set{isUnique = value;}
		}
        
        /// <summary>
        /// The index is a clustered index and the logical ordering
        /// of the index mathes the physical ordering of the tables.
        /// </summary>        
        [XmlSerializable]
        public bool IsClustered
		{
			get{return isClustered;}
			set{isClustered = value;}
		}

        /// <summary>
        /// File group id.
        /// </summary>        
        [XmlSerializable]
        public int FileGroupId
		{
			get{return fileGroupId;}
			set{fileGroupId = value;}
		}
		
        [XmlSerializableMember]
        public SqlFileGroup FileGroup
		{
			get{return fileGroup;}
			set{fileGroup = value;}
		}
        
        [XmlSerializable]
        private string fileGroupName;
        /// <summary>
        /// File group name.
        /// </summary>        
        public string FileGroupName
		{
            get
            {
                // When a SqlFileGroup object is attached its name wins, and a stored fileGroupName
                // is ignored.
                if (FileGroup == null)
                {
                    // Never returns null: an unset name comes back as an empty string, which
                    // FileGroupStatement and callers test with IsNullOrEmpty.
                    return fileGroupName ?? string.Empty;
                }
                return FileGroup.Name;
            }
            set
            {
                // Assigning a name while FileGroup is set is silently dropped, because the getter
                // would return FileGroup.Name anyway.
                if (FileGroup == null)
                {
                    fileGroupName = value;
                }
            }
        }

        /// <summary>
        /// Returns filegroup qualified name
        /// </summary>
        internal string FileGroupQualifiedName
        {
            get
            {
                if (FileGroup != null)
                    return FileGroup.QualifiedName;
                return Formater.BuildQualifiedName(FileGroupName);
            }
        }
		
		/// <summary>
		/// Filegroup script statement
		/// </summary>
		public virtual string FileGroupStatement
		{
			get 
			{
                // Azure V11 scripts never get an ON clause for a filegroup, so the statement is
                // empty whatever the name.
                if(IsScriptForAzureV11)
                {
                    return string.Empty;
                }

				if(string.IsNullOrEmpty(FileGroupName))
				{
					return string.Empty;				
				}
				return Formater.SquareQuoted(FileGroupName);
			}
		}

        /// <summary>
        /// If true server ignores duplicate keys during insert else entire batch is discarded.
        /// </summary>        
        [XmlSerializable]
        public bool IgnoreDupKeys
		{
			get{return ignoreDupKeys;}
			set{ignoreDupKeys = value;}
		}

        /// <summary>
        /// Indicates that the index is a hash index.
        /// </summary>
        [XmlSerializable]
        public bool IsHashIndex
        {
            get { return isHashIndex; }
            set { isHashIndex = value; }
        }

        /// <summary>
        /// Bucket count of the hash index.
        /// </summary>
        [XmlSerializable]
        public int BucketCount
        {
            get { return bucketCount; }
            set { bucketCount = value; }
        }

        /// <summary>
        /// Columns statement
        /// </summary>
		[XmlSerializableMember("IndexColumns")]
        public ColumnsCollection Columns
		{
			get{return columns;}
		}
		
        /// <summary>
        /// Returns all columns in index as comma-delimited string.
        /// For example: [col1], [col2], [col3] 
        /// </summary>
        public virtual string ColList
		{
            get
            {
                return columns.ColList;
            }
        }

        /// <summary>
        /// Adds new index column to index if not exists
        /// </summary>
        /// <param name="column">Index column</param>
        public void AddColumn(SqlIndexColumn column)
        {
            // Columns are keyed by KeyNo, so a second column with the same KeyNo is ignored rather
            // than replacing the first.
            if (!Columns.Contains(column.KeyNo))
            {
                Columns.Add(column.KeyNo, column);
            }
        }

        /// <summary>
        /// Removes specified index column from index
        /// </summary>
        /// <param name="column">Index column</param>
        public void RemoveColumn(SqlIndexColumn column)
        {
            Columns.Remove(column.KeyNo);
        }

        /// <summary>
        /// Parses xml reder and adds SqlIndexColumn object to the index collection.
        /// </summary>
        /// <param name="objectToAdd">Object that will be added. If null new instance will be created.</param>
        /// <param name="xmlReader">XmlReader as source of xml.</param>
        public virtual object AddToColumns(object objectToAdd, System.Xml.XmlReader xmlReader)
        {
            // A null or wrongly typed objectToAdd falls back to CreateIndexColumn, which derived
            // classes can override to supply their own column type.
            SqlIndexColumn column = objectToAdd as SqlIndexColumn ?? CreateIndexColumn();
            // The formater is set before FromXml so the column can use it while it reads itself.
            column.Formater = Formater;
            column.FromXml(xmlReader);
            AddColumn(column);
            return column;
        }

        internal virtual SqlIndexColumn CreateIndexColumn()
        {
            return new SqlIndexColumn();
        }

        #endregion

        #region  methods

        /// <summary>
        /// Compares two index constraints considering options set in formater class 
        /// (sql or language dependent)
        /// </summary>
        /// <param name="subObjectToMatch">subobject to match with</param>
        /// <returns>True if objects are same, otherwise false</returns>
        public override bool Matches(SqlSubObject subObjectToMatch)
        {
            // Anything that is not an indexed constraint, including null, never matches.
            SqlIndexedConstraint sc = subObjectToMatch as SqlIndexedConstraint;
            if (sc == null) return false;
            // With constraint names ignored, two constraints match when their column lists are
            // equal under the formater's case rules, so differently named keys on the same columns
            // are treated as one.
            if (Formater.Options.IgnoreConstraintNames)
            {
                return Formater.CaseOptedEqualNames(ColList, sc.ColList);
            }
            return base.Matches(subObjectToMatch);
        }

        /// <summary>
        /// Create statement to check whether object exists. Object exists statement.
        /// </summary>
        public override string ExistsStatement
        {
            get
            {
                // SQL 2005 and later, and Azure, are checked through sys.indexes; older targets
                // fall back to dbo.sysindexes, where the table column is [id] rather than
                // [object_id].
                if (Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005 || IsScriptForAzure)
                {
                    return string.Format(CultureInfo.InvariantCulture, 
                        "EXISTS (SELECT * FROM sys.indexes WHERE [name]=N{0} AND [object_id]=OBJECT_ID(N{1}))",
                        Formater.SqlQuoted(Name), 
                        Formater.SqlQuoted(Parent.QualifiedName));
                }
                return string.Format(CultureInfo.InvariantCulture, 
                    "EXISTS (SELECT * FROM dbo.sysindexes WHERE [name]=N{0} AND [id]=OBJECT_ID(N{1}))",
                    Formater.SqlQuoted(Name), 
                    Formater.SqlQuoted(Parent.QualifiedName));
            }
        }

        #endregion
    }
}
