/*
 * Integer result codes: zero means success, -1 through -6 mean unknown or argument errors, and
 * -101 through -104 mean communication, SQL connection and temp folder failures.
 */
namespace SelsaRen.Audit.Shared
{
	public static class AuditErrorCodes
	{
		public const int RETCODE_COMMUNICATION_CANNOT_START = -101;
		public const int RETCODE_COMMUNICATION_EXCEPTION = -102;
		public const int RETCODE_OK = 0;
		public const int RETCODE_SQL_CONNECTION_FAIL = -103;
		public const int RETCODE_TEMP_FOLDER_UNAVAILABLE = -104;
		public const int RETCODE_INCORRECT_ARG_CENTRAL_HOST = -5;
		public const int RETCODE_INCORRECT_ARG_CENTRAL_PORT = -6;
		public const int RETCODE_INCORRECT_ARG_FOLDER = -4;
		public const int RETCODE_INCORRECT_ARG_INSTANCE = -3;
		public const int RETCODE_INCORRECT_NO_OF_ARGS = -2;
		public const int RETCODE_UNKNOWN_ERROR = -1;
	}
}
