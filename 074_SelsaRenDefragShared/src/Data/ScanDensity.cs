/*
 * Scan density choices; Auto is fixed at 3, so SUMMARIZED is 4.
 */
namespace SelsaRen.Defrag.Shared.Data
{
	public enum ScanDensity
	{
		Limited,
		Sampled,
		Detailed,
		Auto = 3,
		SUMMARIZED
	}
}
