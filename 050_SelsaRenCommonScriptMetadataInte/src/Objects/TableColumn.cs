/*
 * Models one column of a table as a child DataObject and holds its type, nullability, identity,
 * bound default and rule, collation and XML schema details until they are written out. SetSqlType
 * copies attributes from a user type, then lets SqlDataType adjust precision, scale, length and
 * the XML settings; InitializeColumnDefinition relies on it to reset a column. ResolveLinks turns
 * the names of the bound default and rule into ids and, in generate mode, normalizes collation and
 * ANSI padding. SaveData writes a tablesColumns row whose layout depends on the server version,
 * storing false for a nullability that was never set.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
    internal class TableColumn : DataObject, ISubObject, ITypeObject
    {
        #region Fields

        protected byte m_generatedAlwaysType;
        /// <summary>
        /// These object fields hold either an int or DBNull.Value, where DBNull means not set, and
        /// SaveData writes them as they stand. The int properties over them cast directly, so they
        /// can only be read once an int has been stored.
        /// </summary>
        private object m_boundDefaultId = DBNull.Value;
        private object m_boundRuleId = DBNull.Value;
        private object m_collationName = DBNull.Value;
        /// <summary>
        /// Flags kept as 0 or 1 ints because SaveData writes these ints, not the bool properties,
        /// into the row.
        /// </summary>
        private int m_isAnsiPaddingOn; //Bit
        private int m_isIdentity; //Bit
        private int m_isIdentityColumn; //Bit
        private int m_isIdentityNotForReplication; //Bit
        private string m_nativeTypeName;
        private int m_precision;
        private int m_scale;
        /// <summary>
        /// Stays dbo until SetSqlType replaces it; a null user type sets it to an empty string.
        /// </summary>
        private string m_userTypeSchemaName = "dbo";
        private int m_userTypeId;
        private string m_userTypeName;
        private object m_xmlCollectionId = DBNull.Value;
        private ObjectName m_xmlSchemaCollectionName;

        #endregion //Fields

        #region Constructor

        public TableColumn(DataObjectsStore dataObjectsStore)
            : base(dataObjectsStore, SqlTypes.TableColumn)
        {
        }

        #endregion //Constructor

        #region Properties

        internal int BoundDefaultId
        {
            get => (int)m_boundDefaultId;
            set => m_boundDefaultId = value;
        }

        internal string BoundDefaultName { get; set; }
        internal string BoundDefaultOwnerName { get; set; }

        internal int BoundRuleId
        {
            get => (int)m_boundRuleId;
            set => m_boundRuleId = value;
        }

        internal string BoundRuleName { get; set; }
        internal string BoundRuleOwnerName { get; set; }

        /// <summary>
        /// Assigning through this property clears UsesDatabaseCollation, while SetSqlType writes
        /// the field directly and leaves that flag alone.
        /// </summary>
        internal object CollationName
        {
            get => m_collationName;
            set
            {
                m_collationName = value;
                UsesDatabaseCollation = false;
            }
        }

        /// <summary>
        /// Gets or sets whether column is system-generated or defined.
        /// None = 0, AsRowStart = 1, AsRowEnd = 2
        /// </summary>
        public byte GeneratedAlwaysType
        {
            set => m_generatedAlwaysType = value;
            get => m_generatedAlwaysType;
        }

        internal string ComputedDefinition { get; set; } = string.Empty;

        internal decimal IdentityIncrement { get; set; }

        internal decimal IdentitySeed { get; set; }

        /// <summary>
        /// Wraps the int field as a bool, mapping true to 1 and false to 0; the other bit-backed
        /// properties below work the same way.
        /// </summary>
        internal bool IsAnsiPaddingOn
        {
            get => m_isAnsiPaddingOn == 1;
            set => m_isAnsiPaddingOn = value ? 1 : 0;
        }

        internal bool IsColumnSet { get; set; }
        internal bool IsDtsReplicated { get; set; }
        internal bool IsFilestream { get; set; }

        internal bool IsIdentity
        {
            get => m_isIdentity == 1;
            set => m_isIdentity = value ? 1 : 0;
        }

        public bool IsIdentityColumn
        {
            get => m_isIdentityColumn == 1;
            set => m_isIdentityColumn = value ? 1 : 0;
        }

        internal bool IsIdentityNotForReplication
        {
            get => m_isIdentityNotForReplication == 1;
            set => m_isIdentityNotForReplication = value ? 1 : 0;
        }

        /// <summary>
        /// Gets or sets whether a column is masked.
        /// </summary>
        public bool IsMasked { get; set; }

        internal bool IsMergePublished { get; set; }

        internal bool IsNonSqlSubscribed { get; set; }

        /// <summary>
        /// DBNull.Value means nullability is still undecided; SetSqlType and SaveData fill it in
        /// only while it is still DBNull.
        /// </summary>
        internal object IsNullable { get; set; } = DBNull.Value;

        internal bool IsPersisted { get; set; }
        internal bool IsReplicated { get; set; }
        internal bool IsRowGuidCol { get; set; }
        internal bool IsSparse { get; set; }

        /// <summary>
        /// Gets or sets whether column belongs to the table system hidden PUBLIC auxiliary table that was 
        /// created to support the CREATE on Table With System_Versioning feature.
        /// </summary>
        public bool IsSystemColumn { get; set; }

        internal bool IsXmlDocument { get; set; }

        /// <summary>
        /// Masking function
        /// </summary>
        public string MaskingFunction { get; set; }

        /// <summary>
        /// Only SetSqlType changes these. Table.ResolveLinks reads both when it decides whether a
        /// LOB data space is needed.
        /// </summary>
        internal int MaxLength { get; private set; }
        internal int NativeTypeId { get; private set; }

        /// <summary>
        /// Id of the owning table, also exposed as ParentId for sub-object lookups.
        /// </summary>
        internal int TableId { get; set; }
        internal bool UsesDatabaseCollation { get; set; }

        internal int XmlCollectionId
        {
            get => (int)m_xmlCollectionId;
            set => m_xmlCollectionId = value;
        }

        #endregion //Properties

        #region Methods

        /// <summary>
        /// Applies the type in two stages. First it copies values from sqlType, or zeros and empty
        /// strings when sqlType is null. Then dataType receives the current precision, scale and
        /// length, returns the values to keep, and supplies the XML settings. When dataType is
        /// null, the first stage is the result.
        /// </summary>
        public void SetSqlType(SqlType sqlType, SqlDataType dataType)
        {
            if (sqlType != null)
            {
                m_userTypeName = sqlType.Name;
                m_userTypeId = sqlType.Id;
                m_nativeTypeName = sqlType.NativeTypeName;
                NativeTypeId = sqlType.NativeTypeId;
                m_precision = sqlType.Precision;
                m_scale = sqlType.Scale;
                MaxLength = sqlType.MaxLength;
                m_userTypeSchemaName = sqlType.SchemaName;

                // Nullability is derived only while unset: a primary key or identity column is
                // never nullable, and otherwise the user type decides. For example, an identity
                // column whose type allows nulls gets false.
                if (IsNullable == DBNull.Value)
                    IsNullable = !(IsInPrimaryKey() || IsIdentityColumn) && sqlType.IsNullable;

                // Collation comes from the type only when none was set; the next check then resets
                // it to DBNull whenever the type's collation is empty, even if a collation had
                // been set on the column.
                if (m_collationName == DBNull.Value)
                    m_collationName = sqlType.CollationName;

                if (sqlType.CollationName == string.Empty)
                    m_collationName = DBNull.Value;

                // Bound default and rule are copied only when the type names one, so an empty name
                // keeps the column's current values.
                if (!string.IsNullOrEmpty(sqlType.BoundDefaultName))
                {
                    m_boundDefaultId = sqlType.BoundDefaultId;
                    BoundDefaultName = sqlType.BoundDefaultName;
                    BoundDefaultOwnerName = sqlType.BoundDefaultOwnerName;
                }

                if (!string.IsNullOrEmpty(sqlType.BoundRuleName))
                {
                    m_boundRuleId = sqlType.BoundRuleId;
                    BoundRuleName = sqlType.BoundRuleName;
                    BoundRuleOwnerName = sqlType.BoundRuleOwnerName;
                }
            }
            else
            {
                // Without a user type every type field is cleared, and the schema name becomes
                // empty rather than dbo.
                m_userTypeName = string.Empty;
                m_userTypeId = 0;
                m_nativeTypeName = string.Empty;
                NativeTypeId = 0;
                m_precision = 0;
                m_scale = 0;
                MaxLength = 0;
                m_userTypeSchemaName = string.Empty;
            }

            if (dataType == null) return;

            // Each getter receives the value from the first stage and returns the one to use, so
            // SqlDataType can keep or replace it.
            m_precision = dataType.GetColumnPrecision(m_precision);
            m_scale = dataType.GetColumnScale(m_scale);
            MaxLength = dataType.GetColumnMaxLength(MaxLength);
            IsXmlDocument = dataType.IsXmlDocument;
            m_xmlCollectionId = dataType.XmlCollectionSchemaId;
            m_xmlSchemaCollectionName = dataType.XmlCollectionSchemaName;
        }

        public SqlDataType SqlDataType { get; set; }

        /// <summary>
        /// Resets the column to a plain definition built from SqlDataType alone, because SetSqlType
        /// gets no user type. Bound ids become 0 rather than DBNull, so the int properties can be
        /// read afterward. IsXmlDocument and XmlCollectionId are cleared after SetSqlType, which
        /// overrides what SqlDataType supplied. Nullability is left alone.
        /// </summary>
        internal void InitializeColumnDefinition()
        {
            SetSqlType(null, SqlDataType);
            IsIdentity = false;
            IsIdentityNotForReplication = false;
            IdentitySeed = 0;
            IdentityIncrement = 0;
            m_boundDefaultId = 0;
            BoundDefaultName = string.Empty;
            BoundDefaultOwnerName = string.Empty;
            m_boundRuleId = 0;
            BoundRuleName = string.Empty;
            BoundRuleOwnerName = string.Empty;
            IsRowGuidCol = false;
            IsFilestream = false;
            IsReplicated = false;
            IsNonSqlSubscribed = false;
            IsMergePublished = false;
            IsDtsReplicated = false;
            IsXmlDocument = false;
            XmlCollectionId = 0;
            ComputedDefinition = string.Empty;
            UsesDatabaseCollation = false;
            IsPersisted = false;
            IsAnsiPaddingOn = DataObjectsStore.IsAnsiPaddingOn;
            IsSparse = false;
            IsColumnSet = false;
            IsMasked = false;
            MaskingFunction = string.Empty;
        }

        /// <summary>
        /// Turns the column into a column set: the data type becomes a new xml SqlDataType, and the
        /// same fields as in InitializeColumnDefinition are reset, except that IsColumnSet is true.
        /// SetSqlType is not called here, so the type fields keep their earlier values, and the
        /// masking settings stay as they were.
        /// </summary>
        internal void InitializeColumnSet()
        {
            SqlDataType = new SqlDataType("xml", DataObjectsStore.MetadataSource);
            IsIdentity = false;
            IsIdentityNotForReplication = false;
            IdentitySeed = 0;
            IdentityIncrement = 0;
            m_boundDefaultId = 0;
            BoundDefaultName = string.Empty;
            BoundDefaultOwnerName = string.Empty;
            m_boundRuleId = 0;
            BoundRuleName = string.Empty;
            BoundRuleOwnerName = string.Empty;
            IsRowGuidCol = false;
            IsFilestream = false;
            IsReplicated = false;
            IsNonSqlSubscribed = false;
            IsMergePublished = false;
            IsDtsReplicated = false;
            IsXmlDocument = false;
            XmlCollectionId = 0;
            ComputedDefinition = string.Empty;
            UsesDatabaseCollation = false;
            IsPersisted = false;
            IsAnsiPaddingOn = DataObjectsStore.IsAnsiPaddingOn;
            IsSparse = false;
            IsColumnSet = true;
        }

        #endregion //Methods

        #region Inherited Methods

        /// <summary>
        /// A base failure stops resolution only in generate mode. The names of the bound default
        /// and rule are resolved with their owner names through FindObjectWithDefaultSchema; a miss
        /// logs an error only when generating but always records a dependency. The normalizing
        /// steps after that run only in generate mode.
        /// </summary>
        internal override bool ResolveLinks(bool generate, List<DependentObject> dependentObjects)
        {
            if (!(base.ResolveLinks(generate, dependentObjects))&& generate)
                return false;

            //1. Try to find the bound Default
            if (!string.IsNullOrEmpty(BoundDefaultName))
            {
                var dataObject = DataObjectsStore.FindObjectWithDefaultSchema(SqlTypes.Default, BoundDefaultOwnerName, BoundDefaultName);
                if (dataObject != null)
                    m_boundDefaultId = dataObject.Id;
                else
                {
                    if (generate)
                        DataObjectsStore.SaveError($"{ObjectClass} {this} ignored. Default [{BoundDefaultOwnerName}."
                                                   + $"{BoundDefaultName}] not found.");
                    AddDependentObject(dependentObjects, SqlTypes.Default, BoundDefaultOwnerName, BoundDefaultName);
                }
            }

            //2. Try to find the bound Rule
            if (!string.IsNullOrEmpty(BoundRuleName))
            {
                var dataObject = DataObjectsStore.FindObjectWithDefaultSchema(SqlTypes.Rule, BoundRuleOwnerName, BoundRuleName);
                if (dataObject != null)
                    m_boundRuleId = dataObject.Id;
                else
                {
                    if (generate)
                        DataObjectsStore.SaveError($"{ObjectClass} {this} ignored. Rule [{BoundRuleOwnerName}.{BoundRuleName}] " + "not found.");
                    AddDependentObject(dependentObjects, SqlTypes.Rule, BoundRuleOwnerName, BoundRuleName);
                }
            }

            if (!generate)
                return true;

            // An unset collation becomes an empty string, so the generated row holds a string
            // rather than DBNull.
            if (m_collationName == DBNull.Value)
                m_collationName = string.Empty;

            // ANSI padding stays on only for the listed type ids. For example, a column with
            // NativeTypeId 56 ends with padding turned off.
            if (IsAnsiPaddingOn && NativeTypeId is not (175 or 167 or 173 or 165 or 239 or 231))
                IsAnsiPaddingOn = false;

            return true;
        }

        /// <summary>
        /// Writes only tablesColumns rows and returns false for any other kind. It first turns an
        /// unset nullability into false, so the row never carries DBNull there and the field keeps
        /// that value afterward.
        /// </summary>
        internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
        {
            if (saveDataEnum != SaveDataEnum.tablesColumns)
                return false;

            if (IsNullable == DBNull.Value)
                IsNullable = false;

            // Server versions up to 90 use a 36-slot layout without identity seed and increment,
            // sparse, column set, masking or generated-always fields; later versions use 43 slots.
            if (DataObjectsStore.MetadataSource.ServerVersion <= 90)
            {
                values[0] = TableId;
                values[1] = Id;
                values[2] = Name;
                values[3] = m_userTypeId;
                values[4] = m_userTypeName;
                // The type id, precision and scale are narrowed to byte and MaxLength to short; a
                // MaxLength of -1 stays -1 as a short.
                values[5] = (byte)NativeTypeId;
                values[6] = m_nativeTypeName;
                values[7] = m_collationName;
                values[8] = (byte)m_precision;
                values[9] = (byte)m_scale;
                values[10] = IsNullable;
                // The identity flags are written as their 0 or 1 ints rather than through the bool
                // properties.
                values[11] = m_isIdentity;
                values[12] = m_isIdentityColumn;
                values[13] = m_isIdentityNotForReplication;
                values[14] = m_boundDefaultId;
                values[15] = BoundDefaultName;
                values[16] = BoundDefaultOwnerName;
                values[17] = m_boundRuleId;
                values[18] = BoundRuleName;
                values[19] = BoundRuleOwnerName;
                values[20] = (short)MaxLength;
                values[21] = IsRowGuidCol;
                values[22] = IsFilestream;
                values[23] = IsReplicated;
                values[24] = IsNonSqlSubscribed;
                values[25] = IsMergePublished;
                values[26] = IsDtsReplicated;
                values[27] = IsXmlDocument;
                values[28] = m_xmlCollectionId;
                values[29] = ComputedDefinition;
                values[30] = UsesDatabaseCollation;
                values[31] = IsPersisted;
                values[32] = m_isAnsiPaddingOn;
                values[33] = m_userTypeSchemaName;
                // A missing XML schema collection name is written as two empty strings.
                values[34] = (m_xmlSchemaCollectionName != null) ? m_xmlSchemaCollectionName.SchemaName : string.Empty;
                values[35] = (m_xmlSchemaCollectionName != null) ? m_xmlSchemaCollectionName.Name : string.Empty;
            }
            else
            {
                values[0] = TableId;
                values[1] = Id;
                values[2] = Name;
                values[3] = m_userTypeId;
                values[4] = m_userTypeName;
                values[5] = (byte)NativeTypeId;
                values[6] = m_nativeTypeName;
                values[7] = m_collationName;
                values[8] = (byte)m_precision;
                values[9] = (byte)m_scale;
                values[10] = IsNullable;
                values[11] = m_isIdentity;
                values[12] = m_isIdentityColumn;
                values[13] = m_isIdentityNotForReplication;
                values[14] = IdentitySeed;
                values[15] = IdentityIncrement;
                values[16] = m_boundDefaultId;
                values[17] = BoundDefaultName;
                values[18] = BoundDefaultOwnerName;
                values[19] = m_boundRuleId;
                values[20] = BoundRuleName;
                values[21] = BoundRuleOwnerName;
                values[22] = (short)MaxLength;
                values[23] = IsRowGuidCol;
                values[24] = IsFilestream;
                values[25] = IsReplicated;
                values[26] = IsNonSqlSubscribed;
                values[27] = IsMergePublished;
                values[28] = IsDtsReplicated;
                values[29] = IsXmlDocument;
                values[30] = m_xmlCollectionId;
                values[31] = ComputedDefinition;
                values[32] = UsesDatabaseCollation;
                values[33] = IsPersisted;
                values[34] = m_isAnsiPaddingOn;
                values[35] = IsSparse;
                values[36] = IsColumnSet;
                values[37] = m_userTypeSchemaName;
                values[38] = (m_xmlSchemaCollectionName != null) ? m_xmlSchemaCollectionName.SchemaName : string.Empty;
                values[39] = (m_xmlSchemaCollectionName != null) ? m_xmlSchemaCollectionName.Name : string.Empty;
                values[40] = IsMasked;
                values[41] = MaskingFunction;
                values[42] = m_generatedAlwaysType;
            }

            return true;
        }

        #endregion //Inherited Methods

        #region Helper Methods

        /// <summary>
        /// Finds the primary key among the parent table's index sub-objects, then checks whether
        /// any of that index's columns carries this column's name. If several indexes are marked
        /// primary key, the last one seen is used; if none is, indexId stays -1 and the result is
        /// false.
        /// </summary>
        private bool IsInPrimaryKey()
        {
            var indexId = -1;

            foreach (DataObject dataObject in DataObjectsStore.FindAllSubObjects(SqlTypes.Index, ParentId))
            {
                if (dataObject is IndexConstraint indexConstraint && indexConstraint.IsPrimaryKey)
                    indexId = indexConstraint.IndexId;
            }

            if (indexId >= 0)
            {
                foreach (var dataObj in DataObjectsStore.FindAllSubObjects(SqlTypes.IndexColumn, ParentId, indexId))
                {
                    var indexColumn = (IndexColumn)dataObj;
                    // Columns are matched by name with ordinal, case-sensitive string equality,
                    // not by id.
                    if (indexColumn.ColumnName == Name)
                        return true;
                }
            }

            return false;
        }

        #endregion //Helper

        #region ISubObject
        /// <summary>
        /// Returns the owning table's id, which IsInPrimaryKey uses to find that table's indexes.
        /// </summary>
        public int ParentId => TableId;
        #endregion //ISubObject
    }
}
