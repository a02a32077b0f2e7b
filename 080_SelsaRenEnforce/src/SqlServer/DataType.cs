/*
 * Builds a description of a SQL Server type from one of three sources: an SMO DataType, a scripted
 * column, or a scripted parameter. SMO values are copied directly. The column and parameter
 * constructors classify the type in a fixed order: first sysname, then user-defined, spatial or
 * hierarchy types resolved through the database's scripted type list, and otherwise a built-in
 * type parsed from its native name. For xml columns, the type may also be tied to an XML schema
 * collection. The lookup helpers throw MetadataLoadException when an id is not found, and
 * MaximumLength reports Unicode lengths halved.
 */
using System;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Enforce.SqlServer
{
    /*
     * status:
     *  + Smo
     */
    /// <summary>
    /// Represents an SQL Server data type.
    /// </summary>
    public sealed class DataType
    {
        /// <summary>
        /// These lower-case names are matched against ToLower'd type names in IsUnicodeDataType.
        /// WrappedSysName, in brackets, is compared case-insensitively with a column's or
        /// parameter's user type name.
        /// </summary>
        private const string NChar = "nchar";
        private const string NText = "ntext";
        private const string NVarChar = "nvarchar";
        private const string NVarCharMax = "nvarcharmax";
        private const string SysName = "sysname";
        private const string WrappedSysName = "[sysname]";
        /// <summary>
        /// Only the scripted-column and scripted-parameter constructors set isUnicode, so for
        /// SMO-built instances it stays false and MaximumLength passes the SMO length through
        /// unchanged.
        /// </summary>
        private readonly bool isUnicode;
        private readonly int maximumLength;
        /// <summary>
        /// Holds the source column or parameter, which is used only to name the owner in lookup
        /// failure messages; it is null when the instance was built from SMO.
        /// </summary>
        private readonly SqlSubObject scripterObject;

        internal DataType(Microsoft.SqlServer.Management.Smo.DataType smoDT)
        {
            scripterObject = null;
            maximumLength = smoDT.MaximumLength;
            Name = smoDT.Name;
            NumericPrecision = smoDT.NumericPrecision;
            NumericScale = smoDT.NumericScale;
            Schema = smoDT.Schema;
            // This cast converts by numeric value, so the local SqlDataType must keep the same
            // member numbering as the SMO enum.
            SqlDataType = (SqlDataType)smoDT.SqlDataType;
            //XmlDocumentConstraint
            switch (smoDT.XmlDocumentConstraint)
            {
                // Content and Document are mapped by name; any other SMO constraint value falls to
                // Default.
                case Microsoft.SqlServer.Management.Smo.XmlDocumentConstraint.Content:
                    XmlDocumentConstraint = XmlDocumentConstraint.Content;
                    break;

                case Microsoft.SqlServer.Management.Smo.XmlDocumentConstraint.Document:
                    XmlDocumentConstraint = XmlDocumentConstraint.Document;
                    break;

                default:
                    XmlDocumentConstraint = XmlDocumentConstraint.Default;
                    break;
            }
        }

        internal DataType(Sql2005Column column, Database db)
        {
            scripterObject = column;
            maximumLength = column.MaxLength;
            // Precision is kept only for numeric and date/time type names and is 0 for all others
            // (see GetPrecisionFromDataType).
            NumericPrecision = GetPrecisionFromDataType(column.NativeTypeName, column.Precision);
            NumericScale = column.Scale;
            isUnicode = IsUnicodeDataType(column.NativeTypeName);

            // The sysname test runs first because, when the user and native ids differ, the next
            // branch would send sysname to the user-type lookup. Both comparisons ignore case.
            if (string.Compare(column.UserTypeName, WrappedSysName, true) == 0
                && string.Compare(column.NativeTypeName, NVarChar, true) == 0)
            {
                Name = SysName;
                Schema = string.Empty;
                SqlDataType = SqlDataType.SysName;
            }
            else if (column.NativeTypeId != column.UserTypeId)
            {
                // Name and Schema are cleared before the lookup, which either sets them together
                // with SqlDataType or throws MetadataLoadException.
                Name = null;
                Schema = null;
                InitializeNameAndSchemaFromUDDT(column.UserTypeId, column.NativeTypeId, db);
            }
            else
            {
                Schema = string.Empty;
                Name = string.Empty;
                // Matching ids mean a built-in type, parsed from its native name; a (max) length
                // promotes it to the Max variant.
                SqlDataType = ParseSqlDataType(column);
                if (SqlDataType == SqlDataType.Xml)
                {
                    // Untyped xml keeps the native name with an empty schema; a positive
                    // XmlCollectionId replaces Name and Schema with those of the schema collection
                    // that has that id.
                    XmlDocumentConstraint = column.IsXmlDocument ? XmlDocumentConstraint.Document : XmlDocumentConstraint.Content;
                    Name = column.NativeTypeName;
                    if (column.XmlCollectionId > 0)
                    {
                        InitializeNameAndSchemaFromXmlSchemaCollectio(column.XmlCollectionId, db);
                    }
                }
                else
                {
                    Name = column.NativeTypeName;
                    XmlDocumentConstraint = XmlDocumentConstraint.Default;
                }
            }
        }

        /// <summary>
        /// Mirrors the column constructor without the xml branch: a built-in parameter type takes
        /// its native name, an empty schema and the parsed SqlDataType.
        /// </summary>
        internal DataType(Sql2005Parameter column, Database db)
        {
            scripterObject = column;
            maximumLength = column.MaxLength;
            NumericPrecision = GetPrecisionFromDataType(column.NativeTypeName, column.Precision);
            NumericScale = column.Scale;
            isUnicode = IsUnicodeDataType(column.NativeTypeName);

            if (string.Compare(column.UserTypeName, WrappedSysName, true) == 0
                && string.Compare(column.NativeTypeName, NVarChar, true) == 0)
            {
                Name = SysName;
                Schema = string.Empty;
                SqlDataType = SqlDataType.SysName;
            }
            else if (column.NativeTypeId != column.UserTypeId)
            {
                Name = null;
                Schema = null;
                InitializeNameAndSchemaFromUDDT(column.UserTypeId, column.NativeTypeId, db);
            }
            else
            {
                Name = column.NativeTypeName;
                Schema = string.Empty;
                SqlDataType = ParseSqlDataType(column);
            }
        }

        /// <summary>
        /// For Unicode types with a positive stored length, the value is halved: a stored 100
        /// reports 50. A length of -1 (max) or 0 is returned unchanged.
        /// </summary>
        public int MaximumLength
        {
            get
            {
                if (maximumLength > 0 && isUnicode)
                {
                    return maximumLength / 2;
                }
                return maximumLength;
            }
        }
        public string Name { get; private set; }
        public int NumericPrecision { get; }
        public int NumericScale { get; }
        public string Schema { get; private set; }
        public SqlDataType SqlDataType { get; private set; }
        public XmlDocumentConstraint XmlDocumentConstraint { get; }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// The type name is lower-cased, and precision survives only for the listed numeric and
        /// date/time names. For example, ("Decimal", 18) returns 18 and ("nvarchar", 18) returns 0,
        /// while a null or empty name returns defaultPrecision.
        /// </summary>
        internal static int GetPrecisionFromDataType(string typeName, int defaultPrecision)
        {
            if (string.IsNullOrEmpty(typeName))
            {
                return defaultPrecision;
            }
            switch (typeName.ToLower())
            {
                case "bigint":
                case "bit":
                case "datetime":
                case "datetime2":
                case "datetimeoffset":
                case "decimal":
                case "float":
                case "int":
                case "money":
                case "numeric":
                case "real":
                case "smalldatetime":
                case "smallint":
                case "smallmoney":
                case "time":
                case "tinyint":
                    return defaultPrecision;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// if the type is from uddt, the schema is not returned from Scripter
        /// </summary>
        /// <param name="userTypeId"></param>
        /// <param name="nativeTypeId"></param>
        /// <param name="db"></param>
        void InitializeNameAndSchemaFromUDDT(int userTypeId, int nativeTypeId, Database db)
        {
            // check for The 'Hierarchyid', 'Geography', 'Geometry' types, because it isn't a system type while nativeTypeId == 240.
            if (nativeTypeId == 240)
            {
                // Under native id 240, user ids 130, 129 and 128 map to geography, geometry and
                // hierarchyid, using lower-cased enum names and an empty schema. Any other user id
                // under 240 falls through to the scan below.
                if (userTypeId == 130)
                {
                    Name = SqlDataType.Geography.ToString().ToLower();
                    Schema = string.Empty;
                    SqlDataType = SqlDataType.Geography;
                    return;
                }
                else if (userTypeId == 129)
                {
                    Name = SqlDataType.Geometry.ToString().ToLower();
                    Schema = string.Empty;
                    SqlDataType = SqlDataType.Geometry;
                    return;
                }
                else if (userTypeId == 128)
                {
                    Name = SqlDataType.HierarchyId.ToString().ToLower();
                    Schema = string.Empty;
                    SqlDataType = SqlDataType.HierarchyId;
                    return;
                }
            }

            // A linear scan of the database's scripted types, where the first id match wins.
            // Assembly-backed types become UserDefinedType and the rest become
            // UserDefinedDataType.
            foreach (Sql2005Type t in db.Scripter.DataTypes)
            {
                if (t.Id == userTypeId)
                {
                    Name = t.Name;
                    Schema = t.SchemaName;
                    SqlDataType = t.IsAssemblyType ? SqlDataType.UserDefinedType : SqlDataType.UserDefinedDataType;
                    return;
                }
            }
            // When no type matches, this throws with the id plus the owning column's or
            // parameter's class name and name.
            throw new MetadataLoadException(string.Format("Cannot find type with ID = {0} for {1}:{2}", userTypeId, scripterObject.ObjectClassName, scripterObject.Name));
        }

        void InitializeNameAndSchemaFromXmlSchemaCollectio(int schemaId, Database db)
        {
            // The same first-match scan, run over XML schema collections; only Name and Schema
            // change, and SqlDataType stays Xml.
            foreach (Sql2005XmlSchemaCollection col in db.Scripter.XmlSchemaCollections)
            {
                if (col.Id == schemaId)
                {
                    Name = col.Name;
                    Schema = col.SchemaName;
                    return;
                }
            }
            throw new MetadataLoadException(string.Format("Cannot find type with ID = {0} for {1}:{2}", schemaId, scripterObject.ObjectClassName, scripterObject.Name));
        }
        
        /// <summary>
        /// A null or empty name returns false; the match ignores case through ToLower.
        /// </summary>
        static bool IsUnicodeDataType(string typeName)
        {
            if (string.IsNullOrEmpty(typeName))
            {
                return false;
            }
            switch (typeName.ToLower())
            {
                case NChar:
                case NText:
                case NVarChar:
                case NVarCharMax:
                    return true;
            }
            return false;
        }

        static SqlDataType ParseSqlDataType(ISql2005TopObjectColumn column)
        {
            // sql_variant is mapped to Variant by hand, trimmed and case-insensitive, before the
            // name-based enum parse.
            if (string.Compare(column.NativeTypeName.Trim(), "sql_variant", true) == 0)
            {
                return SqlDataType.Variant;
            }
            else
            {
                // Enum.Parse matches member names case-insensitively and throws ArgumentException
                // for a name with no member.
                SqlDataType res = (SqlDataType)Enum.Parse(typeof(SqlDataType), column.NativeTypeName, true);
                // A MaxLength of -1 marks the (max) form: nvarchar, varbinary and varchar become
                // their Max members. Xml also reports -1 but stays Xml, and every other type is
                // left as parsed.
                if (column.MaxLength == -1)
                {
                    switch (res)
                    {
                        case SqlDataType.Xml:
                            //do nothing... for max Xml maxlength = -1
                            break;

                        case SqlDataType.NVarChar:
                            res = SqlDataType.NVarCharMax;
                            break;

                        case SqlDataType.VarBinary:
                            res = SqlDataType.VarBinaryMax;
                            break;

                        case SqlDataType.VarChar:
                            res = SqlDataType.VarCharMax;
                            break;
                    }
                }

                return res;
            }
        }
    }
}
