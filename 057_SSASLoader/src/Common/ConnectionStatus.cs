/*
 * Seven outcomes of a connection check, numbered 0 to 6; Success is 0 and so the default.
 */
namespace SSASLoader.Common
{
	public enum ConnectionStatus
	{
		Success,
		Failed,
		ServerUnavailable,
		Incompatible,
		IncorrectServerName,
		ServerNameNotSet,
		UndefinedError
	}
}
