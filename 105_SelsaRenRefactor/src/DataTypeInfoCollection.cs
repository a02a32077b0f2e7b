using System.Linq;
using SelsaRen.Common.Scripting;
using System;
using System.Collections.Generic;

namespace SelsaRen.Refactor
{
    /// <summary>
    /// Catalogue of the types offered for one database description: built-in types gated by server
    /// version, followed by user-defined types.
    /// </summary>
    class DataTypeInfoCollection : List<DataTypeInfo>
    {
        readonly DbDescription m_description;
        readonly Dictionary<string, DataTypeInfo> m_systemTypes;
        public DbDescription DatabaseDescription
        {
            get { return m_description; }
        }

        public DataTypeInfoCollection(DbDescription d)
        {
            m_description = d;
            m_systemTypes = new Dictionary<string, DataTypeInfo>(StringComparer.OrdinalIgnoreCase);
            Add(new DataTypeInfo("bigint", NativeTypeId.Bigint));
            Add(new DataTypeInfo("binary", NativeTypeId.Binary));
            Add(new DataTypeInfo("bit", NativeTypeId.Bit));
            Add(new DataTypeInfo("char", NativeTypeId.Char));
            
            // Handle SQL Server 2008 types
            if (10 * 10 <= d.ServerVersion) // Convert.ToInt32(DatabaseVersions.SQLServer2008) = 10.0
            {
                Add(new DataTypeInfo("date", NativeTypeId.Date));
            }
            Add(new DataTypeInfo("datetime", NativeTypeId.Datetime));
            if (10 * 10 <= d.ServerVersion) // Convert.ToInt32(DatabaseVersions.SQLServer2008) = 10.0
            {
                Add(new DataTypeInfo("datetime2", NativeTypeId.Datetime2));
                Add(new DataTypeInfo("datetimeoffset", NativeTypeId.DatetimeOffset));
            }
            Add(new DataTypeInfo("decimal", NativeTypeId.Decimal));
            Add(new DataTypeInfo("float", NativeTypeId.Float));

            if (10 * 10 <= d.ServerVersion) // Convert.ToInt32(DatabaseVersions.SQLServer2008) = 10.0
            {
                Add(new DataTypeInfo("geography", NativeTypeId.Udt, 0x82));
                Add(new DataTypeInfo("geometry", NativeTypeId.Udt, 0x81));
            }

            if (10 * 10 <= d.ServerVersion) // Convert.ToInt32(DatabaseVersions.SQLServer2008) = 10.0
            {
                Add(new DataTypeInfo("hierarchyid", NativeTypeId.Udt, 0x80));
            }
            
            Add(new DataTypeInfo("image", NativeTypeId.Image));
            Add(new DataTypeInfo("int", NativeTypeId.Int));
            Add(new DataTypeInfo("money", NativeTypeId.Money));
            Add(new DataTypeInfo("nchar", NativeTypeId.NChar));
            Add(new DataTypeInfo("ntext", NativeTypeId.NText));
            Add(new DataTypeInfo("numeric", NativeTypeId.Numeric));
            Add(new DataTypeInfo("nvarchar", NativeTypeId.NVarChar));
            Add(new DataTypeInfo("real", NativeTypeId.Real));
            Add(new DataTypeInfo("smalldatetime", NativeTypeId.Smalldatetime));
            Add(new DataTypeInfo("smallint", NativeTypeId.Smallint));
            Add(new DataTypeInfo("smallmoney", NativeTypeId.Smallmoney));
            Add(new DataTypeInfo("sql_variant", NativeTypeId.SqlVariant));
            Add(new DataTypeInfo("sys", "sysname", NativeTypeId.NVarChar, 0x100));
            Add(new DataTypeInfo("text", NativeTypeId.Text));
            if (10 * 10 <= d.ServerVersion) // Convert.ToInt32(DatabaseVersions.SQLServer2008) = 10.0
            {
                Add(new DataTypeInfo("time", NativeTypeId.Time));
                Add(new DataTypeInfo("table", NativeTypeId.Table));
            }
            Add(new DataTypeInfo("timestamp", NativeTypeId.Timestamp));
            Add(new DataTypeInfo("tinyint", NativeTypeId.Tinyint));
            Add(new DataTypeInfo("varbinary", NativeTypeId.VarBinary));
            Add(new DataTypeInfo("varchar", NativeTypeId.VarChar));
          
            // SqlValidator fails to find sql2005 Xml type (sql2005sp1 on win vista, process monitor)
            if (8 * 10 != d.ServerVersion) // Convert.ToInt32(DatabaseVersions.SQLServer2000) = 8.0
            {
                Add(new DataTypeInfo("xml", NativeTypeId.Xml));
                Add(new DataTypeInfo("uniqueidentifier", NativeTypeId.UniqueIdentifier));
            }

            // Make a plain dictionary of the system types only so we can do case
            //  insensitive lookups on system types when the client enters the
            //  type name manually
            foreach (DataTypeInfo type in this)
            {
                AddSystemType(type);
            }

            // User Define Types that may not be defined yet
            foreach (SqlDataType udt in ParameterValidation.Instance.UserDefinedDataTypes)
            {
                string name = udt.QualifiedName;
                Add(new DataTypeInfo(name, NativeTypeId.ReturnIdForNativeTypeName(udt.NativeType)));
            }
        }


