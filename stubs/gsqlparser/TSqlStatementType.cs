// Stand-in for the statement type enum of the gsqlparser SQL parser (not served): the callers only cast statement type numbers to it.
namespace gudusoft.gsqlparser
{
    public enum TSqlStatementType
    {
    }
}
