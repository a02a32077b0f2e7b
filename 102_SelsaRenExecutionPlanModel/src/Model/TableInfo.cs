/*
 * Holds the database, schema, table and alias tokens found for a parsed statement, and gives their
 * text as strings, using "" for any token that is missing. ColumnInfo pairs a column token and its
 * expression with its own copy of the table data.
 */
using System;
using gudusoft.gsqlparser;

namespace SelsaRen.ExecutionPlanModel.Model
{
    public class TableInfo
    {
        public TCustomSqlStatement stmt;
        public TSourceToken database;
        public TSourceToken schema;
        public TSourceToken table;
        public TSourceToken tableAlias;

        public String getDatabaseName() { if (database == null) return ""; else return database.AsText; }
        public String getSchemaName() { if (schema == null) return ""; else return schema.AsText; }
        public String getTableName() { if (table == null) return ""; else return table.AsText; }
        public String getTableAliasName() { if (tableAlias == null) return ""; else return tableAlias.AsText; }

        public TableInfo(TCustomSqlStatement s)
        {
            stmt = s;
        }

    }

    public class ColumnInfo
    {
        public TableInfo table;
        public TSourceToken column;
        public string columnAlias;
        public TLzOwnerLocation location;
        public TLzExpression columnExpr;

        public ColumnInfo(TableInfo t)
        {
            // Builds a new TableInfo for the same statement and copies the four token references
            // into it. Changing which tokens this column's table points to then leaves the passed
            // TableInfo unchanged, though both still share the same token objects.
            table = new TableInfo(t.stmt);
            table.database = t.database;
            table.schema = t.schema;
            table.table = t.table;
            table.tableAlias = t.tableAlias;
        }
    }

}
