/*
 * Lists three theme values; White is the default zero value.
 */
namespace SelsaRen.Common.DependencyExplorer.View.UI
{
    public enum Theme
    {
        White,
        Blue,
        Dark
    }
}
