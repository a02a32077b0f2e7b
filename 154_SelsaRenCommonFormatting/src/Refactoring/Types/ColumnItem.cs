using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Refactoring.Types
{
    /// <summary>
    /// Column SchemaObjectItem
    /// </summary>
    public class ColumnItem
    {
        /// <summary>
        /// Constructor for ColumnItem
        /// </summary>
        /// <param name="sqlColumn">MsSql column</param>
        /// <param name="scripting">Scripting object</param>
        public ColumnItem(SqlColumn sqlColumn, SelsaRen.Common.Scripting.Scripting scripting)
        {
            // Both properties are set before the null check, so a null column still gives a usable
            // item with a null ColumnType.
            SqlColumn = sqlColumn;
            Scripting = scripting;

            if (null == sqlColumn)
            {
                return;
            }

            // Type id 240 takes the native type name as it is, without precision or scale
            // formatting.
            if (sqlColumn.NativeTypeId == 240)
            {
                ColumnType = sqlColumn.NativeTypeName;
            }
            else
            {
                string nativeType;
                if (sqlColumn.HasUserType)
                {
                    // A user type name has its quotes removed and then quoted again only where
                    // needed, so it is written in a consistent form.
                    var name = new ObjectName(sqlColumn.UserTypeName);
                    name.Unqoute();
                    name.SetNeedQuote();
                    nativeType = name.GetText();
                }
                else
                {
                    nativeType = sqlColumn.NativeTypeName;
                }

                // The type is built from the column's own formatter, so precision and scale follow
                // that column's dialect rules.
                ColumnType = sqlColumn.Formater.BuildTypeStatement(nativeType, sqlColumn.Precision, sqlColumn.Scale, false);
            }
        }

        /// <summary>
        /// Type of the column
        /// </summary>
        public virtual string ColumnType
        { get; private set; }

        /// <summary>
        /// Scripting instance
        /// </summary>
        public SelsaRen.Common.Scripting.Scripting Scripting
        { get; private set; }

        /// <summary>
        /// If the column was created as identity column
        /// </summary>
        public virtual bool IsIdentity
        {
            // This and the other column properties throw if the item was built with a null column.
            get { return SqlColumn.IsIdentity; }
        }

        /// <summary>
        /// If the column was added in primary key
        /// </summary>
        public virtual bool IsPrimaryKeyColumn
        {
            get { return SqlColumn.InPrimaryKey; }
        }

        /// <summary>
        /// If the column has been defined as RowGuid column
        /// </summary>
        public virtual bool IsRowGuidCol
        {
            get { return SqlColumn.IsRowGuidCol; }
        }

        /// <summary>
        /// Column name
        /// </summary>
        public virtual string Name
        {
            get { return SqlColumn.Name; }
        }

        /// <summary>
        /// Column
        /// </summary>
        public SqlColumn SqlColumn
        { get; private set; }
    }
}
