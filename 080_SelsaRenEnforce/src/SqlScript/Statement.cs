/*
 * Turns a T-SQL parse tree, held as XML, into typed statement objects and answers questions about
 * each statement. BuildStatements runs every XPath key of the static map against a holder's Stick,
 * builds one statement per matching node through StatementBuilder, and sorts the results by
 * Position. Most instance properties are XPath queries or word scans over the statement text,
 * recomputed on each read. Cost and row estimates come from the batch's execution plan XML, and
 * DatabaseContext uses earlier USE statements or asks the server. CalcComplexity scores a
 * statement recursively, weighting nested blocks and DML subqueries.
 */
using SelsaRen.Enforce.SqlMetaData;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using SelsaRen.Enforce.SqlServer;
using Microsoft.Data.SqlClient;


namespace SelsaRen.Enforce.SqlScript
{
	public abstract class Statement : ScriptPart, IRuledObjectBase, IScriptable, IComparable<Statement>, IEquatable<Statement>
	{
		/// <summary>
		/// Taken from the builder; null at the root of the tree, which is where the SqlScript
		/// property stops climbing.
		/// </summary>
		public readonly Statement Parent;

		/// <summary>
		/// A private clone of the constructing builder, so that CloneBuilder can give subclasses
		/// fresh copies without mutating shared state.
		/// </summary>
		StatementBuilder builder;
		/// <summary>
		/// Child statements of this node, exposed read-only through Statements and filtered by
		/// CollectionBySqlObjType.
		/// </summary>
		protected List<Statement> statements = new List<Statement>();

		/// <summary>
		/// Matches expressions inside search conditions whose text is NULL, null or Null; any other
		/// casing, such as nULL, is not matched.
		/// </summary>
		public XmlElement[] ComparisonsWithNULLItems
		{ get { return Stick.SubSticks(".//all_search_condition//all_expression[@text='NULL'] | .//all_search_condition//all_expression[@text='null'] | .//all_search_condition//all_expression[@text='Null']"); } }

		/// <summary>
		/// Not cached; the whole recursive score is computed again on every read.
		/// </summary>
		public int Complexity
		{ get { return CalcComplexity(this); } }

		/// <summary>
		/// Computed on the first read, then reused while the result is non-null.
		/// </summary>
		public string DatabaseContext
		{ get { return LazyLoadedDatabaseContext(); } }

		/// <summary>
		/// Tests only the last character of Stick.Text(), so the text must end exactly in ';'.
		/// </summary>
		public bool EndsWithSemicolon
		{ get { return Stick.Text().EndsWith(";"); } }

		/// <summary>
		/// Despite the lazy-load helper, the plan is searched again on each read; null when no plan
		/// statement matches this statement's Definition.
		/// </summary>
		public double? EstimatedExecutionCost
		{ get { return LazyLoadedEstimatedExecutionCost(); } }

		/// <summary>
		/// Same lookup as EstimatedExecutionCost, but reads the row estimate.
		/// </summary>
		public int? EstimatedExecutionRows
		{ get { return LazyLoadedEstimatedExecutionRows(); } }

		/// <summary>
		/// Same XPath as ComparisonsWithNULLItems, answered as a yes/no check.
		/// </summary>
		public bool HasComparisonsWithNULL
		{ get { return Stick.CheckClause(".//all_search_condition//all_expression[@text='NULL'] | .//all_search_condition//all_expression[@text='null'] | .//all_search_condition//all_expression[@text='Null']"); } }

		/// <summary>
		/// Collects both object_name and object_name_base texts, drops the "*" of a star select,
		/// and removes repeats while keeping the first-seen order.
		/// </summary>
		public string[] Identifiers
		{ get { return Stick.TextArray(".//object_name | .//object_name_base").Where(item => item != "*").Distinct().ToArray(); } }

		public virtual bool IsHolder
		{ get { return false; } }

		/// <summary>
		/// The scope enum's name as a string, e.g. "SelectStatement".
		/// </summary>
		internal string Key
		{ get { return SqlObjectType.ToString(); } }

		public virtual bool MustEndWithSemicolon
		{ get { return true; } }

		public string[] ServerVariableNames
		{ get { return LazyLoadedGetServerVarNames(); } }

		/// <summary>
		/// Walks Parent links up to the root; the root itself is cast to SQLScript, so a parentless
		/// statement must be a SQLScript for this cast to succeed.
		/// </summary>
		public override SQLScript SqlScript
		{ get { return Parent?.SqlScript ?? (SQLScript)this; } }

