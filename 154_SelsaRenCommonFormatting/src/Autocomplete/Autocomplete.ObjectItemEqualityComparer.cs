/*
 * Decides whether two autocomplete object items name the same database object. Equals picks the
 * case-sensitive or case-insensitive path by IsCaseInsensitive. Both paths require the items' type
 * flags to share at least one bit. They then accept the schemas when either is null or empty or
 * when SchemaEquals matches them, and finally compare the names. SchemaEquals adds a one-way
 * exception for procedures, so a sys schema on the first item can match the default schema on the
 * second.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Enums;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Refactoring.Enums;

namespace SelsaRen.Common.Formatting.Autocomplete
{
    /// <summary>
    /// Autocomplete class defines the functionality of the autocomplete window
    /// </summary>
    public sealed partial class Autocomplete : IDisposable
    {
        #region Nested types

        /// <summary>
        /// Compares object items by type, schema and name
        /// </summary>
        private class ObjectItemEqualityComparer : IEqualityComparer<ObjectItem>
        {
            /// <summary>
            /// Chooses the path in Equals. It is false unless set, which makes both schema and name
            /// comparisons case-sensitive.
            /// </summary>
            private bool IsCaseInsensitive { get; set; }

            public bool Equals(ObjectItem x, ObjectItem y)
            {
                if (!IsCaseInsensitive)
                {
                    return InternalEqualsCaseSensitive(x, y);
                }

                return InternalEqualsCaseInsensitive(x, y);
            }

            /// <summary>
            /// Delegates to the item's own hash code; a null item raises ArgumentNullException
            /// instead of being hashed.
            /// </summary>
            public int GetHashCode(ObjectItem obj)
            {
                if (obj == null)
                {
                    throw new ArgumentNullException("obj");
                }

                return obj.GetHashCode();
            }

            private static bool InternalEqualsCaseInsensitive(ObjectItem objectItem1, ObjectItem objectItem2)
            {
                // The type flags are widened to long and ANDed, so the types match when the items
                // have any flag in common. Flags with no common bit return false without looking
                // at schema or name.
                if (((long)objectItem1.ObjectType & (long)objectItem2.ObjectType) > 0L)
                {
                    // A null or empty schema on either side counts as a match, so an unqualified
                    // name can equal a qualified one.
                    if (string.IsNullOrEmpty(objectItem1.Schema) || string.IsNullOrEmpty(objectItem2.Schema) || SchemaEquals(objectItem1, objectItem2, false))
                    {
                        return StringHelper.CaseInsensitiveEqualsString(objectItem1.Name, objectItem2.Name);
                    }
                }

                return false;
            }

            private static bool InternalEqualsCaseSensitive(ObjectItem objectItem1, ObjectItem objectItem2)
            {
                if (((long)objectItem1.ObjectType & (long)objectItem2.ObjectType) > 0L)
                {
                    if (string.IsNullOrEmpty(objectItem1.Schema) || string.IsNullOrEmpty(objectItem2.Schema) || SchemaEquals(objectItem1, objectItem2, true))
                    {
                        // String == is an ordinal comparison, so 'Orders' and 'orders' differ on
                        // this path.
                        return objectItem1.Name == objectItem2.Name;
                    }
                }

                return false;
            }

            private static bool SchemaEquals(ObjectItem objectItem1, ObjectItem objectItem2, bool caseSensitive)
            {
                bool schemaEquals = caseSensitive
                    ? objectItem1.Schema == objectItem2.Schema
                    : StringHelper.CaseInsensitiveEqualsString(objectItem1.Schema, objectItem2.Schema);

                if (!schemaEquals)
                {
                    //system procedures may be referenced through the default schema
                    if ((objectItem1.ObjectType & SqlTypes.Procedure) != 0 || (objectItem2.ObjectType & SqlTypes.Procedure) != 0)
                    {
                        if (!caseSensitive)
                        {
                            // The exception is not symmetric: it passes only when the first item
                            // is in sys and the second in dbo, so swapping the arguments gives
                            // false. Upper-casing lets 'Sys' against 'dbo' match as well.
                            return objectItem1.Schema.ToUpperInvariant() == "SYS" && objectItem2.Schema.ToUpperInvariant() == "DBO";
                        }

                        // The case-sensitive path needs exactly lowercase 'sys' on the first item
                        // and DEFAULT_SCHEMA on the second.
                        return objectItem1.Schema == "sys" && objectItem2.Schema == DEFAULT_SCHEMA;
                    }
                }

                return schemaEquals;
            }
        }

        #endregion // Nested types
    }
}
