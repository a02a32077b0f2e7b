// Stand-in for the Telerik WPF controls library (not served): the visual-tree search for ancestors (of a type).
using System.Windows;
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    public static class ParentOfTypeExtensions
    {
        /// <summary>
        /// The nearest ancestor of the element (visual tree first, then logical tree) that is a T;
        /// null when there is none.
        /// </summary>
        public static T ParentOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            DependencyObject parent = GetParent(element);
            while (parent != null)
            {
                if (parent is T found)
                {
                    return found;
                }
                parent = GetParent(parent);
            }
            return null;
        }

        /// <summary>
        /// The ancestors of the element, nearest first.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<DependencyObject> GetParents(this DependencyObject element)
        {
            DependencyObject parent = GetParent(element);
            while (parent != null)
            {
                yield return parent;
                parent = GetParent(parent);
            }
        }

        private static DependencyObject GetParent(DependencyObject element)
        {
            if (element == null)
            {
                return null;
            }
            if (element is Visual || element is System.Windows.Media.Media3D.Visual3D)
            {
                DependencyObject visualParent = VisualTreeHelper.GetParent(element);
                if (visualParent != null)
                {
                    return visualParent;
                }
            }
            return LogicalTreeHelper.GetParent(element);
        }
    }
}
