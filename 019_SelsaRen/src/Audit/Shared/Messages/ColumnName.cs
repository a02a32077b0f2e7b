/*
 * Holds a column's name together with the names of its table and schema.
 */
namespace SelsaRen.Audit.Shared.Messages
{
    public class ColumnName
    {
        #region Public Properties

        public string Name { get; set; }

        public string TableName { get; set; }

        public string TableSchema { get; set; }

        #endregion
    }
}
