/*
 * Carries the outcome of parsing one SQL command: the operation, database, schema and object
 * names, the lists of referenced names and any parsing error text; a new instance reports Unknown
 * as its operation.
 */
namespace SelsaRen.Comply.Processor.Distributed.Parser
{
    using System.Collections.Generic;
    using Shared;

    /// <summary>
    /// Holds parsed information of the object
    /// </summary>
    public class SqlParsedObject
    {
        #region Public Properties

        public List<SqlObjectName> ObjectNames { get; set; }

        public List<SqlObjectName> AccessList { get; set; }

        public OperationType Operation { get; set; }

        public string DatabaseName { get; set; }

        /// <summary>
        /// parsing data
        /// </summary>
        public string ParsingErrorMessage { get; set; }

        public string SchemaName { get; set; }

        public string ObjectName { get; set; }
        #endregion Public Properties

        #region Constructor

        public SqlParsedObject()
        {
            Operation = OperationType.Unknown;
            // Both lists start empty rather than null, so callers can add to them directly.
            ObjectNames = new List<SqlObjectName>();
            AccessList = new List<SqlObjectName>();
        }

        #endregion Constructor
    }
}
