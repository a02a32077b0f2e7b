/*
 * Two operation codes set explicitly to 10000 and 10001. No member is 0.
 */
namespace SelsaRen.Comply.Shared
{
    public enum UnprocessedOperations
    {
        Error = 10000,
        Other   = 10001
    }
}
