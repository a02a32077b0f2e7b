using System.Linq;
using SelsaRen.Common.Scripting;
using Sql2005Column = SelsaRen.Common.Scripting.Sql2005Column;

namespace SelsaRen.Enforce.SqlServer
{
    /// <summary>
    /// Represents a collection of columns
    /// </summary>
    public sealed class ColumnCollection:SqlObjectsBase<Column>
    {
        Column current;

        /// <summary>
        /// Initializes a new instance of the <see cref="ColumnCollection"/> class.
        /// </summary>
        /// <param name="t">A TableOrView object</param>
        internal ColumnCollection(TableViewBase t):this(t,false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ColumnCollection"/> class.
        /// </summary>
        /// <param name="t">Table or View object</param>
        /// <param name="populate">If true ColumnCollection will be populated</param>
        internal ColumnCollection(TableViewBase t, bool populate)
        {
            // Parent must be set first because each Column below is built with it.
            Parent = t;

            // When populate is false, the collection starts empty.
            if (populate)
            {
                //create columns from tables or views
                if (t is Table)
                {
                    foreach (Sql2005Column c in ((Table)t).ScripterTable.Columns)
                    {
                        Column col = new Column(c, Parent, t.Parent);
                        this.Add(col);
                    }
                }
                else
                {
                    // Anything that is not a Table is cast to View, so t must be a Table or View
                    // or this cast throws.
                    foreach (Sql2005Column c in ((View)t).ScripterView.Columns)
                    {
                        Column col = new Column(c, Parent, t.Parent);
                        this.Add(col);
                    }
                }
            }

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ColumnCollection"/> class given some
        /// scripter columns and a parent object
        /// </summary>
        /// <param name="columns">ScripterColumn's collection</param>
        /// <param name="p">The parent of this collection</param>
        internal ColumnCollection(ColumnsCollection columns, SqlMetaData.RuledObjectBase p, Database db)
        {
            Parent = p;

            // An empty column list gives an empty collection.
            foreach (Sql2005Column c in columns)
            {
                Column col = new Column(c, Parent, db);
                this.Add(col);
            }
        }

        /// <summary>
        /// Creates a column collection based of a TableOrView with some extra meta's
        /// </summary>
        internal ColumnCollection(TableViewBase aTableOrView, IndexedColumnCollection smoColumns)
        {
            Parent = aTableOrView;

            foreach (IndexedColumn c in smoColumns)
            {
                foreach (Column col in aTableOrView.Columns)
                {
                    // Index columns are matched to table columns by their string forms, so the
                    // result follows index order and holds the table's own Column instances rather
                    // than copies.
                    if (c.ToString() == col.ToString())
                        Add(col);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the active column.
        /// </summary>
        /// <value>The active column.</value>
        public Column ActiveColumn
        {
            get { return current; }
            set
            {
                // The value is not checked, so it may be null or a column outside this collection.
                this.current = value;
            }
        }

        /// <summary>
        /// Gets the parent object of this columns collection
        /// </summary>
        public SqlMetaData.RuledObjectBase Parent{
            // Get-only, so it can be set only in the constructors.
            get;
        }           
    }
}
