// Stand-in for SSMS's query-execution text span (the executed script's text and where it ends), which only the running host provides.
namespace Microsoft.SqlServer.Management.QueryExecution
{
    public interface ITextSpan
    {
        string Text { get; }

        int EndLine { get; }
    }
}
