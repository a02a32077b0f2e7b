using System.Collections.Generic;
using SelsaRen.Comply.Shared;

namespace SelsaRen.Comply.Processor.Distributed.Parser
{
    /// <summary>
    /// Object which contains all parsed information from the audit activity
    /// </summary>
    public class SqlParsedObject
    {
        #region Properties 

        /// <summary>
        /// List of changed objects names in sql command 
        /// </summary>
        public List<SqlObjectName> ObjectNames { get; set; }

        /// <summary>
        /// List of all object names in sql statement (modified and source )
        /// </summary>
        public List<SqlObjectName> AccessList { get; set; }

        /// <summary>
        /// Type of operation Insert, Delete, Update or Other
        /// </summary>
        public OperationType Operation { get; set; }

        /// <summary>
        /// Database name where the ddl has modified objects
        /// </summary>
        public string DatabaseName { get; set; }

        /// <summary>
        /// In case that error occurs during parsing, result will be placed here 
        /// </summary>
        public string ParsingErrorMessage { get; set; }

        /// <summary>
        /// Explicit schema name
        /// </summary>
        public string SchemaName { get; set; }

        /// <summary>
        /// Explicit object name
        /// </summary>
        public string ObjectName { get; set; }

        #endregion //Properties 

        /// <summary>
        /// Constructor
        /// </summary>
        public SqlParsedObject()
        {
            // The result starts as Other, so a statement the parser never classifies still carries
            // a defined operation rather than the enum's default member.
            Operation = OperationType.Other;
            // Both lists start empty rather than null, so callers can enumerate or add to them on
            // an unparsed or failed statement without a null check.
            ObjectNames = new List<SqlObjectName>();
            AccessList = new List<SqlObjectName>();
        }
    }
}
