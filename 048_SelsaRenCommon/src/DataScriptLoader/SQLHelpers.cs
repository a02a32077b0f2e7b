/*
 * Holds a parser error type and a record of one INSERT statement: its target server, database,
 * schema and table, its columns, and the position in the script file where it was found. Each
 * record gets a fresh Guid as its identity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SelsaRen.Common.DataScriptLoader
{
    public class ParserException: Exception
    {
        public ParserException(string message): base(message)
        {
        }
    }

	public class SQLInsertStatement
	{
        //reference (for orderby, remove, find-by-id, etc)
        public Guid ID { get; private set; }

        //source
        public string FileName {get; private set;}
        public int Row {get;set;}
        public int Column {get;set;}

        //target
        public string Server {get;private set;}
        public string Database {get;private set;}
        public string Schema {get;private set;}
        public string Table {get;private set;}
        

        /// <summary>
        /// Returns a new array on each get, so callers cannot change the stored column list through
        /// it.
        /// </summary>
        public SQLTableColumn[] Columns 
        {
            get { return m_Columns.ToArray(); }
        }
        private List<SQLTableColumn> m_Columns = new List<SQLTableColumn>();
       
        /// <summary>
        /// Leaves the target, file name and columns unset, so Columns is empty and GetFullTableName
        /// returns "".
        /// </summary>
        public SQLInsertStatement()
        {
            ID = Guid.NewGuid();
        }
        public SQLInsertStatement(string server, string database, string schema, string table, SQLTableColumn[] columns, string scriptFileName, int row, int column)
        {
            ID = Guid.NewGuid();

            Server = server;
            Database = database;
            Schema = schema;
            Table = table;

            if (columns == null)
                throw new ArgumentNullException("Columns are not initialized."); 
            m_Columns.AddRange(columns);

            FileName = scriptFileName;
            Row = row;
            Column = column;
        }

        /// <summary>
        /// Joins the non-blank parts with dots and skips blank ones, so Server null, Database "db",
        /// Schema "" and Table "T" give "db.T".
        /// </summary>
        public string GetFullTableName()
        {
            var sb = new StringBuilder();
            foreach (var s in new[] { Server, Database, Schema, Table})
            {
                if (!string.IsNullOrWhiteSpace(s))
                {
                    if (!string.IsNullOrWhiteSpace(sb.ToString()))
                    {
                        sb.Append(@".");
                    }
                    sb.AppendFormat(@"{0}", s);
                }
            }
            return sb.ToString();
        }
	}
}
