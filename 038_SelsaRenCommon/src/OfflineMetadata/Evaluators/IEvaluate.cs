/*
 * Common contract of query steps: each yields its output as an OfflineDataTable.
 */
using SelsaRen.Common.OfflineMetadata.Internal;

namespace SelsaRen.Common.OfflineMetadata.Evaluators
{
	public interface IEvaluate
	{
		OfflineDataTable GetResult();
	}
}