        private void AddSystemType(DataTypeInfo dataType)
        {
            m_systemTypes.Add(dataType.Name, dataType);
        }

        /// <summary>
        /// Attempts to return a system data type from a name that might not use the right case
        /// or that might use an alias.
        /// </summary>
        /// <param name="dataTypeName">The (potentially) case insensitive name of the data type to get</param>
        /// <returns>The data type info associated with the supplied name.</returns>
        public DataTypeInfo FindSystemDatatype(string dataTypeName)
        {
            DataTypeInfo typeInfo;
            m_systemTypes.TryGetValue(dataTypeName, out typeInfo);

            return typeInfo;
        }

        /// <summary>
        /// Searches the collection for a type with the given schema and name
        /// </summary>
        /// <param name="schema">The schema of the type</param>
        /// <param name="name">The name of the type</param>
        /// <returns>The type info that matches the search parameters</returns>
        public DataTypeInfo FindDataType(string schema, string name)
        {
            foreach (DataTypeInfo typeInfo in this)
            {
                StringComparison sc = m_description.IsCaseInsensitive || typeInfo.IsSystemType ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
                if (0 == String.Compare(typeInfo.Schema, schema, sc) && 0 == String.Compare(typeInfo.Name, name, sc))
                {
                    return typeInfo;
                }
            }

            return null;
        }

        /// <summary>
        /// Determines whether the given type can be specified with the (max) modifier
        /// </summary>
        /// <param name="typeInfo">The type to check</param>
        /// <returns>True if the given type can be specified with (max)</returns>
        public bool IsDatatypeSupportMAX(DataTypeInfo typeInfo)
        {
            if (!typeInfo.IsSystemType || m_description.ServerVersion < (9 * 10))
            {
                return false;
            }

            switch (typeInfo.SystemTypeId)
            {
                case NativeTypeId.VarChar:
                case NativeTypeId.VarBinary:
                case NativeTypeId.NVarChar:
                    {
                        return typeInfo.SystemTypeId == typeInfo.UserTypeId;
                    }
            }

            return false;
        }

        /// <summary>
        /// Returns the first type with both ids equal, or null.
        /// </summary>
        public DataTypeInfo GetDataType(int nativeTypeId, int userTypeId)
        {
            foreach (DataTypeInfo typeInfo in this)
            {
                if (typeInfo.SystemTypeId == nativeTypeId && typeInfo.UserTypeId == userTypeId)
                {
                    return typeInfo;
                }
            }

            return null;
        }
        public DataTypeInfo GetDataType(int nativeTypeId)
        {
            return GetDataType(nativeTypeId, nativeTypeId);
        }
    }
}
