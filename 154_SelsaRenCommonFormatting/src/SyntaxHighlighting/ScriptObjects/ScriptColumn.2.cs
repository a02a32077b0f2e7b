/*
 * Holds the name, type and identity, primary-key and rowguidcol flags of one column or parameter.
 * CreateObjectAction and AlterObjectAction keep these in lists until their ExecuteAction copies
 * the values onto a ScriptObject.
 */
namespace SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects
{
    /// <summary>
    /// Column presentation in <see cref="ScriptAction" />
    /// </summary>
    internal class ScriptColumn
    {
        string m_name;
        string m_columnType;
        bool m_isIdentity;
        bool m_isPrimaryKey;
        bool m_isRowGuidCol;

        internal ScriptColumn()
        {
        }

        /// <summary>
        /// Leaves ColumnType null and all three flags false.
        /// </summary>
        internal ScriptColumn(string name)
        {
            m_name = name;
        }

        internal string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        internal bool IsIdentity
        {
            get { return m_isIdentity; }
            set { m_isIdentity = value; }
        }

        internal bool IsPrimaryKey
        {
            get { return m_isPrimaryKey; }
            set { m_isPrimaryKey = value; }
        }

        internal bool IsRowGuidCol
        {
            get { return m_isRowGuidCol; }
            set { m_isRowGuidCol = value; }
        }
        internal string ColumnType
        {
            get { return m_columnType; }
            set { m_columnType = value; }
        }
    }
}
