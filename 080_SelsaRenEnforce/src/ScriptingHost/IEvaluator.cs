namespace SelsaRen.Enforce.ScriptingHost
{
	/// <summary>
	/// Implemented by the classes CreateEvaluator compiles: Evaluate runs the method body and
	/// returns its value.
	/// </summary>
	public interface IEvaluator
	{
		object Evaluate();
	}
}
