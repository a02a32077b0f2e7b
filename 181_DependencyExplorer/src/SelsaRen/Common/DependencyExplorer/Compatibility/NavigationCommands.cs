/*
 * Forwards the yWorks zoom-in, zoom-out and zoom commands under static property names; each access
 * reads Commands anew.
 */
using yWorks.Controls;
using yWorks.Controls.Input;

namespace SelsaRen.Common.DependencyExplorer.Compatibility
{
    public static class NavigationCommands
    {
        public static ICommand IncreaseZoom => Commands.IncreaseZoom;
        public static ICommand DecreaseZoom => Commands.DecreaseZoom;
        public static ICommand Zoom => Commands.Zoom;
    }
}
