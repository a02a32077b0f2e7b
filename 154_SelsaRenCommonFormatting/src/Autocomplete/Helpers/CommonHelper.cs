using System;
using System.Globalization;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Refactoring.Structs.Names;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using ObjectName = SelsaRen.Common.Formatting.Autocomplete.Types.ObjectName;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers
{
    internal static class CommonHelper
    {
        #region Methods

        internal static bool AreEqualStrings(string value1, string value2, DbDescription dbDescription)
        {
            return AreEqualStrings(value1, value2, IsCaseInsensitiveDb(dbDescription));
        }

        /// <summary>
        /// Determines whether the specified strings are equal, if database is case insensitive - compares them character by character.
        /// </summary>
        /// <param name="value1">The value1.</param>
        /// <param name="value2">The value2.</param>
        /// <param name="ignoreCase">flag if string compare should be case insensitive</param>
        /// <returns>
        /// 	<c>true</c> if the specified strings are equal; otherwise, <c>false</c>.
        /// </returns>
        internal static bool AreEqualStrings(string value1, string value2, bool ignoreCase)
        {
            // Ordinal comparison, so culture rules never affect identifier matching.
            return ignoreCase ? string.Equals(value1, value2, StringComparison.OrdinalIgnoreCase) : string.Equals(value1, value2, StringComparison.Ordinal);
        }

        /// <summary>
        /// When nothing is found, or metadata is null, isCaseInsensitive is still set to true, so
        /// callers always get a defined value.
        /// </summary>
        internal static ObjectItem FindObject(ObjectName objectName, out bool isCaseInsensitive, MetadataHelper metadata)
        {
            if (metadata != null)
            {
                var objectItem = FindObject(objectName, SqlTypes.ObjectWithColumns, metadata);
                if (objectItem != null)
                {
                    isCaseInsensitive = IsCaseInsensitiveDb(metadata.Description);
                    return objectItem;
                }
            }

            isCaseInsensitive = true;
            return null;
        }

        /// <summary>
        /// Returns the default value for the specified data type.
        /// </summary>
        /// <param name="dataType">Type of the data.</param>
        internal static string GetDefaultValue(string dataType)
        {
            // Throws on a null dataType. Names are matched in upper case, so "nvarchar" and
            // "NVARCHAR" give the same result.
            switch (dataType.ToUpperInvariant())
            {
                case "TEXT":
                case "VARCHAR":
                case "CHAR": return "''";

                case "NTEXT":
                case "NVARCHAR":
                case "NCHAR":
                case "SYSNAME": return "N''";

                case "BIT":
                case "TINYINT":
                case "SMALLINT":
                case "INT":
                case "BIGINT":
                case "DECIMAL":
                case "NUMERIC":
                case "MONEY":
                case "SMALLMONEY": return "0";

                case "REAL":
                case "FLOAT": return "0.0";

                case "BINARY":
                case "VARBINARY":
                case "IMAGE": return "0x";

                case "DATETIME":
                    // Uses the local clock at call time, so the value differs from call to call.
                    // For example, "'2020-01-31 13:45:07'".
                    return string.Format(CultureInfo.InvariantCulture, "'{0}'", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));

                case "SMALLDATETIME":
                    // Seconds are left out, which matches the minute precision of this type.
                    return string.Format(CultureInfo.InvariantCulture, "'{0}'", DateTime.Now.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture));

                // Unlisted types, and types written with a size such as "varchar(10)", fall
                // through to NULL.
                default: return "NULL";
            }
        }

        /// <summary>
        /// Determines whether this instance has length.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        /// 	<c>true</c> if the specified value has length; otherwise, <c>false</c>.
        /// </returns>
        internal static bool HasLength(string value)
        {
            return value != null && value.Length > 0;
        }

        internal static bool IsCaseInsensitiveDb(DbDescription dbDescription)
        {
            return true;
        }

        internal static bool IsLocalVariable(string name)
        {
            // A single leading "@" marks a local variable; "@@" names are system functions and are
            // excluded. Throws on null.
            return name.StartsWith("@", StringComparison.Ordinal) && !name.StartsWith("@@", StringComparison.Ordinal);
        }

        private static ObjectItem FindObject(ObjectName objectName, SqlTypes types, MetadataHelper metadata)
        {
            var objects = metadata.FindObjects(objectName.ConvertToRefactoringObjectName(), types);
            if (objects.Count == 0)
                return null;
            // True when the caller gave no schema, even though the name reads the other way.
            bool schemaNotFound = string.IsNullOrEmpty(objectName.SchemaName);

            //if schema is found then return the object immediately
            // With a schema given and no schema-qualified match, the lookup gives up instead of
            // falling back.
            if (!schemaNotFound)
                return objects.Find(objectItem => AreEqualStrings(objectItem.Schema, objectName.SchemaName, metadata.Description));
            
            //look for sys schema
            foreach (var objectItem in objects)
            {
                // When no schema is given, sys is preferred over dbo.
                if (StringHelper.CaseInsensitiveEqualsString(objectItem.Schema, "sys"))
                    return objectItem;
            }

            foreach (var objectItem in objects)
            {
                if (StringHelper.CaseInsensitiveEqualsString(objectItem.Schema, "dbo"))
                    return objectItem;
            }
            return objects.Find(objectItem => !string.IsNullOrEmpty(objectItem.Schema));
        }

        #endregion
    }
}
