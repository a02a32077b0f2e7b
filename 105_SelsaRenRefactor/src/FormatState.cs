/*
 * Three-valued formatting status, where zero means not yet checked.
 */
namespace SelsaRen.Refactor
{
    public enum FormatState
    {
        NotChecked = 0,
        Formatted = 1,
        NotFormatted = 2
    }
}