		/// <summary>
		/// A read-only view over the same list; no copy is made.
		/// </summary>
		public IReadOnlyCollection<Statement> Statements
		{ get { return statements; } }

		public string[] UsedObjectsList
		{ get { return LazyLoadedUsedObjectsList(); } }

		public string[] VariableNames
		{ get { return LazyLoadedGetVarNames(); } }

		/// <summary>
		/// Orders by Position only; statements.Sort() in BuildStatements relies on this to put
		/// statements in script order.
		/// </summary>
		public int CompareTo(Statement other)
		{ return Position.CompareTo(other.Position); }

		/// <summary>
		/// Equality needs the same SqlObjectType as well as the same Position, so two statements
		/// that sort alike can still be unequal.
		/// </summary>
		public bool Equals(Statement other)
		{ return Position == other.Position && SqlObjectType == other.SqlObjectType; }

		/// <summary>
		/// Uses the base class's parent field and returns null if that object does not implement
		/// IRuledObjectBase.
		/// </summary>
		public IRuledObjectBase GetParent()
		{ return parent as IRuledObjectBase; }

		public Server Server => server;

		public SqlObjectTypeScope SqlObjectType { get; }

		public virtual string Script()
		{ return Stick.Text(); }

		/// <summary>
		/// The base receives script, batch, server, stick and parent from the builder before this
		/// type copies scope, stick and parent for itself.
		/// </summary>
		protected Statement(StatementBuilder builder)
			:base(builder.script, builder.batch, builder.server, builder.stick, builder.parent)
		{
			SqlObjectType = builder.scope;
			Stick = builder.stick;
			Parent = builder.parent;
			// Stored as a clone so that later changes to the caller's builder do not reach this
			// statement.
			this.builder = builder.Clone();
		}

		/// <summary>
		/// Starts at the nesting level, so deeper statements cost more. Example: a plain statement
		/// at level 1 with 35 words and no children scores 1 + 35/10 = 4.
		/// </summary>
		public static int CalcComplexity(Statement stmt, int level = 1)
		{
			// a simple statement:	1 pt.
			// DMLStatements and their sub queries are the most considered part for the performance

			int c = level;
			// A holder other than Module or SQLScript doubles its level; a holder at level 1
			// therefore starts at 2, and a child of 25 words at level 2 adds 2 + 2 = 4, for a
			// total of 6.
			if (stmt is StatementsHolder)
			{
				if (!(stmt is Module) && !(stmt is SQLScript))
					c *= 2;
				// Only entries after the holder's own position count, so the holder itself and
				// anything before it are not scored again.
				foreach (Statement child in (stmt as StatementsHolder).Statements.Where(s => s.Position > stmt.Position))
				{
					c += CalcComplexity(child, level + 1);
				}
			}
			else if (!(stmt is CreateModuleStatement))
			{
				// Integer division adds one point per full ten words; a statement of 9 words adds
				// nothing.
				c += (stmt.Definition.NormalizeSpaces().WordCount() / 10);
				foreach (Statement child in stmt.Statements.Where(s => s.Position > stmt.Position))
				{
					// Module and SQLScript children are left out of a plain statement's score.
					if (!(child is Module || child is SQLScript))
					{
						// Nested holders weigh four times and simple children twice; a simple
						// child scoring 3 adds 6.
						var multiplyer = (child is StatementsHolder) ? 4 : 2;
						c += CalcComplexity(child, level + 1) * multiplyer;
					}
				}
				// Each subquery of a DML statement is scored one level deeper and doubled.
				if (stmt is DMLStatement)
				{
					foreach (SelectStatement ss in (stmt as DMLStatement).SubQueries)
						c += CalcComplexity(ss, level + 1) * 2;
				}
			}
			else if (stmt is CreateModuleStatement && ((level == 1)))
			{
				// Only at level 1 is the created module's body scored; a deeper
				// CreateModuleStatement contributes only its level.
				Module _m = ((CreateModuleStatement)stmt).Module;
				c += CalcComplexity(_m, level + 1);
			}
			return c;
		}

