/*
 * Shared autocomplete helpers: string comparison under a database's case rule, choosing one
 * metadata object for a possibly schema-less name, spotting local variables, and producing a
 * literal default value for a SQL data type. IsCaseInsensitiveDb answers true for every
 * description without reading it, so the AreEqualStrings overload taking a DbDescription and
 * FindObject's isCaseInsensitive output both come out case-insensitive.
 */
using System;
using System.Globalization;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers
{
    internal static class CommonHelper
    {
        internal static bool IsCaseInsensitiveDb(DbDescription dbDescription)
        {
            return true;
        }

        internal static bool AreEqualStrings(string value1, string value2, DbDescription dbDescription)
        {
            return AreEqualStrings(value1, value2, IsCaseInsensitiveDb(dbDescription));
        }

        internal static bool AreEqualStrings(string value1, string value2, bool ignoreCase)
        {
            return string.Equals(value1, value2, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
        }

        /// <summary>
        /// Looks only among SqlTypes.ObjectWithColumns; when metadata is null or nothing matches,
        /// the out flag is set to true and null is returned, so the flag alone doesn't show whether
        /// anything was found.
        /// </summary>
        internal static ObjectItem FindObject(ObjectName objectName, out bool isCaseInsensitive, MetadataHelper metadata)
        {
            if (metadata != null)
            {
                ObjectItem objectItem = FindObject(objectName, SqlTypes.ObjectWithColumns, metadata);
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
        /// Picks one match from the metadata lookup. When a schema is given, the first match with a
        /// non-empty schema wins; otherwise sys, then dbo, then the first match is used.
        /// </summary>
        private static ObjectItem FindObject(ObjectName objectName, SqlTypes types, MetadataHelper metadata)
        {
            // MetadataHelper does the actual lookup on the converted refactoring name; the loops
            // below only choose among its results.
            var list = metadata.FindObjects(objectName.ConvertToRefactoringObjectName(),types );
            if (list.Count == 0)
            {
                return null;
            }

            bool searchedObjectNameContainsSchema = string.IsNullOrEmpty(objectName.SchemaName) == false;

            foreach (var currentObjectItem in list)
            {
                if (searchedObjectNameContainsSchema && string.IsNullOrEmpty(currentObjectItem.Schema) == false)
                {
                    return currentObjectItem;
                }
            }

            // A schema-qualified search whose matches all have an empty schema returns null rather
            // than taking list[0].
            if (searchedObjectNameContainsSchema)
            {
                return null;
            }

            // With no schema given, sys is tried before dbo, then the first match is used.
            foreach (var currentObjectItem in list)
            {
                if (StringHelper.CaseInsensitiveEqualsString(currentObjectItem.Schema, "sys"))
                {
                    return currentObjectItem;
                }
            }
            foreach (var currentObjectItem in list)
            {
                if (StringHelper.CaseInsensitiveEqualsString(currentObjectItem.Schema, "dbo"))
                {
                    return currentObjectItem;
                }
            }
            return list[0];
        }

        internal static bool HasLength(string value)
        {
            return value != null && value.Length > 0;
        }

        internal static bool IsLocalVariable(string name)
        {
            return name.StartsWith("@", StringComparison.Ordinal) && !name.StartsWith("@@", StringComparison.Ordinal);
        }

        /// <summary>
        /// Returns a T-SQL literal to use as a placeholder value for the type, matched
        /// case-insensitively through ToUpperInvariant. A type not listed, such as
        /// UNIQUEIDENTIFIER, gives NULL, and so does a name carrying a length, since 'varchar(10)'
        /// matches no case.
        /// </summary>
        internal static string GetDefaultValue(string dataType)
        {
            switch (dataType.ToUpperInvariant())
            {
                case("TEXT"):
                case("VARCHAR"):
                case("CHAR"):
                    {
                        return "''";
                    }
                case("NTEXT"):
                case("NVARCHAR"):
                case("NCHAR"):
                case("SYSNAME"):
                    {
                        return "N''";
                    }
                case("BIT"):
                case("TINYINT"):
                case("SMALLINT"):
                case("INT"):
                case("BIGINT"):
                case("DECIMAL"):
                case("NUMERIC"):
                case("MONEY"):
                case("SMALLMONEY"):
                    {
                        return "0";
                    }
                case("REAL"):
                case("FLOAT"):
                    {
                        return "0.0";
                    }
                case("BINARY"):
                case("VARBINARY"):
                case("IMAGE"):
                    {
                        return "0x";
                    }
                case("DATETIME"):
                    {
                        // Date types get the current local time as a quoted literal, with seconds
                        // for DATETIME and to the minute for SMALLDATETIME; the invariant culture
                        // keeps the separators fixed whatever the machine settings.
                        return string.Format(CultureInfo.InvariantCulture, "'{0}'", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
                    }
                case("SMALLDATETIME"):
                    {
                        return string.Format(CultureInfo.InvariantCulture, "'{0}'", DateTime.Now.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture));
                    }
                default:
                    {
                        return "NULL";
                    }
            }
        }
    }
}
