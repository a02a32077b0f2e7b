/*
 * Holds the metadata of one table column and turns it into a row of values for the tablesColumns
 * save pass. A column gets its type through SetSqlType, or is reset by InitializeColumnDefinition
 * or InitializeColumnSet, and may have bound default and rule names set from outside. ResolveLinks
 * turns those names into ids and records missing ones as dependencies; when generating, it also
 * normalizes collation and ANSI padding. SaveData then writes the fields in a fixed slot order
 * that depends on the server version. Several fields are objects that start as DBNull.Value to
 * mean "not yet set", and SetSqlType, SaveData and ResolveLinks each replace that marker in their
 * own way.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Entities.ParserObjects.Interfaces;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
    /// <summary>
    /// Represents a table column
    /// </summary>
    internal class TableColumn : DataObject, ISubObject, ITypeObject
    {
        /// <summary>
        /// DBNull.Value means no collation has been given yet. SetSqlType fills it from the type
        /// only while it is still DBNull. When generating, ResolveLinks turns any remaining DBNull
        /// into an empty string.
        /// </summary>
        private object m_collationName = System.DBNull.Value;

        /// <summary>
        /// DBNull.Value means nullability is not yet known. SetSqlType takes the type's value only
        /// in that state, and SaveData stores false if it is still unset when the row is written.
        /// </summary>
        private object m_isNullable = System.DBNull.Value;
        /// <summary>
        /// The bound default, bound rule and xml collection ids are objects so they can start as
        /// DBNull.Value; their int setters box the value and the getters cast it back to int.
        /// </summary>
        private object m_boundDefaultId = System.DBNull.Value;
        private object m_boundRuleId = System.DBNull.Value;
        private object m_xmlCollectionId = System.DBNull.Value;
        private int m_tableId = 0;
        private int m_userTypeId = 0;
        private string m_userTypeName = null;
        private int m_nativeTypeId = 0;
        private string m_nativeTypeName = null;
        private string m_computedDefinition = string.Empty;
        private int m_precision = 0;
        private int m_scale = 0;
        /// <summary>
        /// The identity, identity-column, not-for-replication and ANSI padding flags are kept as 0
        /// or 1 ints because SaveData writes these raw ints into the row. Their bool properties
        /// convert with == 1 and value ? 1 : 0.
        /// </summary>
        private int m_isIdentity = 0;
        private int m_isIdentityColumn = 0;
        private int m_isIdentityNotForReplication = 0;
        private decimal m_identitySeed = 0;
        private decimal m_identityIncrement = 0;
        private string m_boundDefaultName = null;
        private string m_boundDefaultOwnerName = null;
        private string m_boundRuleName = null;
        private string m_boundRuleOwnerName = null;
        private int m_maxLength = 0;
        private bool m_isRowGuidCol = false;
        private bool m_isFilestream = false;
        private bool m_isReplicated = false;
        private bool m_isNonSqlSubscribed = false;
        private bool m_isMergePublished = false;
        private bool m_isDtsReplicated = false;
        private bool m_isXmlDocument = false;
        private bool m_usesDatabaseCollation = false;
        private bool m_isPersisted = false;
        private int m_isAnsiPaddingOn = 0;
        private bool m_isSparse = false;
        private bool m_isColumnSet = false;
        /// <summary>
        /// Stays "dbo" until SetSqlType copies the type's schema, or sets it to an empty string
        /// when no type is given.
        /// </summary>
        private string m_userTypeSchemaName = "dbo";
        private ObjectName m_xmlSchemaCollectionName = null;
        private SqlDataType m_sqlDataType;
        private bool m_isMasked = false;
        private string m_maskingFunction = null;
        /// <summary>
        /// Unlike the other fields it is protected; it is written unchanged into slot 42 of the
        /// newer row layout.
        /// </summary>
        protected byte generatedAlwaysType = 0;
        /// <summary>
        /// Table Column constructor
        /// </summary>
        /// <param name="dataObjectsStore">A DataObjectsStore instance</param>
        public TableColumn(DataObjectsStore dataObjectsStore)
            : base(dataObjectsStore, SqlTypes.TableColumn)
        {
        }

        /// <summary>
        /// InitializeColumnDefinition passes this data type to SetSqlType, and InitializeColumnSet
        /// replaces it with an xml type.
        /// </summary>
        public SqlDataType SqlDataType
        {
            get { return m_sqlDataType; }
            set { m_sqlDataType = value; }
        }

        /// <summary>
        /// Id of this column's parent
        /// </summary>
        public override int ParentId
        {
            // The parent is the owning table, so setting TableId also changes ParentId.
            get { return m_tableId; }
        }

        /// <summary>
        /// Gets/Sets the id of the column's parent Table
        /// </summary>
        internal int TableId
        {
            get { return m_tableId; }
            set { m_tableId = value; }
        }

        /// <summary>
        /// Gets the column's native type id
        /// </summary>
        internal int NativeTypeId
        {
            get { return m_nativeTypeId; }
        }

        /// <summary>
        /// Gets the column's max length
        /// </summary>
        internal int MaxLength
        {
            get { return m_maxLength; }
        }

        /// <summary>
        /// Bound default id
        /// </summary>
        internal int BoundDefaultId
        {
            get { return (int)m_boundDefaultId; }
            set { m_boundDefaultId = value; }
        }

        /// <summary>
        /// Bound default's name
        /// </summary>
        internal String BoundDefaultName
        {
            get { return m_boundDefaultName; }
            set { m_boundDefaultName = value; }
        }

        /// <summary>
        /// Bound default's schema's name
        /// </summary>
        internal String BoundDefaultOwnerName
        {
            get { return m_boundDefaultOwnerName; }
            set { m_boundDefaultOwnerName = value; }
        }

        /// <summary>
        /// Bound rule's id
        /// </summary>
        internal int BoundRuleId
        {
            get { return (int)m_boundRuleId; }
            set { m_boundRuleId = value; }
        }

        /// <summary>
        /// Bound rule's name
        /// </summary>
        internal String BoundRuleName
        {
            get { return m_boundRuleName; }
            set { m_boundRuleName = value; }
        }

        /// <summary>
        /// Bound rule's schema's name
        /// </summary>
        internal String BoundRuleOwnerName
        {
            get { return m_boundRuleOwnerName; }
            set { m_boundRuleOwnerName = value; }
        }

        /// <summary>
        /// Column's collation name
        /// </summary>
        internal object CollationName
        {
            get { return m_collationName; }
            set 
            { 
                m_collationName = value;
                // An explicit collation clears the database-collation flag, so
                // UsesDatabaseCollation must be set after CollationName when both are wanted.
                // SetSqlType writes the field directly and does not clear the flag.
                m_usesDatabaseCollation = false;
            }
        }

        /// <summary>
        /// The nullable value for the column
        /// </summary>
        internal object IsNullable
        {
            get { return m_isNullable; }
            set { m_isNullable = value; }
        }

        /// <summary>
        /// Gets whether the column is an identity type 
        /// </summary>
        internal bool IsIdentity
        {
            get { return m_isIdentity == 1; }
            set { m_isIdentity = value ? 1 : 0; }
        }

        /// <summary>
        /// Gets whether an identity column is not maintained on replication databases.
        /// </summary>
        internal bool IsIdentityNotForReplication
        {
            get { return m_isIdentityNotForReplication == 1; }
            set { m_isIdentityNotForReplication = value ? 1 : 0; }
        }

        /// <summary>
        /// Gets the seed value of the identity
        /// </summary>
        internal decimal IdentitySeed
        {
            get { return m_identitySeed; }
            set { m_identitySeed = value; }
        }

        /// <summary>
        /// Gets the identity increment value of the identity
        /// </summary>
        internal decimal IdentityIncrement
        {
            get { return m_identityIncrement; }
            set { m_identityIncrement = value; }
        }

        /// <summary>
        /// Gets whether the column is a row guid column 
        /// </summary>
        internal bool IsRowGuidCol
        {
            get { return m_isRowGuidCol; }
            set { m_isRowGuidCol = value; }
        }

        /// <summary>
        /// Returns true when the column is a Filestream column
        /// </summary>
        internal bool IsFilestream
        {
            get { return m_isFilestream; }
            set { m_isFilestream = value; }
        }

        /// <summary>
        /// Is the column used in replication
        /// </summary>
        internal bool IsReplicated
        {
            get { return m_isReplicated; }
            set { m_isReplicated = value; }
        }

        /// <summary>
        /// Is the column used in replication non sql
        /// </summary>
        internal bool IsNonSqlSubscribed
        {
            get { return m_isNonSqlSubscribed; }
            set { m_isNonSqlSubscribed = value; }
        }

        /// <summary>
        /// Is the column used in replication merge
        /// </summary>
        internal bool IsMergePublished
        {
            get { return m_isMergePublished; }
            set { m_isMergePublished = value; }
        }

        /// <summary>
        /// Is the column used in replication dts
        /// </summary>
        internal bool IsDtsReplicated
        {
            get { return m_isDtsReplicated; }
            set { m_isDtsReplicated = value; }
        }

        /// <summary>
        /// Is this a xml document column
        /// </summary>
        internal bool IsXmlDocument
        {
            get { return m_isXmlDocument; }
            set { m_isXmlDocument = value; }
        }

        /// <summary>
        /// Xml collection id, if column is a typed xml
        /// </summary>
        internal int XmlCollectionId
        {
            get { return (int)m_xmlCollectionId; }
            set { m_xmlCollectionId = value; }
        }

        /// <summary>
        /// The computed column's definition
        /// </summary>
        internal string ComputedDefinition
        {
            get { return m_computedDefinition; }
            set { m_computedDefinition = value; }
        }

        /// <summary>
        /// Returns true when the column is a computed column that uses the
        /// database collation instead of the explicit one
        /// </summary>
        internal bool UsesDatabaseCollation
        {
            get { return m_usesDatabaseCollation; }
            set { m_usesDatabaseCollation = value; }
        }

        /// <summary>
        /// Returns whether the column is a persisted computed column
        /// </summary>
        internal bool IsPersisted
        {
            get { return m_isPersisted; }
            set { m_isPersisted = value; }
        }

        /// <summary>
        /// Gets/Sets whether the column is created with Ansi padding on
        /// </summary>
        internal bool IsAnsiPaddingOn
        {
            get { return m_isAnsiPaddingOn == 1; }
            set { m_isAnsiPaddingOn = value ? 1 : 0; }
        }

        /// <summary>
        /// Gets whether the column is a sparsed column
        /// </summary>
        internal bool IsSparse
        {
            get { return m_isSparse; }
            set { m_isSparse = value; }
        }

        /// <summary>
        /// Gets whether the column is a column set
        /// </summary>
        internal bool IsColumnSet
        {
            get { return m_isColumnSet; }
            set { m_isColumnSet = value; }
        }

        /// <summary>
        /// Gets whether the column is an identity type or not
        /// </summary>
        public bool IsIdentityColumn
        {
            get { return m_isIdentityColumn == 1; }
            set { m_isIdentityColumn = value ? 1 : 0; }
        }

        public bool IsMasked
        {
            get { return m_isMasked; }
            set { m_isMasked = value; }
        }

        public string MaskingFunction
        {
            get { return m_maskingFunction; }
            set { m_maskingFunction = value; }
        }

        public byte GeneratedAlwaysType
        {
            get { return generatedAlwaysType; }
            set { generatedAlwaysType = value; }
        }

        public bool IsSystemColumn { get; set; }

        /// <summary>
        /// Initializes a SqlType to the column
        /// </summary>
        /// <param name="sqlType">SqlType to associate</param>
        public void SetSqlType(SqlType sqlType, SqlDataType dataType)
        {
            // With a type, the user and native type data, precision, scale, max length and type
            // schema are always overwritten. Nullability and collation are filled only while they
            // are still unset.
            if (sqlType != null)
            {
                m_userTypeName = sqlType.Name;
                m_userTypeId = sqlType.Id;

                m_nativeTypeName = sqlType.NativeTypeName;
                m_nativeTypeId = sqlType.NativeTypeId;

                m_precision = sqlType.Precision;
                m_scale = sqlType.Scale;
                m_maxLength = sqlType.MaxLength;
                m_userTypeSchemaName = sqlType.SchemaName;

                if (m_isNullable == System.DBNull.Value)
                    m_isNullable = sqlType.IsNullable;

                // First an unset collation takes the type's value. Then an empty type collation
                // always wins: a column with an explicit collation keeps it through the first
                // check, but if the type's CollationName is "" the second check puts the field
                // back to DBNull.
                if (m_collationName == System.DBNull.Value)
                    m_collationName = sqlType.CollationName;

                if (sqlType.CollationName == string.Empty)
                    m_collationName = System.DBNull.Value;

                // The bound default and rule are copied only when the type names one; otherwise
                // the column keeps whatever it already had.
                if (!String.IsNullOrEmpty(sqlType.BoundDefaultName))
                {
                    m_boundDefaultId = sqlType.BoundDefaultId;
                    m_boundDefaultName = sqlType.BoundDefaultName;
                    m_boundDefaultOwnerName = sqlType.BoundDefaultOwnerName;
                }

                if (!String.IsNullOrEmpty(sqlType.BoundRuleName))
                {
                    m_boundRuleId = sqlType.BoundRuleId;
                    m_boundRuleName = sqlType.BoundRuleName;
                    m_boundRuleOwnerName = sqlType.BoundRuleOwnerName;
                }
            }
            else
            {
                // With no type, the type fields are cleared to empty or zero. Nullability,
                // collation and the bound objects are left as they were.
                m_userTypeName = string.Empty;
                m_userTypeId = 0;

                m_nativeTypeName = string.Empty;
                m_nativeTypeId = 0;

                m_precision = 0;
                m_scale = 0;
                m_maxLength = 0;
                m_userTypeSchemaName = string.Empty;
            }

            // When a data type is given it has the last word on precision, scale and max length.
            // Each value set above is passed in and replaced by the result, whichever branch ran.
            // The xml flag, collection id and collection name are overwritten from it
            // unconditionally.
            if (dataType != null)
            {
                m_precision = dataType.GetColumnPrecision(m_precision);
                m_scale = dataType.GetColumnScale(m_scale);
                m_maxLength = dataType.GetColumnMaxLength(m_maxLength);

                m_isXmlDocument = dataType.IsXmlDocument;
                m_xmlCollectionId = dataType.XmlCollectionSchemaId;
                m_xmlSchemaCollectionName = dataType.XmlCollectionSchemaName;
            }
        }

        /// <summary>
        /// Initializes column set column
        /// </summary>
        internal void InitializeColumnSet()
        {
            // A column set is always typed as xml, built from the store's metadata source.
            // SetSqlType is not called, so the user and native type fields, precision, scale and
            // max length keep their previous values.
            this.m_sqlDataType = new SqlDataType("xml", this.DataObjectsStore.MetadataSource);
            IsIdentity = false;
            IsIdentityNotForReplication = false;
            IdentitySeed = 0;
            IdentityIncrement = 0;
            // The id fields are written directly, which replaces any DBNull marker with 0.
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
            // ANSI padding follows the store's current setting rather than a fixed value.
            IsAnsiPaddingOn = this.DataObjectsStore.IsAnsiPaddingOn;
            IsSparse = false;
            // Masking and the generated-always value are not reset here, whereas
            // InitializeColumnDefinition clears masking.
            IsColumnSet = true;

        }

        /// <summary>
        /// Initializes column to default definition values
        /// </summary>
        internal void InitializeColumnDefinition()
        {
            // This runs first so the type fields are cleared while the stored data type can still
            // supply precision, scale and max length. The xml flag and collection id that this
            // call sets are then reset to false and 0 by the lines below.
            SetSqlType(null, this.m_sqlDataType);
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
            IsAnsiPaddingOn = this.DataObjectsStore.IsAnsiPaddingOn;
            IsSparse = false;
            IsColumnSet = false;
            IsMasked = false;
            // Nullability, collation, IsIdentityColumn, the generated-always value and
            // IsSystemColumn are left as they were.
            MaskingFunction = string.Empty;
        }

        /// <summary>
        /// Values are filled only for the tablesColumns pass, which returns true; any other pass
        /// writes nothing and returns false. The values array must have room for the chosen layout:
        /// 36 slots at or below server version 90, and 43 above it.
        /// </summary>
        internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
        {
            if (saveDataEnum == SaveDataEnum.tablesColumns)
            {
                // Unset nullability is saved as not nullable, and the field itself keeps false
                // afterwards.
                if (m_isNullable == System.DBNull.Value)
                    m_isNullable = false;
                if (this.DataObjectsStore.MetadataSource.ServerVersion <= 90)
                {
                    // The older layout has no identity seed and increment, sparse, column set,
                    // masking or generated-always slots, so every later slot shifts. For example,
                    // the bound default id is slot 14 here but slot 16 in the newer layout.
                    values[0] = m_tableId;
                    values[1] = Id;
                    values[2] = Name;
                    values[3] = m_userTypeId;
                    values[4] = m_userTypeName;
                    // The native type id, precision and scale are boxed as byte and the max length
                    // as short, so these slots hold those narrower types rather than int.
                    values[5] = (byte)m_nativeTypeId;
                    values[6] = m_nativeTypeName;
                    // Collation and nullability are stored as the objects they hold, so a
                    // collation that is still DBNull is saved as DBNull unless ResolveLinks ran
                    // with generate.
                    values[7] = m_collationName;
                    values[8] = (byte)m_precision;
                    values[9] = (byte)m_scale;
                    values[10] = m_isNullable;
                    values[11] = m_isIdentity;
                    values[12] = m_isIdentityColumn;
                    values[13] = m_isIdentityNotForReplication;
                    values[14] = m_boundDefaultId;
                    values[15] = m_boundDefaultName;
                    values[16] = m_boundDefaultOwnerName;
                    values[17] = m_boundRuleId;
                    values[18] = m_boundRuleName;
                    values[19] = m_boundRuleOwnerName;
                    values[20] = (short)m_maxLength;
                    values[21] = m_isRowGuidCol;
                    values[22] = m_isFilestream;
                    values[23] = m_isReplicated;
                    values[24] = m_isNonSqlSubscribed;
                    values[25] = m_isMergePublished;
                    values[26] = m_isDtsReplicated;
                    values[27] = m_isXmlDocument;
                    values[28] = m_xmlCollectionId;
                    values[29] = m_computedDefinition;
                    values[30] = m_usesDatabaseCollation;
                    values[31] = m_isPersisted;
                    values[32] = m_isAnsiPaddingOn;
                    values[33] = m_userTypeSchemaName;
                    // When the column has no xml schema collection, its schema and name become
                    // empty strings.
                    values[34] = m_xmlSchemaCollectionName != null ? m_xmlSchemaCollectionName.SchemaName : string.Empty;
                    values[35] = m_xmlSchemaCollectionName != null ? m_xmlSchemaCollectionName.Name : string.Empty;
                } else
                {
                    // The newer layout inserts the identity seed and increment after the
                    // not-for-replication flag. It adds sparse, column set, masking and
                    // generated-always, giving 43 slots numbered 0 to 42.
                    values[0] = m_tableId;
                    values[1] = Id;
                    values[2] = Name;
                    values[3] = m_userTypeId;
                    values[4] = m_userTypeName;
                    values[5] = (byte)m_nativeTypeId;
                    values[6] = m_nativeTypeName;
                    values[7] = m_collationName;
                    values[8] = (byte)m_precision;
                    values[9] = (byte)m_scale;
                    values[10] = m_isNullable;
                    values[11] = m_isIdentity;
                    values[12] = m_isIdentityColumn;
                    values[13] = m_isIdentityNotForReplication;
                    values[14] = m_identitySeed;
                    values[15] = m_identityIncrement;
                    values[16] = m_boundDefaultId;
                    values[17] = m_boundDefaultName;
                    values[18] = m_boundDefaultOwnerName;
                    values[19] = m_boundRuleId;
                    values[20] = m_boundRuleName;
                    values[21] = m_boundRuleOwnerName;
                    values[22] = (short)m_maxLength;
                    values[23] = m_isRowGuidCol;
                    values[24] = m_isFilestream;
                    values[25] = m_isReplicated;
                    values[26] = m_isNonSqlSubscribed;
                    values[27] = m_isMergePublished;
                    values[28] = m_isDtsReplicated;
                    values[29] = m_isXmlDocument;
                    values[30] = m_xmlCollectionId;
                    values[31] = m_computedDefinition;
                    values[32] = m_usesDatabaseCollation;
                    values[33] = m_isPersisted;
                    values[34] = m_isAnsiPaddingOn;
                    values[35] = m_isSparse;
                    values[36] = m_isColumnSet;
                    values[37] = m_userTypeSchemaName;
                    values[38] = m_xmlSchemaCollectionName != null ? m_xmlSchemaCollectionName.SchemaName : string.Empty;
                    values[39] = m_xmlSchemaCollectionName != null ? m_xmlSchemaCollectionName.Name : string.Empty;
                    values[40] = m_isMasked;
                    values[41] = m_maskingFunction;
                    values[42] = generatedAlwaysType;
                }
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// If the base check fails, the method returns false only when generating; otherwise it
        /// goes on so dependencies are still collected.
        /// </summary>
        internal override bool ResolveLinks(bool generate, List<DependentObject> dependentObjects)
        {
            if (!base.ResolveLinks(generate, dependentObjects) && generate)
                return false;

            if (!String.IsNullOrEmpty(m_boundDefaultName))
            {
                // The lookup is by owner and name, and a hit replaces whatever id the column held.
                // A missing default is reported only when generating but is always added to the
                // dependent objects. The method can still return true.
                DataObject o = this.DataObjectsStore.FindObjectWithDefaultSchema(SqlTypes.Default, m_boundDefaultOwnerName, m_boundDefaultName);
                if (o != null)
                    m_boundDefaultId = o.Id;
                else
                {
                    if (generate)
                        this.DataObjectsStore.SaveError(Properties.Resources.IgnoreObjectDefaultNotFound,
                            ObjectClass, this, m_boundDefaultOwnerName, m_boundDefaultName);
                    this.AddDependentObject(dependentObjects, SqlTypes.Default, m_boundDefaultOwnerName, m_boundDefaultName);
                }
            }

            if (!String.IsNullOrEmpty(m_boundRuleName))
            {
                // The rule is resolved the same way as the default: a hit overwrites the id; a
                // miss is reported when generating and is always recorded as a dependency.
                DataObject o = this.DataObjectsStore.FindObjectWithDefaultSchema(SqlTypes.Rule, m_boundRuleOwnerName, m_boundRuleName);
                if (o != null)
                    m_boundRuleId = o.Id;
                else
                {
                    if (generate)
                        this.DataObjectsStore.SaveError(Properties.Resources.IgnoreObjectRuleNotFound, 
                            ObjectClass, this, m_boundRuleOwnerName, m_boundRuleName);
                    this.AddDependentObject(dependentObjects, SqlTypes.Rule, m_boundRuleOwnerName, m_boundRuleName);
                }
            }


            // Without generate the method stops here, so collation stays DBNull and ANSI padding
            // is untouched.
            if (!generate)
                return true;
            // After collation is normalized, ANSI padding is kept only for the six native type ids
            // listed below. For example, id 175 keeps it, while id 56 has it cleared. A column
            // whose padding is already off is unaffected.
            if (m_collationName == System.DBNull.Value)
                m_collationName = string.Empty;

            // turn off ansi padding on for data types that don't need it anymore
            if (IsAnsiPaddingOn && (m_nativeTypeId != 175 && m_nativeTypeId != 167 && m_nativeTypeId != 173 && m_nativeTypeId != 165
                                    && m_nativeTypeId != 239 && m_nativeTypeId != 231))
                IsAnsiPaddingOn = false;

            return true;
        }
    }
}
