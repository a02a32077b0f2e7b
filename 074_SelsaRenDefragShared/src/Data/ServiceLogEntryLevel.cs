/*
 * Severity levels for service log entries, numbered from Info 0 to Expired 5.
 */
namespace SelsaRen.Defrag.Shared.Data
{
	public enum ServiceLogEntryLevel
	{
		Info,
		Warning,
		Error,
		Fatal,
		Cancel,
		Expired
	}
}
