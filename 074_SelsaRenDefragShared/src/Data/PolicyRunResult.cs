/*
 * Policy run outcomes; Skipped and UserCancelled alias Expired and Cancelled.
 */
namespace SelsaRen.Defrag.Shared.Data
{
	public enum PolicyRunResult
	{
		Failure,
		Success,
		Cancelled,
		Warning,
		Delay,
		Expired,
		Started,
		Skipped = Expired,
		UserCancelled = Cancelled
	}
}
