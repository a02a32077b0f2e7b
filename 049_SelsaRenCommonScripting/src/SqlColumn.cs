/*
 * Holds the serializable description of one table or table-type column and turns it into script
 * text: the column definition used in CREATE statements, a DROP COLUMN statement, and an existence
 * test chosen by compatibility level. DefinitionInternal and its table-type variant write the
 * name, then either a computed expression or the type followed by identity, sparse, nullability
 * and row guid clauses. Along the way they call the virtual AddColumnType and hook methods that
 * subclasses can extend. Formatter options decide which clauses appear, and IgnoreOptions
 * overrides each ignore flag. Helpers also judge whether two columns' types are compatible and
 * pick a placeholder default value per native type.
 */
using System;
using System.Text;
using System.Globalization;
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
	public class SqlColumn : SqlSubObject, ISqlTabledObjectColumn, ITopObjectColumn, IXmlSerializable
	{
		public const string CLASS_NAME = "Column";

        /// <summary>
        /// Cache for QualifiedName; an empty value means it has not been built yet.
        /// </summary>
        private string    qualifiedName = string.Empty;
        private int       columnId;
        private string    computedText = string.Empty;
        private int       precision;
        private int       scale;
        private int       length;
        private bool      isComputed;
        private bool      isIdentity;
        private bool      isIdentityNotForReplication;
        private decimal   identIncr;
        private decimal   identSeed;
        private bool      isNullable;
        private string    collation = string.Empty;
        private int       defaultId;
        private int       ruleId;
        private bool      isRowGuidCol;
        private bool      isTimestamp;
        private int       userTypeId;
        private string    userTypeName = string.Empty;
        private string    unqualifiedUserTypeName = string.Empty;
        private bool      hasUserType;
        private int       nativeTypeId;
        private string    nativeTypeName = string.Empty;
        private bool      isSystemColumn=false;
        private bool      lightLoading = false;
        /// <summary>
        /// defaultConstraint is set together with defaultObject, but defaultObject can also be
        /// replaced on its own through Default, so the two may differ.
        /// </summary>
        private SqlDefaultConstraint   defaultConstraint;
        private object    defaultObject;

        [XmlSerializable]
        public bool      IsSystemColumn
        {
            get { return this.isSystemColumn;}
            set {this.isSystemColumn=value;}
        }


        [XmlSerializable]
        public int   ColumnId 
		{
			get {return this.columnId;}
			set {this.columnId = value;}
		}

		/// <summary>
		/// Built from Name by the formatter on first read and then cached; the Name setter clears
		/// the cache. If BuildQualifiedName returns an empty string, it is rebuilt on every read.
		/// </summary>
		public   string   QualifiedName
		{ 
			get 
			{
				if( qualifiedName.Length <= 0) 
				{
					qualifiedName = Formater.BuildQualifiedName( Name);
				}
                return qualifiedName;
			}
		}
		
			
		[XmlSerializable]
		public override string Name
		{ 
			set 
			{
				qualifiedName = string.Empty;
				base.Name = value;
			}
			get
			{
				return base.Name;
			}
		}

        [XmlSerializable]
        public virtual int    Precision
        {
            get { return precision; }
            set { precision = value; }
        }
        [XmlSerializable]
        public int    Scale
        {
            get { return scale; }
            set { scale = value; }
        }
        [XmlSerializable]
        public virtual int    Length
        {
            get { return length; }
            set { length = value; }
        }
        [XmlSerializable]
        public bool   IsComputed
        {
            get { return isComputed; }
            set { isComputed = value; }
        }
        [XmlSerializable]
        public string ComputedText
        {
            get { return computedText; }
            set
            {
                // Setting a non-empty text also sets IsComputed, but setting an empty text leaves
                // IsComputed as it was.
                computedText = value;
                // Computed flag sometime is absent in dbo script
                if (computedText.Length > 0)
                {
                    IsComputed = true;
                }
            }
        }
        [XmlSerializable]
        public bool   IsIdentity
        {
            get { return isIdentity; }
            set { isIdentity = value; }
        }
        [XmlSerializable]
        public bool   IsIdentityNotForReplication
        {
            get { return isIdentityNotForReplication; }
            set { isIdentityNotForReplication = value; }
        }
        [XmlSerializable]
        public decimal  IdentIncr
        {
            get { return identIncr; }
            set { identIncr = value; }
        }
        [XmlSerializable]
        public decimal  IdentSeed
        {
            get { return identSeed; }
            set { identSeed = value; }
        }
        [XmlSerializable]
        public bool   IsNullable
        {
            get { return isNullable; }
            set { isNullable = value; }
        }
        [XmlSerializable]
        public string Collation
        {
			get 
			{
				// For xml columns below compatibility 90, when the target is not Azure V11, the
				// database collation is returned instead of the stored one, provided the parent's
				// Db is available. Parent must be a SqlObject on this branch. In every other case
				// the stored value is returned, which is empty by default.
				if (NativeTypeName == "xml" && (int)Formater.Options.ScriptCompatibility < 90 && 
                    false == IsScriptForAzureV11)
				{
                    DbDescription dbDescr = (Parent as SqlObject).Db;
					if (dbDescr != null) 
					{ 
						return dbDescr.Collation;
					}
				}
				return collation;
			
			}
            set { collation = value; }
        }
        [XmlSerializable]
        public int DefaultId
        {
            get { return defaultId; }
            set { defaultId = value; }
        }
        [XmlSerializable]
        public int RuleId
        {
            get { return ruleId; }
            set { ruleId = value; }
        }
        [XmlSerializable]
        public bool IsRowGuidCol
        {
            get { return isRowGuidCol; }
            set { isRowGuidCol = value; }
        }
        [XmlSerializable]
        public bool IsTimestamp
        {
            get { return isTimestamp; }
            set { isTimestamp = value; }
        }
        [XmlSerializable]
        public int UserTypeId
        {
            get { return userTypeId; }
            set { userTypeId = value; }
        }

        [XmlSerializable]
        public string UserTypeName
        {
			get
			{
                // Below compatibility 90 on SQL Server the unqualified name is returned, so
                // scripts name the type without a schema.
                if ((int)Formater.Options.ScriptCompatibility < 90 && 
                    IsScriptForSQLServer)
				{
					return UnqualifiedUserTypeName;
				}
                    return userTypeName;
			}
            set { userTypeName = value; }
        }

        [XmlSerializable]
        public string UnqualifiedUserTypeName
        {
            get { return unqualifiedUserTypeName; }
            set { unqualifiedUserTypeName = value; }
        }

        [XmlSerializable]
        public bool HasUserType
        {
            get { return hasUserType; }
            set { hasUserType = value; }
        }
       
        [XmlSerializable]
        public int NativeTypeId
        {
            get { return nativeTypeId; }
            set { nativeTypeId = value; }
        }
        [XmlSerializable]
        public virtual string NativeTypeName
        {
            get { return nativeTypeName; }
            set { nativeTypeName = value; }
        }
        public bool IsBlob
        {
            get 
			{
				return ( nativeTypeId == 34 || // image
					     nativeTypeId == 35 || // text
					     nativeTypeId == 99 );  // ntext
            }
        }

		public SqlDefaultConstraint DefaultConstraint
		{
			 get {return this.defaultConstraint;}
			 set 
			 {
				 // Setting the constraint also makes it the value of Default.
				 this.defaultConstraint = value;
				 this.defaultObject = value;
			 }
		}
		public object Default
		{
			  get {return this.defaultObject;}
			  set {this.defaultObject = value;}
		}
		public string Definition 
		{
			get 
			{
                // Uses no name padding and no SPARSE clause.
                return DefinitionInternal(0, false);
			}
        }
		#region public Methods

        /// <summary>
        /// Appends "AS &lt;expression&gt;" to script and does nothing when script is null. The
        /// expression is normalized only in Show mode without IgnoreOptions; if normalization
        /// fails, the raw ComputedText is used.
        /// </summary>
        public virtual void ComputedDefinition(StringBuilder script)
		{
			if( script != null)
			{
				string computedCalculation = ComputedText;
				if(Formater.Options.ScriptType == ObjectScriptType.Show 
					&& false == Formater.Options.IgnoreOptions )
				{
					if( false == Formater.NormalizeExpression(ComputedText,
						out computedCalculation))
					{
						computedCalculation = ComputedText;
					}
				}
				script.AppendFormat( "AS {0}",
					computedCalculation);
			}
		}

        public virtual bool IncludeUserTypeName
        {
            get
            {
                // True only for columns that have a user type, and only when user-defined types
                // are not ignored or IgnoreOptions overrides the ignore.
                return ((Formater.Options.IgnoreUserDefinedDataTypes == false ||
                 Formater.Options.IgnoreOptions) && HasUserType);
            }
        }

        public virtual bool IncludeCollation
        {
            get
            {
                // Requires compatibility 80 or higher or an Azure target, collations not ignored,
                // a non-xml type and a non-empty Collation. AddColumnType handles the xml case
                // separately.
                if((int)Formater.Options.ScriptCompatibility >= 80 || IsScriptForAzure)
                {
                    if(Formater.Options.IgnoreCollations == false ||
                        Formater.Options.IgnoreOptions )
                    {
                        return (NativeTypeName != "xml" && 
                            Collation.Length > 0);
                    }
                }	
                return false;
            }
        }       

        /// <summary>
        /// Produces one column definition. For example, a non-nullable int column with IDENTITY
        /// seed 1 and increment 1 and maxColumnNameLength 0 gives Tab + QualifiedName + " " + the
        /// type text + " IDENTITY(1, 1) NOT NULL". Computed columns get only the name and the AS
        /// clause, with no type, identity, nullability or row guid parts.
        /// </summary>
        internal virtual string DefinitionInternal(int maxColumnNameLength, bool isAddSparse)
        {
            StringBuilder script = new StringBuilder();

            AddColumnName( maxColumnNameLength, script);
            if (IsComputed)
            {
                ComputedDefinition( script);
            }
            else
            {
                AddColumnType( script);
                // Identity
                if (IsIdentity)
                {
                    script.AppendFormat(" IDENTITY({0}, {1})", IdentSeed, IdentIncr);
                    // MVP feature: Command separation - IDENTITY NOT FOR REPLICATION
                    // Azure V11 doesn't support IDENTITY NOT FOR REPLICATION
                    if (IsIdentityNotForReplication && false == IsScriptForAzureV11)
                    {
                        if (false == Formater.Options.IgnoreNotForReplication ||
                            Formater.Options.IgnoreOptions)
                        {
                            script.Append(" NOT FOR REPLICATION");
                        }
                    }
                }
                if (isAddSparse)
                {
                    // SPARSE is written only when requested, and only for compatibility 105 or
                    // higher or an Azure target.
                    if ((int)Formater.Options.ScriptCompatibility >= 105 || IsScriptForAzure)
                    {
                        script.Append(" SPARSE");
                    }
                }
                // Null
                script.Append(IsNullable ? " NULL" : " NOT NULL");
                // Row guid 
                if (IsRowGuidCol && false == IsScriptForAzureV11)
                {
                    script.Append(" ROWGUIDCOL");
                }
            }
            return script.ToString();
        }

        /// <summary>
        /// Variant for table types. It writes an inline DEFAULT from DefaultConstraint when that
        /// constraint's trimmed body is non-empty, and it writes neither SPARSE nor NOT FOR
        /// REPLICATION.
        /// </summary>
        internal virtual string DefinitionInternalForTableType(int maxColumnNameLength, bool isAddSparse)
        {
            StringBuilder script = new StringBuilder();

            AddColumnName(maxColumnNameLength, script);
            if (IsComputed)
            {
                ComputedDefinition(script);
            }
            else
            {
                AddColumnType(script);
                // Identity
                if (IsIdentity)
                {
                    script.AppendFormat(" IDENTITY({0}, {1})", IdentSeed, IdentIncr);
                }
                SqlDefaultConstraint defaultConstraint = this.DefaultConstraint;
                if (defaultConstraint != null && defaultConstraint.Body.Trim().Length > 0)
                {
                    script.AppendFormat(" DEFAULT {0}", defaultConstraint.Body);
                }
                // Null
                script.Append(IsNullable ? " NULL" : " NOT NULL");
                // Row guid 
                if (IsRowGuidCol && false == IsScriptForAzureV11)
                {
                    script.Append(" ROWGUIDCOL");
                }
            }
            return script.ToString();
        }
		#endregion
		#region Protected Methods
        protected virtual void AddColumnType( StringBuilder script)
        {
            // A user-type column prints the user type name and appends a collation only when that
            // name, uppercased, is exactly "[SYSNAME]". A native-type column prints TypeStatement
            // and the subtype, then a collation when IncludeCollation holds.
            if( IncludeUserTypeName == true)
            {
                script.Append( this.UserTypeName);
                AddSubType( script);
                if(this.UserTypeName.ToUpper(CultureInfo.InvariantCulture) 
                    == "[SYSNAME]"
                    && IncludeCollation == true)
                {
                    script.AppendFormat( " COLLATE {0}",
                        this.Collation); 
                }
            }
            else
            {
			    // Type
			    script.Append( TypeStatement);
                AddSubType( script);
                // Collation
                if(IncludeCollation == true)
                {
                    script.AppendFormat( " COLLATE {0}",
                        this.Collation); 
                }
                // XML type doesn't include collation.
                // It must be projected as nvarchar(max) and
                // its type as collation name
                else
                {
                    // For xml below compatibility 90 on SQL Server, the database collation is
                    // appended only at level 80 or higher, with collations not ignored and a known
                    // Db. Parent must be a SqlObject here.
                    if (NativeTypeName == "xml" && (int)Formater.Options.ScriptCompatibility < 90 &&
                        IsScriptForSQLServer)
                    {
					    DbDescription dbDescr = (( SqlObject) Parent).Db;
						if(false == Formater.Options.IgnoreCollations ||
						   Formater.Options.IgnoreOptions)
						{
							if ((int)Formater.Options.ScriptCompatibility >= 80
                                && dbDescr != null) 
							{
								script.AppendFormat( " COLLATE {0}",
									dbDescr.Collation);
							}
						}
                    }
                }
                

                // The masking and generated-always hooks run only for native-type columns at
                // compatibility 130 or higher; the user-type branch never calls them.
                if ((int)Formater.Options.ScriptCompatibility >= 130)
                {
                    AddMaskedWith(script);
                    AddGeneratedAlwaysAttribute(script);
                }
            }
        }

		/// <summary>
		/// Empty hooks, so the base column adds nothing after the type; subclasses override them to
		/// append their own clauses.
		/// </summary>
		protected virtual void AddSubType( StringBuilder script)
		{
		}
        // SQL Server 2016 Dynamic Data Masking
        protected virtual void AddMaskedWith(StringBuilder script)
        {
        }

        protected virtual void AddGeneratedAlwaysAttribute(StringBuilder script)
        {
        }

        /// <summary>
        /// When maxColumnNameLength is above 0, the name is padded to that length plus 4 so the
        /// types line up. For maxColumnNameLength 10 and QualifiedName "[Id]", the name takes 14
        /// characters before the trailing space. Names longer than the pad width are not cut.
        /// </summary>
        protected void AddColumnName( int maxColumnNameLength, StringBuilder script)
        {
            if( maxColumnNameLength > 0)
            {
                script.AppendFormat("{0}{1} ", Formater.Tab, QualifiedName.PadRight(maxColumnNameLength + 4,' '));
            }
            else
            {
			    script.AppendFormat("{0}{1} ", Formater.Tab, QualifiedName);
            }
        }

        protected string typeStatement = string.Empty;
        /// <summary>
        /// Built once from NativeTypeName, Precision and Scale on first read and then cached. Later
        /// changes to those properties do not rebuild it, so set them before the first read.
        /// </summary>
        public virtual string TypeStatement
        {
            get
            {
                if( typeStatement.Length <= 0)
                {
                    typeStatement = Formater.BuildTypeStatement(NativeTypeName, Precision, Scale);
                }
                return typeStatement;
            }
        }

        #endregion
        #region ISqlSyncable Members
        /// <summary>
        /// Syncable skip behaviour of base class
        /// </summary>
        /// <returns>
        /// returns alter statement for syncing
        /// or empty string if object is unable of syncing
        /// </returns>
        public string SyncScriptDrop()
        {	
            // Always returns the action summary followed by ALTER TABLE <parent> DROP COLUMN
            // <name> and the delimiter; no ignore option is checked.
            StringBuilder script = new StringBuilder();

            // MVP feature: Script Summary
            script.Append(Formater.ProcessSummary(ScriptActionType.Drop,
                this));

            script.AppendFormat("ALTER TABLE {0} DROP COLUMN {1}{2}",
                Parent.QualifiedName, QualifiedName, Formater.Delimiter );
            return script.ToString();
        }
        #endregion

        /// <summary>
        /// For the listed native types, writes a literal that fits the type and returns true. For
        /// any other type it writes CONVERT(&lt;UserTypeName&gt;, '') and returns false, so the out
        /// value is set on every path. For example, "nvarchar" gives N'' and true, while "xml"
        /// gives the CONVERT form and false.
        /// </summary>
        public bool GenerateMostComfortableDefaultValue(out string defaultValue)
        {
            switch(NativeTypeName)
            {
                case "text":
                case "varchar":
                case "char":
                case "datetime":
                case "smalldatetime":
                {
                    defaultValue = "''";
                    return true;
                }
                case "ntext":
                case "nvarchar":
                case "nchar":
                case "sysname":
                {
                    defaultValue = "N''";
                    return true;
                }
                case "bit":
                case "tinyint":
                case "smallint":
                case "int":
                case "bigint":
                case "decimal":
                case "numeric":
                case "money":
                case "smallmoney":
                case "real":
                case "float":
                {
                    defaultValue = "0";
                    return true;
                }
                case "binary":
                case "varbinary":
                case "image":
                {
                    defaultValue = "0x";
                    return true;
                }
                case "uniqueidentifier":
                {
                    defaultValue = "newid()";
                    return true;
                }
                // In other cases result is The convert function with default value: CONVERT( <full_type_name>, '')
                default:
                {
                    defaultValue = string.Format(CultureInfo.InvariantCulture,
                        "CONVERT({0}, '')", UserTypeName);
                }
                return false;
            }
        }

        public ClassOfNativeType ClassOfThisNativeType
        {
            // Derived from NativeTypeName alone, so the user type name has no effect on the class
            // AreTypesCompatible compares.
            get { return SqlDataType.ClassNativeType(NativeTypeName, true); }
        }

        public static bool AreTypesCompatible(SqlColumn column1, SqlColumn column2, bool blobsAreCompatible)
        {
            // Checks run in a fixed order and the first decisive one wins. A computed column on
            // either side gives false. Two identity columns give true before the blob, timestamp
            // or class checks, so an int identity and a bigint identity count as compatible. One
            // identity against a non-identity gives false. After that, blobs are rejected unless
            // blobsAreCompatible is set, timestamp is rejected, and finally both type classes must
            // be equal and not Another. Both columns must be non-null.
            if ((column1.IsComputed == true) || (column2.IsComputed == true))
            {
                return false;
            }

            if (column1.IsIdentity == true && column2.IsIdentity == true)
            {
                return true;
            }
            else
            {
                if (column1.IsIdentity != column2.IsIdentity)
                {
                    return false;
                }
            }

            if(false == blobsAreCompatible)
            {
                if (column1.IsBlob == true || column2.IsBlob == true)
                {
                    return false;
                }
            }


            string typeName1;
            string typeName2;

            typeName1 = column1.NativeTypeName;
            typeName2 = column2.NativeTypeName;

            // Columns with timestamp are not synced
            if (typeName1 == "timestamp" || typeName2 == "timestamp")
            {
                return false;
            }

            if (column1.ClassOfThisNativeType == column2.ClassOfThisNativeType
                &&
                column1.ClassOfThisNativeType != ClassOfNativeType.Another
                )
            {
                return true;
            }

            return false;
        }
        #region ISqlScript Members

        public override string ObjectClassName
        {
            get { return CLASS_NAME;}
        }

        #endregion
        #region ISqlColumnPrimaryKeyIdentifier Members

        public bool InPrimaryKey
        {
            get
            {
                // Returns false when the parent is not an ITabledObject; otherwise the parent
                // decides by ColumnId.
                ITabledObject tabledObj = Parent as ITabledObject;
                if( tabledObj == null)
                {
                    return false;
                }
                return tabledObj.IsColumnInPrimaryKey(this.ColumnId);
            }
        }

        #endregion
        #region SqlSubObject Members

        public override string ExistsStatement
        {
            get 
            {
                // Uses syscolumns only below compatibility 90 on SQL Server; every other target,
                // Azure included, gets sys.columns, matched by column name and parent object id.
                if((int)Formater.Options.ScriptCompatibility < 90 && 
                    IsScriptForSQLServer)
                {
                    return string.Format( "EXISTS(SELECT * FROM syscolumns" +
                        " WHERE [name]=N{0}" +
                        " AND [id]=OBJECT_ID(N{1}))",
                        Formater.SqlQuoted(Name),
                        Formater.SqlQuoted(Parent.QualifiedName));
                }
                else
                {
                    return string.Format( "EXISTS(SELECT * FROM sys.columns" +
                                          " WHERE [name]=N{0}" +
                                          " AND [object_id]=OBJECT_ID(N{1}))",
                                          Formater.SqlQuoted(Name),
                                          Formater.SqlQuoted(Parent.QualifiedName));
                }
            }
        }

        #endregion
        internal bool LightLoading
        {
            get {return this.lightLoading;}
            set {this.lightLoading = value;}
        }
    }
}
