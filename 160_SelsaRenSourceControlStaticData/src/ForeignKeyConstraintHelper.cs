namespace SelsaRen.SourceControl.StaticData
{
    /// <summary>
    /// Contains necessary information about foreign key constraints 
    /// </summary>
    public class ForeignKeyConstraintHelper
    {
        /// <summary>
        /// Schema of referencing table
        /// </summary>
        public string Schema { get; }

        /// <summary>
        /// Referencing table name
        /// </summary>
        public string TableName { get; }

        /// <summary>
        /// Foreign key constraint name on referencing table
        /// </summary>
        public string FkName { get; }

        public ForeignKeyConstraintHelper(string schema, string tableName, string fkName)
        {
            Schema = schema;
            TableName = tableName;
            FkName = fkName;
        }
    }
}
