/*
 * Holds the state of one query execution run: the inputs it is built with (mode, connection
 * string, command timeout, server type) and the results other code fills in later, such as the
 * spid, trace id, result set, timing, wait stats and plan XML. FillStatementsFromPlan stores a
 * parsed plan and appends one Statement per statement split out of it to Statements, while
 * EstStatements is a separate list left for callers to fill. SessionUid combines Spid with a
 * random number drawn at construction, so Spid should be set before that name is built.
 */
namespace SelsaRen.QueryExecutionPlan.DataModel.QueryExecution
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.SqlClient;
	using SelsaRen.QueryExecutionPlan.DataModel.Enums;
	using SelsaRen.QueryExecutionPlan.ExecutionPlanModel;
	using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model;

	public class ExecutionContext
	{
		/// <summary>
		/// Drawn once per instance from a clock-seeded Random and used only as the last part of
		/// SessionUid.
		/// </summary>
		private int uid;

		public StatementList EstStatements { get; } = new StatementList();

		public ServerInstanceType ServerType { get; set; } = ServerInstanceType.Standalone;

		public StatementList Statements { get; } = new StatementList();

		public ExecutionContext(ExecutionPlanMode mode, string connectionString, int commandTimeout)
		{
			// make random unique id's
			uid = new Random((int)DateTime.Now.Ticks).Next();

			Mode = mode;
			ConnectionString = connectionString;

			EventsData = new List<WaitStats>();
			CommandTimeout = commandTimeout;
		}
		/// <summary>
		/// Runs the base constructor first, then replaces the Standalone default of ServerType with
		/// the given type.
		/// </summary>
		public ExecutionContext(ExecutionPlanMode mode, string connectionString, int commandTimeout, ServerInstanceType serverInstanceType)
			: this(mode, connectionString, commandTimeout)
		{
			ServerType = serverInstanceType;
		}

		public string ConnectionString { get; }

	
		public int CommandTimeout;
		public List<WaitStats> EventsData { get; private set; }
		public TimeSpan ExecutionTime { get; set; }

		public ExecutionPlanMode Mode { get; }

		public int Spid { get; set; }

		public string SqlPlanXml { get; set; }

		public DataSet ExecutionResults { get; set; }

		public int TraceID { get; set; }

		/// <summary>
		/// XmlPlan if plan returned as XML
		/// </summary>
		/// <value>showPlanXML.</value>
		public ShowPlanXML XmlPlan { get; set; }

		/// <summary>
		/// A null plan sets XmlPlan to null and adds nothing. Existing Statements are not cleared,
		/// so each call appends to what earlier calls added.
		/// </summary>
		public void FillStatementsFromPlan(ShowPlanXML showPlanXml)
		{
			XmlPlan = showPlanXml;
			if (showPlanXml != null)
			{
				foreach (ShowPlanXML cq in showPlanXml.SplitByStatements())
				{
					Statements.Add(new Statement(cq));
				}
			}
		}

		/// <summary>
		/// Returns a new, unopened connection on each call; the caller opens and disposes it.
		/// </summary>
		public SqlConnection GetNewConnction()
		{
			return new SqlConnection(ConnectionString);
		}

		/// <summary>
		/// Joins the fixed prefix, Spid and uid with hyphens. For example, Spid 57 and uid 1234
		/// give prefix-57-1234. The result stays the same for an instance as long as Spid does not
		/// change.
		/// </summary>
		public string SessionUid()
		{
			return string.Format("ApexWaitTracker-{0}-{1}", Spid, uid);
		}
	}
}
