/*
 * Text dump contract inherited by items, labels and versions.
 */
namespace SelsaRen.Common.SourceControl.Interfaces
{
    public interface ISourceControlObjectState
    {
        string ToString();
        string ToString(int alignPosition, string paramName);
    }
}
