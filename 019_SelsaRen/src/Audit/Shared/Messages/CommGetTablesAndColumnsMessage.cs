/*
 * Message naming a database on an instance and carrying its columns and a list of SQL object
 * names. Every property starts at its default and is set through its setter.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Audit.Shared.Messages
{
    [Serializable]
    public class CommGetTablesAndColumnsMessage : CommMessageBase
    {
        #region Constructors

        public CommGetTablesAndColumnsMessage()
            : base()
        {

        }

        #endregion

        #region Public Properties

        public List<ColumnName> Columns { get; set; }

        public string DatabaseName { get; set; }

        public InstanceId Id { get; set; }

        public List<SqlObjectName> TablesWithFirstTrigger { get; set; }

        #endregion
    }
}
