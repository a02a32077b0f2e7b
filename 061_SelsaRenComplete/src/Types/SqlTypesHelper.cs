/*
 * Maps the full names of System.Data.SqlTypes types, plus System.DateTime, System.DateTimeOffset
 * and System.String, to C# type names given as text. The table sits in one static field shared by
 * all callers. It is built by InitDictionary, or on the first GetClrTypeName call if that has not
 * happened yet.
 */
using System.Collections.Generic;

namespace SelsaRen.Complete.Types
{
	public sealed class SqlTypesHelper
	{
		private static Dictionary<string, string> m_typesList = null;

		public static void InitDictionary()
		{
            // Each call builds a new dictionary and replaces the old one, so calling it again does
            // not hit duplicate-key errors.
            m_typesList = new Dictionary<string, string>();
            m_typesList.Add("System.Data.SqlTypes.SqlBinary", "byte[]");
            m_typesList.Add("System.Data.SqlTypes.SqlBoolean", "bool");
            m_typesList.Add("System.Data.SqlTypes.SqlByte", "int");
            m_typesList.Add("System.Data.SqlTypes.SqlBytes", "byte[]");
            m_typesList.Add("System.Data.SqlTypes.SqlChars", "string");
            m_typesList.Add("System.Data.SqlTypes.SqlDateTime", "DateTime");
            m_typesList.Add("System.Data.SqlTypes.SqlDecimal", "decimal");
            m_typesList.Add("System.Data.SqlTypes.SqlDouble", "decimal");
            m_typesList.Add("System.Data.SqlTypes.SqlFileStream", "byte[]");
            m_typesList.Add("System.Data.SqlTypes.SqlGuid", "string");
            m_typesList.Add("System.Data.SqlTypes.SqlInt16", "int");
            m_typesList.Add("System.Data.SqlTypes.SqlInt32", "int");
            m_typesList.Add("System.Data.SqlTypes.SqlInt64", "long");
            m_typesList.Add("System.Data.SqlTypes.SqlMoney", "decimal");
            m_typesList.Add("System.Data.SqlTypes.SqlSingle", "float");
            m_typesList.Add("System.Data.SqlTypes.SqlString", "string");
            m_typesList.Add("System.Data.SqlTypes.SqlXml", "string");
            // These two map to their full names, not to a short keyword like the other entries.
            m_typesList.Add("System.DateTime", "System.DateTime");
            m_typesList.Add("System.DateTimeOffset", "System.DateTimeOffset");
            m_typesList.Add("System.String", "string");
        }

        public static string GetClrTypeName(string sqlTypeFullName)
		{
			if(m_typesList == null)
			{
				InitDictionary();
			}

            // Matching is exact and case-sensitive, so "System.Data.SqlTypes.SqlInt32" gives "int"
            // while "System.Int32" gives null. A null name makes the dictionary lookup throw
            // ArgumentNullException.
            if (!m_typesList.ContainsKey(sqlTypeFullName))
                return null;
        
            return m_typesList[sqlTypeFullName];
        }
    }
}
