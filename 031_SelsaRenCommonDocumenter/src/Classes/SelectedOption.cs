/*
 * Lists four option choices, numbered implicitly from zero to three; General is the default.
 */
namespace SelsaRen.Common.Documenter.Classes
{
    public enum SelectedOption
    {
        General,
        Output,
        Shortcuts,
        Copyright
    }
}
