using System.Windows;
using System.Windows.Media;

namespace SelsaRen.Comply.Shared.UiHelpers
{
    /// <summary>
    /// Finding elements in the visual tree: the nearest ancestor of a type, and the element of a type under a point.
    /// </summary>
    public static class VisualTreeExtensions
    {
        /// <summary>
        /// The nearest ancestor of type T (visual, else logical parents), or null.
        /// </summary>
        public static T TryFindParent<T>(this DependencyObject child) where T : DependencyObject
        {
            DependencyObject parent = GetParentObject(child);
            while (parent != null)
            {
                T found = parent as T;
                if (found != null)
                {
                    return found;
                }
                parent = GetParentObject(parent);
            }
            return null;
        }

        /// <summary>
        /// The element hit at point (relative to reference), or its nearest ancestor of type T; null if none.
        /// </summary>
        public static T TryFindFromPoint<T>(this UIElement reference, Point point) where T : DependencyObject
        {
            DependencyObject element = reference.InputHitTest(point) as DependencyObject;
            if (element == null)
            {
                return null;
            }
            if (element is T)
            {
                return (T)element;
            }
            return TryFindParent<T>(element);
        }

        private static DependencyObject GetParentObject(DependencyObject child)
        {
            if (child == null)
            {
                return null;
            }
            if (child is Visual || child is System.Windows.Media.Media3D.Visual3D)
            {
                DependencyObject visualParent = VisualTreeHelper.GetParent(child);
                if (visualParent != null)
                {
                    return visualParent;
                }
            }
            FrameworkContentElement contentElement = child as FrameworkContentElement;
            if (contentElement != null)
            {
                return contentElement.Parent;
            }
            return LogicalTreeHelper.GetParent(child);
        }
    }
}