		/// <summary>
		/// DDL and DML filter by class, SqlScript returns this statement alone, and every other
		/// scope matches SqlObjectType exactly; each call builds a new list.
		/// </summary>
		public IReadOnlyCollection<Statement> CollectionBySqlObjType(SqlObjectTypeScope scope)
		{
			switch (scope)
			{
				case SqlObjectTypeScope.DDLStatement:
					return statements.Where(x => x is DDLStatement).ToList();
				case SqlObjectTypeScope.SqlScript:
					return new List<Statement> { this };
				case SqlObjectTypeScope.DMLStatement:
					return statements.Where(x => x is DMLStatement).ToList();
				default:
					return statements.Where(x => x.SqlObjectType == scope).ToList();
			}
		}

		protected StatementBuilder CloneBuilder()
		{
			return builder.Clone();
		}

		#region fully qualified identifier

		/// <summary>
		/// check if name is full qualified object name
		/// </summary>
		internal static bool CheckIsFullyQualified(string objname)
		{
			// True for names starting with @ or #, or when ParseName(2) yields a non-empty part.
			return objname.StartsWith("@") || objname.StartsWith("#") || objname.ParseName(2) != "";
		}

		#endregion fully qualified identifier

		#region lazy load

		/// <summary>
		/// Walks BatchSequence, then Batch, then Statements in the batch's plan XML and returns the
		/// first Statements element found, or null when there is none.
		/// </summary>
		XmlElement GetPlanSatetementsEl()
		{
			foreach (XmlNode n in Batch.ExecutionPlan.DocumentElement.ChildNodes)
			{
				if (n.Name == "BatchSequence")
				{
					foreach (XmlNode n1 in n.ChildNodes)
					{
						if (n1.Name == "Batch")
						{
							foreach (XmlNode n2 in n1.ChildNodes)
							{
								if (n2.Name == "Statements")
								{
									return (XmlElement)n2;
								}
							}
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Null means not yet known; a null answer from the server leaves it null, so the lookup
		/// runs again on the next read.
		/// </summary>
		string cached_db;
		string LazyLoadedDatabaseContext()
		{
			if (cached_db == null)
			{
				// USE statements placed before this one in the script; the last of them wins, so
				// after USE A; USE B a later SELECT reports B.
				var ifDefs = SqlScript.UseStatements.Where(stmt => stmt.Position < Position).ToList();

				var a = SqlScript.UseStatements.Count;
				// With no earlier USE, it asks the connection for its current database, giving
				// null when there is no server or no connection.
				if (ifDefs.Count > 0)
					cached_db = ifDefs.Last().Database;
				else
					cached_db = Server?.Connection?.ExecuteString("SELECT DB_NAME();");
			}
			return cached_db;
		}

		/// <summary>
		/// The first plan statement whose StatementText matches Definition through IsPackedEqual
		/// supplies the cost.
		/// </summary>
		double? LazyLoadedEstimatedExecutionCost()
		{
			var estNode = GetPlanSatetementsEl();
			if (estNode != null)
				foreach (XmlNode n2 in estNode.ChildNodes)
				{
					if (n2 is XmlElement)
					{
						var el = n2 as XmlElement;
						if (el.HasAttribute("StatementText") && el.GetAttribute("StatementText").IsPackedEqual(Definition))
						{
							return RetCostFromAttr(el);
						}
					}
				}
			return null;
		}

		/// <summary>
		/// Uses the same matching rule as the cost lookup, so both values come from the same plan
		/// statement.
		/// </summary>
		int? LazyLoadedEstimatedExecutionRows()
		{
			var estNode = GetPlanSatetementsEl();
			if (estNode != null)
				foreach (XmlNode n2 in estNode.ChildNodes)
				{
					if (n2 is XmlElement)
					{
						var el = n2 as XmlElement;
						if (el.HasAttribute("StatementText") && el.GetAttribute("StatementText").IsPackedEqual(Definition))
						{
							return RetEstimateRowsFromAttr(el);
						}
					}
				}
			return null;
		}

		/// <summary>
		/// Keeps words of the statement text that start with @@, going through AddUnique.
		/// </summary>
		string[] LazyLoadedGetServerVarNames()
		{
			List<string> lst = new List<string>();
			Stick.Text().ForEachWord(wrd =>
			{
				if (wrd.StartsWith("@@"))
					lst.AddUnique(wrd);
			});
			return lst.ToArray();
		}

		/// <summary>
		/// Keeps words starting with a single @, which excludes @@ server variables.
		/// </summary>
		string[] LazyLoadedGetVarNames()
		{
			List<string> lst = new List<string>();

			Stick.Text().ForEachWord(wrd =>
			{
				if (wrd.StartsWith("@") && !wrd.StartsWith("@@"))
					lst.AddUnique(wrd);
			});
			return lst.ToArray();
		}

		/// <summary>
		/// Splits each object name into its parts, ParseName 1 through 4, and adds every non-blank
		/// part. It then adds @@ expressions, so the list mixes object names and server variables.
		/// </summary>
		string[] LazyLoadedUsedObjectsList()
		{
			var lst = new List<string>();
			var arr = Stick.TextArray(".//object_name").Where(item => item != "*").Distinct();
			foreach (string name in arr)
			{
				// A name such as db.dbo.T contributes each of its parts as a separate entry.
				foreach (var i in Enumerable.Range(1, 4))
				{
					var ObjN = name.ParseName((uint)i);
					if (!string.IsNullOrWhiteSpace(ObjN))
						lst.AddUnique(ObjN);
				}
			}

			var vars = Stick.TextArray(".//expression").Where(item => item.StartsWith("@@"));
			foreach (string name in vars)
			{
				// Only one-word expressions count, so @@ROWCOUNT is kept but @@ROWCOUNT + 1 is
				// not.
				if (name.WordCount() == 1)
					lst.AddUnique(name);
			}

			return lst.ToArray();
		}

		#endregion lazy load

		#region plan cost estimates from plan XML

		/// <summary>
		/// Reads EstimatedTotalSubtreeCost from the first RelOp under QueryPlan; GetAttribute
		/// returns an empty string when the attribute is absent.
		/// </summary>
		double? RetCostFromAttr(XmlElement el_stmt)
		{
			foreach (XmlNode n1 in el_stmt.ChildNodes)
			{
				if (n1.Name == "QueryPlan")
				{
					foreach (XmlNode n2 in n1.ChildNodes)
					{
						if (n2.Name == "RelOp")
						{
							var r = ((XmlElement)n2).GetAttribute("EstimatedTotalSubtreeCost");
							return r.ToDouble();
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// The row estimate is read as a double, and the int? cast truncates it, so 12.7 becomes
		/// 12.
		/// </summary>
		int? RetEstimateRowsFromAttr(XmlElement el_stmt)
		{
			foreach (XmlNode n1 in el_stmt.ChildNodes)
			{
				if (n1.Name == "QueryPlan")
				{
					foreach (XmlNode n2 in n1.ChildNodes)
					{
						if (n2.Name == "RelOp")
						{
							var r = ((XmlElement)n2).GetAttribute("EstimateRows");
							return (int?)r.ToDouble();
						}
					}
				}
			}
			return null;
		}

		#endregion plan cost estimates from plan XML

		// ************ Static ********** //

		class Mapping
		{
			/// <summary>
			/// Pairs a statement class with the scope value given to the statements built from it.
			/// </summary>
			internal readonly SqlObjectTypeScope scope;
			internal readonly Type type;

			internal Mapping(Type type, SqlObjectTypeScope scope)
			{
				this.type = type;
				this.scope = scope;
			}
		}

		/// <summary>
		/// Keyed by statement type; the static constructor gives each mapped type an empty list.
		/// </summary>
		static IDictionary<Type, List<Statement>> lst = new Dictionary<Type, List<Statement>>();
		/// <summary>
		/// Keys are XPath queries over the parse tree. Several keys share a type, such as the
		/// create and alter forms or all DBCC kinds, and predicates split node kinds, e.g.
		/// select_statement with a FROM clause versus without one. The last two keys name no parse
		/// node and supply DMLStatement and DDLStatement for scope lookups.
		/// </summary>
		static IDictionary<string, Mapping> map = new Dictionary<string, Mapping>
		{
			//DMLs
			[".//query/select_statement[.//from_clause_opt/@text]"] = new Mapping(typeof(SelectStatement), SqlObjectTypeScope.SelectStatement),
			[".//query/select_statement[not(.//from_clause_opt/@text)]"] = new Mapping(typeof(AssignVarExpr), SqlObjectTypeScope.AssignVarExpr),
			[".//insert_statement"] = new Mapping(typeof(InsertStatement), SqlObjectTypeScope.InsertStatement),
			[".//update_statement"] = new Mapping(typeof(UpdateStatement), SqlObjectTypeScope.UpdateStatement),
			[".//delete_statement"] = new Mapping(typeof(DeleteStatement), SqlObjectTypeScope.DeleteStatement),
			[".//merge_statement"] = new Mapping(typeof(MergeStatement), SqlObjectTypeScope.MergeStatement),

			[".//execute_statement"] = new Mapping(typeof(ExecStatement), SqlObjectTypeScope.ExecStatement),
			[".//error"] = new Mapping(typeof(ScriptError), SqlObjectTypeScope.ScriptError),

			// Misc
			[".//set_statement[.//set_option_on_off]"] = new Mapping(typeof(SetStatement), SqlObjectTypeScope.SetStatement),
			[".//execute_statement_as_procedure"] = new Mapping(typeof(CallProc), SqlObjectTypeScope.CallProc),
			[".//execute_statement_as_expression"] = new Mapping(typeof(DynamicSQL), SqlObjectTypeScope.DynamicSQL),

			// DDLs
			[".//declare_statement[.//table_type_definition]"] = new Mapping(typeof(DeclareTable), SqlObjectTypeScope.DeclareTable),
			[".//declare_statement[not(.//table_type_definition)]"] = new Mapping(typeof(Declaration), SqlObjectTypeScope.Declaration),
			[".//create_table_statement"] = new Mapping(typeof(CreateTable), SqlObjectTypeScope.CreateTable),
			[".//create_procedure_statement"] = new Mapping(typeof(CreateProcedure), SqlObjectTypeScope.CreateProcedure),
			[".//create_function_statement"] = new Mapping(typeof(CreateFunction), SqlObjectTypeScope.CreateFunction),
			[".//create_dml_trigger_statement"] = new Mapping(typeof(CreateTrigger), SqlObjectTypeScope.CreateTrigger),
			[".//create_view_statement"] = new Mapping(typeof(CreateView), SqlObjectTypeScope.CreateView),
			[".//alter_procedure_statement"] = new Mapping(typeof(CreateProcedure), SqlObjectTypeScope.CreateProcedure),
			[".//alter_function_statement"] = new Mapping(typeof(CreateFunction), SqlObjectTypeScope.CreateFunction),
			[".//alter_dml_trigger_statement"] = new Mapping(typeof(CreateTrigger), SqlObjectTypeScope.CreateTrigger),
			[".//alter_view_statement"] = new Mapping(typeof(CreateView), SqlObjectTypeScope.CreateView),
			[".//alter_table_statement"] = new Mapping(typeof(AlterTable), SqlObjectTypeScope.AlterTable),
			[".//drop_statement"] = new Mapping(typeof(DropStatement), SqlObjectTypeScope.DropStatement),
			// Control of Flow
			[".//set_statement[not(.//set_option_on_off)]"] = new Mapping(typeof(AssignVarExpr), SqlObjectTypeScope.AssignVarExpr),
			[".//goto_label_statement"] = new Mapping(typeof(LabelStatement), SqlObjectTypeScope.Label),
			[".//goto_statement"] = new Mapping(typeof(GoToStatement), SqlObjectTypeScope.GoTo),
			[".//try_catch_statement"] = new Mapping(typeof(TryCatchStatement), SqlObjectTypeScope.TryCatch),
			[".//use_statement"] = new Mapping(typeof(UseStatement), SqlObjectTypeScope.Use),
			[".//waitfor_statement"] = new Mapping(typeof(WaitforStatement), SqlObjectTypeScope.Waitfor),

			// Comment
			[".//comment"] = new Mapping(typeof(Comment), SqlObjectTypeScope.Comment),
			// Misc.
			[".//raiserror_statement"] = new Mapping(typeof(RaiserrorStatement), SqlObjectTypeScope.Raiserror),
			[".//create_index_statement"] = new Mapping(typeof(CreateIndex), SqlObjectTypeScope.CreateIndex),

			[".//create_type_statement"] = new Mapping(typeof(CreateType), SqlObjectTypeScope.CreateType),
			[".//if_else_statement"] = new Mapping(typeof(IfElseStatement), SqlObjectTypeScope.IfElse),
			[".//while_statement"] = new Mapping(typeof(WhileStatement), SqlObjectTypeScope.While),
			// Cursors
			[".//declare_cursor_statement | .//declare_cursor_variable_statement"] = new Mapping(typeof(CursorDeclare), SqlObjectTypeScope.CursorDeclare),
			[".//open_cursor_statement"] = new Mapping(typeof(CursorOpen), SqlObjectTypeScope.CursorOpen),
			[".//fetch_cursor_statement"] = new Mapping(typeof(CursorFetch), SqlObjectTypeScope.CursorFetch),
			[".//close_cursor_statement"] = new Mapping(typeof(CursorClose), SqlObjectTypeScope.CursorClose),
			[".//deallocate_cursor_statement"] = new Mapping(typeof(CursorDeallocate), SqlObjectTypeScope.CursorDeallocate),
			// Transaction
			[".//begin_transaction_statement"] = new Mapping(typeof(TransactionStatement), SqlObjectTypeScope.BeginTransaction),
			[".//commit_transaction_statement"] = new Mapping(typeof(CommitStatement), SqlObjectTypeScope.Commit),
			[".//rollback_transaction_statement"] = new Mapping(typeof(RollbackStatement), SqlObjectTypeScope.Rollback),
			// Print out
			[".//print_statement"] = new Mapping(typeof(PrintStatement), SqlObjectTypeScope.Print),
			// DBCC
			[".//dbcc_checkalloc_statement"] = new Mapping(typeof(DBCCStatement), SqlObjectTypeScope.DBCC),
			[".//dbcc_checkcatalog_statement"] = new Mapping(typeof(DBCCStatement), SqlObjectTypeScope.DBCC),
			[".//dbcc_checkconstraints_statement"] = new Mapping(typeof(DBCCStatement), SqlObjectTypeScope.DBCC),
			[".//dbcc_checkdb_statement"] = new Mapping(typeof(DBCCStatement), SqlObjectTypeScope.DBCC),
			[".//dbcc_checkfilegroup_statement"] = new Mapping(typeof(DBCCStatement), SqlObjectTypeScope.DBCC),
			[".//dbcc_checkident_statement"] = new Mapping(typeof(DBCCStatement), SqlObjectTypeScope.DBCC),
			[".//dbcc_checktable_statement"] = new Mapping(typeof(DBCCStatement), SqlObjectTypeScope.DBCC),
			[".//dbcc_cleantable_statement"] = new Mapping(typeof(DBCCStatement), SqlObjectTypeScope.DBCC),
			[".//dbcc_dbreindex_statement"] = new Mapping(typeof(DBCCStatement), SqlObjectTypeScope.DBCC),
			[".//dbcc_unified_statement"] = new Mapping(typeof(DBCCStatement), SqlObjectTypeScope.DBCC),
			[".//dbcc_freeproccache_statement"] = new Mapping(typeof(DBCCStatement), SqlObjectTypeScope.DBCC),
			[".//dbcc_freesystemcache_statement"] = new Mapping(typeof(DBCCStatement), SqlObjectTypeScope.DBCC),
			[".//dbcc_help_statement"] = new Mapping(typeof(DBCCStatement), SqlObjectTypeScope.DBCC),
			[".//dbcc_indexdefrag_statement"] = new Mapping(typeof(DBCCStatement), SqlObjectTypeScope.DBCC),
			[".//dbcc_inputbuffer_statement"] = new Mapping(typeof(DBCCStatement), SqlObjectTypeScope.DBCC),
			[".//dbcc_opentran_statement"] = new Mapping(typeof(DBCCStatement), SqlObjectTypeScope.DBCC),
			[".//dbcc_outputbuffer_statement"] = new Mapping(typeof(DBCCStatement), SqlObjectTypeScope.DBCC),
			[".//dbcc_show_statistics_statement"] = new Mapping(typeof(DBCCStatement), SqlObjectTypeScope.DBCC),
			[".//dbcc_showcontig_statement"] = new Mapping(typeof(DBCCStatement), SqlObjectTypeScope.DBCC),
			[".//dbcc_shrinkdatabase_statement"] = new Mapping(typeof(DBCCStatement), SqlObjectTypeScope.DBCC),
			[".//dbcc_shrinkfile_statement"] = new Mapping(typeof(DBCCStatement), SqlObjectTypeScope.DBCC),
			[".//dbcc_sqlperf_statement"] = new Mapping(typeof(DBCCStatement), SqlObjectTypeScope.DBCC),
			[".//dbcc_traceoff_statement"] = new Mapping(typeof(DBCCStatement), SqlObjectTypeScope.DBCC),
			[".//dbcc_traceon_statement"] = new Mapping(typeof(DBCCStatement), SqlObjectTypeScope.DBCC),
			[".//dbcc_tracestatus_statement"] = new Mapping(typeof(DBCCStatement), SqlObjectTypeScope.DBCC),
			[".//dbcc_updateusage_statement"] = new Mapping(typeof(DBCCStatement), SqlObjectTypeScope.DBCC),
			[".//dbcc_concurrencyviolation_statement"] = new Mapping(typeof(DBCCStatement), SqlObjectTypeScope.DBCC),

			[".//setuser_statement"] = new Mapping(typeof(SetUserStatement), SqlObjectTypeScope.SetUser),
			[".//updatetext_statement"] = new Mapping(typeof(UPDATETEXTStatement), SqlObjectTypeScope.UPDATETEXT),
			[".//writetext_statement"] = new Mapping(typeof(WRITETEXTStatement), SqlObjectTypeScope.WRITETEXT),
			[".//readtext_statement"] = new Mapping(typeof(READTEXTStatement), SqlObjectTypeScope.READTEXT),

			["NOT_APPLICABLE_dml"] = new Mapping(typeof(DMLStatement), SqlObjectTypeScope.DMLStatement),
			["NOT_APPLICABLE_ddl"] = new Mapping(typeof(DDLStatement), SqlObjectTypeScope.DDLStatement)
		};

		/// <summary>
		/// Runs once before first use and fills lst from the distinct types in map.
		/// </summary>
		static Statement()
		{
			foreach (Type t in SqlScriptStatementTypes)
			{
				if (!lst.ContainsKey(t))
					lst.Add(t, new List<Statement>());
			}
		}

		/// <summary>
		/// Rebuilt on each read; the first mapping seen for a scope wins, so each shared scope such
		/// as DBCC maps to a single type.
		/// </summary>
		internal static IReadOnlyDictionary<SqlObjectTypeScope, Type> Maps
		{
			get
			{
				Dictionary<SqlObjectTypeScope, Type> r = new Dictionary<SqlObjectTypeScope, Type>();
				foreach (Mapping m in map.Values)
				{
					if (!r.ContainsKey(m.scope))
						r.Add(m.scope, m.type);
				}
				return r;
			}
		}

		/// <summary>
		/// Distinct statement types from map, built anew on each read.
		/// </summary>
		public static IReadOnlyCollection<Type> SqlScriptStatementTypes
		{
			get
			{
				List<Type> r = new List<Type>();
				foreach (var k in map)
				{
					if (!r.Contains(k.Value.type))
						r.Add(k.Value.type);
				}
				return r;
			}
		}

		/// <summary>
		/// Returns the first mapping with this scope and throws for any scope with no entry, such
		/// as None.
		/// </summary>
		public static Type GetTypeByScope(SqlObjectTypeScope scope)
		{
			foreach (Mapping tScope in map.Values)
			{
				if (tScope.scope == scope)
					return tScope.type;
			}
			throw new Exception($"Unimplemented type for scope: {scope}");
		}

		/// <summary>
		/// Takes the holder's own Batch, or the holder itself when it is a Batch, and otherwise
		/// passes null into the builder.
		/// </summary>
		internal static void BuildStatements(StatementsHolder statementsHolder, List<Statement> statements)
		{
			Batch r = null;
			if (statementsHolder.Batch != null)
				r = statementsHolder.Batch;
			else if (statementsHolder is Batch)
				r = (Batch)statementsHolder;

			// A template builder whose scope is set per map entry and which is cloned for each
			// match.
			StatementBuilder init_builder = new StatementBuilder(statementsHolder.Server, statementsHolder.SqlScript, r, statementsHolder, SqlObjectTypeScope.None, null);

			foreach (var pair in map)
			{
				init_builder.scope = pair.Value.scope;
				// Because the keys start with .//, every matching descendant is found, not only
				// direct children.
				statementsHolder.Stick.ForEachSubStick(pair.Key, stick =>
													   {
														   // Each match gets its own clone, so the stick set
														   // here does not leak into the template or into other
														   // statements.
														   StatementBuilder c = init_builder.Clone();
														   c.stick = stick;
														   var stmt = StatementBuilder.Build(pair.Value.type, c);
														   statements.Add(stmt);
													   });
			}

			// Sorting by Position puts the list in script order regardless of the order in which
			// the map was walked.
			statements.Sort();
		}
	}
}
