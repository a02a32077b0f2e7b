/*
 * Names four show choices, numbered implicitly from 0, with All first.
 */
namespace SelsaRen.Common.DependencyExplorer.Model.Types
{
    public enum ShowType
    {
        All,
        ForeignKey,
        Schema,
        Executable
    }
}
