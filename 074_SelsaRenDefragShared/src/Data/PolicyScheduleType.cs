/*
 * Policy schedule kinds, where Once is 0 and Daily is 1.
 */
namespace SelsaRen.Defrag.Shared.Data
{
	public enum PolicyScheduleType
	{
		Once,
		Daily
	}
}
