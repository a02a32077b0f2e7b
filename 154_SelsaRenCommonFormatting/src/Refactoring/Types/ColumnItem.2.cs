using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Refactoring.Types
{
    /// <summary>
    /// Represents column item
    /// </summary>
    public class ColumnItem
    {
        private const int CLR_TYPE_ID = 240;
        private readonly SqlColumn m_sqlColumn;
        private readonly string m_columnType;
        private readonly Scripting.Scripting m_scripting;

        /// <summary>
        /// Initializes a new instance of the <see cref="ColumnItem"/> class.
        /// </summary>
        /// <param name="sqlColumn">Column.</param>
        /// <param name="scripting">Scripting.</param>
        public ColumnItem(SqlColumn sqlColumn, Scripting.Scripting scripting)
        {
            // A null column is stored as given, and ColumnType stays null. The Name and flag
            // getters then throw.
            m_sqlColumn = sqlColumn;
            m_scripting = scripting;

            if (sqlColumn == null)
            {
                return;
            }

            // For a CLR type, the native name is used as is, with no precision or scale.
            if (sqlColumn.NativeTypeId == CLR_TYPE_ID)
            {
                m_columnType = sqlColumn.NativeTypeName;
            }
            else
            {
                string userTypeName;

                if (sqlColumn.HasUserType)
                {
                    var objectName = new ObjectName(sqlColumn.UserTypeName);

                    // The name is unquoted first and then marked for quoting, so an already quoted
                    // user type is not quoted twice.
                    objectName.Unqoute();
                    objectName.SetNeedQuote();

                    userTypeName = objectName.GetText();
                }
                else
                {
                    userTypeName = sqlColumn.NativeTypeName;
                }

                // The user type name, if present, replaces the native name. The column's precision
                // and scale are still passed.
                m_columnType = sqlColumn.Formater.BuildTypeStatement(userTypeName, sqlColumn.Precision, sqlColumn.Scale, false);
            }
        }

        /// <summary>
        /// Gets the name of the column.
        /// </summary>
        /// <value>The name.</value>
        public virtual string Name
        {
            get { return m_sqlColumn.Name; }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="ColumnItem" /> is a row guid column.
        /// </summary>
        /// <value><c>true</c> if row guid column; otherwise, <c>false</c>.</value>
        public virtual bool IsRowGuidCol
        {
            get { return m_sqlColumn.IsRowGuidCol; }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="ColumnItem" /> is primary key column.
        /// </summary>
        /// <value><c>true</c> if primary key column; otherwise, <c>false</c>.</value>
        public virtual bool IsPrimaryKeyColumn
        {
            get { return m_sqlColumn.InPrimaryKey; }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="ColumnItem" /> is identity.
        /// </summary>
        /// <value><c>true</c> if identity; otherwise, <c>false</c>.</value>
        public virtual bool IsIdentity
        {
            get { return m_sqlColumn.IsIdentity; }
        }

        /// <summary>
        /// Gets the SQL column.
        /// </summary>
        /// <value>The SQL column.</value>
        public SqlColumn SqlColumn
        {
            get { return m_sqlColumn; }
        }

        /// <summary>
        /// Gets the scripting.
        /// </summary>
        /// <value>The scripting.</value>
        public Scripting.Scripting Scripting
        {
            get { return m_scripting; }
        }

        /// <summary>
        /// Gets the type of the column.
        /// </summary>
        /// <value>The type of the column.</value>
        public virtual string ColumnType
        {
            get { return m_columnType; }
        }
    }
}
