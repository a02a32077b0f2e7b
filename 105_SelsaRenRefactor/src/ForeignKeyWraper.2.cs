using SelsaRen.Common.Scripting;

namespace SelsaRen.Refactor
{
    /// <summary>
    /// Wrapper class for foreign keys in strings
    /// </summary>
    internal class ForeignKeyWraper
    {
        #region FIELDS AND PROPERTIES

        /// <summary>
        /// Column lists are held as plain strings, not collections, so any split or join format is
        /// up to the code that fills them.
        /// </summary>
        private string m_name;
        private string m_fKColumns;
        private string m_refColumns;

        /// <summary>
        /// The Name of the ForeignKey
        /// </summary>
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// The column names of the ForeignKey starter table
        /// </summary>
        public string FkColumns
        {
            get { return m_fKColumns; }
            set { m_fKColumns = value; }
        }

        /// <summary>
        /// The columns of the referenced FK table
        /// </summary>
        public string RefColumns
        {
            get { return m_refColumns; }
            set { m_refColumns = value; }
        }

        /// <summary>
        /// The SqlTable of the table that’s being referenced by the FK
        /// </summary>
        public SqlTable RefTable
        {
            // Not given by the constructor's caller as optional: it is set there, while
            // OrigForeignKey stays null until assigned.
            get { return m_refTable; }
            set { m_refTable = value; }
        }
        /// <summary>
        /// The orginal foreign key from server
        /// </summary>
        public SqlForeignKey OrigForeignKey
        {
            // Null for keys built in the editor rather than read from the server; callers must
            // check before use.
            get { return m_origForeignKey; }
            set { m_origForeignKey = value; }
        }
        private SqlTable m_refTable;
        private SqlForeignKey m_origForeignKey;
        #endregion //FIELDS AND PROPERTIES

        #region CONSTRUCTORS
        /// <summary>
        /// Public constructor for ForeignKeyWraper
        /// </summary>
        /// <param name="name">ForeignKey name</param>
        /// <param name="fkColumns">FK starter table columns</param>
        /// <param name="refTable">Referenced table</param>
        /// <param name="refColumns">Referenced table's columns</param>
        public ForeignKeyWraper(string name, string fkColumns, SqlTable refTable, string refColumns)
        {
            m_name = name;
            m_fKColumns = fkColumns;
            m_refTable = refTable;
            m_refColumns = refColumns;
        }
        #endregion //CONSTRUCTORS
    }
}
