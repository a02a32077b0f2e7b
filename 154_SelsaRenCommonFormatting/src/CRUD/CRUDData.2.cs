namespace SelsaRen.Common.Formatting.CRUD
{
    /// <summary>
    /// Contains the data needed to generate the crud procedures.
    /// </summary>
    public class CRUDData
    {
        /// <summary>
        /// Schema name of the table(view, stored procedure or function).
        /// </summary>
        private string m_schemaName;
        /// <summary>
        /// Name of the table(view, stored procedure or function).
        /// </summary>
        private string m_tableName;
        /// <summary>
        /// Input parameter of the crud procedure.
        /// </summary>
        private string m_inputParameter;
        /// <summary>
        /// String of input parameters of the Update procedure.
        /// </summary>
        private string m_updateInputParameters;
        /// <summary>
        /// String of input parameters of the Insert procedure.
        /// </summary>
        private string m_insertInputParameters;
        /// <summary>
        /// List of the columns to be selected, inserted or updated. MINUS primary key column !!
        /// </summary>
        private string m_columnList;
        /// <summary>
        /// List of the columns to be selected, inserted or updated.
        /// </summary>
        private string m_columnListInsert;
        /// <summary>
        /// Update statement.
        /// </summary>
        private string m_updateColumnList;
        /// <summary>
        /// Insert column list.
        /// </summary>
        private string m_insertColumnValues;
        /// <summary>
        /// Where clause, table primary key filter.
        /// </summary>
        private string m_whereClause;
        /// <summary>
        /// Where clause, table primary key filter.
        /// </summary>
        private string m_insertWhereClause;
        /// <summary>
        /// Return statement.
        /// </summary>
        private string m_returnStatement;


        #region Properties

        ///<summary>
        /// Schema name of the table(view, stored procedure or function).
        ///</summary>
        public string SchemaName
        {
            get { return m_schemaName; }
            set { m_schemaName = value; }
        }

        ///<summary>
        /// Name of the table(view, stored procedure or function).
        ///</summary>
        public string TableName
        {
            get { return m_tableName; }
            set { m_tableName = value; }
        }

        ///<summary>
        /// Input parameter of the crud procedure.
        ///</summary>
        public string InputParameter
        {
            get { return m_inputParameter; }
            set { m_inputParameter = value; }
        }

        ///<summary>
        /// List of the columns to be selected, inserted or updated.
        ///</summary>
        public string ColumnList
        {
            // Starts with the primary key column, then the other columns, each after a comma and a
            // space.
            get { return m_columnList; }
            set { m_columnList = value; }
        }

        ///<summary>
        /// List of the columns to be selected, inserted or updated.
        ///</summary>
        public string ColumnListInsert
        {
            // Holds only the non-key columns, in table order.
            get { return m_columnListInsert; }
            set { m_columnListInsert = value; }
        }

        ///<summary>
        /// String of input parameters (public) of the Update procedure.
        ///</summary>
        public string UpdateInputParameters
        {
            // The key parameter followed by every non-key column parameter.
            get { return m_updateInputParameters; }
            set { m_updateInputParameters = value; }
        }

        ///<summary>
        /// String of input parameters (private) of the Insert procedure.
        ///</summary>
        public string InsertInputParameters
        {
            // Only the non-key column parameters; the key is left out because the insert reads it
            // back.
            get { return m_insertInputParameters; }
            set { m_insertInputParameters = value; }
        }

        ///<summary>
        /// Update statement.
        ///</summary>
        public string UpdateColumnList
        {
            // Holds "name = @name" pairs; an identity key is left out because it cannot be set.
            get { return m_updateColumnList; }
            set { m_updateColumnList = value; }
        }

        ///<summary>
        /// Insert column list.
        ///</summary>
        public string InsertColumnList
        {
            // The parameter names in column order; the last one ends with a line break, not a
            // comma.
            get { return m_insertColumnValues; }
            set { m_insertColumnValues = value; }
        }

        ///<summary>
        /// Where clause, table primary key filter.
        ///</summary>
        public string WhereClause
        {
            // Filters on the key parameter; it also matches every row when the parameter is null,
            // if the select return option is on.
            get { return m_whereClause; }
            set { m_whereClause = value; }
        }

        /// <summary>
        /// Where clause, table primary key filter.
        /// </summary>
        public string InsertWhereClause
        {
            // Filters on SCOPE_IDENTITY() to read back the row just inserted.
            get { return m_insertWhereClause; }
            set { m_insertWhereClause = value; }
        }

        /// <summary>
        /// Return statement.
        /// </summary>
        public string ReturnStatement
        {
            get { return m_returnStatement; }
            set { m_returnStatement = value; }
        }
        #endregion Properties

        public CRUDData()
        {

        }
    }
}
