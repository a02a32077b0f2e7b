using SelsaRen.Common.OfflineMetadata.Internal;

namespace SelsaRen.Common.OfflineMetadata.Evaluators
{
	public abstract class Evaluator : IEvaluate
	{
		#region Public methods
		/// <summary>
		/// Get the result from each evaluator class in the current iteration
		/// </summary>
		/// <returns>The result from the curent iteration for current evaluator</returns>
		public abstract OfflineDataTable GetResult();

		/// <summary>
		/// False when the input is a raw OfflineDataTable and true for any other IEvaluate.
		/// </summary>
		internal bool AllowOptimization(IEvaluate evaluate)
		{
			return !(evaluate is OfflineDataTable);
		}
		#endregion //Public methods
	}
}
