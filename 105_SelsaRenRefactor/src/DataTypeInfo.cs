/*
 * Describes one SQL Server data type by schema, name, system type id and user type id, and derives
 * a default length, precision and scale from the system id at construction. The Supports* and
 * Default* properties tell callers which modifiers a type takes and what to assume when none are
 * given. GetDisplayName uses them to render a system type, such as varchar(MAX) or decimal(18, 2).
 * Any other type is rendered by BuildName as a possibly schema-qualified, bracket-delimited name
 * with a ":base" suffix. The base type is found in a DataTypeInfoCollection that is built lazily
 * from the current database description.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Refactor
{
    class DataTypeInfo
    {

        private readonly string m_schema;
        private readonly string m_name;
        private readonly int m_nativeTypeId;
        private readonly int m_userTypeId;
        private readonly int m_maxLength;
        private readonly int m_precision;
        private readonly int m_scale;
        /// <summary>
        /// Left null until the DataTypes property first needs it, and then reused by this instance.
        /// </summary>
        private DataTypeInfoCollection m_dataTypes;

        /// <summary>
        /// Resolves the system type id from the name by reflection; an empty or unmatched name
        /// gives -1.
        /// </summary>
        public DataTypeInfo(string typeName) :
            this(typeName, GetNativeType(typeName))
        {

        }

        /// <summary>
        /// The chained constructor first assigns "dbo"; this body then replaces it with "sys", so
        /// types built from just a name and an id sit in the sys schema.
        /// </summary>
        public DataTypeInfo(string typeName, int systemTypeId) : this(typeName, systemTypeId, systemTypeId)
        {
            m_schema = "sys";
        }

        public DataTypeInfo(string typeName, int systemTypeId, int userTypeId) :
            this("dbo", typeName, systemTypeId, userTypeId)
        {
            
        }

        public DataTypeInfo(string schemaName, string typeName, int systemTypeId, int userTypeId)
        {
            m_schema = schemaName;
            m_name = typeName;
            m_nativeTypeId = systemTypeId;
            m_userTypeId = userTypeId;
            // The user id is passed as well because nvarchar with user id 0x100 (sysname) gets 128
            // rather than 4000.
            m_maxLength = GetMaxLength(systemTypeId, userTypeId);
            m_precision = GetPrecision(systemTypeId);
            m_scale = GetScale(systemTypeId);
        }

        #region Public Properties

        public bool SupportsVariableLength
        {
            get
            {
                switch (SystemTypeId)
                {
                    case NativeTypeId.VarBinary:
                    case NativeTypeId.VarChar:
                    case NativeTypeId.Binary:
                    case NativeTypeId.Char:
                    case NativeTypeId.NVarChar:
                    case NativeTypeId.NChar:
                        // Only the base types take a length. An alias that shares the system id
                        // but has its own user id reports false, for example sysname, which is
                        // nvarchar with user id 0x100.
                        return SystemTypeId == UserTypeId;
                    default:
                        return false;
                }
            }
        }

        public bool SupportsPrecision
        {
            get
            {
                switch (SystemTypeId)
                {
                    case NativeTypeId.Datetime2:
                    case NativeTypeId.DatetimeOffset:
                    case NativeTypeId.Time:
                    case NativeTypeId.Decimal:
                    case NativeTypeId.Numeric:
                        return true;
                }
                return false;
            }
        }

        public bool SupportsScale
        {
            get
            {
                switch (SystemTypeId)
                {
                    case NativeTypeId.Decimal:
                    case NativeTypeId.Numeric:
                        return true;
                }
                return false;
            }
        }

        public int MaxLength
        {
            get
            {
                return m_maxLength;
            }
        }

        /// <summary>
        /// Used when a declaration gives no precision: 7 for datetime2, datetimeoffset and time,
        /// and 18 for decimal and numeric. Other types fall back to the precision stored at
        /// construction, e.g. 53 for float.
        /// </summary>
        public int DefaultPrecision
        {
            get
            {
                switch (m_nativeTypeId)
                {
                    case NativeTypeId.Datetime2:
                    case NativeTypeId.DatetimeOffset:
                    case NativeTypeId.Time:
                        return 7;
                    case NativeTypeId.Decimal:
                    case NativeTypeId.Numeric:
                        return 18;
                }
                return m_precision;
            }
        }

        /// <summary>
        /// Decimal and numeric default to scale 0, so a bare decimal becomes decimal(18, 0). Other
        /// types use the stored scale, e.g. 4 for money.
        /// </summary>
        public int DefaultScale
        {
            get
            {
                switch (m_nativeTypeId)
                {
                    case NativeTypeId.Decimal:
                    case NativeTypeId.Numeric:
                        return 0;
                }
                return m_scale;
            }
        }

        /// <summary>
        /// True when both ids match, or for sysname (nvarchar with user id 0x100). It is also true
        /// for a Udt with user id 0x80 to 0x82, the ids the collection gives hierarchyid, geometry
        /// and geography, but only when the server version is at least 100.
        /// </summary>
        public bool IsSystemType
        {
            get
            {
                if (this.SystemTypeId == this.UserTypeId)
                {
                    return true;
                }

                switch (SystemTypeId)
                {
                    case NativeTypeId.NVarChar:
                        return 0x100 == this.m_userTypeId;
                    case NativeTypeId.Udt:
                        return (0x80 <= this.UserTypeId && this.UserTypeId <= 0x82) && ParameterValidation.Instance.DatabaseDescription.ServerVersion >= 100;
                }
                return false;
            }
        }

        public string Name
        {
            get
            {
                return m_name;
            }
        }

        public string Schema
        {
            get
            {
                return m_schema;
            }
        }

        public int SystemTypeId
        {
            get
            {
                return m_nativeTypeId;
            }
        }

        public int UserTypeId
        {
            get
            {
                return m_userTypeId;
            }
        }

        /// <summary>
        /// Built on first access from the current database description; BaseType reads it to find
        /// the underlying system type.
        /// </summary>
        protected DataTypeInfoCollection DataTypes
        {
            get
            {
                if (m_dataTypes == null)
                    m_dataTypes = new DataTypeInfoCollection(ParameterValidation.Instance.DatabaseDescription);
                return m_dataTypes;
            }
        }
        #endregion Public Properties

        #region Internal Methods
        internal string GetDisplayName(int length, int precision, int scale)
        {
            return GetDisplayName(length, precision, scale, true);
        }

        /// <summary>
        /// Non-system types skip the length and precision arguments entirely and are named by
        /// BuildName. System types start from the bare name and append at most one modifier group:
        /// a length for variable-length types, otherwise precision, with a scale when supported.
        /// </summary>
        internal string GetDisplayName(int length, int precision, int scale, bool showBaseType)
        {
            if (!IsSystemType)
            {
                return BuildName(showBaseType);
            }

            StringBuilder sb = new StringBuilder(m_name);
            if (SupportsVariableLength)
            {
                // -1 is the length ColumnDataTypeInfo receives for a (max) declaration. Only
                // varchar, varbinary and nvarchar turn it into (MAX) and return early.
                if (length == -1)
                {
                    // huge
                    switch (m_nativeTypeId)
                    {
                        case NativeTypeId.VarChar:
                        case NativeTypeId.VarBinary:
                        case NativeTypeId.NVarChar:
                            sb.Append("(MAX)");
                            return sb.ToString();
                    }
                }

                // For example, nvarchar with length 50 gives "nvarchar(50)".
                sb.AppendFormat("({0})", length);
            }
            else if (SupportsPrecision)
            {
                if (SupportsScale)
                {
                    // For example, decimal with precision 18 and scale 2 gives "decimal(18, 2)".
                    // Datetime2 supports precision but not scale, so it gives "datetime2(7)".
                    sb.AppendFormat("({0}, {1})", precision, scale);
                }
                else
                {
                    sb.AppendFormat("({0})", precision);
                }
            }

            return sb.ToString();
        }
        #endregion Internal Methods

        #region Private Methods

        /// <summary>
        /// Maps a type name to a public static NativeTypeId field by reflection. Because the field
        /// lookup is case-sensitive, only the first letter of the name is normalised.
        /// </summary>
        private static int GetNativeType(string dataType)
        {
            int nativeType = -1;
            string tmp = dataType;

            if (string.IsNullOrEmpty(dataType))
            {
                return nativeType;
            }

            // Spaces are removed and the first character upper-cased, so "datetime" looks up the
            // field "Datetime". The rest of the name keeps its case.
            tmp = tmp.Replace(" ", "");
            tmp = tmp[0].ToString(CultureInfo.InvariantCulture).ToUpperInvariant() + tmp.Substring(1);
            FieldInfo fInfo = typeof(NativeTypeId).GetField(tmp, BindingFlags.Public | BindingFlags.Static);
            if (fInfo == null)
            {
                return nativeType;
            }

            object val = fInfo.GetValue(null);
            if (val != null)
            {
                // Converts the boxed constant to int whatever integral type it was declared with.
                nativeType = Convert.ToInt32(val, CultureInfo.InvariantCulture);
            }

            return nativeType;
        }

        /// <summary>
        /// Gets the qualified name of the type.
        /// </summary>
        public string FullName
        {
            get { return BuildName(true); }
        }

        /// <summary>
        /// Returns a string that represents the current type.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            return BuildName(false);
        }

        /// <summary>
        /// The schema "dbo" is omitted. Any other schema is written, bracketed when ValidateSqlName
        /// asks for a delimiter, and followed by '.'. The type name is handled the same way, and
        /// the base type is appended after ':' on request.
        /// </summary>
        private string BuildName(bool showBaseType)
        {
            StringBuilder sb = new StringBuilder();
            bool useDelimiter;

            if (m_schema != "dbo")
            {
                string quotedName;
                SqlIdentifier.ValidateSqlName(m_schema, out quotedName, out useDelimiter);
                if (useDelimiter)
                {
                    sb.Append("[");
                    sb.Append(quotedName);
                    // At this point the builder holds only "[" and the schema, so the replace
                    // touches the schema alone. Doubling ']' keeps a closing bracket inside the
                    // name from ending the delimiter early.
                    sb.Replace("]", "]]");
                    sb.Append("]");
                }
                else
                {
                    sb.Append(m_schema);
                }

                sb.Append('.');
            }

            string quotedType;
            SqlIdentifier.ValidateSqlName(m_name, out quotedType, out useDelimiter);
            if (useDelimiter)
            {
                int start = sb.Length;
                sb.Append("[");
                sb.Append(quotedType);
                // Limited to the text appended from start, so the schema part written above is not
                // doubled a second time.
                sb.Replace("]", "]]", start, sb.Length - start);
                sb.Append("]");
            }
            else
            {
                sb.Append(m_name);
            }

            if (showBaseType)
            {
                // For example, a dbo alias named Phone over varchar comes out as
                // "Phone:varchar(8000)". This is because BaseType renders the base with this
                // type's stored default length, not a declared one.
                string baseType = BaseType;
                if (!string.IsNullOrEmpty(baseType))
                {
                    sb.AppendFormat(":{0}", baseType);
                }
            }
            return sb.ToString();
        }

        internal string BaseType
        {
            get
            {
                // Empty for system types and for Udt types, which have no plain base entry to
                // show.
                if (IsSystemType || NativeTypeId.Udt == m_nativeTypeId)
                {
                    return string.Empty;
                }

                // Finds the entry whose system and user ids both equal this type's system id,
                // which is the plain system type. It is null when the collection lacks that entry,
                // for example date, which the collection only adds at server version 100 or above.
                DataTypeInfo typeInfo = DataTypes.GetDataType(m_nativeTypeId);
                if (typeInfo != null)
                {
                    return typeInfo.GetDisplayName(m_maxLength, m_precision, m_scale);
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Returns true if the type is unicode, false otherwise
        /// </summary>
        public bool IsUnicode
        {
            get
            {
                switch (SystemTypeId)
                {
                    case NativeTypeId.NText:
                    case NativeTypeId.NVarChar:
                    case NativeTypeId.NChar:
                        {
                            return true;
                        }
                }

                return false;
            }
        }

        /// <summary>
        /// Text and ntext count as strings here; ColumnDataTypeInfo relies on this for its
        /// zero-length rule.
        /// </summary>
        public bool IsString
        {
            get
            {
                switch (SystemTypeId)
                {
                    case NativeTypeId.Text:
                    case NativeTypeId.NText:
                    case NativeTypeId.VarChar:
                    case NativeTypeId.Char:
                    case NativeTypeId.NVarChar:
                    case NativeTypeId.NChar:
                        {
                            return true;
                        }
                }

                return false;
            }
        }

        /// <summary>
        /// Default maximum length per system type: 8000 for the byte-sized variable types and 4000
        /// for the unicode ones. Types not listed, such as real, ntext, xml or sql_variant, fall
        /// through to -1.
        /// </summary>
        private static int GetMaxLength(int sysytemTypeId, int userTypeId)
        {
            switch (sysytemTypeId)
            {
                case NativeTypeId.Bigint:
                    return 8;
                case NativeTypeId.VarBinary:
                case NativeTypeId.VarChar:
                case NativeTypeId.Binary:
                case NativeTypeId.Char:
                    return 8000;
                case NativeTypeId.Bit:
                    return 1;
                case NativeTypeId.Date:
                    return 3;
                case NativeTypeId.Datetime:
                case NativeTypeId.Datetime2:
                    return 8;
                case NativeTypeId.DatetimeOffset:
                    return 10;
                case NativeTypeId.Decimal:
                case NativeTypeId.Numeric:
                    return 17;
                case NativeTypeId.Float:
                    return 8;
                case NativeTypeId.Image:
                case NativeTypeId.Text:
                    return 16;
                case NativeTypeId.Int:
                    return 4;
                case NativeTypeId.Money:
                    return 8;
                case NativeTypeId.NChar:
                    return 4000;
                case NativeTypeId.NVarChar:
                    return (0x100 == userTypeId) ?
                            128 :       // SysName is a special case
                            4000;       // NVarChars are unicode
                case NativeTypeId.Smalldatetime:
                    return 4;
                case NativeTypeId.Smallint:
                    return 2;
                case NativeTypeId.Smallmoney:
                    return 4;
                case NativeTypeId.Time:
                    return 5;
                case NativeTypeId.Timestamp:
                    return 8;
                case NativeTypeId.Tinyint:
                    return 1;
                case NativeTypeId.UniqueIdentifier:
                    return 16;
            }

            // And here are the types that we don't know
            //   the length of
            return -1;
        }

        /// <summary>
        /// Maximum precision for the numeric types that carry one; every other type gets 0.
        /// </summary>
        private static int GetPrecision(int id)
        {
            switch (id)
            {
                case NativeTypeId.Decimal:
                case NativeTypeId.Numeric:
                    return 38;
                case NativeTypeId.Float:
                    return 53;
                case NativeTypeId.Money:
                    return 19;
                case NativeTypeId.Real:
                    return 24;
                case NativeTypeId.Smallmoney:
                    return 10;
            }

            return 0;
        }

        /// <summary>
        /// Money and smallmoney have a fixed scale of 4. Types without a scale, and those not
        /// listed, get 0.
        /// </summary>
        private static int GetScale(int id)
        {
            switch (id)
            {
                case NativeTypeId.Decimal:
                case NativeTypeId.Numeric:
                    return 38;
                case NativeTypeId.Float:
                case NativeTypeId.Real:
                    return 0;
                case NativeTypeId.Money:
                case NativeTypeId.Smallmoney:
                    return 4;
            }

            return 0;
        }
        #endregion Private Methods

    }
}
