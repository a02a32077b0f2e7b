/*
 * Holds one foreign key's settings as plain data: its name, its column text, the table and column
 * text it refers to, and the SqlForeignKey it may come from.
 */
using SelsaRen.Common.Scripting;

namespace SelsaRen.Refactor
{
    class ForeignKeyWraper
    {
        private string m_name;
        private string m_fKColumns;
        private SqlTable m_refTable;
        private string m_refColumns;
        /// <summary>
        /// This is null unless set through OrigForeignKey, since the constructor leaves it
        /// unassigned.
        /// </summary>
        private SqlForeignKey m_origForeignKey;

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }
        public string FkColumns
        {
            get { return m_fKColumns; }
            set { m_fKColumns = value; }
        }
        public SqlTable RefTable
        {
            get { return m_refTable; }
            set { m_refTable = value; }
        }
        public string RefColumns
        {
            get { return m_refColumns; }
            set { m_refColumns = value; }
        }
        public SqlForeignKey OrigForeignKey
        {
            get { return m_origForeignKey; }
            set { m_origForeignKey = value; }
        }
        /// <summary>
        /// Stores the arguments as given, with no null or format checks.
        /// </summary>
        public ForeignKeyWraper(string name, string fkColumns,SqlTable refTable, string refColumns)
        {
            m_name = name;
            m_fKColumns = fkColumns;
            m_refTable = refTable;
            m_refColumns = refColumns;
        }
    }
}
