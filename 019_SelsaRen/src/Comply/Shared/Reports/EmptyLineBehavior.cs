/*
 * Choices for how an empty line is handled. NoColumns is the default, value 0.
 */
namespace SelsaRen.Comply.Shared.Reports
{
    public enum EmptyLineBehavior
    {
        NoColumns,
        EmptyColumn,
        Ignore,
        EndOfFile
    }   
}
