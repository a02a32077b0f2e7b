/*
 * Exposes a single read-write string property holding the theme name.
 */
namespace SelsaRen.Common.UI
{
    public interface IThemeOptions
    {
        string Theme { get; set; } 
    }
}
