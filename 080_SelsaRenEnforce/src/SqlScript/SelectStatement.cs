/*
 * Exposes the clauses and columns of a SELECT statement by reading child nodes of the parsed
 * statement. Flag properties test whether a clause node exists. IntoClause and OrderByClause wrap
 * their node only when it has text, and return null otherwise. Every property re-reads the node
 * tree on access, so SelectedColumns builds a new list each time.
 */
using System.Collections.Generic;
using System.Xml;

using System.Linq;
using SelsaRen.Enforce.SqlMetaData;

using static System.String;

namespace SelsaRen.Enforce.SqlScript { 
    /// <summary>
    /// A base class for all queries
    /// </summary>
    public class SelectStatement : DMLStatement
    {
		public SelectStatement(StatementBuilder builder) : base(builder)
		{
		} //ctor

		/// <summary>
		/// Raw text of the select list. IsAsterisk compares it exactly with '*', so 't.*' or '*, a'
		/// does not count.
		/// </summary>
		public string ColumnsList => Stick.Text("./query_specification/select_list");

		//Проверить наличие агрегатных функций в предикате HAVING
		public bool HasAggregateInHaving => LazyLoadedHasAggregateInHaving();

		public bool HasDistinct => Stick.CheckClause("./query_specification/query_all_distinct");

		public bool HasGroupByClause => Stick.CheckClause("./query_specification/group_by_clause_opt[@text]");

		public bool HasHavingClause => Stick.CheckClause("./query_specification/having_clause_opt[@text]");

		/// <summary>
		/// True when the WHERE text contains '*=' or '=*', as in 'a.id *= b.id'. With no WHERE
		/// clause it is false.
		/// </summary>
		public bool HasOldStyleOuterJoin => WhereClause != null && (
				WhereClause.Definition.Contains("*=") ||
				WhereClause.Definition.Contains("=*")
			);

		public bool HasOrderByClause => Stick.CheckClause("./order_by_clause_opt[@text]");

		public bool HasTopClause => Stick.CheckClause("./query_specification/query_top");

		public IntoClause IntoClause => LazyLoadedIntoClause();

		//Выборка всех полей (*)
		public bool IsAsterisk => ColumnsList == "*";

		public OrderByClause OrderByClause => LazyLoadedOrderByClause();

		public IReadOnlyCollection<SelectedColumn> SelectedColumns => LazyLoadedSelectedColumns();

		private bool LazyLoadedHasAggregateInHaving()
		{
			// Only when HAVING is present: each function name under it is lower-cased and looked
			// up in SQLScript.AggregateFunctions, and the first hit returns true.
			if (HasHavingClause)
				foreach (string name in Stick.TextArray("./query_specification/having_clause_opt[@text]//qualified_function/object_name"))
					if (new List<string>(SQLScript.AggregateFunctions).Contains(name.ToLower()))
						return true;

			return false;
		} //LazyLoadedHasAggregateInHaving()

		private IntoClause LazyLoadedIntoClause()
		{
			XmlElement intoElement = Stick.SingleStick("./query_specification/into_clause_opt");

			if (intoElement != null && intoElement.Text() != "")
				return new IntoClause(this, intoElement);

			return null;
		} //LazyLoadedIntoClause()

		private OrderByClause LazyLoadedOrderByClause()
		{
			XmlElement orderByElement = Stick.SingleStick("./order_by_clause_opt");

			if (orderByElement != null && orderByElement.Text() != "")
				return new OrderByClause(this, orderByElement);

			return null;
		} //LazyLoadedOrderByClause()

		private IReadOnlyCollection<SelectedColumn> LazyLoadedSelectedColumns()
		{
			List<SelectedColumn> lst = new List<SelectedColumn>();

			// i is pre-incremented inside the callback, so columns get positions 1, 2, 3 and so
			// on.
			int i = 0;
			Stick.ForEachSubStick(@".//select_body",
					delegate(XmlElement stick) { lst.Add(new SelectedColumn(this, stick, ++i)); });

			return lst;
		} //LazyLoadedSelectedColumns()
	} //class SelectStatement
} //namespace SelsaRen.Enforce.SqlScript
