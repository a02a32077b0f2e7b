/*
 * Pairs a parameter name with the value it was compiled with and the value it had at runtime.
 */
namespace SelsaRen.QueryExecutionPlan.DataModel
{
	/// <summary>
	/// Parameter list
	/// </summary>
	public class QueryParameter
	{
		public string CompiledValue { get; set; }
		public string Parameter { get; set; }
		public string RuntimeValue { get; set; }
	}
}
