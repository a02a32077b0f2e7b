/*
 * Holds one result row as an object array sized to the owning row collection's column count.
 * Values are read or written by position or by column name, and names are looked up through the
 * owner's column collection. Reads unwrap SqlString values to plain strings, while writes store
 * values exactly as given.
 */
using System;
using System.Data.SqlTypes;
using System.Globalization;
namespace SelsaRen.Common.Scripting.Types
{
    /// <summary>
    /// Row from results of query
    /// </summary>
    /// <remarks>
    /// This object implemented without inheritance from DataRow for prevent problem with DataSets
    /// </remarks>
    public class SimpleDataRow
    {
        #region fields
        SimpleDataRowCollection owner;
        object[] items;
        #endregion

        #region constructors
        /// <summary>
        /// Private, so only Clone uses it, and Clone assigns owner and items itself.
        /// </summary>
        SimpleDataRow()
        { }

        internal SimpleDataRow(SimpleDataRowCollection owner)
        {
            this.owner = owner;
            // The length is fixed at the column count when the row is created, and each slot
            // starts as null.
            items = new object[owner.Columns.Count];
        }

        internal SimpleDataRow(SimpleDataRowCollection owner, object[] values)
        {
            this.owner = owner;
            items = new object[owner.Columns.Count];
            // CopyTo throws ArgumentException if values has more entries than there are columns; a
            // shorter array leaves the remaining slots null.
            values.CopyTo(items, 0);
        }
        #endregion

        #region properties
        /// <summary>
        /// Owner of row
        /// </summary>
        public SimpleDataRowCollection Owner
        {
            get { return owner; }
        }

        /// <summary>
        /// Values of row
        /// </summary>
        public object[] ItemArray
        {
            // This is the live array, not a copy, so writes through it change the row, and
            // SqlString values are not unwrapped here.
            get { return items; }
        }
        #endregion

        #region private methods
        int GetColumnIndexByName(string columnName)
        {
            return owner.Columns.GetColumnIndexByName(columnName);
        }

        /// <summary>
        /// Clone row (keeps the same owner)
        /// </summary>
        public SimpleDataRow Clone()
        {
            var result = new SimpleDataRow();
            result.owner = owner;
            // A new array is made so the clone's slots change independently, but the value objects
            // themselves are shared references.
            result.items = new object[items.Length];
            items.CopyTo(result.items, 0);
            return result;
        }

        object GetValue(int index)
        {
            var result = items[index];
            // SqlString.Value throws SqlNullValueException when the SqlString is null; other
            // values, DBNull included, come back as stored.
            if (result is SqlString)
                return ((SqlString)result).Value;
            return result;
        }
        #endregion

        #region item
        /// <summary>
        /// Value by column index
        /// </summary>
        public object this[int index]
        {
            get
            {
                return GetValue(index);
            }
            set
            {
                items[index] = value;
            }
        }

        /// <summary>
        /// Value by column name
        /// </summary>
        public object this[string columnName]
        {
            get
            {
                // The lookup uses the table's name-to-index dictionary, which is case-sensitive;
                // an unknown name gives -1 and leads to the exception below.
                int index = GetColumnIndexByName(columnName);
                if (index >= 0)
                {
                    return GetValue(index);
                }
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture,
                                                          "Can't find column {0}", columnName));
            }
            set
            {
                int index = GetColumnIndexByName(columnName);
                if (index >= 0)
                {
                    items[index] = value;
                    return;
                }
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture,
                                          "Can't find column {0}", columnName));
            }
        }
        #endregion
    }
}
