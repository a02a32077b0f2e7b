using System;

using SelsaRen.Common.Scripting;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlServer
{
    /// <summary>
    /// Foreign key column
    /// </summary>
    public sealed class ForeignKeyColumn : DatabaseSubObject
    {
        /// <summary>
        /// Foreign key column
        /// </summary>
        private readonly SqlReferenceColumn fkColumn;

        /// <summary>
        /// Referenced column
        /// </summary>
        private string referencedColumn;

        /// <summary>
        /// Creates a new instance of the ForeignKeyColumn
        /// </summary>
        /// <param name="column">Foreign key column</param>
        /// <param name="fk">Parent foreign key</param>
        internal ForeignKeyColumn(SqlReferenceColumn column, ForeignKey fk) : base(fk.Database, column.Name)
        {
            // The column's KeyNo gives its position in the key and is also used to find the
            // matching referenced column.
            fkColumn = column;
            Parent = fk;
        }

        /// <summary>
        /// ID of this foreign key column
        /// </summary>
        public int ID
        {
            get
            {
                // Returns the key position, not a database object id.
                return fkColumn.KeyNo;
            }
        }

        /// <summary>
        /// Parent foreign key
        /// </summary>
        public ForeignKey Parent { get; }

        /// <summary>
        /// Parent
        /// </summary>
        protected override RuledObjectBase ParentSqlObject
        {
            get
            {
                return Parent;
            }
        }

        /// <summary>
        /// Name of the referenced column
        /// </summary>
        public String ReferencedColumn
        {
            get
            {
                // Pairs each column with the referenced column of the same KeyNo, e.g. FK column
                // KeyNo 2 maps to the second referenced column.
                if (referencedColumn == null)
                {
                    foreach (SqlReferenceColumn rc in Parent.ScripterForeignKey.RefColumns)
                    {
                        if (rc.KeyNo == fkColumn.KeyNo)
                        {
                            referencedColumn = rc.Name;
                            break;
                        }
                    }
                }

                // Stays null if no referenced column has the same KeyNo; that result is not
                // cached, so the search repeats.
                return referencedColumn;
            }
        }

        /// <summary>
        /// Sql object type
        /// </summary>
        public override SqlObjectTypeScope SqlObjectType
        {
            get { return SqlObjectTypeScope.ForeignKeyColumn; }
        }
    }
}
