/*
 * Lists three color themes; White, declared first, is the zero default.
 */
namespace SelsaRen.Common.Documenter.Classes
{
    public enum AppColorTheme
    {
        White,
        Colorful,
        Dark
    }
}
