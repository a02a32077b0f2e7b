namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model
{
	/// <summary>
	/// A showplan element that holds one query plan.
	/// </summary>
	public interface IQueryPlanaable
	{
		QueryPlanType QueryPlan { get; set; }
	}

	/// <summary>
	/// A showplan element that holds a block of statements.
	/// </summary>
	public interface IStatmentsRoot
	{
		StmtBlockType Statements { get; set; }
	}

	/// <summary>
	/// A conditional statement: the plan of its condition and its then/else blocks.
	/// </summary>
	public interface IConditional
	{
		StmtCondTypeCondition Condition { get; set; }

		StmtCondTypeThen Then { get; set; }

		StmtCondTypeElse Else { get; set; }
	}
}
