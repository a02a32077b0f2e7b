/*
 * Models the tables, columns and join conditions of a parsed query, and lets a table appear as a
 * diagram node. JoinCondition pairs left and right column lists with their tables. TColumn builds
 * dotted names from its own prefix or a given table name. TTable holds its columns and reports
 * fixed values for the node interfaces, so a table node can never be collapsed, expanded, shaded
 * or hidden.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.QueryExecutionPlan.Deadlocks;
using SelsaRen.QueryExecutionPlan.Deadlocks.Interop.Diagram;

namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Join
{
	public class JoinCondition
	{

		public List<TColumn> LeftColumns { get; set; }
		public TTable LeftTable { get; set; }
		public List<TColumn> RighColumns { get; set; }
		public TTable RightTable { get; set; }
		public JoinType Type { get; set; }
		public string Oregin { get; set; }

		/// <summary>
		/// The column lists are created here so callers can add columns right away without null
		/// checks.
		/// </summary>
		public JoinCondition(JoinType type)
		{
			this.Type = type;
			LeftColumns = new List<TColumn>();
			RighColumns = new List<TColumn>();

		}
	}

	public class TColumn
	{

		private List<String> tableNames = new List<String>();
		private String columnName;
		private String columnPrex;
		private String columnAlias;
		private TTable table;

		#region getter / setter
		public List<String> TableNames { get { return this.tableNames; } set { this.tableNames = value; } }
		public String ColumnName { get { return this.columnName; } set { this.columnName = value; } }
		public String ColumnPrex { get { return this.columnPrex; } set { this.columnPrex = value; } }
		public String ColumnAlias { get { return this.columnAlias; } set { this.columnAlias = value; } }
		public TTable Table { get { return table; } set { table = value; } }
		#endregion

		/// <summary>
		/// Uses the table name the caller passes, not this column's prefix: getFullName("o") on
		/// column "Id" gives "o.Id", and a null name gives just "Id".
		/// </summary>
		public string getFullName(String tableName)
		{
			if (tableName != null)
				return tableName + "." + columnName;
			else
				return columnName;
		}

		/// <summary>
		/// Builds the name from this column's own prefix: prefix "o" and column "Id" give "o.Id",
		/// and with no prefix the result is "Id".
		/// </summary>
		public string getOrigName()
		{
			if (columnPrex != null)
				return columnPrex + "." + columnName;
			else
				return columnName;
		}

		public override string ToString()
		{
			// When no table is set the result begins with a dot, such as ".Id", and otherwise it
			// carries the table's three-part name, such as "db.dbo.Orders.Id".
			return String.Format("{0}.{1}", Table != null ? table.ToString() : string.Empty, ColumnName);
		}
	}

    public class TTable : ICollabsable, IHasProperties
    {
        public string DatabaseName { get; set; }
        public string SchemaName { get; set; }
        public string TableName { get; set; }
        public string PrefixName { get; set; }
        public string TableAlias { get; set; }
        public List<TColumn> TableColumns { get; set; }

        public TTable()
        {
            this.TableColumns = new List<TColumn>();
        }

        public void CollapseSubNodes()
        {
            
        }

        public void ExpandSubNodes()
        {
          
        }

        /// <summary>
        /// Each of these node flags returns a constant, and its setter throws the value away, so a
        /// binding that writes to them has no effect.
        /// </summary>
        public bool CanCollapse { get => false; set { } }

        public bool CanExpand { get => false; set { } }

        public bool ColorScaleEnabled { get => false; set { } }

        public NodeViewModel NodeViewModel { get; set; }

        public bool IsExpanded { get => false; set { } }

        public bool IsVisible { get => true; set { } }

        public bool IsShaded { get => false; set { } }

		/// <summary>
		/// For table "Orders" with alias "o" this gives "Orders as o", and a null alias gives
		/// "Orders as ".
		/// </summary>
		public string Name { get => string.Format("{0} as {1}", TableName, TableAlias); }

        public string Description 
        { 
            // Lists the original name of each column, one per line, using each column's own
            // prefix.
            get => string.Join(Environment.NewLine, TableColumns.Select(c => c.getOrigName())); 
        }

        public override string ToString()
        {
            // Null parts format as empty, so a table with only a name gives "..Orders".
            return string.Format("{0}.{1}.{2}", DatabaseName, SchemaName, TableName);
        }

        public IEnumerable<DiagramProperty> Properties
        {
            get
            {
                yield return new DiagramProperty { Name = "Table Name", Value = TableName };
                yield return new DiagramProperty { Name = "Table Alias", Value = TableAlias };
            }
        }
    }
}
