using SelsaRen.Common.Scripting.Types;
namespace SelsaRen.Common.Scripting.Types
{
    /// <summary>
    /// Data in result of query
    /// </summary>
    public class SimpleDataColumn
    {
        #region fields
        /// <summary>
        /// Fixed at construction; a column of another type means a new column instance.
        /// </summary>
        readonly ColumnType columnType;
        
        string name = string.Empty;
        SimpleDataTable owner;
        #endregion

        #region constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="SimpleDataColumn"/> class.
        /// </summary>
        /// <param name="name">Name of the column.</param>
        /// <param name="columnType">Type of the column.</param>
        public SimpleDataColumn(string name, ColumnType columnType)
        {
            this.name = name;
            this.columnType = columnType;
        }
        #endregion

        #region properties
        /// <summary>
        /// Name of column
        /// </summary>
        public string Name
        {
            get { return name; }
            // Setting this directly does not update the index in the owning collection; renaming
            // through SimpleDataColumnCollection.RenameColumn keeps the lookup in step.
            set { name = value; }
        }

        /// <summary>
        /// Type of column
        /// </summary>
        public ColumnType Type
        {
            get { return columnType; }
        }

        /// <summary>
        /// Set by SimpleDataColumnCollection.Add; stays null for a column not yet added to a
        /// table's collection.
        /// </summary>
        internal SimpleDataTable Owner
        {
            get { return owner; }
            set { owner = value; }
        }
        #endregion

        #region overridings
        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Falls back to the type name when the column name is null.
            return name ?? base.ToString();
        }
        #endregion

        #region public methods
        /// <summary>
        /// Clone column (keeps the same owner)
        /// </summary>
        public SimpleDataColumn Clone()
        {
            // The copy shares the owner reference, but adding it to another collection's Add
            // overwrites the owner with that collection's table.
            return new SimpleDataColumn(name, columnType)
                       {
                           Owner = Owner,
                       };
        }
        #endregion
    }
}
