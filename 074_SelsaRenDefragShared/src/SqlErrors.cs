/*
 * SQL error numbers given names, so callers can compare a caught error's number against them.
 */
namespace SelsaRen.Defrag.Shared
{
    public class SqlErrors
    {
        public const int VIOLATION_OF_UNIQUE_KEY_CONSTRAINT = 2627;

        public const int INSERT_DUPLICATE_KEY_ROW = 2601;

        public const int NETWORK_RELATED_ERROR = 2;

        public const int LOGIN_FAILED = 18456;
    }
}
