/*
 * One response entry carrying status, error code, message and display text.
 */
namespace SelsaRen.Common.SourceControl.Interfaces
{
    public interface ISourceControlResponseItem
    {
        int Status { get; }
        int ErrorCode { get; }
        string Message { get; }
        string DisplayMessage { get; }
    }
}
