/*
 * Adds an extension that puts the user object into the given group through AddChild; the canvas
 * argument itself is not used.
 */
using yWorks.Controls;
using yWorks.Controls.Input;

namespace SelsaRen.Common.DependencyExplorer.Compatibility
{
    public static class ControlsCompat
    {
        public static ICanvasObject Add(this CanvasControl canvas, object userObject, 
            ICanvasObjectDescriptor descriptor, ICanvasObjectGroup group)
        {
            return group.AddChild(userObject, descriptor);
        }
    }
}
