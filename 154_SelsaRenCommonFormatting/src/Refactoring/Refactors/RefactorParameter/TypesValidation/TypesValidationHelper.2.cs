/*
 * Resolves a parameter's declared data type against the server's user-defined types and the
 * built-in type names of each server version. It also decides whether a default value should be
 * wrapped in single quotes. User-defined types are searched in the scripting metadata by name, and
 * from 2005 on also by schema, falling back from an explicit schema to the default schema and then
 * dbo. Built-in names come from case-insensitive tables built on first use for each version, and
 * each newer version's check also consults the older tables. IsDataTypeExist classifies the
 * parameter's data type, and QuoteExpressionIfNeed combines the text-type list with
 * DataTypesChecks.
 */
namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorParameter.TypesValidation
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using Common.GrammarParser.Tokens;
    using Enums;
    using Helpers;
    using Scripting;

    internal static class TypesValidationHelper
    {
        /// <summary>
        /// Singleton comparer for binary searches in the text-type list; the private constructor
        /// leaves Instance as the only object.
        /// </summary>
        private class CaseInsensitiveComparer : IComparer<string>
        {
            public static CaseInsensitiveComparer Instance
            {
                get { return instance; }
            }

            private CaseInsensitiveComparer()
            {
            }

            public int Compare(string x, string y)
            {
                // The list is sorted with StringHelper.CaseInsensitiveStringComparer, and a binary
                // search gives correct results only if this comparer orders strings the same way.
                return StringHelper.CaseInsensitiveCompareString(x, y);
            }

            private static readonly CaseInsensitiveComparer instance = new CaseInsensitiveComparer();
        }

        private enum SystemType
        {
            /// <summary>
            /// Names with no dedicated member, such as smalldatetime, datetime2 and json, map to
            /// None.
            /// </summary>
            None,
            TinyInt,
            SmallInt,
            Int,
            BigInt,
            Bit,
            Decimal,
            Numeric,
            Money,
            SmallMoney,
            Float,
            Real,
            Char,
            VarChar,
            NChar,
            NVarChar,
            Text,
            Image,
            Binary,
            VarBinary,
            Timestamp,
            UniqueIdentifier,
            Cursor,
            Xml,
            HierarchyId,
            Geometry,
            Geography,
            SqlVariant,
            DateTime
        }
        /// <summary>
        /// These tables stay null until first use and are then built in place by the Initialize
        /// methods.
        /// </summary>
        private static List<string> s_textTypes;
        private static Dictionary<string, SystemType> s_types2000;
        private static Dictionary<string, SystemType> s_types2005;
        private static Dictionary<string, SystemType> s_types2008;
        private static Dictionary<string, SystemType> s_types2016;

        private const string IMAGE = "IMAGE";
        private const string NTEXT = "NTEXT";
        private const string TEXT = "TEXT";

        /// <summary>
        /// Builds the list on first access, so callers through this property never see null.
        /// </summary>
        private static List<string> TextTypes
        {
            get
            {
                if (s_textTypes == null)
                {
                    InitializeTextTypes();
                }
                return s_textTypes;
            }
        }
        /// <summary>
        /// Each version property holds only the names added in that version; the IsSystemType
        /// methods combine them.
        /// </summary>
        private static Dictionary<string, TypesValidationHelper.SystemType> Types2000
        {
            get
            {
                if (s_types2000 == null)
                {
                    InitializeTypes2000();
                }
                return s_types2000;
            }
        }
        private static Dictionary<string, TypesValidationHelper.SystemType> Types2005
        {
            get
            {
                if (s_types2005 == null)
                {
                    InitializeTypes2005();
                }
                return s_types2005;
            }
        }
        private static Dictionary<string, TypesValidationHelper.SystemType> Types2008
        {
            get
            {
                if (s_types2008 == null)
                {
                    InitializeTypes2008();
                }
                return s_types2008;
            }
        }
        private static Dictionary<string, TypesValidationHelper.SystemType> Types2016
        {
            get
            {
                if (s_types2016 == null)
                {
                    InitializeTypes2016();
                }
                return s_types2016;
            }
        }

        /// <summary>
        /// Returns true when the type is found as a user-defined type or as a built-in type, and
        /// always sets parameter.DataType on the way. For example, a user type whose native type is
        /// "text" gives Text and returns true. An unknown name leaves type empty, gives Other and
        /// returns false.
        /// </summary>
        public static bool IsDataTypeExist(Types.SqlDataType dataType, MetadataHelper metadataHelper, Common.Refactoring.Types.Parameter parameter)
        {
            SqlDataType userDataType = FindUserDataType(dataType, metadataHelper);
            bool systemTypeExist = IsSystemType(dataType, metadataHelper);
            string type = string.Empty;
            bool isTableType = false;
            if (userDataType != null)
            {
                // Verifies user defined data type is a table type (should be applied only for Sql2008Type)
                Sql2008Type dataType2008 = userDataType as Sql2008Type;
                if (dataType2008 != null && dataType2008.IsTableType)
                {
                    parameter.DataType = Common.Refactoring.Types.Parameter.ParameterDataType.TableType;
                    isTableType = true;
                }

                // A missing native type becomes an empty string, which falls to Other in the
                // switch below.
                type = (userDataType.NativeType ?? string.Empty).ToUpperInvariant();
            }

            // When a name is both a user type and a built-in type, the built-in name decides the
            // classification because it is assigned last.
            if (systemTypeExist)
            {
                type = dataType.Name.ToUpperInvariant();
            }

            // Table types skip the switch so that TableType is not overwritten with Other.
            if (!isTableType)
            {
                switch (type)
                {
                    case IMAGE:
                        parameter.DataType = Common.Refactoring.Types.Parameter.ParameterDataType.Image;
                        break;
                    case TEXT:
                        parameter.DataType = Common.Refactoring.Types.Parameter.ParameterDataType.Text;
                        break;
                    case NTEXT:
                        parameter.DataType = Common.Refactoring.Types.Parameter.ParameterDataType.NText;
                        break;
                    default:
                        parameter.DataType = Common.Refactoring.Types.Parameter.ParameterDataType.Other;
                        break;
                }
            }

            return userDataType != null
                || systemTypeExist;
        }

        /// <summary>
        /// Checks the token text against every version's table regardless of the connected server,
        /// so any name known to any version counts. Unlike the lazy properties, it also rebuilds a
        /// table that HasNullKeys flags.
        /// </summary>
        public static bool IsTypeName(Token token)
        {
            if (s_types2000 == null
                || HasNullKeys(s_types2000))
            {
                InitializeTypes2000();
            }
            if (s_types2000.ContainsKey(token.Text))
            {
                return true;
            }

            if (s_types2005 == null
                || HasNullKeys(s_types2005))
            {
                InitializeTypes2005();
            }
            if (s_types2005.ContainsKey(token.Text))
            {
                return true;
            }

            if (s_types2008 == null
                || HasNullKeys(s_types2008))
            {
                InitializeTypes2008();
            }
            if (s_types2008.ContainsKey(token.Text))
            {
                return true;
            }

            if (s_types2016 == null
                || HasNullKeys(s_types2016))
            {
                InitializeTypes2016();
            }
            if (s_types2016.ContainsKey(token.Text))
            {
                return true;
            }

            if (s_textTypes == null)
            {
                InitializeTextTypes();
            }
            // BinarySearch returns a non-negative index on a match and a negative complement
            // otherwise, so greater than -1 means found.
            return s_textTypes.BinarySearch(token.Text, CaseInsensitiveComparer.Instance) > -1;
        }

        /// <summary>
        /// Returns the value wrapped in single quotes, or null when the type is not a text type, is
        /// a CLR type, or the value fails the check. For varchar, "1.5" passes the number branch
        /// and becomes '1.5'. For ntext, the same value is accepted only if StringHelper treats it
        /// as an identifier.
        /// </summary>
        public static string QuoteExpressionIfNeed(Types.SqlDataType dataType, string value, MetadataHelper metadataHelper)
        {
            string type = dataType.Name;
            SqlDataType userDataType = FindUserDataType(dataType, metadataHelper);
            if (userDataType != null)
            {
                // CLR types are rejected before the text-type test, even when their native type
                // name is a text type.
                if (IsClrType(userDataType))
                {
                    //We could not do it for CLR
                    return null;
                }

                // For a user type, the base native type decides, so an alias of nvarchar is
                // treated like nvarchar.
                type = userDataType.NativeType;
            }

            if (!IsTextType(type))
            {
                return null;
            }

            // These three names use the stricter text check, which has no number branch.
            bool textType = StringHelper.CaseInsensitiveEqualsString(type, "text")
                            || StringHelper.CaseInsensitiveEqualsString(type, "ntext")
                            || StringHelper.CaseInsensitiveEqualsString(type, "national text");
            bool validString = textType ? DataTypesChecks.CheckTextType(value)
                                        : DataTypesChecks.CheckCharType(value);

            // The inner text is inserted unchanged, with no escaping of quotes it may contain.
            return validString ? string.Format(CultureInfo.InvariantCulture, "'{0}'", value)
                               : null;
        }

        internal static bool IsSystemType(Types.SqlDataType dataType, MetadataHelper metadataHelper)
        {
            // A schema other than none, or sys from 2005 on, means the name cannot be a built-in
            // type.
            if (!IsValidSystemTypeSchema(dataType, metadataHelper))
            {
                return false;
            }

            // 2012 and 2014 use the 2008 tables and 2017 uses the 2016 tables; any version not
            // listed returns false.
            switch (metadataHelper.ServerVersion)
            {
                case ServerVersion.Sql2000:
                    return IsSystemType2000(dataType.Name);
                case ServerVersion.Sql2005:
                    return IsSystemType2005(dataType.Name);
                case ServerVersion.Sql2008:
                case ServerVersion.Sql2012:
                case ServerVersion.Sql2014:
                    return IsSystemType2008(dataType.Name);
                case ServerVersion.Sql2016:
                case ServerVersion.Sql2017:
                    return IsSystemType2016(dataType.Name);
            }
            return false;
        }

        /// <summary>
        /// On 2000 the match is by name only. Later versions search an explicit schema alone, or
        /// else the default schema and then dbo. For example, a type named Phone with no schema and
        /// default schema "sales" is looked up as sales.Phone, then as dbo.Phone.
        /// </summary>
        private static SqlDataType FindUserDataType(Types.SqlDataType dataType, MetadataHelper metadataHelper)
        {
            if (metadataHelper.ServerVersion == ServerVersion.Sql2000)
            {
                return FindUserDataType2000(metadataHelper, dataType.Name);
            }

            if (!string.IsNullOrEmpty(dataType.SchemaName))
            {
                return FindUserDataType2005(metadataHelper, dataType.Name, dataType.SchemaName);
            }

            SqlDataType result = null;
            if (!string.IsNullOrEmpty(dataType.DefaultSchemaName))
            {
                result = FindUserDataType2005(metadataHelper, dataType.Name, dataType.DefaultSchemaName);
            }

            // The dbo retry is skipped when the default schema is already dbo, since that search
            // has just run.
            if (result == null
                && !metadataHelper.EqualsString(dataType.DefaultSchemaName, "dbo"))
            {
                result = FindUserDataType2005(metadataHelper, dataType.Name, "dbo");
            }
            return result;
        }

        private static SqlDataType FindUserDataType2000(MetadataHelper metadataHelper, string name)
        {
            // The first type whose name matches wins; later duplicates are never seen.
            foreach (SqlDataType dataType in metadataHelper.Scripting.DataTypes)
            {
                if (metadataHelper.EqualsString(dataType.Name, name))
                {
                    return dataType;
                }
            }
            return null;
        }

        private static SqlDataType FindUserDataType2005(MetadataHelper metadataHelper, string name, string schema)
        {
            // The foreach casts every entry to Sql2005Type, so on these versions every entry of
            // DataTypes must be of that type or the loop throws InvalidCastException.
            foreach (Sql2005Type dataType in metadataHelper.Scripting.DataTypes)
            {
                if (metadataHelper.EqualsString(dataType.Name, name)
                    && metadataHelper.EqualsString(dataType.SchemaName, schema))
                {
                    return dataType;
                }
            }
            return null;
        }

        /// <summary>
        /// Entries may be added in any order because the list is sorted at the end; the binary
        /// searches depend on that sort.
        /// </summary>
        private static void InitializeTextTypes()
        {
            s_textTypes = new List<string>();
            s_textTypes.Add("varchar");
            s_textTypes.Add("char");
            s_textTypes.Add("text");
            s_textTypes.Add("ntext");
            s_textTypes.Add("nvarchar");
            s_textTypes.Add("nchar");
            s_textTypes.Add("char varying");
            s_textTypes.Add("character");
            s_textTypes.Add("character varying");
            s_textTypes.Add("national character");
            s_textTypes.Add("national char");
            s_textTypes.Add("national character varying");
            s_textTypes.Add("national char varying");
            s_textTypes.Add("ncharacter varying");
            s_textTypes.Add("national text");
            s_textTypes.Add("sysname");
            s_textTypes.Sort(StringHelper.CaseInsensitiveStringComparer);
        }

        private static void InitializeTypes2000()
        {
            // OrdinalIgnoreCase lets "VARCHAR" match "varchar"; synonyms share a member, so
            // "integer" maps to Int and "rowversion" to Timestamp.
            s_types2000 = new Dictionary<string, TypesValidationHelper.SystemType>(StringComparer.OrdinalIgnoreCase);
            s_types2000.Add("bigint", TypesValidationHelper.SystemType.BigInt);
            s_types2000.Add("int", TypesValidationHelper.SystemType.Int);
            s_types2000.Add("tinyint", TypesValidationHelper.SystemType.TinyInt);
            s_types2000.Add("smallint", TypesValidationHelper.SystemType.SmallInt);
            s_types2000.Add("bit", TypesValidationHelper.SystemType.Bit);
            s_types2000.Add("decimal", TypesValidationHelper.SystemType.Decimal);
            s_types2000.Add("numeric", TypesValidationHelper.SystemType.Numeric);
            s_types2000.Add("smallmoney", TypesValidationHelper.SystemType.SmallMoney);
            s_types2000.Add("money", TypesValidationHelper.SystemType.Money);
            s_types2000.Add("float", TypesValidationHelper.SystemType.Float);
            s_types2000.Add("real", TypesValidationHelper.SystemType.Real);
            s_types2000.Add("datetime", TypesValidationHelper.SystemType.DateTime);
            s_types2000.Add("smalldatetime", TypesValidationHelper.SystemType.None);
            s_types2000.Add("varchar", TypesValidationHelper.SystemType.VarChar);
            s_types2000.Add("char", TypesValidationHelper.SystemType.Char);
            s_types2000.Add("text", TypesValidationHelper.SystemType.Text);
            s_types2000.Add("ntext", TypesValidationHelper.SystemType.Text);
            s_types2000.Add("nvarchar", TypesValidationHelper.SystemType.NVarChar);
            s_types2000.Add("nchar", TypesValidationHelper.SystemType.NChar);
            s_types2000.Add("image", TypesValidationHelper.SystemType.Image);
            s_types2000.Add("binary", TypesValidationHelper.SystemType.Binary);
            s_types2000.Add("varbinary", TypesValidationHelper.SystemType.VarBinary);
            s_types2000.Add("cursor", TypesValidationHelper.SystemType.Cursor);
            s_types2000.Add("sql_variant", TypesValidationHelper.SystemType.SqlVariant);
            s_types2000.Add("timestamp", TypesValidationHelper.SystemType.Timestamp);
            s_types2000.Add("uniqueidentifier", TypesValidationHelper.SystemType.UniqueIdentifier);
            s_types2000.Add("binary varying", TypesValidationHelper.SystemType.VarBinary);
            s_types2000.Add("char varying", TypesValidationHelper.SystemType.VarChar);
            s_types2000.Add("character", TypesValidationHelper.SystemType.Char);
            s_types2000.Add("character varying", TypesValidationHelper.SystemType.VarChar);
            s_types2000.Add("dec", TypesValidationHelper.SystemType.Decimal);
            s_types2000.Add("double precision", TypesValidationHelper.SystemType.Float);
            s_types2000.Add("integer", TypesValidationHelper.SystemType.Int);
            s_types2000.Add("national character", TypesValidationHelper.SystemType.NChar);
            s_types2000.Add("national char", TypesValidationHelper.SystemType.NChar);
            s_types2000.Add("national character varying", TypesValidationHelper.SystemType.NVarChar);
            s_types2000.Add("national char varying", TypesValidationHelper.SystemType.NVarChar);
            s_types2000.Add("ncharacter varying", TypesValidationHelper.SystemType.NVarChar);
            s_types2000.Add("national text", TypesValidationHelper.SystemType.Text);
            s_types2000.Add("rowversion", TypesValidationHelper.SystemType.Timestamp);
            // sysname is registered as NVarChar.
            s_types2000.Add("sysname", TypesValidationHelper.SystemType.NVarChar);
        }

        private static void InitializeTypes2005()
        {
            // Holds only the type added in 2005; IsSystemType2005 consults the 2000 table first.
            s_types2005 = new Dictionary<string, TypesValidationHelper.SystemType>(StringComparer.OrdinalIgnoreCase);
            s_types2005.Add("xml", TypesValidationHelper.SystemType.Xml);
        }

        private static void InitializeTypes2008()
        {
            // Types added in 2008; the date and time names map to None.
            s_types2008 = new Dictionary<string, TypesValidationHelper.SystemType>(StringComparer.OrdinalIgnoreCase);
            s_types2008.Add("datetime2", TypesValidationHelper.SystemType.None);
            s_types2008.Add("datetimeoffset", TypesValidationHelper.SystemType.None);
            s_types2008.Add("date", TypesValidationHelper.SystemType.None);
            s_types2008.Add("time", TypesValidationHelper.SystemType.None);
            s_types2008.Add("hierarchyid", TypesValidationHelper.SystemType.HierarchyId);
            s_types2008.Add("geometry", TypesValidationHelper.SystemType.Geometry);
            s_types2008.Add("geography", TypesValidationHelper.SystemType.Geography);
        }

        private static void InitializeTypes2016()
        {
            // Only the name added in 2016.
            s_types2016 = new Dictionary<string, TypesValidationHelper.SystemType>(StringComparer.OrdinalIgnoreCase);
            s_types2016.Add("json", TypesValidationHelper.SystemType.None);
        }

        private static bool IsClrType(SqlDataType type)
        {
            // A type counts as CLR only when it is a Sql2005Type flagged as an assembly type;
            // 2000-style types never are.
            Sql2005Type sql2005Type = type as Sql2005Type;
            return sql2005Type != null
                   && sql2005Type.IsAssemblyType;
        }

        private static bool IsSystemType2000(string typeName)
        {
            return Types2000.ContainsKey(typeName);
        }

        private static bool IsSystemType2005(string typeName)
        {
            // The chain is cumulative: "xml" is rejected on 2000 and accepted on 2005 and every
            // later version.
            return IsSystemType2000(typeName)
                   || Types2005.ContainsKey(typeName);
        }

        private static bool IsSystemType2008(string typeName)
        {
            return IsSystemType2005(typeName)
                   || Types2008.ContainsKey(typeName);
        }

        private static bool IsSystemType2016(string typeName)
        {
            // The 2016 check consults all four version tables.
            return IsSystemType2008(typeName)
                || Types2016.ContainsKey(typeName);
        }

        private static bool IsTextType(string typeName)
        {
            // The list was sorted with this same comparer, which a correct binary search needs.
            return TextTypes.BinarySearch(typeName, StringHelper.CaseInsensitiveStringComparer) >= 0;
        }

        /// <summary>
        /// On 2000 only an unqualified name is allowed; later versions also accept sys, so sys.int
        /// is a system type on 2005 but not on 2000.
        /// </summary>
        private static bool IsValidSystemTypeSchema(Types.SqlDataType dataType, MetadataHelper metadataHelper)
        {
            if (metadataHelper.ServerVersion == ServerVersion.Sql2000)
            {
                return string.IsNullOrEmpty(dataType.SchemaName);
            }

            return string.IsNullOrEmpty(dataType.SchemaName)
                   || metadataHelper.EqualsString(dataType.SchemaName, "sys");
        }

        /// <summary>
        /// Reports true for an empty or null key, and for any exception thrown while enumerating
        /// the keys; IsTypeName rebuilds the table in either case.
        /// </summary>
        private static bool HasNullKeys(Dictionary<string, SystemType> typesDict)
        {
            try
            {
                foreach (string key in typesDict.Keys)
                {
                    if (string.IsNullOrEmpty(key))
                    {
                        return true;
                    }
                }
            }
            catch
            {
                return true;
            }
            return false;
        }
    }
}
